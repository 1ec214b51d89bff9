/*
 * Represents one program file inside a workspace folder, identified by its header ID, which also
 * serves as the file name. A file is built either from a path, with its parent folder derived from
 * that path when none is given, or from XML with the parent supplied by the caller. A file flagged
 * as new gets no parent until SetNewFileName gives it a path. Modification and deletion are passed
 * on to the parent folder, and Program holds the associated RAMProgram.
 */
using System;
using RamMachine.Common;
using RamMachine.Utils.Xml;
using RamMachine.Metadata.RAMElements.Program;
using System.IO;

namespace RamMachine.Metadata.Folders
{
    public class File : ItemReference
    {
        private Folder m_Parent;
        private bool m_IsNewFile;
        
        protected RAMProgram m_RAMProgram;
        
        public Folder Parent { get { return m_Parent; } }
        public string Name { get { return ID; } }
        /// <summary>
        /// Strips the extension that FileInfo reports, e.g. 'a.b.c' has extension '.c' and leaves
        /// 'a.b'; a name with no dot is returned whole.
        /// </summary>
        public string NameWithoutExtension { get { return Name.Substring(0, Name.Length - new FileInfo(Name).Extension.Length); } }
        
        public bool IsValidExtension 
        { 
            get 
            {
                // Both sides are lowercased, so extensions match regardless of case; any other
                // extension, or none, gives false.
                string ext = new FileInfo(Name).Extension.ToLower();
                if (ext == Consts.RAMCodeFileExtension.ToLower() || ext == Consts.RAMLanguageFileExtension.ToLower())
                {
                    return true;
                }
                
                return false;
            }
        }
        public string FullName { get { return Parent.FullPathName + Path.DirectorySeparatorChar + Name; } }
        public bool IsNewFile { get { return m_IsNewFile; } }
        
        /// <summary>
        /// A new file keeps a null parent until SetNewFileName is called, so FullName and the
        /// forwarding methods need that call first.
        /// </summary>
        public File(Folder parent, string fileName, bool isNewFile) : base(fileName)
        {
            m_IsNewFile = isNewFile;
            if (!isNewFile)
            {
                SetParent(parent, fileName);
            }
        }

        public File(Folder parent, MyXmlReader reader)
        {
            m_Parent = parent;
            XMLLoad(reader);
        }

        private void SetParent(Folder parent, string filename)
        {
            if (parent == null)       // the parent is not specified
            {
                // The folder is rebuilt from the directory part of the path, and the ID is cut
                // down to the bare file name, e.g. a path ending in dir/x.txt gives ID 'x.txt'.
                FileInfo info = new FileInfo(filename);
                m_Parent = new Folder(null, info.DirectoryName);
                m_Header.ID = info.Name;
            }
            else
            {
                m_Parent = parent;
            }
        }

        public void SetNewFileName(string newFileName)
        {
            // Passing null forces the parent folder to be derived from the new path rather than
            // kept.
            SetParent(null, newFileName);
            m_IsNewFile = false;
        }

        
        protected override int ContentVersion
        {
            get { return 1; }
        }

        protected override void XMLDumpContent(MyXmlWriter writer)
        {
            // nothing to dump
        }

        protected override void XMLLoadContent(MyXmlReader reader, int loadedContentVersion)
        {
            // nothing to load
        }


        public void Modified()
        {
            Parent.Modified();
        }

        public void Delete()
        {
            Parent.Delete(this);
        }

        public void Rename(string newName)
        {
            // Only the header ID changes; Name, NameWithoutExtension and FullName follow because
            // they all derive from it.
            this.m_Header.ID = newName;
        }

        public RAMProgram Program
        {
            get { return m_RAMProgram; }
            set { m_RAMProgram = value; }
        }
    }
}
