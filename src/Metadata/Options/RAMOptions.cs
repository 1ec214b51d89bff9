/*
 * Groups animation, appearance and miscellaneous settings and saves or restores them as one XML
 * file. LoadFromFile opens the file and passes a reader to the base-class constructor, while
 * SaveToFile wraps XMLDump in a complete XML document. XMLDumpContent and XMLLoadContent handle
 * the three groups in the same fixed order.
 */
using System.IO;
using System.Xml;

using RamMachine.Utils.Xml;

namespace RamMachine.Metadata.Options {
    public class RAMOptions : ItemReference {
        private AnimationSettings m_AnimationSettings = new AnimationSettings();
        private AppearanceSettings m_AppearanceSettings = new AppearanceSettings();
        private MiscellaneousSettings m_MiscellaneousSettings = new MiscellaneousSettings();

        public AnimationSettings AnimationSettings { get { return m_AnimationSettings; } }
        public AppearanceSettings AppearanceSettings { get { return m_AppearanceSettings; } }
        public MiscellaneousSettings MiscellaneousSettings { get { return m_MiscellaneousSettings; } }

        public RAMOptions() { }

        public RAMOptions(MyXmlReader reader) : base(reader) { }

        public static RAMOptions LoadFromFile(string fileName) {
            RAMOptions options = null;
            // A missing file yields null rather than an exception, so callers must check the
            // result for null.
            if (File.Exists(fileName)) {
                // The streams are closed in finally, so a parse error raised in the constructor
                // leaves the file free.
                FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                MyXmlReader xmlReader = new MyXmlReader(fileStream);
                try {
                    // SaveToFile writes indented XML; ignoring whitespace keeps the indentation
                    // text out of the nodes the settings read.
                    xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                    options = new RAMOptions(xmlReader);
                }
                finally {
                    xmlReader.Close();
                    fileStream.Close();
                }
            }
            return options;
        }

        public void SaveToFile(string fileName) {
            MyXmlWriter xmlWriter = new MyXmlWriter(fileName);
            xmlWriter.Formatting = Formatting.Indented;
            // Passing true writes standalone="yes" in the XML declaration.
            xmlWriter.WriteStartDocument(true);
            this.XMLDump(xmlWriter);
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();
        }

        protected override int ContentVersion {
            get {
                return 1;
            }
        }

        protected override void XMLDumpContent(MyXmlWriter writer) {
            m_AnimationSettings.XMLDump(writer);
            m_AppearanceSettings.XMLDump(writer);
            m_MiscellaneousSettings.XMLDump(writer);
        }

        /// <summary>
        /// Must read in the order XMLDumpContent writes: animation, then appearance, then
        /// miscellaneous. Each constructor reads from the same sequential reader, so reordering
        /// either side breaks loading.
        /// </summary>
        protected override void XMLLoadContent(MyXmlReader reader, int loadedContentVersion) {
            m_AnimationSettings = new AnimationSettings(reader);
            m_AppearanceSettings = new AppearanceSettings(reader);
            m_MiscellaneousSettings = new MiscellaneousSettings(reader);
        }
    }
}
