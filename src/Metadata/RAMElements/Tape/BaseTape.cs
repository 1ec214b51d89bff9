/*
 * Implements a tape as a sparse table of Integer cells plus a head index. The indexer reads and
 * writes cells, and MaxSetIndex scans the keys for the highest set cell. ClearTape empties the
 * cells and can also move the head back to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using RamMachine.Structures.Math;
using RamMachine.Utils.Xml;

namespace RamMachine.Metadata.RAMElements.Tape
{
    /// <summary>
    /// Sparse tape: m_Fields maps a cell index to an Integer, and only set cells have entries.
    /// </summary>
    public class BaseTape
    {
        #region Members

        protected Hashtable m_Fields = new Hashtable();
        /// <summary>
        /// The head position. In this class only ResetHead changes it, setting it to 0.
        /// </summary>
        protected int m_CurrentFieldIndex = 0;

        #endregion

        #region Public Properties

        /// <summary>
        /// Highest index holding an Integer, or -1 on an empty tape. With cells 0 and 4 set, it
        /// is 4.
        /// </summary>
        public int MaxSetIndex
        {
            get
            {
                int max = -1;
                foreach (int fieldIndex in m_Fields.Keys)
                {
                    Integer fieldValue = m_Fields[fieldIndex] as Integer;
                    if (fieldValue != null)
                    {
                        max = Math.Max(max, fieldIndex);
                    }
                }
                return max;
            }
        }


        /// <summary>
        /// Reading an unset index returns null. Writing null removes the entry, so "set to null"
        /// and "never set" cannot be told apart, and MaxSetIndex stays correct.
        /// </summary>
        public Integer this[int index]
        {
            get
            {
                if (!m_Fields.ContainsKey(index))
                {
                    return null;
                }
                return m_Fields[index] as Integer;
            }
            set
            {
                if (value == null)
                {
                    m_Fields.Remove(index);
                    return;
                }

                m_Fields[index] = value;
            }
        }

        public int CurrentFieldIndex
        {
            get { return m_CurrentFieldIndex; }
        }
        #endregion

        #region Public Methods

        public void ResetHead()
        {
            m_CurrentFieldIndex = 0;
        }

        /// <summary>
        /// With resetHead false, the head keeps its index over an empty tape.
        /// </summary>
        public void ClearTape(bool resetHead)
        {
            m_Fields.Clear();
            if (resetHead)
            {
                ResetHead();
            }
        }

        #endregion
    }
}
