/*
 * Models the machine's memory as a sparse map from Integer addresses to Integer values, with
 * address 0 serving as the accumulator. A read needs a non-negative address and a cell that has
 * already been written, otherwise a localized exception is thrown; a write needs only a
 * non-negative address. Every write also updates the space cost, which remembers the largest digit
 * length seen at each address.
 */
using System.Collections;
using RamMachine.Structures.Math;
using RamMachine.Metadata.RAMElements.RamMachine;

namespace RamMachine.Metadata.RAMElements.Memory
{
	/// <summary>
	/// This class represents a memory tape.
	/// </summary>
	public class RAMMemory
	{
		/// <summary>
		/// Maps each address ever written to the longest value length stored there. Its key count
		/// is the uniform space cost, and only Clear and ResetSpaceCost drop keys.
		/// </summary>
		private Hashtable m_SpaceCost = new Hashtable();
        /// <summary>
        /// Sum of the per-address maxima in m_SpaceCost, kept in step by UpdateSpaceCost.
        /// </summary>
        private Integer m_CurrentSpaceCost = new Integer();
        

		public Integer CurrentSpaceCost { get { return m_CurrentSpaceCost; } }

        public Integer CurrentUniformSpaceCost { get { return new Integer(m_SpaceCost.Keys.Count); } }
        
		public void ResetSpaceCost()
		{
			m_SpaceCost.Clear();
			m_CurrentSpaceCost = 0;
		}

		private void UpdateSpaceCost(Integer index, int newLength)
		{
            int currentLength = 0;
            if (m_SpaceCost.ContainsKey(index))
            {
                currentLength = (int)m_SpaceCost[index];
            }
            
            // update only if length has grown
            if (newLength > currentLength)
            {
                // Example: writing 12345 to cell 3 records 5. A later write of 7 keeps 5, while a
                // write of 123456 replaces it, so the total drops by 5 and rises by 6.
                m_SpaceCost[index] = newLength;
                
                // adjust the CurrentSpaceCost
                m_CurrentSpaceCost -= currentLength;
                m_CurrentSpaceCost += newLength;
            }
		}

        /// <summary>
        /// Keys are Integer objects, so lookups rely on Integer's Equals and GetHashCode; 5 and -5
        /// hash alike but are different keys.
        /// </summary>
        private Hashtable     m_Memory = new Hashtable();	// contains Integers

        public Integer this[Integer index]
		{
			get 
            {
                CheckMemoryAddress(index);
                CheckMemoryValue(index);
                return m_Memory[index] as Integer;
			}
			set 
            {
                CheckMemoryAddress(index);
                m_Memory[index] = value;
                // Space cost is updated after the store, using the stored value's digit count
                // without its sign.
                UpdateSpaceCost(index, value.Length10);
            }
        }

        public bool IsMemoryAddressValid(Integer memoryAddress)
        {
            if (memoryAddress == null)
            {
                return false;
            }
            
            return memoryAddress >= 0;
        }


        public bool IsMemoryValueDefined(Integer memoryAddress)
        {
            if (!IsMemoryAddressValid(memoryAddress))
            {
                return false;
            }

            return m_Memory.ContainsKey(memoryAddress);
        }

        void CheckMemoryAddress(Integer index) 
        {
            if (index < 0)
            {
                string message = Resources.StringManager.Instance[Resources.StringName.MemoryAddressCannotBeNegative];
                throw new InvalidMemoryAddressException(message);   
            }
        }

        void CheckMemoryValue(Integer index)
        {
            if (!m_Memory.ContainsKey(index))
            {
                string message = Resources.StringManager.Instance[Resources.StringName.MemoryCellIsEmpty];
                throw new EmptyMemoryCellException(message);    
            }
        }

        public void CheckAccumulatorForArithmeticalOperation()
        {
			// Address 0 is the accumulator; it must hold a value before arithmetic uses it.
			if (!IsMemoryValueDefined(0))
			{
                string message = Resources.StringManager.Instance[Resources.StringName.AccumulatorIsEmpty];
                throw new EmptyMemoryCellException(message);
			}
        }

		public void CheckAccumulatorForDivideOperation()
		{
			CheckAccumulatorForArithmeticalOperation();
			
			// Equals(0) picks the Integer overload through the implicit int conversion, so this is
			// a numeric zero test.
			if (Accumulator.Equals(0))
			{
				Integer.ThrowDivideByZeroException();
			}
		}

        public Integer Accumulator
        {
			get { return this[0]; }
            set { this[0] = value;        }
        }
		
		public void Clear()
		{
		    m_Memory.Clear();
		    ResetSpaceCost();
		}
	}
}
