/*
 * Empty subclass that makes the shared infrastructure workspace names reachable from this module's
 * namespace.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule.Constants
{
    public class WorkspaceNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
