/*
 * Holds the files of one folder in a Hashtable keyed by file name, and saves and restores them as
 * a single XML collection element. Files added by name or read from XML all get the collection's
 * parent folder. Entries whose extension is not accepted are dropped without error, while a second
 * file with the same name throws.
 */
using System;
using System.Collections;
using RamMachine.Utils.Xml;

namespace RamMachine.Metadata.Folders
{
	/// <summary>
	/// Content-Version 1
	/// </summary>
    public class FilesCollection : ItemReference, ICollection
	{
		private Folder m_Parent; 
		/// <summary>
		/// Keys are compared as ordinary strings, so names that differ only in case are separate
		/// entries; enumeration and dump order follow the Hashtable, not the order of adding.
		/// </summary>
		private Hashtable m_Files = new Hashtable();

		public Folder Parent { get { return m_Parent; }}

		public FilesCollection(Folder parent)
		{
			m_Parent = parent;
		}


		public FilesCollection(Folder parent, MyXmlReader reader) : this(parent)
		{
			XMLLoad(reader);
		}

		public File AddFile(string fileName)
		{
			return AddFile(new File(Parent, fileName, false));
		}

		public File AddFile(File file)
		{
		    // A rejected extension returns null instead of throwing, which lets XMLLoadContent
		    // skip such entries silently.
		    if (!file.IsValidExtension)
		    {
		        return null;
		    }
		    if (m_Files.ContainsKey(file.Name))
		    {
		        throw new Exception(string.Format("File '{0}' already exists in this folder '{1}'", file.Name, m_Parent.FullPathName));
		    }
		    m_Files.Add(file.Name, file);

		    return file;
		}

		protected override int ContentVersion
		{
			get { return 1;	}
		}

		protected override void XMLDumpContent(MyXmlWriter writer)
		{
			writer.WriteStartElement(XML.Collection);
            foreach (File file in m_Files.Values)
            {
                file.XMLDump(writer);
            }
            writer.WriteFullEndElement();
		}

		protected override void XMLLoadContent(MyXmlReader reader, int loadedContentVersion)
		{
            // Clearing first makes a load replace the current contents; a duplicate name inside
            // the XML still throws from AddFile.
            m_Files.Clear();
            reader.ReadStartElement(XML.Collection);
            while (reader.IsNewElement)
			{
                AddFile(new File(m_Parent, reader));
			}
            reader.ReadEndElement();
		}
        
        #region ICollection Members

        public bool IsSynchronized
        {
            get { return false; }
        }

        public int Count
        {
            get { return m_Files.Count; }
        }

        public void CopyTo(Array array, int index)
        {
            m_Files.Values.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return null; }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_Files.Values.GetEnumerator();
        }

        #endregion

        public void Delete(File file)
        {
            // Removal uses the file's current Name, so it finds the entry only while that name
            // matches the key the file was added under.
            m_Files.Remove(file.Name);
        }

        public void Clear()
        {
            m_Files.Clear();
        }
    }
}
