/*
 * Implements the JZERO instruction as two steps run in order: first the jump to the target label
 * is taken when the accumulator equals zero, then the time logarithmic cost grows by the
 * accumulator's decimal digit count.
 */
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Metadata.RAMElements.Command;

namespace RamMachine.Metadata.RAMElements.Instruction
{
	/// <summary>
	/// Executing the command: JZERO b
	/// if accumulator == 0 then jump(b).
	/// </summary>
	public class JumpIfZero : RAMInstructionLabelArgumentBase
	{
		public JumpIfZero(string label, RAMValidCommand command, string rawArgument) : base(label, command, rawArgument)
		{
		}
        
        private void PureJumpStep(IMachine mashine, IAnimation animation)
        {
            if (mashine.Accumulator.Equals(0))
            {
                mashine.SetNextInstructionFromLabel(TargetJumpLabel);
            }
        }

        private void UpdateTimeLogarithmicCostStep(IMachine machine, IAnimation animation)
        {
            // Charged whether or not the jump was taken; e.g. a three-digit accumulator adds 3.
            machine.AddTimeLogarithmicCost(machine.Accumulator.Length10);   // length
        }

        protected override void PrepareInstructionSteps()
        {
            AddInstructionStep(new InstructionStepDelegate(PureJumpStep));
            AddInstructionStep(new InstructionStepDelegate(UpdateTimeLogarithmicCostStep));   
        }
	}
}
