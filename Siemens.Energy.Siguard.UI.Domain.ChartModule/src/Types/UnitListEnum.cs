namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Unit type ids (IUnitType.Id, unitTypeID in the configuration) that the formula unit rules
    /// know: 0 is no (undefined) unit, as constant parameters have; the two "temperature" units are
    /// the two units of phasor inputs, ids 1 and 2 (A and V): the Engineer's calculation service
    /// keeps 1 or 2 for its "thermal" inputs, and functions 15 to 17, which the rules give three
    /// inputs of one such unit, are the sequences of three voltages (ConfigData.ConfigTestGenerator).
    /// </summary>
    public enum UnitListEnum
    {
        UL_NO_UNIT = 0,
        UL_DEGREE_CENTIGRADE = 1,
        UL_DEGREE_FAHRENEIT = 2
    };
}
