/*
 * Input tape read in order: Read returns the value at the current position and then advances.
 */
using RamMachine.Resources;
using RamMachine.Structures.Math;

namespace RamMachine.Metadata.RAMElements.Tape {
    public class InputTape : BaseTape {
        public Integer Read() {
            // GetCurrent throws on an empty field before the index is incremented, so a failed
            // read leaves the position unchanged.
            var cell = GetCurrent();
            m_CurrentFieldIndex++;
            return cell;
        }

        public Integer GetCurrent() {
            if (!m_Fields.ContainsKey(m_CurrentFieldIndex)) {
                throw new EmptyTapeFieldException(StringManager.Instance[StringName.CannotReadFromInputTape]);
            }
            return m_Fields[m_CurrentFieldIndex] as Integer;
        }
        
        /// <summary>
        /// Stores at any index without moving the read position, replacing any value already there.
        /// </summary>
        public void PutValue(Integer integer, int index) {
            m_Fields[index] = integer;
        }

    }
}
