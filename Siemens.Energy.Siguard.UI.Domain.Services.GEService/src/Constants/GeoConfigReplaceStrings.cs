/*
 * Defines percent-wrapped placeholder tokens that name the icon path and the install path in
 * configuration text.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Constants
{
    public class GeoConfigReplaceStrings
    {
        public const string IconPath = "%IconPath%";
        public const string InstallPath = "%InstallPath%";

        private GeoConfigReplaceStrings()
        {
        }

    }
}
