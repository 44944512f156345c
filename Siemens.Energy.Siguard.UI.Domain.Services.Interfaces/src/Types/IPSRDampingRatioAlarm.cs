/*
 * Damping ratio alarm setting: whether it is active, and its value.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRDampingRatioAlarm
    {
        bool Active { get; }
        double Value { get; }
    }
}
