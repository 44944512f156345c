using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Clients can be different, subscribing for different data.
    /// RawClient: For events and alarms, unsorted by config filter, with all event and alarm data
    /// PresentationClient: Unfiltered alarms, with a smaller subset of data
    /// Filtered RawClient: FiltereAlarms by preferences, with all event and alarm data
    /// Further provided Callback interfaces
    /// </summary>
    public enum eEventDataClientType
    {
        eRaw,
        ePresentation,
        eRawFiltered,
        eRawFilteredIsd,
        eConfigChange
    }

    /// <summary>
    /// Common interface for all Eventdata clients (raw and presentation) required by EventDataProvider
    /// </summary>
    public interface IxEventDataClient
    {
        IxEventPresentationCallback Callback { get; }
        IxEventDataCallback RawCallback { get; }
        TimeRange TimeRange { get; }
        eEventSubscriptionType Type { get; }
        eEventDataClientType ClientType { get; }
        /// <summary>
        /// Busy is read-only here; it changes only through SetClientBusy.
        /// </summary>
        bool Busy { get; }
        void Clear();
        void Dispatch();
        bool IsAffected(IxEventDataContainer container);
        void AddContainer(IxEventDataContainer container);
        void SetTimeRange(TimeRange tr);
        void SetCurrentTime(long time);
        void SetClientTimeRange(TimeRange tr);
        void SetClientBusy(bool busy);
    }
}
