/*
 * Read-only configuration of one job, as listed by an application's Jobs: name, id, flags, job
 * mode, signal reference, input groups, spectral data sets, modes, magnitude and damping ratio
 * settings, and events.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRJob
    {
        string JobName { get; }
        long JobId { get; }
        bool ISDUsage { get; }
        bool Active { get; }
        PSRJobMode JobMode { get; }
        long SignalRefId { get; }
        List<IPSRInputGroup> InputGroups { get; }
        IPSRSpectralDataSets SpectralDataSets { get; }
        IPSRModes Modes { get; }
        IPSRMagnitude Magnitude { get; }
        IPSRDampingRatio DampingRatio { get; }
        List<IPSREvent> Events { get; }
    }

    /// <summary>
    /// ActivePower is 0, PhaseAngle is 1.
    /// </summary>
    public enum PSRJobMode
    {
        ActivePower,
        PhaseAngle
    }
}
