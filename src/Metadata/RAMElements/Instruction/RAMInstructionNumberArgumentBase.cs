/*
 * Parses and checks the single numeric argument of instructions that take one. It records both the
 * value and how it is addressed: a constant, a memory cell, or a cell reached through a pointer.
 * The constructor reports a missing or malformed argument as a validation error, and subclasses
 * read ArgumentValueContext when they build their steps. It also offers cost steps for arithmetic
 * instructions, which charge for the accumulator as well as the argument.
 */
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Resources;
using RamMachine.Structures.Math;

namespace RamMachine.Metadata.RAMElements.Instruction
{
   public abstract class RAMInstructionNumberArgumentBase : RAMInstructionBase
   {
      protected ArgumentValueContext m_ArgumentValueContext;
      protected Integer m_ArgumentValue;

      public Integer ArgumentValue => m_ArgumentValue;
      public ArgumentValueContext ArgumentValueContext => m_ArgumentValueContext;

      public RAMInstructionNumberArgumentBase(string label, RAMValidCommand command, string rawArgument)
         : base(label, command, rawArgument)
      {
         if (rawArgument == string.Empty)
         {
            AddValidationErrorMessage(string.Format(StringManager.Instance[StringName.InstructionMustHaveArgument],
                                              command.TextVersion));
            // Returning here keeps ValidateNumberArgument from indexing the first character of an
            // empty string.
            return;
         }

         if (!ValidateNumberArgument(rawArgument))
         {
            AddValidationErrorMessage(StringManager.Instance[StringName.ArgumentIsNotValid]);
         }
      }


      /// <summary>
      /// Examples: =-5 is a constant of -5, ^3 a pointer through cell 3, and 12 is cell 12. The
      /// inputs =, =- and 1a fail, and -2 fails later because addresses cannot be negative. The
      /// context field is set even when the result is false.
      /// </summary>
      protected bool ValidateNumberArgument(string rawArgument)
      {
         int increasedStartIndex = 0;
         switch (rawArgument[0])
         {
            case '=':
               m_ArgumentValueContext = ArgumentValueContext.StaticNumber;
               increasedStartIndex++;
               break;
            case '^':
               m_ArgumentValueContext = ArgumentValueContext.PointerToMemoryAddress;
               increasedStartIndex++;
               break;
            default:
               m_ArgumentValueContext = ArgumentValueContext.MemoryAddress;
               break;
         }

         if (increasedStartIndex >= rawArgument.Length)
         {
            return false;
         }

         int numberStartingPosition = increasedStartIndex;

         // numberStartingPosition was fixed before this skip, so the minus sign stays in the text
         // handed to Integer.
         if (rawArgument[increasedStartIndex] == '-')
         {
            increasedStartIndex++;
         }

         if (increasedStartIndex >= rawArgument.Length)
         {
            return false;
         }

         for (int i = increasedStartIndex; i < rawArgument.Length; i++)
         {
            if (!char.IsDigit(rawArgument, i))
            {
               return false;
            }
         }

         // This check comes after the syntax checks, so a well-formed constant is still rejected
         // when a subclass disallows constants.
         if (!IsConstantNumberArgumentAllowed && m_ArgumentValueContext == ArgumentValueContext.StaticNumber)
         {
            return false;
         }

         m_ArgumentValue = new Integer(rawArgument.Substring(numberStartingPosition));
         return ValidateContextAndValue();
      }

      private bool ValidateContextAndValue()
      {
         switch (m_ArgumentValueContext)
         {
            case ArgumentValueContext.MemoryAddress:
            case ArgumentValueContext.PointerToMemoryAddress:
               if (m_ArgumentValue < 0)
                  return false;
               break;
         }
         return true;
      }

      /// <summary>
      /// A subclass overrides this to return false to make '=' arguments fail validation.
      /// </summary>
      protected virtual bool IsConstantNumberArgumentAllowed { get { return true; } }

      protected void AddUpdateTimeLogarithmicCostStepForArithmeticalOperation()
      {
         switch (this.ArgumentValueContext)
         {
            case ArgumentValueContext.StaticNumber:
               AddInstructionStep(UpdateTimeLogarithmicCostStepSimple);
               break;
            case ArgumentValueContext.MemoryAddress:
               AddInstructionStep(UpdateTimeLogarithmicCostStepFromCell);
               break;
            case ArgumentValueContext.PointerToMemoryAddress:
               AddInstructionStep(UpdateTimeLogarithmicCostStepViaPointer);
               break;
         }
      }

      /// <summary>
      /// Unlike the cost steps in Load, these also charge Length10 of the accumulator's value at
      /// the moment the step runs.
      /// </summary>
      private void UpdateTimeLogarithmicCostStepSimple(IMachine machine, IAnimation animation)
      {
         machine.AddTimeLogarithmicCost(machine.Accumulator.Length10);
         machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
      }

      private void UpdateTimeLogarithmicCostStepFromCell(IMachine machine, IAnimation animation)
      {
         machine.AddTimeLogarithmicCost(machine.Accumulator.Length10);
         machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
         machine.AddTimeLogarithmicCost(machine.Memory[ArgumentValue].Length10);
      }

      /// <summary>
      /// Example for ^3 with cell 3 holding 7: charges the accumulator, then 3, then the 7 in cell
      /// 3, then the value in cell 7.
      /// </summary>
      private void UpdateTimeLogarithmicCostStepViaPointer(IMachine machine, IAnimation animation)
      {
         Integer pointer = machine.Memory[ArgumentValue];
         machine.AddTimeLogarithmicCost(machine.Accumulator.Length10);
         machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
         machine.AddTimeLogarithmicCost(machine.Memory[ArgumentValue].Length10);
         machine.AddTimeLogarithmicCost(machine.Memory[pointer].Length10);
      }
   }
}
