/*
 * Read-only description of one PSR application: name, id, timeout, flags, input mode and its job
 * list.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    public interface IPSRApplication
    {
        string PSRName { get; }
        long PSRId { get; }
        long TimeOut { get; }
        bool ISDEnabled { get; }
        bool Active { get; }
        PSRInputMode InputMode { get; }
        List<IPSRJob> Jobs { get; }
    }

    /// <summary>
    /// Members carry no explicit values, so they run 0, 1, 2 in declaration order.
    /// </summary>
    public enum PSRInputMode
    {
        UpSampling,
        DownSampling,
        ServerDefined
    }
}
