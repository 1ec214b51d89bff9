/*
 * Names the user-facing strings: dialog captions, folder and file name errors, program
 * verification and run-time errors, tape headings and language names. Members take numeric values
 * by their position, so inserting a member in the middle shifts the value of every later one.
 */
namespace RamMachine.Resources
{
    public enum StringName
    {
        MyPrograms,
        Error,
        Warning,
        Information,
        Question,
        FolderCannotBeEmpty,
        FolderAlreadyExists,
        FolderCannotContainDirectorySeparatorChars,
        AreYouSure,
        NewRAMCodeProgram,
        NewRAMLanguageProgram,
        NewFolder,
        FileNameCannotBeEmpty,
        FileNameCannotContainDirectorySeparatorChars,
        FileAlreadyExists,
        DoYouWantToSaveProgram,
        FileNotFound,
        FolderNotFound,
        CannotExportTapeBecauseIsEmpty,
        DoYouWantToOverwriteExistingSettings,
        ChangeOfUILanguageWarning,
        RunAtFullSpeedWarning,
        /// <summary>
        /// From here to InvalidInstruction the names describe problems with a program line's label,
        /// argument or instruction.
        /// </summary>
        LabelIsNotValid,
        LabelIsDeclaredMoreThanOnce,
        InstructionMustHaveLabelArgument,
        LabelArgumentIsNotValid,
        ArgumentContainsNotDeclaredLabel,
        InstructionMustHaveArgument,
        ArgumentIsNotValid,
        EmptyLineDoesNotTakeArgument,
        HaltDoesNotTakeArgument,
        InvalidInstruction,
        /// <summary>
        /// Run-time errors begin here, such as an unreadable input tape or division by zero.
        /// </summary>
        CannotReadFromInputTape,
        DivisionByZero,
        INPUT_TAPE,
        OUTPUT_TAPE,
        ProgramIsCorrect,
        /// <summary>
        /// Memory errors: a negative address, an unwritten cell, an empty accumulator.
        /// </summary>
        MemoryAddressCannotBeNegative,
        MemoryCellIsEmpty,
        AccumulatorIsEmpty,
        /// <summary>
        /// The language names close the list, after the memory errors.
        /// </summary>
        LanguagePolish,
        LanguageEnglish
    }
}
