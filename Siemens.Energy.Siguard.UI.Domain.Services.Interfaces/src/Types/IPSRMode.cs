/*
 * One entry of a mode list: id, name, minimum and maximum frequency, and its outputs.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRMode
    {
        int ModeId { get; }
        string ModeName { get; }
        double MinFrequency { get; }
        double MaxFrequency { get; }
        List<IPSROutput> Outputs { get; }
    }
}
