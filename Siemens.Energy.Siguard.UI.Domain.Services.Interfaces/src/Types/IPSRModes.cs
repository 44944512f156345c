/*
 * A job's modes: a sample count, a RepRate value and the list of modes.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRModes
    {
        int NumberOfSamples { get; }
        int RepRate { get; }
        List<IPSRMode> ModeList { get; }
    }
}
