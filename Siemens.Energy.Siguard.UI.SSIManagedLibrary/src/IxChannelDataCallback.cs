namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// <para>Interface for channel data reception.</para>
    /// <para>This callback interface informs about changes against the subscription.</para>
    /// <para>Callback is NOT MT SAFE!</para>
    /// </summary>
    public interface IxChannelDataCallback
    {
        /// <summary>
        /// Data arrival
        /// </summary>
        /// <param name="container">Channel data container</param>
        void OnReceive(IxChannelDataContainer container);

        /// <summary>
        /// Generic report
        /// </summary>
        /// <param name="MessageType">Message type</param>
        /// <param name="Message">Message</param>
        void OnRequestMessage(long MessageType, long Message);
    }
}
