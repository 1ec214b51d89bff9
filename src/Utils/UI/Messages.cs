/*
 * Static helpers that show modal message boxes with a title looked up from StringManager by kind:
 * error, warning, information or question. Each StringName overload looks up the message text and
 * passes it to the string overload.
 */
using System.Windows.Forms;
using RamMachine.Resources;

namespace RamMachine.Utils.UI
{
    /// <summary>
    /// Summary description for Messages.
    /// </summary>
    public class Messages
    {
        public static void ShowError(string message)
        {
            string title = StringManager.Instance[StringName.Error];
            // Shows an OK-only box with the localized Error title; the call returns once the user
            // closes it.
            MessageBox.Show(message, title,
                            MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        public static void ShowError(StringName messageKey)
        {
	        ShowError(StringManager.Instance[messageKey]);
        }

        public static void ShowWarning(string message)
        {
            string title = StringManager.Instance[StringName.Warning];
            MessageBox.Show(message, title,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        public static void ShowWarning(StringName warningKey)
        {
	        ShowWarning(StringManager.Instance[warningKey]);
        }

        public static void ShowInformation(string message)
        {
            string title = StringManager.Instance[StringName.Information];
            MessageBox.Show(message, title,
                            MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        public static void ShowInformation(StringName informationKey)
        {
	        ShowInformation(StringManager.Instance[informationKey]);
        }

        public static DialogResult ShowQuestion(StringName questionKey, MessageBoxButtons buttons)
        {
            return ShowQuestion(StringManager.Instance[questionKey], buttons);
        }

        /// <summary>
        /// Returns the button the user pressed, so the caller decides what to do from it. No
        /// default button is passed, so the first button is the default.
        /// </summary>
        public static DialogResult ShowQuestion(string message, MessageBoxButtons buttons)
        {
            string title = StringManager.Instance[StringName.Question];
            return MessageBox.Show(message, title, buttons, MessageBoxIcon.Question);
        }

        /// <summary>
        /// All members are static; an instance carries no state.
        /// </summary>
        public Messages()
        {
        }
    }
}
