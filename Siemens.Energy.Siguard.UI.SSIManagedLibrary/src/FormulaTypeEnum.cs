namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Enumerations used to classify / identify Formula metadata
    
    // units and valid parameter unit checks in formula data are implemented
    // formula parameter type and parameter unit types
    public enum ParamTypeEnum
    {
        MEASUREMENT_ID = 0,
        FACTOR         = 1,
        PHASOR_CONSTANT= 2,
        ANALOG_CONSTANT = 3,
        DIGITAL_CONSTANT= 4,
        eMeas = MEASUREMENT_ID
    }
    // formula return unit and valid formula unit check
    public enum FormulaTypeEnum
    {
        Any = 0,
        Digital = 1,
        Analog = 2,
        Phasor = 3,
        AnalogValue = 4,
        AnalogOrValue = 5,
        DigitalValue = 6,
        DigitalOrValue = 7,
        PhasorValue = 8,
        PhasorOrValue = 9,
        eForOperator = Digital,
        eString = 10,
        eFphasor = Phasor,
        String = eString,
        NoChannelData = 11,
        Numeric = 12,
        Integer = 13,
        Integer64 = 14,
        Double = 15,
        Float = 16
    }
    public enum UnitEnum
    {               
        Any = 0,
        Current = 1,
        Voltage = 2,
        Active_Power = 3,
        Reactive_Power = 4,
        Apparent_Power = 5,
        Phase = 6,
        Frequency = 7,
        Freq_Deviation = 8,
        No_Unit = 9,
        Binary = 10,
        Dimensionless = No_Unit,
        Angle = Phase
    }
}
