/*
 * Record of one ISD zone: its id, its quality and the measurement ids that belong to it, exposed
 * only through getters.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class IsdZoneData : IxIsdZoneData
    {
        private long m_ZoneId;
        private eIsdQuality m_Quality;
        private List<long> m_MeasurementIds = new List<long>();

        public IsdZoneData(long ZoneId, eIsdQuality quality, List<long> measurementIds)
        {
            m_ZoneId = ZoneId;
            m_Quality = quality;

            // Copies the ids into this object's own list, so later changes to the caller's list do
            // not affect it. A null list throws.
            m_MeasurementIds.AddRange(measurementIds);
        }

        public long ZoneId
        {
            get { return m_ZoneId; }
        }

        public eIsdQuality Quality
        {
            get { return m_Quality; }
        }

        public IEnumerable<long> Measurements
        {
            get { return m_MeasurementIds; }
        }
    }
}
