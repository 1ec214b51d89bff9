/*
 * Compiles program text the way the main window does and runs it over an input tape, stepping
 * until the machine stops. The tests then check output tapes, time and space costs, per-line
 * execution counters, breakpoint pauses and the type and message of runtime errors. Run, Compile
 * and Output are shared with the file tests.
 */
using System;
using System.Collections;
using System.Linq;

using RamMachine.Forms;
using RamMachine.Metadata.RAMElements.Instruction;
using RamMachine.Metadata.RAMElements.Memory;
using RamMachine.Metadata.RAMElements.Program;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Metadata.RAMElements.Tape;
using RamMachine.Resources;
using RamMachine.Structures.Math;
using Xunit;

using File = RamMachine.Metadata.Folders.File;

namespace RamMachine.Tests
{
    public class MachineTests
    {
        /// <summary>
        /// Splits, compiles and runs a program text as the window does, with the given input tape.
        /// </summary>
        internal static Machine Run(string text, params int[] input)
        {
            // Any compile error fails the test before a run is attempted.
            RAMCode code = Compile(text, out ArrayList errors);
            Assert.Empty(errors);
            Machine machine = new Machine(code);
            // The inputs go into tape fields 0, 1, 2 and so on, in order.
            for (int i = 0; i < input.Length; i++)
                machine.InputTape[i] = input[i];
            // Each pass moves to the next instruction before running it. The loop ends when halt
            // stops the program, and an exception from an instruction escapes Run; the error tests
            // rely on that.
            machine.StartProgram();
            while (machine.IsProgramRunning)
            {
                machine.GoToNextInstruction();
                machine.RunCurrentInstruction(new FakeAnimationHelper());
            }
            return machine;
        }

        internal static RAMCode Compile(string text, out ArrayList errors)
        {
            // The File has no parent folder, and the code is built from text without touching the
            // disk.
            RAMCode code = new RAMCode(new File(null, "test.RAMCode", true));
            code.SimpleLines = RAMCode.ConvertStringToProgramLines(text);
            code.CompileProgram(out errors);
            return code;
        }

        internal static string[] Output(BaseTape tape)
        {
            // Lists fields 0 through MaxSetIndex, so the length follows the highest field that was
            // set.
            return Enumerable.Range(0, tape.MaxSetIndex + 1).Select(i => tape[i].ToString()).ToArray();
        }

        [Theory]
        // Every arithmetic command with all three argument forms, store and write through a pointer.
        [InlineData("load =6\nstore 1\nload =1\nstore 2\nload =20\nadd 1\nadd ^2\nsub =2\nsub 1\nsub ^2\n" +
                    "mult =2\nmult 1\nmult ^2\ndiv =3\ndiv 1\ndiv ^2\nstore ^2\nwrite 1\nwrite ^2\nwrite =-5\nload ^2\nhalt",
                    new int[0], "12,12,-5")]
        // Reads numbers into cells through a pointer until a zero, then writes them back reversed.
        [InlineData("      load =10\n      store 1\nin:   read ^1\n      load ^1\n      jzero back\n" +
                    "      load 1\n      add =1\n      store 1\n      jump in\n" +
                    "back: load 1\n      sub =1\n      store 1\n      sub =10\n      jgtz out\n      jzero out\n      jump end\n" +
                    "out:  write ^1\n      jump back\nend:  halt",
                    new[] { 7, -3, 123456789, 0 }, "123456789,-3,7")]
        public void RunsProgramToItsOutput(string text, int[] input, string expected)
        {
            Machine machine = Run(text, input);

            Assert.False(machine.IsProgramRunning);
            // First program: cell 1 holds 6 and cell 2 holds 1. The accumulator goes 20, 26, 32,
            // 30, 24, 18, 36, 216, 1296, 432, 72, 12. "store ^2" puts 12 into cell 1. Second
            // program: the inputs fill cells 10 to 13, and the loop writes cells 12, 11 and 10, so
            // the terminating zero is never written.
            Assert.Equal(expected, string.Join(",", Output(machine.OutputTape)));
        }

        [Fact]
        public void ReportsTimeAndSpaceCosts()
        {
            // Blank and comment-only lines are not counted.
            Machine machine = Run("read 1\n\n# copy\nload 1\nstore 2\nwrite 2\nhalt", 12);

            Assert.Equal("12", machine.TimeComplexityReport.LogarithmicCost.ToString());
            // Five instructions run: read, load, store, write and halt. Blank and comment lines
            // add nothing.
            Assert.Equal("5", machine.TimeComplexityReport.TotalUniformCost.ToString());
            Assert.Equal("1", machine.TimeComplexityReport.GetUniformCost(Metadata.RAMElements.Command.RAMCommands.Store).ToString());
            Assert.Equal("6", machine.SpaceComplexityReport.LogarithmicCost.ToString());
            Assert.Equal("3", machine.SpaceComplexityReport.UniformCost.ToString());
            Assert.Equal(5, machine.NumberOfExecutedInstructions);
            // There is one counter per program line, and the blank and comment lines keep zero.
            Assert.Equal(new[] { 1, 0, 0, 1, 1, 1, 1 }, machine.ExecutionCounters);
        }

        [Fact]
        public void LoopCountsEachLineAndStartClearsReports()
        {
            string text = "load =3\nloop: sub =1\njgtz loop\nhalt";
            Machine machine = Run(text);
            // The accumulator goes 3, 2, 1, 0, so the loop's sub and jgtz each run three times.
            Assert.Equal(3, machine.MaxExecutionCounterInstruction);

            // Statistics and memory are cleared before the restart. The counters come back as
            // zeros, still one per line.
            machine.ClearExecutionStatistics();
            machine.Memory.Clear();
            machine.StartProgram();
            Assert.Equal("0", machine.TimeComplexityReport.TotalUniformCost.ToString());
            Assert.Equal("0", machine.SpaceComplexityReport.UniformCost.ToString());
            Assert.Equal(new[] { 0, 0, 0, 0 }, machine.ExecutionCounters);
        }

        [Fact]
        public void RunPausesBeforeBreakpointAndResumes()
        {
            RAMCode code = new RAMCode(new File(null, "test.RAMCode", true));
            ArrayList rawLines = new ArrayList();
            string[] commands = { "read", "write", "write", "halt" };
            string[] arguments = { "1", "1", "=2", "" };
            for (int i = 0; i < commands.Length; i++)
                rawLines.Add(new RAMRawInstruction("", commands[i], arguments[i], "", i == 2, true));
            Assert.True(code.CompileProgram(out ArrayList errors, rawLines));
            Machine machine = new Machine(code);
            machine.InputTape[0] = 5;
            machine.StartProgram();
            // Moves to the first instruction, just as Run does before each step.
            machine.GoToNextInstruction();

            MainForm.RunToBreakpoint(machine, new FakeAnimationHelper());
            Assert.True(machine.IsProgramRunning);
            Assert.Equal(2, machine.CurrentInstructionLineIndex);
            Assert.Equal(new[] { "5" }, Output(machine.OutputTape));

            MainForm.RunToBreakpoint(machine, new FakeAnimationHelper());
            Assert.False(machine.IsProgramRunning);
            Assert.Equal(new[] { "5", "2" }, Output(machine.OutputTape));
            Assert.Equal(new[] { 1, 1, 1, 1 }, machine.ExecutionCounters);
        }

        [Theory]
        [InlineData("read 1", typeof(EmptyTapeFieldException), StringName.CannotReadFromInputTape)]
        [InlineData("load =4\ndiv =0", typeof(DivideByZeroException), StringName.DivisionByZero)]
        [InlineData("add =1", typeof(EmptyMemoryCellException), StringName.AccumulatorIsEmpty)]
        [InlineData("load 5", typeof(EmptyMemoryCellException), StringName.MemoryCellIsEmpty)]
        [InlineData("load =-1\nstore 1\nload ^1", typeof(InvalidMemoryAddressException), StringName.MemoryAddressCannotBeNegative)]
        public void RunTimeErrorsThrowTheirMessage(string text, Type exceptionType, StringName message)
        {
            Exception e = Assert.ThrowsAny<Exception>(() => Run(text));

            // The exact exception type is required, not a subclass. In the last case, "load ^1"
            // reads -1 from cell 1 as an address.
            Assert.IsType(exceptionType, e);
            Assert.Equal(StringManager.Instance[message], e.Message);
        }
    }
}
