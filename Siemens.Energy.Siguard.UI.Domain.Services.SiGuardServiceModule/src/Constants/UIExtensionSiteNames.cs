/*
 * Empty subclass that makes the shared infrastructure UI extension site names reachable from this
 * module's namespace.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule.Constants
{
    public class UIExtensionSiteNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
