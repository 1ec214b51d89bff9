/*
 * Stores the accumulator in memory, either in the cell the argument names or, for a pointer
 * argument, in the cell whose address that cell holds. PrepareInstructionSteps queues two steps
 * for the chosen context: first the write, then the logarithmic time cost, which adds the Length10
 * of the accumulator, of the argument and, for pointers, of the pointer cell.
 */
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.RamMachine;

namespace RamMachine.Metadata.RAMElements.Instruction
{
  /// <summary> Represents the instruction that stores the accumulator in memory </summary>
  public class Store : RAMInstructionNumberArgumentBase
  {
    public Store(string label, RAMValidCommand command, string rawArgument)
        : base(label, command, rawArgument)
    { }

    /// <summary> 'Store' command doesn't support constant numbers </summary>
    protected override bool IsConstantNumberArgumentAllowed { get { return false; } }
    
    /// <summary> Prepares 'instruction steps' </summary>
    protected override void PrepareInstructionSteps()
    {
      // Any other context adds no steps, so the instruction then changes nothing.
      switch (ArgumentValueContext)
      {
        case ArgumentValueContext.MemoryAddress:
          AddInstructionStep(StoreToCell);
          AddInstructionStep(UpdateTimeLogarithmicCostStepToCell);
          break;
        case ArgumentValueContext.PointerToMemoryAddress:
          AddInstructionStep(StoreViaPointer);
          AddInstructionStep(UpdateTimeLogarithmicCostStepViaPointer);
          break;
      }
    }

    private void StoreToCell(IMachine machine, IAnimation animation)
    {
      machine.Memory[ArgumentValue] = machine.Accumulator;
    }

    /// <summary>
    /// Example: with argument 5 and cell 5 holding 12, the accumulator is written to cell 12.
    /// </summary>
    private void StoreViaPointer(IMachine machine, IAnimation animation)
    {
      // Indirect addressing: the cell named by the argument holds the address that is written.
      var writePosition = machine.Memory[ArgumentValue];
      machine.Memory[writePosition] = machine.Accumulator;
    }

    private void UpdateTimeLogarithmicCostStepToCell(IMachine machine, IAnimation animation)
    {
      machine.AddTimeLogarithmicCost(machine.Accumulator.Length10);
      machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
    }

    /// <summary>
    /// Runs after StoreViaPointer, so it reads cell ArgumentValue as it stands after the write.
    /// </summary>
    private void UpdateTimeLogarithmicCostStepViaPointer(IMachine machine, IAnimation animation)
    {
      machine.AddTimeLogarithmicCost(machine.Accumulator.Length10);
      machine.AddTimeLogarithmicCost(ArgumentValue.Length10);
      machine.AddTimeLogarithmicCost(machine.Memory[ArgumentValue].Length10);
    }
  }
}
