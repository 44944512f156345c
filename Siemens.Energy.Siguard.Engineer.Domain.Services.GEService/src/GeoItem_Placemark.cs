using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// A placemark at the item's first coordinate. The subclasses draw another geometry in the
	/// placemark; update replaces the geometry by its id.
	/// </summary>
	public class GeoItem_Placemark : GeoItem
	{
		public GeoItem_Placemark(IxGeoItemProperties prop, IxGeoItemType ItemType) : base(prop, ItemType)
		{
		}

		public override XmlElement build(XmlDocument kmlDoc)
		{
			return create(kmlDoc);
		}

		public override XmlElement create(XmlDocument kmlDoc)
		{
			XmlElement placemark = createPlacemark(kmlDoc);
			XmlElement geometry = createGeometry(kmlDoc);
			geometry.SetAttribute("id", "GeometryOfElement" + _properties.Id);
			placemark.AppendChild(geometry);
			_LastUpdate = DateTime.Now;
			_valid = true;
			_created = true;
			return placemark;
		}

		public override XmlElement update(XmlDocument kmlDoc)
		{
			XmlElement placemark = updatePlacemark(kmlDoc);
			XmlElement geometry = createGeometry(kmlDoc);
			geometry.SetAttribute("targetId", "GeometryOfElement" + _properties.Id);
			placemark.AppendChild(geometry);
			_LastUpdate = DateTime.Now;
			_valid = true;
			return placemark;
		}

		public override XmlElement delete(XmlDocument kmlDoc)
		{
			_LastUpdate = DateTime.Now;
			_created = false;
			return deletePlacemark(kmlDoc);
		}

		protected virtual XmlElement createGeometry(XmlDocument kmlDoc)
		{
			XmlElement point = kmlDoc.CreateElement("Point");
			XmlElement coordinates = kmlDoc.CreateElement("coordinates");
			coordinates.InnerText = GPSData.toKmlVector(_GpsData.Take(1));
			point.AppendChild(coordinates);
			return point;
		}

		/// <summary>
		/// A polygon clamped to the ground, closed by its first position.
		/// </summary>
		protected XmlElement createPolygon(XmlDocument kmlDoc, List<GPSData> ring)
		{
			XmlElement polygon = kmlDoc.CreateElement("Polygon");
			polygon.AppendChild(kmlDoc.CreateElement("tessellate")).InnerText = "1";
			polygon.AppendChild(kmlDoc.CreateElement("altitudeMode")).InnerText = "clampToGround";
			XmlElement linearRing = (XmlElement)polygon.AppendChild(kmlDoc.CreateElement("outerBoundaryIs")).AppendChild(kmlDoc.CreateElement("LinearRing"));
			linearRing.AppendChild(kmlDoc.CreateElement("coordinates")).InnerText = GPSData.toKmlVector(ring.Concat(ring.Take(1)));
			return polygon;
		}

		/// <summary>
		/// The position the given distances (in meters, north and east) away from centre.
		/// </summary>
		protected static GPSData offset(GPSData centre, double north, double east)
		{
			const double EarthRadius = 6371000.0;
			double lat = centre.Lat + north / EarthRadius * 180.0 / Math.PI;
			double lon = centre.Lon + east / (EarthRadius * Math.Cos(centre.Lat * Math.PI / 180.0)) * 180.0 / Math.PI;
			return new GPSData(lat, lon, centre.Alt);
		}
	}

	/// <summary>
	/// A line through all coordinates of the item.
	/// </summary>
	public class GeoItem_Line : GeoItem_Placemark
	{
		public GeoItem_Line(IxGeoItemProperties prop, IxGeoItemType ItemType) : base(prop, ItemType)
		{
		}

		protected override XmlElement createGeometry(XmlDocument kmlDoc)
		{
			XmlElement line = kmlDoc.CreateElement("LineString");
			line.AppendChild(kmlDoc.CreateElement("tessellate")).InnerText = "1";
			line.AppendChild(kmlDoc.CreateElement("coordinates")).InnerText = GPSData.toKmlVector(_GpsData);
			return line;
		}
	}

	/// <summary>
	/// A 10 m by 10 m square around the item's first coordinate.
	/// </summary>
	public class GeoItem_Rect : GeoItem_Placemark
	{
		private const double m_Width = 10.0;
		private const double m_Height = 10.0;

		public GeoItem_Rect(IxGeoItemProperties prop, IxGeoItemType ItemType) : base(prop, ItemType)
		{
		}

		protected override XmlElement createGeometry(XmlDocument kmlDoc)
		{
			List<GPSData> ring = new List<GPSData>();
			foreach (GPSData centre in _GpsData.Take(1))
			{
				ring.Add(offset(centre, m_Height / 2, -m_Width / 2));
				ring.Add(offset(centre, -m_Height / 2, -m_Width / 2));
				ring.Add(offset(centre, -m_Height / 2, m_Width / 2));
				ring.Add(offset(centre, m_Height / 2, m_Width / 2));
			}
			return createPolygon(kmlDoc, ring);
		}
	}

	/// <summary>
	/// A circle around the item's first coordinate; the item type's geometry gives Radius (meters)
	/// and Details, the number of points per kilometer of circumference (at least 25 points).
	/// </summary>
	public class GeoItem_Circle : GeoItem_Placemark
	{
		private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
		private double m_Radius;
		private double m_Details;

		public GeoItem_Circle(IxGeoItemProperties prop, IxGeoItemType ItemType) : base(prop, ItemType)
		{
			m_Radius = double.Parse(ItemType.Properties.GeometryProperties["Radius"], m_Ci);
			m_Details = double.Parse(ItemType.Properties.GeometryProperties["Details"], m_Ci);
		}

		protected override XmlElement createGeometry(XmlDocument kmlDoc)
		{
			List<GPSData> ring = new List<GPSData>();
			int count = (int)Math.Max(25, 2 * Math.PI * m_Radius * m_Details / 1000);
			foreach (GPSData centre in _GpsData.Take(1))
			{
				for (int i = 0; i < count; i++)
				{
					double angle = 2 * Math.PI * i / count;
					ring.Add(offset(centre, m_Radius * Math.Cos(angle), m_Radius * Math.Sin(angle)));
				}
			}
			return createPolygon(kmlDoc, ring);
		}
	}
}
