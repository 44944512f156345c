using System;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants
{
    /// <summary>
    /// Delegate names, which are currently in use.
    /// These strings are embedded into workspaces
    /// </summary>
    public class DataProviderNames
    {
        /// <summary>
        /// The value here is "PSSProvider" and not the name of the constant, and it is this value
        /// that gets persisted.
        /// </summary>
        public const string PSSDataProvider = "PSSProvider";
        public const string LineChartProvider = "LineChartProvider";
        public const string InstantChartProvider = "InstantChartProvider";
        public const string GeoChannelProvider = "GeoChannelProvider";
        public const string MainEventProvider = "MainEventProvider"; 

        /// <summary>
        /// Private Const. Class in only static
        /// </summary>
        private DataProviderNames()
        {
            //no instance of constant class needed.
        }
    }
}
