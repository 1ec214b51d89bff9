/*
 * Holds user-adjustable application settings with their defaults and saves them to XML in a fixed
 * element order. Loading reads the same elements back in exactly that order. Any element that is
 * added, removed or moved must therefore be changed in XMLDumpContent and XMLLoadContent together,
 * or ReadElementString will meet the wrong tag.
 */
using RamMachine.Utils.Xml;
using System.Drawing;

namespace RamMachine.Metadata.Options
{
	/// <summary>
	/// Miscellaneous application settings.
	/// </summary>
	public class MiscellaneousSettings : ItemReference
	{
        #region Properties

        /// <summary>
        /// Browsable(false) keeps this property out of a PropertyGrid while leaving it readable and
        /// writable in code.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string UILanguageID
        {
            get { return m_UILanguageID; }
            set { m_UILanguageID = value; }
        }

        public bool MarkProgramLinesDuringExecution
        {
            get { return m_MarkProgramLinesDuringExecution; }
            set { m_MarkProgramLinesDuringExecution = value; }
        }

        public Color MarkedProgramLinesGradientColour
        {
            get { return m_MarkedProgramLinesGradientColour; }
            set { m_MarkedProgramLinesGradientColour = value; }
        }

        public bool PlaySoundAfterProgramVerification
        {
            get { return m_PlaySoundAfterProgramVerification; }
            set { m_PlaySoundAfterProgramVerification = value; }
        }

        public bool AskBeforeRunningProgramAtFullSpeed
        {
            get { return m_AskBeforeRunningProgramAtFullSpeed; }
            set { m_AskBeforeRunningProgramAtFullSpeed = value; }
        }

        public int NumberOfVisibleInputTapeFields
        {
            get { return m_NumberOfVisibleInputTapeFields; }
            set { m_NumberOfVisibleInputTapeFields = value; }
        }

        public int NumberOfVisibleOutputTapeFields
        {
            get { return m_NumberOfVisibleOutputTapeFields; }
            set { m_NumberOfVisibleOutputTapeFields = value; }
        }


        #endregion

        #region Private Data Members

        /// <summary>
        /// C# runs these initializers before the base constructor, so the defaults are in place
        /// before base(reader) runs, and anything it stores afterwards replaces them.
        /// </summary>
        private string m_UILanguageID = "en-GB";
        private bool   m_MarkProgramLinesDuringExecution = true;
        private Color  m_MarkedProgramLinesGradientColour = Color.Tomato;
        private bool   m_PlaySoundAfterProgramVerification = true;
        private bool   m_AskBeforeRunningProgramAtFullSpeed = true;
        private int    m_NumberOfVisibleInputTapeFields = 5;
        private int    m_NumberOfVisibleOutputTapeFields = 5;

        #endregion

        #region ctor

        /// <summary>
        /// Leaves every setting at its field default, for example five visible fields on each tape.
        /// </summary>
        public MiscellaneousSettings():
            base()
		{
		}

		public MiscellaneousSettings(MyXmlReader reader):
            base(reader)
		{
		}

        #endregion

        #region Overrides
        
        protected override int ContentVersion
        {
            get { return 1; }
        }

        /// <summary>
        /// Bools and ints are written as their ToString text, such as True or 5, which the Parse
        /// calls in MyXmlReader read back.
        /// </summary>
        protected override void XMLDumpContent(MyXmlWriter writer)
        {
            writer.WriteElementString(XML.UILanguageID, m_UILanguageID);
            writer.WriteElementString(XML.MarkProgramLinesDuringExecution, m_MarkProgramLinesDuringExecution);
            // The colour goes into a Colour element with this label as an attribute. The default
            // Tomato is a known colour, so its name is stored and it is reloaded by name.
            XMLHelper.XMLDump(m_MarkedProgramLinesGradientColour, "MarkedProgramLinesGradientColour", writer);
            writer.WriteElementString(XML.NumberOfVisibleInputTapeFields, m_NumberOfVisibleInputTapeFields);
            writer.WriteElementString(XML.NumberOfVisibleOutputTapeFields, m_NumberOfVisibleOutputTapeFields);
            writer.WriteElementString(XML.AskBeforeRunningProgramAtFullSpeed, m_AskBeforeRunningProgramAtFullSpeed);
            writer.WriteElementString(XML.PlaySoundAfterProgramVerification, m_PlaySoundAfterProgramVerification);
        }

        protected override void XMLLoadContent(MyXmlReader reader, int loadedContentVersion)
        {
            // Same order as XMLDumpContent: language, line marking, colour, input and output field
            // counts, full-speed prompt, verification sound.
            m_UILanguageID = reader.ReadElementString(XML.UILanguageID);
            m_MarkProgramLinesDuringExecution = reader.ReadElementBool(XML.MarkProgramLinesDuringExecution);
            // Reads the Colour element written by XMLHelper.XMLDump and moves past it to the next
            // setting.
            m_MarkedProgramLinesGradientColour = XMLHelper.XMLLoadColour(reader);
            m_NumberOfVisibleInputTapeFields = reader.ReadElementInt(XML.NumberOfVisibleInputTapeFields);
            m_NumberOfVisibleOutputTapeFields = reader.ReadElementInt(XML.NumberOfVisibleOutputTapeFields);
            m_AskBeforeRunningProgramAtFullSpeed = reader.ReadElementBool(XML.AskBeforeRunningProgramAtFullSpeed);
            m_PlaySoundAfterProgramVerification = reader.ReadElementBool(XML.PlaySoundAfterProgramVerification);
        }

        #endregion
    }
}
