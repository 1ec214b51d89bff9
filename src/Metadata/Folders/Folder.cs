/*
 * Models a folder tree that mirrors the disk and is saved to and loaded from XML. Each folder
 * holds its parent and two child collections. Its full path is built by walking up through its
 * parents, so renaming an ancestor changes every descendant's path. FindFoldersAndFiles rebuilds
 * the collections from the directory at that path and recurses into subfolders. Deletion goes
 * through the parent, which removes the child from its folder collection.
 */
using System.IO;
using RamMachine.Metadata.Workspace;
using RamMachine.Utils.Xml;

namespace RamMachine.Metadata.Folders
{
	/// <summary>
	/// Summary description for Folder.
	/// </summary>
	public class Folder: ItemReference
	{
        #region Private Data Members

        private Folder          m_Parent;
		private FoldersCollection m_Folders;
		private FilesCollection m_Files;

        #endregion

        #region Public properties

        /// <summary>
        /// The folder name is the ID kept by the base item, so Rename changes it.
        /// </summary>
        public string Name
        {
            get { return this.ID; }
        }

        public virtual string  FullPathName
        {
            get
            {
                // This is recursive: a top folder W with child a and grandchild b gives W\a\b on
                // Windows. A RootFolder at the top supplies the workspace path instead.
                return Parent == null 
                    ? Name
                    : Parent.FullPathName + Path.DirectorySeparatorChar + Name;
            }
        }

        public Folder Parent
        {
            get { return m_Parent; }
        }

        public FoldersCollection Folders
        {
            get { return m_Folders; }    
        }

        public FilesCollection Files
        {
            get { return m_Files; }    
        }

        #endregion

        #region Constructors

        public Folder(Folder parent, string name):
            base(name)
		{
            m_Parent = parent;
            m_Folders = new FoldersCollection(this);
            m_Files = new FilesCollection(this);
		}

        public Folder(Folder parent, MyXmlReader reader)
        {
            // The child collections are not created here but in XMLLoadContent, from the reader.
            // The parent is set before loading begins.
            m_Parent = parent;
            XMLLoad(reader);
        }

		#endregion

        #region Overriden methods

        protected override int ContentVersion
        {
            get { return 1; }
        }

        protected override void XMLDumpContent (MyXmlWriter writer)
		{
			m_Folders.XMLDump(writer);
			m_Files  .XMLDump(writer);
		}

        protected override void XMLLoadContent(MyXmlReader reader, int loadedContentVersion)
        {
            // Folders are read before files, matching the order in which XMLDumpContent writes
            // them.
            m_Folders = new FoldersCollection(this, reader);
            m_Files   = new FilesCollection(this, reader);
        }

        #endregion

        #region Public methods

        public void Modified()
        {
        }

        public virtual void Delete()
        {
            // The parent's private Delete(Folder) does the removal, so this requires a parent.
            Parent.Delete(this);
        }

        private void Delete(Folder subFolder)
        {
            m_Folders.Delete(subFolder);
        }

        public void Delete(File file)
        {
            m_Files.Delete(file);
        }

        public virtual void Rename(string newName)
        {
            m_Header.ID = newName;
        }

        public void FindFoldersAndFiles()
        {
	        // Both collections are emptied first so that a rescan does not duplicate entries. If
	        // the directory is missing, Directory.GetDirectories throws.
	        this.Folders.Clear();
	        Files  .Clear();
        	
	        string[] foldersNames = Directory.GetDirectories(FullPathName);
	        foreach (string folderName in foldersNames)
		        this.Folders.AddFolder(new DirectoryInfo(folderName).Name).FindFoldersAndFiles();

	        string[] filesNames = Directory.GetFiles(FullPathName);
	        foreach (string fileName in filesNames)
				Files.AddFile(new FileInfo(fileName).Name);
        }


        #endregion
    }
}
