/*
 * Sets up an ActiveX chart control so that one list item is shown as a single phasor diagram, then
 * records how that chart was built in a SignalTable added to the view's signalList. The control is
 * configured between BeginInit and EndInit and stays hidden until it is complete. Class A and B
 * items get a phasor signal, units from the item's third column, a limits context menu and a
 * signalList entry keyed by measurement id. Class C items get an empty diagram with scaling off
 * and are listed under key -1, and any other item gets the empty diagram but no signalList entry.
 * The method reads view state (_rowHeight, _chartCount, _curveCount, _presenter) and needs the
 * view to have a Parent, whose name is stored in the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CTSCHARTLib_v02_01;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.ChartModule;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        /// <summary>
        /// Given to the diagram's XAxisType during the phasor setup below.
        /// </summary>
        private const short PhasorXAxisType = 2;

        /// <summary>
        ///     Method for setting the default chart properties of the Phasor Chart
        /// </summary>
        /// <param name="item">The ListItem which shall be plotted as phasor diagram</param>      
        /// <param name="row">The number of the row</param>
        /// <param name="axCTSChart">The axCTSChart control</param>
        private void initializePhasorChart(ListViewItem item, int row, AxCTSCHARTLib_v02_01.AxCTSChart axCTSChart)
        {
            //Stores the Measurement-ID for overloading (custom-defined colors)
            ListViewItemTagData item_tag_data = (ListViewItemTagData)item.Tag;

            ((System.ComponentModel.ISupportInitialize)(axCTSChart)).BeginInit();
            axCTSChart.Dock = System.Windows.Forms.DockStyle.Top;
            axCTSChart.Height = _rowHeight;
            axCTSChart.Location = new System.Drawing.Point(0, 0);
            // The control stays hidden while it is configured and is shown only after EndInit.
            axCTSChart.Visible = false;
            axCTSChart.Name = "axCTSChart";
            axCTSChart.TabIndex = 0;
            axCTSChart.Caption = "";
            axCTSChart.NumDiagrams = 1;
            axCTSChart.NumSignals = 1;
            axCTSChart.ShowXScrollbar = false;
            axCTSChart.ShowYScrollbar = false;
            axCTSChart.ShowXGridLines = false;
            axCTSChart.ShowToolTips = false;
            // The X range is fixed at -100..100, and XMin/XMax copy it so the whole range is in
            // view without scrollbars.
            axCTSChart.XBegin = -100;
            axCTSChart.XEnd = 100;
            axCTSChart.XMin = axCTSChart.XBegin;
            axCTSChart.XMax = axCTSChart.XEnd;
            axCTSChart.XName = "";

            // item.Name must equal the enum member name exactly, for example "CLASS_A". Only then
            // is a unit read, and the item must then have at least three subitems.
            if (eChannelDataClass.CLASS_A.ToString() == item.Name
                || eChannelDataClass.CLASS_B.ToString() == item.Name)
            {
                axCTSChart.XUnit = item.SubItems[2].Text;
            }
            else
            {
                axCTSChart.XUnit = "";
            }
            axCTSChart.Cursor1Enabled = false;
            axCTSChart.Cursor2Enabled = false;
            axCTSChart.Cursor3Enabled = false;

            axCTSChart.AddUnit("VAr", "REACTVE POWER");
            axCTSChart.MaintainFontAspectRatio = true;

            //color settings
            short cellBackground = 3; //clReferenceColor = 3

            // Without a skin service, or with a button colour other than the two checked, the
            // background stays at 3.
            ISkinObject skinObject = _presenter.WorkItem.Services.Get<ISkinObject>();
            if (skinObject != null)
            {
                if ("ffc0c0ff" == skinObject.GetNormalButtonBackgoundSkinColor().Name)
                {
                    cellBackground = 1;//else-theme
                }
                else if ("ffb2b2b2" == skinObject.GetNormalButtonBackgoundSkinColor().Name)
                {
                    cellBackground = 3;//silver-theme
                }
            }

            axCTSChart.CellBackGround = cellBackground;
            axCTSChart.BackColor = SystemColors.AppWorkspace;
            axCTSChart.Language = (short)CTSLanguage.CTSC_EN;
            axCTSChart.LegendPos = (short)CTSLegendPos.CTSC_TOP;

            //context menu items
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_ZOOM_IN, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_ZOOM_OUT, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_GRID, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_SHOW_CURSOR, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_PRINT, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_EXPORT, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_DEMO, false);
            // All standard entries are switched off and only user entries 1 and 5 stay enabled, so
            // the "Edit limits" entry added below can show.
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_USER_1, true);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_USER_2, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_USER_3, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_USER_4, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_USER_5, true);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_USER_6, false);
            axCTSChart.set_ContextEnabled((short)CTSChartContextMenuItems.CTSCM_USER_7, false);

            // Each call subscribes these handlers again, so a control passed in twice would raise
            // each handler twice.
            axCTSChart.LButtonDblClk += new AxCTSCHARTLib_v02_01._DCTSChartEvents_LButtonDblClkEventHandler(this.axCTSChart_LButtonDblClk);
            axCTSChart.GotFocus += new EventHandler(this.axCTSChart_GotFocus);
            axCTSChart.MouseMoveEvent += new AxCTSCHARTLib_v02_01._DCTSChartEvents_MouseMoveEventHandler(this.axCTSChart_MouseMoveEvent);
            axCTSChart.UserMenuItemSelected += new AxCTSCHARTLib_v02_01._DCTSChartEvents_UserMenuItemSelectedEventHandler(this.axCTSChart_UserMenuItemSelected);
            axCTSChart.LegendStatus += new AxCTSCHARTLib_v02_01._DCTSChartEvents_LegendStatusEventHandler(axCTSChart_LegendStatus);

            // Index 0 is the only diagram, because NumDiagrams was set to 1 above.
            CTSCHARTLib_v02_01.TSDIAGRAM diagram = axCTSChart.Diagram(0);
            diagram.NumSignals = 1;
            diagram.ShowName = false;
            diagram.Type = (short)CTSDiagramType.CTSD_PHASOR;
            diagram.MinimumHeight = 100;
            diagram.EnableXAxis = false;
            diagram.XAxisType = PhasorXAxisType;
            diagram.XAxis().ShowPolarGrid = true;
            diagram.XAxis().ShowGridLines = false;
            diagram.XAxis().PolarGridAngle = 15;
            diagram.XAxis().ScaleUnit = true;
            diagram.XAxis().Begin = -100;
            diagram.XAxis().End = 100;
            diagram.Legend = true;

            //y-axis
            diagram.NumYAxis = 1;
            CTSCHARTLib_v02_01.TSAXIS yAxis = diagram.YAxis(0);
            yAxis.Enable = true;
            // The Y axis uses the same -100..100 span as the X axis of the polar plot.
            yAxis.Begin = -100;
            yAxis.End = 100;
            yAxis.ShowGridLines = false;
            yAxis.ShowPolarGrid = true;
            yAxis.PolarGridAngle = 15;
            yAxis.Name = "";
            yAxis.Separator = "";
            if (eChannelDataClass.CLASS_A.ToString() == item.Name | eChannelDataClass.CLASS_B.ToString() == item.Name)
            {
                yAxis.Unit = item.SubItems[2].Text;
            }
            else
            {
                // This is a single space and not an empty string, because the check below looks
                // for exactly " ".
                yAxis.Unit = " ";
            }
            yAxis.AutoScaling = true;
            yAxis.ScaleUnit = true;

            // If a class B is definied, but YAxis.Unit is " ", then initialization not completed.
            // WORKAROUND: manually set ScalingUnit ti false
            if (" " == yAxis.Unit)
            {
                // Every item that is not A or B reaches this point with the unit " ", so scaling
                // is switched off on both axes. A and B items keep AutoScaling and ScaleUnit true
                // unless their third column is a single space.
                yAxis.AutoScaling = false;
                yAxis.ScaleUnit = false;
                diagram.XAxis().ScaleUnit = false;
            }

            CTSCHARTLib_v02_01.TSSIGNAL signal = null;
            // The diagram starts with no signals, so for items other than A and B it stays empty
            // and signal stays null.
            diagram.NumSignals = 0;
            if (eChannelDataClass.CLASS_A.ToString() == item.Name || eChannelDataClass.CLASS_B.ToString() == item.Name)
            {
                DefaultChartSettings chartSettings = new DefaultChartSettings();

                diagram.NumSignals = 1;
                signal = diagram.Signals(0);
                signal.YUnit = "";
                signal.Name = "";
                // Old points are cleared before the type, colour and names are set again.
                signal.ClearAll();
                signal.Type = (short)CTSSignalTypes.CTSS_PHASOR; // Presents the Curve as Point with a line pointing from the axis center to this point                
                // Every phasor chart built here uses the first default signal colour, converted to
                // an OLE colour value.
                signal.Color = ((uint)(ColorTranslator.ToOle(chartSettings.GetSignalColors()[0])));
                signal.LineStyle = (short)CTSSignalLineStyle.CTSL_SOLID;
                signal.YUnit = item.SubItems[2].Text;
                signal.Name = item.SubItems[0].Text;
                signal.Interactive = true;

            }
            ((System.ComponentModel.ISupportInitialize)(axCTSChart)).EndInit();
            axCTSChart.Visible = true;
            axCTSChart.Refresh();

            SignalTable signalTable = new SignalTable();
            signalTable.MeasurementId = item_tag_data.MeasurementId;
            signalTable.DetailedChartWorkspaceName = this.Parent.Name;
            signalTable.Row = row;
            signalTable.CurveType = eChannelDataType.Phasor;
            signalTable.MeasurementType = eChannelDataType.Phasor;
            // The current _chartCount is stored as it is; this method does not increment it.
            signalTable.ChartInTable = _chartCount;
            // This is 1 even though the diagram was fetched at index 0.
            signalTable.DiagramInChart = 1;
            // A missing entry in _curveCount for this row counts as 0 curves. Otherwise the boxed
            // value is unboxed to int.
            signalTable.CurveInDiagram = _curveCount[row]!=null?(int)_curveCount[row]:0;
            signalTable.Chart = axCTSChart;
            signalTable.Diagram = diagram;
            signalTable.YAxis = yAxis;
            // No Y limits are known yet, and the largest phasor magnitude starts at zero until
            // data is plotted.
            signalTable.YMin = null;
            signalTable.YMax = null;
            signalTable.YAxisEnabled = yAxis.Enable;
            // The stored axis range is the -100..100 set above, recorded as the maximized setting.
            signalTable.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
            signalTable.YAxisMin = yAxis.Begin;
            signalTable.YAxisMax = yAxis.End;
            signalTable.Unit = yAxis.Unit;
            signalTable.MaxValueInPhasorSignal = 0.0;
            signalTable.Signal = signal;

            // The case labels are the same strings as the enum names tested above, and any other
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
          
            // The saved enable state is applied only when the item came from favourites and a
            // signal exists, which happens only for A and B.
            if (signalTable.Signal != null && item_tag_data.LoadedFromFavorites)
            {
                signalTable.Signal.Enable = SetEnableState(signalTable);
            }            

            // The limit list starts empty, so later code can add to it without a null check.
            signalTable.SignalLimitList = new List<SignalLimitTable>();

            //context menu
            if (eChannelDataClass.CLASS_A.ToString() == item.Name || eChannelDataClass.CLASS_B.ToString() == item.Name)
            {
                ContextMenuHandler menu = new ContextMenuHandler();
                signalTable.ContextMenu = menu;
                short menuCommand;
                // Two ids are taken in turn: the first for the "Edit limits" entry and the second
                // for its submenu entry at index 0, labelled with the signal name. An id of 0
                // skips that entry, and its table field keeps its default.
                menuCommand = menu.GetMenuId();
                if (menuCommand != 0)
                {
                    signalTable.MenuLimitId = menuCommand;
                    signalTable.Diagram.AddContextMenuStrings(menuCommand, "Edit limits");
                }

                menuCommand = menu.GetMenuId();
                if (menuCommand != 0)
                {
                    signalTable.SubMenuLimitId = menuCommand;
                    // Signal is not null here, because this branch runs only for A and B, which
                    // always create a signal.
                    signalTable.Diagram.AddContextSubMenuStrings(menuCommand, 0, signalTable.Signal.Name);
                }

                // Only A and B tables are keyed by their measurement id. Class C uses -1, so
                // several class C tables can share that key, and UNDEF items are not added at all.
                signalList.Add(new KeyValuePair<long, SignalTable>(item_tag_data.MeasurementId, signalTable));
            }
            else if (eChannelDataClass.CLASS_C.ToString() == item.Name)
            {
                signalList.Add(new KeyValuePair<long, SignalTable>(-1, signalTable));
            }

            foreach (KeyValuePair<int, LimitInfoViewData> workspace in workspaceList)
            {
                if (item_tag_data.MeasurementId == workspace.Value.Id)
                {
                    break;
                }
            }
        }
        
    }
}
