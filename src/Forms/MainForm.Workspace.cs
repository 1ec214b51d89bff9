/*
 * Keeps the workspace tree view, the Folder/File model and the folders and files on disk in step.
 * Static helpers change the disk and the model together. Instance commands call those helpers and
 * then add, rename or remove the matching tree nodes, each of which holds its Folder or File in
 * Tag. InitWorkspace must run before any command, since it loads m_Workspace and builds the nodes
 * from it. A new program is held only in the editor until its first save, when SaveProgram writes
 * it into m_NewProgramFolder and adds its node.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using RamMachine.Common;
using RamMachine.Metadata.Folders;
using RamMachine.Metadata.RAMElements.Program;
using RamMachine.Metadata.Workspace;
using RamMachine.Resources;
using RamMachine.Utils.UI;
using RamMachine.Utils.Xml;

using File = RamMachine.Metadata.Folders.File;

namespace RamMachine.Forms
{
    /// <summary>
    /// The workspace of programs: a tree of folders and program files kept on disk beside the
    /// executable and remembered in Workspace.xml.
    /// </summary>
    public partial class MainForm
    {
        #region Private Data Members

        /// <summary>
        /// Loaded by InitWorkspace and written back by OnFormClosing; its folder model is what the
        /// nodes of m_WorkspaceTree are tagged with.
        /// </summary>
        private WorkspaceInfo m_Workspace;
        private TreeView m_WorkspaceTree = new TreeView();

        #endregion

        #region Workspace operations

        /// <summary>
        /// Loads the workspace from its file when there is one, else reads the tree from disk.
        /// </summary>
        public static WorkspaceInfo LoadWorkspace(string fileName)
        {
            WorkspaceInfo workspace = new WorkspaceInfo();
            // Without a saved workspace file, the folder model is built by FindFoldersAndFiles on
            // the root folder instead.
            if (System.IO.File.Exists(fileName))
            {
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    MyXmlReader xmlReader = new MyXmlReader(fileStream);
                    // Whitespace nodes are skipped, so XMLLoad meets only elements and text.
                    xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                    workspace.XMLLoad(xmlReader);
                    xmlReader.Close();
                }
            }
            else
            {
                workspace.Folders.Root.FindFoldersAndFiles();
            }
            return workspace;
        }

        public static void SaveWorkspace(WorkspaceInfo workspace, string fileName)
        {
            MyXmlWriter xmlWriter = new MyXmlWriter(fileName);
            xmlWriter.Formatting = Formatting.Indented;
            // The true argument writes the XML declaration with standalone="yes".
            xmlWriter.WriteStartDocument(true);
            workspace.XMLDump(xmlWriter);
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();
        }

        public static bool IsRAMCodeFile(string fileName)
        {
            // The third argument makes the comparison ignore case. Any other extension, or none,
            // gets the RAM language icon in AddFileNode.
            return string.Compare(Path.GetExtension(fileName), Consts.RAMCodeFileExtension, true) == 0;
        }

        /// <summary>
        /// The first of "name.ext", "name 2.ext", "name 3.ext"... that the folder does not hold.
        /// </summary>
        public static string GetUniqueName(Folder folder, string name, string extension)
        {
            string uniqueName = name + extension;
            // Numbering starts at 2 because the bare name counts as the first. Example: if
            // "Program.ext" and "Program 2.ext" exist, the loop stops at "Program 3.ext".
            for (int i = 2; NameExists(folder, uniqueName); i++)
            {
                uniqueName = name + " " + i + extension;
            }
            return uniqueName;
        }

        private static bool NameExists(Folder folder, string name)
        {
            // Checks for a directory and for a file under the name, so a folder and a file cannot
            // share a name in one folder.
            string path = folder.FullPathName + Path.DirectorySeparatorChar + name;
            return Directory.Exists(path) || System.IO.File.Exists(path);
        }

        /// <summary>
        /// Checks a new folder or file name in a folder; null when the name can be used.
        /// </summary>
        public static StringName? CheckName(Folder folder, string name, bool isFolder)
        {
            // A name of only spaces counts as empty. A valid name is not trimmed, so surrounding
            // spaces are kept.
            if (name.Trim().Length == 0)
            {
                return isFolder ? StringName.FolderCannotBeEmpty : StringName.FileNameCannotBeEmpty;
            }
            // Both separators are rejected whatever the platform's own separator is, so a name
            // stays a single path part.
            if (name.IndexOf('/') >= 0 || name.IndexOf('\\') >= 0)
            {
                return isFolder ? StringName.FolderCannotContainDirectorySeparatorChars : StringName.FileNameCannotContainDirectorySeparatorChars;
            }
            // The checks run in order, so an empty name reports emptiness before anything else.
            // isFolder only chooses the wording of the message.
            if (NameExists(folder, name))
            {
                return isFolder ? StringName.FolderAlreadyExists : StringName.FileAlreadyExists;
            }
            return null;
        }

        public static Folder CreateFolder(Folder parent, string name)
        {
            // The directory is made before the model entry is added, so if creating it throws, the
            // model and the tree are left as they were.
            Directory.CreateDirectory(parent.FullPathName + Path.DirectorySeparatorChar + name);
            return parent.Folders.AddFolder(name);
        }

        /// <summary>
        /// The collection is keyed by name, so the folder leaves it under the old name and comes
        /// back under the new one.
        /// </summary>
        public static void RenameFolder(Folder folder, string newName)
        {
            // The old path is read before Rename, because afterwards FullPathName gives the new
            // path, which is the Move target.
            string oldPath = folder.FullPathName;
            folder.Delete();
            folder.Rename(newName);
            folder.Parent.Folders.AddFolder(folder);
            Directory.Move(oldPath, folder.FullPathName);
        }

        public static void RenameFile(File file, string newName)
        {
            // As in RenameFolder, the old path must be taken before Rename changes FullName to the
            // destination.
            string oldPath = file.FullName;
            file.Delete();
            file.Rename(newName);
            file.Parent.Files.AddFile(file);
            System.IO.File.Move(oldPath, file.FullName);
        }

        public static void DeleteFolder(Folder folder)
        {
            // A folder already gone from disk is only removed from the model. The true argument
            // deletes its whole contents.
            if (Directory.Exists(folder.FullPathName))
            {
                Directory.Delete(folder.FullPathName, true);
            }
            folder.Delete();
        }

        public static void DeleteFile(File file)
        {
            System.IO.File.Delete(file.FullName);
            file.Delete();
        }

        /// <summary>
        /// Writes a program; a new one is first given its name in the folder it was made in and
        /// then listed there.
        /// </summary>
        public static File SaveProgram(RAMProgram program, Folder folder)
        {
            // A program that already has a file is saved in place and keeps its File. The folder
            // argument is then unused.
            if (!program.IsNewFile)
            {
                program.Save();
                return program.File;
            }
            // program.File.Name is the unique name chosen in NewProgram. Joined to the folder
            // path, it gives the path written.
            program.SetNewFileName(folder.FullPathName + Path.DirectorySeparatorChar + program.File.Name);
            program.Save();
            // The returned File is a new entry from AddFile, not program.File, so the caller must
            // switch the open program to it, as the instance SaveProgram does.
            return folder.Files.AddFile(program.File.Name);
        }

        #endregion

        #region Tree

        private void InitWorkspace()
        {
            // The same WorkspaceInfo.WorkspaceFileName is written by SaveWorkspace when the form
            // closes.
            m_Workspace = LoadWorkspace(WorkspaceInfo.WorkspaceFileName);

            ImageList images = new ImageList();
            // The icon names double as ImageList keys, which is how CreateNode and SetFolderIcon
            // select images with iconName.ToString().
            foreach (IconName iconName in new IconName[] { IconName.MyPrograms, IconName.Folder, IconName.OpenedFolder, IconName.RAMCode, IconName.RAMLanguage })
            {
                images.Images.Add(iconName.ToString(), IconManager.Instance[iconName]);
            }
            m_WorkspaceTree.ImageList = images;
            m_WorkspaceTree.Dock = DockStyle.Fill;
            m_WorkspaceTree.LabelEdit = true;
            // Sorting orders each level by node text, so nodes appear in name order whatever order
            // they are added in.
            m_WorkspaceTree.Sorted = true;
            // Keeps the selected node highlighted while focus is in the editor, since the commands
            // act on it.
            m_WorkspaceTree.HideSelection = false;
            m_WorkspaceTree.BeforeLabelEdit += new NodeLabelEditEventHandler(OnBeforeLabelEdit);
            m_WorkspaceTree.AfterLabelEdit += new NodeLabelEditEventHandler(OnAfterLabelEdit);
            m_WorkspaceTree.BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);
            m_WorkspaceTree.AfterExpand += delegate(object sender, TreeViewEventArgs e) { SetFolderIcon(e.Node, IconName.OpenedFolder); };
            m_WorkspaceTree.AfterCollapse += delegate(object sender, TreeViewEventArgs e) { SetFolderIcon(e.Node, IconName.Folder); };
            m_WorkspaceTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(OnNodeDoubleClick);
            // A click with any mouse button selects the node, so the selection-based commands act
            // on the node that was clicked.
            m_WorkspaceTree.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { m_WorkspaceTree.SelectedNode = e.Node; };
            m_MainSplit.Panel1.Controls.Add(m_WorkspaceTree);

            // The root shows the localised MyPrograms text rather than a folder name and is tagged
            // with the root Folder, which SelectedFolderNode falls back to.
            TreeNode rootNode = CreateNode(StringManager.Instance[StringName.MyPrograms], m_Workspace.Folders.Root, IconName.MyPrograms);
            AddChildNodes(rootNode, m_Workspace.Folders.Root);
            m_WorkspaceTree.Nodes.Add(rootNode);
            rootNode.Expand();
            m_WorkspaceTree.SelectedNode = rootNode;
        }

        private static TreeNode CreateNode(string text, object tag, IconName iconName)
        {
            TreeNode node = new TreeNode(text);
            node.Tag = tag;
            node.ImageKey = node.SelectedImageKey = iconName.ToString();
            return node;
        }

        private void AddChildNodes(TreeNode node, Folder folder)
        {
            // Subfolders are built recursively before the files are added. The tree's Sorted
            // setting then decides the display order.
            foreach (Folder subFolder in folder.Folders)
            {
                TreeNode subNode = CreateNode(subFolder.Name, subFolder, IconName.Folder);
                AddChildNodes(subNode, subFolder);
                node.Nodes.Add(subNode);
            }
            foreach (File file in folder.Files)
            {
                AddFileNode(node, file);
            }
        }

        private static TreeNode AddFileNode(TreeNode folderNode, File file)
        {
            // The text leaves out the extension; OnAfterLabelEdit appends it again when the node
            // is renamed.
            TreeNode node = CreateNode(file.NameWithoutExtension, file, IsRAMCodeFile(file.Name) ? IconName.RAMCode : IconName.RAMLanguage);
            folderNode.Nodes.Add(node);
            return node;
        }

        private static void SetFolderIcon(TreeNode node, IconName iconName)
        {
            // Only folder nodes below the root change icon; the root keeps MyPrograms.
            if (node.Parent != null && node.Tag is Folder)
            {
                node.ImageKey = node.SelectedImageKey = iconName.ToString();
            }
        }

        /// <summary>
        /// The selected folder, the folder of the selected file, or the root.
        /// </summary>
        private TreeNode SelectedFolderNode
        {
            get
            {
                TreeNode node = m_WorkspaceTree.SelectedNode;
                // With nothing selected, the root node is used; a selected file gives its parent
                // folder node.
                if (node == null)
                {
                    return m_WorkspaceTree.Nodes[0];
                }
                return node.Tag is Folder ? node : node.Parent;
            }
        }

        private TreeNode FindNode(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode node in nodes)
            {
                // Tags are compared by reference, so the search needs the same Folder or File
                // object that the model holds. Nodes are searched depth first.
                if (node.Tag == tag)
                {
                    return node;
                }
                TreeNode found = FindNode(node.Nodes, tag);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static bool CheckFolderExists(Folder folder)
        {
            if (!Directory.Exists(folder.FullPathName))
            {
                Messages.ShowError(StringName.FolderNotFound);
                return false;
            }
            return true;
        }

        private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // The root is not checked. A folder missing from disk shows FolderNotFound and is not
            // expanded.
            if (e.Node.Parent != null && !CheckFolderExists(e.Node.Tag as Folder))
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region Commands

        private void NewFolder()
        {
            TreeNode parentNode = SelectedFolderNode;
            Folder parent = parentNode.Tag as Folder;
            if (!CheckFolderExists(parent))
            {
                return;
            }
            // With no extension, the names tried are the localised new-folder text, then that text
            // with " 2", " 3" and so on.
            Folder folder = CreateFolder(parent, GetUniqueName(parent, StringManager.Instance[StringName.NewFolder], string.Empty));
            TreeNode node = CreateNode(folder.Name, folder, IconName.Folder);
            parentNode.Nodes.Add(node);
            parentNode.Expand();
            m_WorkspaceTree.SelectedNode = node;
            // The user can type the real name at once; OnAfterLabelEdit checks it and renames the
            // folder on disk when the edit ends.
            node.BeginEdit();
        }

        private void NewRAMCodeProgram()
        {
            NewProgram(StringName.NewRAMCodeProgram, Consts.RAMCodeFileExtension);
        }

        private void NewRAMLanguageProgram()
        {
            NewProgram(StringName.NewRAMLanguageProgram, Consts.RAMLanguageFileExtension);
        }

        /// <summary>
        /// Opens a new file at once; it is written and listed on its first Save.
        /// </summary>
        private void NewProgram(StringName defaultName, string extension)
        {
            Folder folder = SelectedFolderNode.Tag as Folder;
            // Stops when the folder is missing on disk or the open program is not closed; the
            // second check is skipped if the first fails.
            if (!CheckFolderExists(folder) || !CloseOpenedProgram())
            {
                return;
            }
            File file = new File(folder, GetUniqueName(folder, StringManager.Instance[defaultName], extension), true);
            // Remembered so that the first Save writes the program into this folder even if the
            // selection changes meanwhile.
            m_NewProgramFolder = folder;
            OpenProgram(file);
        }

        private void OnNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            File file = e.Node.Tag as File;
            // Double-clicking a folder, or the program already open, does nothing.
            if (file == null || (m_OpenedProgram != null && m_OpenedProgram.File == file))
            {
                return;
            }
            // A file removed from disk shows FileNotFound, and the open program stays open.
            if (!System.IO.File.Exists(file.FullName))
            {
                Messages.ShowError(StringName.FileNotFound);
                return;
            }
            if (CloseOpenedProgram())
            {
                OpenProgram(file);
            }
        }

        private void ValidateSave(out bool isEnabled, out bool isVisible)
        {
            // IsCurrentCellDirty also enables Save while a cell is still being edited, before that
            // change reaches Modified.
            isEnabled = m_OpenedProgram != null && (m_OpenedProgram.Modified || m_ProgramEditor.IsCurrentCellDirty);
            isVisible = true;
        }

        private void SaveProgram()
        {
            // Pending edits in the grid go into the program first, so they are saved.
            CommitEditorLines();
            // Taken before the save, since the branch below depends on whether this save was the
            // first.
            bool isNewFile = m_OpenedProgram.IsNewFile;
            File file = SaveProgram(m_OpenedProgram, m_NewProgramFolder);
            if (isNewFile)
            {
                // The listed file replaces the new one, so renaming it later moves the open program too.
                TreeNode folderNode = FindNode(m_WorkspaceTree.Nodes, m_NewProgramFolder);
                m_WorkspaceTree.SelectedNode = AddFileNode(folderNode, file);
                // The program was just saved, so it is closed directly rather than through
                // CloseOpenedProgram, and is then reopened from the listed File.
                m_OpenedProgram.Close();
                m_OpenedProgram = null;
                OpenProgram(file);
            }
        }

        private void ValidateSelectedItem(out bool isEnabled, out bool isVisible)
        {
            // False for the root, which has no Parent, so the Rename and Delete menu items are
            // disabled for it.
            isEnabled = m_WorkspaceTree.SelectedNode != null && m_WorkspaceTree.SelectedNode.Parent != null;
            isVisible = true;
        }

        private void RenameSelectedItem()
        {
            // The actual rename happens in OnAfterLabelEdit when the edit is confirmed.
            m_WorkspaceTree.SelectedNode.BeginEdit();
        }

        private void OnBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The root is not renamed.
            e.CancelEdit = e.Node.Parent == null;
        }

        /// <summary>
        /// A file keeps its extension; a bad name shows its message and the old name stays.
        /// </summary>
        private void OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the user cancels the edit or leaves the text unchanged.
            if (e.Label == null)
            {
                return;
            }
            Folder folder = e.Node.Tag as Folder;
            File file = e.Node.Tag as File;
            // Example: file node "Sum" of "Sum.ext" relabelled "Total" gives "Total.ext". A folder
            // uses the label as typed.
            string newName = file == null ? e.Label : e.Label + Path.GetExtension(file.Name);
            // An unchanged full name returns before CheckName, which would otherwise find the item
            // itself and report it as already existing.
            if ((folder != null ? folder.Name : file.Name) == newName)
            {
                return;
            }

            StringName? error = CheckName(folder != null ? folder.Parent : file.Parent, newName, folder != null);
            if (error != null)
            {
                // Cancelling restores the old label, so the tree still matches the disk.
                e.CancelEdit = true;
                Messages.ShowError(error.Value);
                return;
            }

            if (folder != null)
            {
                RenameFolder(folder, newName);
            }
            else
            {
                RenameFile(file, newName);
                // The renamed file may be the open program, so the title is refreshed.
                UpdateTitle();
            }
        }

        private void DeleteSelectedItem()
        {
            TreeNode node = m_WorkspaceTree.SelectedNode;
            if (Messages.ShowQuestion(StringName.AreYouSure, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            // A deleted open program is closed without saving.
            if (m_OpenedProgram != null && m_OpenedNode != null && (m_OpenedNode == node || m_OpenedNode.FullPath.StartsWith(node.FullPath + m_WorkspaceTree.PathSeparator)))
            {
                // The test above matches the node itself or any node below it. Appending
                // PathSeparator stops a sibling such as "Docs 2" from matching "Docs". Clearing
                // Modified stops CloseOpenedProgram from asking to save a program that is about to
                // be deleted.
                m_OpenedProgram.Modified = false;
                CloseOpenedProgram();
            }
            if (node.Tag is Folder)
            {
                DeleteFolder(node.Tag as Folder);
            }
            else
            {
                DeleteFile(node.Tag as File);
            }
            // The node is removed only after the disk and model deletions have returned.
            node.Remove();
        }

        #endregion
    }
}
