using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    /// <summary>
    /// this enum contains valid values for the noseCurve Type
    /// </summary>
    public enum eNoseCurveType
    {
        /// <summary>
        /// Nose curve computed from one PMU or from two PMUs.
        /// </summary>
        NC_1PMU,
        NC_2PMU,
        Method2Channels = NC_1PMU,
        Method4Channels = NC_2PMU
    }
}
