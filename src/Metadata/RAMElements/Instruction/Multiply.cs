/*
 * Multiplies the accumulator by an operand taken, depending on the argument form, from the number
 * itself, from a memory cell, or from a cell whose address sits in another cell. One multiply step
 * is chosen once, then the shared arithmetic cost step is appended.
 */
using System;

using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.RamMachine;

namespace RamMachine.Metadata.RAMElements.Instruction {
    public class Multiply : RAMInstructionNumberArgumentBase {
        public Multiply(string label, RAMValidCommand command, string rawArgument) : base(label, command, rawArgument) { }

        protected override void PrepareInstructionSteps() {
            // With accumulator 4 and argument 3, a static number gives 12. If cell 3 holds 5, the
            // memory form gives 20. If cell 3 holds 7 and cell 7 holds 2, the pointer form gives
            // 8.
            switch (ArgumentValueContext) {
                case ArgumentValueContext.StaticNumber:
                    this.AddInstructionStep(new InstructionStepDelegate(this.MultiplySimple));
                    break;
                case ArgumentValueContext.MemoryAddress:
                    this.AddInstructionStep(new InstructionStepDelegate(this.MultiplyFromCell));
                    break;
                case ArgumentValueContext.PointerToMemoryAddress:
                    this.AddInstructionStep(new InstructionStepDelegate(this.MultiplyViaPointer));
                    break;
            }
            // Appended outside the switch, so the cost step is added in every case, even when no
            // case matches.
            AddUpdateTimeLogarithmicCostStepForArithmeticalOperation();
        }

        private void MultiplySimple(IMachine machine, IAnimation animation) {
            machine.Memory.CheckAccumulatorForArithmeticalOperation();
            machine.Accumulator *= ArgumentValue;
        }

        private void MultiplyFromCell(IMachine machine, IAnimation animation) {
            machine.Memory.CheckAccumulatorForArithmeticalOperation();
            machine.Accumulator *= machine.Memory[ArgumentValue];
        }

        private void MultiplyViaPointer(IMachine machine, IAnimation animation) {
            machine.Memory.CheckAccumulatorForArithmeticalOperation();
            var memoryAddress = machine.Memory[ArgumentValue];
            machine.Accumulator *= machine.Memory[memoryAddress];
        }
    }
}
