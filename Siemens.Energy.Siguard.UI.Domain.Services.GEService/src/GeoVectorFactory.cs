/*
 * Builds geographic shapes as GPSData point lists or as KML coordinate text: circle sectors,
 * rectangles, squares, circles, line buffers, dashed lines, raised polygons, convex hulls and
 * small split polygons. Every member is static. Metre distances become degree offsets through a
 * latitude-dependent earth radius (EarthRadius), and longitude offsets are also divided by
 * cos(latitude). Circles and squares are passed to GeoVectorCircle.CirclePoints, rectangle
 * rotation to GeoVectorCircle.RotPoint, and text output to GPSData.toKmlVector and toKmlString.
 * getLength, getHeading and moveGps are the measuring core that drawBrokenLine and createWidth use
 * to step along segments; no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoVectorFactory  
    {
        /// <summary>
        /// Private so the class can't be instantiated; callers use the static members.
        /// </summary>
        private GeoVectorFactory() { }
        
        /// <summary>
        /// Returns KML coordinate text for points on an arc around center, all at altitude 0, each
        /// written as lon,lat,alt and followed by a space. The first point, at DegreeEnd, is
        /// written through toKmlString; the loop then walks from DegreeStart towards DegreeEnd.
        /// </summary>
        public static String drawCircleSector(GPSData center, double radius, double detail, double DegreeStart, double DegreeEnd, double heading)
        {
            System.Text.StringBuilder str = new StringBuilder();
            double u = radius * 2 * Math.PI;
            // The point count grows with the circumference and with the angular span. Example:
            // radius 10 m and detail 1 give u = 62.83 and u*detail/10 = 6.28, so Max picks 25;
            // 25/2*π = 39.27, and a span of 90 gives 3534 after truncation to int. A span of zero
            // or less gives a count of zero or less, so the loop adds no points.
            int anzahl = (int)(Math.Max(25, u * detail / 10)/2*Math.PI * (DegreeEnd - DegreeStart)); //10 ist die Detailkonstante
            double angle = DegreeEnd;
            // The radius in metres as degrees of latitude and of longitude at the centre.
            double radiusLat = radius / EarthRadius(center.Lat) * 180 / Math.PI;
            // A degree of longitude covers fewer metres away from the equator, so the same radius
            // needs more degrees of longitude; at latitude 60 radiusLon is twice radiusLat.
            double radiusLon = radiusLat / Math.Cos(ConvertDegreeToRadiant(center.Lat));
            GPSData dataPoint = new GPSData();
            dataPoint.Lat = center.Lat + Math.Sin(angle) * radiusLat;
            dataPoint.Lon = center.Lon + Math.Cos(angle) * radiusLon;
            dataPoint.Alt = 0;
            str.Append(dataPoint.toKmlString());
            str.Append(" ");
            angle = 0;
            // i stops at anzahl - 1, so DegreeEnd itself appears only in the point written before
            // the loop.
            for (int i = 0; i < anzahl; i++)
            {
                // Pass i takes the i-th of anzahl equal steps from the start towards the end.
                angle = DegreeStart + (DegreeEnd - DegreeStart) * i / anzahl ;
                dataPoint = new GPSData();
                dataPoint.Lat = center.Lat + Math.Sin(angle) * radiusLat;
                dataPoint.Lon = center.Lon + Math.Cos(angle) * radiusLon;
                dataPoint.Alt = 0;
                // The invariant culture keeps '.' as the decimal separator whatever the machine's
                // locale, which KML coordinate text needs.
                str.Append(dataPoint.Lon.ToString(System.Globalization.CultureInfo.InvariantCulture));
                str.Append(",");
                str.Append(dataPoint.Lat.ToString(System.Globalization.CultureInfo.InvariantCulture));
                str.Append(",");
                str.Append(dataPoint.Alt.ToString(System.Globalization.CultureInfo.InvariantCulture));
                str.Append(" ");
            }
            return str.ToString();
        }

        /// <summary>
        /// Drehstabmodel zur berechnung des Erdradius in Abhängigkeit des darzustellenden Breitengrades als Mittelwert
        /// </summary>
        /// <param name="latitude">BreitenGrad des darzustelledend en punktes</param>
        /// <returns>EarthRadius in Metern</returns>
        private static double EarthRadius(double latitude)
        {
            // A linear blend between the equatorial radius at latitude 0 and the polar radius at
            // 90; Abs makes southern latitudes match northern ones. Example: latitude 45 gives
            // (6378137*45 + 6356752*45)/90 = 6367444.5 m.
            return ((6378137 * (90 - Math.Abs(latitude))) + (6356752 * Math.Abs(latitude))) / 90;
        }

        /// <summary>
        /// Rechnet das Geogradmaß in das Bgmaß um
        /// </summary>
        /// <param name="deg">Winkel in Degree</param>
        /// <returns>Winkel im BGMAß</returns>
        private static double ConvertDegreeToRadiant(double deg)
        {
            return deg * System.Math.PI / 180;
        }
        /// <summary>
        /// berechnet aus einem Punkt mit der Höhe,Breite und dem Winkel, welcher für die ausrichtung des Rechtecks benötigt wird.
        /// (Start oben links Rechts im Uhrzeigersinn )
        /// </summary>
        /// <param name="center">Mittelpunkt des Rechtecks</param>
        /// <param name="aMeter">Breite des Rechtecks in Meter</param>
        /// <param name="bMeter">Höhe des Rechtecks in Metern</param>
        /// <param name="heading">Winkel in Grad</param>
        public static IList<GPSData> DrawRect(GPSData center, double aMeter, double bMeter, double heading)
        {
            List<GPSData> list = new List<GPSData>();
            //berechnen des darzustellenden Erdradius
            // Half extents in degrees: x of longitude along the centre's parallel, y of latitude.
            double x = aMeter / 2 / (EarthRadius(center.Lat) * Math.Cos(ConvertDegreeToRadiant(center.Lat ))) * 180 / Math.PI;
            double y = bMeter / 2 / EarthRadius(center.Lat) * 180 / Math.PI;
            double alt = center.Alt;
            // topleft is not a position but the half extents: its Lat holds y and its Lon holds x,
            // in the latitude, longitude, altitude constructor order also used in move. Example:
            // aMeter 100 at latitude 0 gives x = 50/6378137*180/π ≈ 0.000449 degrees.
            GPSData topleft = new GPSData(y, x, alt);

            // Corners named top take center.Lat minus the half height and those named bottom add
            // it; corners named left subtract the half width in longitude and those named right
            // add it. All four take the centre's altitude.
            double xTopLeft = center.Lon - topleft.Lon;
            double yTopLeft = center.Lat - topleft.Lat;
            double altTopLeft = center.Alt;

            double xBottomLeft = center.Lon - topleft.Lon;
            double yBottomLeft = center.Lat + topleft.Lat;
            double altBottomLeft = center.Alt;

            double xBottomRight = center.Lon + topleft.Lon;
            double yBottomRight = center.Lat + topleft.Lat;
            double altBottomRight = center.Alt;

            double xTopRight = center.Lon + topleft.Lon;
            double yTopRight = center.Lat - topleft.Lat;
            double altTopRight = center.Alt;

            GPSData loTopLeft = new GPSData(yTopLeft, xTopLeft, altTopLeft);
            GPSData loBottomLeft = new GPSData(yBottomLeft, xBottomLeft, altBottomLeft);
            GPSData loBottomRight = new GPSData(yBottomRight, xBottomRight, altBottomRight);
            GPSData loTopRight = new GPSData(yTopRight, xTopRight, altTopRight);

            // The corners are turned clockwise by heading about the centre.
            GeoVectorCircle.SphericalXyz axis = new GeoVectorCircle.SphericalXyz(ConvertDegreeToRadiant(center.Lon), ConvertDegreeToRadiant(center.Lat));
            // The array holds the same GPSData references as the four locals, so setting Lat and
            // Lon here changes the corners that are added to the list below. Altitude is not
            // touched and stays at the centre's.
            foreach (GPSData corner in new[] { loTopLeft, loBottomLeft, loBottomRight, loTopRight })
            {
                GPSData turned = GeoVectorCircle.RotPoint(axis, new GeoVectorCircle.SphericalXyz(ConvertDegreeToRadiant(corner.Lon), ConvertDegreeToRadiant(corner.Lat)), -ConvertDegreeToRadiant(heading));
                corner.Lat = turned.Lat;
                corner.Lon = turned.Lon;
            }

            // The corners are added in the order top-left, bottom-left, bottom-right, top-right.
            list.Add(loTopLeft);
            list.Add(loBottomLeft);
            list.Add(loBottomRight);
            list.Add(loTopRight);

            return list;
        }

        public static IList<GPSData> DrawSquare(GPSData centre, double sideLengthInMeter)
        {
            
            // A square's corners lie on its circumcircle, whose radius is half the diagonal: a 10
            // m side gives √2*10/2 ≈ 7.07 m. CirclePoints is asked for 4 points with a starting
            // angle of 45.
            double radius = Math.Sqrt(2) * sideLengthInMeter / 2;
            int anz = 4;
            double winkel = 45; 

            List<GPSData> circle = GeoVectorCircle.CirclePoints(centre, radius, anz, winkel);
            return circle;
        }

        public static IList<GPSData> DrawLine(GPSData centreA, GPSData centreB, double widthInMeter)
        {
            double radius = widthInMeter / 2;
            double u = radius * 2 * Math.PI;
            double detail = 0.1;
            // With detail fixed at 0.1 the count is u/10000. That stays below 25 until the
            // circumference passes 250000 m, so ordinary widths give 25 points per circle.
            int num = (int)Math.Max(25, u * detail / 1000);
            double winkel = 0;
           
            IList<GPSData> circleA  = GeoVectorCircle.CirclePoints(centreA, radius, num, winkel);
            IList<GPSData> circleB = GeoVectorCircle.CirclePoints(centreB, radius, num, winkel);

            // The result is circleA's points followed by circleB's; 4 is only the initial
            // capacity, and the list grows as needed.
            List<GPSData> points = new List<GPSData>(4);
            points.AddRange(circleA);
            points.AddRange(circleB);          

            return points;
        }

        public static string raisePolygone(IEnumerable<GPSData> vector, double height)
        {
            // The new list holds the same GPSData objects as vector, so the loop raises the
            // caller's points as well, and a second call adds height again.
            List<GPSData> points = new List<GPSData>(vector);
            foreach (GPSData gps in points)
            {
                gps.Alt = gps.Alt + height;
            }
            return GPSData.toKmlVector(points);
        }

        /// <summary>
        /// Splits each segment between consecutive points into dashes of length metres separated by
        /// gaps of distance metres, and returns one KML coordinate string per dash. Three flags
        /// form a small state machine per segment. While wri is set, a piece of Reststrecke length
        /// is written. While Restwrite is set, either a full dash or the tail up to the segment end
        /// is written. With both flags cleared, a gap is skipped. Example with a 10 m segment,
        /// length 3 and distance 2: piece 0–0, gap to 2, dash 2–5, gap to 7, dash 7–10, and then
        /// the counter reaches 10 and the loop ends.
        /// </summary>
        public static List<string> drawBrokenLine(IEnumerable<GPSData> vector, double length, double distance)
        {
            List<string> kmlvector = new List<string>();
            List<GPSData> list = new List<GPSData>();

            GPSData oldGPS  = null;
            GPSData gps  = null;
            double lenBetween;
            double heading;
            double lenCounter;
            bool wri;
            bool Restwrite;
            double Reststrecke=0;
            foreach (GPSData g in vector)
            {
                gps = g;
                //wenn oldgps belegt ist sind 2 koordinaten vorhanden
                if (oldGPS != null)
                {
                    //berechne länge zwischen beiden
                    lenBetween = getLength(oldGPS, gps);
                    //berechne den Heading angle 
                    heading = getHeading(oldGPS, gps);
                    //initalisiere den strechenzähler für eine Linie
                    lenCounter = 0;
                    // es soll gezeichnet werden
                    wri = true;
                    // am Ende des Stückes zählt refeststrecke
                    Restwrite = true;
                    Reststrecke = 0;

                    //solange der Strecken zwischen den 2 punkten nicht überschritten wurde
                    while (lenCounter < lenBetween)
                    {
                        // Each piece is a string of its own points.
                        list.Clear();
                        // In write mode the piece runs from lenCounter to lenCounter plus
                        // Reststrecke. Both flags are then cleared, so the next pass is a gap.
                        if (wri)
                        {
                            wri = false;
                            Restwrite = false;
                            //zeichnet den ersten anteil der strecke
                            GPSData a = moveGps(oldGPS, lenCounter, heading);
                            lenCounter = lenCounter + Reststrecke;
                            GPSData e = moveGps(oldGPS, lenCounter, heading);
                            list.Add(a);
                            list.Add(e);
                            string str = GPSData.toKmlVector(list);
                            kmlvector.Add(str);
                        }
                        else if (Restwrite)
                        {
                            // When less than one dash is left, the dash ends at the segment's end
                            // point gps itself, and lenCounter moves past lenBetween so the while
                            // loop stops. Example: with a 9 m segment, a dash of 3 and the counter
                            // at 7, 2 m remain, so Reststrecke becomes 1 and the dash runs from 7
                            // to 9.
                            if (lenBetween - lenCounter < length)
                            {
                                // berechnet die reststrecke für die letze überbelibene strecke
                                Reststrecke = length - (lenBetween - lenCounter);
                                //setzt den zeichnemodus auf wenn die letze strecke erreicht wurde    
                                wri = true;

                                Restwrite = true;
                                //zeichnet denn anfang
                                GPSData a = moveGps(oldGPS, lenCounter, heading);
                                lenCounter = lenCounter + length;
                                list.Add(a);
                                list.Add(gps);
                                string str = GPSData.toKmlVector(list);

                                kmlvector.Add(str);
                            }
                            else
                            {
                                wri = false;
                                Restwrite = false;
                                Reststrecke = 0;
                                GPSData a = moveGps(oldGPS, lenCounter, heading);
                                lenCounter = lenCounter + length;
                                GPSData e = moveGps(oldGPS, lenCounter, heading);
                                list.Add(a);
                                list.Add(e);
                                
                                string str = GPSData.toKmlVector(list);
                                kmlvector.Add(str);
                            }

                        }
                        else
                        {
                            // In gap mode the counter only moves forward, so the loop ends once
                            // the gap runs past the segment end; otherwise the next piece follows.
                            lenCounter = lenCounter + distance;
                            Restwrite = true;
                        }
                    }



                }

                    
                // Each point becomes the start of the next segment, so segments chain through the
                // sequence; with fewer than two points the if above never runs and the result is
                // empty.
                oldGPS = gps;    
            }
            return kmlvector;

        }

        public static List<string> drawDottetLine(IEnumerable<GPSData> vector, double length, double distance,double dotrad)
        {
            List<string> kmlvector = new List<string>();

            foreach (GPSData g in vector)
            {
            }
            return kmlvector;


        }
        /// <summary>
        /// Verschiebt den kompletten gpsVector in den Koordinatenmittelpunkt "newCenter"
        /// </summary>
        /// <param name="newCenter"></param>
        /// <param name="vector"></param>
        public static IEnumerable<GPSData> move(GPSData newCenter, IEnumerable<GPSData> vector)
        {
            var gps = new List<GPSData>();

            // diffCenter is newCenter minus the mean position from centerOfGps. Each point gets it
            // added to Lat, Lon and Alt in a new GPSData, so the points in vector keep their
            // values. vector is enumerated again in the loop, so it must yield the same points on
            // each pass.
            GPSData center = centerOfGps(vector);      
            GPSData diffCenter = newCenter - center ;
            
            GPSData p;
            foreach (GPSData g in vector){
                p = new GPSData(g.Lat + diffCenter.Lat, g.Lon + diffCenter.Lon, g.Alt + diffCenter.Alt);                                
                gps.Add(p);
            }
            return gps;
        }

        private static bool posOnVector(GPSData v1, GPSData v2, double Length, out GPSData position)
        {
            position = new GPSData("");
            return false;

        }

        public static GPSData centerOfGps(IEnumerable<GPSData> gpsvector)
        {
            // Returns the arithmetic mean of Lat, Lon and Alt. Each term is divided by 1000 while
            // summing and the mean is multiplied back, which leaves the value unchanged. Example:
            // latitudes 10 and 20 sum to 0.03; divided by 2 that is 0.015, and times 1000 it gives
            // 15. For an empty sequence the default-constructed GPSData is returned as it is.
            GPSData centerGPS = new GPSData() ;
            if (gpsvector.Count() >0 ){
                double _length = 0;
                double _width = 0;
                double _height = 0;
                double _num = gpsvector.Count();

                foreach (GPSData gps in gpsvector)
                {
                    _length = _length + gps.Lat/1000;
                    _width = _width + gps.Lon/1000;
                    _height = _height + gps.Alt/1000;
                }
                centerGPS.Lat = _length / _num*1000;
                centerGPS.Lon = _width / _num * 1000;
                centerGPS.Alt = _height / _num * 1000;
            }
            return centerGPS;
        }

        public static GPSData centerOfMaxGps(IEnumerable<GPSData> gpsvector)
        {
                //returnvalue
                GPSData centerGPS = new GPSData();
            // Takes the midpoint of the bounding box on each axis rather than the mean: latitudes
            // 0, 1 and 10 give 5, not 3.67. The else-if is enough because the first element starts
            // as both minimum and maximum, so a value above the maximum can't also be below the
            // minimum. An empty sequence returns the default GPSData.
            if (gpsvector.Count() >0){
                //unbeknannte
                GPSData _maxlongitude = gpsvector.ElementAt(0);
                GPSData _minlongitude = gpsvector.ElementAt(0);
                GPSData _maxlatitude = gpsvector.ElementAt(0);
                GPSData _minlatitude = gpsvector.ElementAt(0);
                GPSData _maxaltitude = gpsvector.ElementAt(0);
                GPSData _minaltitude = gpsvector.ElementAt(0);                

                foreach (GPSData gps in gpsvector)
                {
                    if (gps.Lat > _maxlatitude.Lat)
                    {
                        _maxlatitude = gps;
                    }
                    else if (gps.Lat < _minlatitude.Lat)
                    {
                        _minlatitude = gps;
                    }

                    if (gps.Lon > _maxlongitude.Lon)
                    {
                        _maxlongitude = gps;
                    }
                    else if (gps.Lon < _minlongitude.Lon)
                    {
                        _minlongitude = gps;
                    }
                    if (gps.Alt > _maxaltitude.Alt)
                    {
                        _maxaltitude = gps;
                    }
                    else if (gps.Alt < _minaltitude.Alt)
                    {
                        _minaltitude = gps;
                    }
                }

                centerGPS.Lat = (_minlatitude.Lat+_maxlatitude.Lat)/2;
                centerGPS.Lon = (_maxlongitude.Lon + _minlongitude.Lon)/2;
                centerGPS.Alt = (_maxaltitude.Alt + _minaltitude.Alt)/2;
            }
            return centerGPS;
        }

        public static List<GPSData> createSplitPolygone(IEnumerable<GPSData> gpsData)
        {
            List<GPSData> gps = new List<GPSData>();
            // With three or more points, the result is four extremes in the order lowest Lat,
            // highest Lon, highest Lat, lowest Lon. A point that is extreme on two axes appears
            // twice. One or two points go to createWidth, and an empty sequence gives an empty
            // list.
            if (gpsData.Count() > 2)
            {
                GPSData _maxleft = maxLeft(gpsData);
                GPSData _maxright = maxRight(gpsData);
                GPSData _maxtop = maxTop(gpsData);
                GPSData _maxbottom = maxBottom(gpsData);
                gps.Add(_maxleft);
                gps.Add(_maxtop);
                gps.Add(_maxright);
                gps.Add(_maxbottom);

            }
            else
            {
                gps.AddRange(createWidth(gpsData)); 
                
            }
            return gps;            
        }

        public static IList<GPSData> DrawConvexPolygonHull(IEnumerable<GPSData> gpsData)
        {
            IList<GPSData> points = new List<GPSData>();
            foreach (GPSData gps in gpsData)
            {
                points.Add(gps);
            }
            return GetConvexHullPoints(points);
        }
        private static IList<GPSData> GetConvexHullPoints(IList<GPSData> points)
        {
            // Quickhull. The points with the lowest and highest latitude split the set, and the
            // strict comparisons keep the first found on ties. BuildConvexHull is then run once
            // with the baseline in each direction, because GetDistance's sign flips with
            // direction. An empty list leaves minPoint null, so reading minPoint.Lat below throws
            // NullReferenceException.
            double? maxLat = null;
            double? minLat = null;
		    GPSData maxPoint = null;
            GPSData minPoint = null;
            GPSData newPoint;


            foreach (GPSData point in points) 
            {
			    newPoint = new GPSData(point);
                if (!maxLat.HasValue || newPoint.Lat > maxLat){
                    maxPoint = newPoint;
                    maxLat = newPoint.Lat;
                }
                 if (!minLat.HasValue || newPoint.Lat < minLat) {
                     minPoint = newPoint;
                     minLat = newPoint.Lat;
                }

            }
            // Both endpoints are copies with altitude 0 and appear in the output that way, while
            // hull points taken from the input list keep their own altitude.
            minPoint = new GPSData(minPoint.Lat, minPoint.Lon, 0);
            maxPoint = new GPSData(maxPoint.Lat, maxPoint.Lon, 0);

		    IList<GPSData> ch = new List<GPSData>();
            ch = ch.Concat(BuildConvexHull(new List<GPSData>(){minPoint, maxPoint}, points)).ToList();
            ch = ch.Concat(BuildConvexHull(new List<GPSData>(){maxPoint, minPoint}, points)).ToList();
		    IList<GPSData> retPoints = new List<GPSData>();
		    foreach (GPSData pt in ch) {
			    retPoints.Add (pt);
		    }
		    return retPoints;
	    }

        /// <summary>
        /// Returns the hull vertices from baseLine[0] to baseLine[1] on the positive side of that
        /// baseline, as a flat list of edge endpoints. A baseline with nothing beyond it comes back
        /// as its own two points, so vertices shared by two edges appear twice. Example: a baseline
        /// A–B with one point T beyond it gives [A, T, T, B]. Only the points beyond the baseline
        /// (ucPoints) are passed down, so the set shrinks at each level.
        /// </summary>
        private static IList<GPSData> BuildConvexHull(IList<GPSData> baseLine, IList<GPSData> points)
        {
            IList<GPSData> convexHullBaseLines = new List<GPSData>();
            GPSData t;
            IList<GPSData> ucPoints;

                FindMostDistantPointFromBaseLine(baseLine, points, out t, out ucPoints);

                // Recursion continues only for a found point with a nonzero latitude; otherwise
                // the baseline itself stands as a hull edge.
                if (t != null && t.Lat != 0)
                {
                    IList<GPSData> ptList = new List<GPSData>();
                    ptList.Add(baseLine[0]);
                    ptList.Add(t);
                    convexHullBaseLines = convexHullBaseLines.Concat(BuildConvexHull(ptList, ucPoints)).ToList();

                    //always add point t in between the two baselines : gives the correct order goingounter clock wise 
                    ptList = new List<GPSData>();
                    ptList.Add(t);
                    ptList.Add(baseLine[1]);
                    convexHullBaseLines = convexHullBaseLines.Concat(BuildConvexHull(ptList, ucPoints)).ToList();

                    return convexHullBaseLines;
                }
            return baseLine;            
        }

        private static void FindMostDistantPointFromBaseLine(IList<GPSData> baseLine, IList<GPSData> points, out GPSData maxPoint, out IList<GPSData> newPointsRet) 
        {

            // Only points with a positive GetDistance, strictly on one side of the baseline, are
            // kept, and the largest is reported. Points on the line or on the other side are
            // dropped. When none qualify, maxPoint is a fresh default GPSData, not null.
            double maxDist = 0;
            GPSData maxPt = new GPSData();

            IList<GPSData> newPts = new List<GPSData>();


	        double distance ;

            foreach(GPSData pt in points){
		        distance = GetDistance (pt, baseLine);

		        if (distance > 0) 
		        {
			        newPts.Add(pt);
			        if (distance > maxDist) 
			        {
				        maxDist = distance;
				        maxPt = pt;
			        }

		        }
	        }

	        maxPoint = maxPt;
	        newPointsRet = newPts;
        }

        private static double GetDistance(GPSData cpt, IList<GPSData> bl)
        {
	        // Returns a signed value proportional to cpt's perpendicular distance from the
	        // baseline, with the sign giving the side. It isn't scaled to metres, which doesn't
	        // matter because values are only compared for one baseline. Example: a baseline from
	        // (Lat 0, Lon 0) to (Lat 1, Lon 0) gives a = 1 and b = 0, so the result is cpt.Lon; a
	        // point at Lon 2 scores 2, and one at Lon -1 scores -1 and is dropped.
	        double a = (bl[1].Lat - bl[0].Lat);
	        double b = (bl[0].Lon - bl[1].Lon);
	
	        return b * (cpt.Lat - bl[0].Lat) + a * (cpt.Lon - bl[0].Lon);
        }

      

        public static IList<GPSData> DrawCircle(GPSData centre, double radiusInMeter,double detail)
        {
            double u = radiusInMeter * 2 * Math.PI;
            // The point count is the circumference times detail over 1000, with at least 25.
            // Example: radius 1000 m and detail 10 give 6283.2*10/1000 = 62.8, truncated to 62;
            // radius 100 m gives 6.28, so 25 is used.
            int anzahl = (int)Math.Max(25, u * detail / 1000);
            double angle = 0;
            List<GPSData> circle = GeoVectorCircle.CirclePoints(centre, radiusInMeter ,anzahl, angle);
            return circle;
        }

        #region private measurements

        
        private static double getLength(GPSData gps1, GPSData gps2)
        {
            double v = 0;
            if (gps1 == null || gps2 == null)
            {
                return v;
            }

            // xDiff is the latitude difference and yDiff the longitude difference, both in
            // degrees.
            double xDiff = Math.Abs(gps1.Lat - gps2.Lat);
            double yDiff = Math.Abs(gps1.Lon - gps2.Lon);

            // The +0.000001 keeps the ratio below from dividing by zero when both points have the
            // same latitude.
            // xSquare is in metres, as the lengths drawBrokenLine compares it with.
            double xSquare = (EarthRadius(gps1.Lat) * Math.PI / 180 * (xDiff+0.000001));
            double yTmp = Math.Cos(ConvertDegreeToRadiant((gps1.Lat + gps2.Lat) / 2));
            double ySquare = (yDiff+0.000001) / (xDiff+0.000001);

            // xSquare is the north–south leg of a right triangle. The tangent of its angle is
            // cos(mean latitude)*yDiff/xDiff, which is the east–west leg scaled to latitude
            // degrees, and dividing by the cosine of that angle gives the hypotenuse. Example: one
            // degree due north at the equator gives a ratio near 0, an angle near 0 and about
            // 111319 m.
            v = xSquare / Math.Cos(Math.Atan(yTmp * ySquare));

            return v ;
        }

        private static double getHeading(GPSData gps1, GPSData gps2)
        {
            double heading = 0;
            GPSData diffGps = new GPSData(gps2 - gps1);
            // The angle in degrees from east towards north, as moveGps reads it; the longitude
            // difference is shrunk to its length in metres at this latitude.
            heading = Math.Atan2(diffGps.Lat, diffGps.Lon * Math.Cos(ConvertDegreeToRadiant(gps1.Lat))) * 180 / Math.PI;
            return heading;
        }

        private static GPSData moveGps(GPSData gps, double lengthInMeter, double heading)
        {
            GPSData gpsReturn = new GPSData(gps);
            // heading is in degrees from east towards north; lengthInMeter is turned into degrees
            // of latitude and of longitude at the point.
            gpsReturn.Lat = gps.Lat + Math.Sin(ConvertDegreeToRadiant(heading)) * lengthInMeter / EarthRadius(gps.Lat) * 180 / Math.PI;
            gpsReturn.Lon = gps.Lon + Math.Cos(ConvertDegreeToRadiant(heading)) * lengthInMeter / (EarthRadius(gps.Lat) * Math.Cos(ConvertDegreeToRadiant(gps.Lat))) * 180 / Math.PI;
            return gpsReturn;
        }

        private static double getRadius(GPSData data, double lengthInMeter)
        {            
                double radianCorrection = Math.PI / 180;//get correction of radian messure

                double radius = 6378100;//get Radius of the sphere
                double returnRadius = lengthInMeter / (radius * Math.Cos(data.Lat * radianCorrection));//convert to radian
            
                return returnRadius;
        }
        #endregion 

        private static GPSData maxLeft(IEnumerable<GPSData> gpsData)
        {
            // Returns the point with the lowest Lat. The first element seeds result, and the
            // strict comparison keeps the earliest point on ties; an empty sequence gives null.
            // maxRight, maxTop and maxBottom follow the same pattern for the highest Lat, the
            // highest Lon and the lowest Lon.
            GPSData result = null;
            foreach (GPSData gps in gpsData)
            {
                if (result == null)
                {
                    result = gps;
                }
                if (gps.Lat < result.Lat)
                {
                    result = gps;
                }
            }
            return result;
        }

        private static GPSData maxRight(IEnumerable<GPSData> gpsData)
        {
            GPSData result = null;
            foreach (GPSData gps in gpsData)
            {
                if (result == null)
                {
                    result = gps;
                }
                if (gps.Lat > result.Lat)
                {
                    result = gps;
                }
            }
            return result;
        }

        private static GPSData maxTop(IEnumerable<GPSData> gpsData)
        {
            GPSData result = null;
            foreach (GPSData gps in gpsData)
            {
                if (result == null)
                {
                    result = gps;
                }
                if (gps.Lon > result.Lon)
                {
                    result = gps;
                }
            }
            return result;
        }

        private static GPSData maxBottom(IEnumerable<GPSData> gpsData)
        {
            GPSData result = null;
            foreach (GPSData gps in gpsData)
            {
                if (result == null)
                {
                    result = gps;
                }
                if (gps.Lon < result.Lon)
                {
                    result = gps;
                }
            }
            return result;
        }

        private static IEnumerable<GPSData> createWidth(IEnumerable<GPSData> gpsData)
        {
            // Pads one or two points out to a four-point outline with moveGps so that a polygon
            // can still be drawn; any other count gives an empty list.
            List<GPSData> points = new List<GPSData>();
            if (gpsData.Count() == 1)
            {
                GPSData single = gpsData.First();
                // The headings are degrees from east towards north: 1 m south, north, east and
                // west.
                points.Add(moveGps(single, 1, -90));
                points.Add(moveGps(single, 1, 90));
                points.Add(moveGps(single, 1, 0));
                points.Add(moveGps(single, 1, 180));
            }
            else if (gpsData.Count() == 2)
            {
                GPSData first = gpsData.First();
                GPSData last = gpsData.Last();
                if (first.isWestOf(last))
                {
                    // Offsets are in metres, with headings measured from east towards north. first
                    // gets 1 m at 45 (north-east) and 10 m at -45 (south-east). last gets 1 m at
                    // 135 (north-west) and 1 m at -135 (south-west). The outline order is
                    // lastLower, firstUpper, lastUpper, firstLower.
                    GPSData firstUpper = moveGps(first, 1, 45);
                    GPSData firstLower = moveGps(first, 10, -45);
                    GPSData lastUpper = moveGps(last, 1, 135);
                    GPSData lastLower = moveGps(last, 1, -135);
                    points.Add(lastLower);
                    points.Add(firstUpper);
                    points.Add(lastUpper);
                    points.Add(firstLower);
                }
                else
                {
                    GPSData firstUpper = moveGps(first, 1, 45);
                    GPSData firstLower = moveGps(first, 10, -45);
                    GPSData lastUpper = moveGps(last, 1, 135);
                    GPSData lastLower = moveGps(last, 1, -135);
                    points.Add(lastLower);
                    points.Add(firstUpper);
                    points.Add(lastUpper);
                    points.Add(firstLower);
                }
            }
            return points;
        }
    }
}
