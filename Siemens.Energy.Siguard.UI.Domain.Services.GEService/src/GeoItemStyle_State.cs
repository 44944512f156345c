using System.Collections.Generic;
using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// A style that follows a value: of its states, the first whose range holds the latest value
    /// is current; it starts with the default state. A value no state holds keeps the current one.
    /// </summary>
    public class GeoItemStyle_State : IxGeoItemStyle
    {
        private string m_Id;
        private string m_DefaultState;
        private List<GeoItemStyle_StateElement> m_States = new List<GeoItemStyle_StateElement>();
        private GeoItemStyle_StateElement m_Current;

        public GeoItemStyle_State(string id, IEnumerable<GeoItemStyle_StateElement> states, string defaultState)
        {
            m_Id = id;
            m_DefaultState = defaultState;
            m_States.AddRange(states);
            m_Current = m_States.Find(s => s.Id == defaultState);
        }

        public string Id
        {
            get { return m_Id; }
        }

        public IxGeoItemStyle Clone()
        {
            return new GeoItemStyle_State(m_Id, m_States, m_DefaultState);
        }

        public void OnMeasurementUpdate(double value)
        {
            GeoItemStyle_StateElement state = m_States.Find(s => s.hasValue(value));
            if (state != null)
            {
                m_Current = state;
            }
        }

        /// <summary>
        /// The current state's style under this style's id, so updates reach the same style.
        /// </summary>
        public XmlElement createStyleNode(XmlDocument xmlDoc)
        {
            XmlElement style = (m_Current == null) ? xmlDoc.CreateElement("Style") : m_Current.createStyleNode(xmlDoc);
            style.SetAttribute("id", m_Id);
            return style;
        }

        public XmlElement updateStyleNode(XmlDocument xmlDoc)
        {
            XmlElement style = (m_Current == null) ? xmlDoc.CreateElement("Style") : m_Current.updateStyleNode(xmlDoc);
            style.SetAttribute("targetId", m_Id);
            return style;
        }
    }
}
