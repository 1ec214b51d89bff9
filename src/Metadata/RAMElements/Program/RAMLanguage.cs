/*
 * Program type bound to a folder file, built through the RAMProgram constructor, with its own
 * overrides for loading from and saving to text streams.
 */
using System.IO;
using RamMachine.Metadata.Folders;

namespace RamMachine.Metadata.RAMElements.Program
{
    /// <summary>
    /// Summary description for RAMLanguage.
    /// </summary>
    public class RAMLanguage : RAMProgram
    {
        #region Constructor

        public RAMLanguage(Folders.File file)
            : base(file)
        {
        }
        #endregion

        #region Overriden methods

        protected override void LoadProgram(StreamReader stream)
        {
        }

        protected override void SaveProgram(StreamWriter stream)
        {
        }
        #endregion
    }

}
