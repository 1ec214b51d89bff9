/*
 * Describes one recognised RAM command: its enum value, its textual form and the instruction class
 * that implements it. CreateInstruction builds an instruction object for that command by
 * reflection. It prefixes the class name with RAMInstructionBase's namespace and calls a
 * constructor taking (label, command, raw argument), which is the shape Halt's constructor has.
 * Equality is decided by the command enum alone.
 */
using System;
using System.Reflection;

using RamMachine.Metadata.RAMElements.Instruction;

namespace RamMachine.Metadata.RAMElements.Command
{
    public class RAMValidCommand
    {
        #region Static and Constants

        /// <summary>
        /// Worked out once from RAMInstructionBase, so instruction classes are looked up in that
        /// type's namespace.
        /// </summary>
        static string m_InstructionNamespace = typeof (RAMInstructionBase).Namespace;

        #endregion

        #region Members

        string m_TextVersion;
        RAMCommands m_Command;
        string m_InstructionFullClassName;

        #endregion

        #region Public Properties

        public string TextVersion
        {
            get { return m_TextVersion; }
        }

        public RAMCommands Command
        {
            get { return m_Command; }
        }

        #endregion

        #region Public Methods

        public RAMValidCommand(RAMCommands command, string textVersion, string instructionClassName)
        {
            m_Command = command;
            m_TextVersion = textVersion;
            // For the class name "Halt", this becomes RAMInstructionBase's namespace followed by
            // ".Halt".
            m_InstructionFullClassName = m_InstructionNamespace + "." + instructionClassName;
        }

        public override bool Equals(object obj)
        {
            RAMValidCommand cmd = obj as RAMValidCommand;

            // Two instances with the same RAMCommands value are equal even if their text or class
            // name differ.
            return (cmd != null && cmd.m_Command == m_Command);
        }

        public override int GetHashCode()
        {
            return m_TextVersion.GetHashCode();
        }

        public RAMInstructionBase CreateInstruction(string label, string rawArgument)
        {
            // A name without an assembly qualifier is searched for only in the executing assembly
            // and mscorlib. An unknown name yields null.
            Type instructionType = Type.GetType(m_InstructionFullClassName);

            // The target class must declare a public (string, RAMValidCommand, string)
            // constructor, or GetConstructor returns null.
            ConstructorInfo instructionConstructor = instructionType.GetConstructor(new Type[] { typeof(string), typeof(RAMValidCommand), typeof(string) });

            // Passes this command object to the new instruction, so it can refer back to its
            // RAMValidCommand.
            object instructionObject = instructionConstructor.Invoke(new object[] { label, this, rawArgument });

            return instructionObject as RAMInstructionBase;
        }

        #endregion
    }
}
