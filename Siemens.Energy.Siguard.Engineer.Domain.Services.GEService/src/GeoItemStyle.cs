/*
 * Wraps a template Style element for one item type and makes copies of it for another KML
 * document. A copy carries either the style's id, to define it, or a targetId, to update an
 * existing style. The template itself is never changed, and createFixStyle is the same as
 * createStyleNode.
 */
using System.Xml;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// A fixed KML style: the Style element of the item type, written with the style's id (create)
	/// or targeting it (update).
	/// </summary>
	public class GeoItemStyle : IxGeoItemStyle
	{
		public XmlElement m_StyleElement;
		protected string m_Id;
		protected string m_Name;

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

		public string StandardIconPath
		{
			get
			{
				// The first href anywhere under the style; "" when there is none.
				XmlNodeList iconpath = m_StyleElement.GetElementsByTagName("href");
				return (iconpath.Count > 0) ? iconpath[0].InnerText : "";
			}
		}

		public IxGeoItemStyle Clone()
		{
			// The new object shares the same template element rather than a copy of it.
			return new GeoItemStyle(m_Id, m_Name, m_StyleElement);
		}

		public XmlElement createFixStyle(XmlDocument xmlDoc)
		{
			return createStyleNode(xmlDoc);
		}

		public XmlElement createStyleNode(XmlDocument xmlDoc)
		{
			// ImportNode makes a deep copy owned by xmlDoc, so it can be appended there and the
			// template keeps its own attributes. RemoveAllAttributes then leaves id as the only
			// attribute.
			XmlElement style = (XmlElement)xmlDoc.ImportNode(m_StyleElement, true);
			style.RemoveAllAttributes();
			style.SetAttribute("id", m_Id);
			return style;
		}

		public XmlElement updateStyleNode(XmlDocument xmlDoc)
		{
			// Same copy as createStyleNode, but with targetId instead of id.
			XmlElement style = (XmlElement)xmlDoc.ImportNode(m_StyleElement, true);
			style.RemoveAllAttributes();
			style.SetAttribute("targetId", m_Id);
			return style;
		}
	}
}
