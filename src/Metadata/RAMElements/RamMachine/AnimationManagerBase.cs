/*
 * Base for animating a single instruction. Callers pass the instruction through the public Init,
 * which stores it before running the subclass's own setup, and then drive drawing with Animate and
 * GoToNextFrame.
 */
using System.Drawing;
using RamMachine.Metadata.RAMElements.Instruction;

namespace RamMachine.Metadata.RAMElements.RamMachine
{
    public abstract class AnimationManagerBase
    {
        protected RAMInstructionBase m_Instruction;
        protected bool m_DrawInputTapePoiner = true;
        /// <summary>
        /// Unlike the input flag, this flag and the next are private and have no setter, so they
        /// stay true.
        /// </summary>
        bool m_DrawOutputTapePoiner = true;
        bool m_DrawProgramLinePointer = true;

        public bool DrawInputTapePoiner { get { return m_DrawInputTapePoiner; } }
        public bool DrawOutputTapePoiner { get { return m_DrawOutputTapePoiner; } }
        public bool DrawProgramLinePointer { get { return m_DrawProgramLinePointer; } }
        
        
        public void Init(RAMInstructionBase instruction)
        {
            m_Instruction = instruction;
            Init();
        }

        protected abstract void Init();
        public abstract bool Animate(Graphics g, int width, int height);
        public abstract void GoToNextFrame();
    }
}
