using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants
{
    /// <summary>
    /// Interface for enum showing Boolean state
    /// </summary>
    internal enum CTSBOOL
    {
        /// <summary>
        /// Same numbering as the BIN_HI, BIN_LO and BIN_DONTCARE entries of CTSBinaryTypes.
        /// </summary>
        HI = 1,         // High
        LOW = 0,        // Low
        DONTCARE = -1   // don't care
    }
}
