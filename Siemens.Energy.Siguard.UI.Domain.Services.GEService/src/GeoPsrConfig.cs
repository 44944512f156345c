/*
 * Holds a PSR circle radius in meters, which starts at 100000. A value read from XML replaces it
 * when one is present.
 */
using System.Xml.Linq;
using Siemens.Energy.Siguard.UI.Common;
using System.Globalization;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoPsrConfig : IGeoApplicationConfig
    {
        private const int PsrCircleRadiusInMeterDefault = 100000; //100 km

        private int m_PsrCircleRadiusInMeter;
        private CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;

        public GeoPsrConfig()
        {
            m_PsrCircleRadiusInMeter = PsrCircleRadiusInMeterDefault;
        }

        public int PsrCircleRadiusInMeter
        {
            get { return m_PsrCircleRadiusInMeter; }
        }

        /// <summary>
        /// Reads PsrApplication/PsrCircleRadiusInMeter from the given element. A null element or
        /// any missing level keeps the current value, so a call only overwrites the value when the
        /// whole path is found.
        /// </summary>
        public void ExtractApplicationConfiguration(XElement appConfigElement)
        {
            if (appConfigElement != null)
            {
                XElement xAssessmentConfig = appConfigElement.Element("PsrApplication");
                if (xAssessmentConfig != null)
                {
                    XElement xPsrRadius = xAssessmentConfig.Element("PsrCircleRadiusInMeter");
                    if (xPsrRadius != null)
                    {
                        // Parsing uses the invariant culture. "50000" gives 50000, while "5e4" or
                        // "1,000" throw FormatException. Values beyond the int range throw
                        // OverflowException.
                        m_PsrCircleRadiusInMeter = int.Parse(xPsrRadius.Value, m_Ci);
                    }
                }
            }
        }

    }
}
