namespace RamMachine.Utils.MenuTools
{
    /// <summary>
    /// A delegate for an action which will be fired by menu item or tool strip button when the corresponding command is invoked.
    /// </summary>
    public delegate void FireTool();
}
