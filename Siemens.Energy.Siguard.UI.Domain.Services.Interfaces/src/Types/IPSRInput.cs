/*
 * One input of an input group, with its phase (L1 to L3 are 0 to 2) and its id.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRInput
    {
        PSRPhaseType Phase { get; }
        long InputId { get; }
    }

    public enum PSRPhaseType
    {
        L1,
        L2,
        L3
    }
}
