/*
 * Defines the instruction that ends program execution. It accepts no argument and runs as one step
 * that calls machine.StopProgram.
 */
using RamMachine.Resources;
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.RamMachine;

namespace RamMachine.Metadata.RAMElements.Instruction
{
    public class Halt : RAMInstructionBase
    {
        public Halt(string label, RAMValidCommand command, string rawArgument)
            : base(label, command, rawArgument)
        {
            // Validate raw argument. If there is one, instruction is considered invalid.

            if (m_RawArgument != string.Empty)
            {
                // Any non-empty raw argument adds a validation message. The constructor still
                // completes, and the instruction is simply marked invalid.
                AddValidationErrorMessage(StringManager.Instance[StringName.HaltDoesNotTakeArgument]);
            }
        }

        protected override void PrepareInstructionSteps()
        {
            // One step only. Halt does not touch the animation it is given.
            AddInstructionStep(new InstructionStepDelegate(StopProgram));
        }

        private void StopProgram(IMachine machine, IAnimation animation)
        {
            machine.StopProgram();
        }
    }
}
