namespace RamMachine.Metadata.RAMElements.Instruction
{
    using global::RamMachine.Metadata.RAMElements.RamMachine;

    /// <summary>
    /// A delegate describing how to execute a single instruction step by an instruction.
    /// </summary>
    public delegate void InstructionStepDelegate(IMachine mashine, IAnimation animation);
}
