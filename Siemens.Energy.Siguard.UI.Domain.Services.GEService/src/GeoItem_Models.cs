/*
 * Holds the region and camera values used for KML Region and LookAt elements, and converts them
 * both ways. LOD and GeoCameraData can each be filled by copying another instance, by public
 * fields and setters, or by parsing an XML element. Parsing walks the whole subtree and picks up
 * recognised tag names at any depth. CreateRegion and CreateLookAt write every value back out, so
 * parsing their own output restores the same numbers. Both classes format and parse numbers with
 * the en-US number format, which keeps "." as the decimal separator whatever the thread culture
 * is.
 */
using System;
using System.Xml;
using System.Globalization;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Stores a LatLonAltBox (north, south, east, west, altitude range and mode) together with Lod
    /// pixel and fade limits.
    /// </summary>
    public class LOD : Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxLevelOfDetail
    {
        /// <summary>
        /// The box edges start at 0 until set by SetLatLonAltBox, a copy or parsing.
        /// </summary>
        public double _north = 0;
        public double _south = 0;
        public double _east = 0;
        public double _west = 0;

        public string _altitudeMode;
        /// <summary>
        /// Parameters come in the order north, south, west, east; CreateRegion writes east before
        /// west.
        /// </summary>
        public void SetLatLonAltBox(double north, double south, double west, double east)
        {
            _north = north;
            _south = south;
            _west = west;
            _east = east;
        }

        /// <summary>
        /// The altitude and pixel setters take whole numbers, stored as doubles. For example, 500
        /// becomes 500.0 and is written as "500".
        /// </summary>
        public void SetMinAltitude(int Meter)
        {
            _minAltitude = Meter;
        }

        public void SetMaxAltitude(int Meter)
        {
            _maxAltitude = Meter;
        }

        public void SetMinLodPixel(int Pixel)
        {
            _minLodPixels = Pixel;
        }

        public void SetMaxLodPixel(int Pixel)
        {
            _maxLodPixels = Pixel;
        }
        /// <summary>
        /// en-US formatting makes 47.25 appear as "47.25" even under a culture that uses a decimal
        /// comma.
        /// </summary>
        private IFormatProvider _provi = CultureInfo.GetCultureInfo( "en-US" ).NumberFormat;

        /// <summary>
        /// -1 is the default for every altitude, pixel and fade value; CreateRegion writes it out
        /// as "-1" if it is never set.
        /// </summary>
        public double _minAltitude = -1;
        public double _maxAltitude = -1;
        public double _minLodPixels = -1;
        public double _maxLodPixels = -1;
        public double _minFadeExtent = -1;
        public double _maxFadeExtent = -1;

        /// <summary>
        /// A null source leaves every field at its default.
        /// </summary>
        public LOD( LOD orig )
        {
            if( orig != null )
            {
                _south = orig._south;
                _north = orig._north;
                _south = orig._south;
                _east = orig._east;
                _west = orig._west;

                _minAltitude = orig._minAltitude;
                _maxAltitude = orig._maxAltitude;
                _altitudeMode = orig._altitudeMode; 
                _minLodPixels = orig._minLodPixels;
                _maxLodPixels = orig._maxLodPixels;
                _minFadeExtent = orig._minFadeExtent;
                _maxFadeExtent = orig._maxFadeExtent;
            }
        }
        /// <summary>
        /// Accepts a Region or any ancestor of one, since fillRek searches all descendants. Tags
        /// that are absent leave their defaults.
        /// </summary>
        public LOD(XmlElement RegionElement)
        {
            fillRek(RegionElement.ChildNodes);
        }

        /// <summary>
        /// Every value is written, including defaults. The box goes under LatLonAltBox in the order
        /// north, south, east, west, minAltitude, maxAltitude, altitudeMode, and the limits go
        /// under Lod as minLodPixels, maxLodPixels, minFadeExtent, maxFadeExtent.
        /// </summary>
        public XmlElement CreateRegion(XmlDocument document)
        {
            XmlElement RegionElement        = document.CreateElement("Region");

            XmlElement LatLonAltBoxElement  = document.CreateElement("LatLonAltBox");

            XmlElement northElement         = document.CreateElement("north");
            XmlElement southElement         = document.CreateElement("south");
            XmlElement eastElement          = document.CreateElement("east");
            XmlElement westElement          = document.CreateElement("west");

            XmlElement minAltitudeElement   = document.CreateElement("minAltitude");
            XmlElement maxAltitudeElement   = document.CreateElement("maxAltitude");
            XmlElement altitudeModeElement  = document.CreateElement("altitudeMode");

            XmlElement LodElement           = document.CreateElement("Lod");

            XmlElement minLodPixelsElement  = document.CreateElement("minLodPixels");
            XmlElement maxLodPixelsElement  = document.CreateElement("maxLodPixels");
            XmlElement minFadeExtentElement = document.CreateElement("minFadeExtent");
            XmlElement maxFadeExtentElement = document.CreateElement("maxFadeExtent");

            // The same en-US provider is used for output and for parsing, so values round-trip
            // unchanged.
            northElement.InnerText  = _north.ToString(_provi);
            southElement.InnerText  = _south.ToString(_provi);
            eastElement.InnerText   = _east.ToString(_provi);
            westElement.InnerText   = _west.ToString(_provi);

            minAltitudeElement.InnerText    = _minAltitude.ToString(_provi);
            maxAltitudeElement.InnerText    = _maxAltitude.ToString(_provi);
            altitudeModeElement.InnerText   = _altitudeMode;

            minLodPixelsElement.InnerText   = _minLodPixels.ToString(_provi);
            maxLodPixelsElement.InnerText   = _maxLodPixels.ToString(_provi);
            minFadeExtentElement.InnerText  = _minFadeExtent.ToString(_provi);
            maxFadeExtentElement.InnerText  = _maxFadeExtent.ToString(_provi);

            LatLonAltBoxElement.AppendChild(northElement);
            LatLonAltBoxElement.AppendChild(southElement);
            LatLonAltBoxElement.AppendChild(eastElement);
            LatLonAltBoxElement.AppendChild(westElement);
            LatLonAltBoxElement.AppendChild(minAltitudeElement);
            LatLonAltBoxElement.AppendChild(maxAltitudeElement);
            LatLonAltBoxElement.AppendChild(altitudeModeElement);

            LodElement.AppendChild(minLodPixelsElement);
            LodElement.AppendChild(maxLodPixelsElement);
            LodElement.AppendChild(minFadeExtentElement);
            LodElement.AppendChild(maxFadeExtentElement);

            RegionElement.AppendChild(LatLonAltBoxElement);
            RegionElement.AppendChild(LodElement);

            return RegionElement;
        }

        private void fillRek(XmlNodeList nodeList)
        {
            foreach (XmlElement node in nodeList)
            {
                switch (node.Name)
                {
                    case ("north"):         { _north = Convert.ToDouble(node.InnerText, _provi); break; }
                    case ("south"):         { _south = Convert.ToDouble(node.InnerText, _provi); break; }
                    case ("east"):          { _east = Convert.ToDouble(node.InnerText, _provi); break; }
                    case ("west"):          { _west = Convert.ToDouble(node.InnerText, _provi); break; }
                    case ("minAltitude"):   { _minAltitude = Convert.ToDouble(node.InnerText, _provi); break; }
                    case ("maxAltitude"):   { _maxAltitude = Convert.ToDouble(node.InnerText, _provi); break; }
                    case ("altitudeMode"):  { _altitudeMode = node.InnerText; break; }
                    case ("minLodPixels"):  { _minLodPixels = Convert.ToDouble(node.InnerText, _provi); break; }
                    case ("maxLodPixels"):  { _maxLodPixels = Convert.ToDouble(node.InnerText, _provi); break; }
                    case ("minFadeExtent"): { _minFadeExtent = Convert.ToDouble(node.InnerText, _provi); break; }
                    case ("maxFadeExtent"): { _maxFadeExtent = Convert.ToDouble(node.InnerText, _provi); break; }
                    default:                { fillRek(node.ChildNodes); break; }
                }
            }
        }
    }

    /// <summary>
    /// Camera position and orientation for a KML LookAt: longitude, latitude, altitude, heading,
    /// tilt, range and altitude mode.
    /// </summary>
    public class GeoCameraData : Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxGeoCameraData
    {
        public double _longitude;
        public double _latitude;
        public double _altitude;

        public double _heading;
        public double _tilt;
        public double _range;

        /// <summary>
        /// Starts empty rather than null, so an unset mode is written as an empty altitudeMode
        /// element.
        /// </summary>
        public string _altitudeMode = "";

        /// <summary>
        /// The en-US format keeps "." as the decimal separator in both reading and writing.
        /// </summary>
        private IFormatProvider _provi = CultureInfo.GetCultureInfo( "en-US" ).NumberFormat;

        public GeoCameraData()
        {
        }

        /// <summary>
        /// Copies through the interface properties; a null source leaves every number at 0 and the
        /// mode empty.
        /// </summary>
        public GeoCameraData(Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxGeoCameraData data)
        {
            if( data != null )
            {
                _longitude = data.Lon;
                _latitude = data.Lat;
                _altitude = data.Alt;

                _heading = data.Head;
                _tilt = data.Tilt;
                _range = data.Range;

                _altitudeMode = data.AltMode;
            }
        }

        /// <summary>
        /// Parses the element's descendants, so a LookAt or an element containing one can be
        /// passed. Missing tags leave their defaults.
        /// </summary>
        public GeoCameraData(XmlElement element)
        {
            readRek(element.ChildNodes);
        }

        /// <summary>
        /// All seven values are always written, in the order longitude, latitude, altitude,
        /// heading, tilt, range, altitudeMode.
        /// </summary>
        public XmlElement CreateLookAt(XmlDocument document)
        {
            XmlElement LookAtElement        = document.CreateElement("LookAt");

            XmlElement longitudeElement     = document.CreateElement("longitude");
            XmlElement latitudeElement      = document.CreateElement("latitude");
            XmlElement altitudeElement      = document.CreateElement("altitude");

            XmlElement headingElement       = document.CreateElement("heading");
            XmlElement tiltElement          = document.CreateElement("tilt");
            XmlElement rangeElement         = document.CreateElement("range");

            XmlElement altitudeModeElement  = document.CreateElement("altitudeMode");

            longitudeElement.InnerText  = _longitude.ToString(_provi);
            latitudeElement.InnerText   = _latitude.ToString(_provi);
            altitudeElement.InnerText   = _altitude.ToString(_provi);

            headingElement.InnerText    = _heading.ToString(_provi);
            tiltElement.InnerText       = _tilt.ToString(_provi);
            rangeElement.InnerText      = _range.ToString(_provi);

            altitudeModeElement.InnerText   = _altitudeMode;

            LookAtElement.AppendChild(longitudeElement);
            LookAtElement.AppendChild(latitudeElement);
            LookAtElement.AppendChild(altitudeElement);
            LookAtElement.AppendChild(headingElement);
            LookAtElement.AppendChild(tiltElement);
            LookAtElement.AppendChild(rangeElement);
            LookAtElement.AppendChild(altitudeModeElement);

            return LookAtElement;
        }

        /// <summary>
        /// Same walk as LOD.fillRek: known tags set a field, anything else is searched recursively,
        /// and a repeated tag overwrites the earlier value. The Count check skips empty lists
        /// before the loop.
        /// </summary>
        private void readRek(XmlNodeList nodeList)
        {
            if (nodeList.Count > 0)
            {
                foreach (XmlElement node in nodeList)
                {
                    switch (node.Name)
                    {
                        case ("longitude"): { _longitude = Convert.ToDouble(node.InnerText, _provi); break; }
                        case ("latitude"): { _latitude = Convert.ToDouble(node.InnerText, _provi); break; }
                        case ("altitude"): { _altitude = Convert.ToDouble(node.InnerText, _provi); break; }
                        case ("heading"): { _heading = Convert.ToDouble(node.InnerText, _provi); break; }
                        case ("tilt"): { _tilt = Convert.ToDouble(node.InnerText, _provi); break; }
                        case ("range"): { _range = Convert.ToDouble(node.InnerText, _provi); break; }
                        case ("altitudeMode"): { _altitudeMode = node.InnerText; break; }
                        default:
                            {
                                readRek(node.ChildNodes);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// The interface properties read and write the same public fields that parsing and
        /// CreateLookAt use.
        /// </summary>
        public double Lon
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        public double Lat
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public double Alt
        {
            get { return _altitude; }
            set { _altitude = value; }
        }

        public double Head
        {
            get { return _heading; }
            set { _heading = value; }
        }

        public double Tilt
        {
            get { return _tilt; }
            set { _tilt = value; }
        }

        public double Range
        {
            get { return _range; }
            set { _range = value; }
        }

        public string AltMode
        {
            get { return _altitudeMode; }
            set { _altitudeMode = value; }
        }
    }
}
