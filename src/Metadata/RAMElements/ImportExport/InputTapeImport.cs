/*
 * Replaces an input tape's contents with integers read one per line from a text file, chosen by
 * the caller or through an open-file dialog.
 */
using System.Windows.Forms;
using System.IO;

using RamMachine.Structures.Math;
using RamMachine.Metadata.RAMElements.Tape;

namespace RamMachine.Metadata.RAMElements.ImportExport {
    public class InputTapeImport {
        private InputTape m_Tape;
        private Form m_ParentForm;

        private OpenFileDialog openFileDialog1;

        public InputTapeImport(InputTape tape) : this(tape, null) { }

        public InputTapeImport(InputTape tape, Form parentForm) {
            m_Tape = tape;
            m_ParentForm = parentForm;
        }

        public void Import() {
            string fileName = GetFileName();
            // Null means the dialog was not confirmed, and the tape is left as it was.
            if (fileName == null) {
                return;
            }

            Import(fileName);
        }

        public void Import(string fileName) {
            // Values are collected on a scratch tape first, so an exception while reading or
            // parsing leaves the target tape untouched.
            InputTape agregatedTape = new InputTape();

            int i = 0;
            using (StreamReader reader = new StreamReader(fileName)) {
                string fileString;
                while ((fileString = reader.ReadLine()) != null) {
                    Integer value = Integer.GetParsedInteger(fileString);
                    agregatedTape[i++] = value;
                }
            }
            // The target is cleared only after the whole file has been read; indices 0 through
            // MaxSetIndex are then copied across.
            m_Tape.ClearTape(true);
            for (int k = 0; k <= agregatedTape.MaxSetIndex; k++) {
                m_Tape[k] = agregatedTape[k];
            }
        }

        private string GetFileName() {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog1.DefaultExt = "txt";
            this.openFileDialog1.Filter = "Text files|*.txt|All files|*.*";
            this.openFileDialog1.Title = "Select File Name...";
            if (this.openFileDialog1.ShowDialog(m_ParentForm) == DialogResult.OK) {
                return openFileDialog1.FileName;
            }
            return null;
        }
    }
}
