/*
 * Hosts two ActiveX chart controls. One is reduced to a calendar with a time-period selector; the
 * other shows one diagram with a measured curve, a simulation curve, a horizontal limit line and
 * three cursors. Calendar events flow into CalendarControlChanged, which compares the new span
 * with the stored selector index and range, moves or recentres the cursors, pushes the span to
 * both controls and then calls TimeRangeChangedHandler. initCTSChart (or CreateCTSChart) must run
 * before the limit, name and curve methods, because those fetch diagram 0 and its signals 0 and 1,
 * which it sets up. X values are in seconds, and the chart's end sits one second past the
 * calendar's inclusive end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants;

using Siemens.Energy.Siguard.UI.Infrastructure.Shell.Services;

namespace Siemens.Energy.Siguard.UI.Domain.PSSModule
{
    public partial class PSSChartControl : UserControl
    {
        #region Event Handlers
        /// <summary>
        /// Raised when a cursor is dragged and passed straight to SelectionChangingHandler. That
        /// delegate must be assigned beforehand, because calling a null delegate throws
        /// NullReferenceException.
        /// </summary>
        private void __Chart_CursorMoved(object sender, EventArgs e)
        {
            SelectionChangingHandler();
        }

        /// <summary>
        /// Wired to the calendar control's period-selector event in the constructor. The span is
        /// read back from the calendar, whose end is inclusive, so one second is added to get the
        /// chart's exclusive end. Passing true allows CalendarControlChanged to recentre on the
        /// current-time cursor when zooming in.
        /// </summary>
        private void __Chart_TimePeriodSelectorChanged(object sender, EventArgs e)
        {
            double left, right;

            left = __CalendarControl.GetCalendarStartDate();
            right = __CalendarControl.GetCalendarEndDate() + 1;
            CalendarControlChanged(left, right, true);
        }

        /// <summary>
        /// Wired to the calendar control's time-range event. The span comes from the event
        /// arguments, and the end is again raised by one second. Passing false stops the zoom-in
        /// branch from recentring on the current-time cursor.
        /// </summary>
        private void __Chart_TimeRangeChanged(object sender, AxCTSCHARTLib_v02_01._DCTSChartEvents_TimeRangeChangedEvent e)
        {
            double left, right;

            left = e.start;
            right = e.end + 1; // true time + 1sec!
            CalendarControlChanged(left, right, false);
        }
        #endregion // Event Handlers

        #region Public Methods
        /// <summary>
        /// Builds the designer layout, then sets up the upper control to draw no diagrams or
        /// signals and show only the calendar and its period selector. The main chart's diagram
        /// setup is left to initCTSChart.
        /// </summary>
        public PSSChartControl()
        {
            try
            {
                InitializeComponent();

                // The calendar gets the same background as this control, for the reason given for
                // the chart in initCTSChart.
                __CalendarControl.BackColor = System.Drawing.SystemColors.AppWorkspace;

                __CalendarControl.ChartOff = true; // chart off
                __CalendarControl.ChartSelectionOff = true; // play selection off
                __CalendarControl.EnableInternalContextMenu = false; // context menu off
                __CalendarControl.ShowCalendarControl = true; // calendar on
                __CalendarControl.ShowTimePeriodSelector = true; // time range selector of calendar control on
                __CalendarControl.EnableTimeRangePickerControl = false; // selection box of calendar control off
                __CalendarControl.DeactiveWholeArchive(); // instead "SetEntireDataChangeType(short minutes, short hours, short days, short months, short noArchive);"
                __CalendarControl.DisableCalendarControl = false;
                __CalendarControl.ShowYScrollbar = false; // y scroll bar off
                __CalendarControl.ShowXScrollbar = false; // x scroll bar off
                __CalendarControl.DeactiveUndefineAndYear(); // instead "DeactiveTimePeriodSelectorButton(short button)"
                __CalendarControl.ActivateWeekandQuarterDayMode(); // instead "SetTimePeriodSelector(short cur)"
                // The selector starts at position 5 while __SelectorIndex starts at 0, so unless
                // RangeSelector is assigned, the first calendar change is compared against 0.
                __CalendarControl.SetTimePeriodSelector(5);

                __CalendarControl.NumDiagrams = 0;
                __CalendarControl.NumSignals = 0;
                __CalendarControl.SetEventForTimePeriodSelectorChanged(1);

                // Both calendar events funnel into CalendarControlChanged despite the handler
                // names. They are attached after the setup calls, so any event raised during that
                // setup finds no subscriber.
                __CalendarControl.TimeRangeChanged += new AxCTSCHARTLib_v02_01._DCTSChartEvents_TimeRangeChangedEventHandler(this.__Chart_TimeRangeChanged);
                __CalendarControl.TimePeriodSelectorChanged += new EventHandler(this.__Chart_TimePeriodSelectorChanged);

                __Chart.ShowYScrollbar = false;
                __Chart.ShowXScrollbar = false;
                __Chart.CursorPosOnTimeRangeChanged = true;
                __Chart.CursorMoved += new EventHandler(this.__Chart_CursorMoved);
            }
            catch (Exception exception)
            {
                string message = "Exception occurred during initialization of CTS chart components: " + exception.Message;
                // Trace.Assert(false) reports the failure to the trace listeners. A plain
                // Exception carrying the caught message and inner exception is then thrown, so
                // callers see type Exception rather than the caught type.
                Trace.Assert(false, message);
                throw new Exception(exception.Message, exception.InnerException);
            }
        }


        /// <summary>
        /// Configures the main chart with one diagram, two line signals, three cursors and the
        /// limit line. The limit uses __Limit as it stands, which is 0 until SetLimit runs. This
        /// must run before SetLimit, SetName, SetLimitViolations and the curve methods, all of
        /// which fetch diagram 0.
        /// </summary>
        public void initCTSChart(Int16 ctsCellBackColor)
        {
            // The calendar title bar spans from a constant 140 to 90 plus the chart width; for
            // example, a 530-pixel chart gives 140 to 620. AdjustCalendarControl later recomputes
            // only the end.
            _calendarControlStartPos = 140;
            _calendarControlEndPos = 90 + __Chart.Width;

            __CalendarControl.SetCalendarTitleBarXPos(_calendarControlStartPos, _calendarControlEndPos);

            // Only a cell background value of 3 changes the calendar's foreground colour; any
            // other value leaves it as it was.
            if (3 == ctsCellBackColor)
            {
                __CalendarControl.CalendarForeGroundColor = System.Drawing.Color.LightGray;
            }

            __Chart.AlwaysShowSelection = false;
            __Chart.CtlEditMode = false;
            __Chart.ShowSelection = false;
            __Chart.ShowXScrollbar = false;
            __Chart.ShowYScrollbar = false;
            __Chart.MaintainFontAspectRatio = true;
            __Chart.CellBackGround = ctsCellBackColor;

            //If the container control has a different BackColor than a newly added child control, the child control will have a dithered BackColor.
            //This is done to highlight the difference between the control and its container.
            //To avoid painting the control's background dithered, you can explicitly set the control's BackColor to the same color as its container.
            __Chart.BackColor = System.Drawing.SystemColors.AppWorkspace;
            
            __Chart.Language = 1;
            __Chart.ShowCalendarControl = false;
            __Chart.ShowTimePeriodSelector = false;
            __Chart.EnableTimeRangePickerControl = false;

            //Manage diagrams and signals
            // Diagram 1: overview
            // 2 signals: signal list + simulation list
            __Chart.NumDiagrams = 1;
            // Signal 0 holds the measured curve and signal 1 the simulation. ClearPSSCurveData and
            // SetPSSCurveData pick between them by this index through their simulation flag.
            __Chart.NumSignals = 2;
            __Chart.Caption = "";
            __Chart.XUnit= "";
            __Chart.XName = "";
            __Chart.ChartSelectionOff = true;
            __Chart.EnableInternalContextMenu = false;

            //Cursors
            __Chart.Cursor1Enabled = true;
            // Cursors 1 and 2 bound the selection (LeftSelector, RightSelector) and cursor 3 marks
            // the current time. All three are enabled here, even though the matching visibility
            // flags start false.
            __Chart.Cursor1Color = PSSChartColors.Cursor1Color;
            __Chart.Cursor1LineStyle = 0;
            __Chart.Cursor1LineWidth = 3;
            __Chart.Cursor1Interactive = true;
            __Chart.Cursor1Handle = 1;

            __Chart.Cursor2Enabled = true;
            __Chart.Cursor2Color = PSSChartColors.Cursor2Color;
            __Chart.Cursor2LineStyle = 0;
            __Chart.Cursor2LineWidth = 3;
            __Chart.Cursor2Interactive = true;
            __Chart.Cursor2Handle = 2;

            __Chart.Cursor3Enabled = true;
            __Chart.Cursor3Color = PSSChartColors.Cursor3Color;
            __Chart.Cursor3LineStyle = 0;
            __Chart.Cursor3LineWidth = 3;
            // Cursor 3 gets no Interactive setting here, unlike cursors 1 and 2.
            __Chart.Cursor3Handle = 3;

            //Overview diagram
            CTSCHARTLib_v02_01.TSDIAGRAM diagram1 = __Chart.Diagram(0); // main display
            diagram1.ShowName = false;

            //Diagram X- and Y-axes
            diagram1.EnableXAxis = true;
            diagram1.Type = 1; // TSDIAGRAM
            diagram1.XAxisType = 260; // T_X_AXIS
            diagram1.XAxis().ScaleUnit = false;
            
            diagram1.GridZOrder = 0; // bring grid line to the front
            diagram1.NumYAxis = 1;
            diagram1.YAxis(0).Begin = 0.0;
            // The Y axis runs from 0 to 1.25. AdjustLegend reads this Max to split the legend
            // rows, so changing it also moves the Critical/OK boundary in the legend.
            diagram1.YAxis(0).End = 1.25;
            diagram1.YAxis(0).Min = 0.0;
            diagram1.YAxis(0).Max = 1.25;
            diagram1.YAxis(0).ShowGridLines = false; // no grid lines on y axis
            diagram1.YAxis(0).ScaleUnit = false;
            diagram1.YAxis(0).ShowTickLabels = false;
            diagram1.YAxis(0).Divisions = 3;
            diagram1.YAxis(0).Unit = "";
            diagram1.YAxis(0).Name = "";

            //Diagram limit
            diagram1.DrawHorizontalLine(0, __Limit, 1, "", (uint)ColorTranslator.ToWin32(PSSChartColors.LimitLineColor));
            // The limit line is drawn at index 0 using __Limit. SetLimit redraws the same index,
            // and the violation colouring set next uses the same threshold.
            diagram1.SetHorizontalLineZOrder(0); // bring limit line to the front

            //Display a signal limit 
            diagram1.RepresentSignalViolations(__Limit, 1,
                (uint)ColorTranslator.ToOle(PSSChartColors.SignalColorCriticalReal),
                (uint)ColorTranslator.ToOle(PSSChartColors.BackgroundColorCritical));

            //Manage signals of diagram 1 (overview)
            //Signal options of overview: list + simulation
            diagram1.NumSignals = 2;

            //Signal summary for overview
            CTSCHARTLib_v02_01.TSSIGNAL signal1Overview = diagram1.Signals(0);
            // Each signal slot is fetched, registered with the diagram and cleared before its
            // styling is applied.
            diagram1.AddSignal(signal1Overview);
            signal1Overview.Type = 1; // T_SIGNAL_LINE_CURVE
            signal1Overview.ClearAll();
            signal1Overview.Name = "PSS";
            signal1Overview.XUnit = "";
            signal1Overview.YUnit = "";
            // Line colours go through ColorTranslator.ToWin32, while the violation colours use
            // ToOle, which can also encode system colours.
            signal1Overview.Color = (uint)ColorTranslator.ToWin32(PSSChartColors.SignalColorNormalReal);
            signal1Overview.EnableFill = false;
            signal1Overview.LineStyle = 0;
            signal1Overview.LineWidth = 1;
            signal1Overview.Interactive = false;

            //Signal listing for simulation
            CTSCHARTLib_v02_01.TSSIGNAL signal2Overview = diagram1.Signals(1);
            diagram1.AddSignal(signal2Overview);
            signal2Overview.Type = 1; // T_SIGNAL_LINE_CURVE
            signal2Overview.ClearAll();
            signal2Overview.Name = "Simulation";
            signal2Overview.XUnit = "";
            signal2Overview.YUnit = "";
            signal2Overview.Color = (uint)ColorTranslator.ToWin32(PSSChartColors.SignalColorNormalSimulation);
            signal2Overview.EnableFill = false;
            signal2Overview.LineStyle = 0;
            signal2Overview.LineWidth = 1;
            signal2Overview.Interactive = false;
        }

        /// <summary>
        /// Turning violations off passes positive infinity as the threshold, so no value can exceed
        /// it, while the limit line stays drawn. Turning them on reuses the stored __Limit.
        /// </summary>
        public void SetLimitViolations(bool enabled)
        {
            //Get reference to first diagram (overview)
            CTSCHARTLib_v02_01.TSDIAGRAM diagram1Overview = __Chart.Diagram(0);

            if (enabled)
            {
                diagram1Overview.RepresentSignalViolations(__Limit, 1,
                    (uint)ColorTranslator.ToOle(PSSChartColors.SignalColorCriticalReal),
                    (uint)ColorTranslator.ToOle(PSSChartColors.BackgroundColorCritical));
            }
            else
            {
                diagram1Overview.RepresentSignalViolations(System.Double.PositiveInfinity, 1, 
                    (uint)ColorTranslator.ToOle(PSSChartColors.SignalColorCriticalReal),
                    (uint)ColorTranslator.ToOle(PSSChartColors.BackgroundColorCritical));
            }
            
            //Refresh Diagram
            __Chart.Refresh();
        }

        /// <summary>
        /// Stores the limit so that later SetLimitViolations(true) calls reuse it. It then
        /// reapplies the violation colouring and the index-0 line with the new value and refreshes
        /// the chart.
        /// </summary>
        public void SetLimit(double limit)
        {
            __Limit = limit;

            //Get reference to first diagram (overview)
            CTSCHARTLib_v02_01.TSDIAGRAM diagram1Overview = __Chart.Diagram(0);

            //Diagram limit
            diagram1Overview.RepresentSignalViolations(__Limit, 1,
                (uint)ColorTranslator.ToOle(PSSChartColors.SignalColorCriticalReal),
                (uint)ColorTranslator.ToOle(PSSChartColors.BackgroundColorCritical));
            diagram1Overview.DrawHorizontalLine(0, __Limit, 1, "", (uint)ColorTranslator.ToWin32(PSSChartColors.LimitLineColor));
            diagram1Overview.SetHorizontalLineZOrder(0); // bring limit line to the front
            
            //Refresh Diagram
            __Chart.Refresh();
        }

        /// <summary>
        /// Renames only the measured signal in slot 0; no Refresh is called here.
        /// </summary>
        public void SetName(string name)
        {
            //Get reference to first diagram (overview)
            CTSCHARTLib_v02_01.TSDIAGRAM diagram1Overview = __Chart.Diagram(0);

            //Get reference to first signal of the overview diagram
            CTSCHARTLib_v02_01.TSSIGNAL signal1Overview = diagram1Overview.Signals(0);
            signal1Overview.Name = name;
        }

        /// <summary>
        /// Returns 300 when the chart is null, its width is zero or negative, or its X range is
        /// empty or reversed. Otherwise the Resolution helper computes the value from the visible X
        /// range and the width.
        /// </summary>
        public int GetResolution()
        {
            if (__Chart != null)
            {
                int screenWidth = 0;
                Resolution resolution = new Resolution(__Chart);

                // multiple screen support
                bool bAllMonitors = false;
                // bAllMonitors is always false, so the width used is the chart's own width.
                if (bAllMonitors)
                {
                    screenWidth = resolution.GetWidthOfAllMonitors;
                }
                else
                {
                    screenWidth = __Chart.Width;
                }
                // Guards the helper call: with width 0, or with XEnd equal to XBegin, the fallback
                // of 300 is returned instead.
                if (0 < screenWidth && 0.0 < (__Chart.XEnd - __Chart.XBegin))
                {
                    int value = resolution.GetResolution(__Chart.XBegin, __Chart.XEnd, screenWidth);
                    return value;
                }
                else
                {
                    return 300;
                }
            }
            else
            {
                return 300;
            }
        }

        /// <summary>
        /// CreateCTSChart, SetPSSLimit and SetPSSName only forward to initCTSChart, SetLimit and
        /// SetName.
        /// </summary>
        public void CreateCTSChart(Int16 backcolor)
        {
            initCTSChart(backcolor);
        }

        public void SetPSSLimit(double limit)
        {
            SetLimit(limit);
        }

        public void SetPSSName(string name)
        {
            SetName(name);
        }
        #endregion // Public Methods


        #region Public Properties
        /// <summary>
        /// Recomputed from the current width and X range on every read.
        /// </summary>
        public int Resolution
        {
            get
            {
                return GetResolution();
            }
        }

        /// <summary>
        /// Sets the stored flag and cursor 1 together. CalendarControlChanged reads only the
        /// current-time flag, not this one.
        /// </summary>
        public bool LeftSelectorVisible
        {
            get
            {
                return __LeftSelectorVisible;
            }
            set
            {
                __LeftSelectorVisible = value;
                __Chart.Cursor1Enabled = value;
                __Chart.Refresh();
            }
        }

        public bool RightSelectorVisible
        {
            get
            {
                return __RightSelectorVisible;
            }
            set
            {
                __RightSelectorVisible = value;
                __Chart.Cursor2Enabled = value;
                __Chart.Refresh();
            }
        }

        /// <summary>
        /// This flag decides whether CalendarControlChanged recentres or moves the current-time
        /// cursor when the span changes size.
        /// </summary>
        public bool CurrentTimeSelectorVisible
        {
            get
            {
                return __CurrentTimeSelectorVisible;
            }
            set
            {
                __CurrentTimeSelectorVisible = value;
                __Chart.Cursor3Enabled = value;
                __Chart.Refresh();
            }
        }
        #endregion // Public Properties


        #region Public Methods
        /// <summary>
        /// Steps the calendar back by the given number of units, then copies its new span into the
        /// stored range and the chart's X limits, adding one second to the inclusive calendar end.
        /// The int is cast to uint unchecked, so a negative count becomes a very large one. Only
        /// ArgumentException is caught and shown in a message box; any other exception propagates.
        /// CalendarControlChanged calls this with 1 in a loop until the current-time cursor is in
        /// view.
        /// </summary>
        public void MoveCalendarControlLeft(int units)
        {
            try
            {
                __CalendarControl.ClickBackwardButtonofCalenderControl((uint)units);
                __RangeLeft = __CalendarControl.GetCalendarStartDate();
                __RangeRight = __CalendarControl.GetCalendarEndDate() + 1; // true time + 1 sec!
                __Chart.XBegin = __Chart.XMin = __RangeLeft;
                __Chart.XEnd = __Chart.XMax = __RangeRight;
                
                __Chart.Refresh();
                __CalendarControl.Refresh();
            }
            catch (System.ArgumentException argumentException)
            {
                System.Windows.Forms.MessageBox.Show("Call to CTS chart API ClickBackwardButtonofCalenderControl was not successful.\n" + argumentException.Message, "CTS chart API error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Mirror of MoveCalendarControlLeft using the forward button, with the same unchecked unit
        /// cast, range copy and error handling.
        /// </summary>
        public void MoveCalendarControlRight(int units)
        {
            try
            {
                __CalendarControl.ClickForwardButtonofCalenderControl((uint)units);
                __RangeLeft = __CalendarControl.GetCalendarStartDate();
                __RangeRight = __CalendarControl.GetCalendarEndDate() + 1; // true time + 1 sec!
                __Chart.XBegin = __Chart.XMin = __RangeLeft;
                __Chart.XEnd = __Chart.XMax = __RangeRight;
                
                __Chart.Refresh();
                __CalendarControl.Refresh();
            }
            catch (System.ArgumentException argumentException)
            {
                System.Windows.Forms.MessageBox.Show("Call to CTS chart API ClickForwardButtonofCalenderControl was not successful.\n" + argumentException.Message, "CTS chart API error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Only clicks the fast-backward button. Unlike the single-step methods, it does not read
        /// the calendar span back into the stored range or the chart's X limits.
        /// </summary>
        public void MoveCalendarControlTotalLeft(int units)
        {
            try
            {
                __CalendarControl.ClickFastBackwardButtonofCalenderControl((uint)units);
            }
            catch (System.ArgumentException argumentException)
            {
                System.Windows.Forms.MessageBox.Show("Call to CTS chart API ClickFastBackwardButtonofCalenderControl was not successful.\n" + argumentException.Message, "CTS chart API error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Fast-forward counterpart of MoveCalendarControlTotalLeft; it also leaves the stored
        /// range and chart limits untouched.
        /// </summary>
        public void MoveCalendarControlTotalRight(int units)
        {
            try
            {
                __CalendarControl.ClickFastForwardButtonofCalenderControl((uint)units);
            }
            catch (System.ArgumentException argumentException)
            {
                System.Windows.Forms.MessageBox.Show("Call to CTS chart API ClickFastForwardButtonofCalenderControl was not successful.\n" + argumentException.Message, "CTS chart API error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The start value is shared by chart and calendar unchanged; only the end carries the
        /// one-second offset (see RangeRight). The calendar is then given its full span, reusing
        /// its current end.
        /// </summary>
        public double RangeLeft
        {
            get
            {
                return __RangeLeft;
            }
            set
            {
                __RangeLeft = value;
                __CalendarControl.XBegin = __Chart.XBegin = __Chart.XMin = value;
                __CalendarControl.SetCalendarTimeRange(__CalendarControl.XBegin, __CalendarControl.XEnd);
            }
        }

        /// <summary>
        /// The chart end is the exclusive value and the calendar end is one second earlier. For
        /// example, setting 7200 gives the chart 7200 and the calendar 7199, matching the +1 added
        /// whenever the calendar is read.
        /// </summary>
        public double RangeRight
        {
            get
            {
                return __RangeRight;
            }
            set
            {
                __RangeRight = value;
                __Chart.XEnd = __Chart.XMax = value;
                __CalendarControl.XEnd = __Chart.XEnd - 1; // true time - 1 sec!
                __CalendarControl.SetCalendarTimeRange(__CalendarControl.XBegin, __CalendarControl.XEnd);
            }
        }

        /// <summary>
        /// Cursor 1's X position; setting it refreshes the chart so the cursor redraws at once.
        /// </summary>
        public double LeftSelector
        {
            get
            {
                return __Chart.Cursor1XValue;
            }
            set
            {
                __Chart.Cursor1XValue = value;
                __Chart.Refresh();
            }
        }

        public double RightSelector
        {
            get
            {
                return __Chart.Cursor2XValue;
            }
            set
            {
                __Chart.Cursor2XValue = value;
                __Chart.Refresh();
            }
        }

        /// <summary>
        /// Setting clamps the value first to cursor 2, then to cursor 1. For example, with cursors
        /// at 100 and 200, a value of 250 becomes 200 and 50 becomes 100. If cursor 1 lies beyond
        /// cursor 2, the result is cursor 1, because Max runs last.
        /// </summary>
        public double CurrentTimeSelector
        {
            get
            {
                return __Chart.Cursor3XValue;
            }
            set
            {
                // Cursor should stay between to other cursors
                value = Math.Min(value, __Chart.Cursor2XValue);
                value = Math.Max(value, __Chart.Cursor1XValue);
                __Chart.Cursor3XValue = value;
                __Chart.Refresh();
            }
        }

        /// <summary>
        /// Setting stores the index that CalendarControlChanged compares against and moves the
        /// calendar's selector, so the two start out matching.
        /// </summary>
        public int RangeSelector
        {
            get
            {
                return __SelectorIndex;
            }
            set
            {
                __SelectorIndex = value;
                __CalendarControl.SetTimePeriodSelector(value);
            }
        }
        #endregion // Public Properties


        #region Public Draw Methods
        /// <summary>
        /// Each Clear/Set pair maps to signal slot 0 (measured) or slot 1 (simulation) through the
        /// simulation flag.
        /// </summary>
        public void ClearPSSCurve()
        {
            ClearPSSCurveData(false);
        }

        public void PSSCurveData(List<IxChannelData> values)
        {
            SetPSSCurveData(values, false);
        }

        public void ClearSimCurve()
        {
            ClearPSSCurveData(true);
        }

        public void SimCurveData(List<IxChannelData> values)
        {
            SetPSSCurveData(values, true);
        }
        #endregion // Public Draw Methods


        #region Public User Interface Methods
        /// <summary>
        /// Call after the chart is resized. Only the end of the calendar title bar follows the
        /// chart width; the start keeps the value set in initCTSChart, or 0 before it runs.
        /// </summary>
        public void AdjustCalendarControl()
        {
            _calendarControlEndPos = 90 + __Chart.Width;
            __CalendarControl.SetCalendarTitleBarXPos(_calendarControlStartPos, _calendarControlEndPos);
        }

        /// <summary>
        /// Splits the two percent rows of the legend so the Critical/OK boundary matches the limit.
        /// The limit is clamped to 0..yMax; for example, yMax 1.25 and limit 1.0 give 20% to the
        /// Critical row and 80% to the OK row. Nothing changes when yMax is 0 or negative, which
        /// also avoids dividing by zero.
        /// </summary>
        public void AdjustLegend(double limit)
        {
            double yMax = __Chart.Diagram(0).YAxis(0).Max;

            limit = Math.Max(limit, 0);
            limit = Math.Min(limit, yMax);
            if (0 < yMax)
            {
                __LegendTableLayoutPanel.RowStyles[1].Height = (float)(1 - limit / yMax) * 100f;
                __LegendTableLayoutPanel.RowStyles[2].Height = (float)(limit / yMax) * 100f;
            }
        }

        /// <summary>
        /// Disposes with disposing set to false, which takes the branch in Dispose that disposes
        /// the two ActiveX controls directly. An AccessViolationException is only reported through
        /// Trace.Assert; any other exception is rethrown as a plain Exception.
        /// </summary>
        public void RemoveCTSChart()
        {
            try
            {
                Dispose(false);
            }
            catch (System.AccessViolationException accessViolationException)
            {
                Trace.Assert(false, accessViolationException.Message, "Error on disposing PSS chart");
            }
            catch (Exception exception)
            {
                Trace.Assert(false, exception.Message);
                throw new Exception(exception.Message, exception.InnerException);
            }
        }
        #endregion // Public User Interface Methods


        #region Private Methods 
        /// <summary>
        /// Reconciles a new calendar span with the stored selector index and range. The same index
        /// means the span was shifted, so the cursors move by the shift. A lower index takes the
        /// zoom-out branch and a higher index the zoom-in branch. Every path then stores the index
        /// and span, sets the chart X limits, refreshes both controls and calls
        /// TimeRangeChangedHandler, which must be assigned or the call throws
        /// NullReferenceException.
        /// </summary>
        private void CalendarControlChanged(double left, double right, bool SelectorBoxClicked)
        {
            // update chart size
            if (left < __Chart.XBegin)
            {
                __Chart.XBegin = __Chart.XMin = left;
            }
            if (right > __Chart.XEnd)
            {
                __Chart.XEnd = __Chart.XMax = right;
            }

            // get current selector index
            int selectorIndex = __CalendarControl.GetCalendarTimePeriodSelectorCurSel(); // actual range selected by selector

            // move cursor and datasets (e.g. left arrow)
            if (__SelectorIndex == selectorIndex) // range is unchanged
            {
                // shift cursors 
                double valueChange = left - __RangeLeft;
                // The shift is measured from the stored start; for example, a move from 1000 to
                // 4600 shifts all three cursors by 3600. Both bounding cursors move before the
                // current-time cursor, so its clamp uses the new bounds.
                RightSelector += valueChange;
                LeftSelector += valueChange;
                CurrentTimeSelector += valueChange;
                
                Trace.WriteLine(className + "PSS range moved");
            }
            // extend plot range
            else if (__SelectorIndex > selectorIndex) // current range smaller than wanted
            {
                // current time not visible
                if (CurrentTimeSelector < left || CurrentTimeSelector >= right)
                {
                    // With selector index 0, the span is stepped one unit at a time until the
                    // current-time cursor falls inside [left, right). Each step re-reads the
                    // calendar, because MoveCalendarControlLeft and MoveCalendarControlRight
                    // change it.
                    if (selectorIndex == 0) //range0, selector0
                    {
                        // move backward till cursor visible
                        while (CurrentTimeSelector < left)
                        {
                            MoveCalendarControlLeft(1);
                            left = __CalendarControl.GetCalendarStartDate();
                            right = __CalendarControl.GetCalendarEndDate() + 1;
                        }
                        // move forward till cursor visible
                        while (CurrentTimeSelector >= right)
                        {
                            MoveCalendarControlRight(1);
                            left = __CalendarControl.GetCalendarStartDate();
                            right = __CalendarControl.GetCalendarEndDate() + 1;
                        }
                    }
                    else
                    {
                        // Other indexes snap the span instead. Its length in seconds is taken from
                        // the calendar, the cursor time is converted to local time and rounded up
                        // to a block boundary, and that boundary, converted back, becomes the
                        // exclusive end. For example, range 3600 and local time 5000 give end 7200
                        // and start 3600. The calendar then receives right - 1 as its inclusive
                        // end.
                        int range = (int)(__CalendarControl.GetCalendarEndDate() - __CalendarControl.GetCalendarStartDate() + 1);
                        double localTimeBlocked = GetBlockedTime(range, SiguardTimeConverter.LocalDoubleFromUtcDouble(CurrentTimeSelector));
                        right = SiguardTimeConverter.UtcDoubleFromLocalDouble(localTimeBlocked);
                        left = right - range;
                    }
                }
                // current range smaller than wanted
                // correct this here
                __CalendarControl.SetCalendarTimeRange(left, right - 1);

                Trace.WriteLine(className + "PSS range zoom out");
            }
            // shrink plot range
            else if (__SelectorIndex < selectorIndex) // current range larger than wanted
            {
                // correct range, to allow a new range after the existing range end
                if (SelectorBoxClicked)
                {
                    // Only a click on the period selector may recentre here, and only when the
                    // current-time cursor is shown and lies outside the new span. The snapping
                    // works as in the zoom-out branch.
                    int range = (int)(__CalendarControl.GetCalendarEndDate() - __CalendarControl.GetCalendarStartDate() + 1);
                    // current time not visible
                    if (CurrentTimeSelectorVisible)
                    {
                        if (CurrentTimeSelector < left || CurrentTimeSelector >= right)
                        {
                            double localTimeBlocked = GetBlockedTime(range, SiguardTimeConverter.LocalDoubleFromUtcDouble(CurrentTimeSelector));
                            right = SiguardTimeConverter.UtcDoubleFromLocalDouble(localTimeBlocked);
                            left = right - range;
                            __CalendarControl.SetCalendarTimeRange(left, right - 1);
                        }
                    }
                }

                // The chained assignments set the chart limits and place cursors 1 and 2 exactly
                // on the new bounds.
                LeftSelector = __Chart.XBegin = __Chart.XMin = left;
                RightSelector = __Chart.XEnd = __Chart.XMax = right;

                // current time outside of bounds
                if (CurrentTimeSelectorVisible)
                {
                    // A shown current-time cursor on or outside either bound is moved to the
                    // middle; for example, bounds 0 and 600 give 300.
                    if (CurrentTimeSelector <= left || CurrentTimeSelector >= right)
                    {
                        CurrentTimeSelector = (left + right) / 2.0;
                    }
                }

                Trace.WriteLine(className + "PSS range zoom in");
            }

            // These stores must come after the branches above, which compare against the previous
            // index and range.
            __SelectorIndex = selectorIndex;
            __RangeLeft = left;
            __RangeRight = right;
            __Chart.XBegin = __Chart.XMin = left;
            __Chart.XEnd = __Chart.XMax = right;
            __Chart.Refresh();
            __CalendarControl.Refresh();
            TimeRangeChangedHandler.Invoke();
        }

        /// <summary>
        /// Empties signal 0 or 1 together with its invalid-X markers. An AccessViolationException
        /// is only asserted; any other exception is rethrown as a plain Exception.
        /// </summary>
        private void ClearPSSCurveData(bool simulation)
        {
            try
            {
                short sigKey = 0;

                if (simulation)
                {
                    sigKey = 1;
                }

                // get diagram reference
                CTSCHARTLib_v02_01.TSDIAGRAM curverDiagram = __Chart.Diagram(0);
                // get signal reference
                CTSCHARTLib_v02_01.TSSIGNAL curveSignal = curverDiagram.Signals(sigKey);

                curveSignal.ClearAll();

                curveSignal.RemoveAllInvalidX(); // delete all invalid X values
                curveSignal.RemoveAllDrawInvalidX(); // delete all invalid X values that have not been drawn

                __Chart.Refresh();
            }
            catch (System.AccessViolationException accessViolationException)
            {
                Trace.Assert(false, accessViolationException.Message, "call for CTS chart signal value clearing not successful");
            }
            catch (Exception exception)
            {
                Trace.Assert(false, exception.Message);
                throw new Exception(exception.Message, exception.InnerException);
            }
        }

        /// <summary>
        /// Appends each sample to signal 0 or 1, then trims old points. A sample whose MinValue and
        /// MaxValue are both non-zero and different is drawn as a min/max pair at one time;
        /// otherwise only Value is drawn. Quality decides the marking. Good points are plain.
        /// Supposed-good points are registered as invalid X with InvalidY set to the point's own
        /// value. Bad points, or any other quality, are both registered and drawn as invalid X.
        /// </summary>
        private void SetPSSCurveData(List<IxChannelData> values, bool simulation)
        {
            // Minimum surplus over 3000 points before trimming, so the trim below runs only when
            // the signal holds at least 4000 points.
            short oldData = 1000;
            
            try
            {
                short sigKey = 0;
                if (simulation)
                {
                    sigKey = 1;
                }

                // get diagram reference
                CTSCHARTLib_v02_01.TSDIAGRAM curverDiagram = __Chart.Diagram(0);
                // get signal reference
                CTSCHARTLib_v02_01.TSSIGNAL curveSignal = curverDiagram.Signals(sigKey);

                // values must not be null: foreach over null throws NullReferenceException, which
                // the outer catch rethrows as a plain Exception.
                foreach (IxChannelData element in values)
                {
                    // The non-short-circuit & still requires all three tests to pass. For example,
                    // min 0.2 and max 0.9 draw two points, while min 0 and max 0.9 fall to the
                    // single-value branch.
                    if (!(0 == element.MinValue) & !(0 == element.MaxValue) & !(element.MaxValue == element.MinValue))
                    {
                        // Valid and not data from the future
                        switch (element.Quality)
                        {
                            case eChannelDataQualityEnum.SIGUARD_GOOD_DAQ:
                                curveSignal.SetValue(element.dTime, element.MaxValue);
                                curveSignal.SetValue(element.dTime, element.MinValue);
                                break;

                            // Data not OK, but supposed still to be correct
                            case eChannelDataQualityEnum.SIGUARD_SUPPOSED_GOOD_DAQ:
                                // InvalidY holds this sample's value only while the point is added
                                // and registered, then goes back to double.MaxValue for the
                                // following samples.
                                curveSignal.InvalidY = element.MinValue;
                                curveSignal.SetValue(element.dTime, element.MinValue);
                                curveSignal.SetValue(element.dTime, element.MaxValue);
                                curveSignal.AddInvalidX(element.dTime);
                                curveSignal.InvalidY = double.MaxValue;
                                break;

                            // Data not OK at all (and any other quality)
                            case eChannelDataQualityEnum.SIGUARD_BAD_DAQ:
                            default:
                                curveSignal.SetValue(element.dTime, element.MinValue);
                                curveSignal.SetValue(element.dTime, element.MaxValue);
                                curveSignal.AddInvalidX(element.dTime);
                                curveSignal.DrawInvalidX(element.dTime);
                                break;
                        }
                    }

                    else
                    {
                        // Valid and not data from the future
                        switch (element.Quality)
                        {
                            case eChannelDataQualityEnum.SIGUARD_GOOD_DAQ:
                                curveSignal.SetValue(element.dTime, element.Value);
                                break;

                            // Data not OK, but supposed still to be correct
                            case eChannelDataQualityEnum.SIGUARD_SUPPOSED_GOOD_DAQ:
                                curveSignal.InvalidY = element.Value;
                                curveSignal.SetValue(element.dTime, element.Value);
                                curveSignal.AddInvalidX(element.dTime);
                                curveSignal.InvalidY = double.MaxValue;
                                break;

                            // Data not OK at all (and any other quality)
                            case eChannelDataQualityEnum.SIGUARD_BAD_DAQ:
                            default:
                                curveSignal.SetValue(element.dTime, element.Value);
                                curveSignal.AddInvalidX(element.dTime);
                                curveSignal.DrawInvalidX(element.dTime);
                                break;
                        }
                    }
                }

                __Chart.Refresh();

                {
                    // save memory
                    int range = curveSignal.GetNumDataLong();
                    // The surplus is the point count minus 3000; for example, 5000 points give
                    // 2000. If the point at index 2000 lies before the visible start,
                    // RemoveDataBlock is called with 0 and 2000. Otherwise, if the point at index
                    // 3000 (count minus 2000) lies after the visible end, it is called with 3000
                    // and the count. Only the signal just written is trimmed.
                    int _dataLong = range - 3000;

                    if (_dataLong >= oldData)
                    {
                        int len = 0;

                        len = 0;
                        // max time < begin time
                        if (__Chart.XBegin > curveSignal.GetXDataLong(_dataLong))
                        {
                            // remove entire range
                            len = curveSignal.RemoveDataBlock(0, _dataLong);
                        }
                        else
                        {
                            // min time > end time
                            if (__Chart.XEnd < curveSignal.GetXDataLong(curveSignal.GetNumDataLong() - _dataLong))
                            {
                                // remove entire range
                                len = curveSignal.RemoveDataBlock(curveSignal.GetNumDataLong() - _dataLong, curveSignal.GetNumDataLong());
                            }
                        }

                        if (len >= 3000+oldData)
                        {
                            Trace.Assert(false, "RemoveDataBlock: No data removed by CTS Chart");
                        }
                    }
                }
            }
            catch (System.AccessViolationException accessViolationException)
            {
                Trace.Assert(false, accessViolationException.Message, "call for CTS chart signal value drawing not successful");
            }
            catch (Exception exception)
            {
                Trace.Assert(false, exception.Message);
                throw new Exception(exception.Message, exception.InnerException);
            }
        }

        /// <summary>
        /// Rounds a time up to the next boundary of a block chosen by the span in seconds. For
        /// example, span 600 and time 1234 give 1800, while 1200 stays 1200. Spans of 28 to 31 days
        /// round to whole days, and any span not listed rounds to whole minutes.
        /// </summary>
        private double GetBlockedTime(int span, double time)
        {
            switch (span)
            {
                case 10: // ten seconds
                    return System.Math.Ceiling(time / 10.0) * 10.0;
                case 60: // one minute
                    return System.Math.Ceiling(time / 60.0) * 60.0;
                case 10 * 60: // ten minutes
                    return System.Math.Ceiling(time / 600.0) * 600.0;
                case 3600: // one hour
                    return System.Math.Ceiling(time / 3600.0) * 3600.0;
                case 6 * 3600: // six hours
                    return System.Math.Ceiling(time / 21600.0) * 21600.0;
                case 24 * 3600: // one day
                    return System.Math.Ceiling(time / 86400.0) * 86400.0;
                case 7 * 24 * 3600: // seven days
                    return System.Math.Ceiling(time / 604800.0) * 604800.0;
                case 28 * 24 * 3600: // 28 days
                    return System.Math.Ceiling(time / 86400.0) * 86400.0;
                case 29 * 24 * 3600: // 29 days
                    return System.Math.Ceiling(time / 86400.0) * 86400.0;
                case 30 * 24 * 3600: // 30 days
                    return System.Math.Ceiling(time / 86400.0) * 86400.0;
                case 31 * 24 * 3600: // 31 days
                    return System.Math.Ceiling(time / 86400.0) * 86400.0;
                default:
                    return System.Math.Ceiling(time / 60.0) * 60.0;
            }
        }
        #endregion // Private Methods


        #region Private Attributes
        /// <summary>
        /// Span last applied by CalendarControlChanged, the Move methods or the Range setters; the
        /// shift branch measures cursor moves from __RangeLeft.
        /// </summary>
        private double __RangeLeft;
        private double __RangeRight;
        /// <summary>
        /// These start false even though initCTSChart enables all three cursors, so they read false
        /// until the matching property is set.
        /// </summary>
        private bool __LeftSelectorVisible = false;
        private bool __RightSelectorVisible = false;
        private bool __CurrentTimeSelectorVisible = false;

        /// <summary>
        /// Selector position last seen, compared with the calendar's current position to tell a
        /// shift from a zoom.
        /// </summary>
        private int __SelectorIndex = 0;

        /// <summary>
        /// Stays 0 until SetLimit runs; initCTSChart and SetLimitViolations(true) use whatever
        /// value is stored.
        /// </summary>
        private double __Limit;

        /// <summary>
        /// Calendar title bar positions: the start is set in initCTSChart, and the end follows the
        /// chart width.
        /// </summary>
        private int _calendarControlStartPos;
        private int _calendarControlEndPos;

        /// <summary>
        /// Public delegates assigned by the owner; SelectionChangingHandler and
        /// TimeRangeChangedHandler are invoked without null checks.
        /// </summary>
        public VoidHandler SelectionChangingHandler;
        public VoidHandler SelectionChangedHandler;
        public VoidHandler TimeRangeChangedHandler;

        /// <summary>
        /// Evaluated during construction, where GetCurrentMethod is the constructor, so this holds
        /// the declaring type name followed by ": " for trace messages.
        /// </summary>
        private readonly string className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + ": ";
        #endregion // Private Attributes


        #region Dispose Method
        /// <summary>
        /// With disposing true, only the designer container is disposed here, and the base class
        /// then disposes the child controls. With false, as RemoveCTSChart uses it, the two ActiveX
        /// controls are disposed directly before the base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            else if (!disposing)
            {
                if (__Chart != null)
                {
                    __Chart.Dispose();
                }
                if (__CalendarControl != null)
                {
                    __CalendarControl.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion // Dispose Method
    }
}
