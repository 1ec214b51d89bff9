/*
 * Builds the main window. The constructor lays out the split container and menu strip, then calls
 * the init methods of the workspace, editor, machine views and menus. Each menu item is stored
 * against its MenuToolInfo, and on every Application.Idle the tool's ValidateTool sets that item's
 * Enabled and Visible state. Window bounds, window state and editor column widths are read from
 * the view profile on load. On closing, once the open program has been closed, they are written
 * back together with the workspace.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using RamMachine.Metadata.Options;
using RamMachine.Metadata.Workspace;
using RamMachine.Resources;
using RamMachine.Utils.UI;
using RamMachine.Utils.MenuTools;
using RamMachine.Utils.UI.WindowStateRegistry;

namespace RamMachine.Forms
{
    /// <summary>
    /// The main window: the workspace tree on the left, the program editor in the centre, and the
    /// commands in a menu built from MenuToolInfo entries.
    /// </summary>
    public partial class MainForm : Form
    {
        #region Private Data Members

        private RAMOptions m_Options;
        private ViewProfile m_ViewProfile = new ViewProfile("RamMachine");
        private MenuStrip m_MenuStrip = new MenuStrip();
        /// <summary>
        /// Menu items keyed by the MenuToolInfo that validates and fires them.
        /// </summary>
        private Hashtable m_MenuItems = new Hashtable();
        private SplitContainer m_MainSplit = new SplitContainer();

        #endregion

        #region Constructor

        public MainForm(RAMOptions options)
        {
            m_Options = options;

            Name = "MainForm";
            Text = "RAM Machine";
            Size = new Size(1000, 700);
            StartPosition = FormStartPosition.WindowsDefaultLocation;

            m_MainSplit.Dock = DockStyle.Fill;
            // The left workspace panel keeps its width when the window is resized; only the right
            // panel grows.
            m_MainSplit.FixedPanel = FixedPanel.Panel1;
            Controls.Add(m_MainSplit);
            // Added after the fill-docked split, the menu strip is docked first and takes the top
            // edge, and the split fills the rest.
            Controls.Add(m_MenuStrip);
            MainMenuStrip = m_MenuStrip;

            InitWorkspace();
            InitProgramEditor();
            InitMachineViews();
            InitMenu();
            InitMachineMenu();
            AddMenu("Tools", new MenuToolInfo("Options", true, true, new FireTool(ShowOptions)));

            // Drives OnApplicationIdle's menu updates; the handler is detached in OnFormClosing.
            Application.Idle += new EventHandler(OnApplicationIdle);
        }

        #endregion

        #region Menu

        private void InitMenu()
        {
            AddMenu("Workspace",
                    new MenuToolInfo("New Folder", true, true, new FireTool(NewFolder)),
                    new MenuToolInfo("New RAM Code Program", true, true, new FireTool(NewRAMCodeProgram)),
                    new MenuToolInfo("New RAM Language Program", true, true, new FireTool(NewRAMLanguageProgram)),
                    new MenuToolInfo("Save", new ValidateTool(ValidateSave), new FireTool(SaveProgram)),
                    new MenuToolInfo("Rename", new ValidateTool(ValidateSelectedItem), new FireTool(RenameSelectedItem)),
                    new MenuToolInfo("Delete", new ValidateTool(ValidateSelectedItem), new FireTool(DeleteSelectedItem)),
                    new MenuToolInfo("Exit", true, true, new FireTool(Close)));
        }

        private void AddMenu(string title, params MenuToolInfo[] tools)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(title);
            foreach (MenuToolInfo tool in tools)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(tool.Key);
                FireTool fireTool = tool.FireTool;
                // The delegate is held in a variable declared inside the loop, so each anonymous
                // handler captures its own tool's delegate.
                item.Click += delegate { fireTool(); };
                menu.DropDownItems.Add(item);
                // Every item from every AddMenu call lands here, so OnApplicationIdle validates
                // all of them.
                m_MenuItems[tool] = item;
            }
            m_MenuStrip.Items.Add(menu);
        }

        /// <summary>
        /// Asks every tool whether its menu item is enabled and visible.
        /// </summary>
        private void OnApplicationIdle(object sender, EventArgs e)
        {
            foreach (DictionaryEntry entry in m_MenuItems)
            {
                bool isEnabled, isVisible;
                (entry.Key as MenuToolInfo).ValidateTool(out isEnabled, out isVisible);
                ToolStripMenuItem item = entry.Value as ToolStripMenuItem;
                item.Enabled = isEnabled;
                item.Visible = isVisible;
            }
        }

        /// <summary>
        /// The confirmed options are applied to the window at once; a new UI language takes effect
        /// at the next start.
        /// </summary>
        private void ShowOptions()
        {
            OptionsForm optionsForm = new OptionsForm(m_Options);
            if (optionsForm.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            string oldLanguageID = m_Options.MiscellaneousSettings.UILanguageID;
            // The dialog's edited copy replaces the options. The old language ID was read first so
            // it can be compared below.
            m_Options = optionsForm.Options;
            ApplyEditorColours();
            ApplyMachineOptions();
            if (m_Options.MiscellaneousSettings.UILanguageID != oldLanguageID)
            {
                Messages.ShowInformation(StringName.ChangeOfUILanguageWarning);
            }
        }

        #endregion

        #region Window state

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The workspace panel starts 220 pixels wide.
            m_MainSplit.SplitterDistance = 220;

            // The current values are passed as the defaults used when the profile holds nothing.
            Bounds = m_ViewProfile.Read(Names.Bounds + Name, Bounds);
            WindowState = (FormWindowState)m_ViewProfile.ReadInt(Names.WindowState + Name, (int)FormWindowState.Normal);
            foreach (DataGridViewColumn column in m_ProgramEditor.Columns)
            {
                column.Width = m_ViewProfile.ReadInt(Names.Column + column.Name, column.Width);
            }
        }

        /// <summary>
        /// Asks to save a modified program, then writes the workspace and the window state.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The close is abandoned if another handler already cancelled it or the open program
            // is not closed.
            if (e.Cancel || !CloseOpenedProgram())
            {
                e.Cancel = true;
                return;
            }
            Application.Idle -= new EventHandler(OnApplicationIdle);
            StopRun();

            SaveWorkspace(m_Workspace, WorkspaceInfo.WorkspaceFileName);

            // RestoreBounds gives the normal-window bounds when the window is maximised or
            // minimised, so normal bounds are stored either way.
            m_ViewProfile.Write(Names.Bounds + Name, WindowState == FormWindowState.Normal ? Bounds : RestoreBounds);
            // A minimised window is stored as Normal, so the next start does not open minimised.
            m_ViewProfile.Write(Names.WindowState + Name, (int)(WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState));
            foreach (DataGridViewColumn column in m_ProgramEditor.Columns)
            {
                m_ViewProfile.Write(Names.Column + column.Name, column.Width);
            }
        }

        #endregion
    }
}
