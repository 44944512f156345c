/*
 * Holds one latitude/longitude/altitude triple and converts it to and from KML coordinate text,
 * both as single "lon,lat,alt" tuples and as white-space separated vectors of them. All parsing
 * and formatting use the invariant culture, so the decimal separator is always "." whatever the
 * machine's culture. The static helpers build their lists eagerly. Intersecting uses an even-odd
 * ray test over the vertices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// One position; its KML text is "lon,lat,alt", and a KML coordinate vector is such texts
	/// separated by white space.
	/// </summary>
	public class GPSData : IxGpsData
	{
		/// <summary>
		/// Shared by parsing and formatting, so text written by ToKmlString always parses back in
		/// the string constructor.
		/// </summary>
		private static CultureInfo m_CI = CultureInfo.InvariantCulture;

		public GPSData(double lat, double lon, double alt)
		{
			Lat = lat;
			Lon = lon;
			Alt = alt;
		}

		public GPSData(string kml)
		{
			// Needs at least two fields, lon first. "8.5,47.3,400" gives Lon 8.5, Lat 47.3, Alt
			// 400; with "8.5,47.3" Alt stays 0, and fewer than two fields fails at parts[1].
			string[] parts = kml.Split(',');
			Lon = double.Parse(parts[0], m_CI);
			Lat = double.Parse(parts[1], m_CI);
			if (parts.Length > 2)
				Alt = double.Parse(parts[2], m_CI);
		}

		public double Lat { get; set; }
		public double Lon { get; set; }
		public double Alt { get; set; }

		public string ToKmlString()
		{
			// Always writes all three values, so "8.5,47.3" read in comes back out as
			// "8.5,47.3,0".
			return Lon.ToString(m_CI) + "," + Lat.ToString(m_CI) + "," + Alt.ToString(m_CI);
		}

		public static IEnumerable<GPSData> convertKmlVector(string kml)
		{
			// A null separator array splits on any white space, and RemoveEmptyEntries drops runs
			// of spaces or line breaks, so a blank string gives an empty list. ToList parses
			// everything here, so a bad tuple throws in this call.
			return kml.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(t => new GPSData(t)).ToList();
		}

		public static IEnumerable<GPSData> convertKmlVector(IEnumerable<string> kml)
		{
			return kml.SelectMany(convertKmlVector).ToList();
		}

		public static string toKmlVector(IEnumerable<string> kml)
		{
			return string.Join(" ", kml);
		}

		public static string toKmlVector(IEnumerable<GPSData> gps)
		{
			return toKmlVector(gps.Select(g => g.ToKmlString()));
		}

		public static IEnumerable<IxGpsData> convertToInterface(IEnumerable<GPSData> gps)
		{
			return gps.Cast<IxGpsData>().ToList();
		}

		/// <summary>
		/// True when a point of either list lies inside the polygon the other list closes.
		/// </summary>
		public static bool Intersecting(IEnumerable<GPSData> a, IEnumerable<GPSData> b)
		{
			// The points of b are tested against a first; Any stops at the first point found
			// inside.
			return b.Any(p => inside(p, a.ToList())) || a.Any(p => inside(p, b.ToList()));
		}

		private static bool inside(GPSData p, List<GPSData> polygon)
		{
			bool result = false;
			// j trails i by one and starts at the last vertex, so the closing edge from the last
			// point back to the first is tested too.
			for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
			{
				GPSData a = polygon[i], b = polygon[j];
				// The first test needs the edge to straddle p's latitude, which also means b.Lat
				// differs from a.Lat, so the division is never by zero; the second asks whether
				// the crossing lies west of p. Example: a square with corners at Lat/Lon 0 and 2
				// and p at (1,1): only the side at Lon 0 crosses west of p, so result flips once
				// to true.
				if (((a.Lat < p.Lat) != (b.Lat < p.Lat)) && (a.Lon + (p.Lat - a.Lat) / (b.Lat - a.Lat) * (b.Lon - a.Lon) < p.Lon))
					result = !result;
			}
			// An odd number of crossings means inside; an empty polygon never loops and gives
			// false.
			return result;
		}
	}
}
