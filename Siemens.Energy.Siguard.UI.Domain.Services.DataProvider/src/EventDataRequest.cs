namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// One time range the event data provider asks the requester for. A To of 2 asks for the events
    /// from From on until now and then live.
    /// </summary>
    public class EventDataRequest
    {
        public EventDataRequest(long from, long to)
        {
            From = from;
            To = to;
        }

        public long From { get; private set; }
        public long To { get; private set; }

        /// <summary>
        /// The requester's handle, set when the request is started.
        /// </summary>
        public long Handle { get; set; }
    }
}
