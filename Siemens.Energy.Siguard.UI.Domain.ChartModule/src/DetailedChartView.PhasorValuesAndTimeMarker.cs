/*
 * Keeps the detailed view's COM chart controls in step with incoming measurements, a movable time
 * marker and limit settings. UpdatePhasorChart finds the signalList entry for a measurement id and
 * picks a sample. With the marker shown, that is the sample nearest the marker; otherwise it is
 * the newest sample. It then widens a symmetric axis when the magnitude grows, shares that range
 * with same-unit signals of the diagram and plots the point as a pointer. SetTimeMarker and
 * UpdateTimeMarker store _timeMarkerVisible, _currentTime and _oldTimeMarkerPos, which
 * UpdatePhasorChart, RefreshCharts and UpdateXAxis read later, so marker calls shape the next
 * updates. DrawLimitLine adds, moves or removes limit-line signals kept behind the measurement
 * curves of a diagram.
 */
using System.Collections.Generic;

using System.Windows.Forms;

using CTSCHARTLib_v02_01;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;

using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using System;
using System.Drawing;

using AxCTSCHARTLib_v02_01;


namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// Interaktion ist für DetailedChartView verfügbar.
    /// </summary>
    public partial class DetailedChartView : System.Windows.Forms.UserControl, IDetailedChartView
    {

        #region Flash graph of phasor object every refreshstep second

        /// <summary>
        /// Writes a new value in any relevant chart.
        /// </summary>
        /// <param name="id">Id of the measurement formula</param>
        /// <param name="measValues">Dataset received from measurement data provider</param>
        public Boolean UpdatePhasorChart(Int64 id, List<IxChannelData> measValues, double realtime, double cycletime, bool timemarkerMoved)
        {
            // Stays false unless a matching phasor entry reaches one of the four handled quality
            // cases below, so the caller can tell whether a sample was taken.
            Boolean retVal = false;

            try
            {
                AxCTSChart chart = null;
                TSDIAGRAM diagram = null;
                TSAXIS yAxis = null;
                TSSIGNAL signal = null;

                String unit = string.Empty;

                double yMin = 0;
                double yMax = 0;

                // Every entry is scanned and only those whose key equals id are processed; entries
                // of other ids are passed over.
                foreach (KeyValuePair<long, SignalTable> keyValuePair in signalList)
                {
                    if (keyValuePair.Key == id)
                    {
                        chart = keyValuePair.Value.Chart;
                        diagram = keyValuePair.Value.Diagram;
                        yAxis = keyValuePair.Value.YAxis;
                        signal = keyValuePair.Value.Signal;
                        yMin = keyValuePair.Value.YMin.GetValueOrDefault();
                        yMax = keyValuePair.Value.YMax.GetValueOrDefault();

                        // Only phasor curves that have a chart are drawn here; an entry with this
                        // id but another curve type is skipped.
                        if (chart != null && eChannelDataType.Phasor == keyValuePair.Value.CurveType)
                        {

                            // This inner handler catches only InvalidComObjectException, the error
                            // raised when a released COM chart object is used; any other exception
                            // reaches the outer handler.
                            try
                            {


                                // Two modes: with the time marker shown, the sample nearest
                                // _currentTime is drawn with no trail; otherwise the newest sample
                                // is drawn and may leave a trail.
                                if (_timeMarkerVisible)
                                {
                                    int closestindex = GetClosestTimestampIndex(_currentTime, measValues);
                                    IxChannelData measData = measValues[closestindex];
                                    // The nearest sample is only used if it lies within cycletime
                                    // + 2 of the marker, in the units of dTime. Example: cycletime
                                    // 20, marker 1000: a sample at 1021 (distance 21 ≤ 22) is
                                    // drawn, one at 1023 is not.
                                    if (Math.Abs(_currentTime - measData.dTime) <= cycletime + 2)
                                    {
                                        if (yAxis != null && signal != null)
                                        {
                                            // A disabled signal only has its points cleared here;
                                            // its axis is not rescaled.
                                            if (signal.Enable)
                                            {
                                                //updateing Axis if its value is higher than axis end.
                                                if (keyValuePair.Value.MaxValueInPhasorSignal < Math.Abs(measData.Value))
                                                {
                                                    // The axis only grows: MaxValueInPhasorSignal keeps
                                                    // the largest magnitude seen and the range is set to
                                                    // ±5% above it. Example: magnitude 200 gives End 210
                                                    // and Begin -210, stored in YAxisMax and YAxisMin as
                                                    // well.
                                                    keyValuePair.Value.MaxValueInPhasorSignal = Math.Abs(measData.Value);
                                                    yAxis.End = keyValuePair.Value.MaxValueInPhasorSignal * 1.05;
                                                    yAxis.Begin = -yAxis.End;
                                                    keyValuePair.Value.YAxisMax = yAxis.End;
                                                    keyValuePair.Value.YAxisMin = yAxis.Begin;

                                                    // When this entry's unit matches the unit
                                                    // GetUnitFirstPhasor returns for the diagram, the
                                                    // chart's horizontal range is set to the same
                                                    // numbers as the y axis.
                                                    if (GetUnitFirstPhasor(diagram) == keyValuePair.Value.Unit)
                                                    {
                                                        chart.XBegin = chart.XMin = yAxis.Begin;
                                                        chart.XEnd = chart.XMax = yAxis.End;
                                                    }

                                                    // _curveCount is read by row and cast to Int32;
                                                    // sharing the range is only needed when the row
                                                    // holds more than one curve.
                                                    if (((Int32)_curveCount[keyValuePair.Value.Row]) > 1)
                                                    {
                                                        foreach (KeyValuePair<long, SignalTable> searchKeyPair in signalList)
                                                        {
                                                            // Partners are entries with a non-negative key in
                                                            // the same diagram, with their own signal and axis,
                                                            // whose y axis has the same unit as this one.
                                                            if (-1 < searchKeyPair.Key && diagram == searchKeyPair.Value.Diagram &&
                                                                (null != searchKeyPair.Value.Signal) && (signal != searchKeyPair.Value.Signal)
                                                                && (null != searchKeyPair.Value.YAxis) && yAxis.Unit == searchKeyPair.Value.YAxis.Unit)
                                                            {
                                                                // Three cases. If the partner's peak is lower, it
                                                                // takes this axis range. If it is enabled and at
                                                                // least as high, this axis widens to cover its
                                                                // stored range. If it is disabled, it is forced to
                                                                // this range whatever its peak.
                                                                if (searchKeyPair.Value.MaxValueInPhasorSignal < keyValuePair.Value.MaxValueInPhasorSignal)
                                                                {
                                                                    searchKeyPair.Value.MaxValueInPhasorSignal = keyValuePair.Value.MaxValueInPhasorSignal;
                                                                    searchKeyPair.Value.YAxis.End = yAxis.End;
                                                                    searchKeyPair.Value.YAxis.Begin = -yAxis.End;
                                                                    searchKeyPair.Value.YAxisMax = yAxis.End;
                                                                    searchKeyPair.Value.YAxisMin = yAxis.Begin;
                                                                }
                                                                else if (searchKeyPair.Value.Signal.Enable)
                                                                {
                                                                    // Example: this axis ±210 (peak 200), enabled
                                                                    // partner with peak 300 and stored range ±315: this
                                                                    // axis becomes ±315, while this entry's YAxisMax
                                                                    // stays 210 and its peak stays 200.
                                                                    yAxis.Begin = Math.Min(yAxis.Begin, searchKeyPair.Value.YAxisMin);
                                                                    yAxis.End = Math.Max(yAxis.End, searchKeyPair.Value.YAxisMax);
                                                                }
                                                                else
                                                                {
                                                                    searchKeyPair.Value.YAxis.End = yAxis.End;
                                                                    searchKeyPair.Value.YAxis.Begin = -yAxis.End;
                                                                    searchKeyPair.Value.YAxisMax = yAxis.End;
                                                                    searchKeyPair.Value.YAxisMin = yAxis.Begin;
                                                                }

                                                                // Repeated inside the loop so the chart's x range
                                                                // follows yAxis after a partner may have widened it.
                                                                if (GetUnitFirstPhasor(diagram) == keyValuePair.Value.Unit)
                                                                {
                                                                    chart.XBegin = chart.XMin = yAxis.Begin;
                                                                    chart.XEnd = chart.XMax = yAxis.End;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                //set Invisible if deactivated diagram
                                                signal.ClearAll();
                                            }
                                        }


                                        // Maps the real part from the y-axis scale to the chart's
                                        // x scale. Example: Real 100 with yAxis.End 210 and
                                        // chart.XEnd 210 gives x = 100. With chart.XEnd 315, as
                                        // set by a wider same-unit axis, it gives 150.
                                        double x = (measData.Real / yAxis.End) * chart.XEnd;

                                        // Quality decides the drawing. NO_ERROR draws one point
                                        // with no trail. PMU_ERROR only clears. DATA_INVALID_ERROR
                                        // draws the point plus an invalid mark at x.
                                        // FILLING_DUMMY_DATA leaves the chart as it is. Any other
                                        // value leaves retVal false.
                                        switch (measData.Quality)
                                        {
                                            case eChannelDataQualityEnum.NO_ERROR:
                                                signal.ClearAll();
                                                signal.DrawPointerTrail(0);
                                                signal.SetData(1, x, measData.Imag);
                                                retVal = true;
                                                break;

                                            case eChannelDataQualityEnum.PMU_ERROR:
                                                signal.ClearAll();
                                                retVal = true;
                                                break;
                                            case eChannelDataQualityEnum.DATA_INVALID_ERROR:
                                                signal.ClearAll();
                                                signal.DrawPointerTrail(0);
                                                signal.SetData(1, x, measData.Imag);
                                                signal.AddInvalidX(x);
                                                signal.DrawInvalidX(x);
                                                retVal = true;
                                                break;
                                            case eChannelDataQualityEnum.FILLING_DUMMY_DATA:
                                                retVal = true;
                                                break;
                                        }
                                        // Only the marker mode refreshes here; in live mode phasor
                                        // charts are redrawn by RefreshCharts, which skips them
                                        // only while the marker is shown.
                                        chart.Refresh();

                                    }
                                    else if (timemarkerMoved)
                                    {
                                        signal.ClearAll();
                                        chart.Refresh();
                                    }
                                }
                                else
                                {
                                    // The newest sample is taken as the last in the list; with an
                                    // empty list the index is -1 and the indexer throws, which the
                                    // outer handler rethrows.
                                    int lastindex = measValues.Count - 1;
                                    IxChannelData measData = measValues[lastindex];

                                    // The sample must be within cycletime + 2 of realtime; because
                                    // of the short-circuit, SendValueToChart is only called for
                                    // samples that pass that check.
                                    if (Math.Abs(realtime - measData.dTime) <= cycletime + 2 && SendValueToChart(signal, measData.Time))
                                    {

                                        // The same rescaling and sharing as in the marker branch,
                                        // here guarded only by the yAxis check.
                                        if (yAxis != null)
                                        {
                                            if (signal.Enable)
                                            {
                                                //updateing Axis if its value is higher than axis end.
                                                if (keyValuePair.Value.MaxValueInPhasorSignal < Math.Abs(measData.Value))
                                                {
                                                    keyValuePair.Value.MaxValueInPhasorSignal = Math.Abs(measData.Value);
                                                    yAxis.End = keyValuePair.Value.MaxValueInPhasorSignal * 1.05;
                                                    yAxis.Begin = -yAxis.End;
                                                    keyValuePair.Value.YAxisMax = yAxis.End;
                                                    keyValuePair.Value.YAxisMin = yAxis.Begin;

                                                    if (GetUnitFirstPhasor(diagram) == keyValuePair.Value.Unit)
                                                    {
                                                        chart.XBegin = chart.XMin = yAxis.Begin;
                                                        chart.XEnd = chart.XMax = yAxis.End;
                                                    }

                                                    if (((Int32)_curveCount[keyValuePair.Value.Row]) > 1)
                                                    {
                                                        foreach (KeyValuePair<long, SignalTable> searchKeyPair in signalList)
                                                        {
                                                            if (-1 < searchKeyPair.Key && diagram == searchKeyPair.Value.Diagram &&
                                                                (null != searchKeyPair.Value.Signal) && (signal != searchKeyPair.Value.Signal)
                                                                && (null != searchKeyPair.Value.YAxis) && yAxis.Unit == searchKeyPair.Value.YAxis.Unit)
                                                            {
                                                                if (searchKeyPair.Value.MaxValueInPhasorSignal < keyValuePair.Value.MaxValueInPhasorSignal)
                                                                {
                                                                    searchKeyPair.Value.MaxValueInPhasorSignal = keyValuePair.Value.MaxValueInPhasorSignal;
                                                                    searchKeyPair.Value.YAxis.End = yAxis.End;
                                                                    searchKeyPair.Value.YAxis.Begin = -yAxis.End;
                                                                    searchKeyPair.Value.YAxisMax = yAxis.End;
                                                                    searchKeyPair.Value.YAxisMin = yAxis.Begin;
                                                                }
                                                                else if (searchKeyPair.Value.Signal.Enable)
                                                                {
                                                                    yAxis.Begin = Math.Min(yAxis.Begin, searchKeyPair.Value.YAxisMin);
                                                                    yAxis.End = Math.Max(yAxis.End, searchKeyPair.Value.YAxisMax);
                                                                }
                                                                else
                                                                {
                                                                    searchKeyPair.Value.YAxis.End = yAxis.End;
                                                                    searchKeyPair.Value.YAxis.Begin = -yAxis.End;
                                                                    searchKeyPair.Value.YAxisMax = yAxis.End;
                                                                    searchKeyPair.Value.YAxisMin = yAxis.Begin;
                                                                }

                                                                if (GetUnitFirstPhasor(diagram) == keyValuePair.Value.Unit)
                                                                {
                                                                    chart.XBegin = chart.XMin = yAxis.Begin;
                                                                    chart.XEnd = chart.XMax = yAxis.End;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                //set Invisible if deactivated diagram
                                                signal.ClearAll();
                                            }
                                        }


                                        // Same mapping of the real part onto the chart's x scale
                                        // as in the marker branch.
                                        double x = (measData.Real / yAxis.End) * chart.XEnd;

                                        switch (measData.Quality)
                                        {
                                            case eChannelDataQualityEnum.NO_ERROR:
                                                signal.ClearAll();
                                                if (phasorTrailData.Enabled)
                                                {
                                                    // The trail length comes from getTrailPointsNumber,
                                                    // given the configured trail seconds, this sample's
                                                    // time and the time of the last drawn sample.
                                                    signal.DrawPointerTrail(getTrailPointsNumber(phasorTrailData.Seconds, measData.Time, keyValuePair.Value.LastTimestamp));
                                                }
                                                else
                                                {
                                                    signal.DrawPointerTrail(0);
                                                }
                                                signal.SetData(1, x, measData.Imag);
                                                retVal = true;
                                                break;

                                            case eChannelDataQualityEnum.PMU_ERROR:
                                                signal.ClearAll();
                                                retVal = true;
                                                break;
                                            case eChannelDataQualityEnum.DATA_INVALID_ERROR:
                                                signal.ClearAll();
                                                if (phasorTrailData.Enabled)
                                                {
                                                    signal.DrawPointerTrail(getTrailPointsNumber(phasorTrailData.Seconds, measData.Time, keyValuePair.Value.LastTimestamp));
                                                }
                                                else
                                                {
                                                    signal.DrawPointerTrail(0);
                                                }
                                                signal.SetData(1, x, measData.Imag);
                                                signal.AddInvalidX(x);
                                                signal.DrawInvalidX(x);
                                                retVal = true;
                                                break;
                                            case eChannelDataQualityEnum.FILLING_DUMMY_DATA:
                                                retVal = true;
                                                break;
                                        }

                                        // Stored after drawing, for every handled or unhandled
                                        // quality, so the next call's trail length is based on
                                        // this sample's time.
                                        keyValuePair.Value.LastTimestamp = measData.Time;
                                    }
                                }

                                // After either mode, the limit lines of this entry are redrawn
                                // once when workspaceList has an entry with this id on the same
                                // chart. Phasor limit circles depend on YAxis.End and chart.XEnd,
                                // which the rescaling above can change.
                                foreach (KeyValuePair<int, LimitInfoViewData> keyValuePair2 in workspaceList)
                                {
                                    if (id == keyValuePair2.Value.Id && chart == keyValuePair2.Value.Chart)
                                    {
                                        ReDrawLimitLine(keyValuePair.Value);
                                        break;
                                    }
                                }
                            }
                            catch (System.Runtime.InteropServices.InvalidComObjectException comObjectException)
                            {
                                // A released chart only ends the work on this entry; the scan goes
                                // on with the next entry.
                                System.Diagnostics.Trace.Assert(true, comObjectException.Message, "Exception during CTS chart update.");
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other error is rethrown as a new Exception with the original message and the
                // original's inner exception.
                System.Diagnostics.Trace.Assert(false, ex.Message);
                throw new System.Exception(ex.Message, ex.InnerException);
            }

            return retVal;
        }
        /// <summary>
        /// Updates all charts.
        /// </summary>
        public void RefreshCharts()
        {
            // Refreshes every chart except phasor charts while the marker is shown; those are
            // refreshed by UpdatePhasorChart in marker mode.
            try
            {
                foreach (ChartTable chartTable in chartList)
                {
                    if (chartTable.CurveType != eChannelDataType.Phasor || !_timeMarkerVisible)
                        chartTable.Chart.Refresh();
                }
            }
            catch (InvalidOperationException exception)
            {
                // An InvalidOperationException stops the loop and is logged as a warning, so
                // charts after it are not refreshed on this call.
                ErrorInfoLog.LogException(exception, System.Diagnostics.TraceEventType.Warning);
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException comObjectException)
            {
                System.Diagnostics.Trace.Assert(true, comObjectException.Message, "Exception during CTS chart update.");
            }
        }

        /// <summary>
        /// Updates the visible area of all charts.
        /// </summary>
        /// <param name="XBegin">Begin of the visible area.</param>
        /// <param name="XEnd">End of the visible area.</param>
        public void UpdateXAxis(double XBegin, double XEnd)
        {
            try
            {
                // The window is stored even for charts the loop below skips.
                _chartTimeBegin = XBegin;
                _chartTimeEnd = XEnd;
                foreach (KeyValuePair<long, SignalTable> keyValuePair in signalList)
                {
                    // Only analog and digital charts with one diagram and at most one curve in it
                    // are moved; SetTimeMarker and UpdateTimeMarker use the same filter.
                    if (eChannelDataType.Analog == keyValuePair.Value.CurveType || eChannelDataType.Digital == keyValuePair.Value.CurveType)
                    {
                        if (1 == keyValuePair.Value.DiagramInChart && 1 >= keyValuePair.Value.CurveInDiagram)
                        {
                            AxCTSChart currentChart = keyValuePair.Value.Chart;

                            try
                            {
                                if (currentChart != null)
                                {
                                    // The second cursor moves only on a pure pan, where both
                                    // window ends shift by exactly the same amount. It moves by
                                    // the distance the marker moved since the last
                                    // UpdateTimeMarker. Example: window 10..20 to 15..25, marker
                                    // 16 to 18: cursor 2 moves by +2.
                                    if (true == currentChart.Cursor2Enabled && currentChart.XBegin - XBegin == currentChart.XEnd - XEnd)
                                    {
                                        currentChart.Cursor2XValue += (currentChart.Cursor1XValue - _oldTimeMarkerPos);
                                    }

                                    // Both the shown range and the min/max limits are set to the
                                    // same window.
                                    currentChart.XBegin = XBegin;
                                    currentChart.XEnd = XEnd;

                                    currentChart.XMin = XBegin;
                                    currentChart.XMax = XEnd;
                                    currentChart.Refresh();
                                }
                            }
                            catch (System.Runtime.InteropServices.InvalidComObjectException comObjectException)
                            {
                                System.Diagnostics.Trace.Assert(false, comObjectException.Message, "Exception during CTS chart update.");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same rethrow as in UpdatePhasorChart: a new Exception with the original message
                // and inner exception.
                System.Diagnostics.Trace.Assert(false, ex.Message);
                throw new System.Exception(ex.Message, ex.InnerException);
            }

        }


        /// <summary>
        /// Shows or hides the time marker within the detailed charts.
        /// </summary>
        /// <param name="timeMarkerVisible">true: show, false: hide.</param>
        public void SetTimeMarker(Boolean timeMarkerVisible)
        {
            // Stored before the loop, because UpdatePhasorChart and RefreshCharts read this flag
            // for charts the loop does not touch.
            _timeMarkerVisible = timeMarkerVisible;
            foreach (KeyValuePair<long, SignalTable> keyValuePair in signalList)
            {
                if (eChannelDataType.Analog == keyValuePair.Value.CurveType || eChannelDataType.Digital == keyValuePair.Value.CurveType)
                {
                    if (1 == keyValuePair.Value.DiagramInChart && 1 >= keyValuePair.Value.CurveInDiagram)
                    {
                        AxCTSChart currentChart = keyValuePair.Value.Chart;

                        try
                        {
                            if (null != currentChart)
                            {
                                // Showing the cursor places it at the last stored marker time, so
                                // a marker set while hidden appears at the right place.
                                currentChart.Cursor1Enabled = _timeMarkerVisible;
                                currentChart.Cursor1XValue = _currentTime;
                                // The timestamp drawing state of each touched entry is reset to
                                // false and 0 whenever visibility is set.
                                keyValuePair.Value.IsTimestampDraw = false;
                                keyValuePair.Value.LastTimestampDraw = 0;
                            }
                        }
                        catch (System.Runtime.InteropServices.InvalidComObjectException comObjectException)
                        {
                            System.Diagnostics.Trace.Assert(false, comObjectException.Message, "Exception during CTS chart update.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the time marker within the detailed charts.
        /// </summary>
        /// <param name="currentTime">Time cordinate of the time marker.</param>
        public void UpdateTimeMarker(Double currentTime)
        {

            // The previous position must be saved before it is overwritten; UpdateXAxis uses the
            // difference to move the second cursor along with the marker.
            _oldTimeMarkerPos = _currentTime;
            _currentTime = currentTime;
            // While hidden, only the stored time changes; SetTimeMarker later places the cursor at
            // it.
            if (_timeMarkerVisible)
            {
                foreach (KeyValuePair<long, SignalTable> keyValuePair in signalList)
                {
                    if (eChannelDataType.Analog == keyValuePair.Value.CurveType || eChannelDataType.Digital == keyValuePair.Value.CurveType)
                    {
                        if (1 == keyValuePair.Value.DiagramInChart && 1 >= keyValuePair.Value.CurveInDiagram)
                        {
                            AxCTSChart currentChart = keyValuePair.Value.Chart;

                            try
                            {
                                if (null != currentChart)
                                {
                                    // Each matching chart gets its cursor moved and is redrawn at
                                    // once.
                                    keyValuePair.Value.Chart.Cursor1XValue = currentTime;
                                    keyValuePair.Value.Chart.Refresh();
                                }
                            }
                            catch (System.Runtime.InteropServices.InvalidComObjectException comObjectException)
                            {
                                System.Diagnostics.Trace.Assert(false, comObjectException.Message, "Exception during CTS chart update.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Limit lines are extra signals after the measurement curves of a diagram, each tracked by
        /// a SignalLimitTable holding its limit type and 1-based diagram signal number. NewState
        /// with ValueChanged false adds a line. NewState with ValueChanged true moves an existing
        /// line. NewState false removes one.
        /// </summary>
        public void DrawLimitLine(NewLimitData limitData)
        {
            AxCTSChart chart = null;
            TSDIAGRAM diagram = null;
            TSSIGNAL signal = null;
            foreach (KeyValuePair<long, SignalTable> keyValuePairSignal in signalList)
            {
                if (keyValuePairSignal.Key == limitData.MeasurementID)
                {
                    foreach (KeyValuePair<Int32, LimitInfoViewData> keyValuePairLimit in workspaceList)
                    {
                        // Only the first workspace entry whose chart matches is handled; the break
                        // after the refresh ends the search for this signal entry.
                        if (keyValuePairSignal.Value.Chart == keyValuePairLimit.Value.Chart)
                        {
                            chart = keyValuePairSignal.Value.Chart;
                            diagram = keyValuePairSignal.Value.Diagram;

                            if (limitData.NewState)
                            {
                                if (!limitData.ValueChanged)
                                {
                                    //add new max/min

                                    //Increase DiagramNum of signal.
                                    diagram.NumSignals += 1;

                                    // NumSignals is raised first, so the new count is the 1-based
                                    // number of the new last signal. Signals takes a 0-based
                                    // index, hence the -1. Example: 2 signals gives number 3 and
                                    // slot 2.
                                    SignalLimitTable signalTable = new SignalLimitTable(diagram.NumSignals, limitData.LimitType);
                                    keyValuePairSignal.Value.SignalLimitList.Add(signalTable);

                                    signalTable.LimitValue = limitData.NewValue;

                                    // create new diagramsignal for line

                                    signal = diagram.Signals((short)(diagram.NumSignals - 1));


                                    //clean signal

                                    signal.ClearAll();
                                    // The line gets no visible name, width 1 and the measurement
                                    // axis's unit, so it is drawn against the same y axis as the
                                    // curve.
                                    signal.ShowName = false;
                                    signal.Type = 1;
                                    signal.Color = 0x00000000;
                                    signal.LineStyle = 1;
                                    signal.LineWidth = 1;
                                    signal.YUnit = keyValuePairSignal.Value.YAxis.Unit;

                                    // Each limit type gets its own name; any other type leaves the
                                    // name unset.
                                    switch (limitData.LimitType)
                                    {
                                        case eLimitType.LOW_3:
                                            signal.Name = "Min3";
                                            break;

                                        case eLimitType.LOW_2:
                                            signal.Name = "Min2";
                                            break;

                                        case eLimitType.LOW_1:
                                            signal.Name = "Min1";
                                            break;

                                        case eLimitType.HIGH_1:
                                            signal.Name = "Max1";
                                            break;

                                        case eLimitType.HIGH_2:
                                            signal.Name = "Max2";
                                            break;

                                        case eLimitType.HIGH_3:
                                            signal.Name = "Max3";
                                            break;
                                    }
                                }
                                else
                                {
                                    // Moving a line reuses the first stored limit of the same
                                    // type: its points are cleared and its value updated before
                                    // the new points are set below.
                                    foreach (SignalLimitTable signalLimit in keyValuePairSignal.Value.SignalLimitList)
                                    {
                                        if (signalLimit.LimitType == limitData.LimitType)
                                        {
                                            signal = diagram.Signals((short)(signalLimit.DiagramSignalNumber - 1));
                                            signal.ClearAll();
                                            signalLimit.LimitValue = limitData.NewValue;
                                            break;
                                        }
                                    }
                                }

                                //add new curvepoints after signalinformations

                                if (eChannelDataType.Analog == keyValuePairSignal.Value.CurveType || eChannelDataType.Digital == keyValuePairSignal.Value.CurveType)
                                {
                                    // A horizontal line needs only two points, from time 0 to
                                    // 1.0e99, at the limit level.
                                    signal.SetValue(0.0, limitData.NewValue);
                                    signal.SetValue(1.0e99, limitData.NewValue);
                                }
                                else if (eChannelDataType.Phasor == keyValuePairSignal.Value.CurveType)
                                {
                                    // A phasor limit is a circle of radius NewValue made from 40
                                    // points, spaced π/20 apart. The angle starts at the top (x 0,
                                    // y r) and ends at 39π/20, and x is scaled like a sample's
                                    // real part. Example: r 100, End 210, XEnd 210, index 10 gives
                                    // x 100, y ≈ 0.
                                    for (Int32 pointIndex = 0; pointIndex < 40; pointIndex++)
                                    {
                                        double xValue = (limitData.NewValue * Math.Sin(0.15707963267948966 * pointIndex ) / keyValuePairSignal.Value.YAxis.End) * chart.XEnd;
                                        double yValue = limitData.NewValue * Math.Cos(0.15707963267948966 * pointIndex);

                                        signal.SetValue(xValue, yValue);
                                    }
                                }
                            }
                            else
                            {
                                // Removing clears the line, drops its table and shifts every later
                                // signal down one slot. The break right after the shift keeps the
                                // foreach from going on over the changed list.
                                foreach (SignalLimitTable signalLimit in keyValuePairSignal.Value.SignalLimitList)
                                {
                                    if (signalLimit.LimitType == limitData.LimitType)
                                    {
                                        // find signal to delete and delete it properly... copy every signal from higer sig
                                        ((TSSIGNAL)diagram.Signals((short)(signalLimit.DiagramSignalNumber - 1))).ClearAll();
                                        keyValuePairSignal.Value.SignalLimitList.Remove(signalLimit);

                                        // reduce numSignal...
                                        for (int signalNumber = signalLimit.DiagramSignalNumber; signalNumber < diagram.NumSignals; signalNumber++)
                                        {
                                            ((TSSIGNAL)diagram.Signals((short)(signalNumber - 1))).ClearAll();

                                            
                                            // Slot signalNumber-1 takes the contents of slot
                                            // signalNumber. Example: 4 signals and number 2
                                            // removed: slot 2 goes to 1, then slot 3 goes to 2,
                                            // and the count becomes 3.
                                            if (eChannelDataType.Analog == keyValuePairSignal.Value.CurveType || eChannelDataType.Digital == keyValuePairSignal.Value.CurveType)
                                            {
                                                ((TSSIGNAL)diagram.Signals((short)(signalNumber - 1))).SetValue(0.0, ((TSSIGNAL)diagram.Signals((short)signalNumber)).GetValue(0.0));
                                                ((TSSIGNAL)diagram.Signals((short)(signalNumber - 1))).SetValue(1.0e99, ((TSSIGNAL)diagram.Signals((short)signalNumber)).GetValue(0.0));
                                            }
                                            else if (eChannelDataType.Phasor == keyValuePairSignal.Value.CurveType)
                                            {
                                                for (Int32 pointIndex = 0; pointIndex < 40; pointIndex++)
                                                {
                                                    // The level of the moved line is read back from the
                                                    // next signal at x 0 and the circle is rebuilt from
                                                    // it with the same 40-point pattern.
                                                    double xValue = (((TSSIGNAL)diagram.Signals((short)signalNumber)).GetValue(0.0) * Math.Sin(0.15707963267948966 * pointIndex) / keyValuePairSignal.Value.YAxis.End) * chart.XEnd;
                                                    double yValue = ((TSSIGNAL)diagram.Signals((short)signalNumber)).GetValue(0.0) * Math.Cos(0.15707963267948966 * pointIndex);

                                                    ((TSSIGNAL)diagram.Signals((short)(signalNumber - 1))).SetValue(xValue, yValue);
                                                }
                                            }
                                            ((TSSIGNAL)diagram.Signals((short)(signalNumber - 1))).Name = ((TSSIGNAL)diagram.Signals((short)signalNumber)).Name;


                                            foreach (SignalLimitTable searchLimitSignal in keyValuePairSignal.Value.SignalLimitList)
                                            {
                                                // The table that pointed at the moved signal, number
                                                // signalNumber+1, is renumbered to signalNumber so
                                                // it matches the new slot.
                                                if ((signalNumber + 1) == searchLimitSignal.DiagramSignalNumber)
                                                {
                                                    searchLimitSignal.DiagramSignalNumber = signalNumber;
                                                    break;
                                                }
                                            }
                                        }
                                        // The count drops once after the shift, so the old last
                                        // slot falls outside the diagram's signals.
                                        diagram.NumSignals -= 1;

                                        break;
                                    }
                                }
                            }
                            // Redrawn once for the first matching workspace entry, so the change
                            // becomes visible.
                            chart.Refresh();
                            // The chart is redrawn once for the first matching workspace entry, so
                            // the change becomes visible.
                            break;
                        }
                    }
                }
            }

        }
    }
        #endregion

    

}
