/*
 * Damping ratio warning setting: whether it is active, and its value.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRDampingRatioWarning
    {
        bool Active { get; }
        double Value { get; }
    }
}
