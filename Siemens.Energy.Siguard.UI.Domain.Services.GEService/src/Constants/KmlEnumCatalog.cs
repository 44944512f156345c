/*
 * Holds clampToGround, a KML altitude mode value, as a string constant.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    public class KmlEnumCatalog
    {

        public const string clampToGround = "clampToGround";


        private KmlEnumCatalog()
        { 
        }

    }
}
