/*
 * Writes a tape's contents to a text file, one field per line, and asks the user for the file name
 * with a save dialog owned by the given form. Export() checks for an empty tape first and shows a
 * message instead of the dialog. Export(string) does the writing and can be called directly with a
 * known path.
 */
using System.Windows.Forms;
using RamMachine.Metadata.RAMElements.Tape;
using RamMachine.Resources;
using System.IO;
using RamMachine.Utils.UI;

namespace RamMachine.Metadata.RAMElements.ImportExport
{
    /// <summary>
    /// Summary description for IOTapeExport.
    /// </summary>
    public class IOTapeExport
    {
        #region Data Members

        private BaseTape m_Tape;
        private Form m_ParentForm;
        private SaveFileDialog saveFileDialog1;
        #endregion
        #region Constructor

        public IOTapeExport(BaseTape tape)
            : this(tape, null)
        {
        }

        public IOTapeExport(BaseTape tape, Form parentForm)
        {
            m_Tape = tape;
            m_ParentForm = parentForm;
        }
        #endregion

        #region Public methods

        public void Export()
        {

            // A MaxSetIndex below zero means no field is set, so nothing is written.
            if (m_Tape.MaxSetIndex < 0)
            {
                Messages.ShowInformation(StringName.CannotExportTapeBecauseIsEmpty);
                return;
            }

            Export(GetFileName());
        }

        public void Export(string fileName)
        {
            // GetFileName returns null when the dialog is cancelled.
            if (fileName == null)
                return;

            // StreamWriter(path) creates the file or overwrites an existing one.
            using (StreamWriter outStream = new StreamWriter(fileName))
            {
                for (int i = 0; i <= m_Tape.MaxSetIndex; i++)
                {
                    string val;
                    GetTapeValue(i, out val);
                    outStream.WriteLine(val);
                }
            }
        }
        #endregion


        #region Private methods

        private void GetTapeValue(int x, out string tapeValue)
        {
            if (m_Tape[x] == null)
                tapeValue = "?";
            else
                tapeValue = m_Tape[x].ToString();
        }

        private string GetFileName()
        {
            saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = "txt";
            saveFileDialog1.Filter = "Text files|*.txt|All files|*.*";
            saveFileDialog1.Title = "Select File Name...";

            if (saveFileDialog1.ShowDialog(m_ParentForm) == DialogResult.OK)
                return saveFileDialog1.FileName;

            return null;
        }
        #endregion
    }
}
