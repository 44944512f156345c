using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Interface for a channel or PDP limits
    public interface ILimits
    {
        List<LimitData> Limits { get; } // List of limit data items to set by channel or PDP specific data record
    }
}
