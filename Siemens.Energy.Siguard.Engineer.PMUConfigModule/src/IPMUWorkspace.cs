/*
 * Defines what a PMU configuration view must expose: its tree and grid controls, enable flag and
 * selection indices, and methods that load configuration data and mark grid cells and device
 * status.
 */
using System.Windows.Forms;

using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.PMUConfigModule
{
    public interface IPMUView
    {
        TreeView PmuTreeView
        { get; }

        DataGridView MeasurementGrid
        { get; }

        DataGridView PMUConfigGrid
        { get; }

        bool ViewEnabled
        { set; get; }
        int IdxPMU
        { set; get; }
        int IdxPMUDev
        { set; get; }
        void SetConfigData(IConfigData configData);
        bool UserChangedPMUDevInfo
        { get; }
        void SetPMUsGridCellBgColor(int row, int col, bool parseError, short status, short bit);
        void SetPMUsGridCellEnabled(int row, int col, bool enabled);
        void UpdatePMUDevsPMUsInfo(PMUDev pmuDev, PMU pmu, short PMUDevErrorStatus, short PMUErrorStatus);
    }

    /// <summary>
    /// Handlers get the changed value only as a string, so any parsing falls to them.
    /// </summary>
    public delegate void PMUDevInfoChangedEventHandler(object sender, string newValue);
}
