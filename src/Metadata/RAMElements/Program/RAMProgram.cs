/*
 * Base class for a program bound to a File. It tracks whether the program is open and modified,
 * and subclasses supply the text format through LoadProgram and SaveProgram. Open reads the file
 * through LoadProgram, Save rewrites it through SaveProgram, and Close only clears the open flag.
 */
using System.IO;

using RamMachine.Metadata.Folders;

using File = RamMachine.Metadata.Folders.File;

namespace RamMachine.Metadata.RAMElements.Program
{
   public abstract class RAMProgram
    {
      protected bool m_Opened;
      private File m_File;
      protected string m_OriginalProgramText = string.Empty;
      private bool m_Modified = false;

      #region Abstract methods
      protected abstract void LoadProgram(StreamReader stream);
      protected abstract void SaveProgram(StreamWriter stream);
      #endregion

      #region Constructor
      public RAMProgram(File file)
      {
         this.m_File = file;
      }
      #endregion

      #region Public properties
      public string Name => this.m_File.NameWithoutExtension;
      public File File => this.m_File;
      #endregion

      #region Public methods
      public bool Opened => this.m_Opened;

      /// <summary>
      /// Opening twice does nothing. A new file has nothing on disk, so nothing is loaded and the
      /// lines stay as the subclass started them. A file that fails to load leaves it closed.
      /// </summary>
      public void Open()
      {
         if (this.m_Opened)
            return;

         if (!this.m_File.IsNewFile)
         {
            using (StreamReader stream = System.IO.File.OpenText(this.m_File.FullName))
               LoadProgram(stream);
         }

         this.m_Opened = true;
      }

      public void Close()
      {
         if (!this.m_Opened)
            return;

         // Closing does not save, so unsaved changes stay only in this object.
         this.m_Opened = false;
      }

      public void Save()
      {
         // Nothing is written while the program is closed or while its file is still new, and in
         // that case Modified keeps its value.
         if (!this.m_Opened || IsNewFile)
            return;

         // CreateText creates the file or truncates it, so the whole program is rewritten.
         // Modified is cleared only after the stream has closed without an exception.
         using (StreamWriter stream = System.IO.File.CreateText(this.m_File.FullName))
            SaveProgram(stream);
         m_Modified = false;
      }

      public bool IsNewFile => this.m_File.IsNewFile;

      public void SetNewFileName(string newFileName)
      {
         this.m_File.SetNewFileName(newFileName);
      }

      public string OriginalProgramText => this.m_OriginalProgramText;

      public bool Modified
      {
         get { return m_Modified; }
         set { m_Modified = value; }
      }
      #endregion
   }
}
