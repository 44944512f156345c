/*
 * Holds an island side length in meters, which starts at 200000. A value read from XML replaces it
 * when one is present.
 */
using System.Xml.Linq;
using Siemens.Energy.Siguard.UI.Common;
using System.Globalization;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoIsdConfig : IGeoApplicationConfig
    {
        private const int IslandSideLengthInMeterDefault = 200000; //200 km

        private int m_IslandSideLengthInMeter;
        private CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;

        public GeoIsdConfig()
        {
            m_IslandSideLengthInMeter = IslandSideLengthInMeterDefault;
        }

        public int IslandSideLengthInMeter
        {
            get { return m_IslandSideLengthInMeter; }
        }

        /// <summary>
        /// Reads IsdApplication/IslandSideLengthInMeter from the given element. A null element or
        /// any missing level keeps the current value, so a call only overwrites the value when the
        /// whole path is found.
        /// </summary>
        public void ExtractApplicationConfiguration(XElement appConfigElement)
        {
            if (appConfigElement != null)
            {
                XElement xAssessmentConfig = appConfigElement.Element("IsdApplication");
                if (xAssessmentConfig != null)
                {
                    XElement xIslandSideLength = xAssessmentConfig.Element("IslandSideLengthInMeter");
                    if (xIslandSideLength != null)
                    {
                        // Parsing uses the invariant culture. "150000" gives 150000, while "1,000"
                        // or "1.5" throw FormatException. Values beyond the int range throw
                        // OverflowException.
                        m_IslandSideLengthInMeter = int.Parse(xIslandSideLength.Value, m_Ci);
                    }
                }
            }
        }

    }

}
