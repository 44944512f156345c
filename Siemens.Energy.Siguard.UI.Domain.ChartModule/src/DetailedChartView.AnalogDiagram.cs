/*
 * Builds one analog diagram inside a chart control for a channel list item and records it as a
 * SignalTable entry in the shared signalList. The chart gains one diagram per call, and the new
 * diagram gets a fixed 0 to 100 y axis. Class A and B items also get a line signal, context-menu
 * entries and y-axis data from yAccessor, and favourite settings are applied when the item was
 * loaded from favourites. After the entry is stored, every entry of the same row in signalList
 * decides whether the row toolbar's adapt-axis button is enabled, so signalList must already hold
 * the row's earlier curves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AxCTSCHARTLib_v02_01;
using CTSCHARTLib_v02_01;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.AxisDialogView;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        #region ...Methods...


        /// <summary>
        /// Initialises a diagram of the given chart for the given list item.
        /// </summary>
        private void initializeAnalogDiagram(ListViewItem item, int row, AxCTSChart chart, int chartIdx, int diagIdx)
        {
            // The item's Tag must be a ListViewItemTagData; any other Tag makes this cast throw
            // before the chart is touched.
            ListViewItemTagData tag = (ListViewItemTagData)item.Tag;

            // The chart stays hidden while its diagrams and signals are rebuilt and is shown again
            // only once the signal is configured.
            chart.Visible = false;
            // The height grows with the diagram count, e.g. _rowHeight 120 and diagIdx 3 give a
            // 360 pixel chart.
            chart.Height = _rowHeight * diagIdx; // für Anzeigehöhe von mehreren Kurven 

            // diagIdx is one-based: NumDiagrams is set to it and the new diagram is read at
            // diagIdx - 1, so each call adds the next diagram of the chart.
            chart.NumDiagrams = (short)diagIdx;
            CTSCHARTLib_v02_01.TSDIAGRAM diagram = chart.Diagram((short)(diagIdx - 1));
            diagram.ShowName = false;
            diagram.MinimumHeight = 0;
            diagram.RelativeSize = 1;
            diagram.EnableXAxis = true;
            diagram.Legend = true;
            diagram.XAxisType = (short)CTSStuff.Absolut;
            // Clears any signals the diagram already holds, so a reused diagram starts empty.
            diagram.NumSignals = 0;
            // Time stamps are shown at both cursors, index 0 and index 1.
            diagram.DisplayTimeStampAtCursor(0, true);
            diagram.DisplayTimeStampAtCursor(1, true);

            diagram.NumYAxis = 1;

            TSSIGNAL curSignal = null;

            //y Axis 
            TSAXIS yAxis = diagram.YAxis(0);
            yAxis.Enable = true;
            yAxis.Begin = 0;
            yAxis.End = 100;
            yAxis.ShowGridLines = true;
            yAxis.ShowPolarGrid = false;
            yAxis.Type = (short)CTSStuff.Linear;
            yAxis.Name = "";
            yAxis.Separator = "";
            // Only class A and B items take the unit from the third sub-item; all others get a
            // single space as a placeholder unit.
            if (eChannelDataClass.CLASS_A.ToString() == item.Name ||
                eChannelDataClass.CLASS_B.ToString() == item.Name)
            {
                yAxis.Unit = item.SubItems[2].Text;
            }
            else
            {
                yAxis.Unit = " ";
            }
            yAxis.AutoScaling = true;
            yAxis.ScaleUnit = true;

            // The placeholder unit turns autoscaling off again, so diagrams without a real unit
            // keep the fixed 0 to 100 range.
            if (" " == yAxis.Unit)
            {
                yAxis.AutoScaling = false;
                yAxis.ScaleUnit = false;
            }

            // initialize new signal
            curSignal = null;

            if (eChannelDataClass.CLASS_A.ToString() == item.Name ||
                eChannelDataClass.CLASS_B.ToString() == item.Name)
            {
                DefaultChartSettings chartSetting = new DefaultChartSettings();

                // Exactly one signal per diagram; its colour is the first default signal colour,
                // and cursor 1 uses the light variant of that colour.
                diagram.NumSignals = 1;
                curSignal = diagram.Signals(0);
                diagram.AddSignal(curSignal);
                curSignal.Type = (short)CTSStuff.SIGNAL_LINE;
                curSignal.ClearAll();
                curSignal.Color = (uint)ColorTranslator.ToOle(chartSetting.GetSignalColors()[0]);
                curSignal.YUnit = item.SubItems[2].Text;
                curSignal.Name = item.SubItems[0].Text;   //Channelname
                curSignal.Interactive = true;

                //dark and light cursor color inisitalization
                curSignal.SetYHairCursorAttributes(0, (short)CTSStuff.HCURSOR_1, (short)0, (uint)ColorTranslator.ToOle(chartSetting.GetSignalColors()[0]));
                curSignal.SetYHairCursorAttributes(1, (short)CTSStuff.HCURSOR_1, (short)0, (uint)ColorTranslator.ToOle(chartSetting.GetSignalColorsLight()[0]));
            }
            chart.Visible = true;

            // Describes where this curve sits (row, chart, diagram, axis, signal) so that later
            // handlers can find it through signalList.
            SignalTable chartInformationData = new SignalTable();
            chartInformationData.MeasurementId = tag.MeasurementId;
            chartInformationData.DetailedChartWorkspaceName = Parent.Name;
            chartInformationData.Row = row;
            //CurveType typ anhand des Chart-Elements holen
            foreach (KeyValuePair<long, SignalTable> kV in signalList)
            {
                if (chart == kV.Value.Chart)
                {
                    chartInformationData.CurveType = kV.Value.CurveType;
                    break;
                }
            }
            chartInformationData.ChartInTable = chartIdx;
            chartInformationData.DiagramInChart = diagIdx;
            // A missing curve count for the row counts as 0.
            chartInformationData.CurveInDiagram = null != _curveCount[row] ? (int)_curveCount[row] : 0;
            chartInformationData.Chart = chart;
            chartInformationData.Diagram = diagram;
            chartInformationData.YAxis = yAxis;
            // No explicit y limits yet; the axis range 0 to 100 and the MAXIMIZED setting are the
            // starting state, which favourites may replace later.
            chartInformationData.YMin = null;
            chartInformationData.YMax = null;
            chartInformationData.YAxisEnabled = yAxis.Enable;
            chartInformationData.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            chartInformationData.YAxisMin = yAxis.Begin;
            chartInformationData.YAxisMax = yAxis.End;
            chartInformationData.Unit = yAxis.Unit;
            chartInformationData.Signal = curSignal;

            // Class A and B read the data type from the second sub-item, class C from the third;
            // Enum.Parse throws if the text names no eChannelDataType member.
            if (eChannelDataClass.CLASS_A.ToString() == item.Name)
            {
                chartInformationData.MeasurementClass = eChannelDataClass.CLASS_A;
                chartInformationData.MeasurementType = (eChannelDataType)Enum.Parse(typeof(eChannelDataType), item.SubItems[1].Text);
            }
            else if (eChannelDataClass.CLASS_B.ToString() == item.Name)
            {
                chartInformationData.MeasurementClass = eChannelDataClass.CLASS_B;
                chartInformationData.MeasurementType = (eChannelDataType)Enum.Parse(typeof(eChannelDataType), item.SubItems[1].Text);
            }
            else if (eChannelDataClass.CLASS_C.ToString() == item.Name)
            {
                chartInformationData.MeasurementClass = eChannelDataClass.CLASS_C;
                chartInformationData.MeasurementType = (eChannelDataType)Enum.Parse(typeof(eChannelDataType), item.SubItems[2].Text);
            }
            else
            {
                chartInformationData.MeasurementClass = eChannelDataClass.UNDEF;
            }

            // Signal is only set for class A and B items, so class C and undefined items skip
            // enable and averaging.
            if (null != chartInformationData.Signal)
            {
                if (tag.LoadedFromFavorites)
                {
                    chartInformationData.Signal.Enable = SetEnableState(chartInformationData);
                }
                if (eChannelDataClass.CLASS_C != chartInformationData.MeasurementClass)
                {
                    // The global averaging flag sets averaging first, and favourites can override
                    // it in either direction through SetAverageState.
                    if (m_AllSignalsAveraged)
                    {
                        chartInformationData.IsAveraged = true;
                    }
                    if (tag.LoadedFromFavorites)
                    {
                        chartInformationData.IsAveraged = SetAverageState(chartInformationData);
                    }
                    // wenn Werte gemittelt werden sollen, dem Signal-Namen entsprechend ergänzen
                    if (chartInformationData.IsAveraged)
                    {
                        // The suffix is added before the context menus are built, so the submenu
                        // entries below show the averaged name.
                        chartInformationData.Signal.Name = chartInformationData.Signal.Name + " [Avg]";
                    }
                }
            }
            chartInformationData.SignalLimitList = new List<SignalLimitTable>();


            YAxisSettingHandler yAccessor = new YAxisSettingHandler();

            if (eChannelDataClass.CLASS_A.ToString() == item.Name ||
                eChannelDataClass.CLASS_B.ToString() == item.Name)
            {
                #region +++ ContextMenu items

                // Context menus are only built for a non-negative measurement id.
                if (0 <= tag.MeasurementId)
                {
                    // Find and use existing ContextMenuHandler - if not existing: create one.
                    ContextMenuHandler existingContextMenu = null;
                    // Signals sharing a chart reuse one ContextMenuHandler, so all their menu ids
                    // come from the same source.
                    foreach (KeyValuePair<long, SignalTable> kV in signalList)
                    {
                        if (chart == kV.Value.Chart && null != kV.Value.ContextMenu)
                        {
                            existingContextMenu = kV.Value.ContextMenu;
                            break;
                        }
                    }
                    if (null == existingContextMenu)
                    {
                        existingContextMenu = new ContextMenuHandler();
                    }
                    chartInformationData.ContextMenu = existingContextMenu;

                    // Seven ids are requested in a fixed order: measure line, its submenu, second
                    // cursor, average, its submenu, limits, its submenu. A returned 0 skips that
                    // entry and leaves its id field unset.
                    short menuID = existingContextMenu.GetMenuId();
                    if (0 != menuID)
                    {
                        chartInformationData.MenuMeasureLineId = menuID; //save this menu id for measure line
                        diagram.AddContextMenuStrings(menuID, "Show measure line");
                        // Measure-line and cursor entries are disabled while the time marker is
                        // hidden.
                        chartInformationData.Diagram.DisableContextMenuItem(menuID, !_timeMarkerVisible);
                    }

                    menuID = existingContextMenu.GetMenuId();
                    if (0 != menuID)
                    {
                        chartInformationData.SubMenuMeasureLineId = menuID;
                        diagram.AddContextSubMenuStrings(menuID, (short)AxisDialogContextMenu.SHOW, chartInformationData.Signal.Name);
                        diagram.SetCheckMarkStatusForContextMenuItem(menuID, false);
                        chartInformationData.Diagram.DisableContextMenuItem(menuID, !_timeMarkerVisible);
                    }

                    menuID = existingContextMenu.GetMenuId();
                    if (0 != menuID)
                    {
                        chartInformationData.MenuShowCursorId = menuID;
                        diagram.AddContextMenuStrings(menuID, "Show second cursor");
                        // The check mark mirrors whether the chart's second cursor is currently
                        // enabled.
                        diagram.SetCheckMarkStatusForContextMenuItem(menuID, chart.Cursor2Enabled);
                        chartInformationData.Diagram.DisableContextMenuItem(menuID, !_timeMarkerVisible);
                    }

                    menuID = existingContextMenu.GetMenuId();
                    if (0 != menuID)
                    {
                        chartInformationData.MenuAverageId = menuID;
                        diagram.AddContextMenuStrings(menuID, "Show average values  ");
                    }

                    menuID = existingContextMenu.GetMenuId();
                    if (0 != menuID)
                    {
                        chartInformationData.SubMenuAverageId = menuID;
                        diagram.AddContextSubMenuStrings(menuID, (short)AxisDialogContextMenu.AVERAGED, chartInformationData.Signal.Name);
                        diagram.SetCheckMarkStatusForContextMenuItem(menuID, chartInformationData.IsAveraged);
                    }

                    menuID = existingContextMenu.GetMenuId();
                    if (0 != menuID)
                    {
                        chartInformationData.MenuLimitId = menuID;
                        diagram.AddContextMenuStrings(menuID, "Edit limits");
                    }

                    menuID = existingContextMenu.GetMenuId();
                    if (0 != menuID)
                    {
                        chartInformationData.SubMenuLimitId = menuID;
                        diagram.AddContextSubMenuStrings(menuID, (short)AxisDialogContextMenu.LIMIT, chartInformationData.Signal.Name);
                    }

                }

                #endregion +++ ContextMenu items

                // The entry is keyed by measurement id and added before the y-axis list is read,
                // because the read uses the last element of signalList; favourite y-axis settings
                // are applied after that.
                signalList.Add(new KeyValuePair<long, SignalTable>(tag.MeasurementId, chartInformationData));

                //Fill Y-Axis-List
                yAccessor.ReadDataFromYAxisList(yAxisList, signalList[signalList.Count - 1]);

                if (tag.LoadedFromFavorites)
                {
                    SetYAxisFavorites(chartInformationData);
                }
            }
            else if (eChannelDataClass.CLASS_C.ToString() == item.Name)    //ungültiger Kanal
            {
                // Class C channels are stored under key -1 to mark them as invalid; undefined
                // items are not stored at all.
                signalList.Add(new KeyValuePair<long, SignalTable>(-1, chartInformationData));
            }


            bool activeYAxis = false;
            // FindRow filters on the searchRow field, so it must be set to this row before FindAll
            // runs.
            searchRow = row;
            List<KeyValuePair<long, SignalTable>> curve = new List<KeyValuePair<long, SignalTable>>(signalList.FindAll(FindRow));

            foreach (KeyValuePair<long, SignalTable> dictionary in curve)
            {
                if (-1 < dictionary.Key)
                {
                    // Once true, activeYAxis stays true, so the button is enabled if any valid
                    // entry of the row has the YAxisSetting value 0 or MAXIMIZED_ALIGNED. For
                    // example, a row holding a MAXIMIZED and a MAXIMIZED_ALIGNED entry enables it,
                    // while a row holding only MAXIMIZED entries leaves it disabled.
                    if (!activeYAxis && 0 != dictionary.Value.YAxisSetting
                        && YAxisSettingsEnum.MAXIMIZED_ALIGNED != dictionary.Value.YAxisSetting)
                    {
                        activeYAxis = false;
                    }
                    else
                    {
                        activeYAxis = true;
                    }
                }
            }
            // Column 0 of the row holds the panel with the diagrams and their toolbars.
            var panel = _detailedChartTableLayoutPanel.GetControlFromPosition(0, row);     // eigentliches Diagramm-Element

            if (panel is Panel)
            {
                Panel chartPanel = (Panel)panel;

                foreach (Control control in chartPanel.Controls)
                {
                    if ("diagramToolBarPanel" == control.Name)
                    {
                        // Each toolbar panel carries its diagram index as an Int32 Tag, and its
                        // first child must be the ToolStrip that holds adaptAxisButton.
                        if (chartInformationData.DiagramInChart == (Int32)control.Tag)
                        {
                            Panel toolBarPanel = (Panel)control;
                            ToolStrip toolStrip = (ToolStrip)toolBarPanel.Controls[0];
                            ToolStripButton adaptAxisButton = (ToolStripButton)toolStrip.Items["adaptAxisButton"];
                            adaptAxisButton.Enabled = activeYAxis;
                            break;
                        }
                    }
                }
            }
            foreach (KeyValuePair<int, LimitInfoViewData> keyValuePair in workspaceList)
            {
                if (tag.MeasurementId == keyValuePair.Value.Id)
                {
                    break;
                }
            }
        }


        #endregion

    }
}
