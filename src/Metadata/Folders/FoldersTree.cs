/*
 * Wraps a single root folder, hands XML dump and load to it, and keeps the root's name across a
 * load.
 */
using RamMachine.Utils.Xml;

namespace RamMachine.Metadata.Folders {
    public class FoldersTree : ItemReference {
        private RootFolder m_Root;
        public RootFolder Root {
            get { return m_Root; }
        }

        public FoldersTree(string rootFolderPath) {
            m_Root = new RootFolder(this, rootFolderPath);
        }
     
        protected override int ContentVersion {
            get {
                return 1;
            }
        }

        protected override void XMLDumpContent(MyXmlWriter writer) {
            m_Root.XMLDump(writer);
        }

        protected override void XMLLoadContent(MyXmlReader reader, int loadedContentVersion) {
            // Read before XMLLoad, so SetCurrentRootFolder receives the name the root had before
            // loading, whatever loading does to Name.
            string rootFolderName = m_Root.Name;
            m_Root.XMLLoad(reader);
            m_Root.SetCurrentRootFolder(rootFolderName);
        }
    }
}
