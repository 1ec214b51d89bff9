/*
 * Describes one menu tool as a key plus two delegates: one reports whether the tool is enabled and
 * visible, and the other runs it. Constructors given fixed states use a built-in validator that
 * returns those states. Constructors given no action use one that does nothing. All four
 * constructors end in CommonInit, which checks the arguments.
 */
using System;

namespace RamMachine.Utils.MenuTools {
    public class MenuToolInfo {
        private string m_Key;
        private ValidateTool m_ValidateTool;
        private FireTool m_FireTool;
        /// <summary>
        /// Read only by TemplateValidateTool; set by the state-taking constructors and left false
        /// otherwise.
        /// </summary>
        private bool m_EnableState;
        private bool m_VisibleState;

        public string Key { get { return m_Key; } }
        public ValidateTool ValidateTool { get { return m_ValidateTool; } }
        public FireTool FireTool { get { return m_FireTool; } }

        private void EmptyFireTool() {
        }

        private void TemplateValidateTool(out bool isEnabled, out bool isVisible) {
            isEnabled = m_EnableState;
            isVisible = m_VisibleState;
        }

        public MenuToolInfo(string key, bool enableState, bool visibleState) {
            m_EnableState = enableState;
            m_VisibleState = visibleState;
            CommonInit(key, new ValidateTool(this.TemplateValidateTool), new FireTool(this.EmptyFireTool));
        }

        public MenuToolInfo(string key, bool enableState, bool visibleState, FireTool fireTool) {
            m_EnableState = enableState;
            m_VisibleState = visibleState;
            CommonInit(key, new ValidateTool(this.TemplateValidateTool), fireTool);
        }

        public MenuToolInfo(string key, ValidateTool validateTool) {
            CommonInit(key, validateTool, new FireTool(this.EmptyFireTool));
        }

        public MenuToolInfo(string key, ValidateTool validateTool, FireTool fireTool) {
            CommonInit(key, validateTool, fireTool);
        }

        private void CommonInit(string key, ValidateTool validateTool, FireTool fireTool) {
            // Rejects a null or empty key and either delegate being null with a plain Exception.
            if (key == null || key == String.Empty || validateTool == null || fireTool == null) {
                throw new Exception("Arguments cannont be empty");
            }
            m_Key = key;
            m_ValidateTool = validateTool;
            m_FireTool = fireTool;
        }

    }
}
