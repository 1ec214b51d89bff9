/*
 * Exercises the main window's workspace operations: saving a new program and opening it again,
 * renaming and deleting folders and files, checking names, and saving and loading the workspace
 * file. Each test instance creates a uniquely named folder under the workspace root and removes it
 * again in Dispose, which xUnit calls after every test.
 */
using System;
using System.IO;
using System.Linq;

using RamMachine.Forms;
using RamMachine.Metadata.Folders;
using RamMachine.Metadata.RAMElements.Program;
using RamMachine.Metadata.Workspace;
using RamMachine.Resources;
using Xunit;

using File = RamMachine.Metadata.Folders.File;

namespace RamMachine.Tests
{
    /// <summary>
    /// The workspace jobs of the main window, through its workspace operations, in a folder of
    /// their own under the workspace.
    /// </summary>
    public class WorkspaceTests : IDisposable
    {
        private WorkspaceInfo m_Workspace = new WorkspaceInfo();
        private Folder m_Folder;

        public WorkspaceTests()
        {
            // The "N" format gives 32 hex digits with no hyphens, so folders from different runs
            // do not collide.
            m_Folder = MainForm.CreateFolder(m_Workspace.Folders.Root, "test-" + Guid.NewGuid().ToString("N"));
        }

        public void Dispose()
        {
            MainForm.DeleteFolder(m_Folder);
        }

        private File SaveNewProgram(string name, string text)
        {
            // The code is opened before its lines are set, then saved into the test folder, and
            // the saved File is returned.
            RAMCode code = new RAMCode(new File(m_Folder, name, true));
            code.Open();
            code.SimpleLines = RAMCode.ConvertStringToProgramLines(text);
            return MainForm.SaveProgram(code, m_Folder);
        }

        [Fact]
        public void NewProgramIsSavedAndFoundAgainOnDisk()
        {
            File file = SaveNewProgram(MainForm.GetUniqueName(m_Folder, "prog", ".RAMCode"), "read 1\nwrite 1");
            // The first call gave "prog.RAMCode". Once that file exists, the next free name is
            // "prog 2.RAMCode".
            Assert.Equal("prog 2.RAMCode", MainForm.GetUniqueName(m_Folder, "prog", ".RAMCode"));

            // Rescans the disk, so the file found here comes from disk and not from the in-memory
            // tree.
            m_Folder.FindFoldersAndFiles();
            File found = Assert.Single(m_Folder.Files.Cast<File>());
            Assert.Equal("prog.RAMCode", found.Name);
            RAMCode code = new RAMCode(found);
            code.Open();
            // The saved text pads the commands so the arguments line up ("read" gets two spaces)
            // and joins the lines with CRLF.
            Assert.Equal("read  1\r\nwrite 1", RAMCode.ConvertProgramLinesToString(code.SimpleLines));

            // A listed program gone from disk fails to open and stays closed.
            System.IO.File.Delete(found.FullName);
            RAMCode missing = new RAMCode(found);
            Assert.Throws<FileNotFoundException>(() => missing.Open());
            Assert.False(missing.Opened);
        }

        [Fact]
        public void RenameMovesOnDiskAndInTheTree()
        {
            Folder sub = MainForm.CreateFolder(m_Folder, "a");
            File file = SaveNewProgram("p.RAMCode", "halt");
            // This file is written straight to disk and added to the tree by hand, so that the
            // folder rename has a file to carry along.
            File inside = new File(sub, "q.RAMLanguage", false);
            System.IO.File.WriteAllText(inside.FullName, "");
            sub.Files.AddFile(inside);

            MainForm.RenameFolder(sub, "b");
            MainForm.RenameFile(file, "r.RAMCode");

            Assert.True(System.IO.File.Exists(Path.Combine(m_Folder.FullPathName, "b", "q.RAMLanguage")));
            Assert.True(System.IO.File.Exists(file.FullName) && file.FullName.EndsWith("r.RAMCode"));
            // CheckName returns the problem as a StringName, or null when the name is acceptable.
            // "a" is free again after the rename, and a single space counts as an empty name.
            Assert.Equal(StringName.FolderAlreadyExists, MainForm.CheckName(m_Folder, "b", true));
            Assert.Equal(StringName.FileAlreadyExists, MainForm.CheckName(m_Folder, "r.RAMCode", false));
            Assert.Equal(StringName.FileNameCannotBeEmpty, MainForm.CheckName(m_Folder, " ", false));
            Assert.Equal(StringName.FolderCannotContainDirectorySeparatorChars, MainForm.CheckName(m_Folder, "x/y", true));
            Assert.Null(MainForm.CheckName(m_Folder, "a", true));

            // Renamed items are found under their new names, so deleting them works.
            MainForm.DeleteFile(file);
            MainForm.DeleteFolder(sub);
            // Both the tree and the disk must be empty afterwards.
            Assert.Empty(m_Folder.Files);
            Assert.Empty(m_Folder.Folders);
            Assert.Empty(Directory.GetFileSystemEntries(m_Folder.FullPathName));
        }

        [Fact]
        public void WorkspaceFileKeepsNestedFolders()
        {
            Folder sub = MainForm.CreateFolder(m_Folder, "outer");
            MainForm.CreateFolder(sub, "inner");
            SaveNewProgram("top.RAMCode", "halt");
            string fileName = Path.GetTempFileName();
            // Only the path is kept. The file is deleted so that SaveWorkspace creates it.
            System.IO.File.Delete(fileName);

            MainForm.SaveWorkspace(m_Workspace, fileName);
            WorkspaceInfo loaded = MainForm.LoadWorkspace(fileName);

            // The root can hold other folders, so the test folder is found by name.
            Folder folder = loaded.Folders.Root.Folders.Cast<Folder>().Single(f => f.Name == m_Folder.Name);
            Folder outer = Assert.Single(folder.Folders.Cast<Folder>());
            Assert.Equal("inner", Assert.Single(outer.Folders.Cast<Folder>()).Name);
            // The file's full name is rebuilt from the loaded folder's path.
            Assert.Equal(Path.Combine(folder.FullPathName, "top.RAMCode"), Assert.Single(folder.Files.Cast<File>()).FullName);
        }
    }
}
