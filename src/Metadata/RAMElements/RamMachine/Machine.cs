using System;
using RamMachine.Metadata.RAMElements.Instruction;
using RamMachine.Metadata.RAMElements.Memory;
using RamMachine.Metadata.RAMElements.Reports;
using RamMachine.Metadata.RAMElements.Tape;
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.Program;
using RamMachine.Structures.Math;

namespace RamMachine.Metadata.RAMElements.RamMachine
{
  /// <summary> Represents RAM machine </summary>
  public class Machine : IMachine
  {
    /// <summary> Memory (including accumulator register) of RAM machine</summary>
    public RAMMemory Memory { get { return m_Memory; } }
    private readonly RAMMemory m_Memory = new RAMMemory();
    /// <summary> Input tape (containing integer sequence)</summary>
    public InputTape InputTape { get { return m_InputTape; } }
    private readonly InputTape m_InputTape = new InputTape();
    /// <summary> Output tape (containing integer sequence)</summary>
    public OutputTape OutputTape { get { return m_OutputTape; } }
    private readonly OutputTape m_OutputTape = new OutputTape();
    /// <summary> Program control block (containing list of instructions)</summary>
    public RAMCode Program { get { return m_Program; } }
    /// <summary>
    /// Assigned once in the constructor; every index check below reads Instructions.Count from this
    /// program.
    /// </summary>
    private readonly RAMCode m_Program;

    private bool m_IsProgramRunning;
    /// <summary>
    /// Set to -1 by StartProgram, so until GoToNextInstruction is first called the index is out of
    /// range and the bounds-checked members return null, true, false or an empty string.
    /// </summary>
    private int m_CurrentProgramLineIndex;
    /// <summary>
    /// Holds the line run after the current one; GoToNextInstruction copies it into the current
    /// index and then moves it one line on, so a jump only has to overwrite it.
    /// </summary>
    private int m_NextProgramLineIndex = 1;
    private int m_NumberOfExecutedInstructions;
    /// <summary>
    /// Highest execution counter reported by any single line, not a line index;
    /// OnExecutionCounterChanged only ever raises it.
    /// </summary>
    private int m_MaxExecutionCounterInstruction;
    private readonly TimeComplexityReport m_TimeComplexityReport;
    private readonly SpaceComplexityReport m_SpaceComplexityReport;

    /// <summary> Creates new instance of the class <see cref="Machine"/> </summary>
    public Machine(RAMCode program)
    {
      m_Program = program;
      // The reports are created after m_Program is assigned because they receive this machine.
      m_TimeComplexityReport = new TimeComplexityReport(this);
      m_SpaceComplexityReport = new SpaceComplexityReport(this);
    }

    /// <summary> Value of accumulator register</summary>
    public Integer Accumulator
    {
      get { return m_Memory.Accumulator; }
      set { m_Memory.Accumulator = value; }
    }

    /// <summary> Indicates that program is running </summary>
    public bool IsProgramRunning { get { return m_IsProgramRunning; } }

    /// <summary> Program control "instruction"/line </summary>
    public int CurrentInstructionLineIndex { get { return m_CurrentProgramLineIndex; } }

    /// <summary> Prepares execution of the next instruction </summary>
    public void SetNextInstructionFromLabel(string label)
    {
      // Overrides the default fall-through; it takes effect at the next GoToNextInstruction, not
      // at once.
      m_NextProgramLineIndex = m_Program.GetProgramLineIndexFromLabel(label);
    }

    /// <summary> Index of instructions (returned instruction may not be executable one thus it can be comments or empty lines) </summary>
    public int GetInstructionIndexFromLabel(string label)
    {
      return m_Program.GetProgramLineIndexFromLabel(label);
    }

    /// <summary> Executes the current instruction up to finish of the instruction (increments program controll) </summary>
    public void RunCurrentInstruction(IAnimation animation)
    {
      // Running past the last line ends the program instead of throwing. A negative index is not
      // checked here, so this must not be called before GoToNextInstruction.
      if (m_CurrentProgramLineIndex >= m_Program.Instructions.Count)
      {
        StopProgram();
        return;
      }
      CurrentInstruction.DoInstruction(this, animation);
    }

    /// <summary> Current executed instruction </summary> 
    public RAMInstructionBase CurrentInstruction
    {
      get
      {
        if (m_CurrentProgramLineIndex < 0 || m_CurrentProgramLineIndex >= m_Program.Instructions.Count)
          return null;
        // Yields null if the line is not a RAMInstructionBase.
        return m_Program.Instructions[m_CurrentProgramLineIndex] as RAMInstructionBase;
      }
    }

    /// <summary> Indicates sthat current instruction breakpoint has been set (thus program should be stopped) </summary>
    public bool IsCurrentInstructionWithBreakpoint
    {
      get
      {
        var instruction = CurrentInstruction;
        return instruction == null ? false : instruction.IsSetBreakpoint;
      }
    }

    /// <summary> Executes the current instruction step (it doesn't increment program control) </summary>
    public void RunCurrentInstructionStep(IAnimation animation)
    {
      // Same end-of-program guard as RunCurrentInstruction; the cast below assumes every line is a
      // RAMInstructionBase.
      if (m_CurrentProgramLineIndex >= m_Program.Instructions.Count)
      {
        StopProgram();
        return;
      }
      var instruction = m_Program.Instructions[m_CurrentProgramLineIndex] as RAMInstructionBase;
      instruction.DoNextInstructionStep(this, animation);
    }

    /// <summary> Indicates that current program instruction has been fully executed </summary>
    public bool IsInstructionFinished
    {
      get
      {
        // Out-of-range indices count as finished, so a stepping loop moves on instead of stalling.
        if (m_CurrentProgramLineIndex < 0 || m_CurrentProgramLineIndex >= m_Program.Instructions.Count)
          return true;
        var instruction = m_Program.Instructions[m_CurrentProgramLineIndex] as RAMInstructionBase;
        return instruction.IsInstructionFinished;
      }
    }

    /// <summary> Increments program control thus the next instruction is prepared </summary>
    public void GoToNextInstruction()
    {
      // Example: with current 3 and next 4, this gives current 4 and next 5; after a jump to label
      // line 10 it gives current 10 and next 11.
      m_CurrentProgramLineIndex = m_NextProgramLineIndex++;

      if (m_CurrentProgramLineIndex < m_Program.Instructions.Count)
      {
        var instruction = m_Program.Instructions[m_CurrentProgramLineIndex] as RAMInstructionBase;
        // Each line is reset before its first step, so steps from an earlier visit do not carry
        // over, for example in loops.
        instruction.PrepareBeforeStartingAction();
      }
      else
        StopProgram();
    }

    /// <summary> Indicates that current instruction is empty (e.g. comment) </summary>
    public bool IsCurrentInstructionEmpty
    {
      get
      {
        if (m_CurrentProgramLineIndex >= 0 && m_CurrentProgramLineIndex < m_Program.Instructions.Count)
        {
          var instruction = m_Program.Instructions[m_CurrentProgramLineIndex] as RAMInstructionBase;
          return instruction is EmptyInstruction;
        }
        // Out of range is reported as not empty.
        return false;
      }
    }
    
    /// <summary> Text version of the current executed instruction </summary> 
    public string CurrentInstructionName
    {
      get
      {
        if (m_CurrentProgramLineIndex >= 0 && m_CurrentProgramLineIndex < m_Program.Instructions.Count)
        {
          var instruction = m_Program.Instructions[m_CurrentProgramLineIndex] as RAMInstructionBase;
          return instruction.CommandInfo.TextVersion;
        }
        return String.Empty;
      }
    }

    /// <summary> Raw additional argument (if instruction isn't indirect-addresable, raw argument and argument value are the same) </summary> 
    public string CurrentInstructionArgumentAsString
    {
      get
      {
        if (m_CurrentProgramLineIndex >= 0 && m_CurrentProgramLineIndex < m_Program.Instructions.Count)
        {
          var instruction = m_Program.Instructions[m_CurrentProgramLineIndex] as RAMInstructionBase;
          return instruction.RawArgument;
        }
        return String.Empty;
      }
    }

    /// <summary> Starts the program (resets report statistics and program control) </summary>
    public void StartProgram()
    {
      // A second start while running is ignored, so statistics and position are not reset partway
      // through.
      if (m_IsProgramRunning)
        return;

      m_IsProgramRunning = true;
      m_NumberOfExecutedInstructions = 0;
      m_MaxExecutionCounterInstruction = 0;
      m_TimeComplexityReport.ClearReport();
      m_SpaceComplexityReport.ClearReport();

      // The pair -1 and 0 means the first GoToNextInstruction lands on line 0.
      m_CurrentProgramLineIndex = -1;
      m_NextProgramLineIndex = 0;
    }

    /// <summary> Stops program </summary>
    public void StopProgram()
    {
      if (!m_IsProgramRunning)
        return;

      m_IsProgramRunning = false;
    }

    /// <summary> Updates program breakpoints (thus running program should be stopped if break point is reached) </summary>
    public void UpdateProgramBreakpoints(bool[] breakpoints)
    {
      // breakpoints must have at least one entry per program line, indexed the same way, or an
      // IndexOutOfRangeException is thrown.
      for (int i = 0; i < m_Program.Instructions.Count; i++)
      {
        var instruction = m_Program.Instructions[i] as RAMInstructionBase;
        instruction.IsSetBreakpoint = breakpoints[i];
      }
    }

    /// <summary> Statistics: number of executed instruction </summary>
    public int NumberOfExecutedInstructions { get { return m_NumberOfExecutedInstructions; } }
    
    /// <summary> Increments number of executed program instructions (or line) </summary>
    public void IncreaseExecutionCounter()
    {
      m_NumberOfExecutedInstructions++;
    }

    /// <summary> Statistics: the most repeated instruction index </summary>
    public int MaxExecutionCounterInstruction { get { return m_MaxExecutionCounterInstruction; } }
    
    /// <summary> Indicates that one of the execution counter (for instruction/line) is increased </summary>
    public void OnExecutionCounterChanged(int newCounter)
    {
      // Example: counters arriving as 3, 7, 5 leave the maximum at 7.
      m_MaxExecutionCounterInstruction = Math.Max(newCounter, m_MaxExecutionCounterInstruction);
    }

    /// <summary> Array of execution counters for all program lines </summary>
    public int[] ExecutionCounters
    {
      get
      {
        // A new array on each read, so the caller can change it without touching the instructions.
        var executionCounters =  new int[m_Program.Instructions.Count];
        for (int i = 0; i < m_Program.Instructions.Count; i++)
        {
          var instruction = m_Program.Instructions[i] as RAMInstructionBase;
          executionCounters[i] = instruction.ExecutionCounter;
        }
        return executionCounters;
      }
    }

    /// <summary> Clears all execution statistics for all program instructions </summary>
    public void ClearExecutionStatistics()
    {
      // Unlike StartProgram, this also resets each line's own counter but leaves the complexity
      // reports untouched.
      m_NumberOfExecutedInstructions = 0;
      m_MaxExecutionCounterInstruction = 0;
      for (int i = 0; i < m_Program.Instructions.Count; i++)
      {
        var instruction = m_Program.Instructions[i] as RAMInstructionBase;
        instruction.ResetExecutionCounter();
      }
    }

    /// <summary> Time complexity report </summary>
    public TimeComplexityReport TimeComplexityReport { get { return m_TimeComplexityReport; } }
    
    /// <summary> Space complexity report </summary>
    public SpaceComplexityReport SpaceComplexityReport { get { return m_SpaceComplexityReport; } }
    
    /// <summary> Increases time complexity value with uniform cost </summary>
    public void AddTimeUniformCost(RAMCommands instructionType)
    {
      m_TimeComplexityReport.AddUniformCost(instructionType);
    }

    /// <summary> Increases time complexity value with logarithmic cost </summary>
    public void AddTimeLogarithmicCost(int logLength)
    {
      m_TimeComplexityReport.AddLogarithmicCost(logLength);
    }
  }
}
