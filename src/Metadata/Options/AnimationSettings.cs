/*
 * Holds three animation preferences and saves them to XML and restores them through the
 * ItemReference content hooks. A new instance starts with both display flags on and a speed of 50.
 * XMLDumpContent writes the three values as named elements, and XMLLoadContent reads them back in
 * that same order. The reader constructor hands the reader to the base class.
 */
using RamMachine.Utils.Xml;

namespace RamMachine.Metadata.Options
{
    public class AnimationSettings : ItemReference
    {
        #region Members

        private bool m_ShowCopyingInstructionToProcessor = true;
        private bool m_ShowInstructionExecution = true;
        /// <summary>
        /// Defaults to 50. The setter stores any int unchanged, so no range is enforced here.
        /// </summary>
        private int m_AnimationSpeed = 50;

        #endregion

        #region Public Members

        public bool ShowCopyingInstructionToProcessor
        {
            get { return m_ShowCopyingInstructionToProcessor; }
            set { m_ShowCopyingInstructionToProcessor = value; }
        }

        public bool ShowInstructionExecution
        {
            get { return m_ShowInstructionExecution; }
            set { m_ShowInstructionExecution = value; }
        }

        public int AnimationSpeed
        {
            get { return m_AnimationSpeed; }
            set { m_AnimationSpeed = value; }
        }

        #endregion

        #region Constructors

        public AnimationSettings()
        {
        }

        public AnimationSettings(MyXmlReader reader)
            : base(reader)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Reports content version 1. XMLLoadContent does not branch on the version it receives, so
        /// every saved file is read with the current three-element layout.
        /// </summary>
        protected override int ContentVersion
        {
            get { return 1; }
        }

        protected override void XMLDumpContent(MyXmlWriter writer)
        {
            writer.WriteElementString(XML.ShowCopyingInstructionToProcessor, m_ShowCopyingInstructionToProcessor);
            writer.WriteElementString(XML.ShowInstructionExecution, m_ShowInstructionExecution);
            writer.WriteElementString(XML.AnimationSpeed, m_AnimationSpeed);

        }

        /// <summary>
        /// Reads the elements in the same sequence XMLDumpContent writes them: copy flag, execution
        /// flag, then speed.
        /// </summary>
        protected override void XMLLoadContent(MyXmlReader reader, int loadedContentVersion)
        {
            m_ShowCopyingInstructionToProcessor = reader.ReadElementBool(XML.ShowCopyingInstructionToProcessor);
            m_ShowInstructionExecution = reader.ReadElementBool(XML.ShowInstructionExecution);
            m_AnimationSpeed = reader.ReadElementInt(XML.AnimationSpeed);
        }

        #endregion
    }
}
