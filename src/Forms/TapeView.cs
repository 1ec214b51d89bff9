/*
 * Shows a run of a tape's fields starting at m_Offset. SetFieldsCount builds the text boxes,
 * RefreshView fills them from the tape, and the scroll buttons and EnsureHeadIsVisible move the
 * offset. Setting Tape resets the offset to zero and disables the view while the tape is null.
 * Only input-tape fields are editable; leaving one writes its parsed number into the tape at the
 * offset plus the field's position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RamMachine.Metadata.RAMElements.ImportExport;
using RamMachine.Metadata.RAMElements.Tape;
using RamMachine.Structures.Math;

namespace RamMachine.Forms
{
    /// <summary>
    /// A row of tape fields with the head marked, buttons that scroll the fields, and Import (for
    /// the input tape) and Export buttons.
    /// </summary>
    public class TapeView : Panel
    {
        #region Private Data Members

        private BaseTape m_Tape;
        private bool m_IsInputTape;
        /// <summary>
        /// Index of the first field shown.
        /// </summary>
        private int m_Offset;
        private string m_CaptionText;
        private Label m_Caption = new Label();
        private FlowLayoutPanel m_FieldsPanel = new FlowLayoutPanel();
        /// <summary>
        /// Starts empty, so RefreshView changes only the caption until SetFieldsCount runs.
        /// </summary>
        private TextBox[] m_Fields = new TextBox[0];
        private Button[] m_Buttons;

        #endregion

        #region Constructor

        public TapeView(string caption, bool isInputTape)
        {
            m_IsInputTape = isInputTape;
            Height = 52;
            Padding = new Padding(4);

            m_CaptionText = caption;
            m_Caption.Dock = DockStyle.Top;
            m_Caption.Height = 16;
            m_FieldsPanel.Dock = DockStyle.Fill;
            m_FieldsPanel.WrapContents = false;
            Controls.Add(m_FieldsPanel);
            Controls.Add(m_Caption);

            // The buttons are created before any field, so the fields panel starts with them in
            // this order.
            m_Buttons = new Button[] { CreateButton("<"), CreateButton(">"), CreateButton("Import"), CreateButton("Export") };
            // Each click moves a whole page of fields. ScrollFields stops at zero on the left and
            // sets no right limit.
            m_Buttons[0].Click += delegate { ScrollFields(-m_Fields.Length); };
            m_Buttons[1].Click += delegate { ScrollFields(m_Fields.Length); };
            // The fields are reloaded after the import, since the tape's values may have changed.
            m_Buttons[2].Click += delegate { new InputTapeImport(m_Tape as InputTape, FindForm()).Import(); RefreshView(); };
            m_Buttons[2].Visible = isInputTape;
            m_Buttons[3].Click += delegate { new IOTapeExport(m_Tape, FindForm()).Export(); };
        }

        #endregion

        #region Public methods

        public BaseTape Tape
        {
            get { return m_Tape; }
            set
            {
                m_Tape = value;
                m_Offset = 0;
                // A view with no tape cannot be scrolled, edited, imported or exported.
                Enabled = value != null;
                RefreshView();
            }
        }

        public void SetFieldsCount(int count)
        {
            foreach (TextBox field in m_Fields)
            {
                m_FieldsPanel.Controls.Remove(field);
            }
            // At least one field is made, so a count of zero or less still gives one.
            m_Fields = new TextBox[Math.Max(1, count)];
            for (int i = 0; i < m_Fields.Length; i++)
            {
                TextBox field = new TextBox();
                field.Width = 70;
                field.ReadOnly = !m_IsInputTape;
                field.TextAlign = HorizontalAlignment.Right;
                // Tag keeps the field's position in the view; OnFieldValidated adds m_Offset to it
                // to find the tape index.
                field.Tag = i;
                field.Validated += new EventHandler(OnFieldValidated);
                m_Fields[i] = field;
                m_FieldsPanel.Controls.Add(field);
                // Index i + 1 places the fields after "<" and before the other buttons. Example:
                // with 3 fields, the order is "<", field 0, field 1, field 2, ">", "Import",
                // "Export".
                m_FieldsPanel.Controls.SetChildIndex(field, i + 1);
            }
            RefreshView();
        }

        public void SetColours(Color textColour, Color backColour, Color buttonBackColour)
        {
            BackColor = backColour;
            ForeColor = textColour;
            foreach (Button button in m_Buttons)
            {
                button.BackColor = buttonBackColour;
            }
            RefreshView();
        }

        /// <summary>
        /// Scrolls so that the field under the head is shown.
        /// </summary>
        public void EnsureHeadIsVisible()
        {
            if (m_Tape == null)
            {
                return;
            }
            int head = m_Tape.CurrentFieldIndex;
            if (head < m_Offset || head >= m_Offset + m_Fields.Length)
            {
                // The head becomes the last field shown. Example: with 5 fields, offset 0 and head
                // 7, the offset becomes 3 and fields 3-7 are shown. With head 1 and offset 10, the
                // offset becomes 0.
                m_Offset = Math.Max(0, head - m_Fields.Length + 1);
            }
            RefreshView();
        }

        /// <summary>
        /// Shows the fields from the offset on; the field under the head is in bold.
        /// </summary>
        public void RefreshView()
        {
            for (int i = 0; i < m_Fields.Length; i++)
            {
                int index = m_Offset + i;
                // A null value, or no tape, shows as an empty field.
                Integer value = m_Tape == null ? null : m_Tape[index];
                TextBox field = m_Fields[i];
                field.Text = value == null ? string.Empty : value.ToString();
                bool isHead = m_Tape != null && index == m_Tape.CurrentFieldIndex;
                field.Font = new Font(Font, isHead ? FontStyle.Bold : FontStyle.Regular);
                // The head's field is highlighted with the button back colour set by SetColours.
                field.BackColor = isHead ? m_Buttons[0].BackColor : SystemColors.Window;
                field.ForeColor = ForeColor;
            }
            // Example: caption "Input", offset 10 and 5 fields give "Input   [10-14]".
            m_Caption.Text = string.Format("{0}   [{1}-{2}]", m_CaptionText, m_Offset, m_Offset + m_Fields.Length - 1);
        }

        #endregion

        #region Private methods

        private Button CreateButton(string text)
        {
            Button button = new Button();
            button.Text = text;
            // Single-character captions, the arrows, get narrow buttons.
            button.Width = text.Length > 1 ? 60 : 24;
            button.Height = 22;
            m_FieldsPanel.Controls.Add(button);
            return button;
        }

        private void ScrollFields(int fields)
        {
            m_Offset = Math.Max(0, m_Offset + fields);
            RefreshView();
        }

        /// <summary>
        /// An input field takes the number parsed from its text; an empty field is no value.
        /// </summary>
        private void OnFieldValidated(object sender, EventArgs e)
        {
            TextBox field = sender as TextBox;
            if (m_Tape == null || field.ReadOnly)
            {
                return;
            }
            // Example: the third field (Tag 2) at offset 10 writes tape index 12. The field is
            // then redrawn with the value as the tape holds it.
            m_Tape[m_Offset + (int)field.Tag] = Integer.GetParsedInteger(field.Text);
            RefreshView();
        }

        #endregion
    }
}
