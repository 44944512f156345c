/*
 * String constants whose values spell their own names; several of them also match type names in
 * this library, such as TimeRange, so each can serve as a plain text label.
 */
namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public static class AllocNames
    {
        public const string TimeRange = "TimeRange";
        public const string EventRow = "EventRow";
        public const string EventData = "EventData";
        public const string EventContainer = "EventContainer";
        public const string ChannelData = "ChannelData";
        public const string ChannelDataContainer = "ChannelDataContainer";
        public const string EventDataPresentationContainer = "EventDataPresentationContainer";
    }
}
