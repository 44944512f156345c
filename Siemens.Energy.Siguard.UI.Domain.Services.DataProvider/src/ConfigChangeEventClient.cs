using System.Linq;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Client for configuration changes: an event client that is given only the events of the
    /// incidences eConfig and eConfigChanged. AddContainer and ClientType hide the base members;
    /// the provider calls them through IxEventDataClient, which this class implements again.
    /// </summary>
    public class ConfigChangeEventClient : EventClient, IxEventDataClient
    {
        public ConfigChangeEventClient(eEventSubscriptionType SubType, IxEventDataCallback callback, TimeRange tr)
            : base(SubType, callback, tr)
        {
        }

        new public eEventDataClientType ClientType
        {
            get { return eEventDataClientType.eConfigChange; }
        }

        new public void AddContainer(IxEventDataContainer container)
        {
            EventDataContainer configEvents = new EventDataContainer();
            configEvents.AddEvents(container.Events().Values.SelectMany(events => events)
                .Where(e => e.Incidence == eEventIncidence.eConfig || e.Incidence == eEventIncidence.eConfigChanged).ToList());
            base.AddContainer(configEvents);
        }
    }
}
