/*
 * Lists the XML tag names as enum members, with each member's spelling and casing kept exactly as
 * written. Renaming or recasing a member changes the name it gives for its tag.
 */
namespace RamMachine.Utils.Xml
{
    /// <summary>
    /// All XML tag names
    /// </summary>
    public enum XML
    {
        Item,
        id,
        name,
        username,
        version,
        Content,
        /// <summary>
        /// Date and Time are followed by their part names, in lowercase like the other leaf names.
        /// </summary>
        Date,
        year,
        month,
        day,
        Time,
        hour,
        minute,
        second,
        WorkspaceFolder,
        FolderName,
        FileName,
        Collection,
        Colour,
        red,
        green,
        blue,
        /// <summary>
        /// From here on the names are display and run options, such as animation speed and the
        /// number of visible tape fields.
        /// </summary>
        ShowCopyingInstructionToProcessor,
        ShowInstructionExecution,
        AnimationSpeed,
        UILanguageID,
        MarkProgramLinesDuringExecution,
        AskBeforeRunningProgramAtFullSpeed,
        PlaySoundAfterProgramVerification,
        NumberOfVisibleInputTapeFields,
        NumberOfVisibleOutputTapeFields
    }
}
