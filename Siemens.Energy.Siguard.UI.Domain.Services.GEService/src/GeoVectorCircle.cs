/*
 * Computes points on a circle of a given ground radius around a GPS centre. Degrees become
 * radians, and the centre and a start point east of it become unit vectors through SphericalXyz.
 * RotPoint turns the start point about the centre's axis by evenly spaced angles, and
 * Coord.ToGPSData converts each result back to latitude and longitude in degrees. The list ends
 * with a copy of its first point, which closes the ring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoVectorCircle
    {
        public struct SphericalXyz
        {
            public double m_X;
            public double m_Y;
            public double m_Z;
            public double X
            {
                get
                {
                    return m_X;
                }
            }
            public double Y
            {
                get
                {
                    return m_Y;
                }
            }
            public double Z
            {
                get
                {
                    return m_Z;
                }
            }
            public SphericalXyz(double x, double y, double z)
            {
                m_X = x;
                m_Y = y;
                m_Z = z;
            }
            /// <summary>
            /// Angles are in radians; Alpha is the colatitude, so the result is a unit vector whose
            /// Z axis points to the north pole.
            /// </summary>
            public SphericalXyz(double longitude, double latitude)
            {
                double Alpha = 90 * Math.PI / 180 - latitude;
                m_X = Math.Cos(longitude) * Math.Sin(Alpha);
                m_Y = Math.Sin(longitude) * Math.Sin(Alpha);
                m_Z = Math.Cos(Alpha);
            }
        }
        public struct Coord
        {
            double m_Latitude;
            double m_Longitude;
            public double Latitude
            {
                get
                {
                    return m_Latitude;
                }
            }
            public double Longitude
            {
                get
                {
                    return m_Longitude;
                }
            }
            public Coord(double longitude, double latitude)
            {
                m_Latitude = latitude;
                m_Longitude = longitude;
            }
            /// <summary>
            /// Both fields are zeroed first because a struct constructor must assign every field
            /// before it may call an instance method such as ConvertSphere.
            /// </summary>
            public Coord(double x, double y, double z)
            {
                this.m_Latitude = 0;
                this.m_Longitude = 0;
                this.ConvertSphere(x, y, z);
            }
            void ConvertSphere(double x, double y, double z)
            {
                // Atan only yields values from -pi/2 to pi/2, so the x < 0 branch below shifts by
                // pi into the left half-plane; x == 0 is taken apart to avoid dividing by zero.
                // Example: x=-1, y=0 gives atan(0)=0, then -pi, that is -180 degrees.
                if (x == 0)
                    this.m_Longitude = Math.PI / 2; // ( pi/2 )
                else
                    this.m_Longitude = Math.Atan(y / x); // +atan(y/x)
                // Acos needs z within -1..1, which holds for unit vectors.
                double alpha = Math.Acos(z); //alpha
                this.m_Latitude = Math.PI / 2 - alpha; // 90?-alpha
                if (x < 0)
                {
                    if (y <= 0)
                        this.m_Longitude -= Math.PI; // ( -pi )
                    else
                        this.m_Longitude += Math.PI; // ( +pi )
                }
                this.m_Longitude = this.m_Longitude * (180 / Math.PI);
                this.m_Latitude = this.m_Latitude * (180 / Math.PI);
            }
            /// <summary>
            /// Same conversion as ConvertSphere, but the result goes into a new GPSData with a
            /// third value of zero, and this instance is left unchanged.
            /// </summary>
            public GPSData ToGPSData(double x, double y, double z)
            {
                double lat = 0;
                double lon = 0;
                if (x == 0)
                    lon = Math.PI / 2; // ( pi/2 )
                else
                    lon = Math.Atan(y / x); // +atan(y/x)
                double alpha = Math.Acos(z); //alpha
                lat = Math.PI / 2 - alpha; // 90?-alpha
                if (x < 0)
                {
                    if (y <= 0)
                        lon -= Math.PI; // ( -pi )
                    else
                        lon += Math.PI; // ( +pi )
                }
                lon = lon * (180 / Math.PI);
                lat = lat * (180 / Math.PI);

                return new GPSData(lat,lon,0);
            }
        }
        private GeoVectorCircle()
        {

        }
        private static double ConvertDegreeToRadiant(double deg)
        { return deg * Math.PI / 180D; }
        /// <summary>
        /// Interpolates linearly between the equatorial and polar radius in metres by
        /// |latitude|/90; at 45 degrees this gives (6378137*45 + 6356752*45)/90 = 6367444.5.
        /// </summary>
        private static double EarthRadius(double latitude)
        {
            return (6378137 * (90 - Math.Abs(latitude)) + 6356752 * Math.Abs(latitude)) / 90; //(6378137;6356752)
        }
        #region Vector3D methoden
        /// <summary>
        /// Rotates pt about axis vec by phi: the part of pt along vec stays, the perpendicular part
        /// is scaled by cos and the cross product vec×pt by sin. vec must have unit length for scal
        /// to be the projection.
        /// </summary>
        internal static GPSData RotPoint(SphericalXyz vec, SphericalXyz pt, double phi)
        {
            double ax = vec.X;
            double ay = vec.Y;
            double az = vec.Z;
            double bx = pt.X;
            double by = pt.Y;
            double bz = pt.Z;
            double scal = ax * bx + ay * by + bz * az;
            double c = Math.Cos(phi);
            double s = Math.Sin(phi);
            // This Coord is only used to reach ToGPSData; its fields are never read.
            Coord retVal = new Coord();
            return retVal.ToGPSData(scal * ax + (bx - scal * ax) * c + (ay * bz - az * by) * s, scal * ay + (by - scal * ay) * c + (az * bx - ax * bz) * s, scal * az + (bz - scal * az) * c + (ax * by - ay * bx) * s);
        }
        #endregion
        public static List<GPSData> CirclePoints(GPSData centre, double radius, int n, double offset)
        {
            double offsetRad = ConvertDegreeToRadiant(offset);
            // Turns the radius into a longitude step in radians along the centre's parallel, whose
            // radius is R·cos(lat). Example: 1000 at the equator gives 1000/6378137 ≈ 0.000157
            // rad.
            double Rad = (radius / (EarthRadius(centre.Lat) * Math.Cos(ConvertDegreeToRadiant(centre.Lat))));
            SphericalXyz centreKarth = new SphericalXyz(ConvertDegreeToRadiant(centre.Lon), ConvertDegreeToRadiant(centre.Lat));
            SphericalXyz PointCircle = new SphericalXyz(ConvertDegreeToRadiant(centre.Lon) +Rad, ConvertDegreeToRadiant(centre.Lat));
            // Holds n+2 entries; checked makes an int overflow throw OverflowException.
            List<GPSData> retVal = new GPSData[checked(n + 1 + 1)].ToList();
            for (int i = 0; i <= n; i = checked(i + 1))
            {
                // Example n=4, offset 0: angles 0, pi/2, pi, 3pi/2 and 2pi, so index n lands back
                // on the start point.
                retVal[i] = RotPoint(centreKarth, PointCircle, offsetRad + 2 * Math.PI / (n) * i);
            }
            retVal[checked(n + 1)] = retVal[0];

             return retVal;
        }

    }
}
