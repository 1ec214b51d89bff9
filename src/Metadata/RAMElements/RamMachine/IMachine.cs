/*
 * Describes the machine state and bookkeeping that instructions work with; Divide, for example,
 * reads and replaces Accumulator and reads cells through Memory.
 */
namespace RamMachine.Metadata.RAMElements.RamMachine
{
    using global::RamMachine.Metadata.RAMElements.Command;
    using global::RamMachine.Metadata.RAMElements.Memory;
    using global::RamMachine.Metadata.RAMElements.Tape;
    using global::RamMachine.Structures.Math;

    /// <summary>
    /// Interface for a RAM machine.
    /// </summary>
    public interface IMachine
    {
        void SetNextInstructionFromLabel(string label);

        void StopProgram();

        /// <summary>
        /// In pointer division, a value read from Memory is used again as an index into Memory
        /// before it divides Accumulator.
        /// </summary>
        Integer Accumulator { get; set; }

        RAMMemory Memory { get; }

        InputTape InputTape { get; }

        OutputTape OutputTape { get; }

        void AddTimeUniformCost(RAMCommands instructionType);

        /// <summary>
        /// Takes an explicit length, while the uniform cost is chosen by command type alone.
        /// </summary>
        void AddTimeLogarithmicCost(int logLength);

        void IncreaseExecutionCounter();

        void OnExecutionCounterChanged(int newCounter);
    }
}
