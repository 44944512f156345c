/*
 * Exposes settings for the connection address and port and for chart cycle times, which callers
 * can read but not set.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface ICommonData
    {
        string PdpIpAddress { get; }
        int PdpPort { get; }
        int InstantChartCycleTime { get;  }
        int MinLineChartCycleTime { get; }
    }
}
