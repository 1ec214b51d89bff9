/*
 * Writes a range of RAM memory cells to a text file, one line per address. The parameterless
 * Export opens the MemoryExport dialog and passes it this helper, so the dialog can call the
 * file-writing overload. That overload walks the range and formats each line as "[address] value".
 * Undefined cells are written as "?".
 */
using System;
using System.IO;
using System.Windows.Forms;

using RamMachine.Metadata.RAMElements.Memory;
using RamMachine.Utils.Xml;

using RMInteger = RamMachine.Structures.Math.Integer;

namespace RamMachine.Metadata.RAMElements.ImportExport
{
    public class MemoryExportHelper
    {
        private RAMMemory m_Memory;
        private Form m_ParentForm;

        #region Public Methods

        public MemoryExportHelper(RAMMemory memory, Form parentForm)
        {
            m_Memory = memory;
            m_ParentForm = parentForm;
        }

        public void Export()
        {
            // Blocks until the dialog closes, with the parent form as its owner.
            new MemoryExport(this, m_ParentForm).ShowDialog(m_ParentForm);
        }

        public void Export(string fileName, RMInteger firstAddress, RMInteger lastAddress)
        {
            // The last address's Length10 sets the bracket width. Shorter addresses are padded on
            // the left by the difference, which keeps all the values aligned.
            int lastAddressLength = lastAddress.Length10;

            // The loop advances a clone, not the caller's firstAddress.
            RMInteger currentAddress = firstAddress.Clone() as RMInteger;

            using (StreamWriter sw = new StreamWriter(fileName))
            {
                // This is a do-while, so one line is written even when firstAddress is greater
                // than lastAddress. The range is inclusive of lastAddress.
                do
                {
                    sw.Write("[");

                    if (lastAddressLength > currentAddress.Length10)
                    {
                        sw.Write(new string(' ', lastAddressLength - currentAddress.Length10));
                    }

                    sw.Write(currentAddress.ToString());

                    sw.Write("] ");

                    string memoryValue;
                    GetMemoryValue(currentAddress, out memoryValue);
                    sw.WriteLine(memoryValue);
                    
                    currentAddress += 1;
                    
                } while (currentAddress <= lastAddress);
            }
        }

        #endregion

        private void GetMemoryValue(RMInteger address, out string memoryValue)
        {
            // Cells never given a value are written as "?" rather than read through the indexer.
            if (m_Memory.IsMemoryValueDefined(address))
            {
                memoryValue = m_Memory[address].ToString();
            }
            else
            {
                memoryValue = "?";
            }
        }
    }
}
