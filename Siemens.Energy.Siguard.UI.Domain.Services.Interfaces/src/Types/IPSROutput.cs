/*
 * One output of a mode: its physical type and its output id.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSROutput
    {
        PSRPhysType PhysicalType { get; }
        long OutputId { get; }
    }
    public enum PSRPhysType
    {
        Frequency, 
        Magnitude, 
        DampingRatio,
        DegreeOfExposure,
        // The names the PSR tree (UI.Domain.PSRModule) uses.
        Freq = Frequency,
        /// <summary>
        /// Each alias shares its target's value, so Mode equals Magnitude (1), and ToString on such
        /// a value may give either name.
        /// </summary>
        Mode = Magnitude,
        Dmprat = DampingRatio,
        Index = DegreeOfExposure
    }
}
