namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// <para>Interface for event data callback reception.</para>
    /// <para>This callback returns event data.</para>
    /// <para>Callback is NOT MT SAFE!</para>
    /// </summary>
    public interface IxEventDataCallback
    {
        /// <summary>
        /// Method called if event information is available.
        /// </summary>
        /// <param name="container">Container with the received events.</param>
        void OnReceiveEvent(IxEventDataContainer container);
    }
}
