/*
 * Empty internal class with only a public parameterless constructor.
 */
namespace RamMachine.Resources.Tables
{
    internal class TablesAnchor
    {
        public TablesAnchor()
        {
        }
    }
}
