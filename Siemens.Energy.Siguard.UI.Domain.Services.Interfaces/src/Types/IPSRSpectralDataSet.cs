/*
 * One spectral data set: a samples multiplier and its lower and upper cut-off frequencies.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRSpectralDataSet
    {
        int SamplesMultiplier { get; }
        double LowerCutOffFrequency { get; }
        double UpperCutOffFrequency { get; }
    }
}
