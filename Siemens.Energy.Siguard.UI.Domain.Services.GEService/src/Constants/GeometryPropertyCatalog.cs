/*
 * Holds the geometry property names Picture, Height, Width, Radias and Degrees as string
 * constants.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    public class GeometryPropertyCatalog
    {

        public const string Picture = "Picture";
        public const string Height = "Height";
        public const string Width = "Width";
        public const string Radias = "Radias";
        public const string Degrees = "Degrees";

        private GeometryPropertyCatalog()
        { 
        }
    }
}
