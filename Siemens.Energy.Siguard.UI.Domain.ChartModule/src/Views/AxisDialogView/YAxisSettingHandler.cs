/*
 * Sets the value ranges of chart y-axes for signals held as key/SignalTable pairs, and stores the
 * resulting limits back into those tables. ReadDataFromYAxisList and WriteDataToYAxisList keep a
 * list of last-used axis settings: writing appends an entry, and reading copies the newest entry
 * with the same key into the current table and then removes that entry. SetYAxis pairs the entries
 * of signalList with those of newSigList by signal reference. It computes a data range over each
 * chart's visible x window, pads that range by curve type and mode, and shares it with other
 * signals that use the same diagram and unit. SetPhasorAxis builds symmetric axes from the
 * magnitude of one data point per signal, and SetSwingAxis sets fixed ranges. The searchKey field
 * is state shared between ReadDataFromYAxisList and the FindKey predicate.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using AxCTSCHARTLib_v02_01;
using CTSCHARTLib_v02_01;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.AxisDialogView
{
    /// <summary>
    /// Provides methods for handling the settings of the y-axes.
    /// </summary>
    public class YAxisSettingHandler
    {
        /// <summary>
        /// Key that FindKey compares against. ReadDataFromYAxisList sets it immediately before
        /// searching, so concurrent reads on one instance would share this value.
        /// </summary>
        private long searchKey = 0;

        /// <summary>
        /// Passed to Convert.ToInt32 when entries of the curves list are read, so that string
        /// entries are parsed the same way regardless of the current thread culture.
        /// </summary>
        private CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// The constructor does nothing; both fields keep their initial values.
        /// </summary>
        public YAxisSettingHandler()
        {
        }

        /// <summary>
        /// Reads the data from YAxisList
        /// </summary>
        internal void ReadDataFromYAxisList(
             List<KeyValuePair<long, SignalTable>> yAxisList, KeyValuePair<long, SignalTable> kvp
            )
        {
            // This must be assigned before FindLast runs, because FindKey reads it for every list
            // element.
            searchKey = kvp.Key;

            // FindLast returns the newest matching entry, because WriteDataToYAxisList appends.
            // When no entry matches it returns default(KeyValuePair), whose Value is null; the
            // check below relies on this.
            KeyValuePair<long, SignalTable> kvpYAxis = yAxisList.FindLast(FindKey);
            if (kvpYAxis.Value != null)
            {
                // Only the stored limits and the mode are restored; YMin and YMax of the current
                // table are left as they are.
                kvp.Value.YAxisMin = kvpYAxis.Value.YAxisMin;
                kvp.Value.YAxisMax = kvpYAxis.Value.YAxisMax;
                // After the copy, the matched entry is removed, so a later read for the same key
                // finds the next older saved entry, if there is one.
                kvp.Value.YAxisSetting = kvpYAxis.Value.YAxisSetting;
                // Deleting the element if the diagram is already existing.
                yAxisList.Remove(kvpYAxis);
            }
        }

        /// <summary>
        /// Writes the data to YAxisList
        /// </summary>
        internal void WriteDataToYAxisList(
            List<KeyValuePair<long, SignalTable>> yAxisList, KeyValuePair<long, SignalTable> kvp
            )
        {
            // Adding the element independent on existance due to the possibility to obtain the diagram number in the last used setting later.
            yAxisList.Add(kvp);
        }

        /// <summary>
        /// Sets the Y-Axis with respect to the selection
        /// </summary>
        internal void SetYAxis(List<KeyValuePair<long, SignalTable>> signalList
                , List<KeyValuePair<long, SignalTable>> newSigList, ArrayList curves, bool sigEnableChanged, string unit)
        {

            // SetYAxis runs in two passes over signalList. The first pass copies each new signal's
            // mode and records its raw data range. The second pass turns that range into axis
            // limits for the signal and for others on the same diagram with the same unit.
            try
            {
                #region New Signals' Ranges and Settings
                // These locals are reused across iterations. valueYMin and valueYMax hold the
                // range that is widened over other signals and then padded into axis limits.
                AxCTSChart aChart = null;
                TSDIAGRAM tsDiagram = null;
                TSAXIS aAxis = null;
                TSSIGNAL tsSignal = null;
                double? valueYMin = null;
                double? valueYMax = null;
                // First pass: record the mode and the raw data range of each signal that also
                // appears in newSigList.
                foreach (KeyValuePair<long, SignalTable> kvp in signalList)
                {
                    // Entries with a negative key are skipped here and in every later loop of this
                    // class that tests the key.
                    if (0 <= kvp.Key && kvp.Value.Signal != null)
                    {
                        // Pairing is by reference equality of the Signal object, so the same
                        // signal must appear in both lists.
                        foreach (KeyValuePair<long, SignalTable> kvpNew in newSigList)
                        {
                            /*
                             * Only the new signals have to be handled. These are not avalilable in the other signal containers.
                             * Therefore the 'for'-loop iterates twice but in the inner loop only one signal is processed.
                             */
                            if (kvp.Value.Signal == kvpNew.Value.Signal)
                            {
                                aChart = kvp.Value.Chart;
                                tsSignal = kvp.Value.Signal;
                                aAxis = kvp.Value.YAxis;
                                // Without an axis or any received data, no range is computed and
                                // the signal keeps its old values for this pass.
                                if (null != aAxis && 0 < kvp.Value.NumberOfReceivedDataPoints)
                                {
                                    // The mode is taken from the new entry before any test below
                                    // reads kvp.Value.YAxisSetting.
                                    kvp.Value.YAxisSetting = kvpNew.Value.YAxisSetting;
                                    // When the enable state changed and this axis has a different
                                    // unit than the one passed in, the loop breaks after the mode
                                    // has already been copied but before any range is computed.
                                    if (true == sigEnableChanged)
                                        if (unit != kvp.Value.YAxis.Unit)
                                            break;

                                    if ((YAxisSettingsEnum.DYNAMIC == kvp.Value.YAxisSetting
                                            || YAxisSettingsEnum.DYNAMIC_ALIGNED == kvp.Value.YAxisSetting
                                            || YAxisSettingsEnum.MAXIMIZED == kvp.Value.YAxisSetting
                                            || YAxisSettingsEnum.MAXIMIZED_ALIGNED == kvp.Value.YAxisSetting))
                                    {
                                        // The minimum and maximum are taken only over the chart's
                                        // visible window from XBegin to XEnd, not over all data.
                                        double min = tsSignal.GetMinYValue(aChart.XBegin, aChart.XEnd);
                                        double max = tsSignal.GetMaxYValue(aChart.XBegin, aChart.XEnd);
                                        kvp.Value.YMin = min;
                                        kvp.Value.YMax = max;
                                        // Aligned modes force the range to include zero. For
                                        // example, data 3..8 becomes 0..8, and -5..-2 becomes
                                        // -5..0. This reads kvpNew's mode, which equals kvp's
                                        // after the copy above.
                                        if (YAxisSettingsEnum.DYNAMIC_ALIGNED == kvpNew.Value.YAxisSetting
                                             || YAxisSettingsEnum.MAXIMIZED_ALIGNED == kvpNew.Value.YAxisSetting)
                                        {
                                            kvp.Value.YMin = Math.Min(kvp.Value.YMin.Value, 0);
                                            kvp.Value.YMax = Math.Max(kvp.Value.YMax.Value, 0); ;
                                        }
                                        // The matching new signal has been handled, so the inner
                                        // loop stops.
                                        break; 
                                    }
                                    // In manual mode the user limits are copied from the new
                                    // entry; YMin and YMax are not changed.
                                    if (YAxisSettingsEnum.MANUAL == kvp.Value.YAxisSetting)
                                    {
                                        kvp.Value.YAxisMin = kvpNew.Value.YAxisMin;
                                        kvp.Value.YAxisMax = kvpNew.Value.YAxisMax;
                                        break;
                                    }
                                    // Any other mode leaves the signal unchanged apart from the
                                    // copied mode.
                                    break;
                                }
                            }
                        }
                    }
                }
                // Second pass: apply the recorded ranges to axes, again only for signals paired
                // with an entry in newSigList.
                foreach (KeyValuePair<long, SignalTable> kvp in signalList)
                {
                    if (0 <= kvp.Key && kvp.Value.Signal != null)
                    {
                        foreach (KeyValuePair<long, SignalTable> kvpNew in newSigList)
                        {
                            /*
                             * Only the new signals have to be handled. These are not avalilable in the other signal containers.
                             * Therefore the 'for'-loop iterates twice but in the inner loop only one signal is processed.
                             */
                            if (kvp.Value.Signal == kvpNew.Value.Signal)
                            {
                                aChart = kvp.Value.Chart;
                                tsDiagram = kvp.Value.Diagram;
                                aAxis = kvp.Value.YAxis;
                                tsSignal = kvp.Value.Signal;
                                // The range starts from the values stored in the first pass.
                                valueYMin = kvp.Value.YMin;
                                valueYMax = kvp.Value.YMax;
                                // Only enabled signals whose last drawn timestamp lies at or after
                                // the visible start are rescaled.
                                if (true == tsSignal.Enable
                                            && kvp.Value.LastTimestampDraw >= aChart.XBegin)
                                {
                                    if ((YAxisSettingsEnum.DYNAMIC == kvp.Value.YAxisSetting)
                                          || (YAxisSettingsEnum.MAXIMIZED == kvp.Value.YAxisSetting)
                                          || (YAxisSettingsEnum.DYNAMIC_ALIGNED == kvp.Value.YAxisSetting)
                                          || (YAxisSettingsEnum.MAXIMIZED_ALIGNED == kvp.Value.YAxisSetting))
                                    {
                                        // Only digital and analog curves get automatic ranges;
                                        // other curve types go directly to the refresh.
                                        if ((eChannelDataType.Digital == kvp.Value.CurveType) || (eChannelDataType.Analog == kvp.Value.CurveType))
                                        {
                                            if (null != aAxis && 0 < kvp.Value.NumberOfReceivedDataPoints)
                                            {
                                                // The curves entry for this signal's row is compared
                                                // with 1 and with greater than 1 to choose between a
                                                // single curve and several curves. With a single
                                                // curve, the full-range flag is true unless the
                                                // minimum or maximum is exactly zero. For example,
                                                // -4..6 gives true and 0..6 gives false.
                                                if (1 == Convert.ToInt32(curves[kvp.Value.Row], m_CultureInfo))
                                                {
                                                    if ((0.0 == valueYMin) || (0.0 == valueYMax))
                                                    {
                                                        kvp.Value.YAxisFullRangeAlignment = false;
                                                    }
                                                    else
                                                    {
                                                        kvp.Value.YAxisFullRangeAlignment = true;
                                                    }
                                                }
                                                // With more than one curve, the first inner loop
                                                // widens the range over the other enabled signals
                                                // with data on the same diagram and unit. For
                                                // example, own range 2..5 and another signal's range
                                                // -1..4 give -1..5.
                                                if (1 < Convert.ToInt32(curves[kvp.Value.Row], m_CultureInfo))
                                                {
                                                    foreach (KeyValuePair<long, SignalTable> kvpRow in signalList)
                                                    {
                                                        // This test checks only the diagram and key. The
                                                        // unit test is nested, so the alignment call below
                                                        // runs for every row on the diagram, using the range
                                                        // gathered so far.
                                                        if (tsDiagram == kvpRow.Value.Diagram && 0 <= kvpRow.Key)
                                                        {
                                                            if (aAxis.Unit == kvpRow.Value.YAxis.Unit)
                                                            {
                                                                TSSIGNAL tsSig = kvpRow.Value.Signal;
                                                                if ((tsSignal != tsSig) && (tsSig.Enable)
                                                                    && (kvpRow.Value.LastTimestampDraw >= aChart.XBegin) && (0 < kvpRow.Value.NumberOfReceivedDataPoints))
                                                                {
                                                                    // Each other signal's range is measured over that
                                                                    // signal's own chart window.
                                                                    valueYMin = Math.Min(tsSig.GetMinYValue(kvpRow.Value.Chart.XBegin, kvpRow.Value.Chart.XEnd), valueYMin.Value);
                                                                    valueYMax = Math.Max(tsSig.GetMaxYValue(kvpRow.Value.Chart.XBegin, kvpRow.Value.Chart.XEnd), valueYMax.Value);
                                                                }

                                                            }
                                                            // In aligned modes the full-range flag of kvp.Value
                                                            // is recomputed from the growing range, once per
                                                            // qualifying row.
                                                            if ((YAxisSettingsEnum.DYNAMIC_ALIGNED == kvp.Value.YAxisSetting) ||
                                               (YAxisSettingsEnum.MAXIMIZED_ALIGNED == kvp.Value.YAxisSetting))
                                                                SetYAxisAlignmentRange(signalList, kvp.Value, valueYMin.Value, valueYMax.Value);
                                                        }
                                                    }
                                                    // The second inner loop gives every other signal on
                                                    // the same diagram and unit the same axis, derived
                                                    // from the combined range.
                                                    foreach (KeyValuePair<long, SignalTable> kvpRow in signalList)
                                                    {
                                                        if ((tsDiagram == kvpRow.Value.Diagram) && (aAxis.Unit == kvpRow.Value.YAxis.Unit) && (0 <= kvpRow.Key))
                                                        {
                                                            TSSIGNAL tsSig = kvpRow.Value.Signal;
                                                            if (tsSignal != tsSig)
                                                            {
                                                                // Padding follows the other row's curve type, while
                                                                // the mode and the full-range flag come from the
                                                                // signal being processed.
                                                                switch (kvpRow.Value.CurveType)
                                                                {
                                                                    case eChannelDataType.Digital:
                                                                        if ((YAxisSettingsEnum.MAXIMIZED_ALIGNED == kvp.Value.YAxisSetting) ||
                                                                             (YAxisSettingsEnum.DYNAMIC_ALIGNED == kvp.Value.YAxisSetting))
                                                                        {
                                                                            // Digital, aligned, with the minimum at zero: the
                                                                            // axis runs from 0 to max plus 20% of the span. For
                                                                            // example, 0..5 gives 0..6.
                                                                            if ((0.0 == valueYMin) && !kvp.Value.YAxisFullRangeAlignment)
                                                                            {
                                                                                kvpRow.Value.YAxis.Begin = 0.0;
                                                                                kvpRow.Value.YAxis.End = valueYMax.Value + (0.2 * (valueYMax.Value - valueYMin.Value));
                                                                            }
                                                                            else if ((0.0 == valueYMax) && !kvp.Value.YAxisFullRangeAlignment)
                                                                            {
                                                                                // Digital, aligned, with the maximum at zero: -5..0
                                                                                // gives -6..0.
                                                                                kvpRow.Value.YAxis.End = 0.0;
                                                                                kvpRow.Value.YAxis.Begin = valueYMin.Value - (0.2 * (valueYMax.Value - valueYMin.Value));
                                                                            }
                                                                            // Full-range alignment makes the axis symmetric. For
                                                                            // -2..6, the maximum becomes 6 and the minimum -6,
                                                                            // and End = 6 + 0.2*12 = 8.4 with Begin -8.4.
                                                                            if (kvp.Value.YAxisFullRangeAlignment)
                                                                            {
                                                                                // valueYMin and valueYMax are overwritten here, so
                                                                                // later rows and the signal's own axis see the
                                                                                // symmetric values. A second application does not
                                                                                // change them, because max(|min|,|max|) stays the
                                                                                // same.
                                                                                valueYMax = (Math.Max(Math.Abs(valueYMin.Value), Math.Abs(valueYMax.Value)));
                                                                                valueYMin = (-valueYMax);
                                                                                kvpRow.Value.YAxis.End = valueYMax.Value + (0.2 * (valueYMax.Value - valueYMin.Value));
                                                                                kvpRow.Value.YAxis.Begin = -kvpRow.Value.YAxis.End;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Digital, not aligned: each side is padded by 20%
                                                                            // of the span. For example, 0..1 gives -0.2..1.2.
                                                                            kvpRow.Value.YAxis.Begin = valueYMin.Value - (0.2 * (valueYMax.Value - valueYMin.Value));
                                                                            kvpRow.Value.YAxis.End = valueYMax.Value + (0.2 * (valueYMax.Value - valueYMin.Value));
                                                                            // A flat signal has zero span, so padding gives
                                                                            // nothing. Instead the value is scaled by 10% in
                                                                            // both directions. A constant 5 gives 4.5..5.5, and
                                                                            // a constant -5 gives -5.5..-4.5.
                                                                            if ((kvpRow.Value.YAxis.End - kvpRow.Value.YAxis.Begin) == 0.0)
                                                                            {
                                                                                kvpRow.Value.YAxis.Begin = Math.Min((valueYMin.Value * 1.1), (valueYMin.Value * 0.9));
                                                                                kvpRow.Value.YAxis.End = Math.Max((valueYMax.Value * 1.1), (valueYMax.Value * 0.9));
                                                                                // A constant zero still gives an empty range, so a
                                                                                // fixed -1..1 is used.
                                                                                if ((0.0 == kvpRow.Value.YAxis.Begin) && (0.0 == kvpRow.Value.YAxis.End))
                                                                                {
                                                                                    kvpRow.Value.YAxis.Begin = -1.0;
                                                                                    kvpRow.Value.YAxis.End = 1.0;
                                                                                }
                                                                            }
                                                                        }
                                                                        break;
                                                                    case eChannelDataType.Analog:
                                                                        if ((YAxisSettingsEnum.MAXIMIZED_ALIGNED == kvp.Value.YAxisSetting) ||
                                                                             (YAxisSettingsEnum.DYNAMIC_ALIGNED == kvp.Value.YAxisSetting))
                                                                        {
                                                                            // Analog, aligned, with the minimum at zero: the
                                                                            // maximum is scaled by 1.2. For example, 0..5 gives
                                                                            // 0..6.
                                                                            if ((0.0 == valueYMin) && !kvp.Value.YAxisFullRangeAlignment)
                                                                            {
                                                                                kvpRow.Value.YAxis.Begin = 0.0;
                                                                                kvpRow.Value.YAxis.End = valueYMax.Value * 1.2;
                                                                            }
                                                                            else if ((0.0 == valueYMax.Value) && !kvp.Value.YAxisFullRangeAlignment)
                                                                            {
                                                                                // Analog, aligned, with the maximum at zero: -5..0
                                                                                // gives -6..0.
                                                                                kvpRow.Value.YAxis.Begin = valueYMin.Value * 1.2;
                                                                                kvpRow.Value.YAxis.End = 0.0;
                                                                            }
                                                                            // Taking Max and Min of the 1.2 and 0.8 factors
                                                                            // always moves a limit outward, whatever its sign.
                                                                            // Then the larger magnitude is mirrored. For -2..6:
                                                                            // End 7.2, Begin -2.4, and then End 7.2 with Begin
                                                                            // -7.2.
                                                                            if (kvp.Value.YAxisFullRangeAlignment)
                                                                            {
                                                                                kvpRow.Value.YAxis.End = Math.Max((valueYMax.Value * 1.2), (valueYMax.Value * 0.8));
                                                                                kvpRow.Value.YAxis.Begin = Math.Min((valueYMin.Value * 1.2), (valueYMin.Value * 0.8));
                                                                                kvpRow.Value.YAxis.End = Math.Max(Math.Abs(kvpRow.Value.YAxis.Begin), Math.Abs(kvpRow.Value.YAxis.End));
                                                                                kvpRow.Value.YAxis.Begin = -kvpRow.Value.YAxis.End;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Analog, not aligned: each limit moves outward by
                                                                            // 20% of its own magnitude. For example, 2..10 gives
                                                                            // 1.6..12, -10..-2 gives -12..-1.6, and a flat 5
                                                                            // gives 4..6.
                                                                            kvpRow.Value.YAxis.Begin = Math.Min((valueYMin.Value * 1.2), (valueYMin.Value * 0.8));
                                                                            kvpRow.Value.YAxis.End = Math.Max((valueYMax.Value * 1.2), (valueYMax.Value * 0.8));
                                                                            // Only an all-zero signal still gives an empty
                                                                            // range, so -1..1 is used for it.
                                                                            if ((0.0 == kvpRow.Value.YAxis.Begin) && (0.0 == kvpRow.Value.YAxis.End))
                                                                            {
                                                                                kvpRow.Value.YAxis.Begin = -1.0;
                                                                                kvpRow.Value.YAxis.End = 1.0;
                                                                            }
                                                                        }
                                                                        break;
                                                                }
                                                                // The shared range and the resulting limits are
                                                                // stored in the other row's table, alongside the
                                                                // axis object.
                                                                kvpRow.Value.YMin = valueYMin;
                                                                kvpRow.Value.YMax = valueYMax;
                                                                kvpRow.Value.YAxisMin = kvpRow.Value.YAxis.Begin;
                                                                kvpRow.Value.YAxisMax = kvpRow.Value.YAxis.End;
                                                            }
                                                        }
                                                    }
                                                }
                                                // The signal's own axis gets the same padding rules,
                                                // chosen by its own curve type and using the
                                                // possibly widened and symmetric range.
                                                switch (kvp.Value.CurveType)
                                                {
                                                    case eChannelDataType.Digital:
                                                        if ((YAxisSettingsEnum.MAXIMIZED_ALIGNED == kvp.Value.YAxisSetting) ||
                                                            (YAxisSettingsEnum.DYNAMIC_ALIGNED == kvp.Value.YAxisSetting))
                                                        {
                                                            if ((0.0 == valueYMin) && !kvp.Value.YAxisFullRangeAlignment)
                                                            {
                                                                aAxis.Begin = 0.0;
                                                                aAxis.End = valueYMax.Value + (0.2 * (valueYMax.Value - valueYMin.Value));
                                                            }
                                                            else if ((0.0 == valueYMax) && !kvp.Value.YAxisFullRangeAlignment)
                                                            {
                                                                aAxis.End = 0.0;
                                                                aAxis.Begin = valueYMin.Value - (0.2 * (valueYMax.Value - valueYMin.Value));
                                                            }
                                                            if (kvp.Value.YAxisFullRangeAlignment)
                                                            {
                                                                // As in the shared loop, the range is made symmetric
                                                                // before padding, and the stored YMin and YMax below
                                                                // receive these symmetric values.
                                                                valueYMax = (Math.Max(Math.Abs(valueYMin.Value), Math.Abs(valueYMax.Value)));
                                                                valueYMin = (-valueYMax);
                                                                aAxis.End = valueYMax.Value + (0.2 * (valueYMax.Value - valueYMin.Value));
                                                                aAxis.Begin = -aAxis.End;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            aAxis.Begin = valueYMin.Value - (0.2 * (valueYMax.Value - valueYMin.Value));
                                                            aAxis.End = valueYMax.Value + (0.2 * (valueYMax.Value - valueYMin.Value));
                                                            // Zero span means a flat digital signal; it uses the
                                                            // same 10% fallback as the shared loop.
                                                            if ((aAxis.End - aAxis.Begin) == 0.0)
                                                            {
                                                                aAxis.Begin = Math.Min((valueYMin.Value * 1.1), (valueYMin.Value * 0.9));
                                                                aAxis.End = Math.Max((valueYMax.Value * 1.1), (valueYMax.Value * 0.9));
                                                                if ((0.0 == aAxis.Begin) && (0.0 == aAxis.End))
                                                                {
                                                                    aAxis.Begin = -1.0;
                                                                    aAxis.End = 1.0;
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    case eChannelDataType.Analog:
                                                        if ((YAxisSettingsEnum.MAXIMIZED_ALIGNED == kvp.Value.YAxisSetting) ||
                                                            (YAxisSettingsEnum.DYNAMIC_ALIGNED == kvp.Value.YAxisSetting))
                                                        {
                                                            if ((0.0 == valueYMin) && !kvp.Value.YAxisFullRangeAlignment)
                                                            {
                                                                aAxis.Begin = 0.0;
                                                                aAxis.End = valueYMax.Value * 1.2;
                                                            }
                                                            else if ((0.0 == valueYMax.Value) && !kvp.Value.YAxisFullRangeAlignment)
                                                            {
                                                                aAxis.Begin = valueYMin.Value * 1.2;
                                                                aAxis.End = 0.0;
                                                            }
                                                            if (kvp.Value.YAxisFullRangeAlignment)
                                                            {
                                                                aAxis.End = Math.Max((valueYMax.Value * 1.2), (valueYMax.Value * 0.8));
                                                                aAxis.Begin = Math.Min((valueYMin.Value * 1.2), (valueYMin.Value * 0.8));
                                                                aAxis.End = Math.Max(Math.Abs(aAxis.Begin), Math.Abs(aAxis.End));
                                                                aAxis.Begin = -aAxis.End;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            aAxis.Begin = Math.Min((valueYMin.Value * 1.2), (valueYMin.Value * 0.8));
                                                            aAxis.End = Math.Max((valueYMax.Value * 1.2), (valueYMax.Value * 0.8));
                                                            if ((0.0 == aAxis.Begin) && (0.0 == aAxis.End))
                                                            {
                                                                aAxis.Begin = -1.0;
                                                                aAxis.End = 1.0;
                                                            }
                                                        }
                                                        break;
                                                }
                                                // The computed range and the final limits are
                                                // written back so the table matches the axis.
                                                kvp.Value.YMin = valueYMin.Value;
                                                kvp.Value.YMax = valueYMax.Value;
                                                kvp.Value.YAxisMin = aAxis.Begin;
                                                kvp.Value.YAxisMax = aAxis.End;
                                            }
                                            // The chart is refreshed even when the axis or data
                                            // check above skipped the rescaling.
                                            aChart.Refresh();
                                        }
                                        // All automatic modes end the inner loop here, so the
                                        // manual branch below is never reached for them.
                                        break;
                                    }
                                    // Manual mode applies the stored YAxisMin and YAxisMax
                                    // directly, without any data range or padding.
                                    if ((YAxisSettingsEnum.MANUAL == kvp.Value.YAxisSetting) && (0 <= kvp.Key) &&
                                        ((eChannelDataType.Digital == kvp.Value.CurveType) ||
                                        (eChannelDataType.Analog == kvp.Value.CurveType)))
                                    {
                                        if (null != aAxis)
                                        {
                                            // With several curves in the row, every other signal
                                            // on the same diagram and unit gets the same manual
                                            // limits.
                                            if (1 < Convert.ToInt32(curves[kvp.Value.Row], m_CultureInfo))
                                            {
                                                foreach (KeyValuePair<long, SignalTable> kvpRow in signalList)
                                                {
                                                    if (tsDiagram == kvpRow.Value.Diagram && aAxis.Unit == kvpRow.Value.YAxis.Unit &&
                                                            tsSignal != kvpRow.Value.Signal && 0 <= kvpRow.Key)
                                                    {
                                                        // The chained assignment runs right to left: the
                                                        // axis Begin is set first, then YAxisMin, then YMin,
                                                        // all to the manual minimum.
                                                        kvpRow.Value.YMin = kvpRow.Value.YAxisMin = kvpRow.Value.YAxis.Begin = kvp.Value.YAxisMin;
                                                        kvpRow.Value.YMax = kvpRow.Value.YAxisMax = kvpRow.Value.YAxis.End = kvp.Value.YAxisMax;
                                                    }
                                                }
                                            }
                                            // The signal's own axis and range take its manual
                                            // limits last.
                                            kvp.Value.YMin = aAxis.Begin = kvp.Value.YAxisMin;
                                            kvp.Value.YMax = aAxis.End = kvp.Value.YAxisMax;
                                        }
                                        aChart.Refresh();
                                        break;
                                    }
                                }
                                // The inner loop stops after the matching new signal, whether or
                                // not it passed the checks above.
                                break;
                            }
                        }
                    }
                }
                #endregion
            }
            catch (ArgumentNullException anex)
            {
                // Argument exceptions and access violations only raise an assertion; the method
                // then returns normally with whatever axes were already changed.
                Trace.Assert(false, anex.Message);
            }
            catch (ArgumentException aex)
            {
                Trace.Assert(false, aex.Message);
            }
            catch (AccessViolationException acex)
            {
                Trace.Assert(false, acex.Message);
            }
            catch (Exception ex)
            {
                // Any other exception raises an assertion and is rethrown as a plain Exception
                // with the same message and with the caught exception's InnerException as its
                // inner exception.
                Trace.Assert(false, ex.Message);
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Three passes. The first computes each signal's magnitude and saves the old YAxisMax in
        /// kvpList. The second sets symmetric axes and aligns signals on the same diagram and unit.
        /// The third rescales the x of point 1 for signals whose unit differs from the reference
        /// unit. An empty list throws when its first entry is read.
        /// </summary>
        internal void SetPhasorAxis(List<KeyValuePair<long, SignalTable>> signalList)
        {
            #region New Signals' Ranges and Settings
            // The chart of the first entry is refreshed once at the end.
            AxCTSChart aChart = signalList[0].Value.Chart;
            // Maps each key to its YAxisMax before this call. A duplicate key would make Add
            // throw.
            Dictionary<long, double> kvpList = new Dictionary<long, double>();
            // Unit and chartLength come from the entry whose CurveInDiagram is 1; if several
            // match, the last one wins. If none matches, Unit stays empty and chartLength stays 0.
            string Unit = string.Empty;
            double chartLength = 0;
            foreach (KeyValuePair<long, SignalTable> kvp in signalList)
            {
                if (0 <= kvp.Key && kvp.Value.Signal != null && kvp.Value.YAxis != null)
                {
                    // A curve without data is skipped in the first pass. It keeps its old
                    // YAxisMax and is not saved in kvpList.
                    if (GetPhasorValue(kvp.Value) < 0)
                        continue;
                    else
                    {
                        // GetPhasorValue returns a negative value only when the signal has no
                        // data, so this is the magnitude of point 1.
                        kvp.Value.MaxValueInPhasorSignal = GetPhasorValue(kvp.Value);

                        // The old limit must be saved before it is overwritten just below, because
                        // the third pass uses it in a rescaling ratio.
                        kvpList.Add(kvp.Key, kvp.Value.YAxisMax);
                        if (1 == kvp.Value.CurveInDiagram)
                        {
                            Unit = kvp.Value.YAxis.Unit;
                            chartLength = kvp.Value.Chart.XEnd;
                        }
                        // Adds 5% headroom and makes the range symmetric. For example, a magnitude
                        // of 10 gives -10.5..10.5.
                        kvp.Value.YAxisMax = kvp.Value.MaxValueInPhasorSignal * 1.05;
                        kvp.Value.YAxisMin = -kvp.Value.YAxisMax;
                    }
                }
            }
            // Second pass: applies the limits to the axis objects and aligns signals on the same
            // diagram and unit.
            foreach (KeyValuePair<long, SignalTable> kvp in signalList)
            {
                if (0 <= kvp.Key && kvp.Value.Signal != null && kvp.Value.YAxis != null)
                {
                    TSDIAGRAM tsDiagram = kvp.Value.Diagram;
                    TSSIGNAL tsSignal = kvp.Value.Signal;
                    TSAXIS axis = kvp.Value.YAxis;
                    string curUnit = axis.Unit;
                    // Signals that are disabled or have no data keep their axes unless another
                    // signal's loop changes them.
                    if (tsSignal.Enable && GetPhasorValue(kvp.Value) >= 0)
                    {
                        axis.End = (kvp.Value.MaxValueInPhasorSignal * 1.05);
                        axis.Begin = -axis.End;
                        // For signals in the reference unit, the chart's x range is set to the
                        // same bounds as the y axis.
                        if (Unit == kvp.Value.Unit)
                        {
                            kvp.Value.Chart.XBegin = kvp.Value.Chart.XMin = (axis.Begin);
                            kvp.Value.Chart.XEnd = kvp.Value.Chart.XMax = (axis.End);
                        }

                        // Each other signal on the same diagram and unit is compared by magnitude
                        // with this one.
                        foreach (KeyValuePair<long, SignalTable> kvpRow in signalList)
                        {
                            if (0 <= kvpRow.Key && tsDiagram == kvpRow.Value.Diagram &&
                                    kvpRow.Value.Signal != null && tsSignal != kvpRow.Value.Signal && kvpRow.Value.YAxis != null &&
                                    axis.Unit == kvpRow.Value.YAxis.Unit)
                            {
                                // A smaller signal takes over this axis. Its magnitude is also
                                // raised, so a later comparison with it uses the larger value.
                                if (kvpRow.Value.MaxValueInPhasorSignal < kvp.Value.MaxValueInPhasorSignal)
                                {
                                    kvpRow.Value.MaxValueInPhasorSignal = kvp.Value.MaxValueInPhasorSignal;
                                    kvpRow.Value.YAxis.End = axis.End;
                                    kvpRow.Value.YAxis.Begin = -axis.End;
                                    kvpRow.Value.YAxisMax = axis.End;
                                    kvpRow.Value.YAxisMin = axis.Begin;
                                }
                                else if (kvpRow.Value.Signal.Enable)
                                {
                                    // An enabled signal of equal or larger magnitude widens this
                                    // axis to cover its stored limits.
                                    axis.Begin = Math.Min(axis.Begin, kvpRow.Value.YAxisMin);
                                    axis.End = Math.Max(axis.End, kvpRow.Value.YAxisMax);
                                }
                                else
                                {
                                    // A disabled signal takes over this axis even when its
                                    // magnitude is larger.
                                    kvpRow.Value.YAxis.End = axis.End;
                                    kvpRow.Value.YAxis.Begin = -axis.End;
                                    kvpRow.Value.YAxisMax = axis.End;
                                    kvpRow.Value.YAxisMin = axis.Begin;
                                }
                                // The x range is synchronised again, because the axis may have
                                // been widened by the comparison above.
                                if (Unit == kvp.Value.Unit)
                                {
                                    kvp.Value.Chart.XBegin = kvp.Value.Chart.XMin = (axis.Begin);
                                    kvp.Value.Chart.XEnd = kvp.Value.Chart.XMax = (axis.End);
                                }
                            }
                        }
                    }
                }
            }
            // Third pass: rescales signals whose axis unit differs from the reference unit.
            foreach (KeyValuePair<long, SignalTable> kvp in signalList)
            {
                if (0 <= kvp.Key && kvp.Value.Signal != null && kvp.Value.YAxis != null && Unit != kvp.Value.YAxis.Unit)
                {
                    try
                    {
                        TSSIGNAL tsSignal = kvp.Value.Signal;
                        // Only signals with data have a point to rescale.
                        if (tsSignal.GetNumData() > 0)
                        {
                            // x' = x * XEnd / chartLength * oldYAxisMax / newYAxisMax, evaluated
                            // left to right. For example, x 4, XEnd 10, chartLength 20, old 5 and
                            // new 10 give 1. A key that is missing from kvpList throws here.
                            double x = tsSignal.GetXData(1) * kvp.Value.Chart.XEnd / chartLength * kvpList[kvp.Key] /
                                    kvp.Value.YAxisMax;
                            // Without invalid x markers, only point 1 is replaced with the
                            // rescaled x.
                            if (tsSignal.GetNumInvalidX() == 0)
                            {
                                tsSignal.SetData(1, x, tsSignal.GetYData(1));
                            }
                            else
                            {
                                // If invalid markers exist but none is drawn, the signal is
                                // cleared. Otherwise the point is replaced, and a marker is added
                                // and drawn at the new x.
                                if (tsSignal.GetNumDrawInvalidX() == 0)
                                {
                                    tsSignal.ClearAll();
                                }
                                else
                                {
                                    tsSignal.SetData(1, x, tsSignal.GetYData(1));
                                    tsSignal.AddInvalidX(x);
                                    tsSignal.DrawInvalidX(x);
                                }
                            }
                        }
                    }
                    catch (KeyNotFoundException ex)
                    {
                        // The failure is logged and the loop continues with the remaining signals.
                        ErrorInfoLog.LogException("Error occurred during phasor scaling.",
                                                  ex,
                                                  TraceEventType.Error);
                    }
                }
            }
            // A single refresh of the first entry's chart, which is also where this method's work
            // ends.
            aChart.Refresh();
            #endregion
        }



        /// <summary>
        /// Every entry gets the same fixed ranges: x from -0.5 to 0.3 and y from 0 to 1. Each range
        /// is written into the table, into Min/Max and into Begin/End.
        /// </summary>
        internal void SetSwingAxis(List<KeyValuePair<long, SignalTable>> rowSigList)
        {
            foreach (KeyValuePair<long, SignalTable> kvp in rowSigList)
            {
                kvp.Value.XAxisMin = kvp.Value.Chart.XMin = kvp.Value.Chart.XBegin = -0.5;
                kvp.Value.XAxisMax = kvp.Value.Chart.XMax = kvp.Value.Chart.XEnd = 0.3;
                kvp.Value.YAxisMin = kvp.Value.YAxis.Min = kvp.Value.YAxis.Begin = 0;
                kvp.Value.YAxisMax = kvp.Value.YAxis.Max = kvp.Value.YAxis.End = 1;
            }
        }

        /// <summary>
        /// Predicate for List.FindLast; it matches entries whose key equals searchKey, which the
        /// caller sets beforehand.
        /// </summary>
        private bool FindKey(KeyValuePair<long, SignalTable> listPair)
        {
            if (searchKey == listPair.Key)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Copies the mode and the full-range flag from the first enabled other signal on the same
        /// diagram with the same SignalTable.Unit. If there is none, sigTable is not changed.
        /// </summary>
        internal void SetYaxisAlignment(List<KeyValuePair<long, SignalTable>> signalList, SignalTable sigTable)
        {
            TSDIAGRAM newTsDiagram = sigTable.Diagram;
            TSSIGNAL tsSignal = sigTable.Signal;
            foreach (KeyValuePair<long, SignalTable> kvp in signalList)
            {
                if ((newTsDiagram == kvp.Value.Diagram) && (0 <= kvp.Key) && (tsSignal != kvp.Value.Signal))
                {
                    if ((sigTable.Unit == kvp.Value.Unit) && kvp.Value.Signal.Enable == true)
                    {
                        sigTable.YAxisSetting = kvp.Value.YAxisSetting;
                        sigTable.YAxisFullRangeAlignment = kvp.Value.YAxisFullRangeAlignment;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Sets sigTable's full-range flag when the range crosses zero (&amp;&amp; binds tighter
        /// than ||). It is also set when ymin is 0 and an aligned signal has a negative YMin, or
        /// when ymax is 0 and one has a positive YMax. Rows include sigTable itself. For example,
        /// -3..4 gives true; 0..4 gives true only if an aligned row's YMin is below 0. If no
        /// enabled aligned row with a stored range exists, the flag is unchanged.
        /// </summary>
        internal void SetYAxisAlignmentRange(List<KeyValuePair<long, SignalTable>> signalList, SignalTable sigTable, double ymin, double ymax)
        {
            TSDIAGRAM newTsDiagram = sigTable.Diagram;
            TSSIGNAL tsSignal = sigTable.Signal;
            foreach (KeyValuePair<long, SignalTable> kvp in signalList)
            {
                if ((newTsDiagram == kvp.Value.Diagram) && (0 <= kvp.Key) && kvp.Value.Signal.Enable)
                {
                    if (kvp.Value.YMin != null && kvp.Value.YMax != null &&
                        ((YAxisSettingsEnum.DYNAMIC_ALIGNED == kvp.Value.YAxisSetting)
                        || (YAxisSettingsEnum.MAXIMIZED_ALIGNED == kvp.Value.YAxisSetting)))
                    {
                        // A matching row sets the flag to true and ends the loop. Rows that do not
                        // match set it to false, so true wins whenever any row before the end
                        // matches.
                        if (0 > ymin && 0 < ymax || (0 == ymin && 0 > kvp.Value.YMin.Value)
                           || (0 == ymax && 0 < kvp.Value.YMax.Value))
                        {
                            sigTable.YAxisFullRangeAlignment = true;
                            break;
                        }
                        else
                        {
                            sigTable.YAxisFullRangeAlignment = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scales the x of point 1 by YAxis.End / XEnd and returns the distance to the origin. For
        /// example, x 5, XEnd 10 and End 8 give 4; with y 3 the result is 5. It returns -1 when
        /// there is no data, which callers test for.
        /// </summary>
        private double GetPhasorValue(SignalTable sigTable)
        {
            if (sigTable.Signal.GetNumData() > 0)
            {
                double x = sigTable.Signal.GetXData(1);
                double y = sigTable.Signal.GetYData(1);
                double tanAlpha = x / sigTable.Chart.XEnd;
                double TanBeta = tanAlpha * sigTable.YAxis.End; ;

                return Math.Sqrt(TanBeta * TanBeta + y * y);
            }
            return -1;
        }
    }
}
