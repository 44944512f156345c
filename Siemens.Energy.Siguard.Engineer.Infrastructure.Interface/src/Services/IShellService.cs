namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Services
{
    /// <summary>
    /// Services of the Engineer shell.
    /// </summary>
    public interface IShellService
    {
        /// <summary>
        /// Shows the smart part in a window of its own, set up from its WindowSmartPartInfo.
        /// </summary>
        void ShowInWindowWorkspace(object smartPart);
    }
}
