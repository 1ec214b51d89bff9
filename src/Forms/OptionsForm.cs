using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using RamMachine.Metadata.Options;
using RamMachine.Resources;
using RamMachine.Utils.UI;
using RamMachine.Utils.Xml;

namespace RamMachine.Forms
{
    /// <summary>
    /// Edits a copy of the options: a property grid for each group of settings and a list of the
    /// UI languages. OK saves the copy to Options.xml once the user confirms it.
    /// </summary>
    public class OptionsForm : Form
    {
        #region Private Data Members

        /// <summary>
        /// UILanguageID of each entry of the language list, in its order.
        /// </summary>
        private static readonly string[] LanguageIDs = { "en-GB", "pl-PL" };

        private RAMOptions m_Options;
        private ComboBox m_LanguageList = new ComboBox();

        #endregion

        #region Constructor

        public OptionsForm(RAMOptions options)
        {
            m_Options = Copy(options);

            Text = "Options";
            Size = new Size(480, 560);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;

            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            AddTab(tabs, "Animation", m_Options.AnimationSettings, null);
            AddTab(tabs, "Appearance", m_Options.AppearanceSettings, null);

            m_LanguageList.DropDownStyle = ComboBoxStyle.DropDownList;
            m_LanguageList.Dock = DockStyle.Top;
            m_LanguageList.Items.Add(StringManager.Instance[StringName.LanguageEnglish]);
            m_LanguageList.Items.Add(StringManager.Instance[StringName.LanguagePolish]);
            m_LanguageList.SelectedIndex = Math.Max(0, Array.IndexOf(LanguageIDs, m_Options.MiscellaneousSettings.UILanguageID));
            AddTab(tabs, "Miscellaneous", m_Options.MiscellaneousSettings, m_LanguageList);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.Click += new EventHandler(OnOK);
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);

            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The edited options, saved when the dialog was closed with OK.
        /// </summary>
        public RAMOptions Options
        {
            get { return m_Options; }
        }

        #endregion

        #region Private methods

        private static void AddTab(TabControl tabs, string title, object settings, Control top)
        {
            TabPage page = new TabPage(title);
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            grid.SelectedObject = settings;
            page.Controls.Add(grid);
            if (top != null)
            {
                page.Controls.Add(top);
            }
            tabs.TabPages.Add(page);
        }

        /// <summary>
        /// A copy made through the XML the options are saved in.
        /// </summary>
        private static RAMOptions Copy(RAMOptions options)
        {
            StringWriter text = new StringWriter();
            MyXmlWriter writer = new MyXmlWriter(text);
            options.XMLDump(writer);
            writer.Close();

            MyXmlReader reader = new MyXmlReader(new StringReader(text.ToString()));
            reader.WhitespaceHandling = WhitespaceHandling.None;
            return new RAMOptions(reader);
        }

        /// <summary>
        /// Saves the options when the user agrees to overwrite the settings; otherwise the dialog
        /// stays open.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            if (Messages.ShowQuestion(StringName.DoYouWantToOverwriteExistingSettings, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            m_Options.MiscellaneousSettings.UILanguageID = LanguageIDs[m_LanguageList.SelectedIndex];
            m_Options.SaveToFile(Program.OptionsFileName);
            DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
