/*
 * Defines string constants grouped by prefix for buffer, cache, current request, performance and
 * left/right locator values, and has no behaviour of its own; callers use these values through the
 * class instead of repeating the literals.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class ChannelDataProviderTraceNames
    {
        /// <summary>
        /// Unlike most constants here, the value is lowercase and differs from the field name, so
        /// any text matched against it must be spelled busy.
        /// </summary>
        public const string Busy = "busy";
        public const string NewChannelSize = "NewChannelSize";
        public const string NewChannelUpdate = "NewChannelUpdate";

        public const string BufferChannels = "BufferChannels";
        public const string BufferTimeStamps = "BufferTimeStamps";
        public const string BufferTimeTo = "BufferTimeTo";
        public const string BufferTimeFrom = "BufferTimeFrom";

        public const string CacheUpdate = "CacheUpdate";
        public const string CacheChannels = "CacheChannels";
        public const string CacheTimeStamps = "CacheTimeStamps";
        public const string CacheTimeTo = "CacheTimeTo";
        public const string CacheTimeFrom = "CacheTimeFrom";
        public const string CacheSize = "CacheSize";

        public const string Context = "Context";


        /// <summary>
        /// The value spells out Resolution in full, unlike the shortened field name.
        /// </summary>
        public const string CurrentRequestRes = "CurrentRequestResolution";
        public const string CurrentRequestPerm = "CurrentRequestPerm";
        public const string CurrentRequestFrom = "CurrentRequestFrom";
        public const string CurrentRequestTo = "CurrentRequestTo";

        public const string CountRequests = "CountRequests";

        public const string PerfNewContainer = "PerfNewContainer";

        public const string PerfFormula = "PerfFormula";
        public const string PerfProcess = "PerfProcess";
        public const string PerfCache = "PerfCache";
        public const string PerfDispatch = "PerfDispatch";
        public const string PerfLastDispatch = "PerfLastDispatch";
        public const string PerfBuffer = "PerfBuffer";
        public const string PerfLatency = "PerfLatency";

        /// <summary>
        /// Each const value is copied into the code that uses it at compile time, so changing one
        /// also requires rebuilding those callers.
        /// </summary>
        public const string Left = "Left";
        public const string Right = "Right";
        public const string LeftLocator = "LeftLocator";
        public const string RightLocator = "RightLocator";
        public const string OpenEvents = "OpenEvents";

        /// <summary>
        /// The private constructor stops code outside the class from creating instances or deriving
        /// from it.
        /// </summary>
        private ChannelDataProviderTraceNames()
        {
        }
    }
}
