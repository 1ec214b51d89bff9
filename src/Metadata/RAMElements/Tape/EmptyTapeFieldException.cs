using System;

namespace RamMachine.Metadata.RAMElements.Tape
{
    /// <summary>
    /// Thrown when an empty tape field is accessed.
    /// </summary>
    public class EmptyTapeFieldException : Exception
    {
        /// <summary>
        /// The message is passed through unchanged to the base exception.
        /// </summary>
        public EmptyTapeFieldException(string message)
            : base(message)
        {
        }
    }
}
