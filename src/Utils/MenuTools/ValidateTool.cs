namespace RamMachine.Utils.MenuTools
{
    /// <summary>
    /// A delegate for an action which will be fired by the application periodically for checking, if the command has to be enabled or shown on a screen.
    /// </summary>
    public delegate void ValidateTool(out bool isEnabled, out bool isVisible);
}
