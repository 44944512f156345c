/*
 * Holds the KML attribute names id, targetId and maxLines as constants, matched by exact text.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    public class KmlAttributesCatalog
    {
        public const string id = "id";
        public const string targetId = "targetId";
        public const string maxLines = "maxLines";

	 
        private KmlAttributesCatalog()
        { 
        }
    }
}
