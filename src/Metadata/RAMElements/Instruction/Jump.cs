/*
 * Unconditional jump: execution moves to the instruction that carries the target label, and the
 * step costs a fixed logarithmic time of 1.
 */
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.RamMachine;

namespace RamMachine.Metadata.RAMElements.Instruction {
    public class Jump : RAMInstructionLabelArgumentBase {

        public Jump(string label, RAMValidCommand command, string rawArgument) : base(label, command, rawArgument) { }

        private void PureJumpStep(IMachine mashine, IAnimation animation) {
            mashine.SetNextInstructionFromLabel(TargetJumpLabel);
        }

        private void UpdateTimeLogarithmicCostStep(IMachine machine, IAnimation animation) {
            machine.AddTimeLogarithmicCost(1);
        }

        /// <summary>
        /// Registered in this order: the jump target is set first, then the constant cost of 1 is
        /// charged whatever the label.
        /// </summary>
        protected override void PrepareInstructionSteps() {
            this.AddInstructionStep(new InstructionStepDelegate(this.PureJumpStep));
            this.AddInstructionStep(new InstructionStepDelegate(this.UpdateTimeLogarithmicCostStep));
        }
    }
}
