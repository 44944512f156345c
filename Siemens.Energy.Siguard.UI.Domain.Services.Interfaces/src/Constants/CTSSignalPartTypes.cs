using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants
{
    /// <summary>
    /// Enum for Signal part types
    /// </summary>
    public enum CTSSignalPartTypes 
    {
        /// <summary>
        /// Kinds of signal parts; the numbering differs from CTSSignalTypes, so a value of one
        /// cannot be cast to the other.
        /// </summary>
        TSIG_BINAER = 0,
        TSIG_DIGITAL = 1,
        TSIG_SAMPLES = 2,
        TSIG_ANALYTISCH = 3,
        TSIG_STATE = 4,
        TSIG_BAR = 5
    } 

}
