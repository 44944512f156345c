/*
 * Names the kinds of geo items as string constants, from placemarks, labels and lines through
 * circles and overlays to polygons and multi-geometries.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    public class GeoItemTypeCatalog
    {
        public const string Placemark = "Placemark";
        public const string Label = "Label";
        public const string Line = "Line";
        public const string Rect = "Rect";
        public const string Circle = "Circle";
        public const string CircleSegment = "CircleSegment";
        /// <summary>
        /// Comparisons use the value. GroundOveray holds "GroundOverlay" and ImagePyramide holds
        /// "ImagedPyramide".
        /// </summary>
        public const string GroundOveray = "GroundOverlay";
        public const string PhotoOverlay = "PhotoOverlay";
        public const string ScreenOverlay = "ScreenOverlay";
        public const string ImagePyramide = "ImagedPyramide";
        public const string Polygone = "Polygone";
        public const string MultiGemetry = "MultiGeometry";

        private GeoItemTypeCatalog()
        { 
        }
     }
}
