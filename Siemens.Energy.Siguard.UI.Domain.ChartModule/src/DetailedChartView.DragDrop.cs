/*
 * Turns items dragged onto the chart area into charts, diagrams and curves, and keeps the chart
 * table's scrolling and toolbars in step. emptyPanel_DragDrop works out what was dropped: a list
 * selection, a favorite item, or an item the presenter extracts from alarm/event, PSR tree or PSR
 * chart data. It then branches on the item's chart type and on whether the target panel is empty.
 * An empty panel gets a new chart; an existing chart gets a curve in the diagram under the cursor,
 * or a new diagram. Once a new chart control's handle exists, axCTSChart_HandleExists initializes
 * it by curve type, raises AddCurveEvent for the first item and hands later items to
 * emptyPanel_DragDrop_multiple. The handlers share signalList, chartList, _diagCount and each
 * panel's Name, which holds a ChartPanelType value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.PSRModule;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        #region Initialization

        /// <summary>
        /// Scrolls the chart table layout by 6 pixels in the direction given by the moveUp field
        /// and repaints. The work goes through Invoke, so it runs on the thread that owns the
        /// control's handle, and the caller waits until it finishes.
        /// </summary>
        private void MovePanel()
        {
            MethodInvoker method = delegate
            {
                if (moveUp)
                {
                    // AutoScrollPosition reads back as negative offsets but is set with positive
                    // ones, hence Math.Abs. With moveUp set, the vertical offset grows by 6: a
                    // read-back of (0, -120) is set to (0, 126), so the content moves up.
                    _detailedChartTableLayoutPanel.AutoScrollPosition = new Point(
                        Math.Abs(_detailedChartTableLayoutPanel.AutoScrollPosition.X),
                        Math.Abs(_detailedChartTableLayoutPanel.AutoScrollPosition.Y) + 6);
                }
                else
                {
                    // Same conversion with the vertical offset reduced by 6: a read-back of (0,
                    // -120) is set to (0, 114).
                    _detailedChartTableLayoutPanel.AutoScrollPosition = new Point(
                        Math.Abs(_detailedChartTableLayoutPanel.AutoScrollPosition.X),
                        Math.Abs(_detailedChartTableLayoutPanel.AutoScrollPosition.Y) - 6);
                }
                // Refresh repaints at once, so the panel and its chart controls redraw at the new
                // offset.
                this.Refresh();
            };
            this.Invoke(method);
        }

        #endregion

        #region Drag Drop Functionality

        /// <summary>
        /// EmptyPanel drag/drop method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">MeasGridView's Data</param>
        private void emptyPanel_DragDrop(object sender, DragEventArgs e)
        {
            // The drop target is the table-layout panel that raised the event. Its table row is
            // the base row; for drops onto an existing chart, the offset of the diagram under the
            // cursor is added to it.
            Panel pan = (Panel)sender;
            int row = _detailedChartTableLayoutPanel.GetRow(pan);

            // Drag coordinates arrive in screen pixels. Converting them to the panel's client
            // space gives the Y that GetDropDiagram uses to find the diagram under the cursor.
            Point clientPoint = pan.PointToClient(new Point(e.X, e.Y));
            int mouse_Y = clientPoint.Y;
            int rowOffset = 0;
            int favMeasIdCount = 1; //set FavMeasIdCnt to default value of 1 if no favorite loaded
            ListViewItem[] itemArray = null;

            ListView.SelectedListViewItemCollection selectedListViewItems = null;
            // A multi-selection dragged from a ListView arrives as its
            // SelectedListViewItemCollection. GetData returns null when the data holds no object
            // of that type.
            selectedListViewItems = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));

            if (selectedListViewItems != null && selectedListViewItems.Count > 0)
            {
                // The selection is copied into an array, so itemArray is non-null here only when
                // at least one item was selected. Its first entry becomes item, which chooses the
                // chart type.
                itemArray = new ListViewItem[selectedListViewItems.Count];
                selectedListViewItems.CopyTo(itemArray, 0);
            }

            int channelNumber = 0;

            // The default tag keeps LoadedFromFavorites readable until a real item's tag replaces
            // it; every branch that uses it reassigns it from item.Tag first.
            ListViewItemTagData itemTagData = new ListViewItemTagData();

            ListViewItem item = null;

            if (itemArray == null)
            {
                // Without a selection, a single ListViewItem is tried. It is kept only when its
                // tag marks it as loaded from favorites; otherwise item stays null and the drop is
                // refused below.
                ListViewItem listViewItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));

                if (listViewItem != null)
                {
                    itemTagData = (ListViewItemTagData)listViewItem.Tag;
                    if (itemTagData.LoadedFromFavorites)
                    {
                        item = listViewItem;
                    }
                }
                else
                {
                    // Other sources are tried in order through the presenter: the alarm/event
                    // list, then the PSR tree view, then a PSR chart item. The first non-null
                    // result is used.
                    item = _presenter.DetermineAlarmEventListItem(e);

                    if (item == null)
                    {
                        // A tree-view result also fills itemArray, so it is handled like a list
                        // selection. With more than one entry, it takes the multi-item branch
                        // further down.
                        itemArray = _presenter.DeterminePSRTreeViewItem(e);

                        if (null != itemArray)
                        {
                            item = itemArray[0];
                        }
                    }

                    if (item == null)
                    {
                        item = _presenter.DeterminePSRChartItem(e);
                    }
                }
            }
            else
            {
                item = itemArray[0];
            }

            // Nothing recognisable was dropped, so the effect becomes None and no panel changes.
            if (item == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // A single item, or a one-element selection, takes this branch. Selections of two or
            // more use the branches further down.
            if (itemArray == null || itemArray.Length == 1)
            {
                // The chart type of the item (its name, or for a measurement its channel type)
                // decides which kind of chart or curve the drop builds.
                if (ChartPanelType.LineChart == GetItemChartType(item))
                {
                    // this is a analog signal 
                    if (ChartPanelType.Empty.ToString() != pan.Name)
                    {
                        // A non-empty panel already hosts a chart control. The drop adds a curve
                        // to the diagram under the cursor if that diagram already has a signal;
                        // otherwise it creates a new diagram at that position.
                        AxCTSCHARTLib_v02_01.AxCTSChart chart = null;

                        // get chart object
                        foreach (Control childControl in pan.Controls)
                        {
                            if (childControl is AxCTSCHARTLib_v02_01.AxCTSChart)
                            {
                                chart = (AxCTSCHARTLib_v02_01.AxCTSChart)childControl;
                                break;
                            }
                        }
                        if (null != chart)
                        {
                            // Favorites restore their stored diagram offset, while a live drop
                            // computes it from the cursor's Y. Row then names that diagram's row:
                            // a panel in row 2 with offset 1 gives row 3.
                            itemTagData = (ListViewItemTagData)item.Tag;
                            if (itemTagData.LoadedFromFavorites)
                            {
                                rowOffset = itemTagData.RowOffset;
                            }
                            else
                            {
                                rowOffset = GetDropDiagram(chart, mouse_Y);
                            }

                            row += rowOffset;
                            // A diagram exists when a signal of this chart has DiagramInChart
                            // equal to rowOffset + 1. DiagramInChart counts from 1 and the offset
                            // from 0, so offset 0 matches diagram 1.
                            foreach (KeyValuePair<long, SignalTable> pair in signalList)
                            {
                                if (chart == pair.Value.Chart &&
                                    rowOffset + 1 == pair.Value.DiagramInChart) // found the diagram
                                {
                                    channelNumber = pair.Value.DiagramInChart;
                                    foreach (Control childControl in pan.Controls)
                                    {
                                        // Each diagram has its own toolbar panel tagged with its
                                        // 1-based number. Only the matching one has its Y-axis and
                                        // adapt-axis buttons shown and enabled, and only when the
                                        // diagram's curve is analog or digital.
                                        if ("diagramToolBarPanel" == childControl.Name &&
                                            channelNumber == (int)childControl.Tag)
                                        {
                                            // enable the ScaleAdapter tool button for analog and pressure signal only
                                            if (Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Analog ==
                                                pair.Value.CurveType ||
                                                Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Digital ==
                                                pair.Value.CurveType)
                                            {
                                                Panel _diagramToolBarControl = (Panel)childControl;

                                                // The toolbar panel must hold its ToolStrip as its
                                                // first child and the buttons under exactly these
                                                // item names, or these casts and lookups fail.
                                                ToolStrip _diagramToolbarPanel = (ToolStrip)_diagramToolBarControl.Controls[0];
                                                ToolStripButton setYaxisButton = (ToolStripButton)_diagramToolbarPanel.Items["setYaxisButton"];
                                                ToolStripButton adaptAxisButton = (ToolStripButton)_diagramToolbarPanel.Items["adaptAxisButton"];

                                                setYaxisButton.Enabled = setYaxisButton.Visible = true; ;
                                                adaptAxisButton.Visible = adaptAxisButton.Enabled = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Favorites keep their saved count. For a selection, the first
                                    // item carries Math.Min(16, length) and any other item 0; a
                                    // lone item counts 1. Here a selection has length 1, so the
                                    // count is 1.
                                    if (itemTagData.LoadedFromFavorites)
                                    {
                                        favMeasIdCount = itemTagData.FavMeasIdCount;
                                    }
                                    else if (null != itemArray)
                                    {
                                        if (item == itemArray[0])
                                        {
                                            favMeasIdCount = Math.Min(16, itemArray.Length); ;
                                        }
                                        else
                                        {
                                            favMeasIdCount = 0;
                                        }
                                    }
                                    else
                                    {
                                        favMeasIdCount = 1;
                                    }
                                    // The item is added as a curve in the found diagram. The break
                                    // below stops at the first matching signal, so the curve is
                                    // added only once.
                                    addCurve(item, row, favMeasIdCount);
                                    break;
                                }
                            }
                            // channelNumber still 0 means no signal of this chart sits in the
                            // diagram under the cursor, so a new diagram is created instead.
                            if (0 == channelNumber)
                            {
                                // A panel in row 1 with offset 2 gives row 3 and diagram 2.
                                int diagram = (row - 1/*To align Row number as listed in Chart*/);

                                // preparePanel and createNewPanel run before the chart content is
                                // built, the same order every chart-building path in this handler
                                // uses.
                                preparePanel(pan, item);

                                createNewPanel();

                                if (itemTagData.LoadedFromFavorites)
                                {
                                    favMeasIdCount = itemTagData.FavMeasIdCount;
                                }
                                else if (null != itemArray)
                                {
                                    if (item == itemArray[0])
                                    {
                                        favMeasIdCount = Math.Min(16, itemArray.Length); ;
                                    }
                                    else
                                    {
                                        favMeasIdCount = 0;
                                    }
                                }
                                else
                                {
                                    favMeasIdCount = 1;
                                }

                                addDiagram(item, row, pan, diagram, favMeasIdCount);

                                return;
                            }

                        }
                    }
                    else
                    {
                        // An empty panel gets a new chart. It is prepared, createNewPanel runs,
                        // and all dropped items go to createChart with the panel's row.
                        preparePanel(pan, item);

                        createNewPanel();

                        // create list of passed items
                        List<ListViewItem> list = new List<ListViewItem>();

                        if (itemArray != null)
                        {
                            // loop thru and add all items
                            foreach (ListViewItem thisItem in itemArray)
                            {
                                list.Add(thisItem);
                            }
                        }
                        else
                        {
                            // add single items
                            list.Add(item);
                        }

                        createChart(list, row, pan);

                        return;
                    }
                }
                else if (ChartPanelType.FormulaLineChart == GetItemChartType(item))
                {
                    // this is a Formula
                    if (ChartPanelType.Empty.ToString() != pan.Name)
                    {
                        // Formulas use the same chart and diagram lookup as analog signals, but
                        // are rendered by DrawFormula from the tag's FunctionId instead of being
                        // added with addCurve.
                        AxCTSCHARTLib_v02_01.AxCTSChart chart = null;

                        // get chart object
                        foreach (Control childControl in pan.Controls)
                        {
                            if (childControl is AxCTSCHARTLib_v02_01.AxCTSChart)
                            {
                                chart = (AxCTSCHARTLib_v02_01.AxCTSChart)childControl;
                                break;
                            }
                        }
                        if (null != chart)
                        {
                            itemTagData = (ListViewItemTagData)item.Tag;
                            if (itemTagData.LoadedFromFavorites)
                            {
                                rowOffset = itemTagData.RowOffset;
                            }
                            else
                            {
                                rowOffset = GetDropDiagram(chart, mouse_Y);
                            }

                            row += rowOffset;
                            foreach (KeyValuePair<long, SignalTable> pair in signalList)
                            {
                                if (chart == pair.Value.Chart &&
                                    rowOffset + 1 == pair.Value.DiagramInChart) // found the diagram
                                {
                                    // The panel is renamed to its formula variant: a phasor panel
                                    // becomes FormulaPhasorChart, anything else FormulaLineChart.
                                    // Name is what the ChartPanelType tests in this handler
                                    // compare against.
                                    channelNumber = pair.Value.DiagramInChart;

                                    // change panel name to Formula panel
                                    if (ChartPanelType.LineChart.ToString() == pan.Name)
                                    {
                                        pan.Name = ChartPanelType.FormulaLineChart.ToString();
                                    }
                                    else if (ChartPanelType.PhasorChart.ToString() == pan.Name)
                                    {
                                        pan.Name = ChartPanelType.FormulaPhasorChart.ToString();
                                    }
                                    else
                                    {
                                        pan.Name = ChartPanelType.FormulaLineChart.ToString();
                                    }

                                    itemTagData = (ListViewItemTagData)item.Tag;

                                    // DrawFormula draws the function named by FunctionId into the
                                    // diagram at rowOffset in this panel.
                                    DrawFormula(pan, rowOffset, itemTagData.FunctionId);
                                    break;
                                }
                            }

                            if (0 == channelNumber)
                            {
                                int diagram = (row - 1/*To align Row number as listed in Chart*/);

                                preparePanel(pan, item);

                                createNewPanel();

                                // change panel name to Formula panel
                                if (ChartPanelType.LineChart.ToString() == pan.Name)
                                {
                                    pan.Name = ChartPanelType.FormulaLineChart.ToString();
                                }
                                else if (ChartPanelType.PhasorChart.ToString() == pan.Name)
                                {
                                    pan.Name = ChartPanelType.FormulaPhasorChart.ToString();
                                }
                                else
                                {
                                    pan.Name = ChartPanelType.FormulaLineChart.ToString();
                                }

                                // A new diagram is added at the computed row, and the formula is
                                // then drawn at the rowOffset the cursor selected.
                                addFormulaDiagram(item, row, pan, diagram);

                                itemTagData = (ListViewItemTagData)item.Tag;

                                DrawFormula(pan, rowOffset, itemTagData.FunctionId);

                                return;
                            }
                        }
                    }
                    else
                    {
                        preparePanel(pan, item);

                        createNewPanel();

                        // On an empty panel the formula gets a chart of its own and is drawn into
                        // its first diagram, offset 0.
                        createFormulaChart(item, row, pan);

                        itemTagData = (ListViewItemTagData)item.Tag;

                        DrawFormula(pan, 0, itemTagData.FunctionId);

                        return;
                    }
                }
                else if (ChartPanelType.PhasorChart == GetItemChartType(item) || ChartPanelType.VoltageStabilityChart == GetItemChartType(item))
                {
                    // this is a phasor or a nose curve
                    if (ChartPanelType.Empty.ToString() != pan.Name)
                    {
                        // A phasor or nose-curve item dropped onto an existing chart is added as a
                        // curve at the panel's own row. There is no diagram lookup and no row
                        // offset.
                        itemTagData = (ListViewItemTagData)item.Tag;
                        if (itemTagData.LoadedFromFavorites)
                        {
                            favMeasIdCount = itemTagData.FavMeasIdCount;
                        }
                        else if (null == itemArray)
                        {
                            favMeasIdCount = 1;
                        }
                        else if (item == itemArray[0])
                        {
                            favMeasIdCount = Math.Min(16, itemArray.Length); ;
                        }
                        else
                        {
                            favMeasIdCount = 0;
                        }

                        addCurve(item, row, favMeasIdCount);
                        return;
                    }
                    else
                    {
                        // prepare the children of panel for the new chart
                        preparePanel(pan, item);

                        // add new panel
                        createNewPanel();

                        // create list of passed items
                        List<ListViewItem> list = new List<ListViewItem>();
                        // All dropped items go to the new chart, or the single item when there was
                        // no selection.
                        if (itemArray != null)
                        {
                            // loop thru and add all items
                            foreach (ListViewItem thisItem in itemArray)
                            {
                                list.Add(thisItem);
                            }
                        }
                        else
                        {
                            // add single items
                            list.Add(item);
                        }

                        createChart(list, row, pan);

                        return;
                    }
                }
                else if (ChartPanelType.PowerSwingChart == GetItemChartType(item))
                {
                    // prepare the children of panel for the new chart
                    preparePanel(pan, item);
                    // add new panel
                    createNewPanel();
                    // create list of passed items
                    List<ListViewItem> list = new List<ListViewItem>();
                    // Power-swing items always build a new chart in the target panel, whether or
                    // not it already holds one.
                    if (itemArray != null)
                    {
                        // loop thru and add all items
                        foreach (ListViewItem thisItem in itemArray)
                        {
                            list.Add(thisItem);
                        }
                    }
                    else
                    {
                        // add single items
                        list.Add(item);
                    }

                    createChart(list, row, pan);

                    return;
                }
            }
            else if (ChartPanelType.LineChart == GetItemChartType(item))
            {
                // this is a analog signal 
                if (ChartPanelType.Empty.ToString() != pan.Name)
                {
                    // Two or more items were dropped and item is the first. On an existing chart
                    // only this item is added here, as a curve in the diagram under the cursor or
                    // as a new diagram.
                    AxCTSCHARTLib_v02_01.AxCTSChart chart = null;

                    // get chart object
                    foreach (Control childControl in pan.Controls)
                    {
                        if (childControl is AxCTSCHARTLib_v02_01.AxCTSChart)
                        {
                            chart = (AxCTSCHARTLib_v02_01.AxCTSChart)childControl;
                            break;
                        }
                    }
                    if (null != chart)
                    {
                        itemTagData = (ListViewItemTagData)item.Tag;
                        if (itemTagData.LoadedFromFavorites)
                        {
                            rowOffset = itemTagData.RowOffset;
                        }
                        else
                        {
                            rowOffset = GetDropDiagram(chart, mouse_Y);
                        }
                        row += rowOffset;
                        foreach (KeyValuePair<long, SignalTable> pair in signalList)
                        {
                            if (chart == pair.Value.Chart &&
                                rowOffset + 1 == pair.Value.DiagramInChart) // found the diagram
                            {
                                channelNumber = pair.Value.DiagramInChart;
                                foreach (Control childControl in pan.Controls)
                                {
                                    if ("diagramToolBarPanel" == childControl.Name &&
                                        channelNumber == (int)childControl.Tag)
                                    {
                                        // enable the ScaleAdapter tool button for analog and pressure signal only
                                        if (Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Analog ==
                                            pair.Value.CurveType ||
                                            Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Digital ==
                                            pair.Value.CurveType)
                                        {
                                            Panel _diagramToolBarControl = (Panel)childControl;

                                            ToolStrip _diagramToolbarPanel = (ToolStrip)_diagramToolBarControl.Controls[0];
                                            ToolStripButton adaptAxisButton = (ToolStripButton)_diagramToolbarPanel.Items["adaptAxisButton"];
                                            ToolStripButton setYaxisButton = (ToolStripButton)_diagramToolbarPanel.Items["setYaxisButton"];

                                            adaptAxisButton.Visible = adaptAxisButton.Enabled = true;
                                            setYaxisButton.Visible = setYaxisButton.Enabled = true;
                                            break;
                                        }
                                    }
                                }

                                if (itemTagData.LoadedFromFavorites)
                                {
                                    favMeasIdCount = 0;
                                }
                                else if (item == itemArray[0])
                                {
                                    favMeasIdCount = Math.Min(16, itemArray.Length); ;
                                }
                                else
                                {
                                    favMeasIdCount = 0;
                                }
                                favMeasIdCount = 1;
                                // The first selected item is added as a curve in the found
                                // diagram, and the search stops.
                                addCurve(item, row, favMeasIdCount);
                                break;
                            }
                        }

                        if (0 == channelNumber)
                        {
                            int diagram = (row - 1/*To align Row number as listed in Chart*/);

                            preparePanel(pan, item);

                            createNewPanel();

                            if (itemTagData.LoadedFromFavorites)
                            {
                                favMeasIdCount = 0;
                            }
                            else if (item == itemArray[0])
                            {
                                favMeasIdCount = Math.Min(16, itemArray.Length); ;
                            }
                            else
                            {
                                favMeasIdCount = 0;
                            }

                            addDiagram(item, row, pan, diagram, favMeasIdCount);

                            return;
                        }
                    }
                }
                else
                {
                    // An empty panel gets a new chart built from the whole selection.
                    // axCTSChart_HandleExists passes the items of chart tables with more than one
                    // item to emptyPanel_DragDrop_multiple.
                    preparePanel(pan, item);

                    createNewPanel();

                    // create list of passed items
                    List<ListViewItem> itemList = new List<ListViewItem>();

                    // loop thru and add all items
                    foreach (ListViewItem listViewItem in itemArray)
                    {
                        itemList.Add(listViewItem);
                    }

                    createChart(itemList, row, pan);
                }
            }
            else if (ChartPanelType.FormulaLineChart == GetItemChartType(item))
            {
                // drop Formula to empty area is not allowed!
                return;
            }
            else if (ChartPanelType.PhasorChart == GetItemChartType(item) || ChartPanelType.VoltageStabilityChart == GetItemChartType(item))
            {
                // Phasor and nose-curve selections use the same diagram lookup as analog ones: a
                // curve in the diagram under the cursor if it already has a signal, otherwise a
                // new diagram.
                if (ChartPanelType.Empty.ToString() != pan.Name)
                {
                    AxCTSCHARTLib_v02_01.AxCTSChart chart = null;

                    // get chart object
                    foreach (Control childControl in pan.Controls)
                    {
                        if (childControl is AxCTSCHARTLib_v02_01.AxCTSChart)
                        {
                            chart = (AxCTSCHARTLib_v02_01.AxCTSChart)childControl;
                            break;
                        }
                    }
                    if (null != chart)
                    {
                        itemTagData = (ListViewItemTagData)item.Tag;
                        if (itemTagData.LoadedFromFavorites)
                        {
                            rowOffset = itemTagData.RowOffset;
                        }
                        else
                        {
                            rowOffset = GetDropDiagram(chart, mouse_Y);
                        }
                        row += rowOffset;
                        foreach (KeyValuePair<long, SignalTable> pair in signalList)
                        {
                            if (chart == pair.Value.Chart &&
                                rowOffset + 1 == pair.Value.DiagramInChart) // found the diagram
                            {
                                channelNumber = pair.Value.DiagramInChart;
                                foreach (Control childControl in pan.Controls)
                                {
                                    if ("diagramToolBarPanel" == childControl.Name &&
                                        channelNumber == (int)childControl.Tag)
                                    {
                                        // enable the ScaleAdapter tool button for analog and pressure signal only
                                        if (Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Analog ==
                                            pair.Value.CurveType ||
                                            Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Digital ==
                                            pair.Value.CurveType)
                                        {
                                            Panel _diagramToolBarControl = (Panel)childControl;

                                            ToolStrip _diagramToolbarPanel = (ToolStrip)_diagramToolBarControl.Controls[0];
                                            ToolStripButton adaptAxisButton = (ToolStripButton)_diagramToolbarPanel.Items["adaptAxisButton"];
                                            ToolStripButton setYaxisButton = (ToolStripButton)_diagramToolbarPanel.Items["setYaxisButton"];

                                            adaptAxisButton.Visible = adaptAxisButton.Enabled = true;
                                            setYaxisButton.Visible = setYaxisButton.Enabled = true;
                                            break;
                                        }
                                    }
                                }

                                if (itemTagData.LoadedFromFavorites)
                                {
                                    favMeasIdCount = 0;
                                }
                                else if (item == itemArray[0])
                                {
                                    favMeasIdCount = Math.Min(16, itemArray.Length); ;
                                }
                                else
                                {
                                    favMeasIdCount = 0;
                                }
                                favMeasIdCount = 1;
                                addCurve(item, row, favMeasIdCount);
                                break;
                            }
                        }

                        if (0 == channelNumber)
                        {
                            int diagram = (row - 1/*To align Row number as listed in Chart*/);

                            preparePanel(pan, item);

                            createNewPanel();

                            if (itemTagData.LoadedFromFavorites)
                            {
                                favMeasIdCount = 0;
                            }
                            else if (item == itemArray[0])
                            {
                                favMeasIdCount = Math.Min(16, itemArray.Length); ;
                            }
                            else
                            {
                                favMeasIdCount = 0;
                            }

                            addDiagram(item, row, pan, diagram, favMeasIdCount);

                            return;
                        }
                    }
                }
                else
                {
                    preparePanel(pan, item);

                    createNewPanel();

                    // create list of passed items
                    List<ListViewItem> itemList = new List<ListViewItem>();

                    // loop thru and add all items
                    foreach (ListViewItem listViewItem in itemArray)
                    {
                        itemList.Add(listViewItem);
                    }

                    createChart(itemList, row, pan);
                }
            }
        }
        /// <summary>
        /// EmptyPanel drag/drop method for multiple curves
        /// </summary>
        /// <param name="pan">Panel holding the chart</param>
        /// <param name="items">Dropped items</param>
        private void emptyPanel_DragDrop_multiple(Panel pan, List<ListViewItem> items)
        {
            // Adds the later items of a multi-item chart as curves in its first diagram; the first
            // item is used to create the chart. Formula items are skipped.
            int row = _detailedChartTableLayoutPanel.GetRow(pan);
            AxCTSCHARTLib_v02_01.AxCTSChart chart;
            int channelNumber = 0;
            // channelCount starts at -1, so the first item gets index 0 and is skipped. Only
            // indices 1 to 15 are handled: with 20 items, items 2 to 16 are added and the last 4
            // are ignored.
            int channelCount = -1;
            int rowOffset = 0;

            foreach (ListViewItem item in items)
            {
                channelCount++; //first item is name of the panel
                // With bool operands, & gives the same result as && but always evaluates both
                // comparisons.
                if (0 < channelCount & 16 > channelCount)
                {
                    if (ChartPanelType.LineChart == GetItemChartType(item)
                    ||
                    ChartPanelType.PhasorChart == GetItemChartType(item) || ChartPanelType.VoltageStabilityChart == GetItemChartType(item))
                    {
                        // this is a analog signal 
                        if (ChartPanelType.Empty.ToString() != pan.Name)
                        {
                            // rowOffset is never changed in this method, so row stays the panel's
                            // row and the search below matches only diagram 1 (DiagramInChart 1).
                            row += rowOffset;
                            chart = null;
                            // get chart object
                            foreach (Control childControl in pan.Controls)
                            {
                                if (childControl is AxCTSCHARTLib_v02_01.AxCTSChart)
                                {
                                    chart = (AxCTSCHARTLib_v02_01.AxCTSChart)childControl;
                                    break;
                                }
                            }
                            if (null != chart)
                            {
                                foreach (KeyValuePair<long, SignalTable> pair in signalList)
                                {
                                    if (chart == pair.Value.Chart &&
                                        rowOffset + 1 == pair.Value.DiagramInChart) // found the diagram
                                    {
                                        channelNumber = pair.Value.DiagramInChart;
                                        foreach (Control childControl in pan.Controls)
                                        {
                                            if ("diagramToolBarPanel" == childControl.Name &&
                                                channelNumber == (int)childControl.Tag)
                                            {
                                                // enable the ScaleAdapter tool button for analog and pressure signal only
                                                if (Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Analog ==
                                                    pair.Value.CurveType ||
                                                    Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Digital ==
                                                    pair.Value.CurveType)
                                                {
                                                    Panel _diagramToolBarControl = (Panel)childControl;

                                                    ToolStrip _diagramToolbarPanel = (ToolStrip)_diagramToolBarControl.Controls[0];
                                                    ToolStripButton adaptAxisButton = (ToolStripButton)_diagramToolbarPanel.Items["adaptAxisButton"];
                                                    ToolStripButton setYaxisButton = (ToolStripButton)_diagramToolbarPanel.Items["setYaxisButton"];

                                                    adaptAxisButton.Enabled = adaptAxisButton.Visible = true;
                                                    setYaxisButton.Enabled = setYaxisButton.Visible = true;
                                                    break;
                                                }
                                            }
                                        }
                                        // Later items are added with a count of 0. An item gets no
                                        // curve when no signal of this chart has DiagramInChart 1.
                                        addCurve(item, row, 0);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (ChartPanelType.FormulaLineChart == GetItemChartType(item))
                    {
                        // drop Formula to empty area is not allowed!
                        continue;
                    }
                }
            } // foreach (ListViewItem item in items)
        }
        /// <summary>
        /// Runs once a chart control's handle exists. It initializes the chart, reports its first
        /// curve, adds further items and restores the table; the table layout is hidden meanwhile.
        /// </summary>
        private void axCTSChart_HandleExists(object sender, EventArgs e)
        {
            _detailedChartTableLayoutPanel.Visible = false;
            AxCTSCHARTLib_v02_01.AxCTSChart chart = (AxCTSCHARTLib_v02_01.AxCTSChart)sender;
            ListViewItem item = null;
            bool isNoseCurve = false;
            bool isPowerSwing = false;
            ChartTable ct = null;

            ListViewItemTagData itemTag = new ListViewItemTagData();
            int count = 1;

            // The chart table owning this control supplies the first item and the row. The curve
            // type chooses the initializer: digital shares the analog one, and nose and swing set
            // flags. Other curve types get no initializer but still keep item and ct.
            foreach (ChartTable table in chartList)
            {
                if (chart == table.Chart)
                {
                    ct = table;
                    item = table.Items[0];
                    if (Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Phasor == table.CurveType)
                    {
                        initializePhasorChart(item, table.Row, chart);
                        break;
                    }
                    else if (Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Analog == table.CurveType)
                    {
                        initializeAnalogChart(item, table.Row, chart);
                        break;
                    }
                    else if (Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Digital == table.CurveType)
                    {
                        initializeAnalogChart(item, table.Row, chart);
                        break;
                    }
                    else if (Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Nose == table.CurveType)
                    {
                        initializeNoseCurveChart(item, table.Row, chart);
                        isNoseCurve = true;
                        break;
                    }
                    else if (Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Swing == table.CurveType)
                    {
                        initializePowerSwingChart(item, table.Row, chart);
                        isPowerSwing = true;
                        break;
                    }
                    break;
                }
            }

            // item is only set together with ct, so ct is non-null inside this block.
            if (null != item)
            {
                itemTag = (ListViewItemTagData)item.Tag;

                // Nothing is reported when AddCurveEvent has no subscribers.
                if (null != AddCurveEvent)
                {
                    try
                    {
                        // The count sent with the first curve is the saved favorite count, or the
                        // table's item count capped at 16: 3 items give 3, 25 give 16.
                        if (itemTag.LoadedFromFavorites)
                        {
                            count = itemTag.FavMeasIdCount;
                        }
                        else
                        {
                            count = Math.Min(16, ct.Items.Count);
                        }

                        if (isNoseCurve) // this is an special case for NoseCurves
                        {
                            // Dispatch D-CTS NoseCurve event
                            AddCurveEvent(this, new DataEventArgs<Siemens.Energy.Siguard.UI.Domain.ChartModule.Types.MeasRegData>(new Siemens.Energy.Siguard.UI.Domain.ChartModule.Types.MeasRegData(itemTag.NoseCurveId, count, Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Nose)));
                        }

                        // Power swings are reported with the fixed id -2L. The else below pairs
                        // only with this test, so after a nose-curve event a measurement event
                        // still follows when MeasurementId is positive.
                        if (isPowerSwing) // this is an special case for PowerSwings
                        {
                            // Dispatch D-CTS PowerSwing event
                            AddCurveEvent(this, new DataEventArgs<Siemens.Energy.Siguard.UI.Domain.ChartModule.Types.MeasRegData>(new Siemens.Energy.Siguard.UI.Domain.ChartModule.Types.MeasRegData(-2L, count, Siemens.Energy.Siguard.UI.SSIManagedLibrary.eChannelDataType.Swing)));
                        }
                        // Dispatch D-CTS AddCurve event
                        else if (0 < itemTag.MeasurementId)
                        {
                            // Other curves are reported only when MeasurementId is positive, using
                            // the chart table's curve type.
                            AddCurveEvent(this, new DataEventArgs<Siemens.Energy.Siguard.UI.Domain.ChartModule.Types.MeasRegData>(new Siemens.Energy.Siguard.UI.Domain.ChartModule.Types.MeasRegData(itemTag.MeasurementId, count, ct.CurveType)));
                        }
                    }
                    catch (Microsoft.Practices.CompositeUI.EventBroker.EventBrokerException evBrokerEx)
                    {
                        // Event-broker and event-topic failures are traced and asserted but not
                        // rethrown. Extra items, the busy flag and visibility are still handled
                        // below.
                        Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types.SiguardExceptionTraceHelper.TraceEx("AddCurveEvent", evBrokerEx);
                        System.Diagnostics.Trace.Assert(false, evBrokerEx.Message);
                    }
                    catch (Microsoft.Practices.CompositeUI.EventBroker.EventTopicException evTopicEx)
                    {
                        Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types.SiguardExceptionTraceHelper.TraceEx("AddCurveEvent", evTopicEx);
                        System.Diagnostics.Trace.Assert(false, evTopicEx.Message);
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is asserted and rethrown as a new Exception. It
                        // carries the message and the original's InnerException, not the original
                        // itself, and the rest of this method is then skipped.
                        System.Diagnostics.Trace.Assert(false, ex.Message);
                        throw new Exception(ex.Message, ex.InnerException);
                    }
                }
            }

            // The first item is already on the chart. The rest, up to the 16-item limit, are added
            // as curves through emptyPanel_DragDrop_multiple.
            if (ct != null && ct.Items.Count > 1)
            {
                // add other measurement to this panel if multi select
                emptyPanel_DragDrop_multiple(ct.Panel, ct.Items);
            }

            // chartCreateBusy is cleared only after the chart and its extra curves exist.
            chartCreateBusy = false;

            // Charts built from favorites then recreate their stored signals. The cast requires
            // the item's tag to be ListViewItemTagData.
            if ((null != item) && (((ListViewItemTagData)item.Tag).LoadedFromFavorites == true))
            {
                CreateSignalsFromFavorites();
            }
            // The table is shown again only after all of the above has run.
            _detailedChartTableLayoutPanel.Visible = true;
        }
        private void axCTSChart_MouseMoveEvent(object sender, AxCTSCHARTLib_v02_01._DCTSChartEvents_MouseMoveEvent e)
        {
            // Remembers the table's scroll offset while the mouse moves over a chart. _ScrollPos
            // holds the negative read-back form of AutoScrollPosition.
            _ScrollPos = _detailedChartTableLayoutPanel.AutoScrollPosition;
        }
        #endregion

        #region Layout Resize Methode

        private void _detailedChartTableLayoutPanel_Scroll(object sender, EventArgs e)
        {
            // Keeps _ScrollPos current when the user scrolls the table too.
            _ScrollPos = _detailedChartTableLayoutPanel.AutoScrollPosition;
        }

        private void _detailedChartTableLayoutPanel_Resize(object sender, EventArgs e)
        {
            // A new resize thread starts only if none exists or the last one has ended. Repeated
            // Resize events while a running thread is still alive start nothing new.
            if (s_resizeThread == null ||
                s_resizeThread != null && !s_resizeThread.IsAlive)
            {
                StartResizeThread();
            }
        }

        /// <summary>
        /// Moves each chart's diagram toolbar to fit its diagram height once the left mouse button
        /// is released.
        /// </summary>
        private void RepositionButtons()
        {
            try
            {
                // wait for user to finish dragging button
                while (Control.MouseButtons == MouseButtons.Left)
                {
                    // Polls every 200 ms and blocks the calling thread while the left button is
                    // held, so the repositioning waits until a drag ends.
                    System.Threading.Thread.Sleep(200);
                }

                AxCTSCHARTLib_v02_01.AxCTSChart chart;
                int diagramHeight = 0;

                // reposition the button panel for each chart
                foreach (Control childControl in _detailedChartTableLayoutPanel.Controls)
                {
                    // Only Panel children of the table are examined. For each one, the first
                    // signal whose chart sits in that panel supplies the chart and its 1-based
                    // ChartInTable index.
                    if (childControl is Panel)
                    {
                        foreach (KeyValuePair<long, SignalTable> pair in signalList)
                        {
                            if (childControl == pair.Value.Chart.Parent)
                            {
                                chart = pair.Value.Chart;
                                // get the diagram height
                                if (_diagCount.Count <= pair.Value.ChartInTable - 1)
                                {
                                    // fix for tr11664 not allowed error adding new PQV table
                                    break;
                                }
                                // _diagCount is indexed from 0, so ChartInTable 1 reads entry 0
                                // and the value is cast to int. An index past its end makes the
                                // check above skip the panel instead.
                                diagramHeight = (int)_diagCount[pair.Value.ChartInTable - 1];
                                setDiagramToolStripLocation(chart, (Panel)childControl, diagramHeight);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is asserted and rethrown as a new Exception with the same message
                // and the original's InnerException.
                System.Diagnostics.Trace.Assert(false, ex.Message);
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #endregion

    }
}
