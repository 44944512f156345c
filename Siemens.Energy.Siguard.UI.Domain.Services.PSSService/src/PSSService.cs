namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    using System.Diagnostics;
    using Siemens.Energy.Siguard.UI.Common.Library;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.Utility;
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.IO;
    using System.Collections.Generic;
    using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
    using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
    using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

    /// <summary>
    /// This class implements the service of the PSS artefacts
    /// </summary>
    public class PSSService : IPSSService
    {
        /// <summary>
        /// \var MinTimeBetweenLocatorChangeEvents
        /// Defines the minimum time difference of two events that are processed in the PSS
        /// </summary>
        public const int MinTimeBetweenLocatorChangeEvents = 500000;
        
        /// <summary>
        /// Configuration service
        /// </summary>
        private IConfigurationService _configService;

        /// <summary>
        /// Data Provider service
        /// </summary>
        private IDPService _DPService;

        /// <summary>
        /// Limit service
        /// </summary>
        private ILimitService _LimitService;

        /// <summary>
        /// Time service
        /// </summary>
        private ITimeService _TimeService;

        /// <summary>
        /// PSS location information
        /// </summary>
        LocatorInformation _tempLocator = new LocatorInformation(0, 0, 0, 0, 0);

        /// <summary>
        /// Instance of model
        /// </summary>
        private PSSModel _Model;

        /// <summary>
        /// PSS favorites data
        /// </summary>
        private PSSFavData _favData = new PSSFavData();

        /// <summary>
        /// Flag to represent whether it is playing or not
        /// </summary>
        private bool _IsPlaying;

        /// <summary>
        /// Flag to represent whether the siguard is online or not
        /// </summary>
        private bool _IsOnline;

        /// <summary>
        /// Flag to represent whether it is simulation or not
        /// </summary>
        private bool _IsSimulation;

        /// <summary>
        /// last window timestamp at replay time
        /// </summary>
        private long _lastTimestamp;

        /// <summary>
        /// sorted dictionary with key = time, value = measured simulation values
        /// </summary>
        private IDictionary<double, IxChannelData> _simValues = new SortedDictionary<double, IxChannelData>();
        
        /// <summary>
        /// simulation instance to generate PSS simuation values
        /// </summary>
        private PSSSimulation _sim;

        /// <summary>
        /// Flag to force the first resolution change
        /// </summary>
        private bool _bfirst = true;
        
        /// <summary>
        /// The model and the simulation are each built by whichever dependency setter runs last
        /// with its partner already set, so the injection order does not matter.
        /// </summary>
        [ServiceDependency, SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        /// <summary>
        /// method to set PDP service
        /// </summary>
        public IDPService DpService
        {
            set
            {
                _DPService = value;
                if (null != _DPService && null != _configService)
                {
                    // Every call with both services present creates a new model and drops the
                    // previous one, including its locator and values.
                    _Model = new PSSModel(_DPService, _configService, this);
                }
                if (null != _DPService && null != _LimitService)
                {
                    _sim = new PSSSimulation(_LimitService, _DPService, this);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), ServiceDependency]
        /// <summary>
        /// method to set configuration service
        /// </summary>
        public IConfigurationService cService
        {
            set
            {
                _configService = value;
                if (null != _configService && null != _DPService)
                {
                    // Same rebuild as in the DP service setter, so a model exists once both
                    // services have been injected.
                    _Model = new PSSModel(_DPService, _configService, this);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), ServiceDependency]
        /// <summary>
        /// method to set limit service
        /// </summary>
        public ILimitService LimitService
        {
            set
            {
                _LimitService = value;
                if (null != _LimitService && null != _DPService)
                {
                    // The simulation needs the limit and DP services, so it is built here or in
                    // the DP service setter, whichever runs second.
                    _sim = new PSSSimulation(_LimitService, _DPService, this);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), ServiceDependency]
        /// <summary>
        /// method to set time service
        /// </summary>
        public ITimeService TimeService
        {
            set
            {
                _TimeService = value;
            }
        }

        /// <summary>
        /// PSS module change event
        /// </summary>
        [EventPublication("PSSModelChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<bool>> PSSModelChangeEventHandler;

        /// <summary>
        /// Method to raise the PSS module change event
        /// </summary>
        /// <param name="ChangeWeNeed";> PSS module change flag</param>
        public virtual void PSSModelChangeEvent(bool ChangeWeNeed)
        {
            // The handler is called without a null check, so this throws if nothing subscribes to
            // the event.
            PSSModelChangeEventHandler(this, new DataEventArgs<bool>(ChangeWeNeed));
        }

        /// <summary>
        /// PSS resolution change event
        /// </summary>
        [EventPublication("PssResolutionChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<int>> PssResolutionChangeEvent;

        /// <summary>
        /// Method to raise the PSS resolution change event
        /// </summary>
        /// <param name="Resolution";> PSS resolution</param>
        protected virtual void EventPSSResolutionChanged(int Resolution)
        {
            // No null check is made, so raising this event with no subscriber throws.
            PssResolutionChangeEvent(this, new DataEventArgs<int>(Resolution));
        }

        /// <summary>
        /// PSS locator change event
        /// </summary>
        [EventPublication("PssLocatorChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<LocatorInformation>> PSSLocatorChangeEvent;

        /// <summary>
        /// Method to raise the PSS locator change event
        /// </summary>
        /// <param name="location";> PSS locator position</param>
        protected virtual void EventPSSLocationChanged(LocatorInformation location)
        {
            PSSLocatorChangeEvent(this, new DataEventArgs<LocatorInformation>(location));
        }

        /// <summary>
        /// PSS siguard context change event
        /// </summary>
        [EventPublication("PSSSiguardContextChange", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<bool>> PSSContextChangeEvent;

        /// <summary>
        /// Method to raise the siguard context change event
        /// </summary>
        /// <param name="online";> siguard online flag</param>
        protected virtual void EventPSSContextChange(bool online)
        {
            PSSContextChangeEvent(this, new DataEventArgs<bool>(online));
        }

        /// <summary>
        /// PSS favorites setting changes
        /// </summary>
        [EventPublication("PSSFavoritesSettings", PublicationScope.Global)]
        public event EventHandler<EventArgs> PSSFavoritesSettings;

        /// <summary>
        /// method to raise the PSS favorites setting change event
        /// </summary>
        protected virtual void OnPSSFavoritesSettings()
        {
            EventHandler<EventArgs> handler = PSSFavoritesSettings;
            // The handler is copied first, so a subscriber leaving between the check and the call
            // cannot cause a null call.
            if(null != handler)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// PSS simulation changes
        /// </summary>
        [EventPublication("PssSimulationChanged", PublicationScope.Global)]
        public event EventHandler<EventArgs> PssSimulationChanged;

        /// <summary>
        /// method to raise the PSS simulation change event
        /// </summary>
        protected virtual void OnPssSimulationChanged()
        {
            EventHandler<EventArgs> handler = PssSimulationChanged;
            if (null != handler)
                handler(this, new EventArgs());
        }


        [EventSubscription("DeletePSSSimFilesEvent", ThreadOption.UserInterface)]
        /// <summary>
        /// This Method will get called whenever Shell begins to exit
        /// It will delete the simfiles.
        /// </summary>
        /// <param name="sender">Shell which begings to exit</param>
        /// <param name="e">Shell close event</param>
        public void OnShellClosing(object sender, EventArgs e)
        {
            try
            {
                // Only access and IO failures are logged as warnings; any other exception
                // propagates while the shell closes.
                _sim.DeleteFiles();
            }
            catch (System.UnauthorizedAccessException Uex)
            {
                ErrorInfoLog.LogException("Shell Close: ", Uex, TraceEventType.Warning);
            }
            catch (System.IO.IOException Iex)
            {
                ErrorInfoLog.LogException("Shell Close: ", Iex, TraceEventType.Warning);
            }
        }

        /// <summary>
        /// Called on locator changes directed to the PSS.
        /// Reflects the position of the locator in the TrendChartCurves
        /// </summary>
        /// <param name="sender">The publisher of the event.</param>
        /// <param name="eventArgs">A LocatorInformation object.</param>
        [EventSubscription("LocatorChanged", ThreadOption.UserInterface)]
        public void OnLocatorChanged(object sender, DataEventArgs<LocatorInformation> eventArgs)
        {
            // The model stores its own copy of the locator, so the sender's object can still
            // change without affecting it.
            _Model.SetLocator(eventArgs.Data);
        }

        /// <summary>
        /// This method is called to set the offline mode
        /// </summary>
        /// <param name="sender";> sender object</param>
        /// <param name="eventArgs";> event arguments</param>
        [EventSubscription("SiguardContextChanged", ThreadOption.UserInterface)]
        public void OnSiguardContextChange(object sender, DataEventArgs<bool> eventArgs)
        {
            _IsOnline = eventArgs.Data;
            // Going online ends any replay, because a replay moves the locator only through
            // offline history.
            if (IsOnline && IsPlaying)
            {
                _TimeService.Stop();
                _IsPlaying = false;
            }
        }

        /// <summary>
        /// Called when window has changed to enable a defined replay with limited update rate with fixed resolution
        /// </summary>
        /// <param name="sender">The publisher of the event.</param>
        /// <param name="eventArgs">The time slice information.</param>       

        [EventSubscription("LoadTimeSlice", ThreadOption.UserInterface)]
        public void OnLoadTimeSlice(object sender, DataEventArgs<IxTimeSliceInfo> eventArgs)
        {
            // A new time slice ends a running replay, so playback does not continue into a window
            // that has been replaced.
            if (IsPlaying)
            {
                _TimeService.Stop();
                _IsPlaying = false;
            }            
        }

        [EventSubscription("Tick", ThreadOption.UserInterface)]
        public void OnTick(object sender, DataEventArgs<long> eventArgs)
        {
            OnTimerTick(eventArgs.Data);
        }

        [EventSubscription("LastTimestamp", ThreadOption.UserInterface)]
        public void OnPdpTimestamp(object sender, DataEventArgs<long> eventArgs)
        {
            // The value is only recorded here and is not read by any of the replay logic.
            _lastTimestamp = eventArgs.Data;            
        }

        /// <summary>
        /// Method to set the resolution
        /// </summary>
        /// <param name="index";> index of the resolution</param>
        /// <param name="resolution";> resolution</param>
        public void SetResolutionIndex(int resolution, int index)
        {
            // The flag forces the first call to publish the resolution even when the index has not
            // changed.
            if(_Model.RangeSelectorIndex != index || _bfirst)
            {
                _bfirst = false;
                _Model.RangeSelectorIndex = index;
                EventPSSResolutionChanged(resolution);
            }
        }

        /// <summary>
        /// Method to set the service's resolution
        /// </summary>
        /// <param name="resolution";> resolution</param>
        public void SetResolution(int resolution)
        {
            // Setting the resolution on the model also subscribes the chart the first time, before
            // the event is published.
            _Model.PSSResolution = resolution;
            EventPSSResolutionChanged(resolution);
        }

        /// <summary>
        /// This method set the locator information
        /// </summary>
        /// <param name="locator"> time information for locator</param>
        public void SetLocator(LocatorInformation locator)
        {
            _Model.SetLocator(locator);
        }

        /// <summary>
        /// Publish the PSS locator change event
        /// </summary>
        /// <param name="locator"> time information for locator</param>
        public void LocatorChange(LocatorInformation locator)
        {
            // A copy is published so receivers never share the caller's instance.
            LocatorInformation newLocator = new LocatorInformation(locator);
            EventPSSLocationChanged( newLocator );            
        }

        /// <summary>
        /// Method to toggle the siguard context
        /// </summary>
        public void ToggleSiguardContext()
        {
            // The flag is not changed here; it is updated only when the SiguardContextChanged
            // event comes back to OnSiguardContextChange.
            bool online = !_IsOnline;
            EventPSSContextChange(online);
        }

        /// <summary>
        /// Method to toggle the PSS simulation
        /// </summary>
        public void TogglePSSSimulation()
        {
            _IsSimulation = !_IsSimulation;
            // The data provider is told about the simulation state before the simulation is
            // started or stopped.
            _DPService.IsPSSSimulation = _IsSimulation;
            if (_IsSimulation)
            {
                _sim.StartSimulation();
            }
            else
            {
                _sim.StopSimulation();
            }
        }

        /// <summary>
        /// Method to recieve PSS simulation values
        /// </summary>
        /// <param name="SimValues"> PSS simulation values</param>
        public void ReceivePSSSimulationValues(SortedDictionary<double, IxChannelData> SimValues)
        {
            // The caller's dictionary is stored by reference and is not copied.
            _simValues = SimValues;
            OnPssSimulationChanged();            
        }

        /// <summary>
        /// This method unsubscribes PSS data on the event aggregator
        /// </summary>
        public void Unsubscribe()
        {
            _Model.UnsubscribePSSCurve();
        }

        /// <summary>
        /// This method sets the channel providers state
        /// </summary>
        /// <param name="status">state of the channel provider</param>
        public void SetChannelProviderState(
            DataProviderState status)
        {
            _DPService.StatusBar.SetChannelProviderState(status);
        }

        /// <summary>
        /// Module property to get the PSS values
        /// </summary>
        public IDictionary<double, IxChannelData> PSSChartValues
        {
            get
            {
                return _Model.PssChartValues;
            }
        }

        /// <summary>
        /// The PSS values of the whole window, which the simulation corrects
        /// </summary>
        public IDictionary<double, IxChannelData> PSSWindowValues
        {
            get
            {
                return _Model.PssWindowValues;
            }
        }

        /// <summary>
        /// Module property to get the PSS simulation values
        /// </summary>
        public IDictionary<double, IxChannelData> PSSSimulationValues
        {
            get
            {
                return _simValues;
            }
        }

        /// <summary>
        /// Module method to get the mode buttont label
        /// </summary>
        /// <param name="online"> online or offline</param>
        public string ModeButtonLabel(bool online)
        {
            if (online)
            {
                return "Go offline";
            }
            else
            {
                return "Go online";
            }
        }

        /// <summary>
        /// Module method to get the simulation buttont label
        /// </summary>
        /// <param name="simulation"> simulation</param>
        public string SimulationButtonLabel(bool simulation)
        {
            if (simulation)
            {
                return "Stop simulation";
            }
            else
            {
                return "Start simulation";
            }
        }

        /// <summary>
        /// Module property to get the PSS limit valeu
        /// </summary>
        public double PSSLimitValue
        {
            get
            {
                return _Model.PSSLimit;
            }
        }

        /// <summary>
        /// Module property to get the PSS name
        /// </summary>
        public string PSSName
        {
            get
            {
                return _Model.PSSName;
            }
        }

        /// <summary>
        /// PSS favorites settings
        /// </summary>
        public PSSFavData PSSSettings
        {
            get
            {
                _favData.Online = _IsOnline;
                _favData.Resolution = _Model.PSSResolution;
                _favData.RangeSelection = _Model.RangeSelectorIndex;
                // The deltas are measured from the window's left edge, so a favourite keeps the
                // selection position relative to the window rather than as an absolute time.
                _favData.DeltaLeft = _Model.LocatorInfo.LeftLocator - _Model.LocatorInfo.Left;
                _favData.DeltaMiddle = _Model.LocatorInfo.CurrentLocator - _Model.LocatorInfo.Left;
                _favData.DeltaRight = _Model.LocatorInfo.RightLocator - _Model.LocatorInfo.Left;
                return _favData;
            }
            set
            {
                // Resetting the flag makes the next SetResolutionIndex call publish even when the
                // index is the same.
                _bfirst = true;
                _favData = value;
                // The stored flag is inverted first, so the toggle that follows publishes the
                // saved online state.
                _IsOnline = !_favData.Online;
                ToggleSiguardContext();
                SetResolution(_favData.Resolution);
                // The index is set directly and no resolution event is raised for it; listeners
                // learn of it through the favourites event.
                _Model.RangeSelectorIndex = _favData.RangeSelection;
                OnPSSFavoritesSettings();
            }
        }

        /// <summary>
        /// Module property to get the server up flag
        /// </summary>
        public bool IsServerUp
        {
            get
            {
                return _DPService.IsPdpStateUp;
            }
        }

        /// <summary>
        /// Module property to get the server reading data flag
        /// </summary>
        public bool IsWaitingForData
        {
            get
            {
                return _DPService.IsReadingData;
            }
        }

        /// <summary>
        /// Module property to get the real time
        /// </summary>
        public double RealTime
        {
            get
            {
                return _Model.GetServerTime;
            }
        }

        /// <summary>
        /// Module property to get the locator information
        /// </summary>
        public LocatorInformation LocatorInfo
        {
            get
            {
                return _Model.LocatorInfo;
            }
        }

        /// <summary>
        /// Module property to get the range selector index
        /// </summary>
        public int RangeSelectorIndex
        {
            get
            {
                return _Model.RangeSelectorIndex;
            }
        }

        /// <summary>
        /// Module property to get the range left time
        /// </summary>
        public double RangeLeft
        {
            get
            {
                return _Model.LocatorInfo.Left;
            }
        }

        /// <summary>
        /// Module property to get the range right time
        /// </summary>
        public double RangeRight
        {
            get
            {
                return _Model.LocatorInfo.Right;
            }
        }

        /// <summary>
        /// Module property to get the left time locator information
        /// </summary>
        public double SelectionLeft
        {
            get
            {
                // This returns LeftLocator, like SelectionLeftTimeString.
                return _Model.LocatorInfo.LeftLocator;
            }
        }

        /// <summary>
        /// Module property to get the left time locator time string
        /// </summary>
        public string SelectionLeftTimeString
        {
            get
            {
                return _Model.SelectionLeftTimeString;
            }
        }

        /// <summary>
        /// Module property to get the left time locator date string
        /// </summary>
        public string SelectionLeftDateString
        {
            get
            {
                return _Model.SelectionLeftDateString;
            }
        }

        /// <summary>
        /// Module property to get the right time locator information
        /// </summary>
        public double SelectionRight
        {
            get
            {
                return _Model.LocatorInfo.RightLocator;
            }
        }

        /// <summary>
        /// Module property to get the right time locator time string
        /// </summary>
        public string SelectionRightTimeString
        {
            get
            {
                return _Model.SelectionRightTimeString;
            }
        }

        /// <summary>
        /// Module property to get the right time locator date string
        /// </summary>
        public string SelectionRightDateString
        {
            get
            {
                return _Model.SelectionRightDateString;
            }
        }

        /// <summary>
        /// Module property to get the current time locator information
        /// </summary>
        public double CurrentLocator
        {
            get
            {
                return _Model.LocatorInfo.CurrentLocator;
            }
        }

        /// <summary>
        /// Module property to get the online flag
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return _IsOnline;
            }
        }

        /// <summary>
        /// Module property to get the simulation flag
        /// </summary>
        public bool IsSimulation
        {
            get 
            {
                return _IsSimulation;
            }
        }

        /// <summary>
        /// Module property to get the channel update right
        /// </summary>
        public bool IsChannelUpdateRight
        {
            get
            {
                return _Model.IsChannelUpdateRight;
            }
        }

        /// <summary>
        /// PSS slider delta left
        /// </summary>
        public long DeltaLeftSlider
        {
            get
            {
                return _favData.DeltaLeft;
            }
        }

        /// <summary>
        /// PSS slider delta middle
        /// </summary>
        public long DeltaMiddleSlider
        {
            get
            {
                return _favData.DeltaMiddle;
            }
        }

        /// <summary>
        /// PSS slider delta right
        /// </summary>
        public long DeltaRightSlider
        {
            get
            {
                return _favData.DeltaRight;
            }
        }

        /// <summary>
        /// Flag to represent whether it is playing or not
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return _IsPlaying;
            }
        }

        /// <summary>
        /// Callback mehtod which is called on Button release
        /// </summary>
        public bool PlayPressed()
        {
            // Pressing while playing always stops, even online; starting a replay is only allowed
            // offline.
            if (_IsPlaying)
            {
                _TimeService.Stop();
                _IsPlaying = false;
            }
            else if (!_IsOnline)
            {
                _TimeService.Resolution = calculateReplayResolution();
                // A replay runs from the current locator to the right selection edge.
                _TimeService.StartTime = _Model.LocatorInfo.CurrentLocator;
                _TimeService.EndTime = _Model.LocatorInfo.RightLocator;
                _TimeService.Start();
                _IsPlaying = true;
            }
            return _IsPlaying;
        }

        /// <summary>
        /// Callback mehtod which is called on Button release
        /// </summary>
        public void RewindPressed()
        {
            if (!IsOnline)
            {
                if (IsPlaying)
                {
                    // The timer is stopped and restarted from the left selection edge, so a
                    // running replay starts over without a second start.
                    _TimeService.Stop();
                    _TimeService.Resolution = calculateReplayResolution();
                    _TimeService.StartTime = _Model.LocatorInfo.LeftLocator;
                    _TimeService.EndTime = _Model.LocatorInfo.RightLocator;
                    _TimeService.Start();
                }

                // A copy is moved, so the model changes only when a locator change comes back
                // through an event.
                LocatorInformation newLocator = new LocatorInformation(_Model.LocatorInfo);
                newLocator.CurrentLocator = _Model.LocatorInfo.LeftLocator;
                newLocator.MouseUp = true;
                LocatorChange(newLocator);
            }
        }
        

        public void OnTimerTick(long time)
        {
            // Online mode never replays, so a tick stops the timer and ends playing.
            if (IsOnline)
            {
                _TimeService.Stop();
                _IsPlaying = false;
                return;
            }

            if (IsPlaying)
            {
                // The time is clamped to the right edge, and playback stops after this final
                // position is published.
                if (time >= _Model.LocatorInfo.RightLocator)
                {
                    time = _Model.LocatorInfo.RightLocator;
                    _TimeService.Stop();
                    _IsPlaying = false;
                }

                LocatorInformation newLocator = new LocatorInformation(_Model.LocatorInfo);
                newLocator.CurrentLocator = time;
                newLocator.MouseUp = true;
                LocatorChange(newLocator);
            }
            else
            {
                // A tick arriving while not playing stops the timer that is still running.
                _TimeService.Stop();
            }
        }

        /// <summary>
        /// Method to get the replay resolution
        /// </summary>
        private Int64 calculateReplayResolution()
        {
            // The replay timer always gets a resolution of 1000.
            Int64 resolution = 1000;

            return resolution;
        }

        /// <summary>
        /// Method to dispose
        /// </summary>
        public void Dispose()
        {
            Unsubscribe();
        }
    }
}
