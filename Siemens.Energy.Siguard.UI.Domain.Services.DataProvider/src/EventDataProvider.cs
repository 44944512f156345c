/*
 * Feeds event and alarm data to subscribed clients. ChangeLocator queues time-range requests for
 * the visible selection and point reads for the alarm list. The requester answers through
 * OnReceiveEvent and OnRequestMessage. Range results are cached in _eventBuffer and given to
 * presentation clients, while point-read results go into _alarmBuffer and become the current alarm
 * list for eAlarm, ePsr and ePmu clients. Data is handed over with AddContainer and pushed on by
 * each client's Dispatch, which Dispatch here runs for all clients. The first subscriber starts
 * the provider, the last one leaving stops it, and _clients is the lock for every walk over the
 * client list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Serves all subscription kinds from one instance, telling clients apart by their Type:
    /// presentation clients get raw range data, while eAlarm, ePsr and ePmu clients get the current
    /// alarm list. It is also the requester's callback, because createEventRequester passes this
    /// instance to the factory.
    /// </summary>
    public class EventDataProvider: DataProvider, IxEventDataProvider, IxDataProvider, IxThickEventDataCallback, IxTraceProvider
    {
    
        #region "Private Member"

        /// <summary>
        /// Cache of events received from range requests, built with _cMaxTimeStamps as its
        /// constructor argument. checkBuffer trims it from the left when the selection moves
        /// forward, and it is emptied on reconnect, in UpdateProvider and in LoadTimeSlice.
        /// updateNewClient seeds new presentation clients from it.
        /// </summary>
        private EventDataContainer _eventBuffer = new EventDataContainer(_cMaxTimeStamps);
        /// <summary>
        /// Alarm list for the current locator position. It is replaced by a clone on each accepted
        /// read result and extended with later events. LoadTimeSlice sets it to null, so
        /// processAlarm then falls back to _alarmBuffer or to a new read.
        /// </summary>
        private EventDataContainer _currentAlarmList = new EventDataContainer();

        // Request where already gives back an _alarmBuffer selected
        private SortedDictionary<Int64, IxEventDataContainer> _alarmBuffer = new SortedDictionary<Int64, IxEventDataContainer>();
        
        // Requester sends back Container for asked Request (via Handle)
        // if not caught in _alarmBuffer it has to be processed
        private SortedDictionary<Int64, Int64> _openAlarmRequests = new SortedDictionary<Int64, Int64>(); // Handle to Time
        
        /// <summary>
        /// Subscribed clients in subscription order. The list object is also the lock for every
        /// client walk, and IsExtraDispatchNeeded relies on this order to match its busy-state
        /// snapshot by index.
        /// </summary>
        private List<IxEventDataClient> _clients = new List<IxEventDataClient>();

        /// <summary>
        /// Starts true, so the first ChangeLocator that reaches the selection check does a full
        /// restart: it stops the running request, resets the queue and reads a fresh alarm list.
        /// ChangeOnline and LoadTimeSlice set it again.
        /// </summary>
        private volatile bool _bOnlineSwitch = true;

        /// <summary>
        /// Last locator applied by ChangeLocator. New clients take their range and current time
        /// from it, and each new locator is compared against it to decide what moved.
        /// </summary>
        private LocatorInformation _currentLocator = new LocatorInformation(0, 0, 0, 0, 0);

        /// <summary>
        /// Queue of range requests. It also tracks which ranges are loaded, through HasHole and
        /// ClearCacheLeft, and receives the handle and the cache's MaxTime when a request finishes.
        /// </summary>
        private EventDataReqeustQueue _RequestQueue = new EventDataReqeustQueue();

        private List<ChannelInfo> _channelInfo = new List<ChannelInfo>();

        /// <summary>
        /// Time range of the permanent archive opened by LoadTimeSlice. checkPermanentChange
        /// compares the selection against it and resets it to 0..0 once the selection leaves it.
        /// </summary>
        private TimeRange _loadedPermanentArchive = new TimeRange(0, 0);

        /// <summary>
        /// Largest allowed gap between a buffered alarm list and the requested time: 300 s ×
        /// 10,000,000 ticks per second = 3,000,000,000 ticks. getAvailableAlarmList rejects any
        /// candidate further away than this.
        /// </summary>
        private const Int64 _cMaxDelta = TimeSpan.TicksPerSecond * 300;
        private const Int64 _cMaxTimeStamps = 25000;
        
        #endregion

        #region "Konstructor and Destructor"

        /// <summary>
        /// Stores the service, factory, name and config service. It then creates the requester with
        /// this provider as its callback and configures the message processor, all before any data
        /// can arrive.
        /// </summary>
        public EventDataProvider(string Name, IxSsiManagedFactory factory, DPService service, IConfigurationService configService)
        {
            // Assigning the property rather than the field runs ConcentrateState, so State reads
            // ReqDisconnected until OnRequestMessage receives mtConnected.
            RequesterDisconnected = true;
            _service = service;
            _SsiFactory = factory;
            _Name = Name;
            _configService = configService;
            // Null when the factory is null or throws. Every request helper checks _requester for
            // null and then does nothing.
            _requester = createEventRequester();

            InitEventMessageConfigForProcessor();
            _sendExtraDispatchOnBusyCallBack = new TimerCallback(new SendExtraDispatchOnBusy(this).CheckAndSendExtraDispatch);
            // Both due time and period are Timeout.Infinite, so the timer starts out disabled.
            // Dispatch arms it with a 500 ms period only while some client is busy.
            _sendExtraDispatchOnBusyTimer = new Timer(_sendExtraDispatchOnBusyCallBack, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Releases the requester's managed side if Dispose has not run yet. Dispose sets
        /// _requester to null, so after Dispose the finalizer has nothing to do.
        /// </summary>
        ~EventDataProvider()
        {
            if (_requester != null)
            {
                _requester.ManagedDispose();
            }
        }

        #endregion

        #region "Interface"

        /// <summary>
        /// Nulling _requester after ManagedDispose makes later request helpers and the finalizer
        /// skip it. _currentAlarmList can be null after LoadTimeSlice, hence its check.
        /// </summary>
        public void Dispose()
        {
            if (_requester != null)
            {
                _requester.ManagedDispose();
                _requester = null;
            }

            if (_currentAlarmList != null)
            {
                _currentAlarmList.Clear();
            }

            _eventBuffer.Clear();
            _alarmBuffer.Clear();

            lock (_clients)
            {
                _clients.Clear();
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
        }

        /// <summary>
        /// Adds a presentation client whose range and current time come from the last locator.
        /// bHadClients is read before the add, so only the first subscriber, when no trace callback
        /// is set either, calls startProvider. startProvider replays the locator through
        /// ChangeLocator, whose lock on _clients is re-entered by the same thread, which Monitor
        /// allows. updateNewClient then seeds the client from the caches.
        /// </summary>
        public void Subscribe(IxEventPresentationCallback callback, eEventSubscriptionType options)
        {
            bool bHadClients = hasClients();

            lock (_clients)
            {
                TimeRange clientRange = new TimeRange(_currentLocator.LeftLocator, _currentLocator.RightLocator);
                PresentationEventClient client = new PresentationEventClient(options, callback, clientRange);

                client.SetCurrentTime(_currentLocator.CurrentLocator);

                _clients.Add(client);

                if (!bHadClients)
                {
                    startProvider();
                }

                updateNewClient(client);
            }

        }

        /// <summary>
        /// Removes only the first client with this callback. The break is required, because
        /// removing inside foreach would make the next iteration throw InvalidOperationException.
        /// stopProvider runs once neither clients nor a trace callback remain.
        /// </summary>
        public void Unsubscribe(IxEventPresentationCallback callback)
        {
            lock (_clients)
            {
                foreach (IxEventDataClient client in _clients)
                {
                    if (client.Callback == callback)
                    {
                        _clients.Remove(client);
                        break;
                    }
                }
            }

            if (!hasClients())
            {
                stopProvider();
            }

        }

        /// <summary>
        /// Same sequence as the presentation Subscribe, but wraps the data callback in an
        /// EventClient. The client's Type then decides in updateNewClient whether it gets cached
        /// range events or the current alarm list.
        /// </summary>
        public void Subscribe(IxEventDataCallback callback, eEventSubscriptionType options)
        {
            bool bHadClients = hasClients();

            lock (_clients)
            {
                TimeRange clientRange = new TimeRange(_currentLocator.LeftLocator, _currentLocator.RightLocator);
                EventClient client = new EventClient(options, callback, clientRange);
                client.SetCurrentTime(_currentLocator.CurrentLocator);

                _clients.Add(client);

                if (!bHadClients)
                {
                    startProvider();
                }

                updateNewClient(client);
            }

        }

        /// <summary>
        /// Creates a FilteredEventClient restricted to the given channel ids and PMU devices.
        /// Startup and seeding follow the same order as Subscribe.
        /// </summary>
        public void SubscribeFiltered(IxEventDataCallback callback, eEventSubscriptionType options, IEnumerable<Int64> Channelids, IEnumerable<Int64> PmuDevices)
        {
            bool bHadClients = hasClients();

            lock (_clients)
            {
                TimeRange clientRange = new TimeRange(_currentLocator.LeftLocator, _currentLocator.RightLocator);
                FilteredEventClient client = new FilteredEventClient(options, Channelids, PmuDevices, callback, clientRange);

                client.SetCurrentTime(_currentLocator.CurrentLocator);

                _clients.Add(client);

                if (!bHadClients)
                {
                    startProvider();
                }

                updateNewClient(client);
            }

        }

        /// <summary>
        /// Chooses a FilteredEventClient subclass from options, and any value other than ePsr and
        /// ePmu takes the default branch. The rest follows Subscribe.
        /// </summary>
        public void SubscribeFiltered(IxEventDataCallback callback, eEventSubscriptionType options)
        {
            bool bHadClients = hasClients();
            FilteredEventClient client = null;
             
            lock (_clients)
            {
                TimeRange clientRange = new TimeRange(_currentLocator.LeftLocator, _currentLocator.RightLocator);
                switch (options)
                {
                    case eEventSubscriptionType.ePsr:
                        client = new FilteredIsdEventClient(callback, clientRange);
                        break;
                    case eEventSubscriptionType.ePmu:
                        client = new FilteredPsrEventClient(callback, clientRange);
                        break;
                    default:
                        client = new FilteredIsdEventClient(callback, clientRange);
                        break;
                }
                
                client.SetCurrentTime(_currentLocator.CurrentLocator);

                _clients.Add(client);

                if (!bHadClients)
                {
                    startProvider();
                }

                updateNewClient(client);
            }
        }

        /// <summary>
        /// A null callback removes nothing, because the null check guards the match.
        /// </summary>
        public void Unsubscribe(IxEventDataCallback callback)
        {
            lock (_clients)
            {
                foreach (IxEventDataClient client in _clients)
                {
                    if ((callback != null) && (client.RawCallback == callback))
                    {
                        _clients.Remove(client);
                        break;
                    }
                }
            }

            if (!hasClients())
            {
                stopProvider();
            }

        }

        /// <summary>
        /// Registers a ConfigChangeEventClient through the same first-subscriber start and seeding
        /// path as the other subscriptions.
        /// </summary>
        public void SubscribeConfigChange(IxEventDataCallback callback, eEventSubscriptionType options)
        {
            bool bHadClients = hasClients();

            lock (_clients)
            {
                TimeRange clientRange = new TimeRange(_currentLocator.LeftLocator, _currentLocator.RightLocator);
                ConfigChangeEventClient client = new ConfigChangeEventClient(options, callback, clientRange);
                client.SetCurrentTime(_currentLocator.CurrentLocator);
                _clients.Add(client);

                if (!bHadClients)
                {
                    startProvider();
                }
                
                updateNewClient(client);
            }
        }

        /// <summary>
        /// Removes the first client whose RawCallback equals callback, with the same
        /// break-after-remove rule as Unsubscribe.
        /// </summary>
        public void UnsubscribeConfigChange(IxEventDataCallback callback)
        {
            lock (_clients)
            {
                foreach (IxEventDataClient client in _clients)
                {
                    if (client.RawCallback == callback)
                    {
                        _clients.Remove(client);
                        break;
                    }
                }
            }

            if (!hasClients())
            {
                stopProvider();
            }

        }

        /// <summary>
        /// Stores the range top..bottom on the first matching presentation client and traces it. No
        /// request is queued here.
        /// </summary>
        public void SetShownRange(IxEventPresentationCallback callback, Int64 top, Int64 bottom, Int64 rows)
        {
            lock(_clients)
            {
                foreach ( IxEventDataClient client in _clients)
                {
                    if (client.Callback == callback)
                    {
                        client.SetClientTimeRange(new TimeRange(top,bottom));
                        trace_clientRangeChanged(client);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Walks a ToList copy rather than the live list. After each match it recomputes State, so
        /// the provider state follows the busy state of presentation clients. An
        /// InvalidOperationException is logged as a warning instead of propagating.
        /// </summary>
        public void SetClientBusy(IxEventPresentationCallback callback, bool Busy)
        {
            lock (_clients)
            {
                try
                {
                    foreach (IxEventDataClient client in _clients.ToList())
                    {
                        if (client.Callback == callback)
                        {
                            client.SetClientBusy(Busy);
                            ConcentrateState();
                        }
                    }
                }
                catch (InvalidOperationException ex)
                {
                    ErrorInfoLog.LogException("Error in SetClientBusy.", ex, TraceEventType.Warning);
                }
            }
        }

        /// <summary>
        /// Sets busy on every client with this raw callback, not just the first. Unlike the
        /// presentation overload, it does not recompute State.
        /// </summary>
        public void SetClientBusy(IxEventDataCallback callback, bool Busy)
        {
            lock (_clients)
            {
                foreach (IxEventDataClient client in _clients.ToList())
                {
                    if (client.RawCallback == callback)
                    {
                        client.SetClientBusy(Busy);
                    }
                }
            }
        }

        /// <summary>
        /// The type test matches FilteredEventClient and its subclasses, including every client
        /// that either SubscribeFiltered overload creates.
        /// </summary>
        public void SetAllFilteredEventClientsBusy(bool busy)
        {
            lock (_clients)
            {
                foreach (IxEventDataClient client in _clients.ToList())
                {
                    if (client is FilteredEventClient)
                    {
                        client.SetClientBusy(busy);
                    }
                }
            }
        }
        #endregion

        #region "IxEventDataCallBack"

        /// <summary>
        /// Entry point for data from the requester. Every container first goes through the message
        /// processor. The handle then decides the path: handles in _openAlarmRequests are point
        /// reads whose container becomes an alarm list, and all others are range data for the
        /// cache, presentation clients and the running alarm list. Either path ends by requesting a
        /// dispatch.
        /// </summary>
        public void OnReceiveEvent(Int64 Handle, IxEventDataContainer container)
        {
            if (_service.GlobalDisposeStarted)
            {
                return;
            }

            trace_newContainer(container);

            // Locking the container keeps ProcessEvents from overlapping with any other holder of
            // the same container's lock.
            lock(container)
            {
                trace_startprocessnewcontainer();
                _eventMessageProcessor.ProcessEvents(container);
                trace_stopprocessnewcontainer();
            }
            
            if ( _openAlarmRequests.ContainsKey(Handle))  
            {
                lock (_openAlarmRequests)
                {
                    foreach (KeyValuePair<Int64,Int64> cur in _openAlarmRequests)
                    {
                        if (cur.Key == Handle)
                        {
                            // A read result is used only if it was requested for the current
                            // position or the provider is online. A read the locator has since
                            // moved away from is dropped unbuffered. Example: read asked at 500,
                            // locator now at 800, offline, so nothing is stored.
                            if ((cur.Value == _currentLocator.CurrentLocator) || _bOnline)
                            {
                                // Keyed by the container's MaxTime, so a second result with the
                                // same MaxTime replaces the first. This path does not clear the
                                // container, because _alarmBuffer keeps the reference.
                                if (_alarmBuffer.ContainsKey(container.MaxTime))
                                {
                                    _alarmBuffer[container.MaxTime] = container;
                                }
                                else
                                {
                                    _alarmBuffer.Add(container.MaxTime, container);
                                }

                                processNewAlarmList(container);
                            }
                        }
                    }
                }
            }
            else
            {
                // The cache has its own lock because checkBuffer deletes from it under that same
                // lock.
                lock(_eventBuffer)
                {
                    _eventBuffer.AddEventContainer(container);
                }

                lock (_clients)
                {
                    foreach (IxEventDataClient client in _clients)
                    {
                        // Only presentation clients get raw range data. Online they take every
                        // container; offline they take it only if IsAffected accepts it.
                        if (client.Type == eEventSubscriptionType.ePresentation)
                        {
                            if (_bOnline || client.IsAffected(container))
                            {
                                client.AddContainer(container);
                            }
                        }
                    }
                }

                // The alarm update must run before Clear, since Clear empties the container that
                // every consumer above was given.
                processNewEventListForAlarms(container);
                container.Clear();
            }
            

            SendDispatchEvent();
        }

        /// <summary>
        /// Handles status messages from the requester. For mtRequestFinished, MessageContent is the
        /// handle of the finished request. A pending alarm read just ends the alarm wait, while a
        /// range request is marked finished in the queue and the next queued one is started.
        /// mtDisconnected and mtConnected maintain the connection flags.
        /// </summary>
        public void OnRequestMessage(Int64 MessageType, Int64 MessageContent)
        {
            if (_service.GlobalDisposeStarted)
            {
                return;
            }

            trace_RequestMessage(MessageType, MessageContent);

            if (MessageType == SsiResponseMessageTypes.mtRequestFinished)
            {
                lock (_openAlarmRequests)
                {
                    if (_openAlarmRequests.ContainsKey(MessageContent))
                    {
                        _openAlarmRequests.Remove(MessageContent);
                        WaitForNewAlarmlist = false;
                    }
                    else {

                        if (_RequestQueue.CurrentRequest != null)
                        {
                            // A current request ending at SsiTimeDefinition.eFuture is left open,
                            // so only bounded requests are finished with the cache's MaxTime. With
                            // no current request the handle is passed on as is.
                            if (_RequestQueue.CurrentRequest.To != SsiTimeDefinition.eFuture)
                                _RequestQueue.FinishRequest(MessageContent, _eventBuffer.MaxTime);
                        }
                        else
                        {
                            _RequestQueue.FinishRequest(MessageContent, _eventBuffer.MaxTime);
                        }

                        // Busy must be cleared before tryStartNextReqeust, because that method
                        // starts nothing while RequesterBusy is true.
                        RequesterBusy = false;
                        trace_chache();
                        tryStartNextReqeust();
                    }
                }
            }
            else if (MessageType == SsiResponseMessageTypes.mtDisconnected)
            {
                RequesterBusy = false;
                RequesterDisconnected = true;
            } else if (MessageType == SsiResponseMessageTypes.mtConnected)
            {
                // Only a reconnect after a disconnect resets anything; a repeated mtConnected
                // while connected changes nothing. On reset the caches, alarm buffer and queue are
                // emptied and a dispatch is sent.
                if (RequesterDisconnected)
                {
                    StopRequest();
                    _alarmBuffer.Clear();
                    _eventBuffer.Clear();
                    _RequestQueue.Reset();
                    RequesterDisconnected = false;
                    SendDispatchEvent();
                }
            }
        }

        #endregion

        #region "Dispatch Events"

        /// <summary>
        /// Stops the stopwatch that SendDispatchEvent started, so PerfThreadSync records the delay
        /// between requesting a dispatch and running it. Every client then flushes on its own
        /// Dispatch, over a ToList copy of the list.
        /// </summary>
        public void Dispatch()
        {
            trace_stopThreadSync();
            Int32 CountBeforeDispatch = 0;

            lock (_clients)
            {
                CountBeforeDispatch = _clients.Count;
                try {
                    trace_startDispatchPresentation();
                    bool hasBusyClients = false;
                    foreach (IxEventDataClient curClient in _clients.ToList())
                    {
                        if (curClient.Busy)
                        {
                            hasBusyClients = true;
                        }

                        curClient.Dispatch();
                    }

                    // While any client reports busy, the timer fires every 500 ms. Once no client
                    // is busy it is disabled again.
                    if (hasBusyClients)
                    {
                        _sendExtraDispatchOnBusyTimer.Change(SendExtraDispatchTimerPeriodeInMS, SendExtraDispatchTimerPeriodeInMS);
                    }
                    else
                    {
                        _sendExtraDispatchOnBusyTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    }

                    trace_stopDispatchPresentation();
                }catch(InvalidOperationException ex)
                {
                    // The log records the client count before and after, showing whether the list
                    // changed during the walk.
                    ErrorInfoLog.LogException("ClientCountBefore: " + CountBeforeDispatch + " ClientCountAfter: " + _clients.Count + " Name: " + _clients.Last(), ex, TraceEventType.Warning);
                }
            }

            // Trace data gathered since the last flush goes out once per dispatch.
            flushTrace();
        }
        #endregion

        #region "extra Dispatch logic"

        /// <summary>
        /// Compares each client's Busy flag with the snapshot from the previous call, matched by
        /// list index. On the first call, or when the client count changed, the snapshot is rebuilt
        /// and the result is true if any client is busy. Otherwise the result is true if any flag
        /// changed, and the changed entries are stored. Example: snapshot [false, true] and now
        /// [false, false] differ at index 1, so the result is true and the snapshot becomes [false,
        /// false]; an unchanged repeat returns false.
        /// </summary>
        public bool IsExtraDispatchNeeded()
        {
            bool hasBusyClients = false;
            if (_lastClientBusyState == null || _lastClientBusyState.Count != _clients.Count)
            {
                _lastClientBusyState = new List<bool>(_clients.Count);
                foreach (IxEventDataClient curClient in _clients)
                {
                    _lastClientBusyState.Add(curClient.Busy);
                    if (curClient.Busy)
                        hasBusyClients = true;
                }
            }
            else
            {
                for (int i = 0; i < _clients.Count; i++)
                {
                    if (_clients[i].Busy != _lastClientBusyState[i])
                    {
                        hasBusyClients = true;
                        _lastClientBusyState[i] = _clients[i].Busy;
                    }
                }
            }

            return hasBusyClients;
        }

        #endregion

        #region "Private"


        /// <summary>
        /// Asks the service to run Dispatch, passing false as the second argument. Starts the
        /// thread-sync stopwatch that Dispatch stops.
        /// </summary>
        public void SendDispatchEvent()
        {
            trace_startThreadSync();
            _service.Dispatch(this, false);
        }

        /// <summary>
        /// Full restart on the current locator. It stops the request, empties both caches and the
        /// queue, clears every client and dispatches so they show nothing, then installs an empty
        /// alarm list. If the replayed locator from startProvider counts as a moved position,
        /// processAlarm finds that list empty and issues a new read.
        /// </summary>
        public void UpdateProvider()
        {
            StopRequest();
            _alarmBuffer.Clear();
            _eventBuffer.Clear();
            _RequestQueue.Reset();

            foreach (IxEventDataClient client in _clients)
            {
                client.Clear();
            }

            SendDispatchEvent();
            _currentAlarmList = new EventDataContainer();

            startProvider();
        }
        #endregion

        #region "Configuration Service Events"
        
        public void ChangeResolution(int Resolution)
        {
        }
        
        /// <summary>
        /// Acts only on a real change. The Online setter recomputes State, and _bOnlineSwitch makes
        /// the next qualifying ChangeLocator restart requests and reread the alarm list for the new
        /// mode. Any exception is logged and traced, not thrown.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception can be any kind. Logged.")]
        public void ChangeOnline(Boolean IsOnline)
        {
            try
            {
                if (_bOnline != IsOnline)
                {
                    trace_changeonline();
                    Online = IsOnline;
                    _bOnlineSwitch = true;
                }
            }
            catch (Exception ex)
            {
                ErrorInfoLog.LogException("ChangeOnline", ex, TraceEventType.Warning);
                SiguardExceptionTraceHelper.TraceEx("ChangeOnline", ex);
            }
        }


        /* Locator Change -----------------------------------------------------------------------------------------------*/

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception can be any kind. Logged.")]
        public void ChangeLocator(LocatorInformation locator)
        {

            // Requests are issued only when clients exist and the mouse was released, or when the
            // left edge moved forward. Any other call ends without storing the locator, so the
            // next call still compares against the last applied one. Exceptions are logged and
            // swallowed, and one thrown before the final assignment leaves _currentLocator
            // unchanged.
            try
            {
                // The very first locator becomes the baseline for later comparisons and for
                // startProvider.
                if (!_bLocatorInited)
                {
                    _currentLocator = new LocatorInformation(locator);
                    _bLocatorInited = true;
                }
                
                // Without clients the locator is only recorded and nothing is requested.
                if (!hasClients())
                {
                    _currentLocator = new LocatorInformation(locator);
                }
                else if (locator.Left > _currentLocator.Left)
                {
                    // A forward move of the left edge makes older cached events unneeded, so they
                    // are trimmed before new data is requested.
                    checkBuffer(locator);
                }

                if ((hasClients() && (locator.MouseUp || !_bLocatorInited)) || (locator.Left > _currentLocator.Left))
                {
                    // Checked first, because leaving the permanent archive clears the clients and,
                    // offline, restarts the provider through UpdateProvider.
                    checkPermanentChange(locator.Left, locator.Right);
                    if (_bOnlineSwitch || locator.SelectionMoved(_currentLocator))
                    {
                        TimeRange newClientRange = null;

                        // Offline the range is the selection. Online it starts at the left locator
                        // and ends at 2, a value startRequest exempts from its From/To swap, so
                        // the range is never reordered.
                        if (!_bOnline)
                        {
                            newClientRange =
                                new TimeRange(locator.LeftLocator,
                                              locator.RightLocator);
                        }
                        else
                        {
                            newClientRange = new TimeRange(locator.LeftLocator,
                                                           2);
                        }

                        // A pending mode switch restarts from scratch: the running request is
                        // stopped, the queue is reset, the cache is trimmed and a fresh alarm list
                        // is read. Offline that read is at the current position, online at the
                        // left edge. ClearRequest runs before the new range is added below.
                        if (_bOnlineSwitch)
                        {
                            _bOnlineSwitch = false;
                            StopRequest();
                            _RequestQueue.Reset();
                            checkBuffer(locator);
                            if (!_bOnline)
                            {
                                // Offline, a request still marked current is finished with the
                                // cache's MaxTime before the alarm read is issued.
                                if (_RequestQueue.CurrentRequest != null)
                                    _RequestQueue.FinishRequest(_RequestQueue.CurrentRequest.Handle, _eventBuffer.MaxTime); 
                                
                                WaitForNewAlarmlist = true;
                                readAlarm(locator.CurrentLocator);
                            }
                            else
                            {
                                WaitForNewAlarmlist = true;
                                readAlarm(locator.LeftLocator);
                            }
                            _RequestQueue.ClearRequest();
                        }

                        // The cached part of the new range goes to presentation clients at once,
                        // while the queued request fetches the rest.
                        _RequestQueue.AddRequest(newClientRange);
                        tryStartNextReqeust();
                        IxEventDataContainer subSet = _eventBuffer.GetSubSet(newClientRange);
                        lock (_clients)
                        {
                            foreach (IxEventDataClient client in _clients)
                            {
                                if (client.Type == eEventSubscriptionType.ePresentation)
                                {
                                    client.SetTimeRange(newClientRange);
                                    // A client gets the subset when online or when it is affected.
                                    // With an empty subset it is still dispatched, so it redraws
                                    // for the new range.
                                    if ((_bOnline) || (client.IsAffected(subSet)))
                                    {
                                        client.AddContainer(subSet);
                                        client.Dispatch();
                                    }
                                    else if (subSet.Count == 0)
                                    {
                                        client.Dispatch();
                                    }
                                }
                            }
                        }
                        subSet.Clear();
                    }

                    // Alarm lists follow the current position, not the selection, so they are
                    // rebuilt only when that position moved. The old position is passed so
                    // processAlarm can tell a backward move from a forward one.
                    if (locator.CurrentLocationMoved(_currentLocator))
                    {
                        processAlarm(locator.CurrentLocator, _currentLocator.CurrentLocator);
                    }

                    // Stored last, so every check above compared against the previous locator.
                    _currentLocator = new LocatorInformation(locator);
                }
            }
            catch (Exception ex)
            {
                ErrorInfoLog.LogException("OnLocatorChange", ex, TraceEventType.Warning);
                SiguardExceptionTraceHelper.TraceEx("OnLocatorChange", ex);
            }

        }

        /// <summary>
        /// Keeps the same list object and replaces its contents.
        /// </summary>
        public void SetConfigurationData(List<ChannelInfo> channelinfo)
        {
            _channelInfo.Clear();
            _channelInfo.AddRange(channelinfo);
        }

        /// <summary>
        /// Switches to permanent archive Permnum for From..To; later Start and Read calls pass this
        /// number to the requester. It interrupts running offline work, drops all caches and client
        /// data, and nulls the alarm list. Requests resume only on the next qualifying
        /// ChangeLocator, because _bOnlineSwitch is set.
        /// </summary>
        public void LoadTimeSlice(long From, long To, int Permnum)
        {
            _PermanentNumber = Permnum;
            _loadedPermanentArchive.Left = From;
            _loadedPermanentArchive.Right = To;
            _requester.InterruptOffline();
            
            StopRequest();
            _alarmBuffer.Clear();
            _eventBuffer.Clear();
            _RequestQueue.Reset();

            foreach (IxEventDataClient client in _clients)
            {
                client.Clear();
            }

            SendDispatchEvent();
            _currentAlarmList = null;
            // start the Provider with LocatorChange

            _bOnlineSwitch = true;
        }

    	#endregion

        /// <summary>
        /// Fills an EventMessageConfig with the name tables from the configuration service and sets
        /// it on the processor from EventMessageProcessor.Instance, which OnReceiveEvent uses for
        /// every container. ToDictionary throws ArgumentException if two measurements or two
        /// statistic objects share an ID.
        /// </summary>
        public void InitEventMessageConfigForProcessor()
        {
            _eventMessageProcessor = EventMessageProcessor.Instance;
            EventMessageConfig config = new EventMessageConfig();

            config.ChannelNames = _configService.ChartMeasurementList.ToDictionary(cml => cml.ID, cml => cml.Name);
            config.StatisticObjectNames = _configService.StatisticObjectList.ToDictionary(sol => sol.ID, sol => sol.Name);
            config.IccpServerNames = _configService.IccpServerNames;
            config.IsdNames = _configService.IsdNames;
            config.OpcdaServerNames = _configService.OpcdaServerNames;
            config.PdcServerNames = _configService.PdcServerNames;
            config.PmuDeviceNames = _configService.PmuDeviceNames;
            config.PmuNames = _configService.PmuNames;
            config.PsrNames = _configService.PsrNames;
            config.PsrJobNames = _configService.PsrJobNames;
            config.PsrModeJobRef = _configService.PsrModeJobRef;
            config.PsrModeNames = _configService.PsrModeNames;
            config.EventDict = _configService.EventDict;
            config.EventTransition = _configService.EventTransition;

            _eventMessageProcessor.SetConfig(config);
        }

        #region "Private"

        /// <summary>
        /// Replays the last locator through ChangeLocator with MouseUp set, the bounds widened by
        /// one on each side and the current position moved by one. The copy is therefore not equal
        /// to _currentLocator when ChangeLocator compares them. Before the first locator arrives it
        /// does nothing.
        /// </summary>
        private void startProvider()
        {
            if (_bLocatorInited)
            {
                LocatorInformation inputLocatorInfo = new LocatorInformation(_currentLocator);

                inputLocatorInfo.MouseUp = true;
                inputLocatorInfo.LeftLocator--;
                inputLocatorInfo.RightLocator++;
                inputLocatorInfo.CurrentLocator++;
                ChangeLocator(inputLocatorInfo);
            }
        }

        /// <summary>
        /// Stops the requester only when a request is running, and always drops queued requests so
        /// nothing restarts while no one listens.
        /// </summary>
        private void stopProvider()
        {
            if (RequesterBusy)
            {
                StopRequest();
            }

            _RequestQueue.ClearRequest();
        }

        /// <summary>
        /// Under the requester lock, stops the online request and clears busy, the alarm wait and
        /// the open alarm reads together. State and the alarm bookkeeping therefore agree when it
        /// returns.
        /// </summary>
        private void StopRequest()
        {
            if (_requester != null)
            {
                lock (_requester)
                {
                    _requester.StopOnline();
                    RequesterBusy = false;
                    WaitForNewAlarmlist = false;
                    _openAlarmRequests.Clear();
                }
            }
        }

        /// <summary>
        /// Returns the requester's handle, or -2 when there is no requester. A reversed range is
        /// swapped unless To is 2 or Int64.MinValue or From is Int64.MaxValue. Example: From 900,
        /// To 300 becomes 300..900. From equal to To is logged but still requested. RequesterBusy
        /// is set, so tryStartNextReqeust waits for mtRequestFinished.
        /// </summary>
        private Int64 startRequest(Int64 From, Int64 To)
        {
            Int64 Handle = -2;
            if ( _requester != null)
            {
                lock(_requester)
                {
                    if (From > To && 2 != To && Int64.MinValue != To && Int64.MaxValue != From)
                    {
                        Int64 tmp = To;
                        To = From;
                        From = tmp;
                    }
                    if (From == To)
                    {
                        ErrorInfoLog.LogMessage("StartRequest: From == To" + From.ToString(m_Ci), TraceEventType.Warning);
                    }
                    Handle = _requester.Start(From, To, _PermanentNumber);
                    RequesterBusy = true;
                }
            }

            return Handle;
        }

        /// <summary>
        /// Drops queued requests, clears busy and interrupts the requester's offline work under its
        /// lock.
        /// </summary>
        private void InterruptOfflineRequest()
        {
            _RequestQueue.ClearRequest();
            RequesterBusy = false;
            if (_requester != null)
            {
                lock (_requester)
                {
                    _requester.InterruptOffline();
                }
            }
        }

        /// <summary>
        /// Issues a point read of the alarm list at Time and records its handle, so OnReceiveEvent
        /// and OnRequestMessage can tell it from range data. A read for a time that is already
        /// pending is skipped. Returns -50 when no read was started.
        /// </summary>
        private Int64 readAlarm(Int64 Time)
        {
            Int64 Handle = -50;

            trace_AddInfo("Read Alarm", "Read");
            if (_requester != null)
            {
                lock(_openAlarmRequests)
                {
                    if (!_openAlarmRequests.Values.Contains(Time))
                    {
                        WaitForNewAlarmlist = true;

                        Handle = _requester.Read(Time, _PermanentNumber);
                        if (!_openAlarmRequests.ContainsKey(Handle))
                        {
                           _openAlarmRequests.Add(Handle, Time);
                        }
                    }
                }
            }

            return Handle;
        }

        /// <summary>
        /// Starts the next queued range request only when none is running and someone listens. The
        /// handle is stored on the request so its finish can be matched later.
        /// </summary>
        private void tryStartNextReqeust()
        {
            if ((!RequesterBusy) && hasClients())
            {
                EventDataRequest request = _RequestQueue.GetNextRequest();
                if (request != null)
                {
                    request.Handle = startRequest(request.From, request.To);
                }
            }
        }

        // set the time for the new PresentationClients
        // and supply him already to contain of the Event Buffer
        private void updateNewClient(IxEventDataClient client)
        {
            // Presentation clients get the cached events in their range at once. Other clients get
            // the alarm list, or trigger a read when there is none.
            if (client.Type == eEventSubscriptionType.ePresentation)
            {
                IxEventDataContainer RequestedContainer =
                    _eventBuffer.GetSubSet(client.TimeRange);
                client.AddContainer(RequestedContainer);
                client.Dispatch();
                RequestedContainer.Clear();
            }
            else
            {
                // With no list, or an empty one, a read is started: online at the current
                // position, offline at the left edge and only when this is the only client.
                // WaitForNewAlarmlist is set in both cases.
                if (_currentAlarmList == null || _currentAlarmList.TimeStamps().Count() == 0)
                {
                    if (_bOnline)
                    {
                        WaitForNewAlarmlist = true;
                        readAlarm(_currentLocator.CurrentLocator);
                    }
                    else
                    {
                        WaitForNewAlarmlist = true;
                        if (_clients.Count == 1)
                        {
                            readAlarm(_currentLocator.LeftLocator);
                        }
                    }
                }
                else
                {
                    client.AddContainer(_currentAlarmList);
                    client.Dispatch();
                }
            }
        }

        /// <summary>
        /// A trace subscriber counts as a client, so tracing alone keeps requests running.
        /// </summary>
        private Boolean hasClients()
        {
            if (_clients.Count > 0)
            {
                return true;
            }

            if (_cb != null)
            {
                return true;
            }

            return false;
       }

        /// <summary>
        /// Returns null when there is no factory or the factory throws. A throw also marks the
        /// requester disconnected and is logged.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception can be any kind. Logged.")]
        IxEventDataRequester createEventRequester()
        {
            IxEventDataRequester ret = null;
            if (_SsiFactory != null)
            {
                try
                {
                    ret = _SsiFactory.CreateEventRequester(this);
                }
                catch (System.Exception ex)
                {
                    RequesterDisconnected = true;
                    ErrorInfoLog.LogException("CreateEventRequester", ex, TraceEventType.Warning);
                    SiguardExceptionTraceHelper.TraceEx("createEventRequester", ex);
                }
            }

            return ret;
        }


        /// <summary>
        /// Returns the key of the buffered alarm list with the latest MaxTime not after Time, or 0
        /// for none. Keys are walked in ascending order, so the last match is the closest. A match
        /// more than _cMaxDelta away is rejected. Example: keys 100 and 200 with Time 250 give 200.
        /// With more than 10 lists buffered, the buffer is emptied and reseeded with only the
        /// current list, whose key is returned.
        /// </summary>
        Int64 getAvailableAlarmList(Int64 Time)
        {
            Int64 Key = 0;

            foreach (KeyValuePair<Int64, IxEventDataContainer> current in _alarmBuffer)
            {
                if (current.Key <= Time)
                {
                    Key = current.Key;
                }
            }

            if ((Key != 0) && (Math.Abs(Key - Time) > _cMaxDelta))
            {
                Key = 0;
            }

            if (_alarmBuffer.Count > 10)
            {
                _alarmBuffer.Clear();
                if (_currentAlarmList != null)
                {
                    _alarmBuffer.Add(_currentAlarmList.MaxTime, _currentAlarmList);
                    Key = _currentAlarmList.MaxTime;
                }
            }

            return Key;
        }

        /// <summary>
        /// Rebuilds the alarm list when the current position moves from lastCurrentLocator to
        /// CurrentLocator, and a missing or empty list leads to a read. On a backward move, the
        /// nearest buffered list before the new position is cloned and brought forward with cached
        /// events up to the position. On a forward move, only when offline, the current list is
        /// extended the same way. Online forward moves are handled by processNewEventListForAlarms
        /// as events arrive.
        /// </summary>
        void processAlarm(Int64 CurrentLocator, Int64 lastCurrentLocator)
        {
            bool newList = false; 

            if (_currentAlarmList == null)
            {
                Int64 AvailableAlarmList = getAvailableAlarmList(CurrentLocator);
                if (AvailableAlarmList != 0)
                {
                    _currentAlarmList = (EventDataContainer)_alarmBuffer[AvailableAlarmList];
                }
            }

            if (_currentAlarmList == null)
            {
                WaitForNewAlarmlist = true;
                readAlarm(CurrentLocator);
            }

            if (_currentAlarmList != null)
            {
                lock (_currentAlarmList)
                {
                    if (_currentAlarmList.TimeStamps().Count() == 0)
                    {

                        readAlarm(CurrentLocator);
                        newList = false;
                    }
                    else
                    {
                        // Example: the position moves from 1000 back to 600 and a list with
                        // MaxTime 500 is buffered. That list is cloned and the events 500..600 are
                        // added to it.
                        if (CurrentLocator < lastCurrentLocator)
                        {
                            lock (_alarmBuffer)
                            {
                                Int64 AvailableAlarmList = getAvailableAlarmList(CurrentLocator);

                                if (AvailableAlarmList == 0)
                                {
                                    WaitForNewAlarmlist = true;
                                    readAlarm(CurrentLocator);
                                    newList = false;
                                }
                                else
                                {
                                    // new AlarmList from the beginning
                                    lock (_alarmBuffer[AvailableAlarmList])
                                    {
                                        newList = true;
                                        _currentAlarmList =
                                            (EventDataContainer)_alarmBuffer[AvailableAlarmList].Clone();
                                    }

                                    TimeRange lastRange = new TimeRange(_currentAlarmList.MaxTime, CurrentLocator);

                                    // In the live archive, a gap in the loaded ranges means events
                                    // between the list and the position are missing. A range
                                    // request for them is queued and nothing is published yet. In
                                    // a permanent archive the cache is used as it stands.
                                    if (( _PermanentNumber == 0) && (_RequestQueue.HasHole(lastRange)))
                                    {
                                        _RequestQueue.AddRequest(lastRange);
                                        tryStartNextReqeust();
                                        newList = false;
                                    }
                                    else
                                    {
                                        IxEventDataContainer container = _eventBuffer.GetSubSet(lastRange);
                                        _currentAlarmList.AddEventsToAlarmList(container);
                                        container.Clear();
                                        newList = true;
                                    }
                                }
                            }
                        }
                        else
                        {

                            if (!_bOnline)
                            {

                                TimeRange lastRange = new TimeRange(_currentAlarmList.MaxTime, CurrentLocator);
                                // On an offline forward move over a gap, a new read at the
                                // position is issued instead of extending the list.
                                if (( _PermanentNumber == 0) && (_RequestQueue.HasHole(lastRange)))
                                {
                                    readAlarm(CurrentLocator);
                                }
                                else
                                {
                                    IxEventDataContainer container = _eventBuffer.GetSubSet(lastRange);
                                    _currentAlarmList.AddEventsToAlarmList(container);
                                    container.Clear();

                                    newList = true;
                                }
                            }
                        }
                    }
                }
            }

            // eAlarm, ePsr and ePmu clients get the list when online or when it affects them;
            // presentation clients are skipped.
            if (newList)
            {
                lock (_clients)
                {
                    foreach (IxEventDataClient client in _clients)
                    {
                        if (client.Type == eEventSubscriptionType.eAlarm)
                        {
                            if ((_bOnline) || (client.IsAffected(_currentAlarmList)))
                            {
                                client.AddContainer(_currentAlarmList);
                            }
                        }
                        else if (client.Type == eEventSubscriptionType.ePsr)
                        {
                            if ((_bOnline) || (client.IsAffected(_currentAlarmList)))
                            {
                                client.AddContainer(_currentAlarmList);
                            }
                        }
                        else if (client.Type == eEventSubscriptionType.ePmu)
                        {
                            if ((_bOnline) || (client.IsAffected(_currentAlarmList)))
                            {
                                client.AddContainer(_currentAlarmList);
                            }
                        }
                    }
                }
            }
             
            // A dispatch is requested only when a list was published.
            if (newList)
            {
                SendDispatchEvent();
            }
        }

        /// <summary>
        /// Makes a clone of a read result the current alarm list, so later AddEventsToAlarmList
        /// calls act on the clone object, not on the _alarmBuffer entry. The list is offered to
        /// eAlarm, ePsr and ePmu clients, and OnReceiveEvent sends the dispatch afterwards.
        /// </summary>
        void processNewAlarmList(IxEventDataContainer container)
        {
            bool newList = false;

            _currentAlarmList = (EventDataContainer)container.Clone();
            newList = true;

            if (newList)
            {
                lock (_clients)
                {
                    foreach (IxEventDataClient client in _clients)
                    {
                        if (client.Type == eEventSubscriptionType.eAlarm)
                        {
                            if ((_bOnline) || (client.IsAffected(_currentAlarmList)))
                            {
                                client.AddContainer(_currentAlarmList);
                            }
                        }
                        else if (client.Type == eEventSubscriptionType.ePsr)
                        {
                            if ((_bOnline) || (client.IsAffected(_currentAlarmList)))
                            {
                                client.AddContainer(_currentAlarmList);
                            }
                        }
                        else if (client.Type == eEventSubscriptionType.ePmu)
                        {
                            if ((_bOnline) || (client.IsAffected(_currentAlarmList)))
                            {
                                client.AddContainer(_currentAlarmList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extends the current alarm list with newly received range events. Online every event is
        /// added. Offline, and only while no read is pending, just the part between the list's
        /// MaxTime and the current position is added. Example: list MaxTime 100, position 200,
        /// container 150..300: the overlap gives subset 100..200, so events 150..200 are added.
        /// Clients are tested against the incoming container, not the whole list.
        /// </summary>
        void processNewEventListForAlarms(IxEventDataContainer container)
        {
            if (_currentAlarmList == null)
            {
                return;
            }

            bool newList = false;

            if (_bOnline)
            {
                _currentAlarmList.AddEventsToAlarmList(container);
                newList = true;
            }
            else
            {

                if (!WaitForNewAlarmlist)
                {
                    TimeRange newRange = new TimeRange(container.MinTime, container.MaxTime);
                    TimeRange alarmRange = new TimeRange(_currentAlarmList.MaxTime,
                                                          _currentLocator.CurrentLocator);
                    if (newRange.Intersects(alarmRange))
                    {
                        IxEventDataContainer newContainer = container.GetSubSet(alarmRange);
                        _currentAlarmList.AddEventsToAlarmList(newContainer);
                        newList = true;
                    }

                }
            }

            if (newList)
            {
                lock (_clients)
                {
                    foreach (IxEventDataClient client in _clients)
                    {
                        if (client.Type == eEventSubscriptionType.eAlarm)
                        {
                            if ((_bOnline) || (client.IsAffected(container)))
                            {
                                client.AddContainer(_currentAlarmList);
                            }
                        }
                        else if (client.Type == eEventSubscriptionType.ePsr)
                        {
                            if ((_bOnline) || (client.IsAffected(container)))
                            {
                                client.AddContainer(_currentAlarmList);
                            }
                        }
                        else if (client.Type == eEventSubscriptionType.ePmu)
                        {
                            if ((_bOnline) || (client.IsAffected(container)))
                            {
                                client.AddContainer(_currentAlarmList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While a permanent archive is loaded, a selection that overlaps it in neither direction
        /// returns to the live archive. The number and the stored range go to 0, clients are
        /// cleared and redrawn, and offline the provider restarts through UpdateProvider. Example:
        /// archive 1000..2000 and selection 3000..4000 do not overlap, so the archive is left.
        /// </summary>
        private void checkPermanentChange(long From, long To)
        {
            if (_PermanentNumber != 0)
            {
                TimeRange range = new TimeRange(From, To);
                if (!_loadedPermanentArchive.Intersects(range) && !range.Intersects(_loadedPermanentArchive))
                {
                    _PermanentNumber = 0;
                    trace_AddMessage("Leave PermanentArchive: " + _PermanentNumber.ToString(m_Ci));

                    _loadedPermanentArchive.Left = 0;
                    _loadedPermanentArchive.Right = 0;

                    foreach (IxEventDataClient client in _clients)
                    {
                        client.Clear();
                    }

                    SendDispatchEvent();

                    if (!_bOnline)
                    {
                        UpdateProvider();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes cached events from the cache's MinTime up to the new left edge and reports that
        /// edge to the queue through ClearCacheLeft. Example: MinTime 100 and Left 400 remove
        /// events 100..400.
        /// </summary>
        private void checkBuffer(LocatorInformation locatorInformation)
        {

            if (_eventBuffer.MinTime < locatorInformation.Left)
            {
                lock (_eventBuffer)
                {
                    _eventBuffer.DeleteEvents(new TimeRange(_eventBuffer.MinTime, locatorInformation.Left));
                }

                _RequestQueue.ClearCacheLeft(locatorInformation.Left);
            }
        }

        /// <summary>
        /// Derives State from the flags in priority order: disconnected first, then online, then
        /// busy or waiting for an alarm list, then finished. The flag setters call it only on a
        /// real change, and the presentation SetClientBusy calls it after each busy update.
        /// </summary>
        void ConcentrateState()
        {
            DataProviderState newState;

            if (_bRequesterDisconnected)
            {
                newState = DataProviderState.ReqDisconnected;
            } 
            else if (_bOnline)
            {
                newState = DataProviderState.Online;
            }
            else if (_bRequesterBusy || _bWaitForNewAlarmlist)
            {
                newState = DataProviderState.ReqBusy;
            }
            else if (!_bRequesterBusy && !_bWaitForNewAlarmlist)
            {
                newState = DataProviderState.ReqFinished;
            }
            else
            {
                ErrorInfoLog.LogMessage("Undefined state in EventDataProvider. Uncritical error.", TraceEventType.Warning);
                newState = DataProviderState.undefined;
            }

            foreach (IxEventDataClient client in _clients)
            {
                if ( (client.ClientType == eEventDataClientType.ePresentation) && (client.Busy))
                {
                    newState = State | DataProviderState.ViewBusy;
                    break;
                }
            }
            
            State = newState;
        }

        #endregion
      
        #region "Private Property"

        /// <summary>
        /// Each setter in this region acts only on a change and then recomputes State, so assigning
        /// the same value again does nothing.
        /// </summary>
        private bool RequesterDisconnected
        {
            get
            {
                return _bRequesterDisconnected;
            }
            set
            {
                if (value != _bRequesterDisconnected)
                {
                    _bRequesterDisconnected = value;
                    ConcentrateState();
                }
            }
        }

        private bool Online
        {
            get
            {
                return _bOnline;
            }
            set
            {
                if (value != _bOnline)
                {
                    _bOnline = value;
                    ConcentrateState();
                }
            }
        }

        private bool RequesterBusy
        {
            get
            {
                return _bRequesterBusy;
            }
            set
            {
                if (value != _bRequesterBusy)
                {
                    _bRequesterBusy = value;
                    ConcentrateState();
                }
            }
        }

        private bool WaitForNewAlarmlist
        {
            get
            {
                return _bWaitForNewAlarmlist;
            }
            set
            {
                if (value != _bWaitForNewAlarmlist)
                {
                    _bWaitForNewAlarmlist = value;
                    ConcentrateState();
                }
            }
        }


        #endregion

        #region "IxTraceProvider"

        /// <summary>
        /// Holds a single trace callback and replaces any earlier one. It counts as a client in
        /// hasClients, so a trace subscription that finds no listeners starts the provider. The
        /// trace helpers collect data only while it is set.
        /// </summary>
        public void SubscribeForTrace(IxTraceCallback cb)
        {
            bool bHadClients = hasClients();
            _cb = cb;
            if (!bHadClients)
            {
                startProvider();
            }

        }

        /// <summary>
        /// Stops the provider when the trace callback was the last listener.
        /// </summary>
        public void UnsubscribeForTrace()
        {
            _cb = null;
            if (!hasClients())
            {
                stopProvider();
            }
        }

        public IxEventDataContainer GetEventCopy()
        {
            return null;
        }

        public IxChannelDataContainer GetCacheCopy()
        {
            return null;
        }
        #endregion
        
        #region "Trace"

        /// <summary>
        /// Snapshot of queue and cache state, written after each finished range request. Unlike
        /// most trace helpers it is collected even without a trace callback.
        /// </summary>
        private void trace_chache()
        {
            trace_AddInfo("EventCacheHoles", _RequestQueue.DebugLoaded().ToString());
            trace_AddInfo("EventRangeRequest", _RequestQueue.DebugOpenRequests().ToString());
            trace_AddInfo("EventMin", SiguardTimeConverter.DebugStringUtc(_eventBuffer.MinTime));
            trace_AddInfo("EventMax", SiguardTimeConverter.DebugStringUtc(_eventBuffer.MaxTime));
            trace_AddInfo("EventTimeStampCount", _eventBuffer.TimeStamps().Count().ToString(m_Ci));
            trace_AddInfo("EventCount", _eventBuffer.Count.ToString(m_Ci));

        }
        private void trace_RequestMessage(Int64 messageType, Int64 message)
        {

            if (_cb != null)
            {
                trace_AddInfo("RequesterMessage", "MessageType: " + messageType + " Message:" + message);
            }
        }

        private void trace_newContainer(IxEventDataContainer container)
        {

            if (_cb != null)
            {
                trace_AddInfo("EventCount", _eventBuffer.Count.ToString(m_Ci));
                trace_AddInfo("EventTimeStampCount", _eventBuffer.TimeStamps().Count().ToString(m_Ci));
                trace_AddInfo("EventMin", SiguardTimeConverter.DebugStringUtc(_eventBuffer.MinTime));
                trace_AddInfo("EventMax", SiguardTimeConverter.DebugStringUtc(_eventBuffer.MaxTime));
                trace_AddInfo("EventLastUpdateFrom", SiguardTimeConverter.DebugStringUtc(container.MinTime));
                trace_AddInfo("EventLastUpdateTo", SiguardTimeConverter.DebugStringUtc(container.MaxTime));
                trace_AddInfo("EventLastUpdateCount", container.Count.ToString(m_Ci));
                trace_AddInfo("EventLastUpdate", SiguardTimeConverter.DebugStringUtc(SiguardTimeConverter.Now));
            }
        }

        private void trace_clientRangeChanged(IxEventDataClient client)
        {

            if ( _cb != null )
            {
                trace_AddInfo("message", "Client changed Range to: " + SiguardTimeConverter.DebugStringUtc(client.TimeRange.Left) + " To " + SiguardTimeConverter.DebugStringUtc(client.TimeRange.Right));
            }
        }

        private void trace_changeonline()
        {
            if ( _cb != null )
            {
                trace_AddInfo("message", "Online: " + _bOnline.ToString());
            }
        }

        private void trace_startDispatchFiltered()
        {
            if (_cb != null)
            {
                trace_dispatchFiltered.Start();
            }
        }
        private void trace_stopDispatchFiltered()
        {
            if (_cb != null)
            {
                trace_dispatchFiltered.Stop();
                trace_AddInfo("PerfDispatchGoogle", trace_dispatchPresentation.ElapsedTicks.ToString(m_Ci));
                trace_dispatchPresentation.Reset();
            }
        }

        private void trace_startDispatchPresentation()
        {
            if (_cb != null)
            {
                trace_dispatchPresentation.Start();
            }
        }
        /// <summary>
        /// Records the length of the last dispatch walk as PerfDispatch and resets the stopwatch,
        /// so each dispatch is timed on its own.
        /// </summary>
        private void trace_stopDispatchPresentation()
        {
            if (_cb != null)
            {
                trace_dispatchPresentation.Stop();
                trace_AddInfo("PerfDispatch", trace_dispatchPresentation.ElapsedTicks.ToString(m_Ci));
                trace_dispatchPresentation.Reset();
            }
        }

        private void trace_startNewContainer()
        {
            if (_cb != null)
            {
                trace_dispatchPresentation.Start();
            }
        }
        private void trace_stopNewContainer()
        {
            if (_cb != null)
            {
                trace_dispatchPresentation.Stop();
                trace_AddInfo("PerfProcessNewContainer", trace_dispatchPresentation.ElapsedTicks.ToString(m_Ci));
                trace_dispatchPresentation.Reset();
            }
        }

        private void trace_startThreadSync()
        {
            if (_cb != null)
            {
                trace_ThreadSync.Start();
            }
        }

        private void trace_stopThreadSync()
        {
            if (_cb != null)
            {
                trace_ThreadSync.Stop();
                trace_AddInfo("PerfThreadSync", trace_ThreadSync.ElapsedTicks.ToString(m_Ci));
                trace_ThreadSync.Reset();
            }
        }

        private void trace_startprocessnewcontainer()
        {
            if (_cb != null)
            {
                trace_processNewcontainer.Start();
            }
        }
        /// <summary>
        /// Records how long ProcessEvents took for the last container and resets the stopwatch, so
        /// each container is timed on its own.
        /// </summary>
        private void trace_stopprocessnewcontainer()
        {
            if (_cb != null)
            {
                trace_processNewcontainer.Stop();
                trace_AddInfo("PerfProcessNewContainer", trace_processNewcontainer.ElapsedTicks.ToString(m_Ci));
                trace_processNewcontainer.Reset();
            }
        }

        /// <summary>
        /// Upserts by key, so each key keeps only its latest value until flushTrace sends and
        /// clears the dictionary.
        /// </summary>
        private void trace_AddInfo(string Key, string Name)
        {
            lock (_traceDic)
            {
                if (_traceDic.ContainsKey(Key))
                {
                    _traceDic[Key] = Name;
                }
                else
                {
                    _traceDic.Add(Key, Name);
                }
            }
        }

        /// <summary>
        /// Caps the message list by clearing it completely once it exceeds 100 entries, so the
        /// 101st addition leaves it empty.
        /// </summary>
        private void trace_line()
        {
            lock (_traceMessages)
            {
                _traceMessages.Add("----------------------------------------------");
                if (_traceMessages.Count > 100)
                {
                    _traceMessages.Clear();
                }
            }
        }

        /// <summary>
        /// Prefixes the local short time, and the same clear-after-100 cap applies.
        /// </summary>
        private void trace_AddMessage(string Message)
        {
            lock (_traceMessages)
            {
                _traceMessages.Add(DateTime.Now.ToShortTimeString() + ": " + Message);
                if (_traceMessages.Count > 100)
                {
                    _traceMessages.Clear();
                }
            }
        }

        /// <summary>
        /// Sends the message list and the key/value dictionary to the trace callback, then clears
        /// both. Each flush therefore holds only what happened since the previous one.
        /// </summary>
        private void flushTrace()
        {
            if (_cb != null)
            {
                lock (_traceDic)
                {
                    _cb.UpdateTrace(_traceMessages);
                    _cb.UpdateTrace(_traceDic);
                    _traceDic.Clear();
                    _traceMessages.Clear();
                }
            }
        }
        #endregion

        /// <summary>
        /// Period of the extra-dispatch timer while any client is busy.
        /// </summary>
        private const int SendExtraDispatchTimerPeriodeInMS = 500;
        private System.Threading.Timer _sendExtraDispatchOnBusyTimer;
        private TimerCallback _sendExtraDispatchOnBusyCallBack;
        /// <summary>
        /// Busy flags per client index from the last IsExtraDispatchNeeded call; null until the
        /// first call.
        /// </summary>
        private List<bool> _lastClientBusyState;

        IxEventDataRequester _requester = null;
        EventMessageProcessor _eventMessageProcessor = null;
        /// <summary>
        /// 0 means the live archive. LoadTimeSlice sets an archive number that every Start and Read
        /// passes on, and checkPermanentChange resets it to 0.
        /// </summary>
        int _PermanentNumber = 0;
        string _Name = "";
        /// <summary>
        /// Volatile, so reads outside a lock see the latest written value of these flags.
        /// </summary>
        volatile bool _bOnline = false;
        volatile bool _bLocatorInited = false;
        volatile bool _bRequesterDisconnected = false;
        volatile bool _bRequesterBusy = false;
        bool _bWaitForNewAlarmlist = false;
        DPService _service = null;
        IConfigurationService _configService = null;
        IxSsiManagedFactory _SsiFactory;
        IxTraceCallback _cb;
        /// <summary>
        /// The invariant culture keeps numbers in trace and log text independent of the machine's
        /// locale.
        /// </summary>
        private CultureInfo m_Ci = CultureInfo.InvariantCulture;
        private Stopwatch trace_newContainerWatch = new Stopwatch();
        private Stopwatch trace_dispatchPresentation = new Stopwatch();
        private Stopwatch trace_dispatchFiltered = new Stopwatch();
        private Stopwatch trace_ThreadSync = new Stopwatch();
        private Stopwatch trace_processNewcontainer = new Stopwatch();
        /// <summary>
        /// Key/value trace info; flushTrace also holds this dictionary as its lock while sending.
        /// </summary>
        private Dictionary<string, string> _traceDic = new Dictionary<string, string>();
        private List<string> _traceMessages = new List<string>();
        
    }
}
