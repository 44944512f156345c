namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Positions of the diagram context menu entries that carry a submenu per signal.
    /// </summary>
    public enum AxisDialogContextMenu
    {
        SHOW = 0,
        AVERAGED = 2,
        LIMIT = 3
    };
}
