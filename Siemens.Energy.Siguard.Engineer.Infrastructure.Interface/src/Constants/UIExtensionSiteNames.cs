namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants
{
    /// <summary>
    /// UI extension sites of the shell.
    /// </summary>
    public class UIExtensionSiteNames
    {
        public const string MainMenu = "MainMenu";
        public const string MainToolbar = "MainToolbar";
        public const string MainStatus = "MainStatus";
    }
}
