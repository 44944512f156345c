/*
 * Adds one analog or phasor curve, described by a list-view item, to a diagram in one row of the
 * detailed chart. Each method reads how many curves the row's diagram holds from _curveCount,
 * grows the diagram's signal and Y-axis arrays to that count and configures the last slot. It then
 * records a SignalTable for the curve in signalList, keyed by measurement id, and adds
 * context-menu entries through a ContextMenuHandler that curves of the same chart share. The
 * searchRow and searchChart fields must be set before the Find predicates that read them run, and
 * signalList is the state that later curves, menus and axis handling look up.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using System.Collections.Generic;
using System.Drawing;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.AxisDialogView;
using CTSCHARTLib_v02_01;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// This class takes care of the view/UI related actions for the Detailed Chart
    /// </summary>
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        /// <summary>
        /// Reads the curve name from SubItems[0], the channel data type name from SubItems[1] and
        /// the unit from SubItems[2]; item.Name selects the measurement class and item.Tag must
        /// hold a ListViewItemTagData. The slot used is count-1, so _curveCount[row] is expected to
        /// already include this new curve.
        /// </summary>
        private void initializeAnalogSignal(ListViewItem item, int row, AxCTSCHARTLib_v02_01.AxCTSChart chart,
            CTSCHARTLib_v02_01.TSDIAGRAM diag0)
        {
            ListViewItemTagData chartItemTag =
                (ListViewItemTagData)item.Tag;

            // A missing entry for the row counts as 0; with a count of 3 the new curve uses signal
            // slot 2, Y-axis slot 2 and the third default colour.
            int curvesInDiagram = _curveCount[row] != null ? (int)_curveCount[row] : 0;
            TSSIGNAL signal;
            TSAXIS axis0 = null;

            // The chart stays hidden while the signal and axis arrays are resized and
            // reconfigured, and is shown again once the axis is set up.
            chart.Visible = false;

            DefaultChartSettings defaultChartSettings = new DefaultChartSettings();
            // Setting NumSignals to the count makes the last index the new curve's slot, which is
            // cleared and then added to the diagram.
            diag0.NumSignals = (short)(curvesInDiagram);
            signal = diag0.Signals((short)(curvesInDiagram - 1));
            signal.ClearAll();
            diag0.AddSignal(signal);
            signal.Type = (short)TSSIGNALTYPE.TSSIG_ANALOG;
            signal.Color = (UInt32)ColorTranslator.ToOle(defaultChartSettings.GetSignalColors()[(curvesInDiagram - 1)]);
            signal.YUnit = item.SubItems[2].Text;
            signal.Name = item.SubItems[0].Text;
            signal.Interactive = true;
            // Both hair-cursor attribute sets use this curve's colour index, one in the normal
            // palette and one in the light palette, so cursors match their curve.
            signal.SetYHairCursorAttributes(0, 1, 0,
                (UInt32)ColorTranslator.ToOle(defaultChartSettings.GetSignalColors()[(curvesInDiagram - 1)]));
            signal.SetYHairCursorAttributes(1, 1, 0,
                (UInt32)ColorTranslator.ToOle(defaultChartSettings.GetSignalColorsLight()[(curvesInDiagram - 1)]));

            // Looks for another signal in the same row with a non-negative key, a Y axis and the
            // same unit; if one exists the new axis is disabled below, so two "kV" curves share
            // the first curve's visible axis.
            bool signalWithSameUnitExist = false;
            foreach (KeyValuePair<long, SignalTable> keyvaluepair in signalList)
            {
                if (row == keyvaluepair.Value.Row && -1 < keyvaluepair.Key && null != (keyvaluepair.Value.YAxis)
                    && signal.YUnit == keyvaluepair.Value.YAxis.Unit)
                {
                    signalWithSameUnitExist = true;
                    break;
                }
            }

            // NumYAxis mirrors NumSignals, so each curve owns the Y axis at the same index as its
            // signal.
            diag0.NumYAxis = (short)(curvesInDiagram);

            axis0 = diag0.YAxis((short)(curvesInDiagram - 1));

            axis0.Enable = true;
            axis0.ShowGridLines = true;
            axis0.ShowPolarGrid = false;
            axis0.Type = (short)TSYAXISTYPE.TSYA_YT_RIGHT;
            axis0.Name = "";
            axis0.Separator = "";
            axis0.Unit = item.SubItems[2].Text;
            axis0.AutoScaling = true;
            axis0.ScaleUnit = true;


            // A unit of a single space switches off auto scaling and unit scaling for this axis.
            if (" " == axis0.Unit)
            {
                axis0.AutoScaling = false;
                axis0.ScaleUnit = false;
            }

            if (signalWithSameUnitExist)
            {
                axis0.Enable = false;
            }

            chart.Visible = true;

            SignalTable signalTable = new SignalTable();
            YAxisSettingHandler yAxisSettingHandler = new YAxisSettingHandler();

            signalTable.MeasurementId = chartItemTag.MeasurementId;
            signalTable.DetailedChartWorkspaceName = Parent.Name;
            signalTable.Row = row;
            // FindRow reads searchRow, so it must be set before the Find and FindAll calls below.
            searchRow = row;

            // Find returns a default pair with a null Value when no signal exists in the row yet;
            // in that case CurveType, ChartInTable and DiagramInChart keep their defaults instead
            // of being copied from the row's existing curve.
            KeyValuePair<long, SignalTable> signalFoundFromFavorites = signalList.Find(FindRow);

            if (null != signalFoundFromFavorites.Value)
            {
                signalTable.CurveType = signalFoundFromFavorites.Value.CurveType;
                signalTable.ChartInTable = signalFoundFromFavorites.Value.ChartInTable;
                signalTable.DiagramInChart = signalFoundFromFavorites.Value.DiagramInChart;
            }
            // Enum.Parse throws if the sub-item text is not an eChannelDataType name.
            signalTable.MeasurementType = (eChannelDataType)Enum.Parse(typeof(eChannelDataType), item.SubItems[1].Text);
            // CurveInDiagram is the one-based position of the curve; a value of 1 marks the first
            // curve and controls which menu items are created below.
            signalTable.CurveInDiagram = _curveCount[row] != null ? (int)_curveCount[row] : 0;
            signalTable.Chart = chart;
            signalTable.Diagram = diag0;
            signalTable.YAxis = axis0;
            signalTable.YMin = null;
            signalTable.YMax = null;
            signalTable.YAxisEnabled = axis0.Enable;
            // Every new curve starts MAXIMIZED; the Y-axis setting handler and favourites may
            // change it further down.
            signalTable.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            signalTable.YAxisMin = axis0.Begin;
            signalTable.YAxisMax = axis0.End;
            signalTable.Unit = axis0.Unit;
            signalTable.Signal = signal;
            // Only the exact names CLASS_A, CLASS_B and CLASS_C are recognised; any other item
            // name maps to UNDEF.
            switch (item.Name)
            {
                case "CLASS_A":
                    signalTable.MeasurementClass = eChannelDataClass.CLASS_A;
                    break;
                case "CLASS_B":
                    signalTable.MeasurementClass = eChannelDataClass.CLASS_B;
                    break;
                case "CLASS_C":
                    signalTable.MeasurementClass = eChannelDataClass.CLASS_C;
                    break;
                default:
                    signalTable.MeasurementClass = eChannelDataClass.UNDEF;
                    break;
            }

            if (null != signalTable.Signal)
            {
                if (((ListViewItemTagData)item.Tag).LoadedFromFavorites)
                {
                    signalTable.Signal.Enable = SetEnableState(signalTable);
                }
                // Averaging applies only to non-CLASS_C curves; the global averaged flag turns it
                // on, but a curve loaded from favourites takes its stored state instead, and an
                // averaged curve gets the " [Avg]" suffix that the submenu entries then show.
                if (eChannelDataClass.CLASS_C != signalTable.MeasurementClass)
                {
                    if (m_AllSignalsAveraged == true)
                    {
                        signalTable.IsAveraged = true;
                    }
                    if (((ListViewItemTagData)item.Tag).LoadedFromFavorites)
                    {
                        signalTable.IsAveraged = SetAverageState(signalTable);
                    }
                    if (signalTable.IsAveraged)
                    {
                        signalTable.Signal.Name = signalTable.Signal.Name + " [Avg]";
                    }
                }
            }
            signalTable.SignalLimitList = new List<SignalLimitTable>();

            ContextMenuHandler menu = null;

            // Reuses the handler of any signal already on the same chart, so all curves of a chart
            // draw their menu ids from one handler.
            foreach (KeyValuePair<long, SignalTable> keyvaluepair in signalList)
            {
                // We only need one menu for one detailedChart
                if (chart == keyvaluepair.Value.Chart && null != keyvaluepair.Value.ContextMenu)
                {
                    menu = keyvaluepair.Value.ContextMenu;
                    break;
                }
            }

            if (null == menu)
            {
                menu = new ContextMenuHandler();
            }

            signalTable.ContextMenu = menu;

            {
                short menuId;

                // Only the first curve in a diagram adds the four top-level items; a GetMenuId
                // result of 0 means no id was handed out and that item is skipped.
                if (1 == signalTable.CurveInDiagram)
                {
                    menuId = menu.GetMenuId();
                    if (0 != menuId)
                    {
                        signalTable.MenuMeasureLineId = menuId;
                        diag0.AddContextMenuStrings(menuId, "Show measure line");
                        // The measure-line and second-cursor items stay disabled while the time
                        // marker is hidden.
                        signalTable.Diagram.DisableContextMenuItem(menuId, !_timeMarkerVisible);
                    }

                    menuId = menu.GetMenuId();
                    if (0 != menuId)
                    {
                        signalTable.MenuShowCursorId = menuId;
                        diag0.AddContextMenuStrings(menuId, "Show second cursor");
                        diag0.SetCheckMarkStatusForContextMenuItem(menuId, false);
                        signalTable.Diagram.DisableContextMenuItem(menuId, !_timeMarkerVisible);
                    }

                    menuId = menu.GetMenuId();
                    if (0 != menuId)
                    {
                        signalTable.MenuAverageId = menuId;
                        diag0.AddContextMenuStrings(menuId, "Show average values  ");
                        // CLASS_C curves are never averaged, so the average item is disabled when
                        // the first curve is CLASS_C.
                        if (eChannelDataClass.CLASS_C == signalTable.MeasurementClass)
                        {
                            diag0.DisableContextMenuItem(signalTable.MenuAverageId, true);
                        }
                    }

                    menuId = menu.GetMenuId();
                    if (0 != menuId)
                    {
                        signalTable.MenuLimitId = menuId;
                        diag0.AddContextMenuStrings(menuId, "Edit limits");
                    }
                }

                // Each curve adds its own submenu entries; the indices 0, 2 and 3 line up with the
                // order in which the first curve added the measure-line, average and limit items.
                menuId = menu.GetMenuId();
                if (0 != menuId)
                {
                    signalTable.SubMenuMeasureLineId = menuId;
                    diag0.AddContextSubMenuStrings(menuId, 0,
                        signalTable.Signal.Name);
                    diag0.SetCheckMarkStatusForContextMenuItem(menuId, false);
                    signalTable.Diagram.DisableContextMenuItem(menuId, !_timeMarkerVisible);
                }

                if (eChannelDataClass.CLASS_C != signalTable.MeasurementClass)
                {
                    menuId = menu.GetMenuId();
                    if (0 != menuId)
                    {
                        signalTable.SubMenuAverageId = menuId;
                        diag0.AddContextSubMenuStrings(menuId, 2,
                            signalTable.Signal.Name);
                        // The average submenu check mark starts from the averaging state decided
                        // above.
                        diag0.SetCheckMarkStatusForContextMenuItem(menuId, signalTable.IsAveraged);
                    }
                }

                menuId = menu.GetMenuId();
                if (0 != menuId)
                {
                    signalTable.SubMenuLimitId = menuId;
                    diag0.AddContextSubMenuStrings(menuId, 3,
                        signalTable.Signal.Name);
                }
            }

            // The entry is added before the Y-axis handler runs, so signalList[signalList.Count -
            // 1] below is this curve.
            signalList.Add(new KeyValuePair<long, SignalTable>(chartItemTag.MeasurementId, signalTable));

            /* Pass the newly created Y-axis
             * to the yAxisSettingHandler method for axis processing based on yAxisSetting
            * yAxisSetting can be one of the following:
            * MAXIMIZED
            * ALIGNED
            * MAXIMIZED_ALIGNED
            * USER_DEFINED
            * USER_ALIGNED
            * Depending on the value of the yAxisSetting
            * different actions need to be performed
            */
            yAxisSettingHandler.ReadDataFromYAxisList(yAxisList, signalList[signalList.Count - 1]);
            // Aligns this curve's axis against the other entries in signalList according to their
            // Y-axis settings.
            yAxisSettingHandler.SetYaxisAlignment(signalList, signalTable);



            if (((ListViewItemTagData)item.Tag).LoadedFromFavorites)
            {
                // Favourites are applied after the handler, so stored axis settings win over the
                // computed alignment.
                SetYAxisFavorites(signalTable);
            }

            // The adapt-axis button is enabled when at least one non-negative-keyed signal in the
            // row is MAXIMIZED or MAXIMIZED_ALIGNED.
            bool yAxisMaximized = false;
            searchRow = row;
            List<KeyValuePair<long, SignalTable>> listSignalsInThisRow =
                                                                new List<KeyValuePair<long, SignalTable>>
                                                                (signalList.FindAll(FindRow));
            foreach (KeyValuePair<long, SignalTable> keyvaluepair in listSignalsInThisRow)
            {
                if (-1 < keyvaluepair.Key)
                {
                    yAxisMaximized = (yAxisMaximized
                                        || YAxisSettingsEnum.MAXIMIZED == keyvaluepair.Value.YAxisSetting
                                        || YAxisSettingsEnum.MAXIMIZED_ALIGNED == keyvaluepair.Value.YAxisSetting)
                                        ? true : false;
                }
            }

            // The row's toolbar lives in column 0; the panel named diagramToolBarPanel whose Tag
            // equals DiagramInChart is expected to hold a ToolStrip as its first control, and the
            // casts throw if the layout differs.
            Control controlToDisable = _detailedChartTableLayoutPanel.GetControlFromPosition(0, row);
            if (controlToDisable is Panel)
            {
                Panel controlPanelToDisable = (Panel)controlToDisable;
                foreach (Control controlInControlPanelToDisable in controlPanelToDisable.Controls)
                {
                    if ("diagramToolBarPanel" == controlInControlPanelToDisable.Name
                        && signalTable.DiagramInChart == (int)controlInControlPanelToDisable.Tag)
                    {
                        Panel panelInControlsPanelToDisable = (Panel)controlInControlPanelToDisable;
                        ToolStrip toolStripInPanelInControlPanelToDisable =
                            (ToolStrip)panelInControlsPanelToDisable.Controls[0];


                        ToolStripButton adaptAxisButtonToDisabled =
                            (ToolStripButton)toolStripInPanelInControlPanelToDisable.Items["adaptAxisButton"];

                        adaptAxisButtonToDisabled.Enabled = yAxisMaximized;
                        break;
                    }
                }
            }

            foreach (KeyValuePair<int, LimitInfoViewData> keyvaluepair in workspaceList)
            {
                if (chartItemTag.MeasurementId == keyvaluepair.Value.Id)
                {
                    break;
                }
            }
            // Redraws the chart with the new curve, axis and menu entries.
            chart.Refresh();
        }

        /// <summary>
        /// Follows the analog path but creates a polar curve with fewer menu entries.
        /// </summary>
        private void initializePhasorSignal(ListViewItem item, int row, AxCTSCHARTLib_v02_01.AxCTSChart chart,
            CTSCHARTLib_v02_01.TSDIAGRAM diag0)
        {
            ListViewItemTagData chartItemTag =
                (ListViewItemTagData)item.Tag;

            // The count is unboxed without a null check, so the row must already have an entry in
            // _curveCount.
            short curvesInDiagram =
                (short)(int)_curveCount[row];

            chart.Visible = false;

            DefaultChartSettings defaultChartSettings = new DefaultChartSettings();

            diag0.NumSignals = (short)(curvesInDiagram);
            TSSIGNAL signal = diag0.Signals((short)(curvesInDiagram - 1));
            // Polar curves use a fixed line style 0 and, unlike analog curves, set no Y-axis type.
            signal.Type = (short)TSSIGNALTYPE.TSSIG_POLAR;
            signal.Color = (UInt32)ColorTranslator.ToOle(defaultChartSettings.GetSignalColors()[(curvesInDiagram - 1)]);
            signal.LineStyle = 0;
            signal.YUnit = item.SubItems[2].Text;
            signal.Name = item.SubItems[0].Text;
            signal.Interactive = true;

            signal.ClearAll();

            // Same shared-unit scan as for analog curves, so a second phasor with an existing unit
            // in the row gets a disabled axis.
            bool signalWithSameUnitExist = false;
            foreach (KeyValuePair<long, SignalTable> keyvaluepair in signalList)
            {
                if (row == keyvaluepair.Value.Row && -1 < keyvaluepair.Key &
                    !(null == (keyvaluepair.Value.YAxis)) && signal.YUnit == keyvaluepair.Value.YAxis.Unit)
                {
                    signalWithSameUnitExist = true;
                    break;
                }
            }

            diag0.NumYAxis = curvesInDiagram;

            TSAXIS axis0 = diag0.YAxis((short)(curvesInDiagram - 1));

            axis0.Enable = true;
            axis0.ShowGridLines = false;
            axis0.ShowPolarGrid = false;
            // The polar grid angle is set to 15 while the polar grid itself stays hidden.
            axis0.PolarGridAngle = 15;
            axis0.Name = "";
            axis0.Separator = "";
            axis0.Unit = item.SubItems[2].Text;
            axis0.AutoScaling = true;
            axis0.ScaleUnit = true;

            if (" " == axis0.Unit)
            {
                axis0.AutoScaling = false;
                axis0.ScaleUnit = false;
            }

            if (signalWithSameUnitExist)
            {
                axis0.Enable = false;
            }


            chart.Visible = true;

            SignalTable signalTable = new SignalTable();

            signalTable.MeasurementId = chartItemTag.MeasurementId;
            signalTable.DetailedChartWorkspaceName = Parent.Name;
            signalTable.Row = row;
            // CurveType is fixed to Phasor here instead of being copied from the row's existing
            // curve.
            signalTable.CurveType = eChannelDataType.Phasor;
            signalTable.MeasurementType = eChannelDataType.Phasor;
            searchRow = row;

            KeyValuePair<long, SignalTable> signalFoundFromFavorites = signalList.Find(FindRow);

            // Only the chart and diagram positions are copied from a signal already in the row.
            if (null != signalFoundFromFavorites.Value)
            {
                signalTable.ChartInTable = signalFoundFromFavorites.Value.ChartInTable;
                signalTable.DiagramInChart = signalFoundFromFavorites.Value.DiagramInChart;
            }
            signalTable.CurveInDiagram = _curveCount[row] != null ? (int)_curveCount[row] : 0;
            signalTable.Chart = chart;
            signalTable.Diagram = diag0;
            signalTable.YAxis = axis0;
            signalTable.YMin = null;
            signalTable.YMax = null;
            signalTable.YAxisEnabled = axis0.Enable;
            signalTable.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            signalTable.YAxisMin = axis0.Begin;
            signalTable.YAxisMax = axis0.End;
            signalTable.Unit = axis0.Unit;
            signalTable.Signal = signal;

            switch (item.Name)
            {
                case "CLASS_A":
                    signalTable.MeasurementClass = eChannelDataClass.CLASS_A;
                    break;
                case "CLASS_B":
                    signalTable.MeasurementClass = eChannelDataClass.CLASS_B;
                    break;
                case "CLASS_C":
                    signalTable.MeasurementClass = eChannelDataClass.CLASS_C;
                    break;
                default:
                    signalTable.MeasurementClass = eChannelDataClass.UNDEF;
                    break;
            }

            if (null != signalTable.Signal && ((ListViewItemTagData)item.Tag).LoadedFromFavorites)
            {
                signalTable.Signal.Enable = SetEnableState(signalTable);
            }
            signalTable.SignalLimitList = new List<SignalLimitTable>();

            ContextMenuHandler menu = null;
            // If an earlier signal already holds a menu it is reused and no new top-level item is
            // added; only the submenu entry below is created.
            KeyValuePair<long, SignalTable> signalFound = signalList.Find(FindFirstSignalInRow);

            if (null != signalFound.Value && null != signalFound.Value.ContextMenu)
            {
                // We only need one menu per chart - take the measure line menu
                menu = signalFound.Value.ContextMenu;
            }
            else
            {
                // For a diagram beyond the first, the menu of the chart's first diagram is taken
                // via searchChart; this relies on an entry for that diagram already being in
                // signalList, since a missing one leaves Value null.
                if (1 < signalTable.DiagramInChart)
                {
                    searchChart = chart;
                    KeyValuePair<long, SignalTable> signalFoundFirstDiagram = signalList.Find(FindFirstDiagramInChart);
                    menu = signalFoundFirstDiagram.Value.ContextMenu;
                }
                else
                {
                    menu = new ContextMenuHandler();
                }

                // Only when no existing signal menu was reused does this curve add the top-level
                // "Edit limits" item.
                short menuId = menu.GetMenuId();
                if (0 != menuId)
                {
                    signalTable.MenuLimitId = menuId;
                    signalTable.Diagram.AddContextMenuStrings(menuId, "Edit limits");
                }
            }

            {
                short menuId;

                // "Edit limits" is the only top-level item in phasor diagrams, so the limit
                // submenu entry uses index 0.
                menuId = menu.GetMenuId();
                if (0 != menuId)
                {
                    signalTable.SubMenuLimitId = menuId;
                    signalTable.Diagram.AddContextSubMenuStrings(menuId, 0,
                        signalTable.Signal.Name);
                }
            }

            // The menu is stored and the entry added only after all ids are assigned, so later
            // curves can find and reuse this handler.
            signalTable.ContextMenu = menu;
            signalList.Add(new KeyValuePair<long, SignalTable>(chartItemTag.MeasurementId, signalTable));

            foreach (KeyValuePair<int, LimitInfoViewData> keyvaluepair in workspaceList)
            {
                if (chartItemTag.MeasurementId == keyvaluepair.Value.Id)
                {
                    break;
                }
            }

            // Redraws the chart with the new polar curve and its menu entries.
            chart.Refresh();
        }
    }
}
