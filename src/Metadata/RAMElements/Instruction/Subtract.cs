/*
 * Implements the subtract instruction. While the instruction is being prepared, the argument
 * context picks one of three subtraction steps: a literal value, a memory cell, or a cell reached
 * through a pointer cell. The time cost step is added after it. Each step checks the accumulator
 * first and then lowers it by the chosen value.
 */
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.RamMachine;

namespace RamMachine.Metadata.RAMElements.Instruction
{
  /// <summary> Represents subtraction instruction </summary>
  public class Subtract : RAMInstructionNumberArgumentBase
  {
    public Subtract(string label, RAMValidCommand command, string rawArgument)
        : base(label, command, rawArgument)
    { }
    
    /// <summary> Prepares 'instruction steps' </summary>
    protected override void PrepareInstructionSteps()
    {
      switch (ArgumentValueContext)
      {
        case ArgumentValueContext.StaticNumber:
          AddInstructionStep(SubtractSimple);
          break;
        case ArgumentValueContext.MemoryAddress:
          AddInstructionStep(SubtractFromCell);
          break;
        case ArgumentValueContext.PointerToMemoryAddress:
          AddInstructionStep(SubtractViaPointer);
          break;
      }
      
      // Added after the subtraction step in each case.
      AddUpdateTimeLogarithmicCostStepForArithmeticalOperation();
    }

    private void SubtractSimple(IMachine machine, IAnimation animation)
    {
      // Runs before the accumulator changes. The machine tests show that an empty accumulator
      // raises the AccumulatorIsEmpty error for arithmetic.
      machine.Memory.CheckAccumulatorForArithmeticalOperation();
      machine.Accumulator -= ArgumentValue;
    }

    private void SubtractFromCell(IMachine machine, IAnimation animation)
    {
      machine.Memory.CheckAccumulatorForArithmeticalOperation();
      // With the accumulator at 20 and cell 1 holding 6, "sub 1" leaves 14.
      machine.Accumulator -= machine.Memory[ArgumentValue];
    }

    private void SubtractViaPointer(IMachine machine, IAnimation animation)
    {
      machine.Memory.CheckAccumulatorForArithmeticalOperation();
      // The argument names a cell whose content is the address of the value to subtract.
      var addressOfValue = machine.Memory[ArgumentValue];
      // With cell 2 holding 1 and cell 1 holding 6, "sub ^2" subtracts 6.
      machine.Accumulator -= machine.Memory[addressOfValue];
    }
  }
}
