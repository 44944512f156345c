using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    /// <summary>
    /// Indices into UnitTypes.UnitTypeId (the template's unitTypeID order) of the units an ISD site
    /// takes: frequency for its f measurement, frequency change for its df/dt one.
    /// </summary>
    public static class IDB
    {
        public static class _Consts
        {
            public enum e_unit_types { ine_type_measurement = UnitTypes.eUNITTYPE_FREQ, ine_type_calculation = UnitTypes.eUNITTYPE_DFREQ }
        }
    }
}
