/*
 * The two display states of a property list panel: collapsed or expanded.
 */
namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.PropertyListView
{
    public enum PanelStateOptions { Collapsed, Expanded };
}
