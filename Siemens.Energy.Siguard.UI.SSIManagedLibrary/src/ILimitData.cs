using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Interface for a limit setting to alarm a limit overvolation or undervolation
    public interface ILimitData
    {
        eLimitType Type { get; }    // return the limit type for level 1..3
        double Value { get; set; }  // get or set the limit with this property 
        bool Enabled { get; set; }  // enable or disable the limit, default is disabled
    }
}
