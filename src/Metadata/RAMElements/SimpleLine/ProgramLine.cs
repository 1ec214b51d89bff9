using System.Text;

namespace RamMachine.Metadata.RAMElements.SimpleLine
{
	/// <summary>
	/// This class represents a simple line in the <see cref="RamMachine.Metadata.RAMElements.Program.RAMProgram"/>.
	/// </summary>
	public class ProgramLine
	{
		// the information managed by this element
		private string m_Label;
		private string m_Command;
		private string m_Argument;
		private string m_Comment;
        public int LineNumber;
		
		/// <summary>
		/// Gets the label of the ProgramLine (if any).
		/// </summary>
		public string Label { get { return m_Label; } }
		/// <summary>
		/// Gets the command of the ProgramLine (if any).
		/// </summary>
        public string Command { get { return m_Command; } set { m_Command = value; } }
		/// <summary>
		/// Gets the argument for the command of the ProgramLine (if any).
		/// </summary>
		public string Argument { get { return m_Argument; } }
		/// <summary>
		/// Gets the comment for the ProgramLine (if any).
		/// </summary>
		public string Comment { get { return m_Comment; } }
      
		/// <summary>
		/// Initialize the ProgramLine class with the label, command, argument and comment.
		/// </summary>
		/// <remarks>
		/// Each element must not contain blankspaces, so if parsing is requested and any of the strings does contain a blankspace, they will
		/// be automatically cut out.
		/// </remarks>
		/// <param name="label">the label after optional parsing</param>
		/// <param name="command">the command after optional parsing</param>
		/// <param name="argument">the argument after optional parsing</param>
		/// <param name="comment">the comment</param>
		/// <param name="tryToParse">if set to true, the label, command and argument will be parsed else no parsing will be performed.</param>
		public ProgramLine(string label, string command, string argument, string comment, bool tryToParse)
		{
            // Without parsing the strings are stored as given and may be null, which makes the
            // Is*Empty checks throw.
            if (tryToParse)
            {
                m_Label    = GetParsedLabel   (label);
                m_Command  = GetParsedCommand (command);
                m_Argument = GetParsedArgument(argument);
            }
            else
            {
                m_Label    = label;
                m_Command  = command;
                m_Argument = argument;
            }

			// The comment is never filtered.
			m_Comment = comment;
		}

		/// <summary>
		/// The parsing logic behind getting the Label. Allowed characters: letter(a-z), number(0-9), undescore(_).
		/// </summary>
		/// <param name="text">the original label before parsing (any text)</param>
		/// <returns>the parsed label</returns>
		private string GetParsedLabel(string text) 
		{
			StringBuilder label = new StringBuilder();
			for(int i = 0; i < text.Length; i++)
			{
				char character = text[i];
                
                // we want any white space to be trimmed out
                if (!char.IsWhiteSpace(character)
                    && (char.IsLetterOrDigit(character) || character == '_'))
                {
                    label.Append(character);
                }
			}
			return label.ToString();
		}

		/// <summary>
		/// The parsing logic behind getting the Command. Allowed characters: letter(a-z).
		/// </summary>
		/// <param name="text">the original command before parsing (any text)</param>
		/// <returns>the parsed command</returns>
		private string GetParsedCommand(string text) 
		{
			StringBuilder command = new StringBuilder();
			for(int i = 0; i < text.Length; i++)
			{
				char character = text[i];
                
                // we want any white space to be trimmed out
                if (!char.IsWhiteSpace(character) && char.IsLetter(character))
                {
                    command.Append(character);
                }
			}
            return command.ToString();
		}

		/// <summary>
		/// The parsing logic behind getting the Argument. Allowed characters: letter(a-z), number(0-9), undescore(_), minus(-), equals(=), caret(^).
		/// </summary>
		/// <param name="text">the original argument before parsing (any text)</param>
		/// <returns>the parsed argument</returns>
		private string GetParsedArgument(string text) 
		{
			StringBuilder argument = new StringBuilder();
			for(int i = 0; i < text.Length; i++)
			{
				char character = text[i];
                
                // we want any white space to be trimmed out
                if (!char.IsWhiteSpace(character)
                    && (char.IsLetterOrDigit(character) || character == '_' 
                    || character == '-' || character == '=' || character == '^'))
                {
                    argument.Append(character);
                }
			}
			return argument.ToString();
		}

		/// <summary>
		/// Check if the object is empty: label, command and argument are all empty.
		/// </summary>
		public bool IsEmpty
		{
			get { return IsLabelEmpty && IsCommandEmpty && IsArgumentEmpty; }
		}
        
        /// <summary>
        /// Check if the label only has been set to empty.
		/// </summary>
        public bool IsLabelEmpty
        {
            get { return m_Label.Length == 0; }
        }
        
        /// <summary>
        /// Check if the command only has been set to empty.
		/// </summary>
        public bool IsCommandEmpty
        {
            get { return m_Command.Length == 0; }
        }
        
        /// <summary>
        /// Check if the argument only has been set to empty.
		/// </summary>
        public bool IsArgumentEmpty
        {
            get { return m_Argument.Length == 0; }
        }
		
        /// <summary>
        /// Check if the command and the argument has been set to empty.
		/// </summary>
        public bool IsCommandAndArgumentEmpty
        {
            get { return IsCommandEmpty && IsArgumentEmpty; }
        }
	}
}
