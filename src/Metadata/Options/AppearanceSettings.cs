/*
 * Holds the twenty colours used by the editor, processor, memory view, input and output tapes,
 * program editor header and complexity report. It saves and restores them through the
 * ItemReference XML hooks. Each field starts with a fixed default that stays until a load replaces
 * it. XMLDumpContent writes each colour with a name. XMLLoadContent reads them back one after
 * another without looking at any name, so the two methods must list the colours in exactly the
 * same order. The properties are plain get/set wrappers with no checks or change notification.
 */
using RamMachine.Utils.Xml;
using System.Drawing;

namespace RamMachine.Metadata.Options
{
    public class AppearanceSettings : ItemReference
    {
        #region Members

        /// <summary>
        /// These initialisers are the only defaults. The parameterless constructor does nothing
        /// else, and a load overwrites every field.
        /// </summary>
        private Color m_EditorBackColour = Color.Lavender;

        /// <summary>
        /// The processor colours come second and third in the serialized order, after the editor
        /// background.
        /// </summary>
        private Color m_ProcessorTextColour = Color.Black;
        private Color m_ProcessorBackColour = Color.LightYellow;

        /// <summary>
        /// The seven memory-view colours are written and read as one consecutive block, from header
        /// text through gradient.
        /// </summary>
        private Color m_MemoryViewHeaderTextColour = Color.Black;
        private Color m_MemoryViewHeaderBackColour = Color.LightBlue;
        private Color m_MemoryViewButtonTextColour = Color.Black;
        private Color m_MemoryViewButtonBackColour = Color.LightBlue;
        private Color m_MemoryViewAccumulatorBackColour= Color.LightYellow;
        private Color m_MemoryViewAddressTextColour = Color.Gray;
        private Color m_MemoryViewGradientColour = Color.LightSkyBlue;

        /// <summary>
        /// The input tape's three colours come before the output tape's three in both dump and
        /// load.
        /// </summary>
        private Color m_InputTapeViewTextColour = Color.Black;
        private Color m_InputTapeViewBackColour = Color.LightSkyBlue;
        private Color m_InputTapeViewButtonBackColour = Color.LightBlue;

        /// <summary>
        /// The output tape has no button text colour, only button background, just like the input
        /// tape.
        /// </summary>
        private Color m_OutputTapeViewTextColour = Color.Black;
        private Color m_OutputTapeViewBackColour = Color.LightSkyBlue;
        private Color m_OutputTapeViewButtonBackColour = Color.LightBlue;


        /// <summary>
        /// These fields are declared background before text. Both dump and load handle text before
        /// background, and put them after the program editor header colours. Changing either
        /// method's order without the other would swap the colours on load.
        /// </summary>
        private Color m_ComplexityReportBackColour = Color.AliceBlue;
        private Color m_ComplexityReportTextColour = Color.MidnightBlue;

        /// <summary>
        /// These are serialized before the complexity report pair, even though they are declared
        /// after it.
        /// </summary>
        private Color m_ProgramEditorHeaderTextColour = Color.Black;
        private Color m_ProgramEditorHeaderBackColour = Color.LightBlue;



        #endregion

        #region Public Properties

        /// <summary>
        /// Any Color is accepted, including Color.Empty. Nothing here compares or validates it.
        /// </summary>
        public Color EditorBackColour
        {
            get { return m_EditorBackColour; }
            set { m_EditorBackColour = value; }
        }

        public Color ProcessorTextColour
        {
            get { return m_ProcessorTextColour; }
            set { m_ProcessorTextColour = value; }
        }

        public Color ProcessorBackColour
        {
            get { return m_ProcessorBackColour; }
            set { m_ProcessorBackColour = value; }
        }

        public Color MemoryViewHeaderTextColour
        {
            get { return m_MemoryViewHeaderTextColour; }
            set { m_MemoryViewHeaderTextColour = value; }
        }

        public Color MemoryViewHeaderBackColour
        {
            get { return m_MemoryViewHeaderBackColour; }
            set { m_MemoryViewHeaderBackColour = value; }
        }

        public Color MemoryViewButtonTextColour
        {
            get { return m_MemoryViewButtonTextColour; }
            set { m_MemoryViewButtonTextColour = value; }
        }

        public Color MemoryViewButtonBackColour
        {
            get { return m_MemoryViewButtonBackColour; }
            set { m_MemoryViewButtonBackColour = value; }
        }

        public Color MemoryViewAccumulatorBackColour
        {
            get { return m_MemoryViewAccumulatorBackColour; }
            set { m_MemoryViewAccumulatorBackColour = value; }
        }

        public Color MemoryViewAddressTextColour
        {
            get { return m_MemoryViewAddressTextColour; }
            set { m_MemoryViewAddressTextColour = value; }
        }

        public Color MemoryViewGradientColour
        {
            get { return m_MemoryViewGradientColour; }
            set { m_MemoryViewGradientColour = value; }
        }

        public Color InputTapeViewTextColour
        {
            get { return m_InputTapeViewTextColour; }
            set { m_InputTapeViewTextColour = value; }
        }

        public Color InputTapeViewBackColour
        {
            get { return m_InputTapeViewBackColour; }
            set { m_InputTapeViewBackColour = value; }
        }

        public Color InputTapeViewButtonBackColour
        {
            get { return m_InputTapeViewButtonBackColour; }
            set { m_InputTapeViewButtonBackColour = value; }
        }

        public Color OutputTapeViewTextColour
        {
            get { return m_OutputTapeViewTextColour; }
            set { m_OutputTapeViewTextColour = value; }
        }

        public Color OutputTapeViewBackColour
        {
            get { return m_OutputTapeViewBackColour; }
            set { m_OutputTapeViewBackColour = value; }
        }

        public Color OutputTapeViewButtonBackColour
        {
            get { return m_OutputTapeViewButtonBackColour; }
            set { m_OutputTapeViewButtonBackColour = value; }
        }

        public Color ComplexityReportBackColour
        {
            get { return m_ComplexityReportBackColour; }
            set { m_ComplexityReportBackColour = value; }
        }
        
        public Color ComplexityReportTextColour
        {
            get { return m_ComplexityReportTextColour; }
            set { m_ComplexityReportTextColour = value; }
        }

        public Color ProgramEditorHeaderTextColour
        {
            get { return m_ProgramEditorHeaderTextColour; }
            set { m_ProgramEditorHeaderTextColour = value; }
        }

        public Color ProgramEditorHeaderBackColour
        {
            get { return m_ProgramEditorHeaderBackColour; }
            set { m_ProgramEditorHeaderBackColour = value; }
        }



        #endregion

        #region Public Methods

        /// <summary>
        /// Leaves every colour at its field default.
        /// </summary>
        public AppearanceSettings()
        {
        }

        /// <summary>
        /// Passes the reader to the base class. That base class is where the content version comes
        /// from, and that version is what XMLLoadContent receives.
        /// </summary>
        public AppearanceSettings(MyXmlReader reader) : base(reader)
        {}
        #endregion

        #region Overrides

        /// <summary>
        /// Version 1. XMLLoadContent ignores the loaded version, so a file with a different colour
        /// count or order would be read positionally into the wrong fields.
        /// </summary>
        protected override int ContentVersion
        {
            get { return 1; }
        }

        /// <summary>
        /// The name strings passed here label the elements in the output. They play no part in
        /// loading, which matches colours by position.
        /// </summary>
        protected override void XMLDumpContent(MyXmlWriter writer)
        {
            // First colour in the stream. XMLLoadContent's first XMLLoadColour call assigns the
            // editor background.
            XMLHelper.XMLDump(m_EditorBackColour, "EditorBackColour", writer);

            XMLHelper.XMLDump(m_ProcessorTextColour, "ProcessorTextColour", writer);
            XMLHelper.XMLDump(m_ProcessorBackColour, "ProcessorBackColour", writer);

            XMLHelper.XMLDump(m_MemoryViewHeaderTextColour, "MemoryViewHeaderTextColour", writer);
            XMLHelper.XMLDump(m_MemoryViewHeaderBackColour, "MemoryViewHeaderBackColour", writer);
            XMLHelper.XMLDump(m_MemoryViewButtonTextColour, "MemoryViewButtonTextColour", writer);
            XMLHelper.XMLDump(m_MemoryViewButtonBackColour, "MemoryViewButtonBackColour", writer);
            XMLHelper.XMLDump(m_MemoryViewAccumulatorBackColour, "MemoryViewAccumulatorBackColour", writer);
            XMLHelper.XMLDump(m_MemoryViewAddressTextColour, "MemoryViewAddressTextColour", writer);
            XMLHelper.XMLDump(m_MemoryViewGradientColour, "MemoryViewGradientColour", writer);

            XMLHelper.XMLDump(m_InputTapeViewTextColour, "InputTapeViewTextColour", writer);
            XMLHelper.XMLDump(m_InputTapeViewBackColour, "InputTapeViewBackColour", writer);
            XMLHelper.XMLDump(m_InputTapeViewButtonBackColour, "InputTapeViewButtonBackColour", writer);
            XMLHelper.XMLDump(m_OutputTapeViewTextColour, "OutputTapeViewTextColour", writer);
            XMLHelper.XMLDump(m_OutputTapeViewBackColour, "OutputTapeViewBackColour", writer);
            XMLHelper.XMLDump(m_OutputTapeViewButtonBackColour, "OutputTapeViewButtonBackColour", writer);

            // Program editor header text and background come 17th and 18th.
            XMLHelper.XMLDump(m_ProgramEditorHeaderTextColour, "ProgramEditorHeaderTextColour", writer);
            XMLHelper.XMLDump(m_ProgramEditorHeaderBackColour, "ProgramEditorHeaderBackColour", writer);

            // The complexity report colours come last, text and then background. They correspond
            // to the final two assignments in XMLLoadContent.
            XMLHelper.XMLDump(m_ComplexityReportTextColour, "ComplexityReportTextColour", writer);
            XMLHelper.XMLDump(m_ComplexityReportBackColour, "ComplexityReportBackColour", writer);
        }

        /// <summary>
        /// Each XMLLoadColour call takes the next colour from the reader. The assignment order
        /// below is therefore the file format, and it must mirror XMLDumpContent one for one.
        /// </summary>
        protected override void  XMLLoadContent(MyXmlReader reader, int loadedContentVersion)
        {
 	        // Position 1 corresponds to EditorBackColour in XMLDumpContent.
 	        m_EditorBackColour = XMLHelper.XMLLoadColour(reader);
            
            m_ProcessorTextColour = XMLHelper.XMLLoadColour(reader);
            m_ProcessorBackColour = XMLHelper.XMLLoadColour(reader);

            m_MemoryViewHeaderTextColour = XMLHelper.XMLLoadColour(reader);
            m_MemoryViewHeaderBackColour = XMLHelper.XMLLoadColour(reader);
            m_MemoryViewButtonTextColour = XMLHelper.XMLLoadColour(reader);
            m_MemoryViewButtonBackColour = XMLHelper.XMLLoadColour(reader);
            m_MemoryViewAccumulatorBackColour = XMLHelper.XMLLoadColour(reader);
            m_MemoryViewAddressTextColour = XMLHelper.XMLLoadColour(reader);
            m_MemoryViewGradientColour = XMLHelper.XMLLoadColour(reader);

            m_InputTapeViewTextColour = XMLHelper.XMLLoadColour(reader);
            m_InputTapeViewBackColour = XMLHelper.XMLLoadColour(reader);
            m_InputTapeViewButtonBackColour = XMLHelper.XMLLoadColour(reader);
            m_OutputTapeViewTextColour = XMLHelper.XMLLoadColour(reader);
            m_OutputTapeViewBackColour = XMLHelper.XMLLoadColour(reader);
            m_OutputTapeViewButtonBackColour = XMLHelper.XMLLoadColour(reader);

            m_ProgramEditorHeaderTextColour = XMLHelper.XMLLoadColour(reader);
            m_ProgramEditorHeaderBackColour = XMLHelper.XMLLoadColour(reader);

            // Positions 19 and 20, matching ComplexityReportTextColour then
            // ComplexityReportBackColour in the dump.
            m_ComplexityReportTextColour = XMLHelper.XMLLoadColour(reader);
            m_ComplexityReportBackColour = XMLHelper.XMLLoadColour(reader);
        }

        #endregion
    }
}
