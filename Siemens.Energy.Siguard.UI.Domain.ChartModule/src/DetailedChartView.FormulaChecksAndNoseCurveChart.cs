using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

using CTS_CHART = CTSCHARTLib_v02_01;
using AxCTS_CHART = AxCTSCHARTLib_v02_01;
using System.Drawing.Imaging;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        // compare the parameter list of a formula-signal with the parameter list if modified by the user
        // returns true if the parameter list was changed
        bool FormulaParamChanged(Panel p, FormulaSignalTable fs)
        {
            // Collects each parameter with the integer index parsed from its control's Name, so
            // the order can be rebuilt by SortParameterMeasurementList whatever the order of the
            // panel's controls.
            List<KeyValuePair<int, ParamData>> list = new List<KeyValuePair<int, ParamData>>();

            // Controls named "0" are skipped, and labels named "-1" or without a Tag are skipped
            // too. A non-integer Name would make Convert.ToInt32 throw.
            foreach (Control co in p.Controls)
            {
                // cast to textbox
                if (co is TextBox && "0" != co.Name)
                {
                    // The Tag must be a FormulaLabelTagData, otherwise the cast throws
                    // InvalidCastException.
                    ParamData pd = new ParamData();

                    FormulaLabelTagData fl = (FormulaLabelTagData)(co.Tag);

                    pd.ParamType = fl.ParameterType;

                    // if type is MEASUREMENT
                    if (fl.ParameterType == ParamTypeEnum.MEASUREMENT_ID)
                    {
                        pd.ParamMeasID = fl.MeasurementId;
                        pd.ParamName = co.Text;
                    }
                    // if type is ANALOG
                    else if (ParamTypeEnum.ANALOG_CONSTANT == fl.ParameterType)
                    {
                        pd.ParamAnalogConstant = Convert.ToDouble(co.Text, m_CultureInfo);
                    }
                    // if type is DIGITAL
                    else if (ParamTypeEnum.DIGITAL_CONSTANT == fl.ParameterType)
                    {
                        // Only the exact text "0" gives false; any other text, including empty,
                        // gives true.
                        pd.ParamDigitalConstant = (co.Text == "0") ? false : true;
                    }
                    // if type is PHASOR
                    else if (ParamTypeEnum.PHASOR_CONSTANT == fl.ParameterType)
                    {
                        pd.ParamMagnitudeConstant = Convert.ToDouble(co.Text, m_CultureInfo);
                        // The angle is not editable here and is always set to 0.0, so a stored
                        // non-zero angle reports a change.
                        pd.ParamAngleConstant = 0.0;
                    }
                    // if type is FACTOR
                    else if (ParamTypeEnum.FACTOR == fl.ParameterType)
                    {
                        pd.ParamFactor = Convert.ToDouble(co.Text, m_CultureInfo);
                    }
                    list.Add(new KeyValuePair<int, ParamData>(Convert.ToInt32(co.Name, m_CultureInfo), pd));
                }
                //cast to parameter-label
                else if (co is Label && "-1" != co.Name && "0" != co.Name && null != co.Tag)
                {
                    // A parameter shown as a label, not a text box, can only be a measurement, so
                    // its type is fixed to MEASUREMENT_ID.
                    ParamData pd = new ParamData();

                    FormulaLabelTagData fl = (FormulaLabelTagData)(co.Tag);

                    pd.ParamType = ParamTypeEnum.MEASUREMENT_ID;
                    pd.ParamMeasID = fl.MeasurementId;
                    pd.ParamName = co.Text;

                    list.Add(new KeyValuePair<int, ParamData>(Convert.ToInt32(co.Name, m_CultureInfo), pd));
                }
            }
            List<ParamData> plist = SortParameterMeasurementList(list);

            // Pairs new and stored parameters by position in their lists. The first field that
            // differs returns true at once.
            foreach (ParamData pNew in plist)
            {
                foreach (ParamData pOld in fs.ParameterList)
                {
                    // if index is equal
                    if (plist.IndexOf(pNew) == fs.ParameterList.IndexOf(pOld))
                    {
                        // if type is not equal
                        if (pNew.ParamType != pOld.ParamType)
                            return true;
                        // if measurement id is not equal
                        if (pNew.ParamMeasID != pOld.ParamMeasID)
                            return true;
                        // if factor is not equal
                        if (pNew.ParamFactor != pOld.ParamFactor)
                            return true;
                        // if analog constant is not equal
                        if (pNew.ParamAnalogConstant != pOld.ParamAnalogConstant)
                            return true;
                        // if digital constant is not equal
                        if (pNew.ParamDigitalConstant != pOld.ParamDigitalConstant)
                            return true;
                        // if phasor magnitude constant is not equal
                        if (pNew.ParamMagnitudeConstant != pOld.ParamMagnitudeConstant)
                            return true;
                        // if phasor angle constant is not equal
                        if (pNew.ParamAngleConstant != pOld.ParamAngleConstant)
                            return true;
                        // The matching stored entry has been compared, so the rest of the inner
                        // loop is skipped.
                        break;
                    }
                }
            }

            // if nothing is changed return false
            return false;
        }

        // if there is only one parameter in a diagram return true else return false
        bool IsOnlyFormulaInDiagram(FormulaSignalTable formSigTab)
        {
            // The entry passed in, and any entry with the same Signal, is not counted. An empty
            // list returns true.
            foreach (FormulaSignalTable formSig in formulaSignalList)
            {
                if (formSig.Signal.Diagram == formSigTab.Signal.Diagram)
                {
                    if (formSig.Signal.Signal != formSigTab.Signal.Signal)
                    {
                        // Another signal shares this diagram, so the formula is not alone.
                        return false;
                    }
                }
            }
            return true;
        }

        // switch the menu ids in all formula-signal tables with same diagram
        void SwitchMenuIds(FormulaSignalTable formSigTab)
        {
            // Copies the edit and save menu ids of the given entry to every other signal in the
            // same diagram, leaving entries with the same Signal untouched.
            foreach (FormulaSignalTable formSig in formulaSignalList)
            {
                if (formSig.Signal.Diagram == formSigTab.Signal.Diagram)
                {
                    if (formSig.Signal.Signal != formSigTab.Signal.Signal)
                    {
                        formSig.MenuEditId = formSigTab.MenuEditId;
                        formSig.MenuSaveId = formSigTab.MenuSaveId;
                    }
                }
            }
        }

        /// <summary>
        /// Subtracts 80 for the title bar and axis and 30 per parameter row, then halves the result
        /// to centre it; integer division drops any half pixel. With _rowHeight 300 and 3
        /// parameters: (300-80-90)/2 = 65. With _rowHeight 100 and 2 parameters the result is -20,
        /// so the floor of 30 is used.
        /// </summary>
        private int CalculateDrawTopPosition(int parNumber)
        {
            // chart height - height offset of title bar and axis - height offset of the formula and measurement signals / verticaly center point
            return Math.Max(30, (_rowHeight - 80 - (30 * parNumber)) / 2);
        }

        /// <summary>
        /// Shows a modal error box with only an OK button; the calling thread waits until the user
        /// closes it.
        /// </summary>
        private void sendErrorMessage(string message)
        {
            const string caption = "SIGUARD PDP UI";
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Error;
            MessageBox.Show(message, caption, buttons, icon);
        }

        #region IDetailedChartView Members

        /// <summary>
        /// Stores the delegate that initializeNoseCurveChart calls to fetch the nose-curve data for
        /// a list item. If none is stored, that call throws NullReferenceException.
        /// </summary>
        public void NoseCurvesDataCallback(NoseCurveDataCallback fn)
        {
            _noseCurvesDataCallback = fn;
        }

        /// <summary>
        /// Replaces the points of every nose-curve signal registered under id. An empty array
        /// leaves the signal as it was.
        /// </summary>
        public void UpdateNoseCurve(long id, double[,] noseCurveValues, bool invalid)
        {
            try
            {
                CTS_CHART.TSSIGNAL signal = null;


                for(int i=0 ; i < signalList.Count;++i)
                {
                    // Picks only odd CurveInDiagram values. For 3, 3/2*2 is 2, which differs from
                    // 3, so it is a curve; for 2, 2/2*2 equals 2, so it is the operation point and
                    // is skipped.
                    if (signalList[i].Key == id   &  signalList[i].Value.CurveInDiagram != signalList[i].Value.CurveInDiagram/2*2  ) // nose curve not an operation point
                    {
                        signal = signalList[i].Value.Signal;

                        // set nose curve values           
                        if (0 < noseCurveValues.Length)
                        {
                            // Old points and both sets of invalid markings are cleared first, so
                            // markings from an earlier update do not carry over to the new values.
                            signal.ClearAll();                       // clear all values
                            signal.RemoveAllInvalidX();              // remove invalid x-values
                            signal.RemoveAllDrawInvalidX();          // remove draw invalid x-values
                            if (invalid)
                            {     // if sigbit.INVALID is set add in invalid values and add all in draw invalid values
                                // Length counts all elements of the two-column array, so Length/2
                                // is the number of rows. For a 50x2 array that is 100/2 = 50
                                // points, each marked invalid and drawn as invalid by its column-1
                                // value.
                                for (int z = 0; z < noseCurveValues.Length / 2; ++z) // noseCurveValues.Length/2 -> number of points of a nosecurve
                                {
                                    signal.AddInvalidX(noseCurveValues[z, 1]);
                                    signal.DrawInvalidX(noseCurveValues[z, 1]);
                                }
                                // The values are set in both branches; the invalid branch differs
                                // only in the markings added before.
                                signal.SetValueArray(0.0, noseCurveValues);
                            }
                            else
                            {
                                signal.SetValueArray(0.0, noseCurveValues);
                            }
                        }
                    }
                }
            }
            catch (System.AccessViolationException aEx)
            {
                // An access violation from the chart control is only asserted and then swallowed,
                // so the caller carries on without an error.
                System.Diagnostics.Trace.Assert(false, aEx.Message,"call for CTS chart signal value drawing not successful");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Assert(false, ex.Message);
                // Other errors are asserted and rethrown as a new Exception with the same message.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Draws the operation point as a small cross on each even-parity signal registered under
        /// id, then refreshes the chart.
        /// </summary>
        public void UpdateOperationPoint(long id, double operationPower, double operationVoltage)
        {
            try
            {
                AxCTS_CHART.AxCTSChart chart = null;
                CTS_CHART.TSSIGNAL signal = null;
                CTS_CHART.TSAXIS YAxis = null;
   
                // search in all signals for the certain signal
                for (int i = 0; i < signalList.Count; ++i)
                {
                    if (signalList[i].Key == id && signalList[i].Value.CurveInDiagram == signalList[i].Value.CurveInDiagram / 2 * 2)
                    { // operation point detected

                        chart = signalList[i].Value.Chart;
                        signal = signalList[i].Value.Signal;
                        YAxis = signalList[i].Value.YAxis;

                        int xmin = 0, ymin = 0, xmax = 0, ymax = 0;
                        // Reads the pixel rectangle of diagram 0. Its width and height are used to
                        // scale the horizontal arm of the cross.
                        chart.GetCTSDiagramsWindowRect(0, ref xmin, ref ymin, ref xmax, ref ymax);

                        double Position2VoltSteps = (YAxis.End - YAxis.Begin) / 40.0;    // 40 will be used for x axis cursor lines, 80 for y axis with two diagrams (1 Diag = 40)
                        // Each arm spans 1/40 of its axis range. The power arm is also scaled by
                        // the diagram's pixel height/width ratio, so both arms have the same
                        // on-screen length when the rectangle spans the axis ranges. Example: X
                        // range -1000..1000 gives 2000/40 = 50, and a 400x200 pixel diagram gives
                        // 50*200/400 = 25 W.
                        double Position2PowerSteps = ((chart.XEnd - chart.XBegin) / 40.0) * (ymax - ymin) / (xmax - xmin); // 40 will be used for x axis cursor lines, 80 for y-axis zwo diagrams (1 Diag = 40)

                        // x axis
                        signal.SetData(0, operationPower - Position2PowerSteps, operationVoltage);
                        // Points 0 and 1 form the horizontal arm on either side of the operation
                        // point.
                        signal.SetData(1, operationPower + Position2PowerSteps, operationVoltage);
                        // y axis
                        signal.SetData(2, operationPower, operationVoltage);
                        // Point 2 brings the line back to the centre, so the vertical arm of
                        // points 3 and 4 starts there instead of joining the end of the horizontal
                        // arm.
                        signal.SetData(3, operationPower, operationVoltage - Position2VoltSteps);
                        signal.SetData(4, operationPower, operationVoltage + Position2VoltSteps);

                        chart.Refresh();
                    }
                }
            }catch (System.AccessViolationException aEx)
            {
                System.Diagnostics.Trace.Assert(false, aEx.Message,"call for CTS chart signal value drawing not successful");
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.Assert(false, ex.Message);
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        private void initializeNoseCurveChart(ListViewItem item, int row, AxCTS_CHART.AxCTSChart axCTSChart)
        {
            // get the measurement id stored in the list-Items Tag
            ListViewItemTagData tag = ((ListViewItemTagData)item.Tag);
            // get the nosecurve which correlates with this id
            INoseCurve noseCurve = _noseCurvesDataCallback(tag.NoseCurveId);

            #region Chart

            ((System.ComponentModel.ISupportInitialize)(axCTSChart)).BeginInit();
            // axCTSChart
            axCTSChart.Dock = System.Windows.Forms.DockStyle.Top;
            axCTSChart.Height = _rowHeight;
            axCTSChart.Location = new System.Drawing.Point(0, 0);
            // The chart stays hidden while it is configured between BeginInit and EndInit, and is
            // shown again after EndInit.
            axCTSChart.Visible = false;
            axCTSChart.Name = "axCTSChart";
            axCTSChart.TabIndex = 0;
            axCTSChart.Caption = "";
            axCTSChart.NumDiagrams = 1;
            axCTSChart.NumSignals = 2;
            axCTSChart.ShowXScrollbar = false;
            axCTSChart.ShowYScrollbar = false;
            axCTSChart.ShowXGridLines = true;
            // The power axis is symmetric around zero, from -MaxPower to +MaxPower.
            axCTSChart.XBegin = -noseCurve.MaxPower;
            axCTSChart.XEnd = noseCurve.MaxPower;
            axCTSChart.XMin = axCTSChart.XBegin;
            axCTSChart.XMax = axCTSChart.XEnd;
            axCTSChart.XName = "";
            axCTSChart.XUnit = "W";
            axCTSChart.Cursor1Enabled = false;
            axCTSChart.Cursor2Enabled = false;
            axCTSChart.MaintainFontAspectRatio = true;

            // colors are set according to skin
            short skinColor = 3;


            // The cell background code defaults to 3 and is set to 1 only when the skin's normal
            // button background matches the first color name. If no skin service is found, the
            // default stays.
            ISkinObject skinObject = _presenter.WorkItem.Services.Get<ISkinObject>();
            if (skinObject != null)
            {

                if ("ffc0c0ff" == skinObject.GetNormalButtonBackgoundSkinColor().Name)
                    skinColor = 1;
                else if ("ffb2b2b2" == skinObject.GetNormalButtonBackgoundSkinColor().Name)
                    skinColor = 3;
            }

            axCTSChart.CellBackGround = skinColor;
            axCTSChart.BackColor = System.Drawing.SystemColors.AppWorkspace;
            axCTSChart.LegendPos = 0;
            axCTSChart.Language = 1; // German = 49

            // switch off zooming in, zooming out, full zoom
            axCTSChart.EnableInternalContextMenu = true;
            // Of the internal context-menu entries 0 to 13, only 7 and 11 stay enabled.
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

            // add legend state changed event
            axCTSChart.LegendStatus += new AxCTS_CHART._DCTSChartEvents_LegendStatusEventHandler(axCTSChart_LegendStatusNoseCurve);

            #region Diagram

            CTS_CHART.TSDIAGRAM diagram = axCTSChart.Diagram(0);
            diagram.ShowName = false;
            diagram.MinimumHeight = 0;
            diagram.RelativeSize = 1;
            diagram.EnableXAxis = true;
            diagram.Legend = true;
            diagram.XAxisType = 4;
            diagram.AutoScale = true;
            diagram.ShowXGridLines = true;
            diagram.NumSignals = 2;

            // set Diagram parameters
            // X-Axis
            CTS_CHART.TSAXIS XAxis = diagram.XAxis();
            XAxis.Enable = true;
            XAxis.ScaleUnit = true;
            XAxis.AutoScaling = true;

            XAxis.Begin = axCTSChart.XBegin;
            XAxis.End = axCTSChart.XEnd;
            XAxis.Min = XAxis.Begin;
            XAxis.Max = XAxis.End;
            XAxis.Name = "";
            XAxis.Separator = "";
            XAxis.Unit = "W";

            //Y-Axis
            diagram.NumYAxis = 2;
            // Y axis 0 runs from 0 to MaxVoltage and is stored in the curve's SignalTable. The
            // disabled axis 1 has the same range and is stored in the operation point's table.
            CTS_CHART.TSAXIS YAxis = diagram.YAxis(0);
            YAxis.Enable = true;
            YAxis.Begin = 0.0;
            YAxis.End = noseCurve.MaxVoltage;
            YAxis.AutoScaling = true;
            YAxis.ShowGridLines = true;
            YAxis.ShowPolarGrid = false;
            YAxis.ScaleUnit = true;
            YAxis.Name = "";
            YAxis.Separator = "";
            YAxis.Unit = "V";

            CTS_CHART.TSAXIS YAxis2 = diagram.YAxis(1);
            YAxis2.Enable = false; // curveType = curve
            YAxis2.Begin = 0.0;
            YAxis2.End = noseCurve.MaxVoltage;
            YAxis2.AutoScaling = true;
            YAxis2.ShowGridLines = true;
            YAxis2.ShowPolarGrid = false;
            YAxis2.ScaleUnit = true;
            YAxis2.Name = "";
            YAxis2.Separator = "";
            YAxis2.Unit = "V";

            // set Signal parameters

            // Operationpoint
            // get default colors
            DefaultChartSettings dcs = new DefaultChartSettings();

            // Signal 0 draws the nose curve in the first default signal color and is named after
            // the list item's first column.
            CTS_CHART.TSSIGNAL signal1 = diagram.Signals(0); // nose curve
            diagram.AddSignal(signal1);
            signal1.Type = 1; // show as line
            signal1.ClearAll();
            signal1.Color = (uint)System.Drawing.ColorTranslator.ToWin32(dcs.GetSignalColors()[0]);
            signal1.YUnit = "V";
            signal1.Name = item.SubItems[0].Text;
            signal1.Interactive = true;

            // Signal 1 is the operation-point cross that UpdateOperationPoint fills with five
            // points. It is drawn two pixels wide and its name is hidden.
            CTS_CHART.TSSIGNAL signal2 = diagram.Signals(1);
            diagram.AddSignal(signal2);
            signal2.Type = 1; // show as line
            signal2.ClearAll();
            signal2.LineWidth = 2;
            signal2.Color = (uint)System.Drawing.ColorTranslator.ToWin32(DefaultChartSettings.OperationalPointHorizontalLineColor);
            signal2.YUnit = "V";
            signal2.Name = "Operation Point";
            signal2.ShowName = false;
            signal2.Interactive = true;
            #endregion // end of diagram

            ((System.ComponentModel.ISupportInitialize)(axCTSChart)).EndInit();
            axCTSChart.Visible = true;

            axCTSChart.Refresh();

            #endregion

            // table which includes all informations neccessary to associate the chart with the signal and reference lines
            SignalTable signalTable = new SignalTable();
            signalTable.MeasurementId = tag.NoseCurveId;
            signalTable.DetailedChartWorkspaceName = this.Parent.Name;
            signalTable.Row = row;
            signalTable.CurveType = eChannelDataType.Nose; // time, xy or nose
            signalTable.MeasurementType = eChannelDataType.Nose; // time, xy or nose
            signalTable.ChartInTable = _chartCount;
            signalTable.DiagramInChart = 1; // curveType == curve -> 2 diagrams  else -> 1 diagram
            // Takes the row's current curve counter, and the parity of that value decides which
            // update method writes to this entry.
            signalTable.CurveInDiagram = (int)_curveCount[row];
            signalTable.Chart = axCTSChart;
            signalTable.Diagram = diagram;
            signalTable.YAxis = YAxis;
            signalTable.YMin = null;
            signalTable.YMax = null;
            signalTable.YAxisEnabled = YAxis.Enable;           
            signalTable.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            signalTable.YAxisMin = YAxis.Begin;
            signalTable.YAxisMax = YAxis.End;
            signalTable.Unit = YAxis.Unit;
            signalTable.Signal = signal1;  // curve ? id: 0
            signalTable.MeasurementClass = eChannelDataClass.VOLTAGE_STABILITY_APP;
            signalTable.SignalLimitList = new List<SignalLimitTable>();

            signalList.Add(new KeyValuePair<long, SignalTable>(tag.NoseCurveId, signalTable));

            // The counter is set to 2, so the operation-point entry below always gets the even
            // value that UpdateOperationPoint looks for.
            _curveCount[row] = 2;

            SignalTable signalTableYMIN = new SignalTable();
            signalTableYMIN.MeasurementId = tag.NoseCurveId;
            signalTableYMIN.DetailedChartWorkspaceName = this.Parent.Name;
            signalTableYMIN.Row = row;
            signalTableYMIN.CurveType = eChannelDataType.Nose; // time, xy or nose
            signalTableYMIN.MeasurementType = eChannelDataType.Nose; // time, xy or nose
            signalTableYMIN.ChartInTable = _chartCount;
            signalTableYMIN.DiagramInChart = 1; // curveType == curve -> 2 diagrams  else -> 1 diagram
            signalTableYMIN.CurveInDiagram = (int)_curveCount[row];
            signalTableYMIN.Chart = axCTSChart;
            signalTableYMIN.Diagram = diagram;
            signalTableYMIN.YAxis = YAxis2;
            signalTableYMIN.Signal = signal2; // curve? id:0
            signalTableYMIN.YMin = null;
            signalTableYMIN.YMax = null;
            // This entry leaves YAxisEnabled, YAxisSetting, Unit and MeasurementClass at their
            // defaults, unlike the curve entry.
            signalTableYMIN.SignalLimitList = new List<SignalLimitTable>();

            // set default state enable/disable of signals        
            if (true == tag.LoadedFromFavorites)
            {
                // Only for favorites, both signals get the one enable state computed from the
                // curve's table, so they are shown or hidden together. Otherwise the chart's own
                // defaults stay.
                signalTable.Signal.Enable = signalTableYMIN.Signal.Enable = SetEnableState(signalTable);
            }
            signalList.Add(new KeyValuePair<long, SignalTable>(tag.NoseCurveId, signalTableYMIN));
            }
        #endregion
    }
}
