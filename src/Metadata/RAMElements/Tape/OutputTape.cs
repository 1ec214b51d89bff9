/*
 * Output tape: each written value is stored at the current position, which then advances.
 */
using RamMachine.Structures.Math;

namespace RamMachine.Metadata.RAMElements.Tape {
    public class OutputTape : BaseTape {
        public void Write(Integer integer) {
            m_Fields[m_CurrentFieldIndex++] = integer;
        }
    }
}
