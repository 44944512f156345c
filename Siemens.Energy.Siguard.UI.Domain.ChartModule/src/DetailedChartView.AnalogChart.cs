/*
 * Builds and configures one chart control for a single list item, then records everything the view
 * later needs about that chart. It lays the control out from view state (_rowHeight,
 * _chartTimeBegin/_chartTimeEnd, _currentTime, _timeMarkerVisible), picks a cell background from
 * the skin service, attaches the chart event handlers and defines one diagram with one Y axis.
 * Class A and B items with a measurement id of 0 or more also get one signal. A SignalTable is
 * filled with the chart, diagram, axis and signal and is appended to signalList. Class A/B items
 * also get context menu entries and Y axis settings. Finally the row's adapt-axis toolbar button
 * is enabled or disabled from the Y axis settings of all measurements in that row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxCTSCHARTLib_v02_01;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using CTS_DataClass = Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataClass;
using CTS_DataType = Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType;
using YAxisSettingHandler = Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.AxisDialogView.YAxisSettingHandler;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// View to display the detailed chart view.
    /// </summary>
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        /// <summary>
        /// Initializes one chart. Sets first all properties of the chart, and then 
        /// the attributes of the diagrams and the signals.
        /// </summary>
        private void initializeAnalogChart(ListViewItem item, int row, AxCTSChart axCTSChart)
        {
            // The cast throws if Tag holds another type, and a null Tag gives a null tagData that
            // fails later at the MeasurementId reads.
            ListViewItemTagData tagData = (ListViewItemTagData)item.Tag;

            // Every property set below sits between BeginInit and EndInit, and the control stays
            // hidden from here until after EndInit.
            axCTSChart.BeginInit();

            axCTSChart.Dock = System.Windows.Forms.DockStyle.Top;
            axCTSChart.Height = this._rowHeight;
            axCTSChart.Location = new System.Drawing.Point(0, 0);
            axCTSChart.Visible = false;
            axCTSChart.Name = "axCTSChart";
            axCTSChart.TabIndex = 0;

            // set global chart attributes
            axCTSChart.Caption = "";
            // Each chart holds exactly one diagram; DiagramInChart is set to 1 further down on the
            // same basis.
            axCTSChart.NumDiagrams = 1;
            axCTSChart.NumSignals = 1; // we only need one signal to define the X axis
            axCTSChart.ShowXScrollbar = false;
            axCTSChart.ShowYScrollbar = false;
            axCTSChart.ShowXGridLines = true;
            axCTSChart.ShowToolTips = true;
            axCTSChart.XBegin = _chartTimeBegin;
            axCTSChart.XEnd = _chartTimeEnd;
            axCTSChart.XMin = axCTSChart.XBegin; // needed for scrolling
            axCTSChart.XMax = axCTSChart.XEnd; // needed for scrolling
            axCTSChart.XName = "";
            axCTSChart.XUnit = "";
            // The first cursor follows the time-marker visibility of the view and starts at the
            // view's current time, while the second cursor starts disabled.
            axCTSChart.Cursor1Enabled = this._timeMarkerVisible;
            axCTSChart.Cursor1Color = System.Drawing.Color.Black;
            axCTSChart.Cursor1Interactive = true;
            axCTSChart.Cursor1LineStyle = 0;
            axCTSChart.Cursor1LineWidth = 2;
            axCTSChart.Cursor1Sticked = false;
            axCTSChart.Cursor1XValue = _currentTime;
            axCTSChart.Cursor2Enabled = false;
            axCTSChart.AddUnit("VAr", "REACTVE POWER");
            axCTSChart.MaintainFontAspectRatio = true;

            // add the correct background style
            short cellBackground = 3;
            // With no skin service, or a skin color name matching neither comparison, the
            // background stays at the default of 3.
            ISkinObject skinService = _presenter.WorkItem.Services.Get<ISkinObject>();
            if (null != skinService)
            {
                if ("ffc0c0ff" == skinService.GetNormalButtonBackgoundSkinColor().Name) // if default, white and light blue background
                {
                    cellBackground = 1;
                }
                else if ("ffb2b2b2" == skinService.GetNormalButtonBackgoundSkinColor().Name) // if high constrast, black and white background
                {
                    cellBackground = 3;
                }
            }
            axCTSChart.CellBackGround = cellBackground;

            axCTSChart.BackColor = System.Drawing.SystemColors.AppWorkspace;
            axCTSChart.LegendPos = 0;
            axCTSChart.Language = 1;
            // Only context entries 7 and 11 are left enabled on the chart; all other indexes from
            // 0 to 13 are turned off.
            axCTSChart.set_ContextEnabled((short)0, false);
            axCTSChart.set_ContextEnabled((short)1, false);
            axCTSChart.set_ContextEnabled((short)2, false);
            axCTSChart.set_ContextEnabled((short)3, false);
            axCTSChart.set_ContextEnabled((short)4, false);
            axCTSChart.set_ContextEnabled((short)5, false);
            axCTSChart.set_ContextEnabled((short)6, false);
            axCTSChart.set_ContextEnabled((short)7, true);
            axCTSChart.set_ContextEnabled((short)8, false);
            axCTSChart.set_ContextEnabled((short)9, false);
            axCTSChart.set_ContextEnabled((short)10, false);
            axCTSChart.set_ContextEnabled((short)11, true);
            axCTSChart.set_ContextEnabled((short)12, false);
            axCTSChart.set_ContextEnabled((short)13, false);

            // Handlers are added, not replaced, and all of them are view methods, so events from
            // every chart in the table reach the same code.
            axCTSChart.LButtonDblClk +=
                new AxCTSCHARTLib_v02_01._DCTSChartEvents_LButtonDblClkEventHandler(axCTSChart_LButtonDblClk);
            axCTSChart.GotFocus += new EventHandler(this.axCTSChart_GotFocus);
            axCTSChart.CursorMoved += new EventHandler(this.axCTSChart_CursorMoved);
            axCTSChart.CursorMoveUp += new EventHandler(this.axCTSChart_CursorMoveUp);
            axCTSChart.MouseMoveEvent += new AxCTSCHARTLib_v02_01._DCTSChartEvents_MouseMoveEventHandler(this.axCTSChart_MouseMoveEvent);
            axCTSChart.UserMenuItemSelected += new AxCTSCHARTLib_v02_01._DCTSChartEvents_UserMenuItemSelectedEventHandler(this.axCTSChart_UserMenuItemSelected);
            axCTSChart.LegendStatus += new AxCTSCHARTLib_v02_01._DCTSChartEvents_LegendStatusEventHandler(this.axCTSChart_LegendStatus);
            axCTSChart.CtlEditMode = true;
            axCTSChart.DisplayValueTips = false;
            axCTSChart.EnableRelativeValuesAsValueTip(1, true);
            axCTSChart.ShowValueTipsAsPerYAxisLabels(0, true);
            axCTSChart.ShowValueTipsAsPerYAxisLabels(1, true);
            axCTSChart.NoOfPrecisonsForValueTip = 3; // Display 3 decimal points for Value tip
            /////////////////////////////////////////////////////////////////////////
            // define one diagram
            CTSCHARTLib_v02_01.TSDIAGRAM oDiagram = null;
            CTSCHARTLib_v02_01.TSSIGNAL oSignal = null;
            CTSCHARTLib_v02_01.TSAXIS oYAxis = null;
            // Diagram(0) is the single diagram requested by NumDiagrams = 1; it starts with no
            // signals so only class A/B items add one below.
            oDiagram = axCTSChart.Diagram(0);
            oDiagram.ShowName = false;
            oDiagram.MinimumHeight = 0;
            oDiagram.RelativeSize = 1;
            oDiagram.EnableXAxis = true;
            oDiagram.Legend = true;
            oDiagram.XAxisType = 1284;
            oDiagram.NumSignals = 0;
            oDiagram.DisplayTimeStampAtCursor(0, true);
            oDiagram.DisplayTimeStampAtCursor(1, true);
            /////////////////////////////////////////////////////////////////////////
            // define the signal's y axis type

            oDiagram.NumYAxis = 1;
            // The one Y axis starts at 0 to 100; these values are copied into YAxisMin/YAxisMax of
            // the SignalTable below.
            oYAxis = oDiagram.YAxis(0);
            oYAxis.Enable = true;
            oYAxis.Begin = 0.0;
            oYAxis.End = 100.0;
            oYAxis.ShowGridLines = true;
            oYAxis.ShowPolarGrid = false;
            oYAxis.Type = (short)0x404; //STANDARD_YAXIS + ASCENDING_YAXIS
            oYAxis.Name = "";
            oYAxis.Separator = "";
            if (CTS_DataClass.CLASS_A.ToString() == item.Name ||
                CTS_DataClass.CLASS_B.ToString() == item.Name)
            {
                // Class A/B items take the unit from the third column; every other item gets a
                // single space, which acts as the "no unit" marker tested below.
                oYAxis.Unit = item.SubItems[2].Text;
            }
            else
            {
                oYAxis.Unit = " ";
            }

            oYAxis.AutoScaling = true;
            oYAxis.ScaleUnit = true;

            // if no unit: 
            if (" " == oYAxis.Unit)
            {
                //for scalar measurements
                oYAxis.AutoScaling = false;
                oYAxis.ScaleUnit = false;
            }


            oSignal = null;

            // define one signal
            if (CTS_DataClass.CLASS_A.ToString() == item.Name ||
                CTS_DataClass.CLASS_B.ToString() == item.Name)
            {
                // A measurement id of -1 means no measurement, so no signal is created, oSignal
                // stays null and the SignalTable records a null Signal.
                if (-1 < tagData.MeasurementId)
                {
                    DefaultChartSettings defaultSettings = new DefaultChartSettings();

                    oDiagram.NumSignals = 1;
                    oSignal = oDiagram.Signals(0);
                    // The signal is first fetched at index 0 after NumSignals = 1 and then passed
                    // to AddSignal; the signal properties are set after both calls.
                    oDiagram.AddSignal(oSignal);
                    oSignal.Type = 1;
                    oSignal.ClearAll();
                    // The first default signal color is converted to an OLE color value, which the
                    // control takes as an unsigned integer.
                    oSignal.Color = (uint)System.Drawing.ColorTranslator.ToOle(defaultSettings.GetSignalColors()[0]);
                    oSignal.YUnit = item.SubItems[2].Text;
                    oSignal.EnableFill = false;
                    oSignal.LineStyle = 0;
                    oSignal.LineWidth = 1;
                    oSignal.Name = item.SubItems[0].Text;

                    oSignal.Interactive = true;
                    // Hair cursor 0 uses the normal first signal color and hair cursor 1 the light
                    // variant, so the two cursors can be told apart on the same curve.
                    oSignal.SetYHairCursorAttributes(0, (short)1, (short)0, (uint)System.Drawing.ColorTranslator.ToOle(defaultSettings.GetSignalColors()[0]));
                    oSignal.SetYHairCursorAttributes(1, (short)1, (short)0, (uint)System.Drawing.ColorTranslator.ToOle(defaultSettings.GetSignalColorsLight()[0]));
                }
            }

            axCTSChart.EndInit();
            axCTSChart.Visible = true;

            /////////////////////////////////////////////////////////////////////////
            // save data connected with this chart

            SignalTable signalTable = new SignalTable();

            signalTable.MeasurementId = tagData.MeasurementId;
            // The workspace name comes from the parent control, so this must run only after the
            // view has a parent.
            signalTable.DetailedChartWorkspaceName = this.Parent.Name;
            signalTable.Row = row;

            // Items of any other class leave CurveType and MeasurementType at their default
            // values.
            if (CTS_DataClass.CLASS_A.ToString() == item.Name ||
                CTS_DataClass.CLASS_B.ToString() == item.Name)
            {
                // Class A and B read the data type from column 1 while class C reads it from
                // column 2; any text other than Analog gives Digital.
                if (item.SubItems[1].Text == ChannelTypeText.Of(CTS_DataType.Analog))
                {
                    signalTable.CurveType = CTS_DataType.Analog;
                    signalTable.MeasurementType = CTS_DataType.Analog;
                }
                else
                {
                    signalTable.CurveType = CTS_DataType.Digital;
                    signalTable.MeasurementType = CTS_DataType.Digital;
                }
            }
            else if (CTS_DataClass.CLASS_C.ToString() == item.Name)
            {
                if (item.SubItems[2].Text == ChannelTypeText.Of(CTS_DataType.Analog))
                {
                    signalTable.CurveType = CTS_DataType.Analog;
                    signalTable.MeasurementType = CTS_DataType.Analog;
                }
                else
                {
                    signalTable.CurveType = CTS_DataType.Digital;
                    signalTable.MeasurementType = CTS_DataType.Digital;
                }
            }



            // _chartCount is read here but not changed; the caller keeps it up to date.
            signalTable.ChartInTable     = _chartCount;
            signalTable.DiagramInChart   = 1; // each chart has only one diagram
            // _curveCount holds boxed values per row; a row with no entry yet gives 0, for example
            // the first chart placed in a new row.
            signalTable.CurveInDiagram   = _curveCount[row] != null ? (int)_curveCount[row] : 0; // if not null set value, if null set value to 0
            signalTable.Chart            = axCTSChart;
            signalTable.Diagram          = oDiagram;
            signalTable.YAxis            = oYAxis;
            // YMin and YMax start unset, while YAxisMin and YAxisMax take the current axis range,
            // 0 and 100 at this point.
            signalTable.YMin             = null;
            signalTable.YMax             = null;
            signalTable.YAxisEnabled     = oYAxis.Enable;
            signalTable.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            signalTable.YAxisMin         = oYAxis.Begin;
            signalTable.YAxisMax         = oYAxis.End;
            signalTable.Unit             = oYAxis.Unit;
            signalTable.Signal           = oSignal;
            //set the signal class 
            if (item.Name == CTS_DataClass.CLASS_A.ToString())
            {
                signalTable.MeasurementClass = CTS_DataClass.CLASS_A;
            }
            else if (item.Name == CTS_DataClass.CLASS_B.ToString())
            {
                signalTable.MeasurementClass = CTS_DataClass.CLASS_B;
            }
            else if (item.Name == CTS_DataClass.CLASS_C.ToString())
            {
                signalTable.MeasurementClass = CTS_DataClass.CLASS_C;
            }
            else
            {
                // Any item name that is not class A, B or C gets the enum's default value as its
                // class.
                signalTable.MeasurementClass = default(CTS_DataClass);
            }
            //Is measurement enabled?      
            if (signalTable.Signal != null)
            {
                // The stored enable state is applied only to items restored from favorites; other
                // signals keep the control's own enable state.
                if (tagData.LoadedFromFavorites)
                {
                    signalTable.Signal.Enable = SetEnableState(signalTable);
                }
                //Is value averaged
                if (signalTable.MeasurementClass != CTS_DataClass.CLASS_C)
                {
                    // Class C is never averaged; for others the global all-averaged flag sets it
                    // first and a favorites value, when present, runs after and overrides it.
                    if (m_AllSignalsAveraged)
                    {
                        signalTable.IsAveraged = true;
                    }

                    if (tagData.LoadedFromFavorites)
                    {
                        signalTable.IsAveraged = SetAverageState(signalTable);
                    }
                    if (signalTable.IsAveraged)
                    {
                        // The suffix is added before the context menu entries are built, so the
                        // submenu entries below show the name with " [Avg]".
                        signalTable.Signal.Name = signalTable.Signal.Name + " [Avg]";

                    }

                }
            }
            
            signalTable.SignalLimitList = new List<SignalLimitTable>();
            // The handler is created for every item but used only in the class A/B branch.
            YAxisSettingHandler y1 = new YAxisSettingHandler();

            if (CTS_DataClass.CLASS_A.ToString() == item.Name ||
                CTS_DataClass.CLASS_B.ToString() == item.Name)
            {
                /////////////////////////////////////////////////////////////////////////
                // define signal context menu entries

                //context menu entries measure line 
                if (-1 < tagData.MeasurementId)
                {
                    ContextMenuHandler contextMenu = new ContextMenuHandler();
                    signalTable.ContextMenu = contextMenu;
                    try
                    {
                        // A menu id of 0 means no id was handed out; the entry is skipped and its
                        // id field in the SignalTable keeps its default.
                        short nMenuId = contextMenu.GetMenuId();
                        if (0 != nMenuId)
                        {
                            signalTable.MenuMeasureLineId = nMenuId;
                            signalTable.Diagram.AddContextMenuStrings(nMenuId, "Show measure line");
                            // Measure-line and second-cursor entries are disabled whenever the
                            // time marker is hidden, matching the cursor setting made above.
                            signalTable.Diagram.DisableContextMenuItem(nMenuId, !this._timeMarkerVisible);
                        }

                        nMenuId = contextMenu.GetMenuId();
                        if (0 != nMenuId)
                        {
                            signalTable.SubMenuMeasureLineId = nMenuId;
                            // Submenu indexes 0, 2 and 3 tie each submenu to the menu entry added
                            // just before it: measure line, average values and limits.
                            signalTable.Diagram.AddContextSubMenuStrings(nMenuId, (short)0, signalTable.Signal.Name);
                            signalTable.Diagram.SetCheckMarkStatusForContextMenuItem(nMenuId, false);
                            signalTable.Diagram.DisableContextMenuItem(nMenuId, !this._timeMarkerVisible);
                        }

                        nMenuId = contextMenu.GetMenuId();
                        if (0 != nMenuId)
                        {
                            signalTable.MenuShowCursorId = nMenuId;
                            signalTable.Diagram.AddContextMenuStrings(nMenuId, "Show second cursor");
                            signalTable.Diagram.SetCheckMarkStatusForContextMenuItem(nMenuId, false);
                            signalTable.Diagram.DisableContextMenuItem(nMenuId, !this._timeMarkerVisible);
                        }

                        //context menu entries measurements averaging
                        nMenuId = contextMenu.GetMenuId();
                        if (0 != nMenuId)
                        {
                            signalTable.MenuAverageId = nMenuId;
                            signalTable.Diagram.AddContextMenuStrings(nMenuId, "Show average values  ");
                        }
                        nMenuId = contextMenu.GetMenuId();
                        if (0 != nMenuId)
                        {
                            signalTable.SubMenuAverageId = nMenuId;
                            signalTable.Diagram.AddContextSubMenuStrings(nMenuId, (short)2, signalTable.Signal.Name);
                            // The average submenu starts checked exactly when the signal was
                            // marked as averaged above.
                            signalTable.Diagram.SetCheckMarkStatusForContextMenuItem(nMenuId, signalTable.IsAveraged);
                        }
                        //context menu entries limit edit 
                        nMenuId = contextMenu.GetMenuId();
                        if (0 != nMenuId)
                        {
                            signalTable.MenuLimitId = nMenuId;
                            signalTable.Diagram.AddContextMenuStrings(nMenuId, "Edit limits");
                        }
                        nMenuId = contextMenu.GetMenuId();
                        if (0 != nMenuId)
                        {
                            signalTable.SubMenuLimitId = nMenuId;
                            // signalTable.Signal.Name instead of item.SubItems[0].Text because anlog measurements ( Currents, voltages)
                            // could have the same name as class C measurements or scalar's (Frequency)
                            signalTable.Diagram.AddContextSubMenuStrings(nMenuId, (short)3, signalTable.Signal.Name);
                        }
                    }
                    catch (System.Reflection.TargetInvocationException ex)
                    {
                        // When the control throws, the entries after the failing call are not
                        // added, an error message is sent and the failure is logged, yet the
                        // signal is still added to signalList below.
                        sendInitChartErrorMessage();
                        System.Diagnostics.Trace.Assert(true, ex.Message);
                        //The diagram object is busy. CTS_Chart.ocx is throwing this exception due to context menu id has been created previously
                        ErrorInfoLog.LogMessage("Error during initialisation of chart: CTS Chart Context menu ID already exists. " + ex.Message , System.Diagnostics.TraceEventType.Error);
                    }
                }

                // Class A/B entries are keyed by measurement id, which is -1 when no signal was
                // created; class C entries are always keyed -1, and items of other classes are not
                // added at all.
                signalList.Add(new KeyValuePair<long, SignalTable>(tagData.MeasurementId, signalTable));

                // The last list element is the pair just added, so the stored Y axis data is read
                // into this signal's table.
                y1.ReadDataFromYAxisList(yAxisList, signalList[signalList.Count - 1]);

                if (tagData.LoadedFromFavorites)
                {
                    // Favorites Y axis settings are applied after the stored axis list, so
                    // favorites values are the ones that remain.
                    SetYAxisFavorites(signalTable);
                }
                
            }

            /////////////////////////////////////////////////////////////////////////
            // display the class C line in the legend additionaly in the header
            else if (CTS_DataClass.CLASS_C.ToString() == item.Name)
            {
                // e.g. the frequency
                signalList.Add(new KeyValuePair<long, SignalTable>(-1, signalTable));
            }
            bool anySignalWithAcceptedType = false;
            // FindAll passes only the list element to FindRow, so any row filter in FindRow can
            // take the row only from a field such as searchRow, which must be set before the call.
            searchRow = row;
            List<KeyValuePair<long, SignalTable>> signalsInTheSameRow = signalList.FindAll(FindRow);
            foreach(KeyValuePair<long, SignalTable> pair in signalsInTheSameRow)
            {
                if (-1 < pair.Key)
                {
                    // Entries keyed -1 are skipped. The button is enabled if any measurement in
                    // the row has the enum's zero value or MAXIMIZED_ALIGNED; a row whose only
                    // class A signal is still MAXIMIZED, beside a class C entry, leaves the button
                    // disabled unless MAXIMIZED is the zero value.
                    anySignalWithAcceptedType = anySignalWithAcceptedType || default(YAxisSettingsEnum) == pair.Value.YAxisSetting || YAxisSettingsEnum.MAXIMIZED_ALIGNED == pair.Value.YAxisSetting;
                }
            }

            // Column 0 of the row holds the toolbar panel; an empty cell gives null and the type
            // test below skips it.
            Control c = _detailedChartTableLayoutPanel.GetControlFromPosition(0, row);
            {
                if (c is System.Windows.Forms.Panel)
                {
                    System.Windows.Forms.Panel p = (Panel)c;
                    foreach (Control temp in p.Controls)
                    {
                        // The Tag unboxing runs only for a control with the toolbar panel name,
                        // and it throws if that Tag is not a boxed int.
                        if ("diagramToolBarPanel" == temp.Name && signalTable.DiagramInChart == (int)(temp.Tag))
                        {
                            Panel controlPanel = (Panel)temp;
                            // The first child of the toolbar panel is taken to be the ToolStrip
                            // holding the adapt-axis button.
                            ToolStrip controlStrip = (ToolStrip)controlPanel.Controls[0];
                            ToolStripButton adaptAxisButton = (ToolStripButton)controlStrip.Items["adaptAxisButton"];
                            adaptAxisButton.Enabled = anySignalWithAcceptedType;
                            break;
                        }
                    }
                }
                foreach (KeyValuePair<int, LimitInfoViewData> limit in this.workspaceList)
                {
                    if (tagData.MeasurementId == limit.Value.Id)
                    {
                        break;
                    }
                }

            }
        }
    }
}
