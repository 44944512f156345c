/*
 * Collects element names, attribute names and one enumeration value of KML, the XML format for
 * geographic data, as string constants in three classes that cannot be instantiated. XML names are
 * case-sensitive, so each value must match the KML spelling exactly.
 */
namespace Siemens.Energy.Siguard.Engineer.Domain.Services.Constants
{
    public class KmlTagCatalog  

    {
        public const string kml = "kml";
        public const string Document = "Document";
        public const string Folder = "Folder";
        public const string NetworkLink = "NetworkLink";
        public const string Placemark = "Placemark";
        public const string Point  = "Point";
        /// <summary>
        /// Line holds lower-case "line", unlike the capitalised element names here such as Point
        /// and Polygon.
        /// </summary>
        public const string  Line = "line";
        public const string LookAt = "LookAt";
        public const string Camera = "Camera";
        public const string longitude = "longitude";
        public const string latitude = "latitude";
        public const string altitude = "altitude";
        public const string heading = "heading";
        public const string tilt = "tilt";
        public const string range = "range";
        public const string altitudeMode = "altitudeMode";
        public const string Style = "Style";
        public const string snippet = "snippet";
        public const string name = "name";
        public const string Region = "Region";
        public const string GroundOverlay = "GroundOverlay";
        public const string description = "description";
        public const string coordinates = "coordinates";
        public const string visibility = "visibility";
        public const string tessellate = "tessellate";
        public const string Polygon = "Polygon";
        /// <summary>
        /// In KML, outerBoundaryIs and innerBoundaryIs each wrap a LinearRing that bounds a
        /// Polygon.
        /// </summary>
        public const string outerBoundaryIs = "outerBoundaryIs";
        public const string innerBoundaryIs ="innerBoundaryIs";
        public const string MultiGeometry = "MultiGeometry";
        public const string LineString ="LineString";
        public const string LinearRing ="LinearRing";
        public const string extrude = "extrude";

        private KmlTagCatalog()
        {

        }
    }

    public class KmlAttributesCatalog
    {
        public const string id = "id";
        public const string targetId = "targetId";
        /// <summary>
        /// In KML, maxLines is an attribute of the snippet element, and targetId refers to the id
        /// of another element.
        /// </summary>
        public const string maxLines = "maxLines";

        private KmlAttributesCatalog()
        {

        }

    }

    public class KmlEnumCatalog
    {
        /// <summary>
        /// clampToGround is a value of the KML altitudeMode element that places geometry on the
        /// terrain surface.
        /// </summary>
        public const string clampToGround ="clampToGround";
        
        private KmlEnumCatalog()
        {

        }

    }
    
}
