namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// A channel sample of type Digital.
    /// </summary>
    public class DigitalChannelData : ChannelData
    {
        public DigitalChannelData() : base(eChannelDataType.Digital) { }
    }
}
