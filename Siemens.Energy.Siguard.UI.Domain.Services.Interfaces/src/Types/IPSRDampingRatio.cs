/*
 * Holds the alarm and warning settings for a job's damping ratio.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRDampingRatio
    {
        IPSRDampingRatioAlarm DampingRatioAlarm { get; }
        IPSRDampingRatioWarning DampingRatioWarning { get; }
    }
}
