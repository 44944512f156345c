/*
 * A job's spectral data sets: a sample count and the list of sets.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRSpectralDataSets
    {
        int NumberOfSamples { get; }
        List<IPSRSpectralDataSet> DataSetList { get; }
    }
}
