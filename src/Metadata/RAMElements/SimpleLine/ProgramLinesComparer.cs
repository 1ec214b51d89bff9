/*
 * An IComparer that orders ProgramLine objects by ascending LineNumber, by subtracting the two
 * numbers.
 */
using System.Collections;

namespace RamMachine.Metadata.RAMElements.SimpleLine
{
    public class ProgramLinesComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return (x as ProgramLine).LineNumber - (y as ProgramLine).LineNumber;
        }
    }
}
