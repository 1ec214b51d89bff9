/*
 * Time and space cost reports for a RAM machine run. The time report keeps a count for each
 * command type for uniform cost and a running sum for logarithmic cost, both fed by callers. The
 * space report stores nothing and reads its figures from the machine's memory. ClearReport resets
 * the time totals, or the memory's space cost, before a new run.
 */
using System.Collections;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Structures.Math;
using RamMachine.Metadata.RAMElements.Command;

namespace RamMachine.Metadata.RAMElements.Reports
{
    public abstract class ComplexityReportBase
    {
        protected RamMachine.Machine m_Machine;

        public ComplexityReportBase(RamMachine.Machine machine)
        {
            m_Machine = machine;
        }

        public abstract void ClearReport();
    }

    public class TimeComplexityReport : ComplexityReportBase
    {
        #region Private data members


        private Hashtable m_UniformCost = new Hashtable();
        private Integer m_LogarithmicCost = 0;

        #endregion

        #region ctor

        public TimeComplexityReport(RamMachine.Machine machine)
            : base(machine)
        {
        }

        #endregion

        #region Public methods

        public override void ClearReport()
        {
            m_LogarithmicCost = 0;
            m_UniformCost.Clear();
        }

        #region Uniform cost


        public void AddUniformCost(RAMCommands instructionType)
        {
            // The first call for a type reads 0 and stores 1; each later call adds one.
            m_UniformCost[instructionType] = GetUniformCost(instructionType) + 1;
        }

        public Integer GetUniformCost(RAMCommands instructionType)
        {
            if (m_UniformCost.ContainsKey(instructionType))
                return m_UniformCost[instructionType] as Integer;
            else
                return 0;
        }

        public Integer TotalUniformCost
        {
            get
            {
                // Sums the counts for each type, so counts of 2 and 1 give 3; an empty table gives
                // 0.
                Integer total = 0;

                foreach (Integer value in m_UniformCost.Values)
                    total += value;

                return total;
            }
        }


        #endregion


        #region Logarithmic cost

        public void AddLogarithmicCost(int logLength)
        {
            // Adds to the running total, so adding 3 then 2 to a cleared report gives 5.
            m_LogarithmicCost += logLength;
        }

        public Integer LogarithmicCost
        {
            get
            {
                return m_LogarithmicCost;
            }
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Space costs read from the machine's memory: the logarithmic cost sums the largest length
    /// each written cell has held, the uniform cost counts the written cells.
    /// </summary>
    public class SpaceComplexityReport : ComplexityReportBase
    {
        #region ctor

        public SpaceComplexityReport(RamMachine.Machine machine)
            : base(machine)
        {
        }

        #endregion

        #region Public methods

        public override void ClearReport()
        {
            // Resets the space cost kept in the machine's memory; this report holds no totals of
            // its own.
            m_Machine.Memory.ResetSpaceCost();
        }

        public Integer LogarithmicCost
        {
            get { return m_Machine.Memory.CurrentSpaceCost; }
        }

        public Integer UniformCost
        {
            get { return m_Machine.Memory.CurrentUniformSpaceCost; }
        }

        #endregion
    }
}
