/*
 * Loads the accumulator from the parsed argument in one of three ways: the number itself for '=',
 * the memory cell it names, or, for '^', the cell whose address is stored in the named cell.
 * PrepareInstructionSteps picks the load step and its matching logarithmic cost step from the
 * argument context. The base class runs them in that order, between its own copy, animation,
 * uniform cost and counter steps.
 */
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Resources;
using RamMachine.Structures.Math;

namespace RamMachine.Metadata.RAMElements.Instruction
{
   public class Load : RAMInstructionNumberArgumentBase
   {
      public Load(string label, RAMValidCommand command, string rawArgument) : base(label, command, rawArgument)
      {}
   
      /// <summary>
      /// Each context adds a load step followed by a cost step. Loading writes only the
      /// accumulator, so the cost step, run afterwards, reads the same cells the load read.
      /// </summary>
      protected override void PrepareInstructionSteps()
      {
         switch (ArgumentValueContext)
         {
            case ArgumentValueContext.StaticNumber:
               AddInstructionStep(LoadSimple);
               AddInstructionStep(UpdateTimeLogarithmicCostStepSimple);
               break;
            case ArgumentValueContext.MemoryAddress:
               AddInstructionStep(LoadFromCell);
               AddInstructionStep(UpdateTimeLogarithmicCostStepFromCell);
               break;
            case ArgumentValueContext.PointerToMemoryAddress:
               AddInstructionStep(LoadViaPointer);
               AddInstructionStep(UpdateTimeLogarithmicCostStepViaPointer);
               break;
         }
      }

      
      private void LoadSimple(IMachine machine, IAnimation animation)
      {
         machine.Accumulator = ArgumentValue;
      }

      private void LoadFromCell(IMachine machine, IAnimation animation)
      {
         machine.Accumulator = machine.Memory[ArgumentValue];
      }
      
      private void LoadViaPointer(IMachine machine, IAnimation animation)
      {
         // Example: for ^3 with cell 3 holding 7, the accumulator receives the value in cell 7.
         Integer pointer = machine.Memory[ArgumentValue];
         machine.Accumulator = machine.Memory[pointer];
      }

      private void UpdateTimeLogarithmicCostStepSimple(IMachine machine, IAnimation animation)
      {
         machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
      }

      private void UpdateTimeLogarithmicCostStepFromCell(IMachine machine, IAnimation animation)
      {
         machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
         machine.AddTimeLogarithmicCost(machine.Memory[ArgumentValue].Length10);
      }

      /// <summary>
      /// Charges Length10 of the address, of the pointer held there and of the loaded value: three
      /// terms, where a constant is charged one.
      /// </summary>
      private void UpdateTimeLogarithmicCostStepViaPointer(IMachine machine, IAnimation animation)
      {
         Integer pointer = machine.Memory[ArgumentValue];
         machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
         machine.AddTimeLogarithmicCost(machine.Memory[ArgumentValue].Length10);
         machine.AddTimeLogarithmicCost(machine.Memory[pointer].Length10);
      }
   }
}
