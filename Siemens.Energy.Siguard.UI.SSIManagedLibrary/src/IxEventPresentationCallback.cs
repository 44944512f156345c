namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// reset true means the receiver must drop its cached events before applying the container.
    /// </summary>
    public interface IxEventPresentationCallback
    {
        /// <summary>
        /// Method called if new event information is available.
        /// </summary>
        /// <param name="container">Unified event data arrived</param>
        /// <param name="reset">reset of the container before sendin data</param>
        void OnReceive(IxEventDataPresentationContainer container, bool reset);
    }
}
