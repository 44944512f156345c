/*
 * Defines event topic strings for geo editing: item selection, property updates, geo file loading
 * and geo readiness. These sit on top of a base topic catalog.
 */
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.UI.Domain.Services.GEService.Constants
{
    /// <summary>
    /// Because this class derives from the base, the base-class constants stay reachable through
    /// this class name.
    /// </summary>
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
        private EventTopicNames()
        { 
        }
        public class GeoEdit
        {
            public const string OnItemSelected = "GeoEditOnItemSelected";
            public const string OnPropertyUpdated = "GeoEditOnPropertyUpdated";
            public const string OnGeoFileLoaded = "OnGeoFileLoaded";
            public const string GeoReady = "OnGeoReady";

            private GeoEdit()
            { 
            }
        }
    }
}
