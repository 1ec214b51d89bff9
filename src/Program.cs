using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using RamMachine.Common;
using RamMachine.Forms;
using RamMachine.Metadata.Options;

namespace RamMachine
{
    /// <summary>
    /// The start of the program.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Options.xml beside the executable.
        /// </summary>
        public static string OptionsFileName
        {
            get { return Application.StartupPath + Path.DirectorySeparatorChar + Consts.RAMOptionsFileName; }
        }

        /// <summary>
        /// Loads the options, sets the UI culture they name and runs the main window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            RAMOptions options = RAMOptions.LoadFromFile(OptionsFileName);
            if (options == null)
            {
                options = new RAMOptions();
            }
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(options.MiscellaneousSettings.UILanguageID);

            Application.EnableVisualStyles();
            Application.Run(new MainForm(options));
        }
    }
}
