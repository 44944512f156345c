using System.Linq;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// <para>Interface for alarming requests.</para>
    /// <para>This interface provides mechanisms to subscribe actual
    /// alarms.</para>
    /// </summary>
    public interface IxEventDataRequester
    {
        /// <summary>
        /// Sets the IxEventDataCallback interface instance callback to call propper member methods
        /// </summary>
        /// <param name="callBack">the instance of the object which implements the callback methods</param>
        void setCallback(IxThickEventDataCallback callBack);

        /// <summary>
        /// Implements fetch method to get all events beginning from the given timestamp incl. this timestamp
        /// </summary>
        /// <param name="Time">Timestamp where event fetching starts</param>
        /// <param name="PermanentNumber">The uinique number of the called method invocation, hdl value from client interface</param>
        /// <returns>Error code</returns>
        /// <remarks>Received data returns by IxEventCallback::OnReceive together with the Time internal SSI server time value;
        /// for execution lock problems see return values of IxEventCallback::OnReceive callback method</remarks>
        ///
        long Read(long Time, int PermanentNumber);

        /// <summary>
        /// Implements start method for the subscription of events in the given time frame for replay mode
        /// </summary>
        /// <param name="TimeFrom">Start time point</param>
        /// <param name="TimeTo">End time point</param>
        /// <param name="PermanentNumber">The uinique number of the called method invocation, hdl value from client interface</param>
        /// <returns>Error code</returns>
        /// <remarks>Received data returns by IxEventCallback::OnReceive together with the Time internal SSI server time value; 
        /// for execution lock problems see return values of IxEventCallback::OnReceive callback method</remarks>
        long Start(long TimeFrom, long TimeTo, int PermanentNumber);

        /// <summary>
        /// Stop online event monitoring
        /// </summary>
        void StopOnline();

        /// <summary>
        /// Interrupts the offline event retrival process
        /// </summary>
        void InterruptOffline();

        /// <summary>
        /// Runs the SIGUARD DSA event data interface garbage collection and ensures the memory deallocation
        /// </summary>
        void ManagedDispose();
    }
}
