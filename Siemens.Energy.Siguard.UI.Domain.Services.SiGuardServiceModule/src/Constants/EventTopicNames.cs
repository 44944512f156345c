/*
 * Empty subclass that makes the shared infrastructure event topic names reachable from this
 * module's namespace.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule.Constants
{
    public class EventTopicNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
