namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Workspaces of the shell and the smart parts shared between modules.
    /// </summary>
    public class WorkspaceNames
    {
        public const string MainWorkspace = "MainWorkspace";
        public const string MainTabWorkspace = "MainTabWorkspace";
        public const string SmartPart_AvailableMeasurementsForData = "SmartPart_AvailableMeasurementsForData";
        public const string SmartPart_AvailableMeasurementsForDataA = "SmartPart_AvailableMeasurementsForDataA";
    }
}
