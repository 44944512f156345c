namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Names of the shell's workspaces in the root WorkItem.
    /// </summary>
    public class WorkspaceNames
    {
        /// <summary>
        /// The dock workspace (the shell names its control so).
        /// </summary>
        public const string DockingWorkspace = "DockingWorkspace";

        /// <summary>
        /// The shell's window workspace for dialogs.
        /// </summary>
        public const string ModalWindows = "ModalWindows";

        /// <summary>
        /// The shell's top deck workspace, the power system status area (the shell names its control so).
        /// </summary>
        public const string DeckWorkspace = "_deckWorkspace";
    }
}
