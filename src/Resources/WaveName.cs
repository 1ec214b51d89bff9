namespace RamMachine.Resources
{
    /// <summary>
    /// Names of all wav files which are using by application.
    /// </summary>
    public enum WaveName
    {
        /// <summary>
        /// Names of the sounds the application plays, for example after checking a program.
        /// </summary>
        Apollo13Houston,
        Success
    }
}
