/*
 * Links a measurement and event to a style, and states which part of the measurement drives it.
 */
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	public class GeoStyleReference
	{
		private static CultureInfo m_CI = System.Globalization.CultureInfo.InvariantCulture;
		public long MeasurementId;
		public long EventId;
		public eMeasurementSubValueType ValueType;
		public string StyleName;
		public string StyleId;
		public IxGeoItemStyle Style;

		public eMeasurementSubValueType ConvertToValueType(string ValueTypeString)
		{
			eMeasurementSubValueType val = eMeasurementSubValueType.Value;
			// The match ignores case and uses the invariant culture; any text other than "quality"
			// gives Value, and null input throws.
			switch (ValueTypeString.ToLower(m_CI))
			{
				case "quality":
					val = eMeasurementSubValueType.Quality;
					break;
				default:
					val = eMeasurementSubValueType.Value;
					break;
			}
			return val;
		}
	}
}
