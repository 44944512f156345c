namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Names of the shell's UI extension sites.
    /// </summary>
    public class UIExtensionSiteNames
    {
        /// <summary>
        /// The shell's main tool strip.
        /// </summary>
        public const string MainToolbar = "MainToolbar";
    }
}
