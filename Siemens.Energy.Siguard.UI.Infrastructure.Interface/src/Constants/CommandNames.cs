namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Names of the commands shared by the modules; the modules derive their own CommandNames from it.
    /// </summary>
    public class CommandNames
    {
        public const string OpenChartArea = "OpenChartArea";
    }
}
