/*
 * Links a measurement, event and sub-value type to a style by name, id and object, and turns a
 * value-type word into the matching enum value.
 */
using System;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoStyleReference
    {
        public long MeasurementId;
        public long EventId;
        public eMeasurementSubValueType ValueType;
        public string StyleName;
        public string StyleId;
        public IxGeoItemStyle Style;
        System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Compares in lower case under the invariant culture, so "Quality" and "QUALITY" both give
        /// Quality, and any other word gives Value. The result is only returned: the local named
        /// ValueType hides the field, which stays unchanged. A null string throws
        /// NullReferenceException.
        /// </summary>
        public eMeasurementSubValueType ConvertToValueType(string ValueTypeString)
        {
            eMeasurementSubValueType ValueType = eMeasurementSubValueType.Value;;

            switch (ValueTypeString.ToLower(m_Ci))
            {
                case "value":
                    ValueType = eMeasurementSubValueType.Value;
                    break;

                case "quality":
                    ValueType = eMeasurementSubValueType.Quality;
                    break;
            }

            return ValueType;
        }
    }
}
