/*
 * Chooses which of several range-based element styles applies to an item as measurement values
 * arrive, and writes that choice out as XML. The constructor starts on the element whose Id equals
 * the default state, or on no element if none matches. Each update picks the first element, in
 * list order, whose range contains the value. createStyleNode and updateStyleNode then emit the
 * chosen element's XML under this object's id, while createFixStyle emits every element at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	public class GeoItemStyle_State : IxGeoItemStyle
	{     

		/// <summary>
		/// Holds the element styles in the order given; this order decides which one wins when
		/// ranges overlap.
		/// </summary>
		private List<GeoItemStyle_StateElement> m_StateStyles = new List<GeoItemStyle_StateElement>();
		public GeoItemStyle_StateElement m_CurrentStyle;
		/// <summary>
		/// Starts at 5, so a first update with the value 5 is treated as unchanged and does not
		/// reselect the style.
		/// </summary>
		private double m_currentValue;
		private string m_Id;
		private string m_defaultState = "";

		public IxGeoItemStyle Clone()
		{
			// The copy gets its own list holding the same element objects, and it starts again at
			// the default state rather than the current style.
			IxGeoItemStyle c = new GeoItemStyle_State(m_Id, m_StateStyles, m_defaultState);
			return c;
		}

		public GeoItemStyle_State(string id, IEnumerable<GeoItemStyle_StateElement> StateStyles, string DefaultState)
		{
			m_Id = id;
			m_currentValue = 5;
			m_defaultState = DefaultState;
			m_StateStyles.AddRange(StateStyles);
			if (m_StateStyles.Count() > 0)
			{
				foreach (GeoItemStyle_StateElement style in m_StateStyles)
                {
					if (style.Id == m_defaultState)
                    {
						m_CurrentStyle = style;
						break;
                    }
                }
			}
		}

		public static int No = 0;

		public static System.Collections.Hashtable hashtTable4colors_not_2_be_overridden = new System.Collections.Hashtable();
		
		public bool OnMeasurementUpdate(long value)
		{
			return OnMeasurementUpdate(Convert.ToDouble(value));
		}
		public bool OnMeasurementUpdate(bool value)
		{
			return OnMeasurementUpdate(Convert.ToDouble(value));
		}
		public bool OnMeasurementUpdate(int value)
		{
			return OnMeasurementUpdate(Convert.ToDouble(value));
		}
		public bool OnMeasurementUpdate(double value)
		{
			bool returnValue = true;

			if (m_currentValue != value)
			{
				m_currentValue = value;
				// If no element contains the value, the current style stays as it was.
				foreach (GeoItemStyle_StateElement item in m_StateStyles)
				{
					if (item.hasValue(m_currentValue))
					{
						if (m_CurrentStyle != item)
						{
							m_CurrentStyle = item;
							returnValue = true;
						}
						break;
					}
				}
			}

			return returnValue;
		}



		public XmlElement createFixStyle(XmlDocument xmlDoc)
		{
			XmlElement retElement = xmlDoc.CreateElement("StyleSet");

			foreach (GeoItemStyle_StateElement mystyle in m_StateStyles)
			{
				XmlElement StyleElement = mystyle.createFixStyle(xmlDoc);
				// The id joins the two ids with no separator, e.g. "pump" and "On" give "pumpOn".
				StyleElement.SetAttribute("id", m_Id + mystyle.Id);
				retElement.AppendChild(StyleElement);
			}


			return retElement;
		}


		public XmlElement createStyleNode(XmlDocument xmlDoc)
		{
			XmlElement StyleElement = xmlDoc.CreateElement("Style");
			lock (m_StateStyles)
			{
				// With no current style, the result is an empty "Style" element without an id.
				if (m_CurrentStyle != null)
				{
					StyleElement = m_CurrentStyle.createStyleNode(xmlDoc);
					StyleElement.SetAttribute("id", m_Id); // overriding old attribute value
				}
			}
			return StyleElement;
		}

		public XmlElement updateStyleNode(XmlDocument xmlDoc)
		{
			XmlElement StyleElement = xmlDoc.CreateElement("Style");
			if (m_CurrentStyle != null)
			{
				StyleElement = m_CurrentStyle.updateStyleNode(xmlDoc);
				// Update nodes carry the id as "targetId", not "id" as in createStyleNode.
				StyleElement.SetAttribute("targetId", m_Id); // overriding old attribute value
			}
			return StyleElement;
		}


		public string Id
		{
			get { return m_Id; }
		}


		public string StandardIconPath
		{
			// Reads the icon of the default-state element, not of the current style, and gives ""
			// when no element has the default id.
			get
			{
				IxGeoItemStyle cur;
				foreach (IxGeoItemStyle style in m_StateStyles)
				{
					if (style.Id == m_defaultState)
                    {
						cur = style;
						return cur.StandardIconPath;
					}
				}
				return "";
			}
		}


	}
}
