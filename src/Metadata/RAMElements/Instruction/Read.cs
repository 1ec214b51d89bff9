/*
 * Takes the next integer from the input tape and stores it in memory, either in the cell the
 * argument names or in the cell whose address is held there; a constant-number argument is
 * rejected by the overridden property. Each addressing mode queues a store step and then a
 * matching cost step. The store step records the value it read so that the cost step can charge
 * its Length10. After storing, the animation is asked to keep the current input tape field
 * visible.
 */
using System;
using RamMachine.Metadata.RAMElements.Memory;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Structures.Math;

namespace RamMachine.Metadata.RAMElements.Instruction
{
  /// <summary> Represents input reading instruction (from input tape) </summary>
  public class Read : RAMInstructionNumberArgumentBase
  {
    /// <summary>
    /// Set by the store step and read by the cost step, so it depends on the two steps running in
    /// their queued order.
    /// </summary>
    private Integer m_LastReadValue;

    /// <summary> Creates new instance of the class <see cref="Read"/></summary>
    public Read(string label, RAMValidCommand command, string rawArgument)
        :base(label, command, rawArgument)
    { }
    
    /// <summary> 'Read' command does't support constant numbers </summary>
    protected override bool IsConstantNumberArgumentAllowed { get { return false; } }

    /// <summary> Prepares 'instruction steps' </summary>
    protected override void PrepareInstructionSteps()
    {
      switch (ArgumentValueContext)
      {
        case ArgumentValueContext.MemoryAddress:
          AddInstructionStep(ReadToCell);
          AddInstructionStep(UpdateTimeLogarithmicCostStepFromCell);
          break;
        case ArgumentValueContext.PointerToMemoryAddress:
          AddInstructionStep(ReadViaPointer);
          AddInstructionStep(UpdateTimeLogarithmicCostStepViaPointer);
          break;
      }
    }

    private void ReadToCell(IMachine machine, IAnimation animation)
    {
      m_LastReadValue = machine.InputTape.Read();
      machine.Memory[ArgumentValue] = m_LastReadValue;
      animation.EnsureCurrentInputTapeFieldIsVisible();
    }

    private void ReadViaPointer(IMachine machine, IAnimation animation)
    {
      m_LastReadValue = machine.InputTape.Read();
      // For example, if the argument is 2 and cell 2 holds 9, the read value goes into cell 9.
      var writePosition = machine.Memory[ArgumentValue];
      machine.Memory[writePosition] = m_LastReadValue;
      animation.EnsureCurrentInputTapeFieldIsVisible();
    }

    private void UpdateTimeLogarithmicCostStepFromCell(IMachine machine, IAnimation animation)
    {
      machine.AddTimeLogarithmicCost(m_LastReadValue.Length10); // k(j0)
      machine.AddTimeLogarithmicCost(ArgumentValue.Length10); // l(i0)
    }

    private void UpdateTimeLogarithmicCostStepViaPointer(IMachine machine, IAnimation animation)
    {
      machine.AddTimeLogarithmicCost(m_LastReadValue.Length10); // k(j0)
      machine.AddTimeLogarithmicCost(ArgumentValue.Length10); // l(i0)
      // The pointer cell is read again here, after the store; if it held its own address, the
      // store has overwritten it and the new value's length is charged.
      machine.AddTimeLogarithmicCost(machine.Memory[ArgumentValue].Length10); // l(u(i0))
    }
  }
}
