/*
 * Describes the workspace kept under the application's startup directory. Static properties give
 * the workspace file path, the folder name and the folder's full path. Constructing an instance
 * makes sure the folder exists and creates a folder tree for it, and the XML content is simply the
 * tree's own dump and load.
 */
using RamMachine.Common;
using RamMachine.Metadata.Folders;
using System.IO;
using System.Windows.Forms;
using RamMachine.Utils.Xml;

namespace RamMachine.Metadata.Workspace
{
    public class WorkspaceInfo : ItemReference
    {
        public static string WorkspaceFileName { get { return Application.StartupPath + Path.DirectorySeparatorChar + Consts.WorkspaceFileName; } }
        public static string WorkspaceFolder { get { return Consts.WorkspaceFolderName; } }
        public static string WorkspaceFullPathFolder { get { return Application.StartupPath + Path.DirectorySeparatorChar + WorkspaceFolder; } }
        private FoldersTree m_Folders;
        private string m_CurrentWorkspaceFolder = string.Empty;

        public string CurrentWorkspaceFolder 
        { 
            get { return m_CurrentWorkspaceFolder; }
            set { m_CurrentWorkspaceFolder = value; } 
        }  
        
        public FoldersTree Folders { get { return m_Folders; } }

        public WorkspaceInfo()
        {
            if (!Directory.Exists(WorkspaceFullPathFolder))
            {
                // CreateDirectory also creates any missing parent directories.
                Directory.CreateDirectory(WorkspaceFullPathFolder);
            }

            // The tree is given the bare folder name rather than WorkspaceFullPathFolder.
            m_Folders = new FoldersTree(WorkspaceFolder);
        }

        protected override int ContentVersion
        {
            get { return 1; }
        }

        protected override void XMLDumpContent(MyXmlWriter writer)
        {
            m_Folders.XMLDump(writer);
        }

        protected override void XMLLoadContent(MyXmlReader reader, int loadedContentVersion)
        {
            m_Folders.XMLLoad(reader);
        }
    }
}
