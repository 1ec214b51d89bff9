/*
 * Dialog that collects a first address, a last address and a target file, then hands them to the
 * export helper. The constructor lays out three label and text box rows and three buttons on a
 * fixed 360 by 140 client area. OK runs validation in OnOK and sets the dialog result only after
 * the export call returns, so the modal dialog closes only then. Browse fills the file box from a
 * save dialog. OnOK also calls Browse when the file box is empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RamMachine.Resources;
using RamMachine.Utils.UI;

using RMInteger = RamMachine.Structures.Math.Integer;

namespace RamMachine.Metadata.RAMElements.ImportExport
{
    /// <summary>
    /// Dialog that asks for the range of memory cells and the file they are exported to.
    /// </summary>
    public class MemoryExport : Form
    {
        #region Data Members

        /// <summary>
        /// Used only in OnOK, after both addresses and the file name have passed the checks.
        /// </summary>
        private MemoryExportHelper m_Helper;
        private TextBox m_FirstAddressTextBox = new TextBox();
        private TextBox m_LastAddressTextBox = new TextBox();
        private TextBox m_FileNameTextBox = new TextBox();
        /// <summary>
        /// A new save dialog is created on every Browse click.
        /// </summary>
        private SaveFileDialog saveFileDialog1;

        #endregion

        #region Constructor

        public MemoryExport(MemoryExportHelper helper, Form parentForm)
        {
            m_Helper = helper;
            Owner = parentForm;

            Text = "Memory Export";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 140);

            AddRow("First address:", m_FirstAddressTextBox, 12);
            AddRow("Last address:", m_LastAddressTextBox, 42);
            AddRow("File name:", m_FileNameTextBox, 72);
            m_FirstAddressTextBox.Text = "0";
            // Narrowed so the Browse button fits beside it: the box starts at 104 and ends at 264,
            // and the button runs from 272 to 348 inside the 360-wide client area.
            m_FileNameTextBox.Width = 160;

            Button browseButton = AddButton("Browse...", 272, 70);
            browseButton.Click += new EventHandler(OnBrowse);
            Button okButton = AddButton("OK", 192, 105);
            okButton.Click += new EventHandler(OnOK);
            Button cancelButton = AddButton("Cancel", 272, 105);
            // Cancel closes the dialog through its DialogResult alone. OK has no DialogResult, so
            // the dialog stays open until OnOK sets one.
            cancelButton.DialogResult = DialogResult.Cancel;

            // Enter triggers OnOK and Esc triggers Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        #endregion

        #region Private methods

        private void AddRow(string caption, TextBox textBox, int top)
        {
            Label label = new Label();
            label.Text = caption;
            // The label sits 3 pixels below its box so the texts line up. The box ends at 348 (104
            // + 244), leaving a 12-pixel margin.
            label.SetBounds(12, top + 3, 90, 20);
            textBox.SetBounds(104, top, 244, 20);
            Controls.Add(label);
            Controls.Add(textBox);
        }

        private Button AddButton(string caption, int left, int top)
        {
            Button button = new Button();
            button.Text = caption;
            button.SetBounds(left, top, 76, 24);
            Controls.Add(button);
            return button;
        }

        private void OnBrowse(object sender, EventArgs e)
        {
            saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = "txt";
            saveFileDialog1.Filter = "Text files|*.txt|All files|*.*";
            saveFileDialog1.Title = "Select File Name...";

            // The text box changes only when the user confirms. Cancelling keeps the earlier name.
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                m_FileNameTextBox.Text = saveFileDialog1.FileName;
            }
        }

        /// <summary>
        /// A missing or negative address shows the error and keeps the dialog open.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            RMInteger firstAddress = RMInteger.GetParsedInteger(m_FirstAddressTextBox.Text);
            RMInteger lastAddress = RMInteger.GetParsedInteger(m_LastAddressTextBox.Text);

            // The short-circuit order means the comparisons with zero run only when both parses
            // returned a value.
            if (firstAddress == null || lastAddress == null || firstAddress < 0 || lastAddress < 0)
            {
                Messages.ShowError(StringName.MemoryAddressCannotBeNegative);
                return;
            }
            // An empty name opens the file dialog and returns. The user must press OK again after
            // choosing a file.
            if (m_FileNameTextBox.Text.Length == 0)
            {
                OnBrowse(sender, e);
                return;
            }

            // If Export throws, DialogResult stays unset and the dialog does not close.
            m_Helper.Export(m_FileNameTextBox.Text, firstAddress, lastAddress);
            DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
