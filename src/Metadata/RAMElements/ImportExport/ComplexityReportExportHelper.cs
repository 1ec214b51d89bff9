/*
 * Writes a plain-text complexity report for a run of the RAM machine: time and space costs under
 * both the logarithmic and the uniform measure, plus a figure for each of the eleven listed
 * commands. All values are turned into strings once, in the constructor, so an export shows the
 * reports as they stood then and not any later changes. Export without arguments asks for a target
 * path in a save dialog and does nothing when the dialog is cancelled; the other overloads take a
 * path or an already open writer.
 */
using System.IO;
using System.Windows.Forms;
using RamMachine.Metadata.RAMElements.Reports;
using RamMachine.Metadata.RAMElements.Command;

namespace RamMachine.Metadata.RAMElements.ImportExport
{
	public class ComplexityReportExportHelper
	{
		
		/// <summary>
		/// Owner window for the save dialog; the two-argument constructor leaves it null.
		/// </summary>
		private Form               m_ParentForm; 
		private TimeComplexityReport m_TimeComplexityReport;
		private SpaceComplexityReport m_SpaceComplexityReport;
		
		private string m_TCRLogarithmicCost;
		private string m_TCRUniformCost;
		private string m_SCRLogarithmicCost;
		private string m_SCRUniformCost;
		
		private string m_AddCount;
		private string m_SubCount;
		private string m_MultCount;
		private string m_DivCount;
		private string m_LoadCount;
		private string m_StoreCount;
		private string m_ReadCount;
		private string m_WriteCount;
		private string m_JumpCount;
		private string m_JgtzCount;
		private string m_JzeroCount;

		public ComplexityReportExportHelper(TimeComplexityReport timeComplexityReport, SpaceComplexityReport spaceComplexityReport) : this(timeComplexityReport, spaceComplexityReport, null)
		{
		}

	    public ComplexityReportExportHelper(TimeComplexityReport timeComplexityReport, SpaceComplexityReport spaceComplexityReport, Form parentForm)
		{
			m_TimeComplexityReport  = timeComplexityReport;
			m_SpaceComplexityReport = spaceComplexityReport;
			
			RetrieveStrings(timeComplexityReport, spaceComplexityReport);
			
            m_ParentForm = parentForm;
		}

		private void RetrieveStrings(TimeComplexityReport timeComplexityReport, SpaceComplexityReport spaceComplexityReport)
		{
		    // Time uses TotalUniformCost and space uses UniformCost; the per-command figures below
		    // come from the time report's uniform cost for each command and are printed as
		    // executed-instruction counts.
		    m_TCRLogarithmicCost = timeComplexityReport.LogarithmicCost.ToString();
		    m_TCRUniformCost     = timeComplexityReport.TotalUniformCost.ToString();
		    m_SCRLogarithmicCost = spaceComplexityReport.LogarithmicCost.ToString();
		    m_SCRUniformCost     = spaceComplexityReport.UniformCost.ToString();
		    
		    m_AddCount    = timeComplexityReport.GetUniformCost(RAMCommands.Add).ToString();
		    m_SubCount    = timeComplexityReport.GetUniformCost(RAMCommands.Sub).ToString();
		    m_MultCount   = timeComplexityReport.GetUniformCost(RAMCommands.Mult).ToString();
		    m_DivCount    = timeComplexityReport.GetUniformCost(RAMCommands.Div).ToString();
		    m_LoadCount   = timeComplexityReport.GetUniformCost(RAMCommands.Load).ToString();
		    m_StoreCount  = timeComplexityReport.GetUniformCost(RAMCommands.Store).ToString();
		    m_ReadCount   = timeComplexityReport.GetUniformCost(RAMCommands.Read).ToString();
		    m_WriteCount  = timeComplexityReport.GetUniformCost(RAMCommands.Write).ToString();
		    m_JumpCount   = timeComplexityReport.GetUniformCost(RAMCommands.Jump).ToString();
		    m_JgtzCount   = timeComplexityReport.GetUniformCost(RAMCommands.Jgtz).ToString();
		    m_JzeroCount  = timeComplexityReport.GetUniformCost(RAMCommands.Jzero).ToString();
		}
		
	    public void Export()
		{
			Export(GetFileName());
		}

		public void Export(string fileName)
		{
		    // Null comes from a cancelled dialog and means that no file is written.
		    if (fileName == null)
		    {
		        return;
		    }
			// The writer is created on the path, replacing any existing file, and disposed at the
			// end of the block, which flushes the text.
			using (StreamWriter sw = new StreamWriter(fileName))
			{
			    Export(sw);
			}
		}
		
        /// <summary>
        /// Writes to the given writer but neither flushes nor closes it, so the caller owns its
        /// lifetime. A fixed title block comes first, then the sections, each followed by a blank
        /// line; the labels are right-aligned by their leading spaces.
        /// </summary>
        public void Export(StreamWriter sw)
        {
            sw.WriteLine("Complexity Report - RAM Machine 2006");
            sw.WriteLine("Jordan Rivera, Department of Informatics, Northfield College");
            sw.WriteLine("-----------------------------------------------------------------------");
            sw.WriteLine("");
            sw.WriteLine("- Time Complexity Report");
			sw.WriteLine("      Logarithmic Cost: " + m_TCRLogarithmicCost);
			sw.WriteLine("          Uniform Cost: " + m_TCRUniformCost);
			sw.WriteLine("");
			sw.WriteLine("- Space Complexity Report");
			sw.WriteLine("      Logarithmic Cost: " + m_SCRLogarithmicCost);
			sw.WriteLine("          Uniform Cost: " + m_SCRUniformCost);
			sw.WriteLine("");
			sw.WriteLine("- Executed Instructions Count");
			sw.WriteLine("       ADD: " + m_AddCount);
			sw.WriteLine("       SUB: " + m_SubCount);
			sw.WriteLine("      MULT: " + m_MultCount);
			sw.WriteLine("       DIV: " + m_DivCount);
			sw.WriteLine("      LOAD: " + m_LoadCount);
			sw.WriteLine("     STORE: " + m_StoreCount);
			sw.WriteLine("      READ: " + m_ReadCount);
			sw.WriteLine("     WRITE: " + m_WriteCount);
			sw.WriteLine("      JUMP: " + m_JumpCount);
			sw.WriteLine("      JGTZ: " + m_JgtzCount);
			sw.WriteLine("     JZERO: " + m_JzeroCount);
        }

		private SaveFileDialog saveFileDialog1;
		
		private string GetFileName()
		{
		    // A new dialog is created on every call; DefaultExt appends .txt when the user types a
		    // name without an extension.
		    saveFileDialog1 = new SaveFileDialog();

		    saveFileDialog1.DefaultExt = "txt";
		    saveFileDialog1.Filter     = "Text files|*.txt|All files|*.*";
		    saveFileDialog1.Title      = "Select File Name...";

		    // The dialog is modal to m_ParentForm; any result other than OK returns null.
		    if (saveFileDialog1.ShowDialog(m_ParentForm) == DialogResult.OK)
		    {
		        return saveFileDialog1.FileName;
		    }
		    return null;
		}
		
		
    }
}
