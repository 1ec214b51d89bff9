/*
 * Registry of the recognised RAM commands, built once on the first call to Instance. Each command
 * is stored twice: in a list that keeps registration order for index access, and in a table keyed
 * by its text form for lookup while parsing source lines.
 */
using System.Collections;

namespace RamMachine.Metadata.RAMElements.Command {
    public class RAMValidCommands {
        private static RAMValidCommands m_Instance;

        private ArrayList m_Commands = new ArrayList();
        /// <summary>
        /// Keys are the exact text forms and lookup is case-sensitive, so RAMRawInstruction
        /// lowercases the command before looking it up.
        /// </summary>
        private Hashtable m_CommandsByName = new Hashtable();

        public int ValidCommandsCount { get { return m_Commands.Count; } }
        public RAMValidCommand this[int index] { get { return m_Commands[index] as RAMValidCommand; } }
        /// <summary>
        /// An unknown name yields null rather than throwing, and callers use that null as the
        /// validity test.
        /// </summary>
        public RAMValidCommand this[string commandName] { get { return m_CommandsByName[commandName] as RAMValidCommand; } }

        private RAMValidCommands() {
            RegisterCommands();
        }

        private void RegisterCommands() {
            // The empty command is keyed by the empty string, so a line with a label but no
            // command text still looks up as valid.
            this.RegisterCommand(RAMCommands.Empty, string.Empty, "EmptyInstruction");
            this.RegisterCommand(RAMCommands.Load, "load", "Load");
            this.RegisterCommand(RAMCommands.Store, "store", "Store");
            this.RegisterCommand(RAMCommands.Read, "read", "Read");
            this.RegisterCommand(RAMCommands.Write, "write", "Write");
            this.RegisterCommand(RAMCommands.Add, "add", "Add");
            this.RegisterCommand(RAMCommands.Sub, "sub", "Subtract");
            this.RegisterCommand(RAMCommands.Mult, "mult", "Multiply");
            this.RegisterCommand(RAMCommands.Div, "div", "Divide");
            this.RegisterCommand(RAMCommands.Jump, "jump", "Jump");
            this.RegisterCommand(RAMCommands.Jzero, "jzero", "JumpIfZero");
            this.RegisterCommand(RAMCommands.Jgtz, "jgtz", "JumpIfGreaterThanZero");
            this.RegisterCommand(RAMCommands.Halt, "halt", "Halt");
        }

        private void RegisterCommand(RAMCommands command, string textVersion, string instructionClassName) {
            RAMValidCommand validCommand = new RAMValidCommand(command, textVersion, instructionClassName);
            m_Commands.Add(validCommand);
            // Hashtable.Add throws on a repeated key, so every text form registered here must be
            // distinct.
            m_CommandsByName.Add(textVersion, validCommand);
        }

        public static RAMValidCommands Instance() {
            if (m_Instance == null) {
                m_Instance = new RAMValidCommands();
            }
            return m_Instance;
        }
    }
}
