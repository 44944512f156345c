/*
 * Groups a job's inputs under one signal type, either voltage (0) or current (1), and lists each
 * input of that group.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRInputGroup
    {
        PSRSignalType SignalType { get; }
        List<IPSRInput> Inputs { get; }
    }

    public enum PSRSignalType
    {
        Voltage,
        Current
    }
}
