/*
 * Declares a read-only view of a measurement for charts: its name, long ID, unit, data class,
 * channel type and multiplier string, with getters only, so callers cannot change these values
 * through it.
 */
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    /// <summary>
    /// Measurement as shown in charts
    /// </summary>
    public interface IChartMeasurement
    {
        string Name
        {
            get;
        }

        long ID
        {
            get;
        }

        IUnitType UnitType
        {
            get;
        }

        eChannelDataClass Class
        {
            get;
        }

        eChannelDataType ChannelType
        {
            get;
        }

        string Multiplier
        {
            get;
        }
    }
}
