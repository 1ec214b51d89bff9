/*
 * Holds the string pieces that ViewProfile joins into registry paths and value names. A field
 * named "Main" gets values such as "Main.X".
 */
namespace RamMachine.Utils.UI.WindowStateRegistry
{
	public class Names
	{
		public static string Bounds = "Bounds.";
		public static string Column = "Column.";
		public static string WindowState = "WindowState.";
		
        public static string X = ".X";
        public static string Y = ".Y";
        public static string Width = ".Width";
		public static string Height = ".Height";
        
		public static string Software = @"Software\";
	}
}
