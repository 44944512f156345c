/*
 * Rebuilds a saved favourite chart layout in the detailed chart view by turning each stored signal
 * into a list view item and passing it to emptyPanel_DragDrop as if the user had dropped it.
 * SetDetailedChartViewFavorites starts each chart. At index 0 it prunes the favourite with
 * BuildValidFav, keeps it in _favData and resets _isMeasCountSet; for every chart it then drops
 * the first signal of the first diagram. CreateSignalsFromFavorites drops the other signals of the
 * chart at _chartCount - 1, then either starts the chart at index _chartCount or, after the last
 * chart, shows the table and restores its scroll position. SetYAxisFavorites, SetEnableState and
 * SetAverageState read per-curve settings back from _favData by 1-based chart, diagram and curve
 * numbers, and formulaDropBox_DragEnter decides which dragged items a formula input accepts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using System.Linq;
using System.Resources;
using System.Globalization;
using FavTypes = Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// Class which implements the user interface for the favorite charts.
    /// </summary>
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        /// <summary>
        /// This functions sets the format options for the charts after pressing the 'view favorite chart' button.
        /// </summary>
        /// <param name="fav">fav contains the informations to create the charts.</param>
        private void SetDetailedChartViewFavorites(FavTypes.DetChartView fav, int chartIdx)
        {
            // Index 0 starts a load: only then is the favourite pruned and stored, so later chart
            // indices and CreateSignalsFromFavorites all work on the same pruned _favData, and the
            // measurement count is worked out again for this load.
            if (chartIdx == 0)
            {
                // Pruning must come before any indexing into fav.Charts below, because it can
                // remove signals, diagrams and whole charts and so shift every later index.
                BuildValidFav(fav);
                _favData = fav;
                // Cleared so that the next item built in this load, whichever branch builds it,
                // carries the total FavMeasIdCount.
                _isMeasCountSet = false;
            }

            // Row height and the averaging flag come from the view-level favourite and are applied
            // for every chart index, not only the first.
            _rowHeight = fav.ChartHeight;
            m_AllSignalsAveraged = fav.AllSignalsAveraged;

            // Row height and averaging are still taken over from an empty favourite; only the
            // chart building is skipped.
            if(fav.Charts.Count == 0)
            {
                //EMPTY FAV-TEMPLATE
                return;
            }

            FavTypes.Chart currentChart = fav.Charts[chartIdx];
            // A null chart entry ends the method with nothing dropped for this index.
            if(currentChart == null)
            {
                return;
            }
            // Only the first signal of the first diagram is placed here, and
            // CreateSignalsFromFavorites skips exactly that signal. The chart is expected to hold
            // at least one diagram with at least one signal.
            FavTypes.Diagram currentDiagram = fav.Charts[chartIdx].Diagrams[0];
            // A first signal with MeasId -1 takes the dummy-chart path: the dummy-chart button
            // handler is invoked with the favourite as sender, and no item is built or dropped for
            // this chart here.
            if (-1 == currentDiagram.Signals[0].MeasId)
            {
                createDummyChartButton_Click(fav, new EventArgs());
                return;
            }
            // newItem stays null unless one of the branches below finds data for the signal, and
            // only a non-null item is dropped at the end.
            ListViewItem newItem = null;
            FavTypes.Signal newSignal = currentDiagram.Signals[0];
            // The panel type string is matched case-sensitively, and a value that matches no case
            // leaves newItem null, so nothing is dropped.
            switch (currentChart.ChartPanelType)
            {
                    case "Analog":
                    case "Phasor":
                        {
                            // Only signals without formula parameters are rebuilt here; a formula
                            // signal leaves newItem null and the chart gets no first item from
                            // this method.
                            if (newSignal.FormulaParameters == null)//standard signal
                            {
                                // Each lookup fetches its list again through its callback. The
                                // first non-null result, in the order measurement, statistic,
                                // application result, decides the item; an id found in none of
                                // them yields no item.
                                IChartMeasurement data = GetMeasurementData(newSignal.MeasId);
                                IChartMeasurement stat = GetStatisticData(newSignal.MeasId);
                                IChartMeasurement appResult = GetAppResultData(newSignal.MeasId);

                                if (null != data)//measurement signal
                                {
                                    // The empty item is replaced at once by one with four columns:
                                    // name, channel type text, the multiplier followed by the
                                    // unit, and an empty column.
                                    newItem = new ListViewItem();
                                    //copy item
                                    newItem = new ListViewItem(new String[]{ 
                                            data.Name, ChannelTypeText.Of(data.ChannelType), data.Multiplier + data.UnitType.Unit, "" });

                                    //set tag data
                                    ListViewItemTagData newItemTagData = new ListViewItemTagData();
                                    newItemTagData.MeasurementId = newSignal.MeasId;
                                    newItemTagData.LoadedFromFavorites = true;
                                    // Analog panels map to line charts and Phasor panels to phasor
                                    // charts; the same mapping repeats in every measurement-like
                                    // branch below.
                                    if("Analog" == currentChart.ChartPanelType)
                                    {
                                        newItemTagData.ChartPanelType = ChartPanelType.LineChart;
                                    }
                                    else
                                    {
                                        newItemTagData.ChartPanelType = ChartPanelType.PhasorChart;
                                    }
                                    // FavMeasIdCount is set only on the first item built during a
                                    // load; later items leave it unset here.
                                    if (_isMeasCountSet == false)
                                    {
                                        newItemTagData.FavMeasIdCount = CalculateMeasCountForFav(fav);
                                        _isMeasCountSet = true; 
                                    }
                                    // RowOffset is the diagram's 0-based index inside its chart;
                                    // because this is always Diagrams[0], the value here is 0.
                                    newItemTagData.RowOffset = GetRowOffset(fav.Charts, currentChart, currentDiagram, newSignal);
                                    newItem.Tag = newItemTagData;

                                    //Name is mis-used to store "class type"
                                    newItem.Name = data.Class.ToString();
                                }
                                else if (null != stat)//statistics signal
                                {
                                    // Statistic items have three columns (name, channel type,
                                    // unit), with no multiplier and no fourth column, and are
                                    // tagged as class A.
                                    newItem = new ListViewItem();
                                    //copy item
                                    newItem = new ListViewItem(new String[]{ 
                                            stat.Name, ChannelTypeText.Of(stat.ChannelType), stat.UnitType.Unit });

                                    //set tag data
                                    ListViewItemTagData newItemTagData = new ListViewItemTagData();
                                    newItemTagData.MeasurementId = newSignal.MeasId;
                                    newItemTagData.LoadedFromFavorites = true;
                                    if ("Analog" == currentChart.ChartPanelType)
                                    {
                                        newItemTagData.ChartPanelType = ChartPanelType.LineChart;
                                    }
                                    else
                                    {
                                        newItemTagData.ChartPanelType = ChartPanelType.PhasorChart;
                                    }
                                    if (_isMeasCountSet == false)
                                    {
                                        newItemTagData.FavMeasIdCount = CalculateMeasCountForFav(fav);
                                        _isMeasCountSet = true;
                                    }
                                    newItemTagData.RowOffset = GetRowOffset(fav.Charts, currentChart, currentDiagram, newSignal);
                                    newItem.Tag = newItemTagData;
                                    newItem.Name = eChannelDataClass.CLASS_A.ToString();
                                }
                                else if(null != appResult)//av signal 
                                {
                                    // Application result items follow the statistic layout but are
                                    // tagged as class B.
                                    newItem = new ListViewItem();
                                    //copy item
                                    newItem = new ListViewItem(new String[]{ 
                                            appResult.Name, ChannelTypeText.Of(appResult.ChannelType), appResult.UnitType.Unit });

                                    //set tag data
                                    ListViewItemTagData newItemTagData = new ListViewItemTagData();
                                    newItemTagData.MeasurementId = newSignal.MeasId;
                                    newItemTagData.LoadedFromFavorites = true;
                                    if ("Analog" == currentChart.ChartPanelType)
                                    {
                                        newItemTagData.ChartPanelType = ChartPanelType.LineChart;
                                    }
                                    else
                                    {
                                        newItemTagData.ChartPanelType = ChartPanelType.PhasorChart;
                                    }
                                    if (_isMeasCountSet == false)
                                    {
                                        newItemTagData.FavMeasIdCount = CalculateMeasCountForFav(fav);
                                        _isMeasCountSet = true;
                                    }
                                    newItemTagData.RowOffset = GetRowOffset(fav.Charts, currentChart, currentDiagram, newSignal);
                                    newItem.Tag = newItemTagData;
                                    newItem.Name = eChannelDataClass.CLASS_B.ToString();
                                }
                            }
                            break;
                    }
                    case "VoltageStability":
                    {
                        //create signal for VS
                        INoseCurve data = _noseCurvesDataCallback(newSignal.MeasId);
                        if (null != data)
                        {
                            // Only the name column is filled; the other three columns stay null.
                            string[] itemData = { data.NoseCurveName, null, null, null };
                            newItem = new ListViewItem(itemData);

                            //set tag data
                            ListViewItemTagData itemTagData = new ListViewItemTagData();
                            itemTagData.NoseCurveId = newSignal.MeasId;
                            itemTagData.LoadedFromFavorites = true;
                            itemTagData.ChartPanelType = ChartPanelType.VoltageStabilityChart;
                            if (_isMeasCountSet == false)
                            {
                                itemTagData.FavMeasIdCount = CalculateMeasCountForFav(fav);
                                _isMeasCountSet = true;
                            }
                            // As in the measurement branches, this is the first diagram, so the
                            // offset is 0.
                            itemTagData.RowOffset = GetRowOffset(fav.Charts, currentChart,
                                currentDiagram, newSignal);
                            newItem.Tag = itemTagData;
                            newItem.Name = ChartPanelType.VoltageStabilityChart.ToString();
                        }
                        break;
                    }
                    case "PowerSwing":
                    {
                        //create signal for powerswing
                        {
                            // Power swing gets a fixed label and MeasurementId 0; the stored
                            // MeasId is not used for this item.
                            string[] itemData = { "Power swing overview", null, null, null };
                            newItem = new ListViewItem(itemData);

                            //set tag data
                            ListViewItemTagData itemTagData = new ListViewItemTagData();
                            itemTagData.MeasurementId = 0;
                            itemTagData.LoadedFromFavorites = true;
                            itemTagData.ChartPanelType = ChartPanelType.PowerSwingChart;
                            if (_isMeasCountSet == false)
                            {
                                itemTagData.FavMeasIdCount = CalculateMeasCountForFav(fav);
                                _isMeasCountSet = true;
                            }
                            itemTagData.RowOffset = GetRowOffset(fav.Charts, currentChart,
                                currentDiagram, newSignal);
                            newItem.Tag = itemTagData;
                            newItem.Name = ChartPanelType.PowerSwingChart.ToString();
                        }
                        break;
                    }
            }

            if (newItem != null)//new item
            {
                // The chart's first table row is the total number of diagrams in all earlier
                // charts (see GetRow). Column 0 of that row must hold a Panel for the cast to
                // succeed.
                int currentRow = GetRow(fav.Charts, currentChart);
                Panel currentPanel =
                    (Panel)_detailedChartTableLayoutPanel.GetControlFromPosition(0, currentRow);

                // Wrapping the item in a DataObject with Copy effects lets the ordinary drop
                // handler add it the same way as an item dragged by hand.
                DataObject itemData = new DataObject(newItem);
                DragEventArgs dropArgs = new DragEventArgs(
                    itemData, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);

                // The handler is called directly with the panel as sender, and no real drag
                // operation takes place.
                emptyPanel_DragDrop(currentPanel, dropArgs);
            }
        }

        private void CreateSignalsFromFavorites()
        {
            // Reads the chart at _chartCount - 1, so _chartCount must be at least 1 and no larger
            // than the number of charts in _favData when this runs.
            FavTypes.Chart currentChart = _favData.Charts[_chartCount - 1];

            foreach (FavTypes.Diagram currentDiagram in currentChart.Diagrams)
            {
                foreach (FavTypes.Signal currentSignal in currentDiagram.Signals)
                {
                    // Skips the first signal of the first diagram, which
                    // SetDetailedChartViewFavorites already dropped; every other signal of every
                    // diagram in this chart is placed here. IndexOf compares by equality and finds
                    // the first matching entry.
                    if ((currentChart.Diagrams.IndexOf(currentDiagram) == 0 &&
                         currentDiagram.Signals.IndexOf(currentSignal) == 0) == false)
                    {
                        ListViewItem newItem = null;
                        switch (currentChart.ChartPanelType)
                        {
                            case "Analog":
                            case "Phasor":
                                {
                                    // No FormulaParameters check is made here. The lookup order
                                    // measurement, statistic, application result decides the item,
                                    // as in SetDetailedChartViewFavorites.
                                    IChartMeasurement data = GetMeasurementData(currentSignal.MeasId);
                                    IChartMeasurement stat = GetStatisticData(currentSignal.MeasId);
                                    IChartMeasurement appResult = GetAppResultData(currentSignal.MeasId);

                                    if (null != data)//measurement signal
                                    {
                                        newItem = new ListViewItem(new String[] {
                                  data.Name, ChannelTypeText.Of(data.ChannelType), data.Multiplier + data.UnitType.Unit, "" });

                                        //set tag data
                                        ListViewItemTagData newItemTagData = new ListViewItemTagData();
                                        newItemTagData.MeasurementId = currentSignal.MeasId;
                                        newItemTagData.LoadedFromFavorites = true;
                                        if ("Analog" == currentChart.ChartPanelType)
                                        {
                                            newItemTagData.ChartPanelType = ChartPanelType.LineChart;
                                        }
                                        else
                                        {
                                            newItemTagData.ChartPanelType = ChartPanelType.PhasorChart;
                                        }
                                        if (_isMeasCountSet == false)
                                        {
                                            newItemTagData.FavMeasIdCount = CalculateMeasCountForFav(_favData);
                                            _isMeasCountSet = true;
                                        }
                                        // RowOffset is the current diagram's index within the
                                        // chart; for example, a signal in the third diagram gets
                                        // 2.
                                        newItemTagData.RowOffset = GetRowOffset(_favData.Charts, currentChart,
                                            currentDiagram, currentSignal);
                                        newItem.Tag = newItemTagData;

                                        //IMPORTANT: Name is mis-used to store "class type"
                                        newItem.Name = data.Class.ToString();
                                    }
                                    else if (null != stat)//statistics signal
                                    {
                                        newItem = new ListViewItem(new String[] {
                                        stat.Name, ChannelTypeText.Of(stat.ChannelType), stat.UnitType.Unit });

                                        //set tag data
                                        ListViewItemTagData newItemTagData = new ListViewItemTagData();
                                        newItemTagData.MeasurementId = currentSignal.MeasId;
                                        newItemTagData.LoadedFromFavorites = true;
                                        if ("Analog" == currentChart.ChartPanelType)
                                        {
                                            newItemTagData.ChartPanelType = ChartPanelType.LineChart;
                                        }
                                        else
                                        {
                                            newItemTagData.ChartPanelType = ChartPanelType.PhasorChart;
                                        }
                                        if (_isMeasCountSet == false)
                                        {
                                            newItemTagData.FavMeasIdCount = CalculateMeasCountForFav(_favData);
                                            _isMeasCountSet = true;
                                        }
                                        newItemTagData.RowOffset = GetRowOffset(_favData.Charts, currentChart,
                                            currentDiagram, currentSignal);
                                        newItem.Tag = newItemTagData;
                                        newItem.Name = eChannelDataClass.CLASS_A.ToString();
                                    }
                                    else if (null != appResult)//av signal 
                                    {
                                        newItem = new ListViewItem(new String[] {
                                        appResult.Name, ChannelTypeText.Of(appResult.ChannelType), appResult.UnitType.Unit });

                                        //set tag data
                                        ListViewItemTagData newItemTagData = new ListViewItemTagData();
                                        newItemTagData.MeasurementId = currentSignal.MeasId;
                                        newItemTagData.LoadedFromFavorites = true;
                                        if ("Analog" == currentChart.ChartPanelType)
                                        {
                                            newItemTagData.ChartPanelType = ChartPanelType.LineChart;
                                        }
                                        else
                                        {
                                            newItemTagData.ChartPanelType = ChartPanelType.PhasorChart;
                                        }
                                        if (_isMeasCountSet == false)
                                        {
                                            newItemTagData.FavMeasIdCount = CalculateMeasCountForFav(_favData);
                                            _isMeasCountSet = true;
                                        }
                                        newItemTagData.RowOffset = GetRowOffset(_favData.Charts, currentChart,
                                            currentDiagram, currentSignal);
                                        newItem.Tag = newItemTagData;
                                        newItem.Name = eChannelDataClass.CLASS_B.ToString();
                                    }
                                    break;
                                }
                            case "VoltageStability":
                                {
                                    //create signal for VS
                                    {
                                        // Nose curve items built here have a single name column,
                                        // no ChartPanelType set in their tag, and RowOffset fixed
                                        // at 0, which differs from the first-signal path.
                                        INoseCurve data = GetNoseCurveData(currentSignal.MeasId);
                                        if (null != data)
                                        {
                                            string[] itemData = { data.NoseCurveName };
                                            newItem = new ListViewItem(itemData);

                                            //set tag data
                                            ListViewItemTagData itemTagData = new ListViewItemTagData();
                                            itemTagData.NoseCurveId = currentSignal.MeasId;
                                            itemTagData.LoadedFromFavorites = true;
                                            if (_isMeasCountSet == false)
                                            {
                                                itemTagData.FavMeasIdCount = CalculateMeasCountForFav(_favData);
                                                _isMeasCountSet = true;
                                            }
                                            itemTagData.RowOffset = 0;
                                            newItem.Tag = itemTagData;
                                            newItem.Name = ChartPanelType.VoltageStabilityChart.ToString();
                                        }
                                    }
                                    break;
                                }
                            case "PowerSwing":
                                {
                                    //create signal for powerswing
                                    {
                                        // none needed for power swing since "full overview" is always shown
                                    }
                                    break;
                                }
                        }

                        if (newItem != null)//new item
                        {
                            // Every remaining signal of the chart is dropped on the same panel,
                            // the chart's first row, whichever diagram it belongs to; the diagram
                            // is carried only in RowOffset.
                            int currentRow = GetRow(_favData.Charts, currentChart);
                            Panel currentPanel =
                                (Panel)_detailedChartTableLayoutPanel.GetControlFromPosition(0, currentRow);

                            DataObject itemData = new DataObject(newItem);
                            DragEventArgs dropArgs = new DragEventArgs(
                                itemData, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);

                            emptyPanel_DragDrop(currentPanel, dropArgs);
                        }
                    }
                }
            }
            // Charts are placed one after another. The chart just finished is at _chartCount - 1,
            // so _chartCount is the 0-based index of the next one: with 3 charts and _chartCount
            // 2, index 2 is started, and with _chartCount 3 the load finishes.
            if (_chartCount < _favData.Charts.Count)
            {
                SetDetailedChartViewFavorites(_favData, _chartCount);
            }
            else
            {
                // After the last chart the table is shown, focused and scrolled back to the saved
                // vertical position.
                _detailedChartTableLayoutPanel.Show();
                _detailedChartTableLayoutPanel.Focus();
                // AutoScrollPosition is set with positive coordinates even though its getter
                // reports negative ones, so Math.Abs turns a stored value such as -240 into 240.
                _detailedChartTableLayoutPanel.AutoScrollPosition = new Point(0, Math.Abs(_favData.ScrollBarYPos));
            }
        }

        private void SetYAxisFavorites(SignalTable sigTable)
        {
            // A CurveInDiagram of 0 or less leaves the table unchanged. Otherwise the three
            // 1-based numbers select chart, diagram and signal; for example, 2, 1 and 3 read
            // Charts[1].Diagrams[0].Signals[2].
            if (sigTable.CurveInDiagram > 0)
            {
                FavTypes.Chart currentChart = _favData.Charts[sigTable.ChartInTable - 1];
                FavTypes.Diagram currentDiagram = currentChart.Diagrams[sigTable.DiagramInChart - 1];
                FavTypes.Signal currentSignal = currentDiagram.Signals[sigTable.CurveInDiagram - 1];

                // Min and max are copied for every axis mode, not only for manual.
                sigTable.YAxisMin = currentSignal.YAxis.Min;
                sigTable.YAxisMax = currentSignal.YAxis.Max;
                // The mode string is matched case-sensitively, so any other value, such as null or
                // "Manual", falls back to MAXIMIZED.
                switch (currentSignal.YAxis.AxisMode)
                {
                    case "maximized":
                        sigTable.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
                        break;
                    case "maximized_aligned":
                        sigTable.YAxisSetting = YAxisSettingsEnum.MAXIMIZED_ALIGNED;
                        break;
                    case "dynamic":
                        sigTable.YAxisSetting = YAxisSettingsEnum.DYNAMIC;
                        break;
                    case "dynamic_aligned":
                        sigTable.YAxisSetting = YAxisSettingsEnum.DYNAMIC_ALIGNED;
                        break;
                    case "manual":
                        sigTable.YAxisSetting = YAxisSettingsEnum.MANUAL;
                        break;
                    default:
                        sigTable.YAxisSetting = YAxisSettingsEnum.MAXIMIZED;
                        break;
                }
            }
        }

        private bool SetEnableState(SignalTable sigTable)
        {
            // Uses the table's 1-based chart and diagram numbers to find the favourite entry for
            // this curve.
            FavTypes.Chart currentChart = _favData.Charts[sigTable.ChartInTable - 1];
            FavTypes.Diagram currentDiagram = currentChart.Diagrams[sigTable.DiagramInChart - 1];
            FavTypes.Signal currentSignal;

            // A nose curve table appears as two curves per favourite signal, so the curve number
            // is halved to find it; curves 1 and 2 both map to signal 0, curves 3 and 4 to signal
            // 1.
            if (eChannelDataType.Nose == sigTable.CurveType)
            {
                currentSignal = currentDiagram.Signals[(sigTable.CurveInDiagram - 1) / 2];
            }
            else
            {
                currentSignal = currentDiagram.Signals[sigTable.CurveInDiagram - 1];
            }
            // Only reads and returns the stored flag; sigTable is not modified.
            return currentSignal.Enabled;
        }

        private bool SetAverageState(SignalTable sigTable)
        {
            // Same lookup as SetEnableState but without halving nose curve numbers, so curve 3
            // always maps to Signals[2].
            FavTypes.Chart currentChart = _favData.Charts[sigTable.ChartInTable - 1];
            FavTypes.Diagram currentDiagram = currentChart.Diagrams[sigTable.DiagramInChart - 1];
            FavTypes.Signal currentSignal = currentDiagram.Signals[sigTable.CurveInDiagram - 1];

            // Only reads and returns the stored averaging flag.
            return currentSignal.IsAveraged;
        }

        private void BuildValidFav(FavTypes.DetChartView fav)
        {
            // inner records whether the current pass removed something. Each pass removes at most
            // one signal and then breaks out of every enumeration, because changing a List while a
            // foreach walks it makes the enumerator throw; the do-while then starts a fresh pass,
            // until a pass removes nothing.
            bool inner;
            do
            {
                inner = false;
                foreach (FavTypes.Chart currentChart in fav.Charts)
                {
                    if (currentChart.Diagrams.Count > 0)
                    {
                        foreach (FavTypes.Diagram currentDiagram in currentChart.Diagrams)
                        {
                            if (currentDiagram.Signals.Count > 0)
                            {
                                foreach (FavTypes.Signal currentSignal in currentDiagram.Signals)
                                {
                                    // A signal is removed when its MeasId is neither -1 nor -2 and
                                    // none of the four lookups (measurement, nose curve,
                                    // statistic, application result) finds it. Each lookup fetches
                                    // its source again, so one pass makes up to four callback
                                    // calls per signal.
                                    if ((-1 != currentSignal.MeasId) &&
                                        (-2 != currentSignal.MeasId) &&
                                        (null == GetMeasurementData(currentSignal.MeasId)) &&
                                        (null == GetNoseCurveData(currentSignal.MeasId)) &&
                                        (null == GetStatisticData(currentSignal.MeasId)) &&
                                        (null == GetAppResultData(currentSignal.MeasId)))
                                    {
                                        currentDiagram.Signals.Remove(currentSignal);
                                        inner = true;
                                        break;
                                    }
                                    else if ((currentChart.ChartPanelType == "VoltageStability") &&
                                        (currentSignal.YAxis.Min == currentSignal.YAxis.Max) &&
                                        (currentSignal.YAxis.Max == 0))
                                    {
                                        // In a VoltageStability chart, a signal is also removed
                                        // when its Y axis min and max are both 0, even if its id
                                        // resolves.
                                        currentDiagram.Signals.Remove(currentSignal);
                                        inner = true;
                                        break;
                                    }
                                }
                                // A diagram is removed only when this pass emptied it; diagrams
                                // that had no signals from the start fail the Count check above
                                // and are kept.
                                if (currentDiagram.Signals.Count == 0)
                                {
                                    currentChart.Diagrams.Remove(currentDiagram);
                                }
                                if(inner)
                                {
                                    break;
                                }
                            }
                        }
                        // Likewise, a chart is removed only after a removal left it with no
                        // diagrams. For example, a chart whose only diagram holds one unknown id
                        // loses signal, diagram and chart in one pass, and the next pass finds
                        // nothing more.
                        if (currentChart.Diagrams.Count == 0)
                        {
                            fav.Charts.Remove(currentChart);
                        }
                        if (inner)
                        {
                            break;
                        }
                    }
                }
            } while(inner);
        }

        private int CalculateMeasCountForFav(FavTypes.DetChartView fav)
        {
            // Counts every signal in every diagram of every chart whose MeasId is not -1, so -2
            // entries, nose curves and power swing signals count too; for example, ids 7, -1 and
            // -2 give 2.
            int measCount = 0;
            foreach (FavTypes.Chart currentChart in fav.Charts)
            {
                foreach (FavTypes.Diagram currentDiagram in currentChart.Diagrams)
                {
                    foreach (FavTypes.Signal currentSignal in currentDiagram.Signals)
                    {
                        if (-1 != currentSignal.MeasId)
                        {
                            measCount++;
                        }
                    }
                }
            }
            return measCount;
        }

        private IChartMeasurement GetMeasurementData(long id)
        {
            // The measurement list is fetched again through the callback on each call and kept in
            // _measurementsList. The first entry whose ID equals id is returned, or null if none
            // matches.
            _measurementsList = _measurementsCallback();

            foreach (IChartMeasurement measurement in _measurementsList)
            {
                if (measurement.ID == id)
                {
                    return measurement;
                }
            }
            return null;
        }

        private INoseCurve GetNoseCurveData(long id)
        {
            // Passes the id straight to the nose curve callback and returns whatever it yields.
            return _noseCurvesDataCallback(id);
        }

        private IChartMeasurement GetStatisticData(long id)
        {
            // Same linear search as GetMeasurementData, over a freshly fetched statistics list
            // kept in _statisticsList.
            _statisticsList = _statisticsCallback();
            foreach (IChartMeasurement statistic in _statisticsList)
            {
                if (statistic.ID == id)
                {
                    return statistic;
                }
            }
            return null;
        }

        private IChartMeasurement GetAppResultData(long id)
        {
            // Same search again, over the application result list refreshed into _appResultList on
            // every call.
            _appResultList = _appResultsCallback();
            foreach (IChartMeasurement statistic in _appResultList)
            {
                if (statistic.ID == id)
                {
                    return statistic;
                }
            }
            return null;
        }

        private int GetRow(List<FavTypes.Chart> chartList, FavTypes.Chart chart)
        {
            // A chart's first row is the number of diagrams in all charts before it, one table row
            // per diagram; for example, charts with 2, 1 and 3 diagrams put the third chart at row
            // 3. A chart not in the list gets IndexOf -1, no chart comes before it, and the result
            // is row 0.
            int rowCount = 0;
            foreach (FavTypes.Chart chartInList in chartList)
            {
                if (chartList.IndexOf(chartInList) < chartList.IndexOf(chart))
                {
                    rowCount = rowCount + chartInList.Diagrams.Count;
                }
            }
            return rowCount;
        }

        private int GetRowOffset(List<FavTypes.Chart> chartList,
            FavTypes.Chart chart, FavTypes.Diagram diag, FavTypes.Signal sig)
        {
            // Returns the 0-based index of diag within the chart's diagram list, for example 1 for
            // its second diagram. It stays 0 when the chart is not in the list and becomes -1 when
            // diag is not in that chart.
            int rowOffset = 0;
            foreach (FavTypes.Chart chartInList in chartList)
            {
                if (chartList.IndexOf(chartInList) == chartList.IndexOf(chart))
                {
                    rowOffset = chartInList.Diagrams.IndexOf(diag);
                }
            }
            return rowOffset;
        }

        /// <summary>
        /// These setters store delegates supplied from outside, each replacing any earlier one;
        /// _formulaDataCallback is the one formulaDropBox_DragEnter calls to fetch function data.
        /// </summary>
        public void FormulaDataCallback(FormDataCallback fn)
        {
            _formulaDataCallback = fn;
        }

        public void FormulaMeasurementDataCallback(FormMeasurementDataCallback fn)
        {
            _formulaMeasurementDataCallback = fn;
        }

        public void FormulaUnitCallback(FormUnitCallback fn)
        {
            _formulaUnitCallback = fn;
        }

        public void FormulaNameValidCallback(FormNameValidCallback fn)
        {
            _formulaNameValidCallback = fn;
        }

        public void FormulaNameRemoveCallback(FormNameRemoveCallback fn)
        {
            _formulaNameRemoveCallback = fn;
        }

        private void formulaDropBox_DragEnter(object sender, DragEventArgs e)
        {
            // The effect starts as None, so any path that returns early or matches no rule below
            // refuses the drop.
            e.Effect = DragDropEffects.None;

            // Only the first item of the dragged selection is examined.
            ListView.SelectedListViewItemCollection draggedItems =
                (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));
            ListViewItem droppedItem = draggedItems[0];
            ListViewItemTagData droppedItemTagData = (ListViewItemTagData)droppedItem.Tag;

            //Not necessary, but nice to have ;-)
            if (droppedItemTagData.IsStatistic == true)
            {
                return;
            }

            // Only measurement items (line or phasor chart type) are accepted; formula, nose
            // curve and power swing items never are.
            if(ChartPanelType.LineChart == GetItemChartType(droppedItem) ||
                ChartPanelType.PhasorChart == GetItemChartType(droppedItem))
            {
                // Label and TextBox inputs follow the same rules. Each carries the function id in
                // its FormulaLabelTagData tag and its input index as its Name, so a control named
                // "2" is checked against TypeInfos[2].
                if (sender is System.Windows.Forms.Label)
                {
                    Label tempLabel = (System.Windows.Forms.Label)sender;
                    Panel tempPanel = (System.Windows.Forms.Panel)tempLabel.Parent;
                    FormulaLabelTagData tempLabelTagData = (FormulaLabelTagData)tempLabel.Tag;

                    IxFunctionData functionData = _formulaDataCallback(tempLabelTagData.FunctionId);

                    if (functionData != null)
                    {
                        // The Name is parsed as an integer using the view's culture info and must
                        // be a valid index into TypeInfos.
                        int currentInputIdx = Convert.ToInt32(tempLabel.Name, m_CultureInfo);

                        // A Digital input accepts any line or phasor item without checking its
                        // channel type or unit.
                        if (functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.Digital)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else if (functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.Phasor ||
                                 functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.PhasorOrValue)
                        {
                            // Phasor inputs need the channel type column (SubItems[1]) to read as
                            // phasor. The unit column (SubItems[2]) must also equal the input's
                            // unit, with "?" accepting any unit; for measurement items that column
                            // is the multiplier followed by the unit, so an input unit "kV"
                            // accepts "kV" but not "V".
                            if (ChannelTypeText.Of(eChannelDataType.Phasor) == droppedItem.SubItems[1].Text)
                            {
                                if (functionData.TypeInfos[currentInputIdx].Unit == "?" ||
                                    functionData.TypeInfos[currentInputIdx].Unit == droppedItem.SubItems[2].Text)
                                {
                                    e.Effect = DragDropEffects.Copy;
                                }
                            }
                        }
                        else if (functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.Analog ||
                                 functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.AnalogOrValue)
                        {
                            // Analog inputs only check that the channel type column reads as
                            // analog; the unit is not compared.
                            if (ChannelTypeText.Of(eChannelDataType.Analog) == droppedItem.SubItems[1].Text)
                            {
                                e.Effect = DragDropEffects.Copy;
                            }
                        }
                        else if ((functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.DigitalOrValue ||
                                 functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.DigitalValue) &&
                                 ChannelTypeText.Of(eChannelDataType.Digital) == droppedItem.SubItems[1].Text)
                        {
                            // DigitalOrValue and DigitalValue inputs need a digital channel type
                            // and a unit equal to the input's unit, or an input unit of "?".
                            if (functionData.TypeInfos[currentInputIdx].Unit == "?" ||
                                functionData.TypeInfos[currentInputIdx].Unit == droppedItem.SubItems[2].Text)
                            {
                                e.Effect = DragDropEffects.Copy;
                            }
                        }
                    }
                }
                else if (sender is System.Windows.Forms.TextBox)
                {
                    // Same rules as the Label branch, with the index and function id taken from
                    // the TextBox's own Name and Tag.
                    TextBox tempTextBox = (System.Windows.Forms.TextBox)sender;
                    
                    FormulaLabelTagData tempLabelTagData = (FormulaLabelTagData)tempTextBox.Tag;

                    IxFunctionData functionData = _formulaDataCallback(tempLabelTagData.FunctionId);

                    if (functionData != null)
                    {
                        int currentInputIdx = Convert.ToInt32(tempTextBox.Name, m_CultureInfo);

                        if (functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.Digital)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                        else if (functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.Phasor ||
                                 functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.PhasorOrValue)
                        {
                            if (ChannelTypeText.Of(eChannelDataType.Phasor) == droppedItem.SubItems[1].Text)
                            {
                                if (functionData.TypeInfos[currentInputIdx].Unit == "?" ||
                                    functionData.TypeInfos[currentInputIdx].Unit == droppedItem.SubItems[2].Text)
                                {
                                    e.Effect = DragDropEffects.Copy;
                                }
                            }
                        }
                        else if (functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.Analog ||
                                 functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.AnalogOrValue)
                        {
                            if (ChannelTypeText.Of(eChannelDataType.Analog) == droppedItem.SubItems[1].Text)
                            {
                                e.Effect = DragDropEffects.Copy;
                            }
                        }
                        else if (functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.DigitalOrValue ||
                            functionData.TypeInfos[currentInputIdx].Type == FormulaTypeEnum.DigitalValue)
                        {
                            if(ChannelTypeText.Of(eChannelDataType.Digital) == droppedItem.SubItems[1].Text)
                            {
                                if (functionData.TypeInfos[currentInputIdx].Unit == "?" ||
                                    functionData.TypeInfos[currentInputIdx].Unit == droppedItem.SubItems[2].Text)
                                {
                                    e.Effect = DragDropEffects.Copy;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
