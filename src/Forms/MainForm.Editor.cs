/*
 * Keeps a grid of editable rows in step with the open program. OpenProgram loads a .RAMCode file
 * as a RAMCode and any other file as a RAMLanguage, then fills one row per line. It sets
 * m_IsFillingEditor while filling, so that loading does not count as an edit. User edits and row
 * deletions mark the program Modified, and CommitEditorLines rebuilds the program's line list from
 * the rows. CloseOpenedProgram commits first, offers to save a modified program, then empties and
 * disables the grid. Only a RAMCode program gets editable rows and a Machine.
 */
using System;
using System.Windows.Forms;

using RamMachine.Metadata.Folders;
using RamMachine.Metadata.RAMElements.Program;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Metadata.RAMElements.SimpleLine;
using RamMachine.Resources;
using RamMachine.Utils.UI;

using File = RamMachine.Metadata.Folders.File;

namespace RamMachine.Forms
{
    /// <summary>
    /// The program editor: one row for each line of the open program.
    /// </summary>
    public partial class MainForm
    {
        #region Private Data Members

        private DataGridView m_ProgramEditor = new DataGridView();
        /// <summary>
        /// Null while no program is open; the cell and delete handlers dereference it on that
        /// assumption.
        /// </summary>
        private RAMProgram m_OpenedProgram;
        /// <summary>
        /// The workspace tree node of the open file, or null for a new file that has no node yet.
        /// </summary>
        private TreeNode m_OpenedNode;
        /// <summary>
        /// The folder a new program is written to on its first Save.
        /// </summary>
        private Folder m_NewProgramFolder;
        /// <summary>
        /// Set while the rows are filled from the program, so that filling them is no edit.
        /// </summary>
        private bool m_IsFillingEditor;

        /// <summary>
        /// Columns 1 to 4 (label, command, argument, comment) are used by number in
        /// CommitEditorLines and FillEditorRow, so the order of Columns.Add below must not change.
        /// </summary>
        private const int BreakpointColumn = 0;
        private const int CounterColumn = 5;

        #endregion

        #region Editor

        private void InitProgramEditor()
        {
            m_ProgramEditor.Dock = DockStyle.Fill;
            // The checkbox column is added first so that its index matches BreakpointColumn.
            m_ProgramEditor.Columns.Add(new DataGridViewCheckBoxColumn());
            m_ProgramEditor.Columns[BreakpointColumn].Name = "Breakpoint";
            m_ProgramEditor.Columns[BreakpointColumn].HeaderText = "";
            m_ProgramEditor.Columns[BreakpointColumn].Width = 30;
            m_ProgramEditor.Columns.Add("Label", "Label");
            m_ProgramEditor.Columns.Add("Command", "Command");
            m_ProgramEditor.Columns.Add("Argument", "Argument");
            m_ProgramEditor.Columns.Add("Comment", "Comment");
            m_ProgramEditor.Columns.Add("Counter", "Counter");
            // The counter cells are written only by RefreshExecutionCounters.
            m_ProgramEditor.Columns[CounterColumn].ReadOnly = true;
            m_ProgramEditor.Columns["Comment"].Width = 150;
            foreach (DataGridViewColumn column in m_ProgramEditor.Columns)
            {
                // Rows must stay in program order, because row i is matched with line i when
                // compiling, setting breakpoints and marking the running line.
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            m_ProgramEditor.RowHeadersWidth = 50;
            m_ProgramEditor.EnableHeadersVisualStyles = false;
            // Stays disabled until OpenProgram enables it.
            m_ProgramEditor.Enabled = false;
            m_ProgramEditor.AllowUserToAddRows = false;
            // Reads m_Options, so the options must be loaded before this runs.
            ApplyEditorColours();

            m_ProgramEditor.CellValueChanged += new DataGridViewCellEventHandler(OnEditorCellValueChanged);
            m_ProgramEditor.UserDeletedRow += delegate
            {
                // Clearing the rows on close can cancel the new row after the program is gone.
                if (m_OpenedProgram != null)
                {
                    m_OpenedProgram.Modified = true;
                }
            };
            // Row headers are renumbered after every insert or delete, so they always count from
            // 1.
            m_ProgramEditor.RowsAdded += delegate { NumberEditorRows(); };
            m_ProgramEditor.RowsRemoved += delegate { NumberEditorRows(); };
            m_ProgramEditor.CurrentCellDirtyStateChanged += delegate
            {
                // A breakpoint counts as soon as it is ticked.
                if (m_ProgramEditor.CurrentCell != null && m_ProgramEditor.CurrentCell.ColumnIndex == BreakpointColumn)
                {
                    m_ProgramEditor.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
            m_EditorSplit.Panel1.Controls.Add(m_ProgramEditor);
        }

        private void ApplyEditorColours()
        {
            m_ProgramEditor.ColumnHeadersDefaultCellStyle.ForeColor = m_Options.AppearanceSettings.ProgramEditorHeaderTextColour;
            m_ProgramEditor.ColumnHeadersDefaultCellStyle.BackColor = m_Options.AppearanceSettings.ProgramEditorHeaderBackColour;
            m_ProgramEditor.RowHeadersDefaultCellStyle.ForeColor = m_Options.AppearanceSettings.ProgramEditorHeaderTextColour;
            m_ProgramEditor.RowHeadersDefaultCellStyle.BackColor = m_Options.AppearanceSettings.ProgramEditorHeaderBackColour;
            m_ProgramEditor.BackgroundColor = m_Options.AppearanceSettings.EditorBackColour;
            m_ProgramEditor.DefaultCellStyle.BackColor = m_Options.AppearanceSettings.EditorBackColour;
        }

        private void NumberEditorRows()
        {
            foreach (DataGridViewRow row in m_ProgramEditor.Rows)
            {
                // Header numbers are one-based: row index 0 shows "1". The new row stays blank.
                row.HeaderCell.Value = row.IsNewRow ? string.Empty : (row.Index + 1).ToString();
            }
        }

        private RAMCode OpenedRAMCode
        {
            // Null both when nothing is open and when the open program is a RAMLanguage.
            get { return m_OpenedProgram as RAMCode; }
        }

        private static string CellText(DataGridViewRow row, int column)
        {
            object value = row.Cells[column].Value;
            // A cell never typed in holds null, and it becomes an empty string, so ProgramLine
            // always receives strings.
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Any edit of a line marks the program modified; the lines are taken from the rows by
        /// CommitEditorLines.
        /// </summary>
        private void OnEditorCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Breakpoints are passed on even while filling, and a tick is never counted as a
            // modification.
            if (e.ColumnIndex == BreakpointColumn)
            {
                UpdateBreakpoints();
            }
            // RowIndex is -1 for header cells; the counter column is written by code and is not a
            // user edit.
            if (!m_IsFillingEditor && e.RowIndex >= 0 && e.ColumnIndex != BreakpointColumn && e.ColumnIndex != CounterColumn)
            {
                m_OpenedProgram.Modified = true;
            }
        }

        /// <summary>
        /// Every row becomes a parsed program line of the open program, and shows what was kept.
        /// </summary>
        private void CommitEditorLines()
        {
            // Ends any cell still being edited, so that its text is included.
            m_ProgramEditor.EndEdit();
            if (OpenedRAMCode == null)
            {
                return;
            }
            // The list is rebuilt from the start, so after this its order and count equal those of
            // the non-new rows.
            OpenedRAMCode.SimpleLines.Clear();
            // The write-back in FillEditorRow raises CellValueChanged; the flag keeps it from
            // marking the program modified.
            m_IsFillingEditor = true;
            foreach (DataGridViewRow row in m_ProgramEditor.Rows)
            {
                if (!row.IsNewRow)
                {
                    ProgramLine line = new ProgramLine(CellText(row, 1), CellText(row, 2), CellText(row, 3), CellText(row, 4), true);
                    OpenedRAMCode.SimpleLines.Add(line);
                    // The row now shows the line's properties instead of the typed text.
                    FillEditorRow(row, line);
                }
            }
            m_IsFillingEditor = false;
        }

        private void FillEditorRow(DataGridViewRow row, ProgramLine line)
        {
            row.Cells[1].Value = line.Label;
            row.Cells[2].Value = line.Command;
            row.Cells[3].Value = line.Argument;
            row.Cells[4].Value = line.Comment;
        }

        #endregion

        #region Open and close

        /// <summary>
        /// A RAMCode for a .RAMCode file, a RAMLanguage for any other.
        /// </summary>
        private void OpenProgram(File file)
        {
            m_OpenedProgram = IsRAMCodeFile(file.Name) ? (RAMProgram)new RAMCode(file) : new RAMLanguage(file);
            m_OpenedProgram.Open();
            // The file keeps a link to the program that was opened from it.
            file.Program = m_OpenedProgram;
            m_OpenedNode = file.IsNewFile ? null : FindNode(m_WorkspaceTree.Nodes, file);

            // Rows.Add and the cell writes below raise CellValueChanged; the flag keeps them from
            // counting as edits.
            m_IsFillingEditor = true;
            m_ProgramEditor.Rows.Clear();
            m_ProgramEditor.Enabled = true;
            // A RAMLanguage program is shown read-only and gets no new-row line.
            m_ProgramEditor.ReadOnly = OpenedRAMCode == null;
            m_ProgramEditor.AllowUserToAddRows = OpenedRAMCode != null;
            // Set again here so the counter column remains read-only whatever the grid's ReadOnly
            // was just set to.
            m_ProgramEditor.Columns[CounterColumn].ReadOnly = true;
            if (OpenedRAMCode != null)
            {
                foreach (ProgramLine line in OpenedRAMCode.SimpleLines)
                {
                    FillEditorRow(m_ProgramEditor.Rows[m_ProgramEditor.Rows.Add()], line);
                }
            }
            m_IsFillingEditor = false;
            // SetMachine also stops any run and clears the errors of the previous program.
            SetMachine(OpenedRAMCode == null ? null : new Machine(OpenedRAMCode));
            UpdateTitle();
        }

        /// <summary>
        /// Asks to save a modified program (Yes saves, No drops it, Cancel keeps it open); false
        /// when it stays open.
        /// </summary>
        private bool CloseOpenedProgram()
        {
            if (m_OpenedProgram == null)
            {
                // With nothing open there is nothing to close, and the caller may go on.
                return true;
            }
            // Pending edits are committed first, so that they count toward Modified.
            CommitEditorLines();
            if (m_OpenedProgram.Modified)
            {
                DialogResult result = Messages.ShowQuestion(StringName.DoYouWantToSaveProgram, MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                if (result == DialogResult.Yes)
                {
                    SaveProgram();
                }
            }
            // Reached after Yes, after No, and when the program was not modified.
            m_OpenedProgram.Close();
            m_OpenedProgram = null;
            m_OpenedNode = null;
            SetMachine(null);
            m_ProgramEditor.Rows.Clear();
            m_ProgramEditor.Enabled = false;
            m_ProgramEditor.AllowUserToAddRows = false;
            UpdateTitle();
            return true;
        }

        private void UpdateTitle()
        {
            Text = m_OpenedProgram == null ? "RAM Machine" : "RAM Machine - " + m_OpenedProgram.File.Name;
        }

        #endregion
    }
}
