// Namespaces the geo files import; no type of theirs is used, except the zone states of the island detection.
namespace Siemens.Energy.Siguard.UI.Common.Library.ConfigurationDataSet { }
namespace Siemens.Energy.Siguard.UI.Common.SharedLibHelperCs { }
namespace Siemens.Energy.Siguard.UI.ServiceAdapter { }
namespace Siemens.Energy.Siguard.UI.Domain.Services.DataManager { }
namespace Siemens.Energy.Siguard.UI.Domain.Services.GoogleEarth.Configuration { }
namespace Siemens.Energy.Siguard.UI.Domain.Services.PresentationLayerInterface { }
namespace Siemens.Energy.Siguard.UI.Infrastructure.Library { }
namespace Siemens.Energy.Siguard.UI.File.SIGuardFile { }

namespace Siemens.Energy.Siguard.UI.File.Isd
{
    /// <summary>
    /// The colour states of the island zones, one per zone id (zone 1 has State00).
    /// </summary>
    public enum eAvailableZoneStates
    {
        State00, State01, State02, State03, State04, State05, State06,
        State07, State08, State09, State10, State11, State12, State13
    }
}
