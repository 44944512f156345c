using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// One state of a state style: its style element and the value range it applies to, each
    /// bound inclusive or not.
    /// </summary>
    public class GeoItemStyle_StateElement : GeoItemStyle
    {
        private double m_Max;
        private bool m_MaxIn;
        private double m_Min;
        private bool m_MinIn;

        public GeoItemStyle_StateElement(string id, double max, bool maxIn, double min, bool minIn, XmlElement styleElement)
            : base(id, "", styleElement)
        {
            m_Max = max;
            m_MaxIn = maxIn;
            m_Min = min;
            m_MinIn = minIn;
        }

        public bool hasValue(double value)
        {
            return (m_MinIn ? value >= m_Min : value > m_Min) && (m_MaxIn ? value <= m_Max : value < m_Max);
        }
    }
}
