/*
 * Holds a geographic point and converts it to and from KML coordinate text, reading
 * "lon,lat[,alt]" and always writing all three values. The static helpers split a white-space
 * separated coordinate vector into points and join points back into one. They also test whether
 * two point lists overlap, by an even-odd ray cast of each list's points against the other list
 * taken as a polygon.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// A position in degrees (altitude in metres). Its KML text is "lon,lat,alt"; a KML coordinate
    /// vector holds such texts separated by white space.
    /// </summary>
    public class GPSData : IxGpsData
    {
        /// <summary>
        /// Both parsing and formatting use the invariant culture, which keeps '.' as the decimal
        /// separator, so text written under any locale reads back.
        /// </summary>
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;

        public GPSData()
        {
        }

        public GPSData(double lat, double lon, double alt)
        {
            Lat = lat;
            Lon = lon;
            Alt = alt;
        }

        public GPSData(GPSData gps)
            : this(gps.Lat, gps.Lon, gps.Alt)
        {
        }

        public GPSData(string kml)
        {
            // When the text holds only two values, Alt stays 0. When it holds fewer than two,
            // indexing values[1] throws IndexOutOfRangeException.
            string[] values = kml.Split(',');
            Lon = double.Parse(values[0], m_Ci);
            Lat = double.Parse(values[1], m_Ci);
            if (values.Length > 2)
            {
                Alt = double.Parse(values[2], m_Ci);
            }
        }

        public double Lat { get; set; }
        public double Lon { get; set; }
        public double Alt { get; set; }

        public string ToKmlString()
        {
            return Lon.ToString(m_Ci) + "," + Lat.ToString(m_Ci) + "," + Alt.ToString(m_Ci);
        }

        public string toKmlString()
        {
            return ToKmlString();
        }

        public bool isWestOf(GPSData gps)
        {
            return Lon < gps.Lon;
        }

        public static GPSData operator -(GPSData a, GPSData b)
        {
            return new GPSData(a.Lat - b.Lat, a.Lon - b.Lon, a.Alt - b.Alt);
        }

        public static IEnumerable<GPSData> convertKmlVector(string kml)
        {
            // A null separator array splits on any white space. Dropping empty entries keeps
            // repeated spaces or line breaks between tuples from making empty points.
            return kml.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(t => new GPSData(t)).ToList();
        }

        public static IEnumerable<GPSData> convertKmlVector(IEnumerable<string> kml)
        {
            return kml.SelectMany(convertKmlVector).ToList();
        }

        public static IEnumerable<IxGpsData> convertToInterface(IEnumerable<GPSData> gps)
        {
            return gps.Cast<IxGpsData>().ToList();
        }

        public static string toKmlVector(IEnumerable<string> kml)
        {
            return string.Join(" ", kml.ToArray());
        }

        public static string toKmlVector(IEnumerable<GPSData> gps)
        {
            return toKmlVector(gps.Select(g => g.ToKmlString()));
        }

        /// <summary>
        /// True when a point of either list lies inside the polygon the other list closes.
        /// </summary>
        public static bool Intersecting(IEnumerable<GPSData> a, IEnumerable<GPSData> b)
        {
            // An empty or one-point list never contains a point, so it intersects nothing.
            return b.Any(p => inside(p, a.ToList())) || a.Any(p => inside(p, b.ToList()));
        }

        private static bool inside(GPSData p, List<GPSData> polygon)
        {
            bool result = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                // An edge counts when it straddles p's latitude and meets that latitude west of p,
                // and each such edge flips the result. A horizontal edge fails the first test, so
                // the division never runs on it. Example: a point inside a square crosses only the
                // west edge and ends true.
                if (((polygon[i].Lat < p.Lat) != (polygon[j].Lat < p.Lat)) &&
                    (polygon[i].Lon + (p.Lat - polygon[i].Lat) / (polygon[j].Lat - polygon[i].Lat) * (polygon[j].Lon - polygon[i].Lon) < p.Lon))
                {
                    result = !result;
                }
            }
            return result;
        }
    }
}
