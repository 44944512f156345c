// Stand-in for the event argument classes and delegates of AxCTSCHARTLib_v02_01 (the AxHost wrapper of the chart
// ActiveX control), as the chart module (UI.Domain.ChartModule) and the power-system-status view (UI.Domain.PSSModule) subscribe to them.
namespace AxCTSCHARTLib_v02_01
{
    public delegate void _DCTSChartEvents_LButtonDblClkEventHandler(object sender, _DCTSChartEvents_LButtonDblClkEvent e);
    public delegate void _DCTSChartEvents_LegendStatusEventHandler(object sender, _DCTSChartEvents_LegendStatusEvent e);
    public delegate void _DCTSChartEvents_MouseMoveEventHandler(object sender, _DCTSChartEvents_MouseMoveEvent e);
    public delegate void _DCTSChartEvents_ToolTipEventHandler(object sender, _DCTSChartEvents_ToolTipEvent e);
    public delegate void _DCTSChartEvents_UserMenuItemSelectedEventHandler(object sender, _DCTSChartEvents_UserMenuItemSelectedEvent e);
    public delegate void _DCTSChartEvents_TimeRangeChangedEventHandler(object sender, _DCTSChartEvents_TimeRangeChangedEvent e);

    // Diagram and signal double-clicked, 0-based; -1 = none.
    public class _DCTSChartEvents_LButtonDblClkEvent
    {
        public short nDiag;
        public short nSig;
        public _DCTSChartEvents_LButtonDblClkEvent(short nDiag, short nSig) { this.nDiag = nDiag; this.nSig = nSig; }
    }

    // A legend check box was switched; the signal's Enable already holds the new state.
    public class _DCTSChartEvents_LegendStatusEvent
    {
        public short shDiagramID;
        public short shSignalId;
        public bool bLegendCheckboxStatus;
        public _DCTSChartEvents_LegendStatusEvent(short shDiagramID, short shSignalId, bool bLegendCheckboxStatus)
        {
            this.shDiagramID = shDiagramID;
            this.shSignalId = shSignalId;
            this.bLegendCheckboxStatus = bLegendCheckboxStatus;
        }
    }

    public class _DCTSChartEvents_MouseMoveEvent
    {
    }

    // The mouse rests on signal nSig; the handler may replace the text shown.
    public class _DCTSChartEvents_ToolTipEvent
    {
        public short nSig;
        public string lpstrText;
        public _DCTSChartEvents_ToolTipEvent(short nSig, string lpstrText) { this.nSig = nSig; this.lpstrText = lpstrText; }
    }

    // A user context-menu entry (id given to Add*MenuStrings) of diagram diagramNumber (0-based) was chosen.
    public class _DCTSChartEvents_UserMenuItemSelectedEvent
    {
        public short diagramNumber;
        public short menuID;
        public _DCTSChartEvents_UserMenuItemSelectedEvent(short diagramNumber, short menuID) { this.diagramNumber = diagramNumber; this.menuID = menuID; }
    }

    // The calendar's range moved: start and inclusive end, UTC seconds since 1970.
    public class _DCTSChartEvents_TimeRangeChangedEvent
    {
        public double start;
        public double end;
        public _DCTSChartEvents_TimeRangeChangedEvent(double start, double end) { this.start = start; this.end = end; }
    }
}
