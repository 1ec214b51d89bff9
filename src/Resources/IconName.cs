/*
 * Names the application's icons; Unknown comes first, so it is the enum's default value.
 */
namespace RamMachine.Resources
{
    public enum IconName
    {
        Unknown,
        Folder,
        OpenedFolder,
        MyPrograms,
        RAMCode,
        RAMLanguage,
        InputTapePointer,
        OutputTapePointer,
        ProgramLinePointer
    }
}
