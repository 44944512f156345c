namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// A channel sample of type Analog.
    /// </summary>
    public class AnalogChannelData : ChannelData
    {
        public AnalogChannelData() : base(eChannelDataType.Analog) { }
    }
}
