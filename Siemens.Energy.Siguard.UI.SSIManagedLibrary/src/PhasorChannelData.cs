namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// A channel sample of type Phasor.
    /// </summary>
    public class PhasorChannelData : ChannelData
    {
        public PhasorChannelData() : base(eChannelDataType.Phasor) { }
    }
}
