/*
 * Connects list-view measurements and formula panels to curves of the chart control and keeps the
 * shared signalList, formulaSignalList and y-axis state in step. The two reinitialize methods bind
 * a 1-based curve slot of a diagram to a list-view item, rework that slot's y axis when its unit
 * changes, and append a SignalTable record. The formula helpers walk a panel's controls, whose
 * names give parameter positions, to build a FormulaSignalTable, check units and names through
 * callbacks, and add or rename its context-menu entries. The searchRow field is assigned before
 * each FindRow lookup, and the two sort helpers turn positions into list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using AxCTSCHARTLib_v02_01;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.ChartModule;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.AxisDialogView;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using CTSCHARTLib_v02_01;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public partial class DetailedChartView : System.Windows.Forms.UserControl, IDetailedChartView 
    {

        #region general methods
        /// <summary>
        /// Fills curve slot sigIdx (1-based) of diag0 from the item's columns: 0 is the name, 1 the
        /// measurement type and 2 the unit. For example, sigIdx 3 uses diagram signal 2, y axis 2
        /// and colour 2, so sigIdx must be at least 1 and within the colour list. After the y axis
        /// is settled, the curve is recorded in signalList and the axis settings handler is run for
        /// it.
        /// </summary>
        private void reinitializeAnalogSignal(ListViewItem item, int row, AxCTSChart chart, TSDIAGRAM diag0, short sigIdx)
        {
            //initialize variables
            ListViewItemTagData lvItem = (ListViewItemTagData)item.Tag;
            TSSIGNAL signal = null;
            TSAXIS yAxis = null;
            // The chart stays hidden while the curve and axis change and is shown again once the
            // axis is settled.
            chart.Visible = false;

            DefaultChartSettings UI = new DefaultChartSettings();

            //set signal parameters
            signal = diag0.Signals((short)(sigIdx - 1));
            signal.Type = (short)eLineStyleType.STYLE_LINE;
            signal.Color = (uint)ColorTranslator.ToWin32(UI.GetSignalColors()[sigIdx - 1]);
            signal.YUnit = item.SubItems[2].Text;
            signal.Name = item.SubItems[0].Text;
            signal.Interactive = true;

            //adjust y-axis of signal
            yAxis = diag0.YAxis((short)(sigIdx - 1));
            // The axis is reworked only when its current unit differs from the new curve's unit;
            // if they match, it is kept as it is, enable state and scaling included.
            if (yAxis.Unit != signal.YUnit)
            {
                //check for problems with synchronized y axes
                bool syncAxesProblem = false;
                SignalTable problemSignal = null;

                // Looks for a signal already in this row whose recorded axis still carries this
                // axis's old unit; only the first match is used.
                foreach (KeyValuePair<long, SignalTable> pair in signalList)
                {
                    if (row == pair.Value.Row && -1 < pair.Key && null != pair.Value.YAxis &&
                        yAxis.Unit == pair.Value.YAxis.Unit)
                    {
                        //found signal in diagram with same yAxis type (e.g. mA and mA) -> problem has to be handled
                        syncAxesProblem = true;
                        problemSignal = pair.Value;
                        break;
                    }
                }

                //check if signal issued needs a synchronized curve and if curve already exists in diagram
                bool signalNeedsSyncCurve = false;
                // Second search: another signal in the row whose axis already shows the new unit
                // means this axis would repeat that scale.
                foreach (KeyValuePair<long, SignalTable> pair in signalList)
                {
                    if (row == pair.Value.Row && -1 < pair.Key && null != pair.Value.YAxis &&
                        signal.YUnit == pair.Value.YAxis.Unit)
                    {
                        //a problem was detected that case occurs, that the issued signal needs a synchronized curve 
                        //and thus sign needs to be set active = false
                        signalNeedsSyncCurve = true;
                        break;
                    }
                }

                //activate yAxis if desired
                if (yAxis.Enable)
                {
                    // Only if this axis was enabled before the change and a same-row signal shares
                    // its old unit does that signal's axis become visible. Its chart axis and its
                    // YAxisEnabled flag are both set so they stay equal. Example: this axis showed
                    // mA, another row signal uses mA, the new curve is V, so the other mA axis
                    // takes over showing mA.
                    if (syncAxesProblem)
                    {
                        problemSignal.YAxis.Enable = true;
                        problemSignal.YAxisEnabled = true;
                    }
                }

                //activate yAxis in any case (necessary if measurement unit came first but now a measurement of another unit is 
                //added to this diagram - or to determine activation of yaxis for this diagram at startup)
                yAxis.Enable = true;

                // When another axis already shows the new unit, this one is switched off again;
                // sig.YAxisEnabled below records this final state.
                if (signalNeedsSyncCurve)
                {
                    yAxis.Enable = false;
                }

                //set new the unit settings
                yAxis.Unit = signal.YUnit;

                //change the y-axis settings based on the modified unit setting
                yAxis.AutoScaling = true;
                yAxis.ScaleUnit = true;

                // A unit of a single space turns off both automatic scaling and unit scaling that
                // were just switched on.
                if (" " == yAxis.Unit)
                {
                    yAxis.AutoScaling = false;
                    yAxis.ScaleUnit = false;
                }

            }

            chart.Visible = true;

            //create new signal dictionary
            SignalTable sig = new SignalTable();
            sig.MeasurementId = lvItem.MeasurementId;
            sig.DetailedChartWorkspaceName = this.Parent.Name;
            sig.Row = row;

            // Set before the FindRow search below, so keep it ahead of that call.
            searchRow = row;

            //copy the CT configuration from an existing signal (if available)
            KeyValuePair<long, SignalTable> pair2 = signalList.Find(FindRow);
            if (null != pair2.Value)
            {
                sig.CurveType = pair2.Value.CurveType;
                sig.ChartInTable = pair2.Value.ChartInTable;
                sig.DiagramInChart = pair2.Value.DiagramInChart;
            }

            // Enum.Parse throws if the column text is not a name of eChannelDataType.
            sig.MeasurementType = (eChannelDataType)Enum.Parse(typeof(eChannelDataType), item.SubItems[1].Text);
            sig.CurveInDiagram = sigIdx;
            sig.Chart = chart;
            sig.Diagram = diag0;
            sig.YAxis = yAxis;
            // Both limits start as empty nullables, and the axis setting starts as MAXIMIZED with
            // the axis's current range.
            sig.YMin = new double?();
            sig.YMax = new double?();
            sig.YAxisEnabled = yAxis.Enable;
            sig.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            sig.YAxisMin = yAxis.Begin;
            sig.YAxisMax = yAxis.End;
            sig.Unit = yAxis.Unit;
            sig.Signal = signal;
            sig.MeasurementClass = eChannelDataClass.CLASS_C;
            sig.SignalLimitList = new List<SignalLimitTable>();

            // Keyed by measurement id; the list does not reject a second entry with the same key.
            signalList.Add(new KeyValuePair<long, SignalTable>(lvItem.MeasurementId, sig));

            YAxisSettingHandler yax = new YAxisSettingHandler();
            // signalList[Count - 1] is the record just added, so stored y-axis data is read into
            // it before alignment is computed across the whole list.
            yax.ReadDataFromYAxisList(yAxisList, signalList[signalList.Count - 1]);
            yax.SetYaxisAlignment(signalList, sig);

            chart.Refresh();
        }

        /// <summary>
        /// Same flow as reinitializeAnalogSignal with these differences: stick style, line style 0
        /// and ClearAll on the curve. When another axis already shows the new unit, this axis also
        /// copies that axis's range. The curve type is always Phasor rather than copied, and no
        /// YAxisSettingHandler step follows.
        /// </summary>
        private void reinitializePhasorSignal(ListViewItem item, int row, AxCTSChart chart, TSDIAGRAM diag0, short sigIdx)
        {
            //initialize variables
            ListViewItemTagData lvItem = (ListViewItemTagData)item.Tag;
            TSSIGNAL signal;
            TSAXIS yAxis = null;
            chart.Visible = false;

            DefaultChartSettings UI = new DefaultChartSettings();

            //signal settings
            signal = diag0.Signals((short)(sigIdx - 1));
            signal.Type = (short)eLineStyleType.STYLE_HSTICKLE;
            signal.Color = (uint)ColorTranslator.ToWin32(UI.GetSignalColors()[sigIdx - 1]);
            signal.LineStyle = (short)0;
            signal.YUnit = item.SubItems[2].Text;
            signal.Name = item.SubItems[0].Text;

            signal.Interactive = true;
            signal.ClearAll();

            //adjust y-axis settings
            yAxis = diag0.YAxis((short)(sigIdx - 1));
            if (yAxis.Unit != signal.YUnit)
            {
                // search in signalList for problem issued by a signal (row and diagram in chart) with same unit type (as the issued signal)
                bool syncAxesProblem = false;
                SignalTable problemSignal = null;
                // Finds the first same-row signal whose recorded axis still has this axis's old
                // unit.
                foreach (KeyValuePair<long, SignalTable> pair in signalList)
                {
                    if (row == pair.Value.Row && -1 < pair.Key && null != pair.Value.YAxis &&
                        yAxis.Unit == pair.Value.YAxis.Unit)
                    {
                        //found signal in diagram with same yAxis type (e.g. mA and mA)-> problem has to be handled
                        syncAxesProblem = true;
                        problemSignal = pair.Value;
                        break;
                    }
                }

                //check if signal issued needs a synchronized curve and if curve already exists in diagram
                bool signalNeedsSyncCurve = false;
                SignalTable problemAxesSignal = null;
                // Also keeps the matching signal, because its axis range is copied below.
                foreach (KeyValuePair<long, SignalTable> pair in signalList)
                {
                    if (row == pair.Value.Row && -1 < pair.Key && null != pair.Value.YAxis &&
                        signal.YUnit == pair.Value.YAxis.Unit)
                    {
                        //a problem was detected that case occurs, that the issued signal needs a synchronized curve 
                        //and thus sign needs to be set active = false
                        signalNeedsSyncCurve = true;
                        problemAxesSignal = pair.Value;
                        break;
                    }
                }

                //activate yAxis if desired
                if (yAxis.Enable)
                {
                    // The other signal's axis is enabled only when this axis was enabled before
                    // and shared its old unit.
                    if (syncAxesProblem)
                    {
                        problemSignal.YAxis.Enable = true;
                        problemSignal.YAxisEnabled = true;
                    }
                }

                /** activate yAxis in any case 
                 * (necessary if measurement unit came first but now a
                 * measurement of another unit is added to this
                 * diagram - or to determine activation of yaxis
                 * for this diagram at startup)
                 */
                yAxis.Enable = true;

                if (signalNeedsSyncCurve)
                {
                    yAxis.Enable = false;
                    // The hidden axis takes the visible one's range, e.g. if the other axis spans
                    // 0 to 100 this one does too, so both curves use one scale.
                    yAxis.Begin = problemAxesSignal.YAxis.Begin;
                    yAxis.End = problemAxesSignal.YAxis.End;
                }

                //set values for yAxis
                yAxis.Unit = signal.YUnit;
                yAxis.AutoScaling = true;
                yAxis.ScaleUnit = true;

                // A single-space unit disables automatic and unit scaling again.
                if (" " == yAxis.Unit)
                {
                    yAxis.AutoScaling = false;
                    yAxis.ScaleUnit = false;
                }

            }


            chart.Visible = true;

            //create new signal dictionary
            SignalTable sig = new SignalTable();
            sig.MeasurementId = lvItem.MeasurementId;
            sig.DetailedChartWorkspaceName = this.Parent.Name;
            sig.Row = row;
            // Curve and measurement type are fixed to Phasor, so only chart and diagram position
            // are taken from an earlier row signal.
            sig.CurveType = eChannelDataType.Phasor;
            sig.MeasurementType = eChannelDataType.Phasor;

            // Assigned before the FindRow search that follows.
            searchRow = row;

            //copy the CT (if available)
            KeyValuePair<long, SignalTable> pair2 = signalList.Find(FindRow);
            if (null != pair2.Value)
            {
                sig.ChartInTable = pair2.Value.ChartInTable;
                sig.DiagramInChart = pair2.Value.DiagramInChart;
            }


            sig.CurveInDiagram = sigIdx;
            sig.Chart = chart;
            sig.Diagram = diag0;
            sig.YAxis = yAxis;
            sig.YMin = new double?();
            sig.YMax = new double?();
            sig.YAxisEnabled = yAxis.Enable;
            sig.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            sig.YAxisMin = yAxis.Begin;
            sig.YAxisMax = yAxis.End;
            sig.Unit = yAxis.Unit;
            sig.Signal = signal;
            sig.MeasurementClass = eChannelDataClass.CLASS_C;
            sig.SignalLimitList = new List<SignalLimitTable>();

            signalList.Add(new KeyValuePair<long, SignalTable>(lvItem.MeasurementId, sig));

            chart.Refresh();

        }

        /// <summary>
        /// Builds or updates fs from the formula panel. The TextBox named "0" holds the formula
        /// name, and its Tag is cast to int as the function id. Other TextBoxes and tagged Labels
        /// are parameters whose Name is their 1-based position. Parameters and unit ids are
        /// collected as position pairs, ordered, and the result unit is then taken from the
        /// function data.
        /// </summary>
        private FormulaSignalTable setFormulaSignal(Panel p, FormulaSignalTable fs)
        {

            // With a null fs a new table is made; otherwise the given one is changed in place and
            // returned.
            if (fs == null)
            {
                fs = new FormulaSignalTable();
            }

            List<KeyValuePair<int, ParamData>> ParamList = new List<KeyValuePair<int, ParamData>>();
            List<KeyValuePair<int, int>> UnitList = new List<KeyValuePair<int, int>>();
            foreach (Control co in p.Controls)
            {
                if (co is TextBox && "0" == co.Name)
                {
                    fs.MeasurementName = co.Text;
                    fs.FuncId = (int)co.Tag;
                }
                else if (co is TextBox)
                {
                    ParamData pd = new ParamData();
                    // Stays 0 for constants and factors, so only measurement parameters add a real
                    // unit.
                    int unitId = 0;
                    // Every TextBox other than "0" must carry a FormulaLabelTagData tag, or the
                    // cast throws.
                    FormulaLabelTagData flTag = (FormulaLabelTagData)co.Tag;

                    pd.ParamType = flTag.ParameterType;
                    if (flTag.ParameterType == ParamTypeEnum.MEASUREMENT_ID)
                    {
                        pd.ParamMeasID = flTag.MeasurementId;
                        pd.ParamName = co.Text;
                        unitId = flTag.UnitId;
                    }
                    else if (ParamTypeEnum.ANALOG_CONSTANT == flTag.ParameterType)
                    {
                        pd.ParamAnalogConstant = Convert.ToDouble(co.Text, m_CultureInfo);
                    }
                    else if (ParamTypeEnum.DIGITAL_CONSTANT == flTag.ParameterType)
                    {
                        // Only the exact text "0" gives false; "1", "00" or any other text gives
                        // true.
                        pd.ParamDigitalConstant = (co.Text == "0" ? false : true);
                    }
                    else if (ParamTypeEnum.PHASOR_CONSTANT == flTag.ParameterType)
                    {
                        // A phasor constant takes its magnitude from the text and always gets
                        // angle 0.
                        pd.ParamMagnitudeConstant = Convert.ToDouble(co.Text, m_CultureInfo);
                        pd.ParamAngleConstant = 0.0;
                    }
                    else if (ParamTypeEnum.FACTOR == flTag.ParameterType)
                    {
                        pd.ParamFactor = Convert.ToDouble(co.Text, m_CultureInfo);
                    }
                    // The control name must parse as an integer, or Convert.ToInt32 throws
                    // FormatException.
                    ParamList.Add(new KeyValuePair<int, ParamData>(Convert.ToInt32(co.Name, m_CultureInfo), pd));
                    UnitList.Add(new KeyValuePair<int, int>(Convert.ToInt32(co.Name, m_CultureInfo), unitId));
                }
                else if (co is Label && "-1" != co.Name && "0" != co.Name && null != co.Tag)
                {
                    ParamData pd = new ParamData();
                    FormulaLabelTagData flTag;
                    flTag = (FormulaLabelTagData)co.Tag;

                    pd.ParamType = ParamTypeEnum.MEASUREMENT_ID;
                    pd.ParamMeasID = flTag.MeasurementId;
                    pd.ParamName = co.Text;
                    ParamList.Add(new KeyValuePair<int, ParamData>(Convert.ToInt32(co.Name, m_CultureInfo), pd));
                    UnitList.Add(new KeyValuePair<int, int>(Convert.ToInt32(co.Name, m_CultureInfo), flTag.UnitId));
                }
            }
         
            // Names must form positions 1 to N without gaps or repeats for the ordering helpers to
            // succeed.
            List<ParamData> MeasList = SortParameterMeasurementList(ParamList);
            fs.ParameterList = MeasList;

            List<int> SortedUnitList = SortParameterUnitList(UnitList);
            fs.UnitList = SortedUnitList;

            //get formula unit
            IxFunctionData func = _formulaDataCallback(fs.FuncId);
            if (null != func)
            {
                // A "?" unit on the first type info means the result unit depends on the parameter
                // units and is worked out from fs.UnitList.
                if ("?" != func.TypeInfos[0].Unit)
                {
                    fs.UnitId = func.TypeInfos[0].UnitId;
                    fs.UnitName = func.TypeInfos[0].Unit;
                }
                else
                {
                    fs.UnitId = FormulaUnitCalc.GetResultUnitId(fs.FuncId, fs.UnitList);
                    fs.UnitName = GetUnitName(fs.UnitId);
                }
            }

            return fs;
        }

        /// <summary>
        /// Shows the wait cursor while _formulaNameValidCallback runs. It shows a message for a
        /// communication failure or an existing name, and none for General. It returns the raw
        /// result so the caller can decide.
        /// </summary>
        private long CheckFormulaName(string name)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            long retVal = _formulaNameValidCallback(name);
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            String message;
            switch ((int)retVal)
            {
                case (int)FormulaValidationResult.CommunicationFailure:
                    message = "Formula name validation not possible.\nPlease check connection to PDP server!";
                    sendErrorMessage(message);
                    break;
                case (int)FormulaValidationResult.General:
                    break;
                case (int)FormulaValidationResult.NameExisting:
                    message = "This measurement name already exists.\nPlease choose another one.";
                    sendErrorMessage(message);
                    break;
                default:
                    // Any result other than the three known values throws.
                    throw new Exception("Undefined result value of formula name check.");

            }

            return retVal;
        }

        private void ReleaseFormulaName(string name)
        {
            // Hands the name to _formulaNameRemoveCallback.
            _formulaNameRemoveCallback(name);
        }

        /// <summary>
        /// Each cmh.GetMenuId call gives the id for one entry, and an id of 0 skips that entry,
        /// leaving the matching fs id unset. The top-level edit and save entries are added only
        /// when IsOnlyFormulaInDiagram holds. The edit and save submenu entries named after the
        /// formula are added each time.
        /// </summary>
        private void createContextMenuEntry(FormulaSignalTable fs)
        {           

            // Assigned from the formula's row before the diagram checks run.
            searchRow = fs.Signal.Row;
            short menuId;

            ContextMenuHandler cmh = fs.Signal.ContextMenu;
            if (IsOnlyFormulaInDiagram(fs))
            {
                menuId = cmh.GetMenuId();
                if (0 != menuId)
                {
                    fs.Signal.Diagram.AddContextMenuStrings(menuId, "Edit calculated signals");
                    fs.MenuEditId = menuId;
                }
                

                menuId = cmh.GetMenuId();
                if (0 != menuId)
                {
                    fs.Signal.Diagram.AddContextMenuStrings(menuId, "Save calculated signals  ");
                    fs.MenuSaveId = menuId;
                }
                
            }

            menuId = cmh.GetMenuId();
            if (0 != menuId)
            {
                fs.SubMenuEditId = menuId;
                // Line curves hang their entries under positions 4 and 5 (after measure line, second
                // cursor, average and limits), phasor curves under 1 and 2 (after limits).
                if (fs.Signal.CurveType != eChannelDataType.Phasor)
                {
                    fs.Signal.Diagram.AddContextSubMenuStrings(menuId, 4, fs.MeasurementName);
                }
                else
                {
                    fs.Signal.Diagram.AddContextSubMenuStrings(menuId, 1, fs.MeasurementName);
                }
                
            }
            menuId = cmh.GetMenuId();
            if (0 != menuId)
            {
                fs.SubMenuSaveId = menuId;
                if (fs.Signal.CurveType != eChannelDataType.Phasor)
                {
                    fs.Signal.Diagram.AddContextSubMenuStrings(menuId, 5, fs.MeasurementName);
                }
                else
                {
                    fs.Signal.Diagram.AddContextSubMenuStrings(menuId, 2, fs.MeasurementName);
                }                
            }
            
        } 

     
        /// <summary>
        /// Renames the formula's edit and save submenu entries and the signal's limit and
        /// measure-line entries to the current name. It needs the ids set by createContextMenuEntry
        /// and by the signal's own menu setup.
        /// </summary>
        private void modifyContextMenuEntry(FormulaSignalTable fs)
        {
            fs.Signal.Diagram.ModifyContextMenuStrings(fs.SubMenuEditId, fs.MeasurementName);
            fs.Signal.Diagram.ModifyContextMenuStrings(fs.SubMenuSaveId, fs.MeasurementName);
            fs.Signal.Diagram.ModifyContextMenuStrings(fs.Signal.SubMenuLimitId, fs.MeasurementName);
            fs.Signal.Diagram.ModifyContextMenuStrings(fs.Signal.SubMenuMeasureLineId, fs.MeasurementName);
        }

        /// <summary>
        /// Removes from a copy and then swaps it in, because removing from formulaSignalList during
        /// its own foreach would throw InvalidOperationException. Every formula whose signal sits
        /// in deletedRow is dropped.
        /// </summary>
        private void RemoveElementsFromFormulaSignalList(int deletedRow)
        {
            List<FormulaSignalTable> tempList = new List<FormulaSignalTable>(formulaSignalList);
            foreach (FormulaSignalTable fs in formulaSignalList)
            {
                if (deletedRow == fs.Signal.Row)
                {
                    tempList.Remove(fs);
                }
            }
            formulaSignalList = tempList;
        }

        private void RemoveElementsFromFormulaSignalList(FormulaSignalTable fs)
        {

            // Removes the first equal entry; nothing changes if fs is absent.
            formulaSignalList.Remove(fs);
        }

        private void RemoveFormulaNameFromServer(Panel pan)
        {
            // Only panels named after the formula line or formula phasor chart types are handled.
            if (pan.Name == ChartPanelType.FormulaLineChart.ToString() || pan.Name == ChartPanelType.FormulaPhasorChart.ToString())
            {

                foreach (Control co in pan.Controls)
                {
                    if (co is TextBox)
                    {
                        TextBox tex = (TextBox)co;
                        // Every TextBox name must parse as an integer. Only the name box "0" is
                        // released, and only when it is non-empty and differs from m_PromptName;
                        // the loop stops after the first release.
                        if (Convert.ToInt32(tex.Name, m_CultureInfo) == 0 && tex.Text.Length != 0 && m_PromptName != tex.Text)
                        {
                            ReleaseFormulaName(tex.Text);
                            break;
                        }
                    }


                }

            }



        }

        /// <summary>
        /// Places each value at index Key - 1 of a list sized to the input. For example, keys 2 and
        /// 1 give the order [p1, p2]. A key above the count throws ArgumentOutOfRangeException, and
        /// a repeated key leaves a blank ParamData.
        /// </summary>
        private List<ParamData> SortParameterMeasurementList(List<KeyValuePair<int, ParamData>> parList)
        {
            List<ParamData> sortedMeasurementList = new List<ParamData>();
            for (int i = 0; i < parList.Count; i++)
            {
                sortedMeasurementList.Add(new ParamData());
            }

            foreach (KeyValuePair<int, ParamData> kvp in parList)
            {
                sortedMeasurementList[kvp.Key - 1] = kvp.Value;
            }

            return sortedMeasurementList;
        }

        /// <summary>
        /// Orders unit ids the same way as the parameter list. A position that is never filled
        /// keeps 0, and a key outside 1 to Count throws.
        /// </summary>
        private List<int> SortParameterUnitList(List<KeyValuePair<int, int>> unitList)
        {
            List<int> sortUnitIdList = new List<int>();
            for (int i = 0; i < unitList.Count; i++)
            {
                sortUnitIdList.Add(0);
            }

            foreach (KeyValuePair<int, int> kvp in unitList)
            {
                sortUnitIdList[kvp.Key - 1] = kvp.Value;
            }

            return sortUnitIdList;
        }

        private string GetUnitName(int id)
        {
            // Resolves the id through _formulaUnitCallback.
            return _formulaUnitCallback(id);
        }

        /// <summary>
        /// Walks the panel like setFormulaSignal but reads only tags, never the typed values, so
        /// constants and factors add unit 0 whatever they contain.
        /// FormulaUnitCalc.CheckParameterUnits then judges the ordered unit ids for the function.
        /// </summary>
        private bool IsFormulaParamUnitAllowed(Panel p)
        {
            int funcId = 0;
            int paramUnitId = 0;
            List<KeyValuePair<int, int>> UnitList = new List<KeyValuePair<int, int>>();
            foreach (Control co in p.Controls)
            {
                if (co is TextBox && "0" == co.Name)
                {
                    funcId = (int)co.Tag;
                }
                else if (co is TextBox)
                {
                    FormulaLabelTagData flTag = (FormulaLabelTagData)co.Tag;
                    if (flTag.ParameterType == ParamTypeEnum.MEASUREMENT_ID)
                    {
                        paramUnitId = flTag.UnitId;
                    }
                    else
                    {
                        paramUnitId = 0;
                    }

                    UnitList.Add(new KeyValuePair<int, int>(Convert.ToInt32(co.Name, m_CultureInfo), paramUnitId));
                }
                else if (co is Label && "-1" != co.Name && "0" != co.Name && null != co.Tag)
                {
                    FormulaLabelTagData flTag;
                    flTag = (FormulaLabelTagData)co.Tag;
                    paramUnitId = flTag.UnitId;
                    UnitList.Add(new KeyValuePair<int, int>(Convert.ToInt32(co.Name, m_CultureInfo), paramUnitId));
                }
            }

            List<int> SortedUnitList = SortParameterUnitList(UnitList);
            return FormulaUnitCalc.CheckParameterUnits(funcId, SortedUnitList);
        }

        /// <summary>
        /// Returns the text of the first TextBox named "0", or an empty string when the panel has
        /// none.
        /// </summary>
        private String FormulaName(Panel p)
        {
            foreach (Control co in p.Controls)
            {
                if (co is TextBox && "0" == co.Name)
                {
                    return co.Text;
                }
            }
            return string.Empty;
        }
        #endregion

    }
}
