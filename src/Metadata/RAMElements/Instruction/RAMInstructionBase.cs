/*
 * Holds one parsed program line and runs it as a list of small step delegates, which a caller can
 * execute one at a time or all at once. PrepareBeforeStartingAction builds the list once, in the
 * order copy animation, controls update, animation, the subclass's own steps, uniform cost and
 * execution counter. It then rewinds the step index so the instruction can run again. Validation
 * errors from the constructor and from ValidateLabels accumulate in a message collection, and any
 * error makes the instruction invalid for good. The per-instruction execution counter persists
 * across runs until ResetExecutionCounter is called.
 */
using System.Collections;
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Resources;

namespace RamMachine.Metadata.RAMElements.Instruction
{
   public abstract class RAMInstructionBase
   {
      protected RAMValidCommand m_CommandInfo;
      protected string m_Label = string.Empty;
      protected string m_RawArgument;

      protected bool m_IsValid = true;
      protected System.Collections.Specialized.StringCollection m_ValidationErrorMessages 
         = new System.Collections.Specialized.StringCollection();

      protected int m_ExecutionCounter = 0;

      public RAMValidCommand CommandInfo => this.m_CommandInfo;

      public string Label => m_Label;

      public bool IsValid => m_IsValid;

      public System.Collections.Specialized.StringCollection ValidationErrorMessages => m_ValidationErrorMessages;

      /// <summary>
      /// Nothing clears the messages or resets the flag, so IsValid stays false once any message is
      /// added.
      /// </summary>
      protected void AddValidationErrorMessage(string value)
      {
         m_IsValid = false;
         m_ValidationErrorMessages.Add(value);
      }

      public string RawArgument => m_RawArgument;

      public RAMInstructionBase(string label, RAMValidCommand command, string rawArgument)
      {
         m_Label = label;
         m_CommandInfo = command;
         m_RawArgument = rawArgument;
         
         // An empty label means the line has none, so only a non-empty label is checked.
         if (label != string.Empty && !IsLabelValid(label))
         {
            AddValidationErrorMessage(StringManager.Instance[StringName.LabelIsNotValid]);
         }
      }

      #region Instructions States
      /// <summary>
      /// Starts at -1, not 0, so PrepareBeforeStartingAction must run before any step; it is what
      /// sets the index to 0.
      /// </summary>
      private int m_CurrentInstructionStepIndex = -1;
      private ArrayList m_InstructionStepsList = new ArrayList();
      /// <summary>
      /// Stops the steps from being added a second time when an instruction is prepared for another
      /// run.
      /// </summary>
      protected bool m_AreInstructionStepsPrepared = false;

      public void DoInstruction(IMachine machine, IAnimation animation)
      {
         while (!IsInstructionFinished)
         {
            DoNextInstructionStep(machine, animation);
         }
      }

      public int ExecutionCounter => this.m_ExecutionCounter;

      public void ResetExecutionCounter()
      {
         m_ExecutionCounter = 0;
      }

      public void PrepareBeforeStartingAction()
      {
         if (!m_AreInstructionStepsPrepared)
         {
            AddCopyInstructionSteps();
            AddAnimationStep();
            PrepareInstructionSteps();

            AddUpdateUniformTimeCost();
            AddUpdateExecutionCounterStep();

            m_AreInstructionStepsPrepared = true;
         }

         // This rewind sits outside the guard, which is what lets an already prepared instruction
         // run again, for example each time a loop returns to it.
         m_CurrentInstructionStepIndex = 0;
      }

      private void AddAnimationStep()
      {
         AddInstructionStep(AnimateAction);
      }

      private void AnimateAction(IMachine machine, IAnimation animation)
      {
         animation.SetAnimationManager(this);
      }

      protected abstract void PrepareInstructionSteps();

      private void AddCopyInstructionSteps()
      {
         AddInstructionStep(CopyInstructionAnimation);
         AddInstructionStep(CopyInstructionControlsUpdate);
      }

      private void CopyInstructionAnimation(IMachine machine, IAnimation animation)
      {
         animation.SetCopyInstructionManager();
      }

      private void CopyInstructionControlsUpdate(IMachine machine, IAnimation animation)
      {
         animation.UpdateControlsAfterCopyInstruction();
      }

      private void AddUpdateUniformTimeCost()
      {
         // A blank or comment-only line adds no uniform cost and no execution count.
         if (m_CommandInfo.Command != RAMCommands.Empty)
         {
            AddInstructionStep(UpdateUniformTimeCost);
         }
      }

      private void UpdateUniformTimeCost(IMachine machine, IAnimation animation)
      {
         machine.AddTimeUniformCost(m_CommandInfo.Command);
      }

      private void AddUpdateExecutionCounterStep()
      {
         if (m_CommandInfo.Command != RAMCommands.Empty)
         {
            AddInstructionStep(UpdateExecutionCounter);
         }
      }

      private void UpdateExecutionCounter(IMachine machine, IAnimation animation)
      {
         // Raises this line's own count, reports the new value through the machine, then raises
         // the machine's total count as well.
         m_ExecutionCounter++;
         machine.OnExecutionCounterChanged(m_ExecutionCounter);
         machine.IncreaseExecutionCounter();
      }

      public void DoNextInstructionStep(IMachine machine, IAnimation animation)
      {
         if (IsInstructionFinished)
            return;

         // Post-increment: the step at the current index runs and the index moves past it, so
         // after the last step IsInstructionFinished becomes true.
         InstructionStepDelegate instructionStep = m_InstructionStepsList[m_CurrentInstructionStepIndex++] as InstructionStepDelegate;

         instructionStep(machine, animation);
      }

      public bool IsInstructionFinished => m_CurrentInstructionStepIndex >= m_InstructionStepsList.Count;

      protected void AddInstructionStep(InstructionStepDelegate instructionStep)
      {
         m_InstructionStepsList.Add(instructionStep);
      }
      #endregion

      #region Validate label

      public void ValidateLabels(Hashtable labels, int myLineNumber)
      {
         // A subclass returns false when its label argument is undeclared, and the duplicate check
         // is then skipped.
         if (!ValidateIfLabelArgumentIsDeclared(labels)) return;
         if (Label == string.Empty) return;

         // The cast needs the label to be present, which holds when labels was built from this
         // same instruction list, as RAMCode does.
         int lineNumber = (int)labels[Label.ToLower()];
         if (lineNumber != myLineNumber)
         {
            AddValidationErrorMessage(
               string.Format(StringManager.Instance[StringName.LabelIsDeclaredMoreThanOnce], Label, lineNumber + 1));
         }
      }

      /// <summary>
      /// Accepts a letter or underscore first, then letters, digits and underscores: _a1 passes,
      /// while 1a, a-b and an empty string fail.
      /// </summary>
      public static bool IsLabelValid(string label)
      {
         if (label.Length == 0)
         {
            return false;
         }
         if (!(char.IsLetter(label[0]) || (label[0] == '_')))
         {
            return false;
         }
         for (int i = 1; i < label.Length; i++)
         {
            if (!(char.IsLetterOrDigit(label[i]) || (label[i] == '_')))
            {
               return false;
            }
         }
         return true;
      }

      protected virtual bool ValidateIfLabelArgumentIsDeclared(Hashtable labels)
      {
         return true;
      }
      #endregion

      private bool m_IsSetBreakpoint;
      public bool IsSetBreakpoint { get { return m_IsSetBreakpoint; } set { m_IsSetBreakpoint = value; } }
   }
}
