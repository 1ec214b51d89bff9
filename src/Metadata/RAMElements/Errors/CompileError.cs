/*
 * Immutable record of one compile error: the line it refers to, the message, and an identifier
 * made fresh for each instance.
 */
using System;

namespace RamMachine.Metadata.RAMElements.Errors
{
    /// <summary>
    /// Summary description for CompileError.
    /// </summary>
    public class CompileError
    {
        #region Private data members

        private int m_LineNumber = 0;
        private string m_ErrorMessage = String.Empty;
        private string m_GUID = String.Empty;
        #endregion
        #region Public properties

        public int LineNumber
        {
            get { return m_LineNumber; }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
        }

        public string GUID
        {
            get { return m_GUID; }
        }
        #endregion

        #region ctor

        public CompileError(int lineNumber, string errorMessage)
        {
            m_LineNumber = lineNumber;
            m_ErrorMessage = errorMessage;

            // A new GUID for each instance keeps two errors with the same line and message
            // distinguishable.
            m_GUID = Guid.NewGuid().ToString();
        }
        #endregion
    }
}
