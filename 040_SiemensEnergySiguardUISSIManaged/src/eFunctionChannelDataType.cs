namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// The "OrConstant" members allow a channel or a constant parameter.
    /// </summary>
    public enum eFunctionChannelDataType
    {
        Any = 0,
        Analog = 1,
        Digital = 2,
        Phasor = 3,
        CPhasor = 4,
        VPhasor = 5,
        AnalogOrConstant = 6,
        AnalogConstant = 7,
        DigitalOrConstant = 8,
        DigitalConstant = 9,
        PhasorOrConstant = 10,
        PhasorConstant = 11
    }
}
