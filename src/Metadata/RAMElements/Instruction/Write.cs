/*
 * Copies an operand to the output tape and charges logarithmic time for each value it touches.
 * Each argument form gets a pair of steps: the write, followed by its own cost step. The cost
 * steps read memory again rather than sharing values with the write step.
 */
using System;

using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.RamMachine;

namespace RamMachine.Metadata.RAMElements.Instruction {
    public class Write : RAMInstructionNumberArgumentBase {
        public Write(string label, RAMValidCommand command, string rawArgument) : base(label, command, rawArgument) { }

        protected override void PrepareInstructionSteps() {
            // Only the three listed forms add steps; any other context leaves the instruction with
            // none.
            switch (ArgumentValueContext) {
                case ArgumentValueContext.StaticNumber:
                    AddInstructionStep(new InstructionStepDelegate(this.WriteSimple));
                    AddInstructionStep(new InstructionStepDelegate(this.UpdateTimeLogarithmicCostStepSimple));
                    break;
                case ArgumentValueContext.MemoryAddress:
                    AddInstructionStep(new InstructionStepDelegate(this.WriteFromCell));
                    AddInstructionStep(new InstructionStepDelegate(this.UpdateTimeLogarithmicCostStepFromCell));
                    break;
                case ArgumentValueContext.PointerToMemoryAddress:
                    AddInstructionStep(new InstructionStepDelegate(this.WriteViaPointer));
                    AddInstructionStep(new InstructionStepDelegate(this.UpdateTimeLogarithmicCostStepViaPointer));
                    break;
            }
        }

        private void WriteSimple(IMachine machine, IAnimation animation) {
            // After the write the tape position has already moved on, and the animation call then
            // brings the current output field into view.
            machine.OutputTape.Write(ArgumentValue);
            animation.EnsureCurrentOutputTapeFieldIsVisible();
        }

        private void WriteFromCell(IMachine machine, IAnimation animation) {
            machine.OutputTape.Write(machine.Memory[ArgumentValue]);
            animation.EnsureCurrentOutputTapeFieldIsVisible();
        }

        private void WriteViaPointer(IMachine machine, IAnimation animation) {
            // The argument names a cell whose value is the address to read: with argument 5, cell
            // 5 holding 40 and cell 40 holding 7, the output is 7.
            var memoryAddress = machine.Memory[ArgumentValue];
            machine.OutputTape.Write(machine.Memory[memoryAddress]);
            animation.EnsureCurrentOutputTapeFieldIsVisible();
        }

        private void UpdateTimeLogarithmicCostStepSimple(IMachine machine, IAnimation animation) {
            machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
        }

        private void UpdateTimeLogarithmicCostStepFromCell(IMachine machine, IAnimation animation) {
            // Charges both the address and the value read from it: writing from cell 3 holding 250
            // adds Length10 of 3 plus Length10 of 250.
            machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
            machine.AddTimeLogarithmicCost(machine.Memory[ArgumentValue].Length10);
        }

        private void UpdateTimeLogarithmicCostStepViaPointer(IMachine machine, IAnimation animation) {
            // The pointer is read from memory again; the write step does not change memory, so it
            // matches the address the write used. With the earlier example this adds Length10 of
            // 5, 40 and 7.
            var memoryAddres = machine.Memory[ArgumentValue];
            machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
            machine.AddTimeLogarithmicCost(machine.Memory[ArgumentValue].Length10);
            machine.AddTimeLogarithmicCost(machine.Memory[memoryAddres].Length10);
        }
    }
}
