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
        PhasorConstant = 11,
        // Types of function results and inputs the chart service maps to formula types.
        PhasorMagnitude = 12,
        PhasorAngle = 13,
        NoChannelData = 14,
        String = 15,
        Angle = 16,
        Integer = 17,
        Integer64 = 18,
        Double = 19,
        Float = 20
    }
}
