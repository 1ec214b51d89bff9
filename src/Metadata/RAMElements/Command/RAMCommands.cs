namespace RamMachine.Metadata.RAMElements.Command
{
    /// <summary>
    /// Names of all valid commands
    /// </summary>
    public enum RAMCommands
    {
        /// <summary>
        /// Empty stands for a blank program line, which takes no argument.
        /// </summary>
        Empty,
        Load,
        Store,
        Read,
        Write,
        Add,
        Sub,
        Mult,
        Div,
        /// <summary>
        /// Jump, Jzero and Jgtz take a label argument instead of a number.
        /// </summary>
        Jump,
        Jzero,
        Jgtz,
        Halt,
    }
}
