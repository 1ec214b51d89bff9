/*
 * Keeps one source line as plain text fields and, when asked to parse, works out whether the line
 * is blank and whether its command is known to RAMValidCommands. ParsedInstruction later turns the
 * text into an executable instruction through that same registry. Equality and the hash code use
 * the text fields and the breakpoint flag.
 */
using System;

using RamMachine.Resources;
using RamMachine.Metadata.RAMElements.Command;
using RamMachine.Metadata.RAMElements.SimpleLine;

namespace RamMachine.Metadata.RAMElements.Instruction {
    public class RAMRawInstruction {
        private bool m_IsEmpty;
        private bool m_IsValidCommand;
        private string m_ErrorMessage = String.Empty;
        private string m_Label;
        private string m_Command;
        private string m_RawArgument;
        private string m_Comment;
        private bool m_IsSetBreakpoint;

        public bool IsEmpty { get { return m_IsEmpty; } }
        public bool IsValidCommand { get { return m_IsValidCommand; } }
        public string ErrorMessage { get { return m_ErrorMessage; } }

        public string Label { get { return m_Label; } }
        public string Command { get { return m_Command; } }
        public string RawArgument { get { return m_RawArgument; } }
        public string Comment { get { return m_Comment; } }

        public bool IsSetBreakpoint { get { return m_IsSetBreakpoint; } }

        /// <summary>
        /// Lines taken from a ProgramLine are always parsed and start without a breakpoint.
        /// </summary>
        public RAMRawInstruction(ProgramLine programLine)
            : this(programLine.Label, programLine.Command, programLine.Argument, programLine.Comment, false, true) { }


        public RAMRawInstruction(string label, string command, string rawArgument, string comment, bool isSetBreakpoint, bool tryToParse) {
            m_Label = label;
            m_Command = command;
            m_RawArgument = rawArgument;
            m_Comment = comment;
            m_IsSetBreakpoint = isSetBreakpoint;
            if (tryToParse) {
                // Lowercased because registry keys are lowercase and matched case-sensitively.
                // Without parsing, the command keeps its case and both flags stay false.
                m_Command = m_Command.ToLower();
                // Blank means label, command and argument are all empty strings, so a line with
                // only a comment still counts as blank; blank lines count as valid.
                m_IsEmpty = ( label == String.Empty && command == String.Empty && rawArgument == String.Empty );
                if (!m_IsEmpty) {
                    m_IsValidCommand = (RAMValidCommands.Instance()[m_Command] != null);
                    if (!m_IsValidCommand) {
                        m_ErrorMessage = StringManager.Instance[StringName.InvalidInstruction];
                    }
                }
                else {
                    m_IsValidCommand = true;
                }
            }
        }

        public RAMInstructionBase ParsedInstruction {
            get {
                // Precondition: the command must be registered. An unknown command, or one left
                // uppercase because parsing was skipped, gives null here and the next line throws.
                // A blank line finds the command registered under the empty string.
                RAMValidCommand currentCommand = RAMValidCommands.Instance()[m_Command];
                RAMInstructionBase parsedInstruction = currentCommand.CreateInstruction(m_Label, m_RawArgument);
                parsedInstruction.IsSetBreakpoint = this.IsSetBreakpoint;
                return parsedInstruction;
            }
        }

        public override bool Equals(object obj) {
            // A non-RAMRawInstruction argument makes another null, which is never equal.
            RAMRawInstruction another = obj as RAMRawInstruction;

            // Validity and error message are not compared, only the text fields and the breakpoint
            // flag.
            return (another != null) && ( ((m_Label == another.m_Label) && (m_Command == another.m_Command)) &&
                        ((m_RawArgument == another.m_RawArgument) && (this.Comment == another.Comment)) &&
                        (m_IsSetBreakpoint == another.m_IsSetBreakpoint) );
        }

        public bool EqualsWithoutBreakpoints(RAMRawInstruction anotherInstruction) {
            return ( ((m_Label == anotherInstruction.m_Label) && (m_Command == anotherInstruction.m_Command)) &&
                        ((m_RawArgument == anotherInstruction.m_RawArgument) && (this.Comment == anotherInstruction.Comment)) );
        }

        /// <summary>
        /// Built from the same fields as Equals, so two equal instructions get the same hash code.
        /// </summary>
        public override int GetHashCode() {
            // The newline separators stop label "a" with command "bc" from joining into the same
            // text as label "ab" with command "c".
            return (m_Label + "\n" + m_Command + "\n" + m_RawArgument + "\n" + m_Comment).GetHashCode() ^ m_IsSetBreakpoint.GetHashCode();
        }
    }
}
