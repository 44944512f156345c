/*
 * Sets up and updates two kinds of charts on an ActiveX chart control inside the detailed chart
 * view: nose curves, with volts on the Y axes and an X range symmetric around zero taken from the
 * curve's maximum power, plus a power swing overview that plots frequency against damping. Each
 * set-up method configures the control's axes and signals, then records SignalTable entries in the
 * shared signalList, keyed by measurement id and placed using the per-row counter _curveCount.
 * Later calls find their targets through that list. The legend handler toggles a signal by chart
 * and diagram. UpdatePowerSwing adds, redraws or removes one signal per mode for entries whose key
 * matches the given id, widening the axes with SetScaling before SetDatapoint draws each point.
 * The power swing entry is stored under key -2.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using MultiType = System.Collections.Generic.KeyValuePair<long, Siemens.Energy.Siguard.UI.Domain.ChartModule.Types.SignalTable>;

using CTSCHARTLib_v02_01;
using AxCTSCHARTLib_v02_01;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
#region DetailedChartView
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        #region private methods
        /// <summary>
        /// Adds one nose curve to a row's chart as two signals, the curve and its operation point,
        /// and registers a SignalTable for each in signalList under the curve id. Slot numbers come
        /// from _curveCount[row]. For example, with a count of 3, NumSignals becomes 4, the curve
        /// takes slot 2, the operation point takes slot 3, and the count ends at 4.
        /// </summary>
        private void initializeNoseCurveSignal(ListViewItem item, int row,
            AxCTSChart chart, TSDIAGRAM diag0)
        {
            ListViewItemTagData data = ((ListViewItemTagData)(item.Tag));
            // The curve's data comes from the callback by id; its MaxPower and MaxVoltage drive
            // the axis ranges below.
            INoseCurve curve = _noseCurvesDataCallback(data.NoseCurveId);

            short topSignalNo = (short)(int)_curveCount[row];
            chart.NumSignals = (short)(topSignalNo + 1);
            // The X range only grows and stays symmetric around zero. With XEnd 50 and MaxPower
            // 80, the range becomes -80..80; a later curve with MaxPower 30 leaves it unchanged.
            chart.XEnd = Math.Max(chart.XEnd, curve.MaxPower);
            chart.XBegin = -chart.XEnd;
            chart.XMin = chart.XBegin;
            chart.XMax = chart.XEnd;

            // The control stays hidden while its signals are rebuilt and is shown again after the
            // operation point signal is configured.
            chart.Visible = false;

            //X-Axis
            TSAXIS xAxis = diag0.XAxis();
            xAxis.Begin = chart.XBegin;
            xAxis.End = chart.XEnd;
            xAxis.Min = xAxis.Begin;
            xAxis.Max = xAxis.End;

            //Left Y-Axis/
            TSAXIS yAxis0 = diag0.YAxis(0);
            yAxis0.Begin = 0;
            // Both Y axes keep the larger of their current end and this curve's MaxVoltage, so
            // adding a smaller curve never shrinks them.
            yAxis0.End = Math.Max(yAxis0.End, curve.MaxVoltage);
            yAxis0.Unit = "V";

            //Right Y-Axis
            TSAXIS yAxis1 = diag0.YAxis(1);
            yAxis1.Begin = 0;
            yAxis1.End = Math.Max(yAxis1.End, curve.MaxVoltage);
            yAxis1.Unit = "V";

            DefaultChartSettings chartSettings = new DefaultChartSettings();

            // #### Signal ####
            diag0.NumSignals = (short)(topSignalNo + 1);
            TSSIGNAL sig0 = diag0.Signals((short)(topSignalNo - 1));
            diag0.AddSignal(sig0);
            sig0.Type = (short)SignalTypeEnum.CurveSignal;
            sig0.ClearAll();
            // The colour index is (topSignalNo - 1) / 2, so slots 1 and 2 share colour 0 and slot
            // 3 uses colour 1.
            sig0.Color = (uint)ColorTranslator.ToOle(chartSettings.GetSignalColors()[(topSignalNo - 1) / 2]);
            sig0.YUnit = "V";
            sig0.Name = item.SubItems[0].Text;
            sig0.Interactive = true;

            // #### Operation Point - Signal ####
            TSSIGNAL sig1 = diag0.Signals(topSignalNo);
            diag0.AddSignal(sig1);
            sig1.Type = (short)SignalTypeEnum.CurveSignal; //line curve
            sig1.ClearAll();
            sig1.LineWidth = 2;
            sig1.Color = (uint)ColorTranslator.ToWin32(DefaultChartSettings.OperationalPointHorizontalLineColor);
            sig1.YUnit = "V";
            sig1.Name = "Operation Point";
            sig1.ShowName = false;
            sig1.Interactive = true;
            chart.Visible = true;

            // ##### Signal Data Table - first
            SignalTable curveSigTable = new SignalTable();
            curveSigTable.MeasurementId = data.NoseCurveId;
            curveSigTable.DetailedChartWorkspaceName = this.Parent.Name;
            curveSigTable.Row = row;
            curveSigTable.CurveType = (eChannelDataType)NoseCurveDataType;
            curveSigTable.MeasurementType = (eChannelDataType)NoseCurveDataType;

            // find the right diagram and chart position in the already used table
            searchRow = row;
            MultiType findResult = signalList.Find(FindRow);
            // When nothing is found, List.Find returns a default KeyValuePair whose Value is null,
            // and the positions keep their SignalTable defaults.
            if (findResult.Value != null)
            {
                curveSigTable.ChartInTable = findResult.Value.ChartInTable;
                curveSigTable.DiagramInChart = findResult.Value.DiagramInChart;
            }
            curveSigTable.CurveInDiagram = (int)_curveCount[row];

            curveSigTable.Chart = chart;
            curveSigTable.Diagram = diag0;
            curveSigTable.YAxis = yAxis0;
            curveSigTable.YMin = null;
            curveSigTable.YMax = null;
            curveSigTable.YAxisEnabled = yAxis0.Enable;
            curveSigTable.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            curveSigTable.YAxisMin = yAxis0.Begin;
            curveSigTable.YAxisMax = yAxis0.End;
            curveSigTable.Unit = yAxis0.Unit;
            curveSigTable.Signal = sig0;
            curveSigTable.SignalLimitList = new List<SignalLimitTable>();
            curveSigTable.MeasurementClass = (eChannelDataClass)NoseCurveDataType;

            signalList.Add(new MultiType(data.NoseCurveId, curveSigTable));
            // The counter is incremented between the two tables, so the operation point's
            // CurveInDiagram is one higher than the curve's.
            _curveCount[row] = (int)_curveCount[row] + 1;


            // ##### Signal Data Table - second
            SignalTable opPointSigTable = new SignalTable();
            opPointSigTable.MeasurementId = data.NoseCurveId;
            opPointSigTable.DetailedChartWorkspaceName = this.Parent.Name;
            opPointSigTable.Row = row;
            opPointSigTable.CurveType = (eChannelDataType)NoseCurveDataType;
            opPointSigTable.MeasurementType = (eChannelDataType)NoseCurveDataType;
            // find the right diagram and chart position in the already used table
            opPointSigTable.ChartInTable = curveSigTable.ChartInTable;
            opPointSigTable.DiagramInChart = curveSigTable.DiagramInChart;
            opPointSigTable.CurveInDiagram = (int)_curveCount[row];
            opPointSigTable.Chart = chart;
            opPointSigTable.Diagram = diag0;
            opPointSigTable.YAxis = yAxis1;
            opPointSigTable.Signal = sig1;
            opPointSigTable.YMin = null;
            opPointSigTable.YMax = null;
            opPointSigTable.SignalLimitList = new List<SignalLimitTable>();

            if (data.LoadedFromFavorites)
            {
                // For curves restored from favorites, both signals get the single enable state
                // that SetEnableState computes from the curve's table.
                curveSigTable.Signal.Enable = opPointSigTable.Signal.Enable = SetEnableState(curveSigTable);
            }

            signalList.Add(new MultiType(data.NoseCurveId, opPointSigTable));

            chart.Refresh();
        }

        /// <summary>
        /// Handles a legend checkbox change by finding the first signalList entry that belongs to
        /// the sending chart and whose 1-based DiagramInChart matches the event's diagram id. It
        /// then enables or disables signal shSignalId + 1 of that diagram. The loop stops at the
        /// first match, so later entries for the same diagram are not visited.
        /// </summary>
        private void axCTSChart_LegendStatusNoseCurve(object sender, _DCTSChartEvents_LegendStatusEvent e)
        {
            AxCTSChart chart = (AxCTSChart)sender;

            foreach (MultiType signalTable in signalList)
            {
                if ((chart == signalTable.Value.Chart) &&
                    (e.shDiagramID == (signalTable.Value.DiagramInChart - 1)))
                {
                    TSSIGNAL sig = signalTable.Value.Diagram.Signals((short)(e.shSignalId + 1));
                    sig.Enable = e.bLegendCheckboxStatus;
                    break;
                }
            }
        }
        #endregion

        #region PowerSwingChartShortView

        /// <summary>
        /// Applies a batch of power swing values to every signalList entry whose key equals id.
        /// Each value's ModeId owns at most one signal in the entry's SwingChartSignalDataList.
        /// Idle removes that signal; an unseen mode appends a new signal; a known mode clears its
        /// signal and redraws it. The result is true when any signal was added, redrawn or removed.
        /// An empty values list leaves everything untouched and returns false.
        /// </summary>
        public bool UpdatePowerSwing(long id, List<PowerSwingChartData> values)
        {
            bool res = false;
            TSSIGNAL sig = null;
            try
            {
                foreach (MultiType sigTable in signalList)
                {
                    if (sigTable.Key != id || values.Count <= 0) continue;
                    foreach (PowerSwingChartData value in values)
                    {
                        sig = null;
                        if (PSREventType.Idle == value.EventType)
                        {
                            // An Idle value for a mode that has no signal does nothing.
                            if (sigTable.Value.SwingChartSignalDataList.ContainsKey(value.ModeId))
                            {
                                sig = sigTable.Value.SwingChartSignalDataList[value.ModeId].ctsSignal;
                                sig.ClearAll();
                                sigTable.Value.Diagram.RemoveSignal(sig);
                                sig = null;
                                sigTable.Value.SwingChartSignalDataList.Remove(value.ModeId);
                                res = true;
                            }
                        }
                        else if (!sigTable.Value.SwingChartSignalDataList.ContainsKey(value.ModeId))
                        {
                            // A new signal is appended by raising NumSignals by one and taking the
                            // last slot, so existing signal indices do not move.
                            sigTable.Value.Diagram.NumSignals = (short)(sigTable.Value.Diagram.NumSignals + 1);
                            sig = sigTable.Value.Diagram.Signals((short)(sigTable.Value.Diagram.NumSignals - 1));
                            InitPowerSwingSignal(sig);
                            sig.Name = value.SignalName;

                            // Scaling runs before drawing because SetDatapoint sizes the point
                            // from the chart's current X range.
                            SetScaling(sigTable.Value, value);
                            SetDatapoint(sigTable.Value, sig, value);
                            sigTable.Value.SwingChartSignalDataList.Add(value.ModeId,
                                                                        new SwingChartSignalData(sig, value.EventType));
                            
                            res = true;
                        }
                        else
                        {
                            sig = sigTable.Value.SwingChartSignalDataList[value.ModeId].ctsSignal;
                            sig.ClearAll();
                            SetScaling(sigTable.Value, value);
                            SetDatapoint(sigTable.Value, sig, value);
                            res =  true;
                        }
                    }
                    // Each matching entry's chart is refreshed once after its whole batch, not
                    // after each value.
                    sigTable.Value.Chart.Refresh();
                }
            }
            catch (AccessViolationException ex)
            {
                // An access violation from the chart control is asserted but swallowed, so the
                // method still returns whatever res had reached.
                Trace.Assert(false, ex.Message, "call for CTS chart signal value drawing not successful");
            }
            catch (Exception ex)
            {
                // Any other exception is asserted and rethrown as a new Exception carrying the
                // original message and inner exception.
                Trace.Assert(false, ex.Message);
                throw (new Exception(ex.Message, ex.InnerException));
            }

            return res;
        }

        /// <summary>
        /// Shows a tool tip on mouse over event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void axCTSChart_ToolTip(object sender, _DCTSChartEvents_ToolTipEvent e)
        {
            // Signal indices 0 and 1 are the two dashed reference lines that
            // initializePowerSwingChart places in those slots; other signals keep the control's
            // own tooltip text.
            if (0 == e.nSig)
            {
                e.lpstrText = "damping ratio = -3%";
            }
            else if (1 == e.nSig)
            {
                e.lpstrText = "damping ratio = -5%";
            }
        }

        /// <summary>
        /// Resets a signal for one power swing point. Each point is drawn as a short two-point
        /// segment by SetDatapoint, so the line width of 10 is what makes it look like a dot.
        /// </summary>
        private void InitPowerSwingSignal(TSSIGNAL sig)
        {
            sig.ClearAll();
            sig.ShowName = false;
            sig.Type = (short)SignalTypeEnum.CurveSignal;
            sig.LineStyle = (short)LineStyleEnum.Solid; // Line style = 0 -> Solid, = 1 -> dashed
            sig.LineWidth = 10;
            sig.Name = "PsrSignal";
            sig.Interactive = true;
        }

        /// <summary>
        /// Builds the single-diagram power swing overview on the given control, with damping on X
        /// and frequency on the left Y axis, plus two fixed dashed reference lines. It then
        /// registers the chart in signalList under key -2. The SignalTable holds no signal of its
        /// own; point signals are added per mode later by UpdatePowerSwing.
        /// </summary>
        private void initializePowerSwingChart(ListViewItem item, int row, AxCTSChart axCTSChart)
        {
            // 
            // axCTSChart
            // 

            axCTSChart.BeginInit();
            axCTSChart.Dock = DockStyle.Top;
            axCTSChart.Height = _rowHeight;
            axCTSChart.Location = new Point(0, 0);
            axCTSChart.Visible = false;
            axCTSChart.Name = "axCTSChart";
            axCTSChart.TabIndex = 0;
            axCTSChart.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(1)));
            axCTSChart.CaptionFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(1)));
            axCTSChart.Caption = "Power Swing Recognition overview";
            axCTSChart.NumDiagrams = 1;
            axCTSChart.NumSignals = 1;
            axCTSChart.ShowXScrollbar = false; //disables horizontal scrollbar
            axCTSChart.ShowYScrollbar = false; //disables vertical scrollbar
            axCTSChart.ShowXGridLines = false;
            axCTSChart.ShowToolTips = true;
            // These are only starting bounds: SetScaling moves XBegin, XEnd, XMin and XMax outward
            // as points arrive.
            axCTSChart.XBegin = -0.5;       // intial setting of the chart boundaries - have to be changed dynamically
            axCTSChart.XEnd = 0.3;      // intial setting of the chart boundaries - have to be changed dynamically
            axCTSChart.XMin = axCTSChart.XBegin;
            axCTSChart.XMax = axCTSChart.XEnd;

            axCTSChart.XName = "";
            axCTSChart.XUnit = "damping / 1/s";
            axCTSChart.Cursor1Enabled = false;   //switches of the displayed cursor, if set to true a cursor will always be displayed
            axCTSChart.Cursor2Enabled = false;
            axCTSChart.Cursor3Enabled = false;

            axCTSChart.MaintainFontAspectRatio = true;

            // Without a skin service, or with a button colour matching neither compared value, the
            // cell background stays at index 3.
            short colIndex = 3;//use WHITESMOKE as no active skin is used
            ISkinObject iSkinObject = this._presenter.WorkItem.Services.Get<ISkinObject>();
            if (iSkinObject != null)
            {
                if ("ffc0c0ff" == iSkinObject.GetNormalButtonBackgoundSkinColor().Name.ToString())
                {
                    //Chart cell color same as Peponan Turquoise button background color
                    colIndex = 1;
                }
                else if ("ffb2b2b2" == iSkinObject.GetNormalButtonBackgoundSkinColor().Name.ToString())
                {
                    //Chart cell color same as Disser Chrome button background color
                    colIndex = 3;
                }
            }
            //Chart cell color - application workspace
            axCTSChart.CellBackGround = colIndex;

            axCTSChart.BackColor = SystemColors.AppWorkspace;
            axCTSChart.Language = 1; //english - default value = 0              
            axCTSChart.LegendPos = (short)eLegendPosition.TOPLEFT;

            // #### Context-Menu of the Chart and the window ####
            axCTSChart.set_ContextEnabled(0, false);
            axCTSChart.set_ContextEnabled(1, false);
            axCTSChart.set_ContextEnabled(2, false);
            axCTSChart.set_ContextEnabled(3, false);
            axCTSChart.set_ContextEnabled(4, false);
            axCTSChart.set_ContextEnabled(5, false);
            axCTSChart.set_ContextEnabled(6, false);
            axCTSChart.set_ContextEnabled(7, true);
            axCTSChart.set_ContextEnabled(8, false);
            axCTSChart.set_ContextEnabled(9, false);
            axCTSChart.set_ContextEnabled(10, false);
            axCTSChart.set_ContextEnabled(11, true);
            axCTSChart.set_ContextEnabled(12, false);
            axCTSChart.set_ContextEnabled(13, false);

            axCTSChart.GotFocus += new EventHandler(axCTSChart_GotFocus);
            axCTSChart.MouseMoveEvent += new _DCTSChartEvents_MouseMoveEventHandler(axCTSChart_MouseMoveEvent);
            axCTSChart.UserMenuItemSelected += new _DCTSChartEvents_UserMenuItemSelectedEventHandler(axCTSChart_UserMenuItemSelected);

            //Tooltip event
            axCTSChart.ToolTip += new _DCTSChartEvents_ToolTipEventHandler(axCTSChart_ToolTip);

            // Configure Diagram
            TSDIAGRAM diag0 = axCTSChart.Diagram(0);
            // Legend is switched off here and on again further down; the final state is on.
            diag0.NumSignals = 1;
            diag0.ShowName = false;
            diag0.Legend = false;
            diag0.Name = "Power Swing Recognition overview";
            diag0.Type = (short)DiagramTypeEnum.XYPlot;
            diag0.MinimumHeight = 100;
            diag0.EnableXAxis = true;
            diag0.XAxisType = (short)eAxisTypes.Numeric;
            diag0.XAxis().ShowPolarGrid = false;
            diag0.XAxis().ShowGridLines = true;
            diag0.XAxis().ScaleUnit = true; // exponenten and einheit for x-achse ersichtlich on/off
            diag0.Legend = true;
            diag0.NumYAxis = 1;

            // ##### Left Y-Axis #####
            TSAXIS yAxis0 = diag0.YAxis(0);
            yAxis0.Enable = true;
            yAxis0.Type = (short)eAxisTypes.Linear;
            yAxis0.Begin = 0;
            yAxis0.End = 1;
            yAxis0.Min = yAxis0.Begin;
            yAxis0.Max = yAxis0.End;
            yAxis0.ShowGridLines = true;
            yAxis0.ShowPolarGrid = false;
            yAxis0.Name = "f";
            yAxis0.Separator = " / ";
            yAxis0.Unit = "Hz";
            // AutoScaling is enabled, yet SetScaling also widens Begin/End and Min/Max explicitly
            // from incoming frequencies.
            yAxis0.AutoScaling = true;
            yAxis0.ScaleUnit = true;

            // Two slots are reserved for the reference lines, so UpdatePowerSwing appends point
            // signals from index 2 onward.
            diag0.NumSignals = 2;

            TSSIGNAL sig2 = diag0.Signals(0);
            sig2.ClearAll();
            sig2.ShowName = false;
            sig2.Type = (short)SignalTypeEnum.CurveSignal; //line curve
            sig2.Color = (uint)ColorTranslator.ToOle(Color.Black);
            sig2.LineStyle = (short)LineStyleEnum.Dashed;
            sig2.LineWidth = 1;
            sig2.Name = "damping ratio = -0.3%";
            sig2.Interactive = false;

            // Each reference line runs from the origin to a fixed damping value at frequency 10.
            sig2.SetValue(0, 0);
            sig2.SetValue(-1.8849555921538759, 10); // -3%
            sig2.EnableCustomTooltip = false;

            TSSIGNAL sig3 = diag0.Signals(1);
            sig3.ClearAll();
            sig3.ShowName = false;
            sig3.Type = (short)SignalTypeEnum.CurveSignal; //line curve
            sig3.Color = (uint)ColorTranslator.ToOle(Color.Black);
            sig3.LineStyle = (short)LineStyleEnum.Dashed;
            sig3.LineWidth = 1;
            sig3.Name = "damping ratio = -0.5%";
            sig3.Interactive = false;

            sig3.SetValue(0, 0);
            sig3.SetValue(-3.1415926535897931, 10);// -5%
            sig3.EnableCustomTooltip = false;

            axCTSChart.EndInit();
            axCTSChart.Visible = true;
            axCTSChart.Refresh();

            // ##### Signal Data Table
            SignalTable ctsSig = new SignalTable();
            // The fixed id -2 is both the MeasurementId and the signalList key; UpdatePowerSwing
            // must be called with this id to reach the chart.
            ctsSig.MeasurementId = -2;
            ctsSig.DetailedChartWorkspaceName = this.Parent.Name;
            ctsSig.Row = row;
            ctsSig.CurveType = (eChannelDataType)PowerSwingDataType;
            ctsSig.MeasurementType = (eChannelDataType)PowerSwingDataType;
            ctsSig.ChartInTable = this._chartCount;
            // DiagramInChart is 1-based, matching the legend handler's DiagramInChart - 1
            // comparison against the event's diagram id.
            ctsSig.DiagramInChart = 1;
            ctsSig.CurveInDiagram = (int)this._curveCount[row];
            ctsSig.Chart = axCTSChart;
            ctsSig.Diagram = diag0;
            ctsSig.YAxis = yAxis0;
            ctsSig.YMin = null;
            ctsSig.YMax = null;

            ctsSig.YAxisEnabled = yAxis0.Enable;
            ctsSig.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            // The stored X and Y bounds are the baseline SetScaling compares against; they start
            // at -0.5..0.3 and 0..1.
            ctsSig.XAxisMin = axCTSChart.XBegin;
            ctsSig.XAxisMax = axCTSChart.XEnd;
            ctsSig.YAxisMin = yAxis0.Begin;
            ctsSig.YAxisMax = yAxis0.End;
            ctsSig.Unit = yAxis0.Unit;
            ctsSig.Signal = null;
            ctsSig.MeasurementClass = (eChannelDataClass)PowerSwingDataClass;
            ctsSig.SignalLimitList = new List<SignalLimitTable>();
            signalList.Add(new MultiType(-2, ctsSig));
        }

        /// <summary>
        /// Widens, never narrows, the stored and displayed axis ranges so that each point fits with
        /// a 10% margin. Values with PMU_ERROR quality are ignored.
        /// </summary>
        private void SetScaling(SignalTable sigTable, PowerSwingChartData val)
        {
            if (eChannelDataQualityEnum.PMU_ERROR == val.Quality) return; // we cannot get needed data
            

            //X - Axis
            if ((1.1 * val.Damping) > sigTable.XAxisMax)
            {
                sigTable.XAxisMax = sigTable.Chart.XMax = sigTable.Chart.XEnd = 1.1 * val.Damping;
            }
            if ((1.1 * val.Damping) < sigTable.XAxisMin)
            {
                sigTable.XAxisMin = sigTable.Chart.XMin = sigTable.Chart.XBegin = 1.1 * val.Damping;
            }

            //Left Y-Axis
            if((1.1 * val.Frequency) > sigTable.YAxisMax)
            {
                // The stored YAxisMax and the Y axis Max and End move together. A frequency of 50
                // against the initial end of 1 raises all three to 55.
                sigTable.YAxisMax = sigTable.YAxis.Max = sigTable.YAxis.End = 1.1 * val.Frequency;
            }
            if ((1.1 * val.Frequency) < sigTable.YAxisMin)
            {
                sigTable.YAxisMin = sigTable.YAxis.Min = sigTable.YAxis.Begin = 1.1 * val.Frequency;
            }
        }

        /// <summary>
        /// Draws one point as a horizontal segment centred on the damping value at the given
        /// frequency, coloured by event type. Values with PMU_ERROR quality are skipped; SYNC_ERROR
        /// values are drawn in black.
        /// </summary>
        private void SetDatapoint(SignalTable sigTable, TSSIGNAL sig, PowerSwingChartData val)
        {
            if (eChannelDataQualityEnum.PMU_ERROR == val.Quality) return; // we cannot get needed data

            sig.Color = SignalColor(val.EventType);

            // Adjust size of the points so that they appear in the same size compared to an appropriate circle
            // independent from the chart scaling. That means the size of damping 10 should always be the same
            // independet from the actual scaling.
            int left = 0, top = 0, right = 0, bottom = 0;
            // The diagram's pixel rectangle converts the current X range into data units per
            // pixel, keeping the point's on-screen width steady after rescaling.
            sigTable.Chart.GetCTSDiagramsWindowRect(0, ref left, ref top, ref right, ref bottom);
            // For a 0.8-wide range across 400 pixels, one pixel is 0.002, so step is 0.004 and the
            // segment spans 0.008, about four pixels.
            double step = ((sigTable.Chart.XEnd - sigTable.Chart.XBegin) / (right - left)) * 2;
            if ((right - left) < 100)
            {
                // Narrow diagrams under 100 pixels use five pixels per half-segment instead of
                // two. For example, 0.8 across 80 pixels gives a step of 0.05.
                step = ((sigTable.Chart.XEnd - sigTable.Chart.XBegin) / (right - left)) * 5;
            }
            sig.SetData(0, val.Damping - step, val.Frequency);
            sig.SetData(1, val.Damping + step, val.Frequency);
            // The black colour for SYNC_ERROR overrides the event colour set above.
            if (eChannelDataQualityEnum.SYNC_ERROR == val.Quality)
            {
                sig.Color = (uint)ColorTranslator.ToOle(Color.Black);
            }
        }

        /// <summary>
        /// Maps an event type to an entry of the DOE colour list, using the enum value as the
        /// index. Notified, Distinct, Critical and UndampedCritical use their own index; every
        /// other type uses Idle's index. A new DefaultChartSettings is created on each call.
        /// </summary>
        private uint SignalColor(PSREventType pSREventType)
        {
            DefaultChartSettings chartSettings = new DefaultChartSettings();

            switch (pSREventType)
            {
                case PSREventType.Notified:
                    return (uint)ColorTranslator.ToOle(chartSettings.GetDOEColors()[(int)PSREventType.Notified]);
                case PSREventType.Distinct:
                    return (uint)ColorTranslator.ToOle(chartSettings.GetDOEColors()[(int)PSREventType.Distinct]);
                case PSREventType.Critical:
                    return (uint)ColorTranslator.ToOle(chartSettings.GetDOEColors()[(int)PSREventType.Critical]);
                case PSREventType.UndampedCritical:
                    return (uint)ColorTranslator.ToOle(chartSettings.GetDOEColors()[(int)PSREventType.UndampedCritical]);
                default:
                    return (uint)ColorTranslator.ToOle(chartSettings.GetDOEColors()[(int)PSREventType.Idle]);
            }
        }
        #endregion
        #region private members
        /// <summary>
        /// These values are cast to eChannelDataType and eChannelDataClass when building
        /// SignalTable entries for nose curves and power swing charts.
        /// </summary>
        private const int NoseCurveDataType = 4;
        private const int PowerSwingDataType = 5;
        private const int PowerSwingDataClass = 6;

        /// <summary>
        /// Holds a function id, parameter type, measurement id and unit id together as one value.
        /// </summary>
        private struct FormulaLabelTagData
        {
            public int FunctionId;
            public ParamTypeEnum ParameterType;
            public long MeasurementId;
            public int UnitId;
        }       
        #endregion private members
    }
 #endregion
}
