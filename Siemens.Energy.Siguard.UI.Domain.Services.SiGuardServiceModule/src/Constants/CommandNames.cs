/*
 * Empty subclass that makes the shared infrastructure command names reachable from this module's
 * namespace.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule.Constants
{
    public class CommandNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.CommandNames
    {
    }
}
