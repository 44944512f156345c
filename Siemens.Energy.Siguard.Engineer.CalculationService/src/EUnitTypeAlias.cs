namespace Siemens.Energy.Siguard.Engineer.CalculationService
{
    /// <summary>
    /// Unit type ids the calculation service tests by name: unitTypeID values of the template's
    /// UnitTypes (0 undefined, 6 Degree, 7 Hz), and the two placeholders for an input whose unit is
    /// not known yet, which the calculation details show as "Analog" (20) and "Phasor" (21).
    /// </summary>
    public enum EUnitTypeAlias : short
    {
        UnitUnspecified = 0,
        Degree = 6,
        Hertz = 7,
        UndefinedElectric = 20,
        UndefinedThermal = 21
    }
}
