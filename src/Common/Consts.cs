/*
 * Shared string constants naming the workspace folder, its workspace and options XML files, and
 * the extensions given to RAM code and RAM language files.
 */
using RamMachine.Resources;

namespace RamMachine.Common
{
    /// <summary>
    /// Summary description for Consts.
    /// </summary>
    public class Consts
    {
        public const string WorkspaceFolderName      = "Workspace";
        public const string WorkspaceFileName        = "Workspace.xml";
        public const string RAMOptionsFileName       = "Options.xml";
        public const string RAMCodeFileExtension     = ".RAMCode";
        public const string RAMLanguageFileExtension = ".RAMLanguage";
    }
}
