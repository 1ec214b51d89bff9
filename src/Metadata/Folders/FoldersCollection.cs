/*
 * Holds the direct subfolders of one folder, keyed by name so that each name appears at most once.
 * Folders enter through AddFolder, either built from a name under the owning parent or passed in
 * ready-made. The XML load path also goes through AddFolder for each child element. Dumping writes
 * every stored folder inside one collection element, and loading reads that same shape back.
 */
using System;
using System.Collections;

using RamMachine.Utils.Xml;

namespace RamMachine.Metadata.Folders {
    public class FoldersCollection : ItemReference, ICollection {
        private Folder m_Parent;
        public Folder Parent {
            get { return m_Parent; }
        }

        /// <summary>
        /// Keyed by Folder.Name. Hashtable enumeration order is not insertion order, so enumeration
        /// and the XML dump may list folders in any order.
        /// </summary>
        private Hashtable m_Folders = new Hashtable();

        public FoldersCollection(Folder parent) {
            m_Parent = parent;
        }

        /// <summary>
        /// Chains to the parent-only constructor first, so m_Parent is set before loading builds
        /// child folders with it.
        /// </summary>
        public FoldersCollection(Folder parent, MyXmlReader reader) : this(parent) {
            this.XMLLoad(reader);
        }

        public Folder AddFolder(string folderName) {
            Folder newFolder = new Folder(Parent, folderName);
            return AddFolder(newFolder);
        }

        public Folder AddFolder(Folder folder) {
            // A duplicate name throws before anything is stored, leaving the table unchanged;
            // during loading a repeated folder name aborts the load.
            if (m_Folders.ContainsKey(folder.Name)) {
                throw new Exception("Folder '" + folder.Name + "' already exists!");
            }
            m_Folders.Add(folder.Name, folder);
            return folder;
        }

        public void Delete(Folder subFolder) {
            // Removes by name only: whichever folder holds that name is removed, and an absent
            // name changes nothing.
            m_Folders.Remove(subFolder.Name);
        }

        public void Clear() {
            m_Folders.Clear();
        }

        #region Access
        public IEnumerator GetEnumerator() {
            return m_Folders.Values.GetEnumerator();
        }
        #endregion

        #region Xml Serialization
        protected override int ContentVersion {
            get {
                return 1;
            }
        }

        protected override void XMLDumpContent(MyXmlWriter writer) {
            writer.WriteStartElement(XML.Collection);
            foreach (object folder in m_Folders.Values) {
                (folder as Folder).XMLDump(writer);
            }
            writer.WriteFullEndElement();
        }

        protected override void XMLLoadContent(MyXmlReader reader, int loadedContentVersion) {
            reader.ReadStartElement(XML.Collection);
            while (reader.IsNewElement) {
                this.AddFolder(new Folder(m_Parent, reader));
            }
            reader.ReadEndElement();
        }
        #endregion

        #region ICollection implementation
        public bool IsSynchronized {
            get { return false; }
        }

        public int Count {
            get { return 0; }
        }

        public void CopyTo(Array array, int index) {
        }

        public object SyncRoot {
            get { return null; }
        }
        #endregion
    }
}
