/*
 * Manages the chart grid's lifecycle and toolbar actions. It redraws limit lines, enables or
 * disables chart context-menu entries, and tears down every chart together with its limit views.
 * It also reports which channel ids are shown, handles the create, scale, phasor-trail and limit
 * buttons, and decides whether a dragged item may drop onto a row. Most methods walk the shared
 * `signalList`, a list of id/`SignalTable` pairs. Row lookups go through the `FindRow` predicate,
 * so `searchRow` must be set to the wanted row before each `Find` or `FindAll`. Loops stop at
 * `RowCount - 1` because the last table row holds the spare panel that new charts are built in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using System.Drawing;
using System.Linq;
using System.Diagnostics;
using AxCTSCHARTLib_v02_01;
using CTSCHARTLib_v02_01;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        #region Methods

        /// <summary>
        /// For each limit in the signal table, clears that limit's signal and draws it again.
        /// Analog and digital curves get a horizontal line, phasor curves get a circle, and any
        /// other curve type is left cleared and empty.
        /// </summary>
        private void ReDrawLimitLine(SignalTable sigTable)
        {
            // Caches the table's chart and diagram so the loop below reuses them for every limit.
            AxCTSCHARTLib_v02_01.AxCTSChart axCTSChart = sigTable.Chart;
            CTSCHARTLib_v02_01.TSDIAGRAM diagram = sigTable.Diagram;
            CTSCHARTLib_v02_01.TSSIGNAL sigLimit = null;
            foreach (SignalLimitTable signalLimitTable in sigTable.SignalLimitList)
            {
                // `DiagramSignalNumber` is one-based and `Signals` takes a zero-based short index,
                // so limit signal 1 is read as index 0.
                sigLimit = diagram.Signals((short)(signalLimitTable.DiagramSignalNumber - 1));
                sigLimit.ClearAll();
                if (eChannelDataType.Analog == sigTable.CurveType
                   || eChannelDataType.Digital == sigTable.CurveType)
                {
                    ////fill curve from start to end x wise
                    sigLimit.SetValue(0, signalLimitTable.LimitValue);
                    // Two points at x = 0 and x = 1e99 with the same y give a horizontal line that
                    // spans any time range the chart can show.
                    sigLimit.SetValue(1e99, signalLimitTable.LimitValue);
                }
                else if (eChannelDataType.Phasor == sigTable.CurveType)
                {
                    // Plots 40 points at angles of i·π/20, which is 9 degrees apart, on a circle
                    // whose radius is the limit value.
                    int i;
                    double x, y;
                    for (i = 0; i < 40; i++)
                    {
                        // X is stretched by XEnd / YAxis.End so the circle keeps its shape when
                        // the axes have different ranges. For example, with limit 100, YAxis.End
                        // 200 and XEnd 400, at i = 10 (90°) x = 100·1/200·400 = 200 and y ≈ 0.
                        x = (signalLimitTable.LimitValue * Math.Sin((Math.PI / 20) * i)) / sigTable.YAxis.End * axCTSChart.XEnd;
                        // Y uses the limit value unscaled, so the circle's vertical reach equals
                        // the limit on the Y axis.
                        y = signalLimitTable.LimitValue * Math.Cos((Math.PI / 20) * i);
                        sigLimit.SetValue(x, y);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the trail settings that `setPhasorTrailButton_Click` later hands to the
        /// phasor-trail dialog event.
        /// </summary>
        public void SetPhasorTrailDots(PhasorTrailData trailData)
        {
            phasorTrailData = trailData;
        }

        /// <summary>
        /// Enable the context menu entry.
        /// </summary>
        /// <param name="enabled">If set to <c>true</c> [enabled]. Bool enabling the context menu.</param>
        public void EnableContextMenuEntry(bool enabled)
        {
            // An id of 0 means no such menu item was registered for the signal, so it is skipped.
            // `DisableContextMenuItem` takes a disable flag, which is why each call passes the
            // inverse of `enabled`.
            foreach (var signal in this.signalList)
            {
                if (0 != signal.Value.MenuShowCursorId)
                {
                    signal.Value.Diagram.DisableContextMenuItem(signal.Value.MenuShowCursorId, !enabled);
                }

                if (0 != signal.Value.MenuMeasureLineId)
                {
                    signal.Value.Diagram.DisableContextMenuItem(signal.Value.MenuMeasureLineId, !enabled);
                }

                if (0 != signal.Value.SubMenuMeasureLineId)
                {
                    signal.Value.Diagram.DisableContextMenuItem(signal.Value.SubMenuMeasureLineId, !enabled);
                }

                // Only switching off resets the cursors. Turning the entries back on leaves cursor
                // positions as they are.
                if (false == enabled)
                {
                    ////TimeCursor stays on first diagram when EnutMenu is switched off so reset TimeCursor position
                    ResetHorizontalLine(signal.Value);
                    // Signals with `CurveInDiagram` equal to 1 also have their second diagram's
                    // time cursor reset.
                    if (1 == signal.Value.CurveInDiagram)
                    {
                        ////reset TimeCursor position of second diagram in chart
                        ResetSecondTimeCursor(signal.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Tears everything down in this order: unsubscribe measurements and remove formula names
        /// per row, dispose every chart control, close open limit views and limit-list entries per
        /// row, then clear all lists and the table. Any exception is asserted and rethrown as a new
        /// exception carrying the original message and inner exception.
        /// </summary>
        public void DeleteAllCharts()
        {
            try
            {
                // The table is hidden for the teardown so the layout does not repaint row by row.
                // It is not shown again here.
                _detailedChartTableLayoutPanel.Hide();
                // The last row holds the spare panel, so both row loops stop before it.
                int rows = _detailedChartTableLayoutPanel.RowCount;
                Panel panel = new Panel();
                for (int i = 0; i < rows - 1; i++)
                {
                    // A row that a chart of several diagrams covers holds no control of its own
                    // and belongs to that chart's panel.
                    panel = (Panel)_detailedChartTableLayoutPanel.GetControlFromPosition(0, i) ?? panel;
                    // Keeps `searchRow` equal to the row being handled while that row's
                    // measurements are unsubscribed.
                    searchRow = i;
                    // Rows whose panel is named Empty hold no chart, so they have nothing to
                    // unsubscribe.
                    if (ChartPanelType.Empty.ToString() != panel.Name)
                    {
                        UnsubscribeMeasurements(i);
                        this.RemoveFormulaNameFromServer(panel);
                    }
                }

                // Disposes each chart control only if it is not already disposed. The reference is
                // cleared either way, so no later code touches a disposed control.
                foreach (var signal in this.signalList)
                {
                    if (null != signal.Value && null != signal.Value.Chart)
                    {
                        if (!signal.Value.Chart.IsDisposed)
                        {
                            try
                            {
                                signal.Value.Chart.Dispose();
                            }
                            catch (Exception ex)
                            {
                                // On a dispose failure, asserts in debug builds and then rethrows,
                                // which stops the rest of the teardown.
                                Trace.Assert(false, ex.Message, "CTS Chart object despose not successful");
                                throw new Exception(ex.Message, ex.InnerException);
                            }
                        }
                        signal.Value.Chart = null;
                    }
                }

                ////has to be deleted if a workspace for limit editing is open
                for (int index = 0; index < rows - 1; ++index)
                {
                    // Entries in `workspaceList` are keyed by one-based row, so row index 0
                    // matches key 1.
                    if (0 < this.workspaceList.Count)
                    {
                        foreach (KeyValuePair<int, LimitInfoViewData> workspaceData in this.workspaceList)
                        {
                            if (workspaceData.Key == index + 1)
                            {
                                // The limit view to close is the active smart part of that row's
                                // deck workspace.
                                DeckWorkspace limitViewWorkspace = workspaceData.Value.LimitViewWorkspace;
                                Control limitView = limitViewWorkspace.ActiveSmartPart;
                                if (null != this.CloseLimitViewEvent)
                                {
                                    // Passes the limit view with its id and class to subscribers
                                    // of `CloseLimitViewEvent`. Nothing is raised when no one has
                                    // subscribed.
                                    CloseLimitViewData limitViewData = new CloseLimitViewData(limitView, workspaceData.Value.Id, workspaceData.Value.Class, true, false);
                                    this.CloseLimitViewEvent(this, new DataEventArgs<CloseLimitViewData>(limitViewData));
                                }
                                // Only the first workspace entry matching the row is closed.
                                break;
                            }
                        }
                    }

                    // Uses the same fallback as the first loop: a row without its own control
                    // reuses the previous row's panel.
                    panel = (Panel)_detailedChartTableLayoutPanel.GetControlFromPosition(0, index) ?? panel;
                    if (ChartPanelType.Empty.ToString() != panel.Name)
                    {
                        this.RemoveElementsFromLimitList(index, false);
                    }
                }

                // Clears the lists and table controls last, after every chart and view has been
                // released, and resets `RowCount` to 0.
                chartList.Clear();
                this.formulaSignalList.Clear();
                this.signalList.Clear();
                _detailedChartTableLayoutPanel.Controls.Clear();
                _detailedChartTableLayoutPanel.RowCount = 0;
           }
            catch (Exception ex)
            {
                Trace.Assert(false, ex.Message);
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #region Buttons

        #region Enable

        /// <summary>
        /// Returns distinct ids of analog and digital curves. Ids of -1 or below are skipped, which
        /// excludes the dummy chart from `createDummyChartButton_Click`, since it is tagged with
        /// measurement id -1.
        /// </summary>
        public List<long> LineChannelIds
        {
            get
            {
                List<long> selections = new List<long>();
                foreach (var signal in this.signalList)
                {
                    // `Contains` on the list drops duplicates when several entries in `signalList`
                    // share one id.
                    if (false == selections.Contains(signal.Key) && -1 < signal.Key)
                    {
                        if (eChannelDataType.Analog == signal.Value.CurveType
                            || eChannelDataType.Digital == signal.Value.CurveType)
                        {
                            selections.Add(signal.Key);
                        }
                    }
                }

                return selections;
            }
        }

        /// <summary>
        /// Returns distinct non-negative ids of phasor curves, filtered the same way as
        /// `LineChannelIds`.
        /// </summary>
        public List<long> PhasorChannelIds
        {
            get
            {
                List<long> selections = new List<long>();
                foreach (var signal in this.signalList)
                {
                    if (false == selections.Contains(signal.Key) && -1 < signal.Key)
                    {
                        if (eChannelDataType.Phasor == signal.Value.CurveType)
                        {
                            selections.Add(signal.Key);
                        }
                    }
                }

                return selections;
            }
        }

        /// <summary>
        /// Gets the nose curve channel ids.
        /// </summary>
        /// <value>The nose curve channel ids.</value>
        public List<long> NoseCurveIds
        {
            // Returns distinct non-negative ids of nose curves.
            get
            {
                List<long> selections = new List<long>();
                foreach (var signal in this.signalList)
                {
                    if (false == selections.Contains(signal.Key) && -1 < signal.Key)
                    {
                        if (eChannelDataType.Nose == signal.Value.CurveType)
                        {
                            selections.Add(signal.Key);
                        }
                    }
                }

                return selections;
            }
        }

        /// <summary>
        /// Returns distinct ids of swing curves. Unlike the other id lists it has no lower bound,
        /// so an id of -1 would be included.
        /// </summary>
        public List<long> PowerSwingIds
        {
            get
            {
                List<long> selections = new List<long>();
                foreach (var signal in this.signalList)
                {
                    if (false == selections.Contains(signal.Key) && eChannelDataType.Swing == signal.Value.CurveType)
                    {
                        selections.Add(signal.Key);
                    }
                }

                return selections;
            }
        }

        public string WorkspaceName
        {
            // Uses the name of the parent control, so it requires the view to be placed inside a
            // parent.
            get { return this.Parent.Name; }
        }

        /// <summary>
        /// Lets the owner switch the Edit Limit toolbar button on or off.
        /// </summary>
        public void EditLimitButtonEnabled(bool enable)
        {
            editLimitButton.Enabled = enable;
        }

        /// <summary>
        /// Lets the owner switch the Finish Limit toolbar button on or off.
        /// </summary>
        public void FinishLimitButtonEnabled(bool enable)
        {
            finishLimitButton.Enabled = enable;
        }

        public eChannelDataClass GetMeasurementClass(long measId)
        {
            // When no signal has the id, `FirstOrDefault` returns a default pair whose `Value` is
            // null. That is how the UNDEF fallback below is reached.
            KeyValuePair<long, SignalTable> signal = this.signalList.FirstOrDefault(sig => sig.Value.MeasurementId == measId);

            if (null != signal.Value)
            {
                return signal.Value.MeasurementClass;
            }

            return eChannelDataClass.UNDEF;
        }

        #region Phasortrail

        /// <summary>
        /// Clears the pointer trail on phasor signals whose `DiagramInChart` is 1. Other entries
        /// and entries without a signal object are skipped.
        /// </summary>
        public void ResetPhasorTrail()
        {
            foreach (var signal in this.signalList)
            {
                if (null != signal.Value
                    && 1 == signal.Value.DiagramInChart
                    && eChannelDataType.Phasor == signal.Value.CurveType
                    && null != signal.Value.Signal)
                {
                    signal.Value.Signal.DrawPointerTrail(0);
                }
            }
        }

        #endregion Phasortrail

        #endregion Enable

        #region Create_Button_Actions

        /// <summary>
        /// Builds a placeholder analog list item with measurement id -1 and class A, then creates a
        /// line chart from it in the spare last row. The `chartCreateBusy` flag is set here and
        /// blocks further clicks while it remains set.
        /// </summary>
        private void createDummyChartButton_Click(object sender, EventArgs e)
        {
            if (false == this.chartCreateBusy)
            {
                this.chartCreateBusy = true;
                // `RowCount - 1` is the index of the last row, which holds the spare panel.
                int rows = _detailedChartTableLayoutPanel.RowCount - 1;
                ListViewItem item = new ListViewItem(new string[] { "default", ChannelTypeText.Of(eChannelDataType.Analog), "", "" });
                ListViewItemTagData tagData = new ListViewItemTagData();
                tagData.MeasurementId = -1;
                tagData.ChartPanelType = ChartPanelType.LineChart;
                // A call whose sender is a `DetChartView` marks the item as loaded from favorites.
                if (sender is Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types.DetChartView)
                {
                    tagData.LoadedFromFavorites = true;
                }

                item.Tag = tagData;
                item.Name = eChannelDataClass.CLASS_A.ToString();
                // The cast lets a null cell through, and the `is` check then skips creation when
                // the row has no panel.
                Control control = (Panel)_detailedChartTableLayoutPanel.GetControlFromPosition(0, rows);
                if (control is Panel)
                {
                    Panel panel = (Panel)control;
                    // The panel is prepared before `createNewPanel` runs, and `createChart` then
                    // draws into that prepared panel at the same row index.
                    this.preparePanel(panel, item);
                    createNewPanel();
                    List<ListViewItem> listItem = new List<ListViewItem>();
                    listItem.Add(item);
                    this.createChart(listItem, rows, panel);
                }
            }
        }

        /// <summary>
        /// Shrinks every chart row by 50 pixels and re-lays out charts and formula controls. The
        /// row height may not drop below 150: from 200 it goes to 150, but from 150 the step to 100
        /// is reverted and nothing changes.
        /// </summary>
        private void scaleDownChartButton_Click(object sender, EventArgs e)
        {
            this._rowHeight -= 50;
            if (this._rowHeight < (2 * 75))
            {
                this._rowHeight += 50;
                return;
            }

            // Hiding the table and turning off AutoScroll keep it from repainting and jumping
            // while rows change size.
            _detailedChartTableLayoutPanel.Visible = false;

            Point topLeft = _detailedChartTableLayoutPanel.AutoScrollPosition;
            // The position is negated because the `AutoScrollPosition` setter expects a positive
            // offset, so the view can be restored after the resize.
            topLeft.Y = -topLeft.Y;                                                                  ////AutoScrollPosition property returns negative values
            _detailedChartTableLayoutPanel.AutoScroll = false;
            for (int rows = 0; rows < _detailedChartTableLayoutPanel.RowCount - 1; rows++)
            {
                // Row styles are shrunk for every row except the spare last one.
                _detailedChartTableLayoutPanel.RowStyles[rows].Height -= 50;

                searchRow = rows;
                // `FindRow` matches on `searchRow`, which was set on the line above, and returns
                // the first signal drawn in this row.
                KeyValuePair<long, SignalTable> keyValuePair = signalList.Find(new Predicate<KeyValuePair<long, SignalTable>>(FindRow));

                // Only the entry whose `DiagramInChart` is 1 resizes the chart. This keeps a chart
                // that spans several rows from being resized once per row.
                if (null != keyValuePair.Value && 1 == keyValuePair.Value.DiagramInChart)
                {
                    AxCTSChart chart = keyValuePair.Value.Chart;
                    // Phasor pointer trails on every diagram and signal are cleared before the
                    // resize.
                    if (eChannelDataType.Phasor == keyValuePair.Value.CurveType)
                    {
                        for (short ix = 0; ix < chart.NumDiagrams; ++ix)
                        {
                            for (short iy = 0; iy < chart.Diagram(ix).NumSignals; ++iy)
                            {
                                chart.Diagram(ix).Signals(iy).DrawPointerTrail(0);
                            }
                        }
                    }

                    // A chart covers `_diagCount` rows for its chart index. For example, with a
                    // row height of 150 and 2 diagrams the chart becomes 300 pixels tall.
                    chart.Height = _rowHeight * (int)_diagCount[keyValuePair.Value.ChartInTable - 1];
                    Control control = _detailedChartTableLayoutPanel.GetControlFromPosition(0, rows);
                    if (control is Panel)
                    {
                        Panel panel = (Panel)control;
                        if (ChartPanelType.FormulaLineChart.ToString() == panel.Name
                            || ChartPanelType.FormulaPhasorChart.ToString() == panel.Name)
                        {
                            // Control names in formula panels are integer indices, so `counter`
                            // ends up as the highest index among the labels and text boxes.
                            // Converting a name that is not numeric throws.
                            int counter = 0;
                            foreach (Control ctrl in panel.Controls)
                            {
                                if (ctrl is Label || ctrl is TextBox)
                                {
                                    counter = Math.Max(counter, Convert.ToInt32(ctrl.Name, m_CultureInfo));
                                }
                            }

                            int drawTopPosition = this.CalculateDrawTopPosition(counter);
                            // The panel's `Tag` holds its row number, which offsets each control
                            // by whole rows.
                            int rowNumber = Convert.ToInt32(panel.Tag, m_CultureInfo);
                            foreach (Control control1 in panel.Controls)
                            {
                                if (control1 is Label)
                                {
                                    Label label = (Label)control1;
                                    // Each control sits at row·rowHeight + drawTop + 30·(index+1).
                                    // For example, row 1, row height 200, drawTop 10 and index 2
                                    // give 200 + 10 + 90 = 300.
                                    label.Top = (rowNumber * _rowHeight) + (drawTopPosition + (30 * (Convert.ToInt32(label.Name, m_CultureInfo) + 1)));
                                }
                                if (control1 is TextBox)
                                {
                                    TextBox textBox = (TextBox)control1;
                                    textBox.Top = (rowNumber * _rowHeight) + (drawTopPosition + (30 * (Convert.ToInt32(textBox.Name, m_CultureInfo) + 1)));
                                }
                                if (control1 is Button)
                                {
                                    Button button = (Button)control1;
                                    button.Top = (rowNumber * _rowHeight) + (drawTopPosition + (30 * (Convert.ToInt32(button.Name, m_CultureInfo) + 1)));
                                }
                            }
                        }
                    }
                }
            }

            _detailedChartTableLayoutPanel.AutoScroll = true;
            // AutoScroll is switched back on before restoring the position, because setting the
            // position has no effect while AutoScroll is off.
            _detailedChartTableLayoutPanel.AutoScrollPosition = topLeft;
            if (_detailedChartTableLayoutPanel.VerticalScroll.Visible)
            {
                // When a vertical scrollbar appears, the table is widened by 50 pixels.
                _detailedChartTableLayoutPanel.Width += 50;
            }

            _detailedChartTableLayoutPanel.Visible = true;
            // The toolbar buttons are repositioned after the table is shown again at its new size.
            this.RepositionButtons();
        }

        /// <summary>
        /// Mirror of `scaleDownChartButton_Click` that grows every row by 50 pixels, capped at
        /// 2000: from 1950 it goes to 2000, but the step from 2000 to 2050 is reverted.
        /// </summary>
        private void scaleUpChartButton_Click(object sender, EventArgs e)
        {
            this._rowHeight += 50;
            if (this._rowHeight > 2000)
            {
                this._rowHeight -= 50;
                return;
            }

            _detailedChartTableLayoutPanel.Visible = false;

            Point topLeft = _detailedChartTableLayoutPanel.AutoScrollPosition;
            topLeft.Y = -topLeft.Y;                                                                  ////AutoScrollPosition property returns negative values
            _detailedChartTableLayoutPanel.AutoScroll = false;
            for (int rows = 0; rows < _detailedChartTableLayoutPanel.RowCount - 1; rows++)
            {
                // Row styles grow by the same 50 pixels as `_rowHeight`, so the table rows and
                // chart heights stay in step.
                _detailedChartTableLayoutPanel.RowStyles[rows].Height += 50;

                searchRow = rows;
                // `searchRow` must be set before this `Find`, as in the scale-down handler.
                KeyValuePair<long, SignalTable> keyValuePair = signalList.Find(new Predicate<KeyValuePair<long, SignalTable>>(FindRow));

                if (null != keyValuePair.Value && 1 == keyValuePair.Value.DiagramInChart)
                {
                    AxCTSChart chart = keyValuePair.Value.Chart;
                    if (eChannelDataType.Phasor == keyValuePair.Value.CurveType)
                    {
                        for (short ix = 0; ix < chart.NumDiagrams; ++ix)
                        {
                            for (short iy = 0; iy < chart.Diagram(ix).NumSignals; ++iy)
                            {
                                chart.Diagram(ix).Signals(iy).DrawPointerTrail(0);
                            }
                        }
                    }

                    // Chart height is the new row height times the number of diagrams in that
                    // chart.
                    chart.Height = _rowHeight * (int)_diagCount[keyValuePair.Value.ChartInTable - 1];
                    Control control = _detailedChartTableLayoutPanel.GetControlFromPosition(0, rows);
                    if (control is Panel)
                    {
                        Panel panel = (Panel)control;
                        if (ChartPanelType.FormulaLineChart.ToString() == panel.Name
                            || ChartPanelType.FormulaPhasorChart.ToString() == panel.Name)
                        {
                            int counter = 0;
                            foreach (Control ctrl in panel.Controls)
                            {
                                if (ctrl is Label || ctrl is TextBox)
                                {
                                    counter = Math.Max(counter, Convert.ToInt32(ctrl.Name, m_CultureInfo));
                                }
                            }

                            // Formula controls are re-laid out with the same rule as in
                            // scale-down: row·rowHeight + drawTop + 30·(index+1).
                            int drawTopPosition = this.CalculateDrawTopPosition(counter);
                            int rowNumber = Convert.ToInt32(panel.Tag, m_CultureInfo);
                            foreach (Control control1 in panel.Controls)
                            {
                                if (control1 is Label)
                                {
                                    Label label = (Label)control1;
                                    label.Top = (rowNumber * _rowHeight) + (drawTopPosition + (30 * (Convert.ToInt32(label.Name, m_CultureInfo) + 1)));
                                }
                                if (control1 is TextBox)
                                {
                                    TextBox textBox = (TextBox)control1;
                                    textBox.Top = (rowNumber * _rowHeight) + (drawTopPosition + (30 * (Convert.ToInt32(textBox.Name, m_CultureInfo) + 1)));
                                }
                                if (control1 is Button)
                                {
                                    Button button = (Button)control1;
                                    button.Top = (rowNumber * _rowHeight) + (drawTopPosition + (30 * (Convert.ToInt32(button.Name, m_CultureInfo) + 1)));
                                }
                            }
                        }
                    }
                }
            }

            _detailedChartTableLayoutPanel.AutoScroll = true;
            // Restores the scroll offset that was saved in positive form before the resize.
            _detailedChartTableLayoutPanel.AutoScrollPosition = topLeft;
            if (_detailedChartTableLayoutPanel.VerticalScroll.Visible)
            {
                _detailedChartTableLayoutPanel.Width += 50;
            }

            _detailedChartTableLayoutPanel.Visible = true;
            // Buttons are repositioned after the table is made visible again.
            this.RepositionButtons();
        }

        /// <summary>
        /// Raises the phasor-trail dialog event with the data last stored by `SetPhasorTrailDots`,
        /// which is null if that method was never called.
        /// </summary>
        private void setPhasorTrailButton_Click(object sender, EventArgs e)
        {
            if (null != this.CallPhasorTrailDialogEvent)
            {
                this.CallPhasorTrailDialogEvent(this, new DataEventArgs<PhasorTrailData>(phasorTrailData));
            }
        }

        /// <summary>
        /// Asks subscribers to open the limit editor. Nothing happens when no one has subscribed.
        /// </summary>
        private void editLimitButton_Click(object sender, EventArgs e)
        {
            if (null != this.CallLimitEditorEvent)
            {
                this.CallLimitEditorEvent(this, new EventArgs());
            }
        }

        private void createReportButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Subscribers are notified first, and the curve limit view is removed afterwards.
        /// </summary>
        private void finishLimitButton_Click(object sender, EventArgs e)
        {
            if (null != this.FinishCurveLimitEvent)
            {
                this.FinishCurveLimitEvent(this, new EventArgs());
            }

            // The removal runs even when `FinishCurveLimitEvent` has no subscribers.
            this.RemoveCurveLimitView(-1, 0);
        }

        #endregion Create_Button_Actions

        #region DragDropActions

        /// <summary>
        /// Decides the drop effect for a dragged item over a row panel. It sets Copy when the
        /// item's chart type fits the panel and the row's limits allow it, and None otherwise.
        /// Chart types not handled below leave the effect unset.
        /// </summary>
        private void emptyPanel_DragEnter(object sender, DragEventArgs e)
        {
            Panel panel = (Panel)sender;
            // Gets the row from the panel's position in the table. `_curveCount` and `FindRow` are
            // both indexed by this row.
            int row = _detailedChartTableLayoutPanel.GetRow(panel);

            ListViewItem[] selectedListViewItems = null;
            // A ListView selection is tried first, and every selected item is copied into an
            // array.
            System.Windows.Forms.ListView.SelectedListViewItemCollection listViewItem =
              (System.Windows.Forms.ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection));

            if (null != listViewItem && 0 < listViewItem.Count)
            {
                selectedListViewItems = new ListViewItem[listViewItem.Count];
                listViewItem.CopyTo(selectedListViewItems, 0);
            }

            ListViewItem item = null;
            // Without a ListView selection, the presenter tries an alarm/event list item, then
            // tree view items, then a chart item, and keeps the first that yields something.
            if (null == selectedListViewItems)
            {
                item = this._presenter.DetermineAlarmEventListItem(e);
                if (null == item)
                {
                    selectedListViewItems = this._presenter.DeterminePSRTreeViewItem(e);
                    if (null != selectedListViewItems)
                    {
                        // Tree view lookups can return several items. The first one sets the chart
                        // type, and the array length selects the multi-item branch below.
                        item = selectedListViewItems[0];
                    }
                }

                if (null == item)
                {
                    item = this._presenter.DeterminePSRChartItem(e);
                }
            }
            else
            {
                item = selectedListViewItems[0];
            }

            if (null == item)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            bool allowDrop;
            // A drag from a source other than a ListView, or a single selected item, takes the
            // single-item branch.
            if ((null == selectedListViewItems) || (1 == selectedListViewItems.Length))
            {
                allowDrop = true;
                if (ChartPanelType.LineChart == GetItemChartType(item)
                    || ChartPanelType.FormulaLineChart == GetItemChartType(item)
                    || ChartPanelType.PhasorChart == GetItemChartType(item))
                {
                    // Line, formula line and phasor items may drop only onto panels named Empty,
                    // LineChart or PhasorChart.
                    if (ChartPanelType.Empty.ToString() == panel.Name
                        || ChartPanelType.LineChart.ToString() == panel.Name
                        || ChartPanelType.PhasorChart.ToString() == panel.Name)
                    {
                        // A null `_curveCount` entry means the row holds no curve yet, so the drop
                        // is always accepted.
                        if (null == this._curveCount[row])
                        {
                            e.Effect = DragDropEffects.Copy;
                            return;
                        }
                        else if (1 < this._detailedChartTableLayoutPanel.GetColumnSpan(panel))
                        {
                            this.searchRow = row;
                            KeyValuePair<long, SignalTable> curDia = this.signalList.Find(new Predicate<KeyValuePair<long, SignalTable>>(FindRow));
                            foreach (var signal in this.signalList)
                            {
                                // Every signal on the same chart is checked. The drop is refused
                                // if any of their rows already has 16 curves, or if the dragged
                                // measurement is already on the chart.
                                if (signal.Value.Chart == curDia.Value.Chart)
                                {
                                    if (16 <= (int)_curveCount[signal.Value.Row])//How many rows into the chart are we and 16 signal on diagram
                                    {
                                        allowDrop = false;
                                        break;
                                    }

                                    if (signal.Key == ((ListViewItemTagData)item.Tag).MeasurementId)
                                    {
                                        allowDrop = false;
                                        break;
                                    }
                                }
                            }

                            if (allowDrop)
                            {
                                e.Effect = DragDropEffects.Copy;
                            }
                            else
                            {
                                e.Effect = DragDropEffects.None;
                            }
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
                else if (ChartPanelType.VoltageStabilityChart == GetItemChartType(item))
                {
                    // A voltage stability item may join only an empty row or a row whose first
                    // signal is a nose curve.
                    this.searchRow = row;
                    KeyValuePair<long, SignalTable> curDia = this.signalList.Find(new Predicate<KeyValuePair<long, SignalTable>>(FindRow));
                    List<KeyValuePair<long, SignalTable>> curList = this.signalList.FindAll(new Predicate<KeyValuePair<long, SignalTable>>(FindRow));
                    ListViewItemTagData tag = (ListViewItemTagData)item.Tag;
                    if ((curDia.Value == null) || (eChannelDataType.Nose == curDia.Value.CurveType))
                    {
                        foreach (var signal in curList)
                        {
                            // The drop is refused once a row in the list has 32 curves, or if the
                            // item's nose curve id is already drawn there.
                            if (32 <= (int)_curveCount[signal.Value.Row])
                            {
                                allowDrop = false;
                                break;
                            }

                            if (signal.Key == tag.NoseCurveId)
                            {
                                allowDrop = false;
                                break;
                            }
                        }

                        if (allowDrop)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
                else if (ChartPanelType.PowerSwingChart == GetItemChartType(item))
                {
                    // A power swing item may drop only onto a row with no signal. `allowDrop` is
                    // always true on this path.
                    this.searchRow = row;
                    KeyValuePair<long, SignalTable> curDia = this.signalList.Find(new Predicate<KeyValuePair<long, SignalTable>>(FindRow));
                    if (curDia.Value == null)
                    {
                        if (allowDrop)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
            else
            {
                // With several items, line and formula line items may drop only onto a row with no
                // curves.
                if (ChartPanelType.LineChart == GetItemChartType(item)
                    || ChartPanelType.FormulaLineChart == GetItemChartType(item))
                {
                    if (ChartPanelType.Empty.ToString() == panel.Name
                        || ChartPanelType.LineChart.ToString() == panel.Name
                        || ChartPanelType.PhasorChart.ToString() == panel.Name)
                    {
                        if (null == this._curveCount[row])
                        {
                            e.Effect = DragDropEffects.Copy;
                            return;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
                else if (ChartPanelType.PhasorChart == GetItemChartType(item)
                   || ChartPanelType.VoltageStabilityChart == GetItemChartType(item))
                    {
                        // With several items, phasor and voltage stability items may drop only
                        // onto a row with no signal.
                        this.searchRow = row;
                        KeyValuePair<long, SignalTable> curDia = this.signalList.Find(new Predicate<KeyValuePair<long, SignalTable>>(FindRow));
                        if (curDia.Value == null)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
        }

        private void emptyPanel_DragOver(object sender, DragEventArgs e)
        {
            // The cursor position is converted to table coordinates to test for the 50-pixel bands
            // at the top and bottom edges.
            Point p = _detailedChartTableLayoutPanel.PointToClient(MousePosition);
            if ((_detailedChartTableLayoutPanel.ClientRectangle.Height - 50) < p.Y)
            {
                // In the bottom band `moveUp` is set to true, and in the top band to false, before
                // `StartDropThread` runs. It runs again on each `DragOver` event while the cursor
                // stays in a band.
                this.moveUp = true;
                this.StartDropThread();
            }

            if (50 > p.Y)
            {
                this.moveUp = false;
                this.StartDropThread();
            }

            // Repaints the view after each drag-over so any scrolling shows at once.
            this.Refresh();
        }

        #endregion DragDropActions

        #endregion Buttons

        #endregion Methods
    }
}
