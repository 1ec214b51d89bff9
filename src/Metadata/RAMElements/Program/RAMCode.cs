/*
 * Holds a program as a list of ProgramLine rows, converts between that list and file text, and
 * compiles the rows into instruction objects. Compiling wraps each row in a RAMRawInstruction and
 * keeps the parsed instructions. It stops at the first stage that finds errors, and only on
 * success does it replace the label table read by GetProgramLineIndexFromLabel. Loading splits
 * file text into rows on '\n', comments at '#' and a label at ':'. Saving aligns labels, commands
 * and comments into columns and joins the rows with CRLF.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

using RamMachine.Metadata.Folders;
using RamMachine.Metadata.RAMElements.Instruction;
using RamMachine.Metadata.RAMElements.SimpleLine;
using RamMachine.Metadata.RAMElements.Errors;

using File = RamMachine.Metadata.Folders.File;

namespace RamMachine.Metadata.RAMElements.Program
{
    public class RAMCode : RAMProgram
    {
        private ArrayList m_SimpleLines = new ArrayList();
        private ArrayList m_Instructions = new ArrayList();
        private Hashtable m_Labels = new Hashtable();

        public RAMCode(File file) : base(file)
        {
        }

        public ArrayList SimpleLines
        {
            get { return m_SimpleLines; }
            set { m_SimpleLines = value; }
        }

        public ArrayList Instructions => this.m_Instructions;

        /// <summary>
        /// Lookup ignores case because keys are stored lowercased. The label must be one kept by
        /// the last successful compile: a missing key yields null, and the unboxing cast then
        /// throws.
        /// </summary>
        public int GetProgramLineIndexFromLabel(string label)
        {
            return (int)m_Labels[label.ToLower()];
        }

        public bool CompileProgram(out ArrayList errors)
        {
            ArrayList rawLines = new ArrayList();
            for (int i = 0; i < m_SimpleLines.Count; i++)
            {
                rawLines.Add(new RAMRawInstruction(m_SimpleLines[i] as ProgramLine));
            }
            return (CompileProgram(out errors, rawLines));
        }

        public bool CompileProgram(out ArrayList errors, ArrayList rawLines)
        {
            // The instruction list is replaced even when compiling fails, while m_Labels keeps its
            // old table until a compile succeeds.
            m_Instructions = new ArrayList();
            ArrayList errorsList = new ArrayList();

            bool wereErrors = FirstCompilationStage(rawLines, m_Instructions, ref errorsList);

            if (wereErrors)
            {
                errors = errorsList;
                return false;
            }

            // The first stage returns early on any error, so at this point every row produced an
            // instruction, and list indexes equal row indexes in the error entries.
            wereErrors = NextCompilationStage(m_Instructions, ref errorsList);

            if (wereErrors)
            {
                errors = errorsList;
                return false;
            }

            Hashtable labels = GetAllUniqueLabels(m_Instructions);
            // Label checks only add messages to the instructions, so the next stage runs again to
            // collect them. The previous pass found none, so any error reported now is a label
            // error.
            ValidateAllLabels(labels, m_Instructions);

            wereErrors = NextCompilationStage(m_Instructions, ref errorsList);

            if (wereErrors)
            {
                errors = errorsList;
                return false;
            }

            m_Labels = labels;
            errors = errorsList;
            return true;
        }

        private void ValidateAllLabels(Hashtable labels, ArrayList parsedInstructions)
        {
            for (int i = 0; i < parsedInstructions.Count; i++)
            {
                RAMInstructionBase instruction = parsedInstructions[i] as RAMInstructionBase;
                // Passes the list index as the line number so it can be compared with the indexes
                // stored in labels.
                instruction.ValidateLabels(labels, i);
            }
        }

        private bool FirstCompilationStage(ArrayList instructions, ArrayList parsedInstructions, ref ArrayList errors)
        {
            bool wereErrors = false;

            for (int i = 0; i < instructions.Count; i++)
            {
                var rawInstruction = instructions[i] as RAMRawInstruction;

                if (rawInstruction.IsValidCommand)
                {
                    parsedInstructions.Add(rawInstruction.ParsedInstruction);
                }
                else
                {
                    wereErrors = true;
                    // Errors carry the raw row index, and invalid rows add nothing to
                    // parsedInstructions.
                    errors.Add(new CompileError(i, rawInstruction.ErrorMessage));
                }
            }
            return wereErrors;
        }

        private bool NextCompilationStage(ArrayList parsedInstructions, ref ArrayList errors)
        {
            bool wereErrors = false;
            for (int i = 0; i < parsedInstructions.Count; i++)
            {
                var instruction = parsedInstructions[i] as RAMInstructionBase;

                if (!instruction.IsValid)
                {
                    wereErrors = true;

                    foreach (string errorMessage in instruction.ValidationErrorMessages)
                    {
                        errors.Add(new CompileError(i, errorMessage));
                    }
                }
            }
            return wereErrors;
        }

        /// <summary>
        /// Example: Loop on index 1 and loop on index 4 both become the key loop with value 1;
        /// ValidateLabels later flags index 4.
        /// </summary>
        private Hashtable GetAllUniqueLabels(ArrayList parsedInstructions)
        {
            Hashtable labels = new Hashtable();
            for (int i = 0; i < parsedInstructions.Count; i++)
            {
                var instruction = parsedInstructions[i] as RAMInstructionBase;
                if (instruction.Label != string.Empty)
                {
                    string label = instruction.Label.ToLower();

                    if (!labels.ContainsKey(label))
                    {
                        labels[label] = i;
                    }
                }
            }
            return labels;
        }

        /// <summary>
        /// The raw text is kept as OriginalProgramText alongside the parsed rows.
        /// </summary>
        protected override void LoadProgram(StreamReader stream)
        {
            m_OriginalProgramText = stream.ReadToEnd();
            m_SimpleLines = ConvertStringToProgramLines(m_OriginalProgramText);
        }

        protected override void SaveProgram(StreamWriter stream)
        {
            string programText = ConvertProgramLinesToString(m_SimpleLines);
            stream.Write(programText);
        }

        public static string ConvertProgramLinesToString(ArrayList programLines)
        {
            // An empty list must return here, because the join step removes two trailing
            // characters that would not exist.
            if (programLines.Count == 0)
                return string.Empty;

            // Find the longest label len
            int maxLabelLen = 0;
            foreach (ProgramLine line in programLines)
                maxLabelLen = Math.Max(maxLabelLen, line.Label.Length);

            // Reserving the label column width makes the commands of unlabelled rows line up with
            // those of labelled rows.
            if (maxLabelLen > 0)
                maxLabelLen += 2;  // label and ':'

            StringBuilder sb = new StringBuilder();
            ArrayList convertedLines = new ArrayList();
            int maxLineLen = 0;

            int labelLen, spaceLen;
            foreach (ProgramLine line in programLines)
            {
                if (!line.IsEmpty)
                {
                    labelLen = 0;
                    if (line.Label.Length > 0)
                    {
                        // Example with longest label loop: maxLabelLen is 6, a loop row starts
                        // with 'loop: ' and no padding, and an unlabelled row gets six spaces
                        // before its command.
                        sb.Append(line.Label + ": ");
                        labelLen = line.Label.Length + 2;
                    }

                    if (!line.IsCommandAndArgumentEmpty)
                    {
                        spaceLen = maxLabelLen - labelLen;
                        if (spaceLen > 0)
                            sb.Append(' ', spaceLen);

                        // Without the '?', the argument would be read back as the command on the
                        // next load. This assignment changes the ProgramLine itself.
                        if (line.IsCommandEmpty && !line.IsArgumentEmpty)
                            line.Command = "?";

                        sb.Append(line.Command);
                        // Commands are padded to six columns with at least one space: load gets
                        // two spaces, and a seven-letter command gets one.
                        sb.Append(' ', Math.Max(6 - line.Command.Length, 1));

                        sb.Append(line.Argument);
                    }
                }

                // Empty rows still add an empty string, so convertedLines stays aligned by index
                // with programLines.
                maxLineLen = Math.Max(maxLineLen, sb.Length);
                convertedLines.Add(sb.ToString());
                sb.Length = 0;
            }
            return JoinProgramLinesAndNiceFormattedComment(programLines, maxLineLen, convertedLines);
        }

        private static string JoinProgramLinesAndNiceFormattedComment(ArrayList programLines, int maxLineLen, ArrayList convertedLines)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            string line;

            foreach (ProgramLine simpleLine in programLines)
            {
                line = (string)convertedLines[i++];
                sb.Append(line);

                if (simpleLine.Comment.Length > 0)
                {
                    // Comments start one column past the longest converted row. If every row is
                    // empty, they start at column 0 with no padding.
                    if (maxLineLen > 0)
                        sb.Append(' ', maxLineLen - line.Length + 1);

                    sb.Append("#" + simpleLine.Comment);
                }
                sb.Append("\r\n");
            }
            // Drops the CRLF after the last row so the text does not end with a line break.
            sb.Length -= 2;
            return sb.ToString();
        }

        public static ArrayList ConvertStringToProgramLines(string text)
        {
            // A '\r' left over from CRLF text is stripped from rows that have a comment; in other
            // rows GetWords splits it off as whitespace.
            string[] lines = text.Split('\n');
            ArrayList simpleLines = new ArrayList();
            foreach (string line in lines)
            {
                string lineToProcess = line;
                string comment = string.Empty;
                // Everything after the first '#' is comment, leading space included. Saving writes
                // it back after a '#', so '# start' comes back unchanged.
                int commentPosition = lineToProcess.IndexOf('#');
                if (commentPosition >= 0)
                {
                    lineToProcess = line.Substring(0, commentPosition).Replace("\r", "");
                    comment = line.Substring(commentPosition + 1).Replace("\r", "");
                }

                string label = string.Empty;
                string lineWithoutLabel = string.Empty;
                // The label is the text before the first ':', taken as it is without trimming, and
                // it is checked only at compile time.
                int labelPosition = lineToProcess.IndexOf(":");
                if (labelPosition >= 0)
                {
                    label = lineToProcess.Substring(0, labelPosition);
                    if (labelPosition != lineToProcess.Length - 1)
                        lineWithoutLabel = lineToProcess.Substring(labelPosition + 1);
                }
                else
                {
                    lineWithoutLabel = lineToProcess;
                }
                ArrayList words = GetWords(lineWithoutLabel);

                // Only the first two words are kept: 'loop: load =1 # x' yields label loop,
                // command load, argument =1 and comment ' x', and a third word would be dropped.
                string command = (words.Count > 0) ? (string)words[0] : string.Empty;
                string argument = (words.Count > 1) ? (string)words[1] : string.Empty;
                simpleLines.Add(new ProgramLine(label, command, argument, comment, true));
            }
            return simpleLines;
        }

        private static ArrayList GetWords(string text)
        {
            ArrayList words = new ArrayList();
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    if (builder.Length > 0)
                    {
                        words.Add(builder.ToString());
                        builder.Length = 0;
                    }
                }
                else
                {
                    builder.Append(c);
                }
            }
            if (builder.Length > 0)
            {
                words.Add(builder.ToString());
            }
            return words;
        }
    }
}
