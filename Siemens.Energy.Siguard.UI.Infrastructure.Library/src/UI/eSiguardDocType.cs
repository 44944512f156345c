namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.UI
{
    /// <summary>
    /// Where the dock workspace places a smart part (SiguardDockPanelSmartPartInfo.SiguardDockType).
    /// </summary>
    public enum eSiguardDocType
    {
        eDockableRight,
        Document,
        OperationalLogDock,
        StatusChooserDocType,
        DockAny
    }

    /// <summary>
    /// The kind of a smart part; the dock workspace wraps it in the matching SiguardDockContent.
    /// </summary>
    public enum eSiguardSmartPartType
    {
        Chart,
        Kernel,
        CaseRelated,
        ListTrees,
        Worldmap,
        PSRChart
    }
}
