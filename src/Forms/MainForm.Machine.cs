/*
 * Runs the open program on its Machine from the Program menu and shows the machine's state beside
 * the editor. Verify and every fresh start go through CompileEditorLines, which commits the rows,
 * compiles them together with their breakpoint ticks, and lists the errors. Run advances the
 * program on m_RunTimer ticks. Step and Run at Full Speed call the static RunInstruction and
 * RunToBreakpoint. All three go through RunSafely, which turns the machine's runtime errors into a
 * stop and a message, stops the timer once the program has stopped, and redraws every view. The
 * form is also the machine's IAnimation, so the machine calls back into it to mark the running
 * row, fill the processor view and scroll the tapes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using RamMachine.Metadata.RAMElements.Errors;
using RamMachine.Metadata.RAMElements.ImportExport;
using RamMachine.Metadata.RAMElements.Instruction;
using RamMachine.Metadata.RAMElements.Memory;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Metadata.RAMElements.SimpleLine;
using RamMachine.Metadata.RAMElements.Tape;
using RamMachine.Resources;
using RamMachine.Utils.Media;
using RamMachine.Utils.MenuTools;
using RamMachine.Utils.UI;

namespace RamMachine.Forms
{
    /// <summary>
    /// Verifying and running the open program on its machine, and the views of the processor, the
    /// tapes, the memory and the complexity report. The window is the machine's IAnimation.
    /// </summary>
    public partial class MainForm : IAnimation
    {
        #region Private Data Members

        /// <summary>
        /// Null when no program is open or when the open program is not a RAMCode; every menu
        /// validator and every view checks it.
        /// </summary>
        private Machine m_Machine;
        /// <summary>
        /// Enabled only while Run is animating; this is what IsAnimationRunning and ValidateCanRun
        /// read.
        /// </summary>
        private Timer m_RunTimer = new Timer();
        /// <summary>
        /// The editor row currently coloured as running, or -1 when no row is marked.
        /// </summary>
        private int m_MarkedRowIndex = -1;

        private SplitContainer m_EditorSplit = new SplitContainer();
        private ListBox m_ErrorsList = new ListBox();
        /// <summary>
        /// Parallel to the items of m_ErrorsList: item i shows m_Errors[i], and OnErrorSelected
        /// relies on this.
        /// </summary>
        private ArrayList m_Errors = new ArrayList();

        private TapeView m_InputTapeView = new TapeView(StringManager.Instance[StringName.INPUT_TAPE], true);
        private TapeView m_OutputTapeView = new TapeView(StringManager.Instance[StringName.OUTPUT_TAPE], false);

        private GroupBox m_ProcessorBox = new GroupBox();
        private Label m_ProcessorInstruction = new Label();
        private Label m_ProcessorAccumulator = new Label();

        private GroupBox m_MemoryBox = new GroupBox();
        private DataGridView m_MemoryView = new DataGridView();
        /// <summary>
        /// Up, Down and Export, in that order, as created in InitMachineViews.
        /// </summary>
        private Button[] m_MemoryButtons;
        /// <summary>
        /// The first address shown in the memory view.
        /// </summary>
        private int m_MemoryOffset;
        /// <summary>
        /// The memory grid has exactly this many rows, and RefreshMemoryView indexes rows 0 to
        /// MemoryRows - 1.
        /// </summary>
        private const int MemoryRows = 10;

        private GroupBox m_ReportBox = new GroupBox();
        private Label m_ReportText = new Label();
        private Button m_ReportExportButton = new Button();

        #endregion

        #region Layout

        private void InitMachineViews()
        {
            m_EditorSplit.Dock = DockStyle.Fill;
            m_EditorSplit.Orientation = Orientation.Horizontal;
            // The errors list keeps its height when the window is resized, and the editor takes up
            // the difference.
            m_EditorSplit.FixedPanel = FixedPanel.Panel2;
            m_ErrorsList.Dock = DockStyle.Fill;
            m_ErrorsList.SelectedIndexChanged += new EventHandler(OnErrorSelected);
            m_EditorSplit.Panel2.Controls.Add(m_ErrorsList);

            Panel rightPanel = new Panel();
            rightPanel.Dock = DockStyle.Right;
            rightPanel.Width = 260;

            m_ProcessorBox.Text = "Processor";
            m_ProcessorBox.Dock = DockStyle.Top;
            m_ProcessorBox.Height = 70;
            m_ProcessorInstruction.SetBounds(8, 18, 240, 20);
            m_ProcessorAccumulator.SetBounds(8, 42, 240, 20);
            m_ProcessorInstruction.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Bold);
            m_ProcessorBox.Controls.Add(m_ProcessorInstruction);
            m_ProcessorBox.Controls.Add(m_ProcessorAccumulator);

            m_MemoryBox.Text = "Memory";
            m_MemoryBox.Dock = DockStyle.Fill;
            m_MemoryView.Dock = DockStyle.Fill;
            m_MemoryView.Columns.Add("Address", "Address");
            m_MemoryView.Columns.Add("Value", "Value");
            m_MemoryView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_MemoryView.ReadOnly = true;
            m_MemoryView.AllowUserToAddRows = false;
            m_MemoryView.AllowUserToDeleteRows = false;
            m_MemoryView.RowHeadersVisible = false;
            m_MemoryView.EnableHeadersVisualStyles = false;
            // The rows are created once here; only their values change later.
            m_MemoryView.Rows.Add(MemoryRows);
            FlowLayoutPanel memoryButtons = new FlowLayoutPanel();
            memoryButtons.Dock = DockStyle.Bottom;
            memoryButtons.Height = 30;
            m_MemoryButtons = new Button[] { new Button(), new Button(), new Button() };
            string[] memoryButtonTexts = { "Up", "Down", "Export" };
            for (int i = 0; i < m_MemoryButtons.Length; i++)
            {
                m_MemoryButtons[i].Text = memoryButtonTexts[i];
                m_MemoryButtons[i].Width = 70;
                memoryButtons.Controls.Add(m_MemoryButtons[i]);
            }
            // Up moves back by one page, but not below address 0: an offset of 5 becomes max(0,
            // -5) = 0. Down has no upper limit.
            m_MemoryButtons[0].Click += delegate { m_MemoryOffset = Math.Max(0, m_MemoryOffset - MemoryRows); RefreshMemoryView(); };
            m_MemoryButtons[1].Click += delegate { m_MemoryOffset += MemoryRows; RefreshMemoryView(); };
            // m_MemoryBox is disabled while there is no machine, so this button cannot run with
            // m_Machine null.
            m_MemoryButtons[2].Click += delegate { new MemoryExportHelper(m_Machine.Memory, this).Export(); };
            m_MemoryBox.Controls.Add(m_MemoryView);
            m_MemoryBox.Controls.Add(memoryButtons);

            m_ReportBox.Text = "Complexity Report";
            m_ReportBox.Dock = DockStyle.Bottom;
            m_ReportBox.Height = 150;
            m_ReportText.Dock = DockStyle.Fill;
            m_ReportExportButton.Text = "Export";
            m_ReportExportButton.Dock = DockStyle.Bottom;
            // Like the memory export, this is reachable only while m_ReportBox is enabled, that
            // is, while a machine is set.
            m_ReportExportButton.Click += delegate { new ComplexityReportExportHelper(m_Machine.TimeComplexityReport, m_Machine.SpaceComplexityReport, this).Export(); };
            m_ReportBox.Controls.Add(m_ReportText);
            m_ReportBox.Controls.Add(m_ReportExportButton);

            rightPanel.Controls.Add(m_MemoryBox);
            rightPanel.Controls.Add(m_ProcessorBox);
            rightPanel.Controls.Add(m_ReportBox);

            m_InputTapeView.Dock = DockStyle.Top;
            m_OutputTapeView.Dock = DockStyle.Bottom;

            m_MainSplit.Panel2.Controls.Add(m_EditorSplit);
            m_MainSplit.Panel2.Controls.Add(rightPanel);
            m_MainSplit.Panel2.Controls.Add(m_InputTapeView);
            m_MainSplit.Panel2.Controls.Add(m_OutputTapeView);

            m_RunTimer.Tick += new EventHandler(OnRunTimerTick);
            ApplyMachineOptions();
            // Starts with empty views and the memory and report boxes disabled.
            SetMachine(null);
        }

        /// <summary>
        /// Colours, tape field counts and the animation speed from the options.
        /// </summary>
        private void ApplyMachineOptions()
        {
            Metadata.Options.AppearanceSettings appearance = m_Options.AppearanceSettings;
            m_ProcessorBox.ForeColor = appearance.ProcessorTextColour;
            m_ProcessorBox.BackColor = appearance.ProcessorBackColour;

            m_MemoryView.ColumnHeadersDefaultCellStyle.ForeColor = appearance.MemoryViewHeaderTextColour;
            m_MemoryView.ColumnHeadersDefaultCellStyle.BackColor = appearance.MemoryViewHeaderBackColour;
            m_MemoryView.Columns[0].DefaultCellStyle.ForeColor = appearance.MemoryViewAddressTextColour;
            foreach (Button button in m_MemoryButtons)
            {
                button.ForeColor = appearance.MemoryViewButtonTextColour;
                button.BackColor = appearance.MemoryViewButtonBackColour;
            }

            m_InputTapeView.SetColours(appearance.InputTapeViewTextColour, appearance.InputTapeViewBackColour, appearance.InputTapeViewButtonBackColour);
            m_OutputTapeView.SetColours(appearance.OutputTapeViewTextColour, appearance.OutputTapeViewBackColour, appearance.OutputTapeViewButtonBackColour);
            m_InputTapeView.SetFieldsCount(m_Options.MiscellaneousSettings.NumberOfVisibleInputTapeFields);
            m_OutputTapeView.SetFieldsCount(m_Options.MiscellaneousSettings.NumberOfVisibleOutputTapeFields);

            m_ReportBox.ForeColor = appearance.ComplexityReportTextColour;
            m_ReportBox.BackColor = appearance.ComplexityReportBackColour;

            // The animation speed is read as steps per second: a speed of 4 gives 1000 / 4 = 250
            // ms. A speed of 0 or less counts as 1, giving 1000 ms, and any speed above 1000 gives
            // 0, which is raised to 1 ms.
            m_RunTimer.Interval = Math.Max(1, 1000 / Math.Max(1, m_Options.AnimationSettings.AnimationSpeed));
            RefreshMachineViews();
        }

        /// <summary>
        /// Shows the machine of the open program, or nothing.
        /// </summary>
        private void SetMachine(Machine machine)
        {
            // The timer is stopped first, so that no tick can act on the machine that is being
            // replaced.
            StopRun();
            m_Machine = machine;
            m_MarkedRowIndex = -1;
            m_Errors.Clear();
            m_ErrorsList.Items.Clear();
            m_MemoryOffset = 0;
            m_InputTapeView.Tape = machine == null ? null : machine.InputTape;
            m_OutputTapeView.Tape = machine == null ? null : machine.OutputTape;
            // Disabling the boxes also disables their export and paging buttons, whose handlers
            // use m_Machine.
            m_MemoryBox.Enabled = m_ReportBox.Enabled = machine != null;
            RefreshMachineViews();
        }

        #endregion

        #region Menu

        private void InitMachineMenu()
        {
            // Verify needs a stopped program, while Run, Run at Full Speed and Step need only that
            // the timer is idle. This lets them resume a program that is paused at a breakpoint or
            // between steps. Stop needs a running program.
            AddMenu("Program",
                    new MenuToolInfo("Verify", new ValidateTool(ValidateMachineStopped), new FireTool(VerifyProgram)),
                    new MenuToolInfo("Run", new ValidateTool(ValidateCanRun), new FireTool(RunProgram)),
                    new MenuToolInfo("Run at Full Speed", new ValidateTool(ValidateCanRun), new FireTool(RunProgramAtFullSpeed)),
                    new MenuToolInfo("Step", new ValidateTool(ValidateCanRun), new FireTool(StepProgram)),
                    new MenuToolInfo("Stop", new ValidateTool(ValidateMachineRunning), new FireTool(StopProgram)));
        }

        private void ValidateMachineStopped(out bool isEnabled, out bool isVisible)
        {
            isEnabled = m_Machine != null && !m_Machine.IsProgramRunning;
            isVisible = true;
        }

        private void ValidateCanRun(out bool isEnabled, out bool isVisible)
        {
            isEnabled = m_Machine != null && !m_RunTimer.Enabled;
            isVisible = true;
        }

        private void ValidateMachineRunning(out bool isEnabled, out bool isVisible)
        {
            isEnabled = m_Machine != null && m_Machine.IsProgramRunning;
            isVisible = true;
        }

        #endregion

        #region Verify

        private void VerifyProgram()
        {
            // Always recompiles from the current rows, even if they have not changed since the
            // last compile.
            bool isCorrect = CompileEditorLines();
            if (m_Options.MiscellaneousSettings.PlaySoundAfterProgramVerification)
            {
                if (isCorrect)
                {
                    SoundManager.Instance.PlaySuccess();
                }
                else
                {
                    SoundManager.Instance.PlayApollo13();
                }
            }
            if (isCorrect)
            {
                Messages.ShowInformation(StringName.ProgramIsCorrect);
            }
        }

        /// <summary>
        /// Compiles the editor rows with their breakpoints and lists the errors under the editor.
        /// </summary>
        private bool CompileEditorLines()
        {
            // After the commit, SimpleLines[i] belongs to row i, which is why the loop can read
            // the breakpoint of row i. OpenedRAMCode is not null here, because only a RAMCode gets
            // a machine and these commands need one.
            CommitEditorLines();
            ArrayList rawLines = new ArrayList();
            for (int i = 0; i < OpenedRAMCode.SimpleLines.Count; i++)
            {
                ProgramLine line = OpenedRAMCode.SimpleLines[i] as ProgramLine;
                // Equals treats a null (never ticked) cell the same as false.
                bool breakpoint = Equals(m_ProgramEditor.Rows[i].Cells[BreakpointColumn].Value, true);
                rawLines.Add(new RAMRawInstruction(line.Label, line.Command, line.Argument, line.Comment, breakpoint, true));
            }

            ArrayList errors;
            bool isCorrect = OpenedRAMCode.CompileProgram(out errors, rawLines);
            m_Errors = errors;
            m_ErrorsList.Items.Clear();
            foreach (CompileError error in errors)
            {
                m_ErrorsList.Items.Add(string.Format("line {0}: {1}", error.LineNumber + 1, error.ErrorMessage));
            }
            return isCorrect;
        }

        private void OnErrorSelected(object sender, EventArgs e)
        {
            if (m_ErrorsList.SelectedIndex < 0)
            {
                return;
            }
            int line = (m_Errors[m_ErrorsList.SelectedIndex] as CompileError).LineNumber;
            // An error line beyond the rows is not selected.
            if (line < m_ProgramEditor.Rows.Count)
            {
                m_ProgramEditor.ClearSelection();
                // Column 2 is the command cell.
                m_ProgramEditor.CurrentCell = m_ProgramEditor.Rows[line].Cells[2];
                EnsureProgramLineIsVisible(line);
            }
        }

        /// <summary>
        /// A breakpoint ticked while a program runs counts at once.
        /// </summary>
        private void UpdateBreakpoints()
        {
            // The breakpoints are skipped when the compiled instructions no longer match the lines
            // one for one, for example after a row was added since the last compile.
            if (m_Machine == null || m_Machine.Program.Instructions.Count != OpenedRAMCode.SimpleLines.Count)
            {
                return;
            }
            bool[] breakpoints = new bool[m_Machine.Program.Instructions.Count];
            for (int i = 0; i < breakpoints.Length; i++)
            {
                breakpoints[i] = Equals(m_ProgramEditor.Rows[i].Cells[BreakpointColumn].Value, true);
            }
            m_Machine.UpdateProgramBreakpoints(breakpoints);
        }

        #endregion

        #region Run

        /// <summary>
        /// Runs whole instructions until the program stops or the next line has a breakpoint.
        /// </summary>
        public static void RunToBreakpoint(Machine machine, IAnimation animation)
        {
            // The body runs at least once, even when the current line has a breakpoint, so
            // resuming from a pause moves past that breakpoint instead of stopping on it again.
            do
            {
                RunInstruction(machine, animation);
            }
            while (machine.IsProgramRunning && !machine.IsCurrentInstructionWithBreakpoint);
        }

        /// <summary>
        /// Finishes the current instruction and moves on to the next one.
        /// </summary>
        public static void RunInstruction(Machine machine, IAnimation animation)
        {
            machine.RunCurrentInstruction(animation);
            // After an instruction that stops the program, the current instruction does not
            // advance.
            if (machine.IsProgramRunning)
            {
                machine.GoToNextInstruction();
            }
        }

        /// <summary>
        /// Verifies the program and starts it from a cleared memory, output tape and statistics,
        /// with the input tape's head at its start. False when the program has errors.
        /// </summary>
        private bool StartProgramIfStopped()
        {
            if (m_Machine.IsProgramRunning)
            {
                // A paused or stepped program continues as it is, without being recompiled or
                // reset.
                return true;
            }
            if (!CompileEditorLines())
            {
                // A program with errors leaves the machine and its views untouched.
                return false;
            }
            m_Machine.Memory.Clear();
            m_Machine.OutputTape.ClearTape(true);
            m_Machine.InputTape.ResetHead();
            m_Machine.ClearExecutionStatistics();
            m_Machine.StartProgram();
            // The same GoToNextInstruction that follows every finished instruction is called once
            // here, before the first instruction runs.
            m_Machine.GoToNextInstruction();
            return true;
        }

        private void RunProgram()
        {
            if (StartProgramIfStopped())
            {
                // From here on the ticks advance the program until it stops, reaches a breakpoint,
                // or is stopped.
                m_RunTimer.Start();
            }
        }

        private void RunProgramAtFullSpeed()
        {
            if (m_Options.MiscellaneousSettings.AskBeforeRunningProgramAtFullSpeed
                && Messages.ShowQuestion(StringName.RunAtFullSpeedWarning, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            if (StartProgramIfStopped())
            {
                // A FakeAnimationHelper stands in for the form, so that nothing is drawn per
                // instruction. The loop runs on the UI thread until a breakpoint or the end, and
                // RunSafely then redraws the views once.
                RunSafely(delegate { RunToBreakpoint(m_Machine, new FakeAnimationHelper()); });
            }
        }

        private void StepProgram()
        {
            if (StartProgramIfStopped())
            {
                // One whole instruction per Step, with the form animating it.
                RunSafely(delegate { RunInstruction(m_Machine, this); });
            }
        }

        private void StopProgram()
        {
            StopRun();
            m_Machine.StopProgram();
            RefreshMachineViews();
        }

        private void StopRun()
        {
            m_RunTimer.Stop();
        }

        /// <summary>
        /// One step of the instruction, or the whole of it when its execution is not shown; the
        /// instruction that stops the program is run to its end. The run pauses before a line
        /// with a breakpoint.
        /// </summary>
        private void OnRunTimerTick(object sender, EventArgs e)
        {
            RunSafely(delegate
            {
                if (m_Options.AnimationSettings.ShowInstructionExecution)
                {
                    m_Machine.RunCurrentInstructionStep(this);
                    if (!m_Machine.IsProgramRunning)
                    {
                        // Halt stops the program before its cost and counter steps: finish them.
                        m_Machine.RunCurrentInstruction(this);
                    }
                }
                else
                {
                    m_Machine.RunCurrentInstruction(this);
                }
                // In step mode an instruction can take several ticks; the program moves to the
                // next line only once the current instruction reports that it has finished.
                if (m_Machine.IsProgramRunning && m_Machine.IsInstructionFinished)
                {
                    m_Machine.GoToNextInstruction();
                    // The breakpoint is checked after the move, so the run pauses before that line
                    // executes. Run then resumes with a tick that executes it.
                    if (m_Machine.IsCurrentInstructionWithBreakpoint)
                    {
                        StopRun();
                    }
                }
            });
        }

        /// <summary>
        /// An error of the running program stops it and shows its message.
        /// </summary>
        private void RunSafely(FireTool action)
        {
            try
            {
                action();
            }
            catch (Exception e) when (e is EmptyMemoryCellException || e is InvalidMemoryAddressException
                                      || e is EmptyTapeFieldException || e is DivideByZeroException)
            {
                StopProgram();
                Messages.ShowError(e.Message);
            }
            // Covers both a halt and an error, so the timer never keeps ticking on a stopped
            // program.
            if (!m_Machine.IsProgramRunning)
            {
                StopRun();
            }
            RefreshMachineViews();
        }

        #endregion

        #region IAnimation Members

        public void EnsureProgramLineIsVisible(int programLineIndex)
        {
            // Out-of-range indexes are ignored.
            if (programLineIndex < 0 || programLineIndex >= m_ProgramEditor.Rows.Count)
            {
                return;
            }
            int first = m_ProgramEditor.FirstDisplayedScrollingRowIndex;
            int shown = m_ProgramEditor.DisplayedRowCount(false);
            if (programLineIndex < first || programLineIndex >= first + shown)
            {
                m_ProgramEditor.FirstDisplayedScrollingRowIndex = programLineIndex;
            }
        }

        public void EnsureCurrentInputTapeFieldIsVisible()
        {
            m_InputTapeView.EnsureHeadIsVisible();
        }

        public void EnsureCurrentOutputTapeFieldIsVisible()
        {
            m_OutputTapeView.EnsureHeadIsVisible();
        }

        /// <summary>
        /// Shows the instruction on its way from the program to the processor.
        /// </summary>
        public void SetCopyInstructionManager()
        {
            // With the option off, the processor label keeps its text until
            // UpdateControlsAfterCopyInstruction refreshes it.
            if (m_Options.AnimationSettings.ShowCopyingInstructionToProcessor)
            {
                m_ProcessorInstruction.Text = "<- " + m_Machine.CurrentInstructionName + " " + m_Machine.CurrentInstructionArgumentAsString;
            }
        }

        public void UpdateControlsAfterCopyInstruction()
        {
            RefreshProcessorView();
        }

        /// <summary>
        /// Marks the running line and scrolls the editor to it.
        /// </summary>
        public void SetAnimationManager(RAMInstructionBase instruction)
        {
            int index = m_Machine.CurrentInstructionLineIndex;
            // The previous row is unmarked first, so at most one row is coloured at a time.
            UnmarkProgramLine();
            if (m_Options.MiscellaneousSettings.MarkProgramLinesDuringExecution && index < m_ProgramEditor.Rows.Count)
            {
                m_ProgramEditor.Rows[index].DefaultCellStyle.BackColor = m_Options.MiscellaneousSettings.MarkedProgramLinesGradientColour;
                m_ProgramEditor.InvalidateRow(index);
                m_MarkedRowIndex = index;
            }
            // The editor scrolls to the line even when marking is switched off.
            EnsureProgramLineIsVisible(index);
        }

        public bool IsAnimationRunning
        {
            // False during Step and Run at Full Speed, because those do not use the timer.
            get { return m_RunTimer.Enabled; }
        }

        #endregion

        #region Views

        private void UnmarkProgramLine()
        {
            if (m_MarkedRowIndex >= 0 && m_MarkedRowIndex < m_ProgramEditor.Rows.Count)
            {
                // Color.Empty lets the row fall back to the grid's default cell style.
                m_ProgramEditor.Rows[m_MarkedRowIndex].DefaultCellStyle.BackColor = Color.Empty;
                m_ProgramEditor.InvalidateRow(m_MarkedRowIndex);
            }
            m_MarkedRowIndex = -1;
        }

        private void RefreshMachineViews()
        {
            RefreshProcessorView();
            m_InputTapeView.RefreshView();
            m_OutputTapeView.RefreshView();
            RefreshMemoryView();
            RefreshReportView();
            RefreshExecutionCounters();
            // Clears the marked row once the program stops or the machine is removed.
            if (m_Machine == null || !m_Machine.IsProgramRunning)
            {
                UnmarkProgramLine();
            }
        }

        private void RefreshProcessorView()
        {
            bool isShown = m_Machine != null && m_Machine.IsProgramRunning;
            m_ProcessorInstruction.Text = isShown ? m_Machine.CurrentInstructionName + " " + m_Machine.CurrentInstructionArgumentAsString : string.Empty;
            // The accumulator is shown from memory cell 0, and as "?" while that cell has no
            // value. The memory view likewise colours address 0 as the accumulator.
            m_ProcessorAccumulator.Text = "Accumulator: " + (m_Machine != null && m_Machine.Memory.IsMemoryValueDefined(0) ? m_Machine.Accumulator.ToString() : "?");
        }

        /// <summary>
        /// A cell never written shows "?", as the memory export writes it.
        /// </summary>
        private void RefreshMemoryView()
        {
            for (int i = 0; i < MemoryRows; i++)
            {
                int address = m_MemoryOffset + i;
                DataGridViewRow row = m_MemoryView.Rows[i];
                row.Cells[0].Value = address;
                // The rows show the addresses from m_MemoryOffset to m_MemoryOffset + 9; an offset
                // of 20 shows addresses 20 to 29.
                row.Cells[1].Value = m_Machine != null && m_Machine.Memory.IsMemoryValueDefined(address) ? m_Machine.Memory[address].ToString() : "?";
                row.DefaultCellStyle.BackColor = address == 0 ? m_Options.AppearanceSettings.MemoryViewAccumulatorBackColour : Color.Empty;
            }
        }

        private void RefreshReportView()
        {
            if (m_Machine == null)
            {
                m_ReportText.Text = string.Empty;
                return;
            }
            m_ReportText.Text = string.Format(
                "Time, logarithmic cost: {0}\nTime, uniform cost: {1}\nSpace, logarithmic cost: {2}\nSpace, uniform cost: {3}\n" +
                "Executed instructions: {4}\nHighest line counter: {5}",
                m_Machine.TimeComplexityReport.LogarithmicCost, m_Machine.TimeComplexityReport.TotalUniformCost,
                m_Machine.SpaceComplexityReport.LogarithmicCost, m_Machine.SpaceComplexityReport.UniformCost,
                m_Machine.NumberOfExecutedInstructions, m_Machine.MaxExecutionCounterInstruction);
        }

        private void RefreshExecutionCounters()
        {
            // Without a machine the array is empty, so every counter cell is cleared.
            int[] counters = m_Machine == null ? new int[0] : m_Machine.ExecutionCounters;
            foreach (DataGridViewRow row in m_ProgramEditor.Rows)
            {
                if (!row.IsNewRow)
                {
                    // Rows beyond the machine's counters, such as lines added since the last
                    // compile, show an empty counter.
                    row.Cells[CounterColumn].Value = row.Index < counters.Length ? counters[row.Index].ToString() : string.Empty;
                }
            }
        }

        #endregion
    }
}
