using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Interface for an SIGUARD DSA ISD Zone data record
    public interface IxIsdZoneData
    {
        /// <summary>
        /// Measurements lists the ids that belong to the zone; Quality is the state of the zone as
        /// a whole.
        /// </summary>
        long ZoneId { get; } // getter for the internal zond id
        eIsdQuality Quality { get; }    // getter for the zone quality flag state
        IEnumerable<long> Measurements { get; } // getter for all measurement ids which are correpsonding to the zone

    }
}
