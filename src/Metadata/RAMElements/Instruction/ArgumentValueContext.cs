namespace RamMachine.Metadata.RAMElements.Instruction
{
    /// <summary>
    /// Determines the type of an instruction argument.
    /// </summary>
    public enum ArgumentValueContext
    {
        /// <summary>
        /// None is used when an instruction takes no argument, as with Halt.
        /// </summary>
        None,
        StaticNumber,
        MemoryAddress,
        PointerToMemoryAddress
    }
}
