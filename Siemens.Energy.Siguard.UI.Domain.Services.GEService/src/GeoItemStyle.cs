using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// A fixed KML style of an item type: its style element, written with the style's id (create)
    /// or targeting it (update). Measurement values do not change it.
    /// </summary>
    public class GeoItemStyle : IxGeoItemStyle
    {
        protected string m_Id;
        protected string m_Name;
        protected XmlElement m_StyleElement;

        public GeoItemStyle(string id, string name, XmlElement styleElement)
        {
            m_Id = id;
            m_Name = name;
            m_StyleElement = styleElement;
        }

        public string Id
        {
            get { return m_Id; }
        }

        public virtual IxGeoItemStyle Clone()
        {
            return new GeoItemStyle(m_Id, m_Name, m_StyleElement);
        }

        public virtual void OnMeasurementUpdate(double value)
        {
        }

        public virtual XmlElement createStyleNode(XmlDocument xmlDoc)
        {
            return styleNode(xmlDoc, "id");
        }

        public virtual XmlElement updateStyleNode(XmlDocument xmlDoc)
        {
            return styleNode(xmlDoc, "targetId");
        }

        private XmlElement styleNode(XmlDocument xmlDoc, string idAttribute)
        {
            XmlElement style = (XmlElement)xmlDoc.ImportNode(m_StyleElement, true);
            style.RemoveAllAttributes();
            style.SetAttribute(idAttribute, m_Id);
            return style;
        }
    }
}
