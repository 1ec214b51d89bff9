/*
 * Checks what the file formats keep. The options are saved and loaded back. An input tape is
 * imported and then exported with a gap in it. A finished run's memory range and complexity
 * reports are written out and read back as text. Every test writes through a temporary file path.
 */
using System.Drawing;
using System.IO;

using RamMachine.Metadata.Options;
using RamMachine.Metadata.RAMElements.ImportExport;
using RamMachine.Metadata.RAMElements.RamMachine;
using RamMachine.Metadata.RAMElements.Tape;
using Xunit;

namespace RamMachine.Tests
{
    public class FilesTests
    {
        private static string TempFile()
        {
            // Creates an empty file and returns its path. Each test overwrites that file.
            return Path.GetTempFileName();
        }

        [Fact]
        public void OptionsSurviveSaveAndLoad()
        {
            string fileName = TempFile();
            RAMOptions options = new RAMOptions();
            // This colour is checked by ToArgb, so only the ARGB value has to survive. Tomato is
            // compared as a Color, and Color equality also weighs the known-colour name.
            options.AppearanceSettings.ComplexityReportBackColour = Color.FromArgb(1, 2, 3);
            options.AppearanceSettings.EditorBackColour = Color.Tomato;
            options.MiscellaneousSettings.NumberOfVisibleInputTapeFields = 9;
            options.MiscellaneousSettings.UILanguageID = "pl-PL";
            options.AnimationSettings.ShowInstructionExecution = false;

            options.SaveToFile(fileName);
            RAMOptions loaded = RAMOptions.LoadFromFile(fileName);

            Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), loaded.AppearanceSettings.ComplexityReportBackColour.ToArgb());
            Assert.Equal(Color.Tomato, loaded.AppearanceSettings.EditorBackColour);
            // This text colour is never set, yet it is expected back as MidnightBlue.
            Assert.Equal(Color.MidnightBlue, loaded.AppearanceSettings.ComplexityReportTextColour);
            Assert.Equal(9, loaded.MiscellaneousSettings.NumberOfVisibleInputTapeFields);
            Assert.Equal("pl-PL", loaded.MiscellaneousSettings.UILanguageID);
            Assert.False(loaded.AnimationSettings.ShowInstructionExecution);
            // A missing file loads as null rather than throwing. Main answers that null with fresh
            // options.
            Assert.Null(RAMOptions.LoadFromFile(fileName + ".missing"));
        }

        [Fact]
        public void TapeImportReplacesTapeAndExportWritesHoles()
        {
            string fileName = TempFile();
            // The 21-digit value is too large for a long, so it must survive as text.
            System.IO.File.WriteAllText(fileName, "5\n-17\n123456789012345678901\n");
            InputTape tape = new InputTape();
            // After the import, this cell is no longer part of the tape output: the import
            // replaces the whole tape instead of merging into it.
            tape[7] = 1;

            new InputTapeImport(tape).Import(fileName);
            Assert.Equal(new[] { "5", "-17", "123456789012345678901" }, MachineTests.Output(tape));

            // Index 3 stays unset, so the export writes "?" for that gap before the 8.
            tape[4] = 8;
            new IOTapeExport(tape).Export(fileName);
            Assert.Equal(new[] { "5", "-17", "123456789012345678901", "?", "8" }, System.IO.File.ReadAllLines(fileName));
        }

        [Fact]
        public void MemoryAndReportExportsWriteTheRun()
        {
            // The program reads 12, squares it into the accumulator, stores 144 in cell 10 and
            // writes it.
            Machine machine = MachineTests.Run("read 1\nload 1\nmult 1\nstore 10\nwrite 10\nhalt", 12);
            string fileName = TempFile();

            new MemoryExportHelper(machine.Memory, null).Export(fileName, 8, 10);
            // Addresses are padded to width 2 inside brackets. Cells 8 and 9 were never set and
            // show "?".
            Assert.Equal(new[] { "[ 8] ?", "[ 9] ?", "[10] 144" }, System.IO.File.ReadAllLines(fileName));

            new ComplexityReportExportHelper(machine.TimeComplexityReport, machine.SpaceComplexityReport).Export(fileName);
            string[] report = System.IO.File.ReadAllLines(fileName);
            // Report lines must match whole, leading spaces included. A uniform cost of 6 equals
            // the six executed lines, halt included, and MULT: 1 counts the single mult.
            Assert.Contains("          Uniform Cost: 6", report);
            Assert.Contains("          Uniform Cost: 3", report);
            Assert.Contains("      MULT: 1", report);
        }
    }
}
