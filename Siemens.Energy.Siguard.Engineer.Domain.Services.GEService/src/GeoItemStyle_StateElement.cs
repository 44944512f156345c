/*
 * Pairs a style with a numeric range so a state style can test whether a measurement falls inside
 * it.
 */
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;
using System.Xml;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	public class GeoItemStyle_StateElement : GeoItemStyle, IxGeoItemStyle
	{
		private double m_ValueMin;
		private bool m_MinIn;
		private double m_ValueMax;
		private bool m_MaxIn;

		public GeoItemStyle_StateElement(string id, double max, bool maxIn, double min, bool minIn, XmlElement styleElement)
			: base(id, "", styleElement)
		{
			m_MaxIn = maxIn;
			m_MinIn = minIn;
			m_ValueMax = max;
			m_ValueMin = min;
		}

		/// <summary>
		/// Each bound is inclusive or exclusive on its own, e.g. min 0 inclusive and max 10
		/// exclusive accepts 0 but rejects 10.
		/// </summary>
		public bool hasValue(double value)
		{
			if (m_MinIn && m_MaxIn)
			{
				if (value <= m_ValueMax && value >= m_ValueMin)
					return true;
			}
			else if (m_MinIn)
			{
				if (value < m_ValueMax && value >= m_ValueMin)
					return true;
			}
			else if (m_MaxIn)
			{
				if (value <= m_ValueMax && value > m_ValueMin)
					return true;
			}
			else
			{
				if (value < m_ValueMax && value > m_ValueMin)
					return true;
			}
			return false;
		}

		public string StandardIconPath
		{
			get
			{
				// Returns the text of the first "href" element in the style XML, or "" when there
				// is none.
				if (m_StyleElement != null)
				{
					XmlNodeList iconpath = m_StyleElement.GetElementsByTagName("href");
					if (iconpath.Count > 0)
					{
						return iconpath[0].InnerText;
					}
				}
				return "";
			}
		}
	}
}
