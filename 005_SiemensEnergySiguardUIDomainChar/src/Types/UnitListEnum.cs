namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Unit type ids (IUnitType.Id, unitTypeID in the configuration) that the formula unit rules
    /// know: 0 is no (undefined) unit, as constant parameters have; the temperatures follow the
    /// ids 1 to 13 of the arithmetic units.
    /// </summary>
    public enum UnitListEnum
    {
        UL_NO_UNIT = 0,
        UL_DEGREE_CENTIGRADE = 14,
        UL_DEGREE_FAHRENEIT = 15
    };
}
