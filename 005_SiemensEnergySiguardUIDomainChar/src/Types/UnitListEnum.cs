namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Unit type ids (IUnitType.Id, unitTypeID in the configuration) that the formula unit rules
    /// know. "noUnit" is 9 in the configuration; the temperatures follow the ids it defines.
    /// </summary>
    public enum UnitListEnum
    {
        UL_NO_UNIT = 9,
        UL_DEGREE_CENTIGRADE = 14,
        UL_DEGREE_FAHRENEIT = 15
    };
}
