using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    /// <summary>
    /// Helper struct for asking for simulation parameters
    /// </summary>
    public class GeoControlData
    {
        /// <summary>
        /// Type of Simulation station (F1,...,F4,PMU,PDP)
        /// </summary>
        public String Type;
        /// <summary>
	    /// name of simulation station
	    /// </summary>
        public String Name;
        /// <summary>
        /// name of communication partner
        /// </summary>
        public String Partner;
        /// <summary>
        /// all measurement Ids of a simulation station
        /// </summary>
        public List<Int64> MeasurementId = new List<Int64>(); 
    }
}
