/*
 * Delegates that views hand to ILimitService's setter methods. They cover curve limits per
 * measurement with configured and new LimitData lists, a full limit table, removal of one
 * measurement's entry, and a changed flag.
 */
using System.Collections.Generic;

using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public delegate void SetCurveLimCallback (long measId,
                                               List<LimitData> configLimits,
                                               List<LimitData> newLimits);
    
    public delegate void SetTableLimCallback (List<Types.LimitTable> limList);
    
    
    public delegate void RemoveTableLimCallback (long measId);
    
    public delegate void SetLimChangedCallback (bool changed);
}
