/*
 * Drives a chart view: it keeps the view's time range, selection and current-time cursor in step
 * with a PSS service, reacting both to broker events (locator moves, mode switches, loaded time
 * slices, limit changes, server state, model and simulation updates) and to the view's own UI
 * events. Every handler ends by turning the view's UTC double seconds into ticks and passing a
 * five-position locator to the service. Window lengths are snapped to fixed sizes held in the
 * shared _span field, and range ends are rounded up to a grid in local time. OnViewReady must run
 * first: it wires the view events and sets _viewReady, without which UpdatePSSSettings does
 * nothing. Mouse drags are finished by two background threads that wait for the left button to be
 * released before sending the resolution or the final selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
 using System.Windows.Forms;
 using System.Threading;
 using Microsoft.Practices.CompositeUI;
 using Microsoft.Practices.CompositeUI.Utility;
 using Microsoft.Practices.CompositeUI.EventBroker;
  using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
 using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
  using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
 using Microsoft.Practices.CompositeUI.WinForms;
using System.Diagnostics;
 using System.Reflection;
using System.Globalization;
using System.Drawing;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Common.Library;

/// <summary>
/// common namespace for project
/// </summary>
namespace Siemens.Energy.Siguard.UI.Domain.PSSModule
{
    /// <summary>
    /// Presenter bound to IPowerSystemStatusView. State that spans calls lives in its fields,
    /// chiefly _span, the current window length in seconds. GetSpan, GetSpanForTimeSlice and
    /// UpdatePSSSettings set it, and GetBlockedTime, SubSpan and the range handlers read it.
    /// </summary>
    public class PowerSystemStatusViewPresenter : Presenter<IPowerSystemStatusView>
    {
        /// <summary>
        /// Set only in OnViewReady. Until then UpdatePSSSettings returns without effect, so a
        /// favorites-settings event that arrives earlier is ignored.
        /// </summary>
        private bool _viewReady;
        /// <summary>
        /// Becomes true after the first full update in OnViewReady. Until then
        /// OnPdpServerConnectionChange stores a locator in the service but does not call
        /// LocatorChange.
        /// </summary>
        private bool _viewUpdated;
        /// <summary>
        /// UTC seconds of the newest known data or server time. UpdateLocator moves the range only
        /// for timestamps later than this, so the live window never steps back.
        /// </summary>
        private double _lastTimestamp;
        /// <summary>
        /// True only after a PUT_REQUEST limit status. While the server is up it turns the title
        /// bar orange, and in offline mode it also enables the simulation button.
        /// </summary>
        private bool _limitChanged;
        /// <summary>
        /// Filled through the write-only M_PSSService property. Every handler reads mode, server
        /// state and locator from it, so it must be set before any event arrives.
        /// </summary>
        private IPSSService _PSSService;
        /// <summary>
        /// Title-bar color used whenever the service reports the server as down.
        /// </summary>
        private static readonly Color serverDownColor = Color.FromArgb(255, 20, 147);
#pragma warning disable 169        
        private static readonly Color serverUpColor = SystemColors.Control;
#pragma warning restore 169
        
        /// <summary>
        /// Static, so a single resize wait thread is shared by all presenter instances. A new one
        /// starts only when none exists or the previous one has finished.
        /// </summary>
        static Thread s_resizeThread = null;
        /// <summary>
        /// Same role as s_resizeThread, but for selection drags: at most one SendLocation thread
        /// runs at a time across all instances.
        /// </summary>
        static Thread s_moveCursorThread = null;
        /// <summary>
        /// Synchronization context captured when the move-cursor thread starts. It is used to post
        /// the final selection handler back to the thread that raised the drag.
        /// </summary>
        private SynchronizationContext _uiContext;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
         [ServiceDependency]
        public IPSSService M_PSSService
        {
            set { _PSSService = value; }
        }

        #region Presenter overrides

        /// <summary>
        /// Overridden method for 
        /// when the view is ready
        /// </summary>
        public override void OnViewReady()
        {
            // The order of these steps matters. View events are wired and the name and limit
            // copied first. _viewReady is raised before UpdatePSSSettings because that method is a
            // no-op otherwise. _viewUpdated is raised last, so server-state events only broadcast
            // the locator once the initial range has been sent.
            base.OnViewReady();
            _InitPSSChartViewEvents();
            _OnViewReady();
            _viewReady = true;
            UpdatePSSSettings();
            UpdateView();
            _viewUpdated = true;
        }

        /// <summary>
        /// Close PdpStatus view
        /// </summary>
        public override void OnCloseView()
        {
            base.CloseView();
        }

        #endregion PDPview overrides

        #region UI-Event-Handlers (SUBSCRIPTIONS)

        /// <summary>
        /// Received when the locator was moved in another view.
        /// </summary>
        /// <param name="sender">Object sending event</param>
        /// <param name="eventArgs">Locator data</param>
        [EventSubscription(EventTopicNames.LocatorChanged, ThreadOption.UserInterface)]
        public void OnLocatorChange(object sender, DataEventArgs<LocatorInformation> eventArgs)
        {
            // Converts the five tick positions sent by another view into UTC double seconds. Each
            // pair is written to the view only when a value differs, so unchanged values are not
            // reassigned.
            LocatorInformation e = eventArgs.Data;
            double start = SiguardTimeConverter.UtcDoubleFromUtcTicks(e.Left);
            double end = SiguardTimeConverter.UtcDoubleFromUtcTicks(e.Right);
            double hot = SiguardTimeConverter.UtcDoubleFromUtcTicks(e.CurrentLocator);
            double selLeft = SiguardTimeConverter.UtcDoubleFromUtcTicks(e.LeftLocator);
            double selRight = SiguardTimeConverter.UtcDoubleFromUtcTicks(e.RightLocator);

            if ((View.RangeLeft != start) || (View.RangeRight != end))
            {
                View.RangeLeft = start;
                View.RangeRight = end;
            }
            if ((View.SelectionLeft != selLeft) || (View.SelectionRight != selRight))
            {
                View.SelectionLeft = selLeft;
                View.SelectionRight = selRight;
            }
            if (View.SelectionCurrent != hot)
            {
                View.SelectionCurrent = hot;
            }
        }

        /// <summary>
        /// Received whenever the mode (Online/Offline) was changed
        /// </summary>
        /// <param name="sender">Object sending event</param>
        /// <param name="eventArgs">New mode</param>
        [EventSubscription(EventTopicNames.SiguardContextChanged, ThreadOption.UserInterface)]
        public void OnSiguardContextChange(object sender, DataEventArgs<bool> eventArgs)
        {
            // Data is the new online flag; the service supplies the matching mode-button label.
            bool isOnline = eventArgs.Data;
            View.SetRealTime(isOnline, _PSSService.ModeButtonLabel(isOnline));
        }

        /// <summary>
        /// Shows a loaded time slice. It forces offline mode, resets any simulation, picks a window
        /// that covers the slice, snaps the window's right edge up to the grid, and selects exactly
        /// the slice with the cursor in its middle. Example: a 2-hour slice gives _span 21600, its
        /// end is rounded up to the next local hour, the range starts 21600 s earlier, and selector
        /// index 3 is sent with the resolution.
        /// </summary>
        [EventSubscription(EventTopicNames.LoadTimeSlice, ThreadOption.UserInterface)]
        public void OnLoadTimeSlice(object sender, DataEventArgs<IxTimeSliceInfo> eventArgs)
        {
            // on receiving a time slice always switch to offline
            if (_PSSService.IsOnline)
            {
                // Toggling is enough to go offline here, because this branch runs only while
                // online. The mode button and the date picker are then updated to match.
                _PSSService.ToggleSiguardContext();
                bool isOnline = false;
                View.SetRealTime(isOnline, _PSSService.ModeButtonLabel(isOnline));
                View.DatePickerEnabled = true;
            }
            // than adjust view
            View.SetSimulationText(_PSSService.SimulationButtonLabel(false));
            // Simulation results belong to the old range, so the button text is reset, limit
            // violations are shown again and the simulated curves are cleared. An active
            // simulation is toggled off. Otherwise the button is enabled only when the server is
            // up, the mode is offline and a limit change is pending.
            View.SetLimitViolations(true);
            View.ClearSimCurveData();
            if (_PSSService.IsSimulation)
            {
                _OnView_ToggleSimulation_Handler();
            }
            else if ((_PSSService.IsServerUp) && _limitChanged && (!_PSSService.IsOnline))
            {
                View.SimulationEnabled = true;
            }
            else
            {
                View.SimulationEnabled = false;
            }


            IxTimeSliceInfo timeSlice = eventArgs.Data;
            long fromServiceTicks = timeSlice.From;
            long toServiceTicks = timeSlice.To;

            double start = SiguardTimeConverter.UtcDoubleFromUtcTicks(fromServiceTicks);
            double end = SiguardTimeConverter.UtcDoubleFromUtcTicks(toServiceTicks);
            double hot = (start + end) / 2;
            // Called for its side effect of storing the window length in _span; the return value
            // is not used.
            GetSpanForTimeSlice(start, end);
            // Snapping is done in local time, so grid steps such as whole hours and days fall on
            // local clock boundaries; the result is then converted back to UTC.
            double rightUtc = SiguardTimeConverter.LocalDoubleFromUtcDouble(end);
            double blocked = GetBlockedTime(_span, rightUtc);
            double right;
            right = SiguardTimeConverter.UtcDoubleFromLocalDouble(blocked);
            // The window is exactly _span seconds long and ends at the snapped right edge, so it
            // contains the slice whenever the slice is not longer than _span.
            double left = right - _span;

            if ((View.RangeLeft != left) || (View.RangeRight != right))
            {
                View.RangeLeft = left;
                View.RangeRight = right;
            }
            if ((View.SelectionLeft != start) || (View.SelectionRight != end))
            {
                View.SelectionLeft = start;
                View.SelectionRight = end;
            }
            if (View.SelectionCurrent != hot)
            {
                View.SelectionCurrent = hot;
            }
            // DateSelection follows the range start. The selector index derived from _span is sent
            // to the service together with the view's resolution.
            View.DateSelection = left;
            View.SelectorIndex = GetIndexFromSpan(_span);
            _PSSService.SetResolutionIndex(View.Resolution, View.SelectorIndex);

            long fromTicks = SiguardTimeConverter.UtcTickFromUtcDouble(left);
            long toTicks = SiguardTimeConverter.UtcTickFromUtcDouble(right);
            // Selection and cursor use the slice's original ticks, with the cursor at their
            // integer midpoint, instead of converting the doubles back. Only the range ends come
            // from the snapped doubles.
            LocatorInformation locatorInfo = new LocatorInformation(fromTicks, fromServiceTicks, fromServiceTicks + (toServiceTicks - fromServiceTicks) / 2, toServiceTicks, toTicks);
            // MouseUp marks this locator as a final position rather than an intermediate drag
            // step.
            locatorInfo.MouseUp = true;
            // SetLocator hands the locator to the service before LocatorChange is called with the
            // same object; every handler here keeps this order.
            _PSSService.SetLocator(locatorInfo);
            _PSSService.LocatorChange(locatorInfo);
        }

        /// <summary>
        /// Redraws on a model change. An AccessViolationException from chart drawing is only
        /// asserted and then swallowed. Any other exception is asserted and rethrown as a new
        /// Exception carrying the original message and inner exception.
        /// </summary>
        [EventSubscription(EventTopicNames.PSSModelChanged, ThreadOption.UserInterface)]
        public void OnUpdateView(object sender, DataEventArgs<bool> eventArgs)
        {
            try
            {
                UpdateView();
            }
            catch (AccessViolationException e)
            {
                Trace.Assert(false, e.Message, "call for CTS chart signal value drawing not successful");
            }
            catch (Exception e)
            {
                Trace.Assert(false, e.Message);
                throw new Exception(e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// Received whenever the simulation data was updated
        /// </summary>
        /// <param name="sender">Object sending event</param>
        /// <param name="eventArgs">Event data</param>
        /// 
        [EventSubscription(EventTopicNames.PssSimulationChanged, ThreadOption.UserInterface)]
        public void OnUpdateSimulation(object sender, EventArgs eventArgs)
        {
            // Same error handling as OnUpdateView, wrapped around the simulation redraw.
            try
            {
                UpdateSimulation();
            }
            catch (AccessViolationException e)
            {
                Trace.Assert(false, e.Message, "call for CTS chart signal value drawing not successful");
            }
            catch (Exception e)
            {
                Trace.Assert(false, e.Message);
                throw new Exception(e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// GET_REQUEST and POST_REQUEST leave the pending-change flag as it was. Every other status
        /// clears it, and only PUT_REQUEST sets it again.
        /// </summary>
        [EventSubscription("LimitChangedEvent", ThreadOption.UserInterface)]
        public void OnLimitChange(object sender, DataEventArgs<eLimitStatus> eventArgs)
        {
            eLimitStatus status = eventArgs.Data;

            if ((eLimitStatus.GET_REQUEST != status) && (eLimitStatus.POST_REQUEST != status))
            {
                _limitChanged = false;
                switch (status)
                {
                    case eLimitStatus.PUT_REQUEST:
                        _limitChanged = true;
                        break;
                }
            }

            // The simulation button is enabled when the server is up, the mode is offline and a
            // limit change is pending. It also stays enabled offline while a simulation is active.
            if ((_PSSService.IsServerUp) && (!_PSSService.IsOnline) && (_limitChanged))
            {
                View.SimulationEnabled = true;

            }
            else if (!_PSSService.IsOnline && _PSSService.IsSimulation)
            {
                View.SimulationEnabled = true;
            }
            else
            {
                View.SimulationEnabled = false;
            }

            // With the server up, the title bar is reset and then, if a change is pending,
            // overridden with orange. With the server down, the color is left as it is.
            if (_PSSService.IsServerUp)
            {
                View.ColorTitleBar(serverUpColor);
            }

            if ((_limitChanged) && (_PSSService.IsServerUp))
            {
                View.ColorTitleBar(Color.Orange);
            }
        }

        /// <summary>
        /// Reacts to a server connection change by reading the current state from the service
        /// rather than from the event data. It recomputes the simulation button, reopens the
        /// simulation channel when a simulation is active offline, and colors the title bar. When
        /// online with the server up, it also re-anchors the live window on server time. Exceptions
        /// are logged as warnings and rethrown.
        /// </summary>
        [EventSubscription("EventPdpServerState", ThreadOption.UserInterface)]
        public void OnPdpServerConnectionChange(object sender, DataEventArgs<bool> eventArgs)
        {
            try
            {
                if ((_PSSService.IsServerUp) && (!_PSSService.IsOnline) && (_limitChanged))
                {
                    View.SimulationEnabled = true;

                }
                else if (!_PSSService.IsOnline && _PSSService.IsSimulation)
                {
                    View.SimulationEnabled = true;
                }
                else
                {
                    View.SimulationEnabled = false;
                }
                // Reopens the channel in simulation state after a reconnect while an offline
                // simulation is active.
                if ((_PSSService.IsServerUp) && (!_PSSService.IsOnline) && (_PSSService.IsSimulation))
                {
                    _PSSService.SetChannelProviderState(DataProviderState.OpenSimulation);
                }

                if (_PSSService.IsServerUp)
                {
                    View.ColorTitleBar(serverUpColor);

                    if (_limitChanged)
                    {
                        View.ColorTitleBar(Color.Orange);
                    }
                    else
                    {
                        View.ColorTitleBar(serverUpColor);
                    }
                }
                else
                {
                    // A down server always wins: the down color replaces any orange pending-change
                    // color.
                    View.ColorTitleBar(serverDownColor);
                }

                if ((_PSSService.IsServerUp) && (_PSSService.IsOnline))
                {
                    //synchronize controllers locator time with server time. Timer message will update the locator
                    _lastTimestamp = _PSSService.RealTime;
                    // Same snapping as in UpdatePSSSettings: the right edge is rounded up in local
                    // time and the window is _span seconds long ending there. With _span 600, a
                    // local time of 12:03:20 becomes 12:04:00.
                    double right = SiguardTimeConverter.LocalDoubleFromUtcDouble(_lastTimestamp);
                    double blocked = GetBlockedTime(_span, right);
                    View.RangeRight = SiguardTimeConverter.UtcDoubleFromLocalDouble(blocked);
                    View.RangeLeft = View.RangeRight - _span;
                    View.DateSelection = View.RangeLeft;

                    // DeltaLeftSlider is divided by 10,000,000 to turn 100-ns ticks into the
                    // view's seconds. The selection end and the cursor are pinned to the live
                    // edge.
                    View.SelectionLeft = View.RangeLeft + _PSSService.DeltaLeftSlider / 10000000.0;
                    View.SelectionRight = View.RangeRight;
                    View.SelectionCurrent = View.RangeRight;

                    View.DatePickerEnabled = false;
                    View.SetPlaying(false);

                    long rangeLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeLeft);
                    long selectLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionLeft);
                    long hot = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionCurrent);
                    long selectRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionRight);
                    long rangeRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeRight);
                    LocatorInformation locatorInfo = new LocatorInformation(rangeLeft, selectLeft, hot, selectRight, rangeRight);
                    locatorInfo.MouseUp = true;
                    _PSSService.SetLocator(locatorInfo);
                    // Before the initial update in OnViewReady has finished, the locator is stored
                    // but not broadcast.
                    if (_viewUpdated)
                    {
                        _PSSService.LocatorChange(locatorInfo);
                    }
                }
            }
            catch (Exception exception)
            {
                ErrorInfoLog.LogException(exception, TraceEventType.Warning);
                throw;
            }
        }

        /// <summary>
        /// Stops playback once the tick time reaches RightLocator, the right selection edge in
        /// ticks of the locator the service currently holds.
        /// </summary>
        [EventSubscription(EventTopicNames.Tick, ThreadOption.UserInterface)]
        public void OnTick(object sender, DataEventArgs<long> eventArgs)
        {
            long now = eventArgs.Data;
            if (now >= _PSSService.LocatorInfo.RightLocator)
            {
                View.SetPlaying(false);
            }
        }

        #endregion UI-Event-Handlers (SUBSCRIPTIONS)

        #region Settings

        /// <summary>
        /// Received whenever the filter settings were updated
        /// </summary>
        /// <param name="sender">Object sending event</param>
        /// <param name="eventArgs">Filter settings</param>
        /// 
        [EventSubscription("PSSFavoritesSettings", ThreadOption.UserInterface)]
        public void OnPSSFavoritesSettings(object sender, EventArgs eventArgs)
        {
            // Reapplies all settings from the service; this does nothing before the view is ready.
            UpdatePSSSettings();
        }

        #endregion

        #region UI-Event-Handlers (OTHERS)

        /// <summary>
        /// Removes the chart from the view on request from the event sender.
        /// </summary>
        public void DeleteChart(object sender, EventArgs e)
        {
            View.DeletePSSChart();
        }

        #endregion UI-Event-Handlers (OTHERS)

        #region privateMethods

        /// <summary>
        /// Handle On View Ready
        /// </summary>
        private void _OnViewReady()
        {
            // Copies the name and limit once at start-up; later limit changes reach the view
            // through UpdateView.
            View.PSSName = _PSSService.PSSName;
            View.PSSLimit = _PSSService.PSSLimitValue;
        }

        /// <summary>
        /// Handle register methods for UI-Event-Method
        /// </summary>
        private void _InitPSSChartViewEvents()
        {
            // Subscribes each view event to its handler. This is called once from OnViewReady; a
            // second call would register every handler twice.
            View.UI_OnResolutionChanged += new VoidHandler(_OnView_ResolutionChanged_Handler);
            View.UI_OnSelectionChanging += new VoidHandler(_OnView_SelectionChanging_Handler);
            View.UI_OnRangeChanged += new VoidHandler(_OnView_RangeChanged_Handler);
            View.UI_OnDayChanged += new VoidHandler(_OnView_DayChanged_Handler);
            View.UI_OnToogleRealTime += new VoidHandler(_OnView_ToggleRealTime_Handler);
            View.UI_OnPlayPressed += new VoidHandler(_OnView_PlayPressed_Handler);
            View.UI_OnRewindPressed += new VoidHandler(_OnView_RewindPressed_Handler);
            View.UI_OnToggleSimulation += new VoidHandler(_OnView_ToggleSimulation_Handler);
        }

        private void _OnView_ResolutionChanged_Handler()
        {
            // A wait thread starts only when none is running, so a burst of resolution events
            // during one drag sends the resolution once, after the mouse button is released.
            if ((s_resizeThread == null) || ((s_resizeThread != null) && (!s_resizeThread.IsAlive)))
            {
                StartResizeThread();
            }
        }

        /// <summary>
        /// Runs while the selection is being dragged. In online mode it keeps the selection at
        /// least SubSpan wide. It resets the simulation if the range has moved away from the
        /// service's stored locator. It makes sure a SendLocation thread will deliver the final
        /// position, and meanwhile sends an intermediate locator.
        /// </summary>
        private void _OnView_SelectionChanging_Handler()
        {
            if (_PSSService.IsOnline)
            {
                // Example: with _span 3600, SubSpan is 600, so a 300-second online selection is
                // widened to 600 s by moving its left edge.
                if (SubSpan > (View.SelectionRight - View.SelectionLeft))
                {
                    View.SelectionLeft = View.SelectionRight - SubSpan;
                }
            }

            if ((SiguardTimeConverter.UtcDoubleFromUtcTicks(_PSSService.LocatorInfo.Left) != View.RangeLeft) ||
                (SiguardTimeConverter.UtcDoubleFromUtcTicks(_PSSService.LocatorInfo.Right) != View.RangeRight))
            {
                // Same simulation reset as in OnLoadTimeSlice, done only when the view's range
                // differs from the range in the service's locator. Dragging the selection within
                // an unchanged range keeps simulation results.
                View.SetSimulationText(_PSSService.SimulationButtonLabel(false));
                View.SetLimitViolations(true);
                View.ClearSimCurveData();
                if (_PSSService.IsSimulation)
                {
                    _OnView_ToggleSimulation_Handler();
                }
                else if ((_PSSService.IsServerUp) && _limitChanged && (!_PSSService.IsOnline))
                {
                    View.SimulationEnabled = true;
                }
                else
                {
                    View.SimulationEnabled = false;
                }
            }

            // The first event of a drag starts the thread; later events find it alive and only
            // send intermediate locators.
            if ((s_moveCursorThread == null) || ((s_moveCursorThread != null) && (!s_moveCursorThread.IsAlive)))
            {
                StartMoveCursorThread();
            }
            long rangeLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeLeft);
            long selectLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionLeft);
            long hot = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionCurrent);
            long selectRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionRight);
            long rangeRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeRight);
            
            LocatorInformation locatorInfo = new LocatorInformation(rangeLeft, selectLeft, hot, selectRight, rangeRight);

            if (!ReferenceEquals(_PSSService.LocatorInfo, locatorInfo))
            {
                // Intermediate drag positions go out with MouseUp false; the released position is
                // sent later by SendLocation with MouseUp true.
                locatorInfo.MouseUp = false;

                _PSSService.SetLocator(locatorInfo);
                _PSSService.LocatorChange(locatorInfo);
            }
        }

        /// <summary>
        /// Final step of a selection drag, reached through SendLocation. It applies the same online
        /// minimum width, traces the range and sends the locator with MouseUp true.
        /// </summary>
        private void _OnView_SelectionChanged_Handler()
        {
            if (_PSSService.IsOnline)
            {
                if (SubSpan > (View.SelectionRight - View.SelectionLeft))
                {
                    View.SelectionLeft = View.SelectionRight - SubSpan;
                }
            }

            // Trace lines are prefixed with className and formatted with the invariant culture.
            Trace.WriteLine(string.Format(m_CultureInfo, className + "PSS selection slider moved"));
            Trace.WriteLine(string.Format(m_CultureInfo, className + "Start: {0}, End: {1} UTC",
                                                         SiguardTimeConverter.DebugStringUtc(View.RangeLeft),
                                                         SiguardTimeConverter.DebugStringUtc(View.RangeRight)));


            long rangeLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeLeft);
            long selectLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionLeft);
            long hot = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionCurrent);
            long selectRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionRight);
            long rangeRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeRight);
            LocatorInformation locatorInfo = new LocatorInformation(rangeLeft, selectLeft, hot, selectRight, rangeRight);
            locatorInfo.MouseUp = true;

            _PSSService.SetLocator(locatorInfo);

            _PSSService.LocatorChange(locatorInfo);
        }

        /// <summary>
        /// Handles a new calendar range. It recomputes _span from the range length and resets the
        /// simulation. In online mode it also re-anchors the calendar on server time and pins the
        /// selection to the range end. It then sends the locator, the resolution index and the
        /// change.
        /// </summary>
        private void _OnView_RangeChanged_Handler()
        {
            // The return value is not used; the call updates _span, which SubSpan and
            // GetBlockedTime read next.
            GetSpan(View.RangeLeft, View.RangeRight);
            View.SetSimulationText(_PSSService.SimulationButtonLabel(false));
            View.SetLimitViolations(true);
            View.ClearSimCurveData();
            if (_PSSService.IsSimulation)
            {
                _OnView_ToggleSimulation_Handler();
            }
            else if ((_PSSService.IsServerUp) && _limitChanged && (!_PSSService.IsOnline)) 
            {
                View.SimulationEnabled = true;
            }
            else
            {
                View.SimulationEnabled = false;
            }

            double realTime = _PSSService.RealTime;
            if (_PSSService.IsOnline)
            {
                double blocked = GetBlockedTime(_span, SiguardTimeConverter.LocalDoubleFromUtcDouble(realTime));
                double intervallSelection = View.SelectionRight - View.SelectionLeft;
                // SubSpan stores its result in _subSpan as it is read, so this fallback is the
                // same minimum width that was just compared.
                if (intervallSelection < SubSpan) intervallSelection = _subSpan;
                // Counts the SubSpan steps from the range end (in local time) to the snapped
                // server time. The difference is cast to int before the integer division. Example:
                // span 3600 (SubSpan 600) with the snapped time 1,500 s after the range end gives
                // 1500 / 600 = 2 steps.
                int calStep = ((int)(blocked - SiguardTimeConverter.LocalDoubleFromUtcTicks(SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeRight)))) / SubSpan;
                View.MoveCalendarRange(calStep);
                // After MoveCalendarRange, the selection keeps its width, and both it and the
                // cursor end at the new range end.
                View.SelectionLeft = View.RangeRight - intervallSelection;
                View.SelectionRight = View.RangeRight;
                View.SelectionCurrent = View.RangeRight;
            }
            View.DateSelection = View.RangeLeft;
            Trace.WriteLine(string.Format(m_CultureInfo, className + "SelectionLeft: {0}, SelectionRight: {1} UTC",
                                                         SiguardTimeConverter.DebugStringUtc(View.SelectionLeft),
                                                         SiguardTimeConverter.DebugStringUtc(View.SelectionRight)));
            Trace.WriteLine(string.Format(m_CultureInfo, className + "Start: {0}, End: {1} UTC; servertime: {2}",
                                                         SiguardTimeConverter.DebugStringUtc(View.RangeLeft),
                                                         SiguardTimeConverter.DebugStringUtc(View.RangeRight),
                                                         SiguardTimeConverter.DebugStringUtc(realTime)));

            long rangeLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeLeft);
            long selectLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionLeft);
            long hot = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionCurrent);
            long selectRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionRight);
            long rangeRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeRight);
            LocatorInformation locatorInfo = new LocatorInformation(rangeLeft, selectLeft, hot, selectRight, rangeRight);
            locatorInfo.MouseUp = true;
            _PSSService.SetLocator(locatorInfo);

            // The resolution index is sent between storing and broadcasting the locator.
            _PSSService.SetResolutionIndex(View.Resolution, View.SelectorIndex);
            _PSSService.LocatorChange(locatorInfo);
        }

        /// <summary>
        /// Moves the range by View.DayShift seconds while keeping the selection's offsets inside
        /// it. The simulation is reset first, as for any range change.
        /// </summary>
        private void _OnView_DayChanged_Handler()
        {
            View.SetSimulationText(_PSSService.SimulationButtonLabel(false));
            View.SetLimitViolations(true);
            View.ClearSimCurveData();
            if (_PSSService.IsSimulation)
            {
                _OnView_ToggleSimulation_Handler();
            }
            else if ((_PSSService.IsServerUp) && _limitChanged && (!_PSSService.IsOnline))
            {
                View.SimulationEnabled = true;
            }
            else
            {
                View.SimulationEnabled = false;
            }

            // Offsets are measured before the shift: selection start from range start, cursor from
            // selection start, and selection width. Example: range 0..86400, selection 3600..7200
            // with cursor 5400 and DayShift 86400 give range 86400..172800, selection 90000..93600
            // and cursor 91800.
            double selectionRange = View.SelectionLeft - View.RangeLeft;
            double intervallSelectionLeft = View.SelectionCurrent - View.SelectionLeft;
            double intervallSelectionRight = View.SelectionRight - View.SelectionLeft;
       
            View.RangeLeft = View.RangeLeft + View.DayShift;
            // Reads the already shifted RangeLeft, so the window length becomes _span whatever its
            // previous width was.
            View.RangeRight = View.RangeLeft + _span;

            double selectionLeft = View.RangeLeft + selectionRange;
            double selectionHot = selectionLeft + intervallSelectionLeft;
            double selectionRight = selectionLeft + intervallSelectionRight;

            // Forward shifts set right, cursor, then left; backward shifts use the reverse order.
            // This way, after each single assignment, left is at most cursor and cursor at most
            // right, as long as the selection was ordered before.
            if (View.DayShift > 0)
            {
                View.SelectionRight = selectionRight;
                View.SelectionCurrent = selectionHot;
                View.SelectionLeft = selectionLeft;
            }
            else
            {
                View.SelectionLeft = selectionLeft;
                View.SelectionCurrent = selectionHot;
                View.SelectionRight = selectionRight;
            }
            View.DateSelection = View.RangeLeft;

            long rangeLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeLeft);
            long selectLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionLeft);
            long hot = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionCurrent);
            long selectRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionRight);
            long rangeRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeRight);
            LocatorInformation locatorInfo = new LocatorInformation(rangeLeft, selectLeft, hot, selectRight, rangeRight);
            locatorInfo.MouseUp = true;

            _PSSService.SetLocator(locatorInfo);

            _PSSService.LocatorChange(locatorInfo);
        }

        /// <summary>
        /// Switches between live and historical mode. isOnline is computed before the toggle, so it
        /// holds the target mode, and it is used for the simulation button instead of the service
        /// flag.
        /// </summary>
        private void _OnView_ToggleRealTime_Handler()
        {
            bool isOnline = !_PSSService.IsOnline;
            _PSSService.ToggleSiguardContext();
            View.SetSimulationText(_PSSService.SimulationButtonLabel(false));
            View.SetLimitViolations(true);
            View.ClearSimCurveData();
            if (_PSSService.IsSimulation)
            {
                // The enabled state that _RefreshSimulationState sets inside this call is
                // overwritten just below using the target mode.
                _OnView_ToggleSimulation_Handler();
            }
            if ((_PSSService.IsServerUp) && _limitChanged && (!isOnline))
            {
                View.SimulationEnabled = true;
            }
            else
            {
                View.SimulationEnabled = false;
            }

            double realTime = _PSSService.RealTime;
            if (isOnline)
            {
                double blocked = GetBlockedTime(_span, SiguardTimeConverter.LocalDoubleFromUtcDouble(realTime));
                // This is the width from the selection start to the old range end. It is kept when
                // the selection is pinned to the new live edge, and raised to at least SubSpan.
                double intervallSelectionRight = View.RangeRight - View.SelectionLeft;
                View.RangeRight = SiguardTimeConverter.UtcDoubleFromLocalDouble(blocked);
                // The left edge is found by subtracting _span from the snapped local time as a
                // DateTime and then converting the result to UTC. The subtraction therefore
                // happens in local clock time.
                DateTime timestamp = new DateTime(SiguardTimeConverter.LocalTickFromLocalDouble(blocked));
                TimeSpan spanTime = TimeSpan.FromSeconds(_span);
                DateTime newTimestamp = timestamp.Subtract(new TimeSpan(spanTime.Ticks));
                View.RangeLeft = SiguardTimeConverter.UtcDoubleFromUtcDateTime(newTimestamp.ToUniversalTime());
                View.SelectionLeft = View.RangeRight - intervallSelectionRight;
                View.SelectionRight = View.RangeRight;
                if (SubSpan > intervallSelectionRight) { View.SelectionLeft = View.SelectionRight - SubSpan; }
                View.SelectionCurrent = View.RangeRight;
                View.DatePickerEnabled = false;
                View.DateSelection = View.RangeLeft;
                View.SetPlaying(false);
            }
            else
            {
                // Offline, the selection may not end beyond the current server time, and the
                // cursor moves to the middle of the selection.
                View.SelectionRight = Math.Min(realTime, View.RangeRight);
                View.SelectionCurrent = (View.SelectionLeft + View.SelectionRight) / 2;
                View.DatePickerEnabled = true;
            }
            Trace.WriteLine(string.Format(m_CultureInfo, className + "Context switch to {2}, Start: {0}, End: {1} UTC; servertime: {3}",
                                                         SiguardTimeConverter.DebugStringUtc(View.RangeLeft),
                                                         SiguardTimeConverter.DebugStringUtc(View.RangeRight),
                                                         isOnline ? "online" : "offline",
                                                         SiguardTimeConverter.DebugStringUtc(realTime)));

            long rangeLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeLeft);
            long selectLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionLeft);
            long hot = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionCurrent);
            long selectRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionRight);
            long rangeRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeRight);
            LocatorInformation locatorInfo = new LocatorInformation(rangeLeft, selectLeft, hot, selectRight, rangeRight);
            locatorInfo.MouseUp = true;
            _PSSService.SetLocator(locatorInfo);

            _PSSService.LocatorChange(locatorInfo);
        }

        /// <summary>
        /// The service returns the new playing state, which the view then displays.
        /// </summary>
        private void _OnView_PlayPressed_Handler()
        {
            View.SetPlaying(_PSSService.PlayPressed());
        }

        private void _OnView_RewindPressed_Handler()
        {
            _PSSService.RewindPressed();
        }

        /// <summary>
        /// Also called by the range and mode handlers to end an active simulation; it is always
        /// followed by a state refresh.
        /// </summary>
        private void _OnView_ToggleSimulation_Handler()
        {
            _PSSService.TogglePSSSimulation();
            _RefreshSimulationState();
        }

        /// <summary>
        /// Updates the simulation button, then chooses the channel provider state by priority:
        /// OpenSimulation while simulating, Close when the server is down, Open while waiting for
        /// data, otherwise OpenLive. The early returns make the first matching condition decide.
        /// </summary>
        private void _RefreshSimulationState()
        {
            View.SetSimulationText(_PSSService.SimulationButtonLabel(_PSSService.IsSimulation));
            if ((_PSSService.IsServerUp) && _limitChanged && (!_PSSService.IsOnline))
            {
                View.SimulationEnabled = true;
            }
            else
            {
                View.SimulationEnabled = false;
            }
            if (_PSSService.IsSimulation)
            {
                _PSSService.SetChannelProviderState(DataProviderState.OpenSimulation);
                return;
            }
            if (!_PSSService.IsServerUp)
            {
                _PSSService.SetChannelProviderState(DataProviderState.Close);
                return;
            }
            if (_PSSService.IsWaitingForData)
            {
                _PSSService.SetChannelProviderState(DataProviderState.Open);
                return;
            }
            
            _PSSService.SetChannelProviderState(DataProviderState.OpenLive);
        }

        /// <summary>
        /// Thread for handling a graph resize
        /// </summary>

        private void StartResizeThread()
        {
            // Runs SendResolution on a new named thread and keeps it in the static field that
            // _OnView_ResolutionChanged_Handler checks.
            ThreadStart start = new ThreadStart(SendResolution);
            s_resizeThread = new Thread(start);
            s_resizeThread.Name = @"SendResolution";
            s_resizeThread.Start();
        }

        /// <summary>
        /// Polls every 500 ms until the left mouse button is up, so the resolution is sent once,
        /// when the drag ends. This runs on the background thread.
        /// </summary>
        private void SendResolution()
        {
            while (Control.MouseButtons == MouseButtons.Left)
            {
                Thread.Sleep(500);
            }
            _PSSService.SetResolution(View.Resolution);
        }

        private void StartMoveCursorThread()
        {
            // The context is taken here, on the thread that raised the view event, because
            // SynchronizationContext.Current is per thread and the new worker would not have it.
            _uiContext = SynchronizationContext.Current;
            ThreadStart start = new ThreadStart(SendLocation);
            s_moveCursorThread = new Thread(start);
            s_moveCursorThread.Name = @"SendLocation";
            s_moveCursorThread.Start();
        }

        /// <summary>
        /// Polls every 200 ms until the left button is released, then runs the final selection
        /// handler. The handler is posted to the captured context when there is one, otherwise it
        /// runs directly on this worker thread.
        /// </summary>
        private void SendLocation()
        {
            while (Control.MouseButtons == MouseButtons.Left)
            {
                Thread.Sleep(200);
            }
            if (_uiContext != null)
            {
                _uiContext.Post(delegate { _OnView_SelectionChanged_Handler(); }, null);
            }
            else
            {
                _OnView_SelectionChanged_Handler();
            }
        }

        /// <summary>
        /// Pulls the latest chart values. It pushes a changed limit and advances the live window to
        /// the timestamp of the last entry in the dictionary's enumeration order. It then adds all
        /// values to the curves, clearing them first when IsChannelUpdateRight is false. Null or
        /// empty data leaves the curves as they are.
        /// </summary>
        private void UpdateView()
        {
            double limit = _PSSService.PSSLimitValue;
            if (View.PSSLimit != limit)
            {
                View.PSSLimit = _PSSService.PSSLimitValue;
            }
            IDictionary<double, IxChannelData> data = _PSSService.PSSChartValues;
            if (null != data)
            {
                if (0 < data.Count)
                {
                    UpdateLocator(data.Values.Last().dTime);

                    if (!_PSSService.IsChannelUpdateRight)
                    {
                        View.ClearCurveData();
                    }
                    View.UpdateCurveData(new List<IxChannelData>(data.Values));
                }
            }
        }

        /// <summary>
        /// Refreshes the simulation button and channel state. Only when simulated values exist does
        /// it hide limit violations and replace the simulated curves with them.
        /// </summary>
        private void UpdateSimulation()
        {
            _RefreshSimulationState();
            IDictionary<double, IxChannelData> simulationData = _PSSService.PSSSimulationValues;
            if (null != simulationData)
            {
                if (0 < simulationData.Count)
                {
                    View.SetLimitViolations(false);
                    View.ClearSimCurveData();
                    View.UpdateSimCurveData(new List<IxChannelData>(simulationData.Values));
                }
            }
        }

        /// <summary>
        /// Follows incoming data in live mode. It moves the range's right edge to the snapped data
        /// time and shifts both range start and selection start by the same delta, so both widths
        /// stay the same. The selection end and the cursor stay at the live edge.
        /// </summary>
        private void UpdateLocator(double right)
        {
            if ((_PSSService.IsOnline) && (right > _lastTimestamp))
            {
                _lastTimestamp = right;
                // Blocked in local time like the other call sites, then converted back to UTC.
                double blocked = SiguardTimeConverter.UtcDoubleFromLocalDouble(GetBlockedTime(_span, SiguardTimeConverter.LocalDoubleFromUtcDouble(right)));
                // Example with a local offset of zero: _span 3600 and a data time of 7250 snap to
                // 7800. With RangeRight 7200 the delta is 600, so the range moves from 3600..7200
                // to 4200..7800. A zero delta sends nothing.
                double delta = blocked - View.RangeRight;
                if (0.0 != delta)
                {
                    View.RangeRight = blocked;
                    View.RangeLeft = View.RangeLeft + delta;
                    View.SelectionLeft = View.SelectionLeft + delta;
                    View.SelectionRight = View.RangeRight;
                    View.SelectionCurrent = View.RangeRight;
                    View.DateSelection = View.RangeLeft;

                    long rangeLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeLeft);
                    long selectLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionLeft);
                    long hot = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionCurrent);
                    long selectRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionRight);
                    long rangeRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeRight);
                    LocatorInformation locatorInfo = new LocatorInformation(rangeLeft, selectLeft, hot, selectRight, rangeRight);
                    // Unlike the user-driven handlers, this automatic move is sent with MouseUp
                    // false and DoLocatorUpdate true.
                    locatorInfo.MouseUp = false;
                    locatorInfo.DoLocatorUpdate = true;
                    _PSSService.SetLocator(locatorInfo);

                    _PSSService.LocatorChange(locatorInfo);
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole view state from the service's stored settings: mode, selector index
        /// and its span, and a range ending at the snapped server time. The selection comes from
        /// the stored slider offsets when offline, or is pinned to the live edge when online. It
        /// then sends locator, resolution and resolution index, and broadcasts the change.
        /// </summary>
        private void UpdatePSSSettings()
        {
            if (_viewReady)
            {
                bool isOnline = _PSSService.IsOnline;
                View.SetRealTime(isOnline, _PSSService.ModeButtonLabel(isOnline));

                View.SelectorIndex = _PSSService.RangeSelectorIndex;
                // The _span set from the index here is what GetBlockedTime and SubSpan use below
                // and in later handlers.
                _span = GetSpanFromIndex(_PSSService.RangeSelectorIndex);

                // Starts from the current server time rather than the last data time, so each
                // settings update re-anchors the window.
                _lastTimestamp = _PSSService.RealTime;

                double right = SiguardTimeConverter.LocalDoubleFromUtcDouble(_lastTimestamp);
                double blocked = GetBlockedTime(_span, right);
                View.RangeRight = SiguardTimeConverter.UtcDoubleFromLocalDouble(blocked);
                View.RangeLeft = View.RangeRight - _span;
                View.DateSelection = View.RangeLeft;
                if ((_PSSService.IsServerUp) && _limitChanged && (!isOnline))
                {
                    View.SimulationEnabled = true;

                }
                else
                {
                    View.SimulationEnabled = false;
                }
                if (!isOnline)
                {
                    // Offsets are ticks from the range start, divided by 10,000,000 to give
                    // seconds. Example: DeltaLeftSlider 36,000,000,000 puts the selection start
                    // 3600 s after RangeLeft.
                    View.SelectionLeft = View.RangeLeft + _PSSService.DeltaLeftSlider / 10000000.0;
                    View.SelectionRight = View.RangeLeft + _PSSService.DeltaRightSlider / 10000000.0;
                    View.SelectionCurrent = View.RangeLeft + _PSSService.DeltaMiddleSlider / 10000000.0;
                    View.DatePickerEnabled = true;
                }
                else
                {
                    View.SelectionLeft = View.RangeLeft + _PSSService.DeltaLeftSlider / 10000000.0;
                    View.SelectionRight = View.RangeRight;
                    View.SelectionCurrent = View.RangeRight;
                    View.DatePickerEnabled = false;
                    View.SetPlaying(false);
                }

                long rangeLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeLeft);
                long selectLeft = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionLeft);
                long hot = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionCurrent);
                long selectRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.SelectionRight);
                long rangeRight = SiguardTimeConverter.UtcTickFromUtcDouble(View.RangeRight);
                LocatorInformation locatorInfo = new LocatorInformation(rangeLeft, selectLeft, hot, selectRight, rangeRight);
                locatorInfo.MouseUp = true;
                _PSSService.SetLocator(locatorInfo);

                // The resolution is sent directly here, whereas a resolution drag waits for the
                // mouse release in SendResolution.
                _PSSService.SetResolution(View.Resolution);
                _PSSService.SetResolutionIndex(View.Resolution, View.SelectorIndex);

                _PSSService.LocatorChange(locatorInfo);
                // Only the down color is set here; the up and orange colors come from the limit
                // and server-state handlers.
                if (!_PSSService.IsServerUp)
                {
                    View.ColorTitleBar(serverDownColor);
                }
            }

        }

        /// <summary>
        /// Rounds a time in seconds up to the grid that belongs to the window length. The grid is 1
        /// s for a 10 s window, 10 s for 60, 1 min for 600 and for unknown spans, 10 min for 3600,
        /// 1 h for 6 h and 1 day, and 1 day for a week and the month lengths. A time already on the
        /// grid is returned unchanged. Example: span 3600 and time 7250 give the ceiling of 12.08,
        /// which is 13, times 600 = 7800.
        /// </summary>
        private double GetBlockedTime(int span, double time)
        {
            switch (span)
            {
                case 10:
                    return Math.Ceiling(time);
                case 60:
                    return Math.Ceiling(time / 10) * 10;
                case 600:
                    return Math.Ceiling(time / 60) * 60;
                case 3600:
                    return Math.Ceiling(time / 600) * 600;
                case 21600:
                    return Math.Ceiling(time / 3600) * 3600;
                case 86400:
                    return Math.Ceiling(time / 3600) * 3600;
                case 604800:
                    return Math.Ceiling(time / 86400) * 86400;
                case 2419200:
                    return Math.Ceiling(time / 86400) * 86400;
                case 2505600:
                    return Math.Ceiling(time / 86400) * 86400;
                case 2592000:
                    return Math.Ceiling(time / 86400) * 86400;
                case 2678400:
                    return Math.Ceiling(time / 86400) * 86400;
                default:
                    return Math.Ceiling(time / 60) * 60;
            }
        }

        /// <summary>
        /// abschätzung eines Blockraums in sekunden für einen zeitbereich
        /// </summary>
        /// <param name="start">Start des Zeitbereichs</param>
        /// <param name="end">Ende des Zeitbereichs</param>
        /// <returns></returns>
        private int GetSpan(double start, double end)
        {
            // Rounds the range length to whole seconds (adding 0.5 before truncating) and maps it
            // to a standard window, storing it in _span as well as returning it. Lengths of at
            // most 1 (including negative ones) give 1. The thresholds 10, 60, 600 and 3600 map to
            // themselves. Lengths of 3601 to 25200 s give 21600, up to 90000 give 86400, up to
            // 608400 give 604800, and up to 2682000 give 2592000. Anything longer falls back to
            // 600. Example: 4000.4 s becomes 4000, which maps to 21600.
            _span = Convert.ToInt32(Math.Truncate(end - start + 0.5));
            if (_span <= 1) { _span = 1; return _span; }
            if (_span <= 10) { _span = 10; return _span; }
            if (_span <= 60) { _span = 60; return _span; }
            if (_span <= 600) { _span = 600; return _span; }
            if (_span <= 3600) { _span = 3600; return _span; }
            if (_span <= 18000) { _span = 21600; return _span; } //(5 * 3600) 
            if (_span <= 21600) { _span = 21600; return _span; }
            if (_span <= 25200) { _span = 21600; return _span; } //(7 * 3600)
            if (_span <= 82800) { _span = 86400; return _span; } //(23 * 3600)
            if (_span <= 86400) { _span = 86400; return _span; }
            if (_span <= 90000) { _span = 86400; return _span; } //25 * 3600
            if (_span <= 601200) { _span = 604800; return _span; } //(6 * 24 * 3600 + 1 * 3600) 
            if (_span <= 604800) { _span = 604800; return _span; }
            if (_span <= 608400) { _span = 604800; return _span; } //(7 * 24 * 3600 + 1 * 3600)
            if (_span <= 2415600) { _span = 2592000; return _span; } //(27 * 24 * 3600 + 23 * 3600) 
            if (_span <= 2419200) { _span = 2592000; return _span; } 
            if (_span <= 2422800) { _span = 2592000; return _span; } //(28 * 24 * 3600 + 1 * 3600)
            if (_span <= 2502000) { _span = 2592000; return _span; } //(28 * 24 * 3600 + 23 * 3600) 
            if (_span <= 2505600) { _span = 2592000; return _span; } 
            if (_span <= 2509200) { _span = 2592000; return _span; } //(29 * 24 * 3600 + 1 * 3600)
            if (_span <= 2588400) { _span = 2592000; return _span; } //(29 * 24 * 3600 + 23 * 3600) 
            if (_span <= 2592000) { _span = 2592000; return _span; }
            if (_span <= 2595600) { _span = 2592000; return _span; } //(30 * 24 * 3600 + 1 * 3600)
            if (_span <= 2674800) { _span = 2592000; return _span; } //(30 * 24 * 3600 + 23 * 3600) 
            if (_span <= 2678400) { _span = 2592000; return _span; }
            if (_span <= 2682000) { _span = 2592000; return _span; } //(31 * 24 * 3600 + 1 * 3600)
            _span = 600; return _span;
        }

        /// <summary>
        /// Same rounding as GetSpan, but up to a week it picks the smallest standard window at
        /// least as long as the slice, and every length above a week maps to 2592000. Example: a
        /// 90000 s slice exceeds 86400 and gets 604800.
        /// </summary>
        private int GetSpanForTimeSlice(double start, double end)
        {
            _span = Convert.ToInt32(Math.Truncate(end - start + 0.5));
            if (_span <= 1) { _span = 1; return _span; }
            if (_span <= 10) { _span = 10; return _span; }
            if (_span <= 60) { _span = 60; return _span; }
            if (_span <= 600) { _span = 600; return _span; }
            if (_span <= 3600) { _span = 3600; return _span; }
            if (_span <= 21600) { _span = 21600; return _span; }
            if (_span <= 86400) { _span = 86400; return _span; }
            if (_span <= 604800) { _span = 604800; return _span; }
            if (_span > 604800) { _span = 2592000; return _span; }
            _span = 600; return _span;
        }

        /// <summary>
        /// Anzahl der Kalenderfenster
        /// </summary>
		int _span = 600;

        /// <summary>
        /// Abschätzung der Blockzeit basierend auf einer zshahl von Kalenderfenstern
        /// </summary>
        int _subSpan = 60;

        /// <summary>
        /// Abschätzung der Blockzeit basierend auf einer zshahl von Kalenderfenstern
        /// </summary>
        int SubSpan
        {
            // The finer step inside the current window, used as the minimum online selection width
            // and as the calendar step. It is one tenth of 10, 60, 600 and 3600, one hour for 6 h
            // and 1 day, and one day for a week and the month lengths. It is 2678400 for 31536000
            // and 31622400, and 60 s for any other span. The getter also stores the result in
            // _subSpan.
            get
            {
                switch (_span)
                {
                    case 10: _subSpan = 01;
                        break;
                    case 60: _subSpan = 10;
                        break;
                    case 600: _subSpan = 60;
                        break;
                    case 3600: _subSpan = 600;
                        break;
                    case 21600: _subSpan = 3600;
                        break;
                    case 86400: _subSpan = 3600;
                        break;
                    case 604800: _subSpan = 86400;
                        break;
                    case 2419200: _subSpan = 86400;
                        break;
                    case 2505600: _subSpan = 86400;
                        break;
                    case 2592000: _subSpan = 86400;
                        break;
                    case 2678400: _subSpan = 86400;
                        break;
                    case 31536000: _subSpan = 2678400;
                        break;
                    case 31622400: _subSpan = 2678400;
                        break;
                    default: _subSpan = 60;
                        break;
                }
                return _subSpan;
            }
        }

        /// <summary>
        /// Maps selector indices 0 to 7 to windows from 30 days down to 10 s; any other index gives
        /// 600 s. Example: index 3 gives 6 × 3600 = 21600.
        /// </summary>
        private int GetSpanFromIndex(int rangeSelectorIdx)
        {
            switch (rangeSelectorIdx)
            {
                case (0) : return (Convert.ToInt32(TimeSpan.FromDays(30.0).TotalSeconds));
                case (1) : return (Convert.ToInt32(TimeSpan.FromDays(7.0).TotalSeconds));
                case (2) : return (Convert.ToInt32(TimeSpan.FromDays(1.0).TotalSeconds));
                case (3) : return (Convert.ToInt32(TimeSpan.FromHours(6.0).TotalSeconds));
                case (4) : return (Convert.ToInt32(TimeSpan.FromHours(1.0).TotalSeconds));
                case (5) : return (Convert.ToInt32(TimeSpan.FromMinutes(10.0).TotalSeconds));
                case (6) : return (Convert.ToInt32(TimeSpan.FromMinutes(1.0).TotalSeconds));
                case (7) : return (Convert.ToInt32(TimeSpan.FromSeconds(10.0).TotalSeconds));
            }
            return (Convert.ToInt32(TimeSpan.FromMinutes(10.0).TotalSeconds));
        }

        /// <summary>
        /// Reverses GetSpanFromIndex for its windows. All the month and year lengths listed map to
        /// index 0, and unknown spans such as 1 map to index 5, the 10-minute entry.
        /// </summary>
        private int GetIndexFromSpan(int span)
        {
            switch (span)
            {
                case 10: return 7;
                case 60: return 6;
                case 600 : return 5;
                case 3600 : return 4;
                case 21600 : return 3;
                case 86400 : return 2;
                case 604800 : return 1;
                case 2419200 : return 0 ;
                case 2505600 : return 0 ;
                case 2592000 : return 0 ;
                case 2678400 : return 0 ;
                case 31536000 : return 0 ;
                case 31622400 : return 0 ;
                default: return 5;
            }
        }
        #endregion privateMethods

        #region Constant

        /// <summary>
		/// property to establish class name
		/// </summary>
		private readonly string className = MethodBase.GetCurrentMethod().DeclaringType.Name + ": ";

        /// <summary>
        /// Invariant culture.
        /// </summary>
        private readonly CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;

        #endregion Constant
    }
}
