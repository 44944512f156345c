/*
 * Reads and writes two KML parts of an item or view: LOD holds the bounds and limits of a Region
 * element, and GeoCameraData holds a LookAt camera position. Each class parses its element in the
 * constructor and builds a new element from the stored values on request. Numbers go through the
 * invariant culture both ways, so "12.5" reads and writes the same on any machine locale. Tags the
 * classes do not know are ignored, and missing tags keep the field defaults.
 */
using System;
using System.Globalization;
using System.Xml;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// Level of detail of an item or view: the bounds and limits of a KML Region element.
	/// </summary>
	public class LOD : IxLevelOfDetail
	{
		private static IFormatProvider m_Provi = CultureInfo.InvariantCulture;
		/// <summary>
		/// The position of each tag is its index in m_Box, and CreateRegion writes the tags in this
		/// order.
		/// </summary>
		private static readonly string[] m_BoxTags = { "north", "south", "east", "west", "minAltitude", "maxAltitude" };
		private static readonly string[] m_LodTags = { "minLodPixels", "maxLodPixels", "minFadeExtent", "maxFadeExtent" };

		/// <summary>
		/// These are the values kept for tags the Region does not contain: bounds 0, altitudes and
		/// Lod limits -1.
		/// </summary>
		private double[] m_Box = { 0, 0, 0, 0, -1, -1 };
		private double[] m_Lod = { -1, -1, -1, -1 };
		private string m_AltitudeMode = "";

		public LOD(XmlElement RegionElement)
		{
			foreach (XmlNode node in RegionElement.GetElementsByTagName("*"))
			{
				int i = Array.IndexOf(m_BoxTags, node.Name);
				int j = Array.IndexOf(m_LodTags, node.Name);
				if (i >= 0)
					m_Box[i] = Convert.ToDouble(node.InnerText, m_Provi);
				else if (j >= 0)
					m_Lod[j] = Convert.ToDouble(node.InnerText, m_Provi);
				else if (node.Name == "altitudeMode")
					m_AltitudeMode = node.InnerText;
			}
		}

		public XmlElement CreateRegion(XmlDocument document)
		{
			XmlElement region = document.CreateElement("Region");
			XmlElement box = document.CreateElement("LatLonAltBox");
			XmlElement lod = document.CreateElement("Lod");
			// Every tag is written, even those missing from the source. For example, a Region read
			// without a Lod part gets a Lod with four -1 values.
			for (int i = 0; i < m_BoxTags.Length; i++)
				box.AppendChild(document.CreateElement(m_BoxTags[i])).InnerText = m_Box[i].ToString(m_Provi);
			box.AppendChild(document.CreateElement("altitudeMode")).InnerText = m_AltitudeMode;
			for (int i = 0; i < m_LodTags.Length; i++)
				lod.AppendChild(document.CreateElement(m_LodTags[i])).InnerText = m_Lod[i].ToString(m_Provi);
			region.AppendChild(box);
			region.AppendChild(lod);
			return region;
		}
	}

	/// <summary>
	/// A camera position, read from and written to a KML LookAt element.
	/// </summary>
	public class GeoCameraData : IxGeoCameraData
	{
		private static IFormatProvider m_Provi = CultureInfo.InvariantCulture;

		public double _longitude;
		public double _latitude;
		public double _altitude;
		public double _heading;
		public double _tilt;
		public double _range;
		public string _altitudeMode = "";

		public GeoCameraData()
		{
		}

		/// <summary>
		/// GeoItemProperties.CameraInfo uses this copy, so the item keeps its own camera values.
		/// </summary>
		public GeoCameraData(IxGeoCameraData data)
		{
			_longitude = data.Lon;
			_latitude = data.Lat;
			_altitude = data.Alt;
			_heading = data.Head;
			_tilt = data.Tilt;
			_range = data.Range;
			_altitudeMode = data.AltMode;
		}

		public GeoCameraData(XmlElement element)
		{
			// Unlike LOD, only direct children are read, so tags nested deeper are skipped.
			// Missing tags leave the field at 0, or the mode empty.
			foreach (XmlNode node in element.ChildNodes)
			{
				switch (node.Name)
				{
					case "longitude": _longitude = Convert.ToDouble(node.InnerText, m_Provi); break;
					case "latitude": _latitude = Convert.ToDouble(node.InnerText, m_Provi); break;
					case "altitude": _altitude = Convert.ToDouble(node.InnerText, m_Provi); break;
					case "heading": _heading = Convert.ToDouble(node.InnerText, m_Provi); break;
					case "tilt": _tilt = Convert.ToDouble(node.InnerText, m_Provi); break;
					case "range": _range = Convert.ToDouble(node.InnerText, m_Provi); break;
					case "altitudeMode": _altitudeMode = node.InnerText; break;
				}
			}
		}

		/// <summary>
		/// This writes the same tag names the element constructor reads, so the output can be
		/// parsed back by it.
		/// </summary>
		public XmlElement CreateLookAt(XmlDocument document)
		{
			XmlElement lookAt = document.CreateElement("LookAt");
			lookAt.AppendChild(document.CreateElement("longitude")).InnerText = _longitude.ToString(m_Provi);
			lookAt.AppendChild(document.CreateElement("latitude")).InnerText = _latitude.ToString(m_Provi);
			lookAt.AppendChild(document.CreateElement("altitude")).InnerText = _altitude.ToString(m_Provi);
			lookAt.AppendChild(document.CreateElement("heading")).InnerText = _heading.ToString(m_Provi);
			lookAt.AppendChild(document.CreateElement("tilt")).InnerText = _tilt.ToString(m_Provi);
			lookAt.AppendChild(document.CreateElement("range")).InnerText = _range.ToString(m_Provi);
			lookAt.AppendChild(document.CreateElement("altitudeMode")).InnerText = _altitudeMode;
			return lookAt;
		}

		public double Lon { get { return _longitude; } }
		public double Lat { get { return _latitude; } }
		public double Alt { get { return _altitude; } }
		public double Head { get { return _heading; } }
		public double Tilt { get { return _tilt; } }
		public double Range { get { return _range; } }
		public string AltMode { get { return _altitudeMode; } }
	}
}
