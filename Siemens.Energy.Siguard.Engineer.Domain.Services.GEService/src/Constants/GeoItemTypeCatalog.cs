/*
 * Names the kinds of geographic item, one string constant per shape or overlay kind, in a class
 * that cannot be instantiated.
 */
namespace Siemens.Energy.Siguard.Engineer.Domain.Services.Constants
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
        /// GroundOveray and ImagePyramide hold text spelled differently from their names, so
        /// comparisons must use the stored values.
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
