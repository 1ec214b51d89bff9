/*
 * Compiles faulty program texts and checks that each one produces a single error on the expected
 * line, with the resource message formatted with its arguments. Also checks that a raw line
 * holding only an argument is refused, and that the program text round-trips through its line
 * form.
 */
using System.Collections;
using System.Collections.Generic;

using RamMachine.Metadata.RAMElements.Errors;
using RamMachine.Metadata.RAMElements.Instruction;
using RamMachine.Metadata.RAMElements.Program;
using RamMachine.Resources;
using Xunit;

using File = RamMachine.Metadata.Folders.File;

namespace RamMachine.Tests
{
    public class VerificationTests
    {
        [Theory]
        [InlineData("1a: halt", 0, StringName.LabelIsNotValid, "")]
        [InlineData("a: halt\nA: halt", 1, StringName.LabelIsDeclaredMoreThanOnce, "A|1")]
        [InlineData("halt\njump", 1, StringName.InstructionMustHaveLabelArgument, "jump")]
        [InlineData("jgtz 1a", 0, StringName.LabelArgumentIsNotValid, "")]
        [InlineData("jzero nowhere", 0, StringName.ArgumentContainsNotDeclaredLabel, "nowhere")]
        [InlineData("load", 0, StringName.InstructionMustHaveArgument, "load")]
        [InlineData("store =1", 0, StringName.ArgumentIsNotValid, "")]
        [InlineData("read ^-2", 0, StringName.ArgumentIsNotValid, "")]
        [InlineData("write =", 0, StringName.ArgumentIsNotValid, "")]
        [InlineData("halt 1", 0, StringName.HaltDoesNotTakeArgument, "")]
        [InlineData("halt\nfoo 1", 1, StringName.InvalidInstruction, "")]
        public void ReportsEachErrorOnItsLine(string text, int line, StringName message, string arguments)
        {
            // Line numbers count from zero. The arguments split on '|' fill the message
            // placeholders, and an empty string supplies one empty argument.
            MachineTests.Compile(text, out ArrayList errors);

            CompileError error = Assert.Single(errors) as CompileError;
            // Labels that differ only in case collide, and the error falls on the later
            // declaration.
            Assert.Equal(line, error.LineNumber);
            Assert.Equal(string.Format(StringManager.Instance[message], arguments.Split('|')), error.ErrorMessage);
        }

        [Fact]
        public void ArgumentWithoutCommandIsRefused()
        {
            RAMCode code = new RAMCode(new File(null, "test.RAMCode", true));
            // The raw line has no label and no command, only the argument "5".
            ArrayList rawLines = new ArrayList { new RAMRawInstruction("", "", "5", "", false, true) };

            // CompileProgram returns false when it finds errors.
            Assert.False(code.CompileProgram(out ArrayList errors, rawLines));
            Assert.Equal(StringManager.Instance[StringName.EmptyLineDoesNotTakeArgument], ((CompileError)errors[0]).ErrorMessage);
            // Equal lines are one key in a hashed set.
            Assert.Single(new HashSet<RAMRawInstruction> { (RAMRawInstruction)rawLines[0], new RAMRawInstruction("", "", "5", "", false, true) });
        }

        [Fact]
        public void ProgramTextSurvivesRoundTrip()
        {
            // The text mixes a label, a trailing comment, a blank line, a comment-only line, an
            // upper-case command and a negative literal.
            string text = "start: read 1 # first\n\n# note only\n       LOAD =-12\nend:   halt";

            ArrayList lines = RAMCode.ConvertStringToProgramLines(text);
            string saved = RAMCode.ConvertProgramLinesToString(lines);
            ArrayList again = RAMCode.ConvertStringToProgramLines(saved);

            // Only a second save is compared with the first. Saving may realign the original text,
            // but it has to settle after one pass.
            Assert.Equal(saved, RAMCode.ConvertProgramLinesToString(again));
            // All five lines are kept, including the blank line.
            Assert.Equal(5, again.Count);
            var first = (Metadata.RAMElements.SimpleLine.ProgramLine)again[0];
            Assert.Equal(new[] { "start", "read", "1", " first" }, new[] { first.Label, first.Command, first.Argument, first.Comment });
            var third = (Metadata.RAMElements.SimpleLine.ProgramLine)again[2];
            Assert.True(third.IsEmpty);
            // The text after '#' is kept with its leading space.
            Assert.Equal(" note only", third.Comment);
            var fourth = (Metadata.RAMElements.SimpleLine.ProgramLine)again[3];
            // The command keeps its case, and a line without a label gets an empty label.
            Assert.Equal(new[] { "", "LOAD", "=-12" }, new[] { fourth.Label, fourth.Command, fourth.Argument });
        }
    }
}
