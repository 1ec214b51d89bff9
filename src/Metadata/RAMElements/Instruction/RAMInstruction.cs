/*
 * Defines instructions whose argument is a jump label, plus an instruction for an empty line. The
 * label base validates the argument when it is constructed. Given the table of declared labels, it
 * also checks that the target exists, recording problems through AddValidationErrorMessage.
 * JumpIfGreaterThanZero registers a conditional jump step and a logarithmic time cost step. The
 * empty instruction accepts no argument and registers no steps.
 */
using System;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Metadata.RAMElements.Memory;
using System.Collections;
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Resources;
using RamMachine.Structures.Math;

namespace RamMachine.Metadata.RAMElements.Instruction
{
    /// <summary>
    /// Every instruction that contains a label in its argument shoud be derived from this class.
    /// </summary>
    public abstract class RAMInstructionLabelArgumentBase : RAMInstructionBase
    {
        #region Public properties

        public string TargetJumpLabel
        {
            get { return m_TargetJumpLabel; }
        }
        #endregion

        #region Protected data members

        protected string m_TargetJumpLabel = string.Empty;
        #endregion
        #region ctor

        public RAMInstructionLabelArgumentBase(string label, RAMValidCommand command, string rawArgument)
            : base(label, command, rawArgument)
        {
            // The whole raw argument is taken as the target label. An empty one gets the
            // missing-label message with the command's text; otherwise IsLabelValid checks its
            // form.
            m_TargetJumpLabel = rawArgument;

            if (m_TargetJumpLabel == String.Empty)
                AddValidationErrorMessage(String.Format(StringManager.Instance[StringName.InstructionMustHaveLabelArgument], command.TextVersion));
            else
                if (!IsLabelValid(m_TargetJumpLabel))
                    AddValidationErrorMessage(StringManager.Instance[StringName.LabelArgumentIsNotValid]);
        }
        #endregion

        #region Overrides

        protected override bool ValidateIfLabelArgumentIsDeclared(Hashtable labels)
        {
            // The label is lower-cased for the lookup, so the argument Loop is found only under
            // the key loop. When the label is absent, this records a message and returns false.
            if (!labels.ContainsKey(m_TargetJumpLabel.ToLower()))
            {
                AddValidationErrorMessage(String.Format(StringManager.Instance[StringName.ArgumentContainsNotDeclaredLabel], m_TargetJumpLabel));
                return false;
            }

            return true;
        }
        #endregion
    }
    /// <summary>
    /// JumpIfGreaterThanZero RAM instruction.
    /// </summary>
    public class JumpIfGreaterThanZero : RAMInstructionLabelArgumentBase
    {
        #region ctor

        public JumpIfGreaterThanZero(string label, RAMValidCommand command, string rawArgument)
            : base(label, command, rawArgument)
        {
        }
        #endregion

        #region Instruction steps

        private void PureJumpStep(IMachine mashine, IAnimation animation)
        {
            // Only a strictly positive accumulator jumps; zero or a negative value leaves the next
            // instruction unchanged.
            if (mashine.Accumulator > 0)
                mashine.SetNextInstructionFromLabel(TargetJumpLabel);
        }

        private void UpdateTimeLogarithmicCostStep(IMachine machine, IAnimation animation)
        {
            // The cost is charged whether or not the jump was taken, using the accumulator's
            // Length10.
            machine.AddTimeLogarithmicCost(machine.Accumulator.Length10);
        }
        #endregion

        #region Preparation methods

        protected override void PrepareInstructionSteps()
        {
            // Steps are registered in this order: the jump test first, then the cost.
            AddInstructionStep(new InstructionStepDelegate(PureJumpStep));
            AddInstructionStep(new InstructionStepDelegate(UpdateTimeLogarithmicCostStep));
        }
        #endregion
    }

    public class EmptyInstruction : RAMInstructionBase
    {
        public EmptyInstruction(string label, RAMValidCommand command, string rawArgument)
            : base(label, command, rawArgument)
        {
            // Any argument text on an empty line is a validation error.
            if (m_RawArgument != string.Empty)
                AddValidationErrorMessage(StringManager.Instance[StringName.EmptyLineDoesNotTakeArgument]);
        }

        protected override void PrepareInstructionSteps()
        {
        }
    }
}
