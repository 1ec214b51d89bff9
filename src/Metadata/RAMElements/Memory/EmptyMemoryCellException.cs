/*
 * Exception type that only forwards its message to Exception; callers distinguish it by type.
 */
using System;

namespace RamMachine.Metadata.RAMElements.Memory
{
    public class EmptyMemoryCellException : Exception
    {
        #region ctor
        public EmptyMemoryCellException(string message)
            : base(message)
        {
        }
        #endregion
    }



}
