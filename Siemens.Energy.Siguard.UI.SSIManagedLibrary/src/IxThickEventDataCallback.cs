/*
 * Callback for the event requester: events arrive tagged with a handle, plus numeric request
 * messages.
 */
namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public interface IxThickEventDataCallback
    {
        void OnReceiveEvent(long handle, IxEventDataContainer container);
        void OnRequestMessage(long messageType, long message);
    }
}
