using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.Services
{
    /// <summary>
    /// Registered on demand by SmartClientApplication; no module uses it yet.
    /// </summary>
    public class ActionCatalogService : IActionCatalogService
    {
    }

    /// <summary>
    /// Registered on demand by SmartClientApplication; no module uses it yet.
    /// </summary>
    public class EntityTranslatorService : IEntityTranslatorService
    {
    }
}
