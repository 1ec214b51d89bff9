/*
 * Adds a value to the accumulator, choosing one of three addition steps when the instruction is
 * prepared: the argument number itself, the content of the cell the argument names, or the content
 * of the cell whose address is stored in that cell. A logarithmic time-cost step is queued after
 * the addition step, so the instruction runs as two steps.
 */
using System;
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.Memory;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Structures.Math;

namespace RamMachine.Metadata.RAMElements.Instruction
{
  /// <summary> Represents addition instruction </summary>
  public class Add : RAMInstructionNumberArgumentBase
  {
    public Add(string label, RAMValidCommand command, string rawArgument)
        : base(label, command, rawArgument)
    { }
    
    /// <summary> Prepares 'instruction steps' </summary>
    protected override void PrepareInstructionSteps()
    {
      // Only these three contexts queue an addition step; any other context leaves just the cost
      // step.
      switch (ArgumentValueContext)
      {
        case ArgumentValueContext.StaticNumber:
          AddInstructionStep(AddSimple);
          break;
        case ArgumentValueContext.MemoryAddress:
          AddInstructionStep(AddFromCell);
          break;
        case ArgumentValueContext.PointerToMemoryAddress:
          AddInstructionStep(AddViaPointer);
          break;
      }
      
      AddUpdateTimeLogarithmicCostStepForArithmeticalOperation();
    }

    private void AddSimple(IMachine machine, IAnimation animation)
    {
      machine.Memory.CheckAccumulatorForArithmeticalOperation();
      machine.Accumulator += ArgumentValue;
    }

    private void AddFromCell(IMachine machine, IAnimation animation)
    {
      machine.Memory.CheckAccumulatorForArithmeticalOperation();
      machine.Accumulator += machine.Memory[ArgumentValue];
    }

    private void AddViaPointer(IMachine machine, IAnimation animation)
    {
      machine.Memory.CheckAccumulatorForArithmeticalOperation();
      // For example, if the argument is 3 and cell 3 holds 7, the value of cell 7 is added.
      var addressOfValue = machine.Memory[ArgumentValue];
      machine.Accumulator += machine.Memory[addressOfValue];
    }
  }
}
