#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

#endregion Using Directives

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// Control for view for detailed charts
    /// </summary>
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {

        #region TableLayout Methods

        /// <summary>
        /// Called if a diagram is deleted
        /// </summary>
        /// <param name="row">Row of the deleted diagram</param>
        /// <param name="ctsChartHandling">True if only diagram from one ctschart.</param>
        private void RemoveElementsFromLimitList(int row, bool ctsChartHandling)
        {
            // Only formula-class curves in the deleted row are handled. A key of -1 is skipped.
            foreach (KeyValuePair<long, SignalTable> curveData in signalList)
            {
                if (((curveData.Value.Row == row) && (-1 != curveData.Key)) && (eChannelDataClass.CLASS_C == curveData.Value.MeasurementClass))
                {
                    if (CloseLimitViewEvent != null)
                    {
                        // A new, empty Control is passed instead of a workspace part, and both
                        // boolean flags are true.
                        CloseLimitViewData cLim = new CloseLimitViewData(new Control(), curveData.Key, eChannelDataClass.CLASS_C, true, ctsChartHandling);
                        CloseLimitViewEvent(this, new DataEventArgs<CloseLimitViewData>(cLim));
                    }
                }
            }
        }

        /// <summary>
        /// Called if a curve or diagram delete menu item is invoked.
        /// Removes controls from _detailedChartTableLayoutPanel.
        /// </summary>
        /// <param name="row">Row of the tablelayoutpanel</param>
        /// <param name="multiDiagram">True = diagram group</param>
        /// <param name="rowOffset">Offset caused by thicker rows</param>
        private void ReleaseTableLayoutControls(int row, bool multiDiagram, int rowOffset)
        {
            // 1 is the diagram count assumed for a single diagram. It is replaced for diagram
            // groups.
            int diagCount = Convert.ToInt32(1);

            // searchRow is the shared input read by the FindRow predicate, so it must be set
            // before each Find.
            searchRow = row - rowOffset;

            // The lookup is done before any control is removed, while the row still maps to its
            // signal.
            KeyValuePair<long, SignalTable> kvp = signalList.Find(FindRow);

            if (0 < workspaceList.Count)
            {
                foreach (KeyValuePair<int, LimitInfoViewData> viewInfo in workspaceList)
                {
                    // Only the editor opened on the deleted row is closed (key row + 1). At most
                    // one is handled.
                    if (viewInfo.Key == row + 1)
                    {
                        DeckWorkspace workspace = viewInfo.Value.LimitViewWorkspace;
                        Control cPart = workspace.ActiveSmartPart;
                        if (CloseLimitViewEvent != null)
                        {
                            CloseLimitViewData cLim = new CloseLimitViewData(cPart, viewInfo.Value.Id, viewInfo.Value.Class, true, true);
                            CloseLimitViewEvent(this, new DataEventArgs<CloseLimitViewData>(cLim));
                        }
                        break;
                    }
                }
            }

            // Remove curve/diagram
            _detailedChartTableLayoutPanel.Controls.Remove(_detailedChartTableLayoutPanel.GetControlFromPosition(0, row - rowOffset));
            // Remove empty cell in limit editor column
            if ((null != kvp.Value) && multiDiagram)
            {
                // The group's extra editor cell sits diagCount rows below the group's first row,
                // as placed by launchCurveLimitEditor.
                diagCount = Convert.ToInt32(_diagCount[(kvp.Value.ChartInTable) - 1]);
                Control cEmptyCell = _detailedChartTableLayoutPanel.GetControlFromPosition(1, row - rowOffset + diagCount);
                if ((null != cEmptyCell) && ("LimitEditorContainer" == cEmptyCell.Name))
                {
                    bool editorOpen = false;
                    // If diagram was open, delete diagram instance
                    foreach (Control field in cEmptyCell.Controls)
                    {
                        if (field is DeckWorkspace)
                        {
                            editorOpen = true;
                        }
                        else
                        {
                            cEmptyCell.Controls.Remove(field);
                        }
                    }
                    // A container that still holds a DeckWorkspace is kept, because an editor is
                    // still living in it.
                    if (!editorOpen)
                    {
                        cEmptyCell.Controls.Clear();
                        _detailedChartTableLayoutPanel.Controls.Remove(cEmptyCell);
                    }
                }
                // Checks the row just above the deleted one to decide whether the bottom border
                // has to move there.
                searchRow = row - 1;

                kvp = signalList.Find(FindRow);

                // The border moves only when rows were offset and the deleted diagram was the last
                // one of its group (diagCount equals DiagramInChart).
                if ((null != kvp.Value) && (0 < rowOffset) && (diagCount == kvp.Value.DiagramInChart))
                {
                    //Check if deleted diagram was the last or if the previous diagram has an editor control and add border line if so
                    Control cCellPrev = _detailedChartTableLayoutPanel.GetControlFromPosition(1, (row - 1));
                    if ((null != cCellPrev) && ("LimitEditorContainer" == cCellPrev.Name))
                    {
                        Panel p = new Panel();
                        p.Height = 1;
                        p.Margin = new Padding(0);
                        p.BackColor = Color.Gray;
                        p.Dock = DockStyle.Bottom;
                        cCellPrev.Controls.Add(p);
                    }
                    else if (null == cCellPrev)
                    {
                        foreach (KeyValuePair<int, LimitInfoViewData> viewInfo in workspaceList)
                        {
                            // A non-short-circuit & evaluates both bounds. The range check is
                            // inclusive at both ends, covering row - rowOffset up to row -
                            // rowOffset + diagCount.
                            if (((viewInfo.Key - 1) >= (row - rowOffset)) & ((viewInfo.Key - 1) <= ((row - rowOffset) + diagCount)))
                            {
                                Panel p = new Panel();
                                p.Height = 1;
                                p.Margin = new Padding(0);
                                p.BackColor = Color.Gray;
                                p.Dock = DockStyle.Bottom;

                                Panel panelLimitEmpty = new Panel();
                                // No container exists in the previous row, so one is created to
                                // carry the border line. This is done only if some open editor
                                // lies within the deleted group's rows.
                                _detailedChartTableLayoutPanel.Controls.Add(panelLimitEmpty, 1, row - 1);
                                panelLimitEmpty.BackColor = SystemColors.AppWorkspace;
                                panelLimitEmpty.Location = new Point(0, 0);
                                panelLimitEmpty.Margin = new Padding(0);
                                panelLimitEmpty.Name = "LimitEditorContainer";
                                panelLimitEmpty.Dock = DockStyle.Fill;
                                panelLimitEmpty.Controls.Add(p);
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion TableLayout Methods

        #region LimitEditor Methods

        /// <summary>
        ///  Remove limit editor workspace
        /// </summary>
        /// <param name="row">Row</param>
        /// <param name="signalNumber">diagram</param>        
        private void RemoveCurveLimitView(int row, int signalNumber)
        {
            _detailedChartTableLayoutPanel.Focus();
            foreach (KeyValuePair<int, LimitInfoViewData> viewInfo in workspaceList)
            {
                // A row of -1 selects every open limit editor regardless of signal number.
                if ((-1 == row) || ((row + 1) == viewInfo.Key && signalNumber == viewInfo.Value.SignalNumber))
                {
                    DeckWorkspace workspace = viewInfo.Value.LimitViewWorkspace;
                    int counter = workspace.SmartParts.Count;

                    IEnumerator enumSmartParts = workspace.SmartParts.GetEnumerator();
                    enumSmartParts.MoveNext();
                    // The counter counts down from SmartParts.Count, once for each closed Control.
                    // The enumerator moves on only past items that are not Controls.
                    do
                    {
                        object item = enumSmartParts.Current;
                        if (item is Control)
                        {
                            workspace.Close(((Control)item));
                            counter--;
                        }
                        else
                        {
                            enumSmartParts.MoveNext();
                        }
                    } while (0 < counter);


                    // Column 1 of the editor's row holds the LimitEditorContainer that carries the
                    // DeckWorkspace.
                    Control controlToDelete = _detailedChartTableLayoutPanel.GetControlFromPosition(1, viewInfo.Key - 1);

                    //Remove DeckWorkspace
                    controlToDelete.Controls.Clear();
                    _detailedChartTableLayoutPanel.Controls.Remove(controlToDelete);

                    //Remove Diagramview
                    searchRow = viewInfo.Key - 1;

                    KeyValuePair<long, SignalTable> kvp = signalList.Find(FindRow);
                    if (null != kvp.Value)
                    {
                        int diagCount = Convert.ToInt32(_diagCount[(kvp.Value.ChartInTable) - 1]);
                        // This matches where launchCurveLimitEditor put the group's extra
                        // container: row + diagCount - diagram. For a key of 5 (row 4), a
                        // diagCount of 3 and diagram 1, this is row 6.
                        Control cEmptyCell = _detailedChartTableLayoutPanel.GetControlFromPosition(1, diagCount + viewInfo.Key - kvp.Value.DiagramInChart - 1);
                        if ((null != cEmptyCell) && ("LimitEditorContainer" == cEmptyCell.Name))
                        {
                            cEmptyCell.Controls.Clear();
                            _detailedChartTableLayoutPanel.Controls.Remove(cEmptyCell);
                        }
                    }
                    //Remove border panels on edited controls if necessary
                    Control cCurve = _detailedChartTableLayoutPanel.GetControlFromPosition(0, viewInfo.Key - 1);
                    if (cCurve is Panel)
                    {
                        // The editor column is free again, so the curve panel is spread back over
                        // both columns. The opposite of this is done when an editor opens.
                        _detailedChartTableLayoutPanel.SetColumnSpan(cCurve, 2);
                    }

                    foreach (KeyValuePair<long, SignalTable> curveData in signalList)
                    {
                        if (curveData.Key == viewInfo.Value.Id)
                        {
                            RemoveAllLimitLines(curveData.Value);
                        }
                    }
                }
            }

            // For row -1 the whole list is cleared here, after the loop, because removing entries
            // while enumerating it would invalidate the enumeration.
            if (-1 == row)
            {
                workspaceList.Clear();
                finishLimitButton.Visible = false;
                return;
            }

            foreach (KeyValuePair<int, LimitInfoViewData> viewInfo in workspaceList)
            {
                if ((row + 1) == viewInfo.Key && signalNumber == viewInfo.Value.SignalNumber)
                {
                    // Only one matching entry is removed. The break is required because the list
                    // is modified while it is being enumerated.
                    workspaceList.Remove(viewInfo);
                    break;
                }
            }
            // The finish button stays visible while any editor remains open.
            if (workspaceList.Count == 0)
            {
                finishLimitButton.Visible = false;
            }
        }

        /// <summary>
        /// Deletes all limit lines rom the diagram signal list.
        /// Diagram needs to be redrawn manually
        /// </summary>
        /// <param name="sigTable">Selected Signaltable</param>
        private void RemoveAllLimitLines(SignalTable sigTable)
        {
            foreach (SignalLimitTable limit in sigTable.SignalLimitList)
            {
                // Clear each limit line first              
                ((CTSCHARTLib_v02_01.ITSSignal)sigTable.Diagram.Signals((short)(limit.DiagramSignalNumber - 1))).ClearAll();
            }
            // Update Diagram count in diagram and delete each signal from ctschart->diagram
            sigTable.Diagram.NumSignals = (short)(sigTable.Diagram.NumSignals - sigTable.SignalLimitList.Count);

            // The list is cleared only after the count has been reduced, because that subtraction
            // uses its Count.
            sigTable.SignalLimitList.Clear();
            sigTable.Chart.Refresh();
        }

        /// <summary>
        /// Redraws all limit lines in the diagram signal list
        /// </summary>
        /// <param name="kvp">Signaltable</param>
        private void RedrawAllLimitLines(KeyValuePair<long, SignalTable> kvp)
        {
            AxCTSCHARTLib_v02_01.AxCTSChart ctsChart = null;
            CTSCHARTLib_v02_01.TSDIAGRAM ctsDiagram = null;
            CTSCHARTLib_v02_01.TSSIGNAL ctsLimitSignal = null;

            foreach (KeyValuePair<long, SignalTable> curveData in signalList)
            {
                if ((kvp.Value.ChartInTable == curveData.Value.ChartInTable) && (kvp.Key == curveData.Key))
                {
                    ctsChart = curveData.Value.Chart;
                    ctsDiagram = curveData.Value.Diagram;

                    // Redraw each limit line
                    foreach (SignalLimitTable limit in kvp.Value.SignalLimitList)
                    {
                        // Increase Diagram count in ctschart->diagram to enable displaying signals
                        ctsDiagram.NumSignals++;

                        // After the increment, the new slot is the last index. For example, 3
                        // signals become 4, and index 3 is used for the limit line.
                        ctsLimitSignal = ctsDiagram.Signals((short)(ctsDiagram.NumSignals - 1));
                        ctsLimitSignal.ClearAll();
                        ctsLimitSignal.ShowName = false;
                        ctsLimitSignal.Type = (short)1;
                        ctsLimitSignal.Color = (uint)0;
                        ctsLimitSignal.LineStyle = (short)1;
                        ctsLimitSignal.LineWidth = (short)1;
                        ctsLimitSignal.YUnit = kvp.Value.YAxis.Unit;

                        // Use the limit values as signals for limit lines, but only if channel data type is float or double                                
                        if ((eChannelDataType.Analog == curveData.Value.CurveType) || (eChannelDataType.Digital == curveData.Value.CurveType))
                        {
                            // The limit is drawn as two points with the same y-value, one at x = 0
                            // and one at x = 1e+99. The result is a horizontal line across any
                            // x-range the chart shows.
                            ctsLimitSignal.SetValue(0, limit.LimitValue);
                            ctsLimitSignal.SetValue(1e+99, limit.LimitValue);
                        }
                    }
                    ctsChart.Refresh();
                }
            }
        }

        #endregion LimitEditor Methods

        #region Menu Methods

        /// <summary>
        /// Launch curve limit editor, if there is a curve, and no other limit editor open
        /// </summary>
        /// <param name="chart">Detailed Chart ctsEngine</param>
        /// <param name="diagram">Diagram number</param>
        /// <param name="signalNumber">Signal number of a diagram</param>
        private void launchCurveLimitEditor(AxCTSCHARTLib_v02_01.AxCTSChart chart, int diagram, int signalNumber)
        {
            // If there is a curve, and no other limit editor open launch limit editor
            if (editLimitButton.Enabled || 0 < workspaceList.Count)
            {
                foreach (KeyValuePair<long, SignalTable> curveData in signalList)
                {
                    // Curves whose MeasurementType is double are not offered the limit editor.
                    if (chart == curveData.Value.Chart && diagram == curveData.Value.DiagramInChart
                        && signalNumber == curveData.Value.CurveInDiagram &&
                        eChannelDataType.Digital != curveData.Value.MeasurementType)
                    {
                        // Check whether limit editor for the selected diagram is open                        
                        bool limitViewDiagramIsOpen = false, workSpaceExists = false;

                        if (!limitViewDiagramIsOpen)
                        {
                            if (0 < workspaceList.Count)
                            {
                                workSpaceExists = true;

                                //Close Limit view and release the control bounded to the deckworkspace
                                foreach (KeyValuePair<int, LimitInfoViewData> viewInfo in workspaceList)
                                {
                                    // Only the first open workspace is handled before the break.
                                    // Its first child control is the one passed on.
                                    DeckWorkspace workSpaceOld = viewInfo.Value.LimitViewWorkspace;
                                    IEnumerator enumSmartParts = workSpaceOld.Controls.GetEnumerator();
                                    enumSmartParts.MoveNext();
                                    object item = enumSmartParts.Current;
                                    if (CloseLimitViewEvent != null)
                                    {
                                        CloseLimitViewData cLim = new CloseLimitViewData((Control)item, viewInfo.Value.Id, viewInfo.Value.Class, false, true);
                                        CloseLimitViewEvent(this, new DataEventArgs<CloseLimitViewData>(cLim));
                                    }
                                    break;
                                }
                            }
                        }


                        // Create new limit editor view DIAGRAM CLICK
                        DeckWorkspace workSpace = new DeckWorkspace();
                        workSpace.Dock = DockStyle.Fill;
                        // The workspace name carries the same row + 1 value as its list key.
                        workSpace.Name = "deckWorkspace" + (curveData.Value.Row + 1);

                        LimitInfoViewData limitViewData = new LimitInfoViewData();
                        limitViewData.LimitViewWorkspace = workSpace;
                        limitViewData.Chart = curveData.Value.Chart;
                        limitViewData.Id = curveData.Key;
                        limitViewData.UnitName = curveData.Value.Unit;
                        limitViewData.SignalNumber = Convert.ToInt16(signalNumber);
                        limitViewData.Class = curveData.Value.MeasurementClass;

                        //Add view container to diagram row                       
                        // A further diagram's row holds no control of its own; its chart's panel covers it.
                        Control cCurve = _detailedChartTableLayoutPanel.GetControlFromPosition(0, curveData.Value.Row) ?? curveData.Value.Chart.Parent;
                        if (cCurve is Panel)
                        {
                            Panel p = (Panel)cCurve;
                            // Shrinking the curve panel to one column frees column 1 of this row
                            // for the editor container.
                            _detailedChartTableLayoutPanel.SetColumnSpan(p, 1);
                        }

                        Panel panelLimitEmpty = new Panel();
                        _detailedChartTableLayoutPanel.Controls.Add(panelLimitEmpty, 1, curveData.Value.Row);
                        panelLimitEmpty.BackColor = SystemColors.AppWorkspace;
                        panelLimitEmpty.Location = new Point(0, 0);
                        panelLimitEmpty.Margin = new Padding(0);
                        panelLimitEmpty.Name = "LimitEditorContainer";
                        panelLimitEmpty.Dock = DockStyle.Fill;
                        panelLimitEmpty.Controls.Add(workSpace);

                        // Add a border
                        Panel p1 = new Panel();
                        p1.Height = 1;
                        p1.Margin = new Padding(0);
                        p1.BackColor = Color.Gray;
                        p1.Dock = DockStyle.Bottom;

                        //Add empty cell to diagram row if diagram group
                        int diagCount = Convert.ToInt32(_diagCount[(curveData.Value.ChartInTable) - 1]);

                        // In a diagram group that does not end at the clicked diagram, a second
                        // container with the border is placed in the group's last row. Its index
                        // is row + diagCount - diagram, so row 4, diagCount 3 and diagram 1 gives
                        // row 6. Otherwise the border stays in the editor's own container.
                        if ((1 < diagCount) & !(diagCount == diagram))
                        {
                            Panel panelEmptyEditor = new Panel();
                            _detailedChartTableLayoutPanel.Controls.Add(panelEmptyEditor, 1, curveData.Value.Row + diagCount - diagram);
                            panelEmptyEditor.BackColor = SystemColors.AppWorkspace;
                            panelEmptyEditor.Location = new Point(0, 0);
                            panelEmptyEditor.Margin = new Padding(0);
                            panelEmptyEditor.Name = "LimitEditorContainer";
                            panelEmptyEditor.Dock = DockStyle.Fill;
                            panelEmptyEditor.Controls.Add(p1);
                        }
                        else
                        {
                            panelLimitEmpty.Controls.Add(p1);
                        }

                        // Add to the opened limit editor workspace list
                        workspaceList.Add(new KeyValuePair<int, LimitInfoViewData>(curveData.Value.Row + 1, limitViewData));

                        finishLimitButton.Visible = true;

                        if (CreateCurveLimitEvent != null)
                        {
                            CreateCurveLimitEvent(this, new DataEventArgs<LimitInfoViewData>(limitViewData));
                        }
                        break;
                    }
                }
            }
        }

        #endregion Menu Methods

        #region Message Boxes

        /// <summary>
        /// Sends limit editor warning message
        /// </summary>
        private void sendLimitEditorWarningMessage()
        {
            string text = "Other Limit Editor is already open.";
            string caption = "Limit Editor";
            MessageBoxButtons button = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Hand;

            MessageBox.Show(text, caption, button, icon);
        }

        /// <summary>
        /// Sends close diagram warning message
        /// </summary>
        private void sendCloseDiagramWarningMessage()
        {
            string text = "You cannot delete diagrams from diagram group, when formula diagram editing is in progress.\nClose formula diagram first !";
            string caption = "Close diagram";
            MessageBoxButtons button = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Hand;

            MessageBox.Show(text, caption, button, icon);
        }

        /// <summary>
        /// Sends init chart error message
        /// </summary>
        private void sendInitChartErrorMessage()
        {
            string text = "Chart creation was not successful.\nClose Chart View window and load again.";
            string caption = "Chart View initialisation";
            MessageBoxButtons button = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Hand;

            MessageBox.Show(text, caption, button, icon);
        }

        #endregion Message Boxes

        #region Timecursor related methods

        /// <summary>
        /// Sets the second timecursor on a new position if the time stamp class is selected
        /// </summary>
        /// <param name="signalTable"></param>
        private void SetSecondTimeCursor(SignalTable signalTable)
        {
            AxCTSCHARTLib_v02_01.AxCTSChart ctsChart = signalTable.Chart;
            // An unchecked "show cursor" item means the user is switching the second cursor on. A
            // checked item means it is being switched off.
            if (!signalTable.Diagram.GetCheckMarkStatusForContextMenuItem(signalTable.MenuShowCursorId))
            {
                ctsChart.Cursor2Enabled = true;
                ctsChart.Cursor2Color = DefaultChartSettings.SecondTimeCursorColor;
                ctsChart.Cursor2Interactive = true;
                ctsChart.Cursor2LineStyle = 0;
                ctsChart.Cursor2LineWidth = 2;
                ctsChart.Cursor2Sticked = false;

                // The second cursor is placed one fifth of the visible x-range away from the
                // current time. For XBegin 0 and XEnd 100 the offset is 20. At time 90 only 10
                // remains to the right edge, so the cursor goes to 70; at time 30 it goes to 50.
                // This keeps it inside the view.
                double scaleDiff = (ctsChart.XEnd - ctsChart.XBegin) * 0.2;

                // This branch handles a current time within the last fifth of the range. The
                // cursor is placed to the left, since placing it to the right would push it past
                // XEnd.
                if ((ctsChart.XEnd - _currentTime) < scaleDiff)
                {
                    ctsChart.Cursor2XValue = _currentTime - scaleDiff;
                }
                else
                {
                    ctsChart.Cursor2XValue = _currentTime + scaleDiff;
                }

                signalTable.IsMeasureLine = true;
            }
            else
            {
                ctsChart.Cursor2Enabled = false;
                signalTable.IsMeasureLine = false;
            }
        }

        /// <summary>
        /// Set check mark for second cursor in each diagram
        /// </summary>
        /// <param name="signalTable">Selected signal</param>
        private void SetCheckmarkForSecondCursorInSameChart(SignalTable signalTable)
        {

            foreach (KeyValuePair<long, SignalTable> kvp in signalList)
            {
                // Synchronising runs only from the first curve of a diagram, and only touches
                // other diagrams of the same chart. Their check marks are set to the opposite of
                // the chart's current Cursor2Enabled.
                if (signalTable.Chart == kvp.Value.Chart && 1 == signalTable.CurveInDiagram
                    && signalTable.Diagram != kvp.Value.Diagram)
                {
                    kvp.Value.Diagram.SetCheckMarkStatusForContextMenuItem(kvp.Value.MenuShowCursorId, !signalTable.Chart.Cursor2Enabled);
                    kvp.Value.IsSecondCursor = !signalTable.Chart.Cursor2Enabled;
                }
            }
        }

        /// <summary>
        /// Resets the checkmark and cursor 2 visibility
        /// </summary>
        /// <param name="signalTable">Selected signal</param>
        private void ResetSecondTimeCursor(SignalTable signalTable)
        {
            signalTable.Diagram.SetCheckMarkStatusForContextMenuItem(signalTable.MenuShowCursorId, false);
            signalTable.Chart.Cursor2Enabled = false;
            signalTable.IsSecondCursor = false;
        }
        /// <summary>
        /// Set the horizontal line in all diagrams of one ctschart
        /// </summary>
        /// <param name="chart">Selected chart</param>
        private void SetHorizontalLine(AxCTSCHARTLib_v02_01.AxCTSChart chart)
        {
            foreach (KeyValuePair<long, SignalTable> kvp in signalList)
            {
                if (chart == kvp.Value.Chart && 0 != kvp.Value.SubMenuMeasureLineId)
                {
                    // A measure line is shown on a cursor only when its sub-menu item is checked
                    // and that cursor is enabled. Value tips follow if either line is shown.
                    kvp.Value.Signal.ShowYHairCursor1 = (kvp.Value.Diagram.GetCheckMarkStatusForContextMenuItem(kvp.Value.SubMenuMeasureLineId) && chart.Cursor1Enabled) ? true : false;
                    kvp.Value.Signal.ShowYHairCursor2 = (kvp.Value.Diagram.GetCheckMarkStatusForContextMenuItem(kvp.Value.SubMenuMeasureLineId) && chart.Cursor2Enabled) ? true : false;
                    kvp.Value.Signal.DisplayValueTips = (kvp.Value.Signal.ShowYHairCursor1 || kvp.Value.Signal.ShowYHairCursor2) ? true : false;
                    kvp.Value.IsMeasureLine = (kvp.Value.Diagram.GetCheckMarkStatusForContextMenuItem(kvp.Value.SubMenuMeasureLineId)) ? true : false;
                }
            }
        }
        /// <summary>
        /// Set horizontal line
        /// </summary>
        /// <param name="signalTable">Selected signal</param>
        private void SetHorizontalLine(SignalTable signalTable)
        {
            // The negated check mark is used, so the lines are set as if the sub-menu item had
            // already been toggled.
            signalTable.Signal.ShowYHairCursor1 = (!signalTable.Diagram.GetCheckMarkStatusForContextMenuItem(signalTable.SubMenuMeasureLineId) && signalTable.Chart.Cursor1Enabled) ? true : false;
            signalTable.Signal.ShowYHairCursor2 = (!signalTable.Diagram.GetCheckMarkStatusForContextMenuItem(signalTable.SubMenuMeasureLineId) && signalTable.Chart.Cursor2Enabled) ? true : false;
            signalTable.Signal.DisplayValueTips = (signalTable.Signal.ShowYHairCursor1 || signalTable.Signal.ShowYHairCursor2) ? true : false;
            signalTable.IsMeasureLine = (!signalTable.Diagram.GetCheckMarkStatusForContextMenuItem(signalTable.SubMenuMeasureLineId)) ? true : false;
            signalTable.Chart.Refresh();
        }

        /// <summary>
        /// Resets the horizontal line, if shown
        /// </summary>
        /// <param name="signalTable">Signal</param>
        private void ResetHorizontalLine(SignalTable signalTable)
        {
            // A menu id of 0 means that menu item was never created for this signal, so it is
            // skipped.
            if (0 != signalTable.MenuShowCursorId)
            {
                signalTable.Diagram.SetCheckMarkStatusForContextMenuItem(signalTable.MenuShowCursorId, false);
                signalTable.IsSecondCursor = false;
            }
            if (0 != signalTable.MenuMeasureLineId)
            {
                signalTable.Diagram.SetCheckMarkStatusForContextMenuItem(signalTable.MenuMeasureLineId, false);
            }
            if (0 != signalTable.SubMenuMeasureLineId)
            {
                signalTable.Diagram.SetCheckMarkStatusForContextMenuItem(signalTable.SubMenuMeasureLineId, false);
                signalTable.Signal.ShowYHairCursor1 = false;
                signalTable.Signal.ShowYHairCursor2 = false;
                signalTable.Signal.DisplayValueTips = false;
                signalTable.IsMeasureLine = false;

            }
        }
        #endregion Timecursor related methods

        #region Find Methods For All Lists

        /// <summary>
        /// Predicate for finding a row number
        /// </summary>
        /// <param name="listPair"></param>
        /// <returns>True if found.</returns>
        private bool FindRow(KeyValuePair<long, SignalTable> listPair)
        {
            // FindRow and the other predicates read searchRow, searchKey, searchChart,
            // searchDiagNumber, searchMenuId and searchItem. The caller must set these fields
            // before each Find.
            if (searchRow == listPair.Value.Row)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for find the first signal in a row
        /// </summary>
        /// <param name="listPair"></param>
        /// <returns></returns>
        private bool FindFirstSignalInRow(KeyValuePair<long, SignalTable> listPair)
        {
            // This matches only curve 1 of the row, which is the first signal drawn in that
            // diagram.
            if (searchRow == listPair.Value.Row && 1 == listPair.Value.CurveInDiagram)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for finding a row number in a Formula list
        /// </summary>
        /// <param name="fs">Formula Signal</param>
        /// <returns>True if row found.</returns>
        private bool FindRow(FormulaSignalTable fs)
        {
            if (searchRow == fs.Signal.Row)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for finding a key number
        /// </summary>
        /// <param name="listPair"></param>
        /// <returns>True if found.</returns>
        private bool FindKey(KeyValuePair<long, SignalTable> listPair)
        {
            if (searchKey == listPair.Key)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for finding the first diagram in a chart
        /// </summary>
        /// <param name="listPair"></param>
        /// <returns></returns>
        private bool FindFirstDiagramInChart(KeyValuePair<long, SignalTable> listPair)
        {
            // A CurveInDiagram of 0 is excluded, so only rows holding an actual curve in diagram 1
            // match.
            if (searchChart == listPair.Value.Chart && 1 == listPair.Value.DiagramInChart
                && 0 != listPair.Value.CurveInDiagram)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Predicate for finding a item
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool FindItem(long item)
        {
            if (searchItem == item)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for finding signal data in a signal list with a specific ctschart and diagram group with a specific MenuId
        /// </summary>
        /// <param name="listPair">Signal list</param>
        /// <returns>True if found</returns>
        private bool FindSignalWithMenuShowCursorId(KeyValuePair<long, SignalTable> listPair)
        {
            // The non-short-circuit & evaluates all three comparisons. The result is the same as
            // with &&.
            if ((searchChart == listPair.Value.Chart) &
                (searchDiagNumber == listPair.Value.DiagramInChart) &
                (searchMenuId == listPair.Value.MenuShowCursorId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for finding signal data in a signal list with a specific ctschart and diagram group with a specific MenuId
        /// </summary>
        /// <param name="listPair">Signal list</param>
        /// <returns>True if found</returns>
        private bool FindSignalWithMenuShowMeasureLineId(KeyValuePair<long, SignalTable> listPair)
        {
            if ((searchChart == listPair.Value.Chart) &
                (searchDiagNumber == listPair.Value.DiagramInChart) &
                (searchMenuId == listPair.Value.SubMenuMeasureLineId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for finding signal data in a signal list with a specific ctschart and diagram group with a specific MenuId
        /// </summary>
        /// <param name="listPair">Signal list</param>
        /// <returns>True if found</returns>
        private bool FindSignalWithMenuAverageId(KeyValuePair<long, SignalTable> listPair)
        {
            if ((searchChart == listPair.Value.Chart) &
                (searchDiagNumber == listPair.Value.DiagramInChart) &
                (searchMenuId == listPair.Value.SubMenuAverageId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for finding signal data in a signal list with a specific ctschart and diagram group with a specific LimitId
        /// </summary>
        /// <param name="listPair">Signal list</param>
        /// <returns>True if found</returns>
        private bool FindSignalWithMenuLimitId(KeyValuePair<long, SignalTable> listPair)
        {
            if ((searchChart == listPair.Value.Chart) &
                (searchDiagNumber == listPair.Value.DiagramInChart) &
                (searchMenuId == listPair.Value.SubMenuLimitId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for finding formula data in a formula list with a specific ctschart and diagram group with a specific MenuId
        /// </summary>
        /// <param name="fs">Formula signal</param>
        /// <returns>True if found</returns>
        private bool FindEditFormulaSignalWithMenuId(FormulaSignalTable fs)
        {
            if ((searchChart == fs.Signal.Chart) &
                (searchDiagNumber == fs.Signal.DiagramInChart) &
                (searchMenuId == fs.SubMenuEditId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for finding formula data in a formula list with a specific ctschart and diagram group with a specific MenuId
        /// </summary>
        /// <param name="fs">Formula signal</param>
        /// <returns>True if found</returns>
        private bool FindSaveFormulaSignalWithMenuId(FormulaSignalTable fs)
        {
            if ((searchChart == fs.Signal.Chart) &
                (searchDiagNumber == fs.Signal.DiagramInChart) &
                (searchMenuId == fs.SubMenuSaveId))
            {
                return true;
            }
            return false;
        }

        #endregion Find Methods For All Lists


        #region Misc.

        /// <summary>
        /// Check a string to see if it can be converted to datatype double
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool IsTextRegular(string text)
        {
            // The culture's decimal separator is escaped with a backslash inside a character
            // class. The pattern accepts "12", "-3" and "4." followed by digits. It rejects an
            // empty string, a leading separator such as ".5", exponents and group separators.
            string regex = @"^[-+]?[0-9]+[\" + m_CultureInfo.NumberFormat.NumberDecimalSeparator + "]?[0-9]*$";
            System.Text.RegularExpressions.Regex NumberRegex = new System.Text.RegularExpressions.Regex(regex);
            return NumberRegex.IsMatch(text);
        }

        /// <summary>
        /// Convert current time to nearest row.
        /// </summary>
        /// <returns>Nearest x-value in a row</returns>
        private int GetClosestTimestampIndex(double _currentTime, System.Collections.Generic.IList<Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxChannelData> measValues)
        {
            // This is a binary search over measValues, which must be non-empty and sorted
            // ascending by dTime. maxIndex starts at Count, an exclusive bound, so index Count is
            // never read.
            int row = 0;
            int minIndex = 0;
            int maxIndex = measValues.Count;
            do
            {
                // Integer halving keeps row strictly between minIndex and maxIndex until they are
                // adjacent. For times 0, 1, 2, 3 and a current time of 2.5, the search ends with
                // row 2.
                row = (maxIndex + minIndex) / 2;

                if (_currentTime < measValues[row].dTime)
                {
                    maxIndex = row;
                }
                else
                {
                    minIndex = row;
                }
            } while (maxIndex - minIndex > 1);
            // If the search stops on a sample later than the current time, it steps back one so
            // the earlier sample is returned. At index 0 it cannot step back, so a time before the
            // first sample still gives 0.
            if (_currentTime < measValues[row].dTime && row > 0)
            {
                row--;
            }
            return row;
        }

        /// <summary>
        /// Get diagram for drag and drop.
        /// Mapping of scale diagram that will accept drop to its diagram instance.
        /// Used if scale only diagram group is limiting.
        /// </summary>
        private int GetDropDiagram(AxCTSCHARTLib_v02_01.AxCTSChart chart, int y)
        {
            short diagNum = 0;
            int height = getDiagramHeight(chart, diagNum);

            // The loop walks down the diagrams until the drop y lies above a diagram's bottom
            // edge. A height of 0 ends the walk, so y below all diagrams returns the first index
            // whose height is 0.
            while (y > height && height > 0)
            {
                diagNum++;
                height = getDiagramHeight(chart, diagNum);
            }

            return diagNum;
        }

        /// <summary>
        /// Get Z-height of a diagram instance of a ctschart
        /// </summary>
        /// <param name="ctsChart">A CTSChart instance</param>
        /// <param name="diagNum">A diagram index</param>
        /// <returns>Z-Height of the diagram</returns>
        private int getDiagramHeight(AxCTSCHARTLib_v02_01.AxCTSChart ctsChart, short diagNum)
        {
            int xBegin = 0;
            int xEnd = 0;
            int yBegin = 0;
            int yEnd = 0;

            foreach (KeyValuePair<long, SignalTable> curveData in signalList)
            {
                if (ctsChart == curveData.Value.Chart)
                {
                    int ctsIdx = curveData.Value.ChartInTable;
                }
            }

            // Only the bottom edge, yEnd, is returned. GetDropDiagram compares the drop y against
            // it.
            ctsChart.GetCTSDiagramsWindowRect(diagNum, ref xBegin, ref xEnd, ref yBegin, ref yEnd);

            return yEnd;
        }

        #endregion Misc.
    }
}
