/*
 * Holds string constants that serve as named keys for the event data provider, which the summary
 * calls switches. The class is only a static container for these values.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// All available switches in the Event Data Provider implementation.
    /// </summary>
    public class EventDataProviderTraceNames
    {
        public const string AlarmCount = "AlarmCount";
        public const string EventCount = "EventCount";
        public const string EventTimeStampCount = "EventTimeStampCount";
        public const string EventLastUpdate = "EventLastUpdate";
        public const string EventLastUpdateCount = "EventLastUpdateCount";
        public const string EventLastUpdateFrom = "EventLastUpdateFrom";
        public const string EventLastUpdateTo = "EventLastUpdateTo";
        public const string EventMin = "EventMin";
        public const string EventMax = "EventMax";
        public const string PerfAddNewContainer = "PerfAddNewContainer";
        public const string PerfDispatch = "PerfDispatch";
        public const string PerfDispatchGoogle = "PerfDispatchGoogle";
        public const string PerfThreadSync = "PerfThreadSync";
        public const string PerfProcessNewContainer = "PerfProcessNewContainer";
        public const string CurrentRequestLeft = "CurrentRequestLeft";
        public const string CurrentRequestRight = "CurrentRequestRight";
        public const string EventHolesCount = "EventHolesCount";
        public const string EventPartitionsCount = "EventPartitionsCount";
        public const string EventCacheHoles = "EventCacheHoles";
        /// <summary>
        /// The value differs from the field name, so anything matching this key by its text must
        /// use the value, not the field name.
        /// </summary>
        public const string EventCacheRequests = "EventRangeRequest";

        /// <summary>
        /// The private constructor keeps the class from being instantiated, so only its constants
        /// are used.
        /// </summary>
        private EventDataProviderTraceNames()
        {
        }
    }
}
