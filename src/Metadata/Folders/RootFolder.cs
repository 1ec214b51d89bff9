/*
 * Top of the folder tree: it has no parent, takes its path from the workspace settings instead of
 * its name, and ignores Delete and Rename.
 */
using RamMachine.Metadata.Workspace;
using RamMachine.Utils.Xml;
using RamMachine.Resources;

namespace RamMachine.Metadata.Folders
{
	/// <summary>
	/// Summary description for RootFolder.
	/// </summary>
	public class RootFolder: Folder
	{
        #region Data members

        private FoldersTree m_FoldersTree;
        #endregion

        #region ctor

		public RootFolder(FoldersTree foldersTree, string name):
            base(null, name)
		{
            m_FoldersTree = foldersTree;
		}
        
        public RootFolder(FoldersTree foldersTree, MyXmlReader reader):
            base(null, reader)
        {
            m_FoldersTree = foldersTree;
        }
        
        #endregion
        #region Overrides

        public override string FullPathName
        {
	        get{return WorkspaceInfo.WorkspaceFullPathFolder;}
        }

        #endregion

        public void SetCurrentRootFolder(string rootFolder)
        {
            // Changes the ID directly, because the Rename override here does nothing.
            m_Header.ID = rootFolder;
        }

        /// <summary>
        /// Must not reach the base version, which would call Delete on a null Parent.
        /// </summary>
        public override void Delete()
        {
        }

        public override void Rename(string newName)
        {
        }


    }
}
