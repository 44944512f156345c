using System;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Klasse zur Zwischenspeicherung der Energiequalität der PSR-Messungen
    /// </summary>
    public class PsrData : IPsrData
    {
        private List<Int64> m_MeasurementIds = new List<long>();
        private ePsrQuality m_Quality;

        /// <summary>
        /// Ctor
        /// </summary>
        public PsrData(ePsrQuality quality, List<long> measurementIds)
        {
            m_Quality = quality;
            // The ids are copied, so later changes to the caller's list have no effect; a null
            // list throws.
            m_MeasurementIds.AddRange(measurementIds);
        }

        /// <summary>
        /// holt die Energiequalität der PSR-Messungen
        /// </summary>
        public Siemens.Energy.Siguard.UI.SSIManagedLibrary.ePsrQuality Quality
        {
            get { return m_Quality; }
        }

        /// <summary>
        /// Hands out the internal list, which a caller could cast back and change.
        /// </summary>
        public IEnumerable<long> Measurements
        {
            get { return m_MeasurementIds; }
        }
    }
}
