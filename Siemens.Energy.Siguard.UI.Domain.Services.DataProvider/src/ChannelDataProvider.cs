/*
 * Keeps a per-view cache of channel samples, filled by a channel data requester, and pushes it to
 * subscribed callbacks. Clients subscribe a callback and add channel ids. A per-channel reference
 * count decides when a channel is added to or removed from the requester. Locator, resolution and
 * online changes become requests in a request queue, which starts one main request at a time.
 * Incoming containers wait in a buffer, then pass through formula, pre- and post-processing into
 * the cache. A single dispatch event is then posted to the owning service, and Dispatch hands the
 * cache to clients.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    using System.Globalization;
    using System.Linq;
    using Interfaces;
    using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
    using SSIManagedLibrary;

    /// <summary>
    /// The class is its own requester callback: createChannelRequester hands this instance to the
    /// factory, so the requester reports data through OnReceive and status through
    /// OnRequestMessage. Several behaviours depend on Name matching the literal strings
    /// InstantChartProvider, LineChartProvider or PSSProvider, so the name given to the constructor
    /// changes how requests and dispatch timing work.
    /// </summary>
    public class ChannelDataProvider : DataProvider, IxDataProvider, IxChannelDataProvider, IxChannelDataCallback, IxTraceProvider
    {
        #region private data -------------------------------------------------
        #region private static readonly data

        /// <summary>
        /// Buffer size in timestamps at which readyForDispatch reports ready even before the
        /// minimum wait has passed, as long as no dispatch is in progress.
        /// </summary>
        private const long _maxBufferCount = 500;
        /// <summary>
        /// Lower bounds in milliseconds for the dispatch interval chosen by GetMinTimeWait; the
        /// line and instant chart values are raised to the configured cycle times when those are
        /// larger.
        /// </summary>
        private const long _minTimeWaitForArchiveData = 100;
        private const long _minTimeWaitForInstantChart = 100;
        private const long _minTimeWaitForLineChart = 100;
        /// <summary>
        /// When the cache or the formula cache holds 15000 or more timestamps, TrimLeft is called
        /// with the count above 10000; the trace text calls this a reduction to 10000. Example:
        /// 15200 timestamps gives a trim count of 5200.
        /// </summary>
        private const int _maxNumberOfTimestamps = 15000;
        private const int _reducedNumberOfTimestamps = 10000;
        private const bool suppressExceptionOutput = true;
        #endregion
        #region private implementation data

        /// <summary>
        /// Owning service. It receives dispatch events, the newest cache time, running and finished
        /// request notices and formula removals. Its GlobalDisposeStarted flag makes both requester
        /// callbacks return at once.
        /// </summary>
        private DPService _service;
        /// <summary>
        /// Handles of requests started and not yet finished or stopped. The same handle may be
        /// present more than once. Whenever the last entry is removed, the service is told the
        /// requests have finished.
        /// </summary>
        private List<long> _runningRequests = new List<long>();
        /// <summary>
        /// One subscriber: its callback, the channel ids it added, and whether it wants every raw
        /// incoming container instead of the processed cache.
        /// </summary>
        private class ChannelDataProviderClient
        {
            public IxChannelDataCallback Callback;
            public List<long> ChannelIds = new List<long>();
            public bool Raw;
        }
        /// <summary>
        /// Time span of the loaded permanent archive; it is 0..0 when none is loaded and is reset
        /// when the locator moves entirely outside it.
        /// </summary>
        private TimeRange _loadedPermanentArchive = new TimeRange(0, 0);
        /// <summary>
        /// Subscriber list, also used as the lock for subscription changes and for handing data to
        /// clients.
        /// </summary>
        private List<ChannelDataProviderClient> _Clients = new List<ChannelDataProviderClient>();
        /// <summary>
        /// Incoming containers gather here until readyForDispatch or a finished request moves them
        /// into the cache. After each move, the field points to a fresh container.
        /// </summary>
        private ChannelDataContainer _Buffer = new ChannelDataContainer();
        /// <summary>
        /// Processed data handed to non-raw clients. It is trimmed to the locator span on every
        /// locator change and capped on overflow.
        /// </summary>
        private ChannelDataContainer _Cache = new ChannelDataContainer(50000, true);
        /// <summary>
        /// Holds the values of every received channel so formula channels can be computed over data
        /// already received, for example when a formula's parameters were cached before the formula
        /// channel was added.
        /// </summary>
        private ChannelDataContainer _ClassCCache = new ChannelDataContainer(50000, true);
        /// <summary>
        /// Most recent container from the requester, held for raw clients until Dispatch(true)
        /// sends it.
        /// </summary>
        private IxChannelDataContainer _lastUpdate = null;
        private List<ChannelInfo> _ChannelInfo = new List<ChannelInfo>();
        //key = formula channel, values = formula parameters
        private Dictionary<long, List<long>> _CClassFormulas = new Dictionary<long, List<long>>();
        private string _Name;
        /// <summary>
        /// Channel id to its number of active references across clients, formula parameters and the
        /// reference phasor. An entry is removed when its count drops to zero, so the key set is
        /// exactly the channel list that main requests ask for.
        /// </summary>
        private SortedDictionary<long, int> _ReferenceCounting = new SortedDictionary<long, int>();
        private IxSsiManagedFactory _SsiFactory;
        /// <summary>
        /// Together with _ChannelIdList this batches the non-formula channels of nested
        /// AddChannelIds calls. New channels raise the expected count and are collected in the
        /// list, and one request is issued once the list reaches the count.
        /// </summary>
        private int _expectedChannelCount;
        private List<long> _ChannelIdList = new List<long>();
        private IxChannelDataRequester _ChannelDataRequester;
        private ChannelDataProcessor _ChannelProcessor;
        private eDataProviderTimeRange _eProvidedTimeRange;
        private ChannelDataRequestQueue _RequestQueue = new ChannelDataRequestQueue();
        /// <summary>
        /// Slack passed to every trim call so data just outside the locator span stays cached.
        /// </summary>
        private long _luft = 10000000; //ca 1sekunde
        /// <summary>
        /// _CurrentLocator is the span data was last requested for. _CurrentRealLocator is the
        /// latest span passed to ChangeLocator. Comparing the two lets ChangeLocator request only
        /// the parts that became visible.
        /// </summary>
        private LocatorInformation _CurrentLocator = new LocatorInformation(0, 0, 0, 0, 0);
        private LocatorInformation _CurrentRealLocator = new LocatorInformation(0, 0, 0, 0, 0);
        /// <summary>
        /// Set by the first ChangeLocator call. Before that, new channels are registered with the
        /// requester but no request is started, since no span is known.
        /// </summary>
        private bool _bLocatorInit;
        private volatile bool _IsOnline;
        /// <summary>
        /// The online switch and resolution change flags are raised by ChangeOnline and
        /// ChangeResolution and acted on at the next mouse-up ChangeLocator.
        /// </summary>
        private volatile bool _bIsOnlineSwitch;
        private volatile bool _bIsResolutionChange;
        /// <summary>
        /// Requested cycle time in milliseconds per sample; CalculateNewResolution never sets it
        /// below 1.
        /// </summary>
        private int _currentResolution = 1;
        /// <summary>
        /// Cycle time for requests while online in the InstantChartProvider, and that provider's
        /// dispatch wait.
        /// </summary>
        private int _instantProviderResolution = 200;
        private int _minLineChartCycleTime = 500;

        /// <summary>
        /// Hysteresis band for CalculateNewResolution: a new cycle time is taken only if it is
        /// above current × upper or below current × lower.
        /// </summary>
        private double _lowerResolutionThreashold = 0.8;
        private double _upperResolutionThreashold = 1.2;
        /// <summary>
        /// True while dispatchContainer is calling clients; readyForDispatch then keeps new data in
        /// the buffer and postpones the next release.
        /// </summary>
        private volatile bool _bStartDispatching;
        /// <summary>
        /// Keeps at most one normal dispatch event pending with the service; it is cleared in the
        /// finally block of Dispatch.
        /// </summary>
        private volatile bool _bDispatchingEventSent;
        /// <summary>
        /// True from startMainRequest until stopRequest or a disconnect. Additional channel and
        /// time requests are only sent while it is set.
        /// </summary>
        private volatile bool _bRequesterStarted;
        /// <summary>
        /// Starts true and is cleared only when the requester reports it is connected. Until then,
        /// most paths queue requests without triggering them.
        /// </summary>
        private volatile bool _bRequesterDisconnected = true;
        /// <summary>
        /// One-shot flag read by getRightSubscriptionTime. It is cleared by that method's first
        /// offline call or by the first online change.
        /// </summary>
        private volatile bool _bFirstSwitch = true;
        /// <summary>
        /// Permanent archive number passed with every request; 0 means no permanent archive is
        /// loaded.
        /// </summary>
        private volatile int _permanentNumber;
        /// <summary>
        /// Time, in the time converter's ticks, after which readyForDispatch may release the buffer
        /// when no request is running.
        /// </summary>
        private long _nextUpdate;
        private bool _bWriteTestData;
        /// <summary>
        /// Chart width in pixels, used to turn a time span into a cycle time.
        /// </summary>
        private volatile int _pixel = 600;
        private bool _bTraceMode;
        private CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;
        #endregion
        #endregion
        #region public methods -----------------------------------------------

        /// <summary>
        /// Stores configuration and creates the processor and the requester; a failure to create
        /// the requester is traced and rethrown. _bRequesterDisconnected stays true, so requests
        /// are only triggered after OnRequestMessage reports a connection.
        /// </summary>
        public ChannelDataProvider(
            DPService service,
            string Name,
            IxSsiManagedFactory Factory,
            IEnumerable<ChannelInfo> ChannelList,
            eDataProviderTimeRange eTimeRange,
            double lowertreashold,
            double uppertreashhold,
            int instantChartCycleTime,
            int minLineChartCycleTime
            )
        {
            _Name = Name;
            _Cache.ChannelDataProviderName = _Name;
            _SsiFactory = Factory;
            _eProvidedTimeRange = eTimeRange;
            _service = service;
            _lowerResolutionThreashold = lowertreashold;
            _upperResolutionThreashold = uppertreashhold;
            _instantProviderResolution = instantChartCycleTime;
            _minLineChartCycleTime = minLineChartCycleTime;

            _ChannelProcessor = new ChannelDataProcessor(_SsiFactory);
            _bRequesterDisconnected = true;
            _ChannelDataRequester = createChannelRequester();
            // Any argument starting with -tracemode, in any letter case, turns on trace mode.
            // WriteTestData only takes effect while trace mode is on.
            string[] commandLineArgs = Environment.GetCommandLineArgs();
            foreach (string argument in commandLineArgs)
            {
                if (argument.ToLower(m_CultureInfo).StartsWith("-tracemode"))
                {
                    _bTraceMode = true;
                }
            }
        }

        /// <summary>
        /// Drops all clients first, then clears the caches if channels are referenced, and disposes
        /// the requester. Reference counts and the request queue are left as they are.
        /// </summary>
        public void Dispose()
        {
            lock (_Clients)
            {
                _Clients.Clear();
            }
            if (containsChannels())
            {
                clearProvider();
            }
            if (null != _ChannelDataRequester)
            {
                _ChannelDataRequester.Dispose();
            }
            _ChannelDataRequester = null;
        }

        /// <summary>
        /// Only records the mode. Later locator and resolution handling uses it to choose between
        /// Left/Right and LeftLocator/RightLocator.
        /// </summary>
        public void SetProvidedTimeRange(eDataProviderTimeRange eTimeRange)
        {
            _eProvidedTimeRange = eTimeRange;
        }

        /// <summary>
        /// Adds a raw client once. A callback that is already subscribed, raw or not, is left
        /// unchanged, so one callback cannot be both raw and processed.
        /// </summary>
        public void SubscribeRawCallBack(IxChannelDataCallback Callback)
        {
            lock (_Clients)
            {
                if (_Clients.Count > 0)
                {
                    foreach (ChannelDataProviderClient channelDataProviderClient in _Clients)
                    {
                        if (Callback == channelDataProviderClient.Callback)
                        {
                            return;
                        }
                    }
                }
                ChannelDataProviderClient client = new ChannelDataProviderClient();
                client.Callback = Callback;
                client.Raw = true;
                _Clients.Add(client);
            }
        }

        /// <summary>
        /// Adds a processed-data client. A callback already subscribed in either form is not added
        /// again.
        /// </summary>
        public void SubscribeCallBack(IxChannelDataCallback Callback)
        {
            lock (_Clients)
            {
                if (_Clients.Count > 0)
                {
                    foreach (ChannelDataProviderClient channelDataProviderClient in _Clients)
                    {
                        if (Callback == channelDataProviderClient.Callback)
                        {
                            return;
                        }
                    }
                }
                ChannelDataProviderClient client = new ChannelDataProviderClient();
                client.Callback = Callback;
                client.Raw = false;
                _Clients.Add(client);
            }
        }

        /// <summary>
        /// Subscribes and adds channels in one step. With a null or empty id list nothing happens,
        /// not even the subscription.
        /// </summary>
        public void SubscribeCallBack(IxChannelDataCallback Callback, IEnumerable<long> ChannelIds)
        {
            if (ChannelIds != null && ChannelIds.Count() > 0)
            {
                SubscribeCallBack(Callback);
                AddChannelIds(Callback, ChannelIds);
            }
        }


        /// <summary>
        /// Releases every channel the client holds, and removes from the requester those whose
        /// count reaches zero. When the last client is gone, the running request is stopped and the
        /// queue and running handles are cleared.
        /// </summary>
        public void UnsubscribeCallBack(IxChannelDataCallback Callback)
        {
            lock (_Clients)
            {
                foreach (ChannelDataProviderClient client in _Clients)
                {
                    if (Callback == client.Callback)
                    {
                        // Counts are decremented for all the client's channels before the loop, so
                        // the loop removes exactly the channels no other reference still keeps.
                        removeReferenceCount(client.ChannelIds);
                        foreach (long ChannelId in client.ChannelIds)
                        {
                            if (refCount(ChannelId) == 0)
                            {
                                try
                                {
                                    _ChannelDataRequester.Remove(ChannelId);
                                }
                                catch (Exception ex)
                                {
                                    SiguardExceptionTraceHelper.TraceEx("ChannelDataRequester.Stop", ex);
                                    Trace.Assert(true, ex.Message);
                                    throw new Exception(ex.Message, ex.InnerException);
                                }
                            }
                        }
                        _Clients.Remove(client);
                        break;
                    }
                }
            }
            if (_Clients.Count == 0)
            {
                stopRequest();
                _RequestQueue.Clear();
                clearRunningRequestReference();
            }
        }

        /// <summary>
        /// Adds one channel for the given callback. Re-adding a channel the client already has
        /// dispatches the cache again and still adds a reference. Only the first reference clears
        /// old cached values and starts data for the channel; how depends on the locator and
        /// requester state.
        /// </summary>
        public void AddChannelId(IxChannelDataCallback Callback, long ChannelId)
        {
            lock (_Clients)
            {
                foreach (ChannelDataProviderClient client in _Clients)
                {
                    if (Callback != client.Callback)
                    {
                        continue;
                    }
                    if (!client.ChannelIds.Contains(ChannelId))
                    {
                        client.ChannelIds.Add(ChannelId);
                    }
                    else
                    {
                        trace_AddMessage("Dispatch Channel From Cache: " + ChannelId.ToString(m_CultureInfo));
                        dispatchChannel(ChannelId);
                    }
                    addReferenceCount(ChannelId);
                    //wenn Channel schon referenziert wird, nichts tun
                    if (refCount(ChannelId) != 1)
                    {
                        break;
                    }
                    //wenn Channel bisher nicht referenziert wird, Abfrage starten
                    lock (_Cache)
                    {
                        // Removes values left from an earlier subscription so they are not merged
                        // with data from the new request.
                        _Cache.clear(ChannelId);
                    }
                    lock (_ClassCCache)
                    {
                        _ClassCCache.clear(ChannelId);
                    }
                    // For a formula channel the validity check runs before the parameters are
                    // added. Parameters that are new here make bIsValid false, so processFormula
                    // is skipped in this call.
                    if (isCClassChannel(ChannelId))
                    {
                        Boolean bIsValid = true;
                        foreach (long l in _CClassFormulas[ChannelId])
                        {
                            trace_AddMessage("Add CClass Formula: " + ChannelId.ToString(m_CultureInfo));
                            if (refCount(l) == 0) { bIsValid = false; break; }
                        }
                        AddChannelIds(client.Callback, _CClassFormulas[ChannelId]);
                        if (!bIsValid)
                            break;
                        processFormula(ChannelId);
                    }
                    else
                    {
                        trace_AddMessage("Add Channel: " + ChannelId.ToString(m_CultureInfo));
                        // With a locator and a running requester, an additional request is sent
                        // for this channel only: over the real span when online, over the applied
                        // span when offline. With an idle requester, the channel is registered and
                        // a main request for all referenced channels is queued. Without a locator,
                        // the channel is only registered.
                        if (_bLocatorInit)
                        {
                            if (_bRequesterStarted)
                            {
                                if (_IsOnline)
                                {
                                    ChannelDataRequest req = _RequestQueue.AddChannelRequest(getLeftSubscriptionTime(_CurrentRealLocator), getRightSubscriptionTime(_CurrentRealLocator), GetProviderSpecificResolution(_currentResolution), ChannelId, _permanentNumber);
                                    startAdditionalRequest(req);
                                }
                                else
                                {
                                    ChannelDataRequest req = _RequestQueue.AddChannelRequest(getLeftSubscriptionTime(_CurrentLocator), getRightSubscriptionTime(_CurrentLocator), GetProviderSpecificResolution(_currentResolution), ChannelId, _permanentNumber);
                                    startAdditionalRequest(req);
                                }
                            }
                            else
                            {
                                // Registers the channel without starting a request. The main
                                // request queued next covers it, because it uses all referenced
                                // keys.
                                addWithoutRequest(ChannelId, _RequestQueue.Compression);
                                _RequestQueue.AddMainRequest(getLeftSubscriptionTime(_CurrentLocator), getRightSubscriptionTime(_CurrentLocator), GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                                if (!_bRequesterDisconnected)
                                {
                                    triggerNextRequest();
                                }
                            }
                        }
                        else
                        {
                            addWithoutRequest(ChannelId, _RequestQueue.Compression);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Batch form of AddChannelId. Each id gets a reference and is added to the client once;
        /// first references clear their caches, others redispatch from the cache. Example: ids [F,
        /// A], F a formula of P1 and P2. A sets the expected count to 1. The nested call for P1 and
        /// P2 raises it to 3 but collects only 2, so no request. A then fills the list to 3, and
        /// one request covers all three.
        /// </summary>
        public void AddChannelIds(IxChannelDataCallback CallBack, IEnumerable<long> ChannelIds)
        {
            lock (_Clients)
            {
                foreach (ChannelDataProviderClient client in _Clients)
                {
                    if (CallBack == client.Callback)
                    {
                        List<long> aktiveChannels = new List<long>();
                        List<long> inaktiveChannels = new List<long>();
                        foreach (long ChannelId in ChannelIds)
                        {
                            // Unlike AddChannelId, the count is raised before the client list is
                            // checked, so re-adding an id also adds a reference.
                            addReferenceCount(ChannelId);
                            if (!client.ChannelIds.Contains(ChannelId))
                                client.ChannelIds.Add(ChannelId);
                            if (refCount(ChannelId) == 1)
                            {
                                _Cache.clear(ChannelId);
                                _ClassCCache.clear(ChannelId);
                                aktiveChannels.Add(ChannelId);
                            }
                            else
                            {
                                trace_AddMessage("Dispatch Channel From Cache: " + ChannelId.ToString(m_CultureInfo));
                                dispatchChannel(ChannelId);
                            }
                        }
                        // The expected count is raised before any nested call, so the batch is not
                        // issued while a formula's parameters are still being collected.
                        foreach (long ChannelId in aktiveChannels)
                        {
                            if (!isCClassChannel(ChannelId))
                            {
                                _expectedChannelCount += 1;
                            }
                        }
                        foreach (long ChannelId in aktiveChannels)
                        {
                            trace_AddMessage("Add Channel: " + ChannelId.ToString(m_CultureInfo));
                            if (isCClassChannel(ChannelId))
                            {
                                trace_AddMessage("Add CClass Formula: " + ChannelId.ToString(m_CultureInfo));
                                Boolean bIsValid = true;
                                foreach (long l in _CClassFormulas[ChannelId])
                                {
                                    trace_AddMessage("Add CClass Formula: " + ChannelId.ToString(m_CultureInfo));
                                    if (refCount(l) == 0) { bIsValid = false; break; }
                                }
                                // The formula is processed only if all its parameters were already
                                // referenced before this call. Its parameters are added afterwards
                                // either way, which for already referenced ones just adds a
                                // reference and redispatches the cache.
                                if (bIsValid)
                                {
                                    processFormula(ChannelId);
                                }
                                AddChannelIds(client.Callback, _CClassFormulas[ChannelId]);
                            }
                            else
                            {
                                inaktiveChannels.Add(ChannelId);
                            }
                        }
                        if (inaktiveChannels.Count > 0)
                        {
                            BuildChannelIdList(inaktiveChannels);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects ids under the request queue lock until the expected count is reached. It then
        /// issues one request for the whole list and resets list and count. With a running
        /// requester this is an additional request. Otherwise a main request is queued and the
        /// channels registered with its compression list. Before any locator exists, they are only
        /// registered, each with the queue's default compression.
        /// </summary>
        private void BuildChannelIdList(List<long> ChannelIds)
        {
            lock (_RequestQueue)
            {
                _ChannelIdList.AddRange(ChannelIds);
                if (_ChannelIdList.Count >= _expectedChannelCount)
                {
                    if (_bLocatorInit)
                    {
                        if (_bRequesterStarted)
                        {
                            // Both branches build the same request over the real locator span.
                            if (_IsOnline)
                            {
                                ChannelDataRequest req = _RequestQueue.AddChannelRequest(getLeftSubscriptionTime(_CurrentRealLocator), getRightSubscriptionTime(_CurrentRealLocator), GetProviderSpecificResolution(_currentResolution), _ChannelIdList, _permanentNumber);
                                trace_AddMessage("-> start additional channel request");
                                startAdditionalRequest(req);
                            }
                            else
                            {
                                ChannelDataRequest req = _RequestQueue.AddChannelRequest(getLeftSubscriptionTime(_CurrentRealLocator), getRightSubscriptionTime(_CurrentRealLocator), GetProviderSpecificResolution(_currentResolution), _ChannelIdList, _permanentNumber);
                                trace_AddMessage("-> start additional channel request");
                                startAdditionalRequest(req);
                            }
                        }
                        else
                        {
                            trace_AddMessage("-> add main request");
                            ChannelDataRequest req = _RequestQueue.AddMainRequest(getLeftSubscriptionTime(_CurrentRealLocator), getRightSubscriptionTime(_CurrentRealLocator), GetProviderSpecificResolution(_currentResolution), _ChannelIdList, _permanentNumber);
                            trace_AddMessage("-> add without request");
                            addWithoutRequest(_ChannelIdList, req.MultiCompression);
                            trace_AddMessage("-> trigger next request");
                            if (!_bRequesterDisconnected)
                            {
                                triggerNextRequest();
                            }
                        }
                    }
                    else
                    {
                        List<int> multiCompression = new List<int>();
                        for (int i = 0; i < _ChannelIdList.Count; i++)
                        {
                            multiCompression.Add(_RequestQueue.Compression);
                        }
                        trace_AddMessage("-> add without request");
                        addWithoutRequest(_ChannelIdList, multiCompression);
                    }
                    _ChannelIdList.Clear();
                    _expectedChannelCount = 0;
                }
            }
        }

        /// <summary>
        /// Drops one reference. Only when none remains is the channel taken out of the client and
        /// the requester. For a formula, its parameters are released recursively and the formula is
        /// removed here and in the service. When no channel is left, requests stop and the queue is
        /// emptied. Failures are traced and rethrown.
        /// </summary>
        public void RemoveChannelId(IxChannelDataCallback CallBack, long ChannelId)
        {
            lock (_Clients)
            {
                foreach (ChannelDataProviderClient client in _Clients)
                {
                    if (CallBack == client.Callback)
                    {
                        //wenn Channel noch von einem anderen Client referenziert wird, nichts tun
                        removeReferenceCount(ChannelId);
                        if (refCount(ChannelId) != 0)
                            break;
                        try
                        {
                            trace_AddMessage("Remove Channel: " + ChannelId.ToString(m_CultureInfo));
                            if (client.ChannelIds.Contains(ChannelId))
                                client.ChannelIds.Remove(ChannelId);
                            if (isCClassChannel(ChannelId))
                            {
                                trace_AddMessage("Remove CClass Formula: " + ChannelId.ToString(m_CultureInfo));
                                foreach (long l in _CClassFormulas[ChannelId])
                                {
                                    RemoveChannelId(client.Callback, l);
                                }
                                RemoveFormula(ChannelId);
                                _service.RemoveFormula(ChannelId);
                            }
                            else
                            {
                                _ChannelDataRequester.Remove(ChannelId);
                                if (!containsChannels())
                                {
                                    stopRequest();
                                    _RequestQueue.Clear();
                                    clearRunningRequestReference();
                                }
                            }

                            break;
                        }
                        catch (Exception ex)
                        {
                            SiguardExceptionTraceHelper.TraceEx("RemoveChannelId", ex);
                            Trace.Assert(true, ex.Message);
                            throw new Exception(ex.Message, ex.InnerException);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Batch form of RemoveChannelId. After the loop it checks again whether any channel
        /// remains, which also covers ids whose count was only decremented.
        /// </summary>
        public void RemoveChannelIds(IxChannelDataCallback CallBack, IEnumerable<long> ChannelIds)
        {
            lock (_Clients)
            {
                foreach (ChannelDataProviderClient client in _Clients)
                {
                    if (CallBack == client.Callback)
                    {
                        foreach (long ChannelId in ChannelIds)
                        {
                            //wenn Channel noch von einem anderen Client referenziert wird, nichts tun
                            removeReferenceCount(ChannelId);
                            if (refCount(ChannelId) == 0)
                            {
                                try
                                {
                                    trace_AddMessage("Remove Channel: " + ChannelId.ToString(m_CultureInfo));
                                    if (client.ChannelIds.Contains(ChannelId))
                                        client.ChannelIds.Remove(ChannelId);
                                    if (isCClassChannel(ChannelId))
                                    {
                                        trace_AddMessage("Remove CClass Formula: " + ChannelId.ToString(m_CultureInfo));
                                        foreach (long l in _CClassFormulas[ChannelId])
                                        {
                                            RemoveChannelId(client.Callback, l);
                                        }
                                        RemoveFormula(ChannelId);
                                        _service.RemoveFormula(ChannelId);
                                    }
                                    else
                                    {
                                        _ChannelDataRequester.Remove(ChannelId);
                                        if (!containsChannels())
                                        {
                                            stopRequest();
                                            _RequestQueue.Clear();
                                            clearRunningRequestReference();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    SiguardExceptionTraceHelper.TraceEx("RemoveChannelId", ex);
                                    Trace.Assert(true, ex.Message);
                                    throw new Exception(ex.Message, ex.InnerException);
                                }
                            }
                        }
                        if (!containsChannels())
                        {
                            stopRequest();
                            _RequestQueue.Clear();
                            clearRunningRequestReference();
                        }
                        break;
                    }
                }
            }
        }


        public ChannelDataProcessor Processor
        {
            get
            {
                return _ChannelProcessor;
            }
        }

        /// <summary>
        /// Every channel with a positive reference count, including formula parameters and the
        /// reference phasor.
        /// </summary>
        public IEnumerable<long> SubscriptedChannelIds
        {
            get { return _ReferenceCounting.Keys; }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
        }

        /// <summary>
        /// Clamps the width to 800..6000 pixels and derives a cycle time as span / 10000 / pixels,
        /// i.e. milliseconds per pixel. Example: a 600 s span (6,000,000,000 ticks) at 800 px gives
        /// 750. From a current value of 1, CalculateNewResolution rounds that up to 1000. If the
        /// value changes while channels and a locator exist, everything is cleared and one main
        /// request is queued.
        /// </summary>
        public void SetPixelWidth(int newPixel)
        {
            lock (_RequestQueue)
            {
                newPixel = Math.Min(6000, Math.Max(newPixel, 800));
                _pixel = newPixel;
                int resolution = _currentResolution;
                if (eDataProviderTimeRange.Absolute == _eProvidedTimeRange)
                {
                    // Absolute mode measures Left to Right, relative mode LeftLocator to
                    // RightLocator; a zero span keeps the current cycle time as the candidate.
                    long delta = _CurrentLocator.DeltaRightLeft();
                    if (0 != delta)
                    {
                        resolution = (int)(delta / 10000 / newPixel);
                    }
                }
                else
                {
                    long delta = _CurrentLocator.DeltaRightLeftLocator();
                    if (0 != delta)
                    {
                        resolution = (int)(delta / 10000 / newPixel);
                    }
                }
                bool bResChange = CalculateNewResolution(resolution);
                if (!bResChange)
                    return;
                trace_resolutionchange();
                _bIsResolutionChange = true;
                if (containsChannels() && _bLocatorInit)
                {

                    clearProvider();
                    stopRequest();
                    _RequestQueue.Clear();
                    clearRunningRequestReference();


                    // All referenced channels are requested again over the applied span at the new
                    // cycle time.
                    _RequestQueue.AddMainRequest(getLeftSubscriptionTime(_CurrentLocator), getRightSubscriptionTime(_CurrentLocator), GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                    trace_jobcount();
                    if (!_bRequesterDisconnected)
                    {
                        triggerNextRequest();
                    }
                }
            }
        }

        public void SetInstantChartCycleTime(int instantChartCycleTime)
        {
            _instantProviderResolution = instantChartCycleTime;
        }

        public void SetMinLineChartCycleTime(int minLineChartCycleTime)
        {
            _minLineChartCycleTime = minLineChartCycleTime;
        }

        /// <summary>
        /// Switches the reference phasor in the processor, which recomputes the cache. Activating
        /// adds a reference and, on the first one, starts data the same way AddChannelId does. An
        /// InvalidOperationException retries the whole step, up to five attempts in total; any
        /// other exception is rethrown.
        /// </summary>
        public void SetReferencePhasor(long ChannelId, bool Active)
        {
            int i = 0;
            Boolean repeat;
            do
            {
                try
                {
                    repeat = false;
                    lock (_RequestQueue)
                    {
                        // -1 stands for no channel here. The call becomes a deactivation, and that
                        // id is never passed to the requester.
                        if (-1 == ChannelId)
                        {
                            Active = false;
                        }
                        if (Active)
                        {
                            addReferenceCount(ChannelId);
                            if (refCount(ChannelId) == 1) //beim ersten Hinzufuegen:
                            {
                                if (_bLocatorInit)
                                {
                                    if (_bRequesterStarted)
                                    {
                                        if (_IsOnline)
                                        {
                                            ChannelDataRequest req = _RequestQueue.AddChannelRequest(getLeftSubscriptionTime(_CurrentRealLocator), getRightSubscriptionTime(_CurrentRealLocator), GetProviderSpecificResolution(_currentResolution), ChannelId, _permanentNumber);
                                            startAdditionalRequest(req);
                                        }
                                        else
                                        {
                                            ChannelDataRequest req = _RequestQueue.AddChannelRequest(getLeftSubscriptionTime(_CurrentLocator), getRightSubscriptionTime(_CurrentLocator), GetProviderSpecificResolution(_currentResolution), ChannelId, _permanentNumber);
                                            startAdditionalRequest(req);
                                        }
                                    }
                                    else
                                    {
                                        List<long> aktiveChannels = new List<long>();
                                        aktiveChannels.Add(ChannelId);
                                        _RequestQueue.AddMainRequest(getLeftSubscriptionTime(_CurrentLocator), getRightSubscriptionTime(_CurrentLocator), GetProviderSpecificResolution(_currentResolution), aktiveChannels, _permanentNumber);
                                        addWithoutRequest(ChannelId, _RequestQueue.Compression);
                                        if (!_bRequesterDisconnected)
                                        {
                                            triggerNextRequest();
                                        }
                                    }
                                }
                                else
                                {
                                    addWithoutRequest(ChannelId, _RequestQueue.Compression);
                                }
                            }

                            lock (_Cache)
                            {
                                // The processor returns the id of a previous reference phasor that
                                // was replaced, or 0. That old channel loses its reference and
                                // leaves the requester when none remain.
                                long oldChannelId = _ChannelProcessor.SetReferencePhasor(ChannelId, Active, ref _Cache);
                                if (0 != oldChannelId)
                                {
                                    removeReferenceCount(oldChannelId);
                                    if (refCount(oldChannelId) == 0)
                                    {
                                        _ChannelDataRequester.Remove(oldChannelId);
                                    }
                                }
                            }
                            // If the channel was already referenced, no new request was started,
                            // so the recomputed cache is sent right away. On a first reference,
                            // data arrives through the new request.
                            if (refCount(ChannelId) != 1)
                                dispatchContainer();
                        }
                        else
                        {
                            lock (_Cache)
                            {
                                _ChannelProcessor.SetReferencePhasor(ChannelId, Active, ref _Cache);
                            }
                            dispatchContainer();
                            // Deactivation sends the recomputed cache before the reference is
                            // dropped.
                            removeReferenceCount(ChannelId);
                            if (refCount(ChannelId) == 0 && -1 != ChannelId)
                            {
                                _ChannelDataRequester.Remove(ChannelId);

                            }
                        }
                    }
                }
                catch (System.InvalidOperationException ex)
                {
                    i++;
                    repeat = true;
                    Trace.Assert(true, ex.Message);
                    Siemens.Energy.Siguard.UI.Common.Library.ErrorInfoLog.LogMessage("Reference phasor setting stopped due to invalid operation. " + ex.Message, System.Diagnostics.TraceEventType.Warning);
                }
                catch (Exception ex)
                {
                    Trace.Assert(true, ex.Message);
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
            while (repeat && i < 5);
        }

        /// <summary>
        /// Discards all cached data and requests. Then, if a locator is known and channels are
        /// referenced, it queues one main request for them and triggers it. It does not check
        /// _bRequesterDisconnected, which lets OnRequestMessage reload on connect before that flag
        /// is cleared.
        /// </summary>
        public void UpdateProvider()
        {
            lock (_RequestQueue)
            {
                trace_AddMessage("clear provider");
                clearProvider();
                stopRequest();
                _RequestQueue.Clear();
                clearRunningRequestReference();

                if (_bLocatorInit && 0 < _ReferenceCounting.Keys.Count)
                {
                    _RequestQueue.AddMainRequest(getLeftSubscriptionTime(_CurrentLocator), getRightSubscriptionTime(_CurrentLocator), GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                    trace_jobcount();

                    triggerNextRequest();
                }
            }
        }

        /// <summary>
        /// In relative mode the argument is ignored. Only the flag is set, and the next mouse-up
        /// ChangeLocator recomputes the cycle time from span and width. In absolute mode the flag
        /// is set only if CalculateNewResolution took the value. No request is made here.
        /// </summary>
        public void ChangeResolution(int resolution)
        {
            if (eDataProviderTimeRange.Relative == _eProvidedTimeRange)
            {
                trace_resolutionchange();
                trace_flush();
                _bIsResolutionChange = true;
                return;
            }
            Boolean bResChange = CalculateNewResolution(resolution);
            if (!bResChange)
                return;
            trace_resolutionchange();
            trace_flush();
            _bIsResolutionChange = true;
        }

        /// <summary>
        /// Acts only on an actual change. The switch itself is handled at the next mouse-up
        /// ChangeLocator, and only if a locator has been seen. Before that, the new state only
        /// changes the subscription times.
        /// </summary>
        public void ChangeOnline(bool IsOnline)
        {
            if (_IsOnline != IsOnline)
            {
                _IsOnline = IsOnline;
                trace_online();
                trace_flush();
                _bFirstSwitch = false;
                if (_bLocatorInit)
                {
                    _bIsOnlineSwitch = true;
                }
            }
        }

        /// <summary>
        /// Stores the new span and trims caches to it. On mouse-up it decides what to request: a
        /// pending resolution change reloads everything, and a pending online switch restarts
        /// requests for the new mode. Otherwise only newly uncovered parts are requested. The
        /// applied locator is updated on mouse-up, on the first call, and whenever the locator asks
        /// for an update.
        /// </summary>
        public void ChangeLocator(LocatorInformation locator)
        {
            try
            {
                trace_AddMessage("change locator");
                trace_AddMessage(locator.DebugString());

                _CurrentRealLocator = new LocatorInformation(locator);

                // Trimming runs on every call, including intermediate drag positions, not only on
                // mouse-up.
                trimCache();
                if (_CurrentRealLocator.MouseUp)
                {
                    checkPermanentChange(_CurrentRealLocator.Left, _CurrentRealLocator.Right);
                    trace_locatorChange();
                    if (_bIsResolutionChange)
                    {
                        _bIsResolutionChange = false;
                        if (eDataProviderTimeRange.Relative == _eProvidedTimeRange && 0 != _CurrentRealLocator.DeltaRightLeftLocator() && _pixel != 0)
                        {
                            int resolution = (int)(_CurrentRealLocator.DeltaRightLeftLocator() / 10000 / _pixel);
                            CalculateNewResolution(resolution);
                        }
                        // A pending resolution change discards the cache and queues one main
                        // request for all channels over the new span.
                        if (containsChannels())
                        {
                            checkPermanentChange(locator.Left, locator.Right);
                            clearProvider();
                            stopRequest();
                            _RequestQueue.Clear();
                            clearRunningRequestReference();

                            _RequestQueue.AddMainRequest(getLeftSubscriptionTime(_CurrentRealLocator), getRightSubscriptionTime(_CurrentRealLocator), GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                            if (!_bRequesterDisconnected)
                            {
                                triggerNextRequest();
                            }
                            trace_jobcount();
                        }
                    }
                    else if (_bIsOnlineSwitch)
                    {
                        _bIsOnlineSwitch = false;
                        // Leaving a permanent archive on an online switch drops everything loaded
                        // from it before new requests are queued.
                        if (0 != _permanentNumber)
                        {
                            trace_AddMessage("Leave PermanentArchive: " + _permanentNumber.ToString(m_CultureInfo));
                            _permanentNumber = 0;
                            _loadedPermanentArchive.Left = 0;
                            _loadedPermanentArchive.Right = 0;
                            clearProvider();
                            stopRequest();
                            _RequestQueue.Clear();
                            clearRunningRequestReference();
                        }
                        if (containsChannels())
                        {
                            stopRequest();
                            _RequestQueue.Clear();
                            clearRunningRequestReference();

                            if (_IsOnline)
                            {
                                if (eDataProviderTimeRange.Relative == _eProvidedTimeRange && 0 != _CurrentRealLocator.DeltaRightLeftLocator() && _pixel != 0)
                                {
                                    int resolution = (int)(_CurrentRealLocator.DeltaRightLeftLocator() / 10000 / _pixel);
                                    CalculateNewResolution(resolution);
                                }
                                long Left;
                                // When online, providers other than the instant chart continue
                                // from the newest cached time, so data already held is not
                                // requested again.
                                if ("InstantChartProvider" != Name)
                                {
                                    Left = Math.Max(getLeftSubscriptionTime(_CurrentRealLocator), _Cache.MaxTime);
                                }
                                else
                                {
                                    Left = getLeftSubscriptionTime(_CurrentRealLocator);
                                }
                                long Right = getRightSubscriptionTime(_CurrentRealLocator);
                                _RequestQueue.AddMainRequest(Left, Right, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                                if (!_bRequesterDisconnected)
                                {
                                    triggerNextRequest();
                                }
                                // Online, if the span starts before the oldest cached time, the
                                // missing earlier part is fetched by an extra time request next to
                                // the main one. In relative mode the instant chart is excluded.
                                if (eDataProviderTimeRange.Absolute == _eProvidedTimeRange)
                                {
                                    if (_CurrentRealLocator.Left < _Cache.MinTime)
                                    {
                                        ChannelDataRequest req = _RequestQueue.AddTimeRequest(_CurrentRealLocator.Left, _Cache.MinTime, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                                        startAdditionalTimeRequest(req);
                                    }
                                }
                                else
                                {
                                    if (_CurrentRealLocator.LeftLocator < _Cache.MinTime && "InstantChartProvider" != Name)
                                    {
                                        ChannelDataRequest req = _RequestQueue.AddTimeRequest(_CurrentRealLocator.LeftLocator, _Cache.MinTime, _currentResolution, _ReferenceCounting.Keys, _permanentNumber);
                                        startAdditionalTimeRequest(req);
                                    }
                                }
                            }
                            else if ("InstantChartProvider" == Name)
                            {
                                _RequestQueue.AddMainRequest(_CurrentRealLocator.LeftLocator, _CurrentRealLocator.RightLocator, _currentResolution, _ReferenceCounting.Keys, _permanentNumber);
                                if (!_bRequesterDisconnected)
                                {
                                    triggerNextRequest();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (containsChannels())
                        {
                            long newLeft = 0;
                            long newRight = 0;
                            bool bAddRequest = false;
                            checkPermanentChange(locator.Left, locator.Right);

                            // With cached data only the gaps are requested; relative mode hands
                            // this to manageLocatorChange.
                            if (_Cache.TimeStamps().Count() > 0)
                            {
                                if (eDataProviderTimeRange.Relative == _eProvidedTimeRange)
                                {
                                    manageLocatorChange(_CurrentRealLocator);
                                }
                                else
                                {
                                    //full range in the past: Left <---> Right
                                    if (getLeftSubscriptionTime(_CurrentLocator) > getLeftSubscriptionTime(_CurrentRealLocator) &&
                                        _Cache.MinTime > getLeftSubscriptionTime(_CurrentRealLocator) &&
                                        getRightSubscriptionTime(_CurrentLocator) < getRightSubscriptionTime(_CurrentRealLocator) &&
                                        _Cache.MaxTime < getRightSubscriptionTime(_CurrentRealLocator)
                                        )
                                    {
                                        // When the span grew on both sides, two gaps are queued.
                                        // The left gap ends at the earlier of the old left edge
                                        // and the oldest cached time. The right gap starts at the
                                        // later of the old right edge and the newest cached time.
                                        // Example: old 100..200, cache 110..190, new 50..250 gives
                                        // 50..100 and 200..250.
                                        newLeft = getLeftSubscriptionTime(_CurrentRealLocator);
                                        newRight = Math.Min(getLeftSubscriptionTime(_CurrentLocator), _Cache.MinTime);
                                        _RequestQueue.AddMainRequest(newLeft, newRight, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                                        newLeft = Math.Max(getRightSubscriptionTime(_CurrentLocator), _Cache.MaxTime);
                                        newRight = getRightSubscriptionTime(_CurrentRealLocator);
                                        _RequestQueue.AddMainRequest(newLeft, newRight, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                                        trace_jobcount();
                                        trace_AddMessage("2 Requests Added");
                                        if (!_bRequesterDisconnected)
                                        {
                                            triggerNextRequest();
                                        }
                                        bAddRequest = false;
                                    }
                                    //new range in the past smaller: Left --> Right
                                    else if (getLeftSubscriptionTime(_CurrentLocator) > getLeftSubscriptionTime(_CurrentRealLocator) &&
                                        _Cache.MinTime > getLeftSubscriptionTime(_CurrentRealLocator)
                                        )
                                    {
                                        newLeft = getLeftSubscriptionTime(_CurrentRealLocator);
                                        newRight = Math.Min(getLeftSubscriptionTime(_CurrentLocator), _Cache.MinTime);
                                        bAddRequest = true;
                                        trace_AddMessage("Request left Delta");
                                    }
                                    //new range in the past bigger: Left <-- Right
                                    else if (getRightSubscriptionTime(_CurrentLocator) < getRightSubscriptionTime(_CurrentRealLocator) &&
                                        _Cache.MaxTime < getRightSubscriptionTime(_CurrentRealLocator)
                                        )
                                    {
                                        newLeft = Math.Max(getRightSubscriptionTime(_CurrentLocator), _Cache.MaxTime);
                                        newRight = getRightSubscriptionTime(_CurrentRealLocator);
                                        bAddRequest = true;
                                        trace_AddMessage("Request right Delta");
                                    }
                                }
                            }
                            else
                            {
                                // Empty cache: after a full reset the whole new span is requested.
                                // In relative mode a changed span width first updates the cycle
                                // time.
                                if (eDataProviderTimeRange.Relative == _eProvidedTimeRange)
                                {
                                    if (_CurrentLocator.DeltaLeftRightLocatorChanged(_CurrentRealLocator))
                                    {
                                        int resolution = (int)(_CurrentRealLocator.DeltaRightLeftLocator() / 10000 / _pixel);
                                        CalculateNewResolution(resolution);
                                    }
                                }
                                clearProvider();
                                stopRequest();
                                _RequestQueue.Clear();
                                clearRunningRequestReference();

                                bAddRequest = true;
                                newLeft = getLeftSubscriptionTime(_CurrentRealLocator);
                                newRight = getRightSubscriptionTime(_CurrentRealLocator);
                                trace_AddMessage("Request full timespan");
                            }
                            // A single gap is queued as a main request if the requester is idle or
                            // the provider is offline. When online with a running requester, it is
                            // sent at once as an additional time request; a null request from the
                            // queue is skipped.
                            if (bAddRequest)
                            {
                                if (!_bRequesterStarted || !_IsOnline)
                                {
                                    _RequestQueue.AddMainRequest(newLeft, newRight, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);


                                    if (!_bRequesterDisconnected)
                                    {
                                        triggerNextRequest();
                                    }
                                }
                                else
                                {
                                    ChannelDataRequest req = _RequestQueue.AddTimeRequest(newLeft, newRight, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                                    if (null != req)
                                    {
                                        startAdditionalTimeRequest(req);
                                    }
                                }
                            }
                        }
                        else if (eDataProviderTimeRange.Relative == _eProvidedTimeRange)
                        {
                            if (_CurrentLocator.DeltaLeftRightLocatorChanged(_CurrentRealLocator))
                            {
                                int resolution = (int)(_CurrentRealLocator.DeltaRightLeftLocator() / 10000 / _pixel);
                                CalculateNewResolution(resolution);
                            }
                        }
                    }
                    // Only mouse-up makes the new span the applied one, so drag positions are
                    // compared with the last released span.
                    _CurrentLocator = new LocatorInformation(locator);
                }
                // set current locator to locator when initial
                if (!_bLocatorInit)
                {
                    _bLocatorInit = true;
                    _CurrentLocator = new LocatorInformation(locator);
                }
                // set current locator always to locator when doLocatorUpdate
                if (_CurrentRealLocator.DoLocatorUpdate)
                {
                    _CurrentLocator = new LocatorInformation(locator);
                }

            }
            catch (System.InvalidOperationException ex)
            {
                Trace.Assert(true, ex.Message);
                Siemens.Energy.Siguard.UI.Common.Library.ErrorInfoLog.LogMessage("Requesting of data after locator change stopped due to invalid operation. " + ex.Message, System.Diagnostics.TraceEventType.Warning);
            }
            catch (Exception ex)
            {
                Trace.Assert(true, ex.Message);
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Dynamic limits are held by the processor. This provider only forwards them and records a
        /// trace step.
        /// </summary>
        public void AddDynamicLimit(long ChannelId, ILimitData limitData)
        {
            _ChannelProcessor.AddDynamicLimit(ChannelId, limitData);
            trace_dynamicLimits();
        }

        public void RemoveDynamicLimit(long ChannelId, ILimitData limitData)
        {
            _ChannelProcessor.RemoveDynamicLimit(ChannelId, limitData);
            trace_dynamicLimits();
        }

        public void RemoveDynamicLimit(long ChannelId)
        {
            _ChannelProcessor.RemoveDynamicLimit(ChannelId);
            trace_dynamicLimits();
        }

        public void RemoveDynamicLimit(long ChannelId, List<ILimitData> limitData)
        {
            _ChannelProcessor.RemoveDynamicLimit(ChannelId, limitData);
            trace_dynamicLimits();
        }

        /// <summary>
        /// Registers the formula with the processor and, if it is accepted, maps the formula
        /// channel to its nonzero parameter channel ids, so it counts as a formula channel from
        /// then on. No reference is taken here; AddChannelId or AddChannelIds do that.
        /// </summary>
        public bool AddFormula(ChannelInfo cinfo, IxFormula formula)
        {
            bool result = _ChannelProcessor.AddFormula(formula);
            if (result)
            {
                List<long> factorChannelIds = new List<long>();
                foreach (long factorChannelId in formula.ParameterChannelIds())
                {
                    if (0 != factorChannelId)
                        factorChannelIds.Add(factorChannelId);
                }
                // Dictionary.Add throws if this formula channel is already mapped.
                _CClassFormulas.Add(cinfo.Id, factorChannelIds);
            }
            _ChannelProcessor.AddFormula(formula);
            trace_formulas();
            return result;
        }

        /// <summary>
        /// Turns a formula channel into an ordinary one. Parameters held by clients are released,
        /// and the mapping and processor formula are removed. Each client holding the channel drops
        /// a reference. When that was the last, the channel leaves the client list and is re-added
        /// through AddChannelId, so it is requested like any channel.
        /// </summary>
        public void PersistFormula(long ChannelId)
        {
            if (_CClassFormulas.ContainsKey(ChannelId))
            {
                foreach (ChannelDataProviderClient client in _Clients)
                {
                    foreach (long l in _CClassFormulas[ChannelId])
                    {
                        if (client.ChannelIds.Contains(l))
                        {
                            RemoveChannelId(client.Callback, l);
                        }
                    }
                }
                _CClassFormulas.Remove(ChannelId);
            }
            _ChannelProcessor.RemoveFormula(ChannelId);
            if (0 < refCount(ChannelId))
            {
                foreach (ChannelDataProviderClient client in _Clients)
                {
                    if (client.ChannelIds.Contains(ChannelId))
                    {
                        removeReferenceCount(ChannelId);
                        if (refCount(ChannelId) == 0)
                        {
                            trace_AddMessage("Remove Channel: " + ChannelId.ToString(m_CultureInfo));
                            if (client.ChannelIds.Contains(ChannelId))
                                client.ChannelIds.Remove(ChannelId);
                            AddChannelId(client.Callback, ChannelId);
                        }
                    }
                }
                trace_formulas();
            }
        }

        /// <summary>
        /// Releases the formula channel from every client that lists it, then drops the mapping and
        /// the processor formula. RemoveChannelId calls this after it has already taken the channel
        /// out of the calling client's list.
        /// </summary>
        public void RemoveFormula(long ChannelId)
        {
            if (_CClassFormulas.ContainsKey(ChannelId))
            {
                foreach (ChannelDataProviderClient client in _Clients)
                {
                    if (client.ChannelIds.Contains(ChannelId))
                    {
                        RemoveChannelId(client.Callback, ChannelId);
                    }
                }
                _CClassFormulas.Remove(ChannelId);
            }
            _ChannelProcessor.RemoveFormula(ChannelId);
            trace_formulas();
        }

        private bool isCClassChannel(long ChannelId)
        {
            if (_CClassFormulas.ContainsKey(ChannelId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the configured channel list and drops referenced channels that are no longer
        /// configured. They are removed from the requester, and their count is deleted outright
        /// however many references they had. Client channel lists are not changed.
        /// </summary>
        public void SetConfigurationData(List<ChannelInfo> channelinfo)
        {
            lock (_ChannelInfo)
            {
                _ChannelInfo.Clear();
                _ChannelInfo.AddRange(channelinfo);
                lock (_ReferenceCounting)
                {
                    foreach (long ChannelId in _ReferenceCounting.Keys.ToList())
                    {
                        bool bFlag = false;
                        foreach (ChannelInfo cInfo in _ChannelInfo)
                        {
                            if (cInfo.Id == ChannelId)
                            {
                                bFlag = true;
                                break;
                            }
                        }
                        if (!bFlag)
                        {
                            if (null != _ChannelDataRequester)
                            {
                                try
                                {
                                    _ChannelDataRequester.Remove(ChannelId);
                                }
                                catch (Exception ex)
                                {
                                    SiguardExceptionTraceHelper.TraceEx("ChannelDataRequester.Remove", ex);
                                    Trace.Assert(true, ex.Message);
                                    throw new Exception(ex.Message, ex.InnerException);
                                }
                            }
                            _ReferenceCounting.Remove(ChannelId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches to a permanent archive span and clears all data and requests. No request is
        /// queued here; the next locator change or update does that with the new permanent number.
        /// </summary>
        public void LoadTimeSlice(long From, long To, int Permnum)
        {
            _permanentNumber = Permnum;
            _loadedPermanentArchive.Left = From;
            _loadedPermanentArchive.Right = To;
            clearProvider();
            stopRequest();
            _RequestQueue.Clear();
            clearRunningRequestReference();
        }

        /// <summary>
        /// While a permanent archive is loaded, a span that overlaps it in neither direction leaves
        /// the archive. The number and range reset to 0, and when offline the provider reloads at
        /// once.
        /// </summary>
        private void checkPermanentChange(long From, long To)
        {
            if (0 != _permanentNumber)
            {
                TimeRange PermanentRange = new TimeRange(From, To);
                if (!_loadedPermanentArchive.Intersects(PermanentRange) && !PermanentRange.Intersects(_loadedPermanentArchive))
                {
                    _permanentNumber = 0;
                    trace_AddMessage("Leave PermanentArchive: " + _permanentNumber.ToString(m_CultureInfo));
                    _loadedPermanentArchive.Left = 0;
                    _loadedPermanentArchive.Right = 0;
                    if (!_IsOnline)
                    {
                        UpdateProvider();
                    }
                }
            }
        }

        /// <summary>
        /// Never reports less than 1.
        /// </summary>
        public int CurrentResolution
        {
            get
            {
                return Math.Max(1, _currentResolution);
            }
        }

        public bool WriteTestData
        {
            get
            {
                return _bWriteTestData;
            }
            set
            {
                _bWriteTestData = value;
            }
        }
        #endregion

        #region callback methods----------------------------------

        /// <summary>
        /// Requester status callback, ignored once the service has started global disposal. A
        /// finished request removes its handle and tells the service when none are running. It then
        /// moves buffered data into the cache and starts the next queued main request. A disconnect
        /// marks the requester stopped and disconnected. A connect while marked disconnected,
        /// including the first, reloads everything.
        /// </summary>
        public void OnRequestMessage(long messagetype, long message)
        {
            if (_service.GlobalDisposeStarted)
                return;
            trace_RequestMessage(messagetype, message);
            if (SsiResponseMessageTypes.mtRequestFinished == messagetype)//Request Finished
            {
                System.Diagnostics.Trace.WriteLine("RequestFinished received, Requester : "+ _Name);
                // The queue is told this handle finished before the next main job is triggered
                // below.
                _RequestQueue.SetRequestFinished(message);
                System.Diagnostics.Trace.WriteLine(Name + ": Remove Request started by PDP: handle = " + message);
                removeRunningRequestReference(message);
                if (!existsRunningRequests())
                {
                    _service.ChannelRequestsFinished(this);
                }
                trace_jobcount();
                // Buffered data that never reached the readiness threshold is moved into the cache
                // now that the request is done.
                flushBuffer();
                trace_requesterBusy();
                triggerNextRequest();
            }
            else if (9 == messagetype)// Shutdown
            {
                return;
            }
            else if (SsiResponseMessageTypes.mtDisconnected == messagetype)//Client Disconnected
            {
                _bRequesterStarted = false;
                _bRequesterDisconnected = true;
            }
            else if (SsiResponseMessageTypes.mtConnected == messagetype)//Client Connected
            {
                if (_bRequesterDisconnected)
                {
                    UpdateProvider();
                    _bRequesterDisconnected = false;
                    // Zero lets the next readyForDispatch call release the buffer at once.
                    _nextUpdate = 0;
                }
            }
        }

        /// <summary>
        /// Requester data callback, serialized by the buffer lock. Raw clients get every container
        /// through a raw dispatch event as soon as it arrives. The container is then buffered. Once
        /// readyForDispatch agrees, formulas are processed, the buffer is pre-processed, merged
        /// into the cache and post-processed, and a fresh buffer starts. The service then gets the
        /// newest time and a single dispatch event.
        /// </summary>
        public void OnReceive(IxChannelDataContainer container)
        {
            if (_bWriteTestData && _bTraceMode)
            {
                WriteTestDataToTrace(container);
            }
            if (_service.GlobalDisposeStarted)
                return;
            lock (_Buffer)
            {
                try
                {
                    trace_newcontainer(container);


                    trace_startNewContainer();

                    if (hasRawClients())
                    {
                        trace_IncEvent();
                        _lastUpdate = container;
                        _service.Dispatch(this, true);
                    }

                    trace_startBuffer();
                    _Buffer.addContainer(container);
                    trace_stopBuffer();
                    trace_buffer();


                    trace_stopNewContainer();

                    // The && keeps readyForDispatch, which can move _nextUpdate forward, from
                    // running for an empty buffer.
                    if (_Buffer.TimeStamps().Count() > 0 && readyForDispatch(_Buffer.TimeStamps().Count()))
                    {
                        trace_startCache();

                        trace_startFormula();
                        // The cap is checked before new values are added, so the count afterwards
                        // can be above 15000 until the next check.
                        if (_ClassCCache.TimeStamps().Count() >= _maxNumberOfTimestamps)
                        {
                            System.Diagnostics.Trace.WriteLine("ChannelDataProvider: " + _Name + ", ClassCCache Overflow: Cache from " + _ClassCCache.TimeStamps().Count() + " timestamps to " + _reducedNumberOfTimestamps + " timestamps reduced");
                            _ClassCCache.TrimLeft(_ClassCCache.TimeStamps().Count() - _reducedNumberOfTimestamps);
                        }
                        foreach (long ChannelId in _Buffer.ChannelIds())
                        {
                            _ClassCCache.addChannelValues(_Buffer.CloneTimeSlice(ChannelId).Values);
                        }
                        // Formulas are processed over the buffer and the formula cache before the
                        // buffer is pre-processed and merged into the main cache.
                        _ChannelProcessor.ProcessFormulas(_Buffer, _ClassCCache);
                        trace_stopFormula();

                        trace_startProcess();
                        _ChannelProcessor.PreProcessContainer(_Buffer);
                        trace_stopProcess();

                        lock (_Cache)
                        {
                            if (_Cache.TimeStamps().Count() >= _maxNumberOfTimestamps)
                            {
                                System.Diagnostics.Trace.WriteLine("ChannelDataProvider: " + _Name + ", Cache Overflow: Cache from " + _Cache.TimeStamps().Count() + " timestamps to " + _reducedNumberOfTimestamps + " timestamps reduced");
                                _Cache.TrimLeft(_Cache.TimeStamps().Count() - _reducedNumberOfTimestamps);
                            }
                            _Cache.addContainer(_Buffer);
                            _ChannelProcessor.setRightDataFlagForFormulas(_Buffer, _Cache);

                            trace_startProcess();
                            _ChannelProcessor.PostProcessContainer(_Buffer, _Cache);
                            trace_stopProcess();
                        }

                        // A fresh container replaces the merged buffer; the cache keeps what was
                        // added.
                        _Buffer = new ChannelDataContainer();
                        trace_stopCache();
                        trace_cache();
                        trace_IncEvent();
                        _service.OnTimeChange(_Cache.MaxTime);
                        if (!_bDispatchingEventSent)
                        {
                            _bDispatchingEventSent = true;
                            _service.Dispatch(this, false);
                        }
                    }
                }
                catch (System.InvalidOperationException ex)
                {
                    Trace.Assert(true, ex.Message);
                    Siemens.Energy.Siguard.UI.Common.Library.ErrorInfoLog.LogMessage("Dispatching of data stopped due to invalid operation. This happens after release of data buffer caused by stop of request. " + ex.Message, System.Diagnostics.TraceEventType.Warning);
                }
            }
        }

        /// <summary>
        /// Handler for dispatch events posted to the service. False sends the cache to processed
        /// clients; true sends the last raw container to raw clients. The finally block always
        /// clears the pending flag, so OnReceive and flushBuffer can post the next event even after
        /// a failure.
        /// </summary>
        public void Dispatch(bool bRaw)
        {
            try
            {
                if (!bRaw)
                {
                    trace_DecEvent();
                    dispatchContainer();
                }
                else
                {
                    dispatchRaw(_lastUpdate);
                }
                   
                trace_flush();
            }
            catch (Exception ex)
            {
                SiguardExceptionTraceHelper.TraceEx("Dispatch", ex);
                Trace.Assert(true, ex.Message);
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                _bDispatchingEventSent = false;
            }
        }

        #endregion

        #region private methods -----------------------

        #region internal helpers


        /// <summary>
        /// Relative-mode counterpart of the gap logic in ChangeLocator. If the span width changed
        /// enough to change the cycle time, everything is reloaded at the new cycle time. Otherwise
        /// only the parts left or right of the cached data are requested.
        /// </summary>
        private void manageLocatorChange(LocatorInformation temploc)
        {
            long newLeft = 0;
            long newRight = 0;
            bool bAddRequest = false;
            if (_CurrentLocator.DeltaLeftRightLocatorChanged(temploc))
            {
                int resolution = (int)(temploc.DeltaRightLeftLocator() / 10000 / _pixel);
                bool bChanged = CalculateNewResolution(resolution);
                if (bChanged)
                {
                    clearProvider();
                    stopRequest();
                    _RequestQueue.Clear();
                    clearRunningRequestReference();

                    _RequestQueue.AddMainRequest(getLeftSubscriptionTime(temploc), getRightSubscriptionTime(temploc), GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                    trace_jobcount();
                    if (!_bRequesterDisconnected)
                    {
                        triggerNextRequest();
                    }
                    return;
                }
            }
            //full range in the past: Left <---> Right
            if (getLeftSubscriptionTime(_CurrentLocator) > getLeftSubscriptionTime(temploc) &&
                _Cache.MinTime > getLeftSubscriptionTime(_CurrentRealLocator) &&
                getRightSubscriptionTime(_CurrentLocator) < getRightSubscriptionTime(temploc) &&
                _Cache.MaxTime < getRightSubscriptionTime(_CurrentRealLocator))
            {
                // Both gaps are queued as main requests and the first is triggered, as in the
                // matching case of ChangeLocator.
                newLeft = getLeftSubscriptionTime(temploc);
                newRight = Math.Min(getLeftSubscriptionTime(_CurrentLocator), _Cache.MinTime);

                _RequestQueue.AddMainRequest(newLeft, newRight, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                newLeft = Math.Max(getRightSubscriptionTime(_CurrentLocator), _Cache.MaxTime);
                newRight = getRightSubscriptionTime(temploc);
                _RequestQueue.AddMainRequest(newLeft, newRight, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                trace_jobcount();
                trace_AddMessage("2 Requests Added");
                if (!_bRequesterDisconnected)
                {
                    triggerNextRequest();
                }
                bAddRequest = false;
            }
            //new range in the past smaller: Left --> Right
            else if (getLeftSubscriptionTime(_CurrentLocator) > getLeftSubscriptionTime(temploc) &&
                        _Cache.MinTime > getLeftSubscriptionTime(temploc)
                )
            {
                newLeft = getLeftSubscriptionTime(temploc);
                newRight = Math.Min(getLeftSubscriptionTime(_CurrentLocator), _Cache.MinTime);
                bAddRequest = true;
                trace_AddMessage("Request left Delta");
            }
            //new range in the past bigger: Left <-- Right
            else if (getRightSubscriptionTime(_CurrentLocator) < getRightSubscriptionTime(temploc) &&
                        _Cache.MaxTime < getRightSubscriptionTime(temploc)
                )
            {
                newLeft = Math.Max(getRightSubscriptionTime(_CurrentLocator), _Cache.MaxTime);
                newRight = getRightSubscriptionTime(temploc);
                // Here the right gap is only requested if it is non-empty, i.e. its left end lies
                // before its right end.
                if (newLeft < newRight) bAddRequest = true;
                trace_AddMessage("Request right Delta");
            }
            if (bAddRequest)
            {
                if (!_bRequesterStarted || !_IsOnline)
                {
                    _RequestQueue.AddMainRequest(newLeft, newRight, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);

                    if (!_bRequesterDisconnected)
                    {
                        triggerNextRequest();
                    }
                }
                else
                {
                    ChannelDataRequest req = _RequestQueue.AddTimeRequest(newLeft, newRight, GetProviderSpecificResolution(_currentResolution), _ReferenceCounting.Keys, _permanentNumber);
                    if (null != req)
                    {
                        startAdditionalTimeRequest(req);
                    }

                }
            }
        }

        /// <summary>
        /// Re-sends the full cache to every client, raw ones included. The given channel is marked
        /// changed and flagged initial while the callbacks run, and the flag is reset afterwards.
        /// With no clients left, all requests stop.
        /// </summary>
        private void dispatchChannel(long ChannelId)
        {
            lock (_Clients)
            {
                lock (_Cache)
                {
                    try
                    {
                        if (_Clients.Count > 0)
                        {
                            trace_dispatch();

                            IxChannelDataContainer container = _Cache;

                            if (null != container)
                            {
                                _Cache.setChannelChanged(ChannelId);
                                _Cache.setAllDataInitial(ChannelId, true);
                                foreach (ChannelDataProviderClient client in _Clients)
                                {
                                    try
                                    {
                                        client.Callback.OnReceive(container);
                                    }
                                    catch (Exception ex)
                                    {
                                        SiguardExceptionTraceHelper.TraceEx("dispatchChannel", ex);
                                        Trace.Assert(true, ex.Message);
                                        throw new Exception(ex.Message, ex.InnerException);
                                    }
                                }
                                _Cache.setAllDataInitial(ChannelId, false);
                            }
                        }
                        else
                        {
                            stopRequest();
                            _RequestQueue.Clear();
                            clearRunningRequestReference();
                        }
                    }
                    catch (System.InvalidOperationException ex)
                    {
                        Trace.Assert(true, ex.Message);
                        Siemens.Energy.Siguard.UI.Common.Library.ErrorInfoLog.LogMessage("Dispatching of channels stopped due to invalid operation. " + ex.Message, System.Diagnostics.TraceEventType.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the part of the cache covering the given channels to all clients, then calls clear
        /// on the container getSubSet returned. With no clients, requests stop.
        /// </summary>
        private void dispatchChannels(IEnumerable<long> Channels)
        {
            if (_Clients.Count > 0)
            {
                trace_dispatch();
                lock (_Cache)
                {
                    trace_startdispatch();
                    IxChannelDataContainer container = _Cache.getSubSet(Channels);
                    if (null != container)
                    {
                        foreach (ChannelDataProviderClient client in _Clients)
                        {
                            try
                            {
                                client.Callback.OnReceive(container);
                            }
                            catch (Exception ex)
                            {
                                SiguardExceptionTraceHelper.TraceEx("dispatchChannels", ex);
                                Trace.Assert(true, ex.Message);
                                throw new Exception(ex.Message, ex.InnerException);
                            }
                        }
                    }
                    container.clear();
                    trace_stopdispatch();
                }
            }
            else
            {
                stopRequest();
                _RequestQueue.Clear();
                clearRunningRequestReference();
            }
        }

        /// <summary>
        /// Sends the cache to each non-raw client while holding the client, cache and formula cache
        /// locks, in that order. An empty cache sends nothing. FlushChanges then runs on both
        /// caches after all clients have seen them. A client's InvalidOperationException is logged
        /// and the next client is still served; any other exception is rethrown.
        /// </summary>
        private void dispatchContainer()
        {
            lock (_Clients)
            {
                if (_Clients.Count > 0)
                {
                    trace_dispatch();
                    trace_startdispatch();

                    lock (_Cache)
                    {
                        lock (_ClassCCache)
                        {
                            if (_Cache.TimeStamps().Count() > 0)
                            {
                                // Set for the duration of the callbacks, so readyForDispatch keeps
                                // newly arriving data in the buffer meanwhile.
                                _bStartDispatching = true;
                                foreach (ChannelDataProviderClient client in _Clients)
                                {
                                    if (!client.Raw)
                                    {
                                        try
                                        {
                                            client.Callback.OnReceive(_Cache);
                                        }
                                        catch (System.InvalidOperationException ex)
                                        {
                                            Trace.Assert(true, ex.Message);
                                            SiguardExceptionTraceHelper.TraceEx("dispatchContainer", ex);
                                            Siemens.Energy.Siguard.UI.Common.Library.ErrorInfoLog.LogMessage("Dispatching of data stopped due to invalid operation. " + ex.Message, System.Diagnostics.TraceEventType.Warning);
                                        }
                                        catch (Exception ex)
                                        {
                                            SiguardExceptionTraceHelper.TraceEx("dispatchContainer", ex);
                                            Trace.Assert(true, ex.Message);
                                            throw new Exception(ex.Message, ex.InnerException);
                                        }
                                    }
                                }
                                _bStartDispatching = false;

                                _Cache.FlushChanges();
                                _ClassCCache.FlushChanges();
                                trace_stopdispatch();
                            }
                        }
                    }
                }
                else
                {
                    stopRequest();
                    _RequestQueue.Clear();
                    clearRunningRequestReference();
                }
            }
        }


        /// <summary>
        /// Hands one container unchanged to raw clients only; an empty container is skipped.
        /// </summary>
        private void dispatchRaw(IxChannelDataContainer container)
        {
            if (_Clients.Count > 0)
            {
                trace_dispatch();
                trace_startdispatch();
                if (container.TimeStamps().Count() > 0)
                {

                    foreach (ChannelDataProviderClient client in _Clients)
                    {
                        if (client.Raw)
                        {
                            try
                            {
                                client.Callback.OnReceive(container);
                            }
                            catch (Exception ex)
                            {
                                SiguardExceptionTraceHelper.TraceEx("dispatchContainer", ex);
                                Trace.Assert(true, ex.Message);
                                throw new Exception(ex.Message, ex.InnerException);
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Whether any channel is referenced; the test used before stopping or rebuilding requests.
        /// </summary>
        private bool containsChannels()
        {
            bool contains = false;
            lock (_ReferenceCounting)
            {
                contains = _ReferenceCounting.Keys.Count > 0;
            }
            return contains;
        }

        /// <summary>
        /// Server time from the requester, or 0 once it has been disposed.
        /// </summary>
        public long GetServerTime()
        {
            long utcTime = 0;
            if (null != _ChannelDataRequester)
            {
                utcTime = _ChannelDataRequester.ServerTime();
            }
            return utcTime;
        }

        /// <summary>
        /// Starts the requester for the request's span, cycle time and permanent number. This
        /// happens only if the requester exists, the request is not null, channels are referenced
        /// and nothing is started yet. The returned handle is stored in the request. Unless From is
        /// 1 and To is 2, it is also recorded as running and reported to the service.
        /// </summary>
        private void startMainRequest(ChannelDataRequest RequestData)
        {
            if (null != _ChannelDataRequester && null != RequestData && _ReferenceCounting.Keys.Count > 0 && !_bRequesterStarted)
            {
                try
                {

                    _bRequesterStarted = true;
                    RequestData.Handle = _ChannelDataRequester.Start(RequestData.From, RequestData.To, RequestData.Resolution, RequestData.PermanentId);
                    if (1 != RequestData.From || 2 != RequestData.To)
                    {
                        addRunningRequestReference(RequestData.Handle);
                        _service.ChannelRequestsRunning(this);
                    }

                    trace_StartRequest(RequestData);

                    trace_requesterBusy();
                }
                catch (Exception ex)
                {
                    SiguardExceptionTraceHelper.TraceEx("ChannelDataRequester.Start", ex);
                    Trace.Assert(true, ex.Message);
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Adds the request's channels to the running requester over its span. One channel uses the
        /// single compression value, several use the compression list. If the requester is not
        /// started, nothing is sent.
        /// </summary>
        private void startAdditionalRequest(ChannelDataRequest RequestData)
        {
            if (_bRequesterStarted)
            {
                if (RequestData.Channels.Count() == 1)
                {
                    RequestData.Handle = _ChannelDataRequester.Add(RequestData.Channel, RequestData.Compression, RequestData.From, RequestData.To, RequestData.PermanentId);
                }
                else
                {
                    RequestData.Handle = _ChannelDataRequester.Add(RequestData.Channels, RequestData.MultiCompression, RequestData.From, RequestData.To, RequestData.PermanentId);
                }
                if (1 != RequestData.From || 2 != RequestData.To)
                {
                    addRunningRequestReference(RequestData.Handle);
                    _service.ChannelRequestsRunning(this);
                }
                trace_StartRequest(RequestData);

                trace_requesterBusy();
                trace_flush();
            }
        }

        /// <summary>
        /// Same steps as startAdditionalRequest, used for the time-gap requests built by
        /// AddTimeRequest.
        /// </summary>
        private void startAdditionalTimeRequest(ChannelDataRequest RequestData)
        {
            if (_bRequesterStarted)
            {
                if (RequestData.Channels.Count() == 1)
                {
                    RequestData.Handle = _ChannelDataRequester.Add(RequestData.Channel, RequestData.Compression, RequestData.From, RequestData.To, RequestData.PermanentId);
                }
                else
                {
                    RequestData.Handle = _ChannelDataRequester.Add(RequestData.Channels, RequestData.MultiCompression, RequestData.From, RequestData.To, RequestData.PermanentId);
                }
                if (1 != RequestData.From || 2 != RequestData.To)
                {
                    addRunningRequestReference(RequestData.Handle);
                    _service.ChannelRequestsRunning(this);
                }
                trace_StartRequest(RequestData);

                trace_requesterBusy();
                trace_flush();
            }
        }

        /// <summary>
        /// Stops a started requester. The started flag is cleared first. The queue's current handle
        /// leaves the running set, and the service is told when none remain; then the requester is
        /// stopped.
        /// </summary>
        private void stopRequest()
        {
            if (null != _ChannelDataRequester)
            {
                try
                {
                    if (_bRequesterStarted)
                    {
                        _bRequesterStarted = false;
                        long rh = _RequestQueue.GetCurrentHandle();
                        System.Diagnostics.Trace.WriteLine(Name + ": Remove Request started by UI: handle = " + rh);
                        removeRunningRequestReference(rh);
                        if (!existsRunningRequests())
                        {
                            _service.ChannelRequestsFinished(this);
                        }

                        trace_StopRequest();

                        _ChannelDataRequester.Stop();

                        trace_requesterBusy();
                        trace_flush();
                    }
                }
                catch (Exception ex)
                {
                    SiguardExceptionTraceHelper.TraceEx("ChannelDataRequester.Start", ex);
                    Trace.Assert(true, ex.Message);
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Empties both caches under their locks and starts a new buffer. Reference counts, clients
        /// and the request queue are untouched.
        /// </summary>
        private void clearProvider()
        {
            System.Diagnostics.Trace.WriteLine("ChannelDataProvider: " + _Name + ", Clear buffer and Cache");
            lock (_Cache)
            {
                lock (_ClassCCache)
                {
                    _Cache.clear();
                    _ClassCCache.clear();
                }
            }
            _Buffer = new ChannelDataContainer();
        }


        /// <summary>
        /// Registers channels with the requester without starting a request; failures are traced
        /// and rethrown.
        /// </summary>
        private void addWithoutRequest(List<long> ChannelIds, List<int> MultiCompression)
        {
            try
            {
                _ChannelDataRequester.Add(ChannelIds, MultiCompression);
            }
            catch (Exception ex)
            {
                SiguardExceptionTraceHelper.TraceEx("addWithoutRequest", ex);
                Trace.Assert(true, ex.Message);
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        private void addWithoutRequest(long ChannelId, int Compression)
        {
            try
            {
                _ChannelDataRequester.Add(ChannelId, Compression);
            }
            catch (Exception ex)
            {
                SiguardExceptionTraceHelper.TraceEx("addWithoutRequest", ex);
                Trace.Assert(true, ex.Message);
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// If the queue allows a main request, it takes the next one, stops any started request and
        /// starts the new one. Callers check _bRequesterDisconnected themselves where that matters.
        /// </summary>
        private void triggerNextRequest()
        {
            if (_RequestQueue.ReadyForMainRequest())
            {
                ChannelDataRequest next = _RequestQueue.GetNextMainJob();
                if (null != next)
                {
                    if (_bRequesterStarted)
                    {
                        stopRequest();
                    }
                    startMainRequest(next);
                }
            }
        }

        /// <summary>
        /// The factory receives this instance as its callback. On failure the disconnected flag is
        /// set and the exception rethrown.
        /// </summary>
        private IxChannelDataRequester createChannelRequester()
        {
            IxChannelDataRequester req = null;
            try
            {
                req = _SsiFactory.CreateChannelRequester(this);
            }
            catch (Exception ex)
            {
                _bRequesterDisconnected = true;
                SiguardExceptionTraceHelper.TraceEx("createChannelRequester", ex);
                Trace.Assert(true, ex.Message);
                throw new Exception(ex.Message, ex.InnerException);
            }
            return req;
        }

        /// <summary>
        /// Adds a handle and writes the full running list to the trace.
        /// </summary>
        private void addRunningRequestReference(long handle)
        {
            lock (_runningRequests)
            {
                Trace.WriteLine(Name + ": Add Request started: handle = " + handle);
                _runningRequests.Add(handle);
                foreach (long l in _runningRequests)
                {
                    Trace.WriteLine("[" + l + "]");
                }
                Trace.WriteLine(Name + ": Add Request ended");
            }
        }

        /// <summary>
        /// Removes one occurrence of the handle if present; unknown handles are ignored.
        /// </summary>
        private void removeRunningRequestReference(long handle)
        {
            lock (_runningRequests)
            {
                if (_runningRequests.Contains(handle))
                {
                    _runningRequests.Remove(handle);
                }
                foreach (long l in _runningRequests)
                {
                    Trace.WriteLine("[" + l + "]");
                }
                Trace.WriteLine(Name + ": Remove Request ended");
            }
        }

        private bool existsRunningRequests()
        {
            bool exists;
            lock (_runningRequests)
            {
                exists = (0 < _runningRequests.Count);
            }
            return exists;

        }

        private int numberOfRunningRequests()
        {
            int number;
            lock (_runningRequests)
            {
                number = _runningRequests.Count;
            }
            return number;
        }

        /// <summary>
        /// Empties the running set and reports finished to the service unconditionally, even when
        /// nothing was running.
        /// </summary>
        private void clearRunningRequestReference()
        {
            lock (_runningRequests)
            {
                Trace.WriteLine(Name + ": All Requests cleared");
                _runningRequests.Clear();
                _service.ChannelRequestsFinished(this);
            }
        }

        /// <summary>
        /// Returns the new count. Example: two clients adding channel 7 give counts 1 and then 2. A
        /// count of 1 right after adding is the sign callers use to start data for the channel.
        /// </summary>
        private int addReferenceCount(long ChannelId)
        {
            lock (_ReferenceCounting)
            {
                if (_ReferenceCounting.ContainsKey(ChannelId))
                {
                    _ReferenceCounting[ChannelId] += 1;
                }
                else
                {
                    _ReferenceCounting.Add(ChannelId, 1);
                }
            }
            return _ReferenceCounting[ChannelId];
        }

        /// <summary>
        /// Unknown ids are ignored. An entry that reaches 0 is removed, so refCount then reports 0
        /// and the id leaves SubscriptedChannelIds.
        /// </summary>
        private void removeReferenceCount(long ChannelId)
        {
            lock (_ReferenceCounting)
            {
                if (_ReferenceCounting.ContainsKey(ChannelId))
                {
                    _ReferenceCounting[ChannelId] -= 1;
                    if (_ReferenceCounting[ChannelId] == 0)
                    {
                        _ReferenceCounting.Remove(ChannelId);
                    }
                }
            }
        }

        private void addReferenceCount(IEnumerable<long> ChannelIds)
        {
            foreach (long ChannelId in ChannelIds)
            {
                addReferenceCount(ChannelId);
            }
        }

        private void removeReferenceCount(IEnumerable<long> ChannelIds)
        {
            foreach (long ChannelId in ChannelIds)
            {
                removeReferenceCount(ChannelId);
            }
        }

        /// <summary>
        /// Returns 0 for any id without an entry.
        /// </summary>
        private int refCount(long ChannelId)
        {
            if (_ReferenceCounting.ContainsKey(ChannelId))
            {
                return _ReferenceCounting[ChannelId];
            }
            return 0;
        }

        /// <summary>
        /// Moves whatever is in the buffer into the cache with the same formula, pre-process, merge
        /// and post-process steps as OnReceive, but without its readiness and overflow checks. Used
        /// after a request finishes and by processFormula, so leftover or seeded data reaches
        /// clients below the buffer threshold.
        /// </summary>
        private void flushBuffer()
        {
            lock (_Buffer)
            {
                if (_Buffer.TimeStamps().Count() > 0)
                {
                    trace_startCache();

                    lock (_Cache)
                    {
                        lock (_ClassCCache)
                        {
                            trace_startFormula();
                            foreach (long ChannelId in _Buffer.ChannelIds())
                            {
                                _ClassCCache.addChannelValues(_Buffer.CloneTimeSlice(ChannelId).Values);
                            }
                            _ChannelProcessor.ProcessFormulas(_Buffer, _ClassCCache);
                            trace_stopFormula();
                        }
                        trace_startProcess();
                        _ChannelProcessor.PreProcessContainer(_Buffer);
                        trace_stopProcess();

                        _Cache.addContainer(_Buffer);
                        _ChannelProcessor.setRightDataFlagForFormulas(_Buffer, _Cache);

                        trace_startProcess();
                        _ChannelProcessor.PostProcessContainer(_Buffer, _Cache);
                        
                        trace_stopProcess();
                        _Buffer = new ChannelDataContainer();
                    }
                    trace_stopCache();
                    trace_cache();
                    trace_IncEvent();
                    _service.OnTimeChange(_Cache.MaxTime);
                    if (!_bDispatchingEventSent)
                    {
                        _bDispatchingEventSent = true;
                        _service.Dispatch(this, false);
                    }
                }
            }
        }

        /// <summary>
        /// Online, only the left edge is trimmed, because the right subscription edge is
        /// open-ended. Offline, both edges are trimmed to the real span. Both calls get _luft as
        /// slack, and the overflow cap is applied to each cache afterwards.
        /// </summary>
        private void trimCache()
        {
            lock (_Cache)
            {
                if (_IsOnline)
                {
                    _Cache.TrimLeft(getLeftSubscriptionTime(_CurrentRealLocator), _luft);
                }
                else
                {
                    _Cache.Trim(getLeftSubscriptionTime(_CurrentRealLocator), _CurrentRealLocator.Right, _luft);
                }
                if (_Cache.TimeStamps().Count() >= _maxNumberOfTimestamps)
                {
                    System.Diagnostics.Trace.WriteLine("ChannelDataProvider: " + _Name + ", Cache Overflow: Cache from " + _Cache.TimeStamps().Count() + " timestamps to " + _reducedNumberOfTimestamps + " timestamps reduced");
                    _Cache.TrimLeft(_Cache.TimeStamps().Count() - _reducedNumberOfTimestamps);
                }
            }
            lock (_ClassCCache)
            {
                if (_IsOnline)
                {
                    _ClassCCache.TrimLeft(getLeftSubscriptionTime(_CurrentRealLocator), _luft);
                }
                else
                {
                    _ClassCCache.Trim(getLeftSubscriptionTime(_CurrentRealLocator), _CurrentRealLocator.Right, _luft);
                }
                if (_ClassCCache.TimeStamps().Count() >= _maxNumberOfTimestamps)
                {
                    System.Diagnostics.Trace.WriteLine("ChannelDataProvider: " + _Name + ", Cache Overflow: Cache from " + _Cache.TimeStamps().Count() + " timestamps to " + _reducedNumberOfTimestamps + " timestamps reduced");
                    _ClassCCache.TrimLeft(_ClassCCache.TimeStamps().Count() - _reducedNumberOfTimestamps);
                }
            }
        }

        /// <summary>
        /// Seeds the buffer with every cached value of the formula's parameter channels and flushes
        /// it. The formula is thus computed over data already held and dispatched, without a new
        /// request. Locks are taken as buffer, cache, formula cache, matching flushBuffer.
        /// </summary>
        private void processFormula(long ChannelId)
        {
            lock (_Buffer)
            lock (_Cache)
            {
                lock (_ClassCCache)
                {
                    foreach (long l in _CClassFormulas[ChannelId])
                    {
                        if (null != _ClassCCache.TimeSlice(l))
                        {
                            _Buffer.addChannelValues(_ClassCCache.TimeSlice(l).Values);
                        }
                    }
                }
            }
            flushBuffer();
        }



        /// <summary>
        /// Decides whether the buffer moves to the cache now. Never during a dispatch; the next
        /// release is then pushed out by the minimum wait. Otherwise it is ready with 500 or more
        /// timestamps buffered, with no request started, or with none running and _nextUpdate
        /// passed, which also sets the next release. Example: a line chart with a 500 ms cycle and
        /// no running request releases at most every 500 ms.
        /// </summary>
        private bool readyForDispatch(int Count)
        {
            bool ready = false;
            if (Count >= _maxBufferCount)
            {
                ready = true;
            }
            if (_bStartDispatching)
            {
                _nextUpdate = SiguardTimeConverter.Now + TimeSpan.FromMilliseconds(GetMinTimeWait()).Ticks;
                ready = false;
            }
            else
            {
                if (!_bRequesterStarted)
                {
                    ready = true;
                }
                if (!existsRunningRequests() && _nextUpdate <= SiguardTimeConverter.Now)
                {
                    _nextUpdate = SiguardTimeConverter.Now + TimeSpan.FromMilliseconds(GetMinTimeWait()).Ticks;
                    ready = true;
                }
            }
            return ready;
        }

        /// <summary>
        /// True if any client subscribed raw; OnReceive posts a raw dispatch event only then.
        /// </summary>
        private bool hasRawClients()
        {
            foreach (ChannelDataProviderClient client in _Clients)
            {
                if (client.Raw) return true;
            }
            return false;
        }

        /// <summary>
        /// Takes a new cycle time only outside the hysteresis band around the current one. It
        /// clamps the value to at least 1, and rounds 101..200 up to 200, 201..500 to 500 and
        /// 501..1000 to 1000. Returns true only if the result differs. Example with current 500 and
        /// thresholds 0.8 and 1.2: 550 lies inside and is ignored; 350 rounds back to 500, no
        /// change; 150 becomes 200.
        /// </summary>
        private bool CalculateNewResolution(int newResolution)
        {
            Boolean bOldMethodToGetResolutionsteps = true;
            Trace.WriteLine("ChannelDataProvider: " + _Name + ", new required cycletime: " + newResolution + " ms");
            if (newResolution > _currentResolution * _upperResolutionThreashold)
            {
                newResolution = Math.Max(1, newResolution);
                if (bOldMethodToGetResolutionsteps)
                {
                    if (newResolution > 500 && newResolution <= 1000)
                    {
                        newResolution = 1000;
                    }
                    else if (newResolution > 200 && newResolution <= 500)
                    {
                        newResolution = 500;
                    }
                    else if (newResolution > 100 && newResolution <= 200)
                    {
                        newResolution = 200;
                    }
                }
                if (newResolution != _currentResolution)
                {
                    _currentResolution = newResolution;
                    Trace.WriteLine("ChannelDataProvider: " + _Name + ", resolution changed to " + _currentResolution + " ms");
                    return true;
                }
            }
            else if (newResolution < _currentResolution * _lowerResolutionThreashold)
            {
                newResolution = Math.Max(1, newResolution);
                if (bOldMethodToGetResolutionsteps)
                {
                    if (newResolution > 500 && newResolution <= 1000)
                    {
                        newResolution = 1000;
                    }
                    else if (newResolution > 200 && newResolution <= 500)
                    {
                        newResolution = 500;
                    }
                    else if (newResolution > 100 && newResolution <= 200)
                    {
                        newResolution = 200;
                    }
                }
                if (newResolution != _currentResolution)
                {
                    _currentResolution = newResolution;
                    Trace.WriteLine("ChannelDataProvider: " + _Name + ", resolution changed to " + _currentResolution + " ms");
                    return true;
                }
            }
            Trace.WriteLine("ChannelDataProvider: " + _Name + ", no change of resolution");
            return false;
        }


        /// <summary>
        /// An online instant chart starts at the requester's now marker. Otherwise the left edge
        /// for the time range mode is used, never below 0.
        /// </summary>
        private long getLeftSubscriptionTime(LocatorInformation locator)
        {
            if (_IsOnline && "InstantChartProvider" == Name)
            {
                return SsiTimeDefinition.eNow;
            }
            else if (eDataProviderTimeRange.Absolute == _eProvidedTimeRange)
            {
                return Math.Max(locator.Left, 0);
            }
            else
            {
                return Math.Max(locator.LeftLocator, 0);
            }
        }

        /// <summary>
        /// Online requests are open-ended. Offline, the first call may replace a right edge at or
        /// after the present with the now marker. The one-shot flag is cleared on that call
        /// whatever the outcome, and the plain right edge for the mode is used afterwards.
        /// </summary>
        private long getRightSubscriptionTime(LocatorInformation locator)
        {
            if (_IsOnline)
            {
                return SsiTimeDefinition.eFuture;
            }
            if (_bFirstSwitch)
            {
                _bFirstSwitch = false;
                if (eDataProviderTimeRange.Absolute == _eProvidedTimeRange)
                {
                    if (locator.Right >= SiguardTimeConverter.Now)
                    {
                        return SsiTimeDefinition.eNow;
                    }
                }
                else
                {
                    if (locator.RightLocator >= SiguardTimeConverter.Now)
                    {
                        return SsiTimeDefinition.eNow;
                    }
                }
            }
            if (eDataProviderTimeRange.Absolute == _eProvidedTimeRange)
            {
                return locator.Right;
            }
            else
            {
                return locator.RightLocator;
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name. Online instant charts use their own
        /// cycle time instead of it.
        /// </summary>
        private int GetProviderSpecificResolution(int _currentResolution)
        {
            if (_IsOnline && "InstantChartProvider" == Name)
                return _instantProviderResolution;
            else
                return _currentResolution;
        }

        /// <summary>
        /// Minimum dispatch interval in milliseconds, chosen by provider name. Line chart and PSS
        /// use the larger of 100 and the line chart cycle time. The instant chart uses the larger
        /// of 100 and its own cycle time. All others use 100. Example: a cycle time of 500 gives
        /// 500, one of 50 gives 100.
        /// </summary>
        private double GetMinTimeWait()
        {
            if ("LineChartProvider" == Name || "PSSProvider" == Name)
                return Math.Max(_minTimeWaitForLineChart, _minLineChartCycleTime);
            else if ("InstantChartProvider" == Name)
                return Math.Max(_minTimeWaitForInstantChart, _instantProviderResolution);
            else
                return _minTimeWaitForArchiveData;
        }

        /// <summary>
        /// Writes the last value of each channel in a container to the trace; ids are cast to int
        /// for the LastValue lookup. Only argument exceptions are caught.
        /// </summary>
        private void WriteTestDataToTrace(IxChannelDataContainer container)
        {
            try
            {
                foreach (long cannelId in container.ChannelIds())
                {
                    int nChannelId = (int)cannelId;
                    string sChannelId = nChannelId.ToString(m_CultureInfo);
                    string sChannelDataTimeStamp = container.LastValue(nChannelId).Time.ToString(m_CultureInfo);
                    string sChannelDataMinValue = container.LastValue(nChannelId).MinValue.ToString(m_CultureInfo);
                    string sChannelDataMaxValue = container.LastValue(nChannelId).MaxValue.ToString(m_CultureInfo);
                    string sChannelDataAvgValue = container.LastValue(nChannelId).AvgValue.ToString(m_CultureInfo);
                    string sChannelDataValue = container.LastValue(nChannelId).Value.ToString(m_CultureInfo);
                    string sChannelDataAngle = container.LastValue(nChannelId).Angle.ToString(m_CultureInfo);
                    string sChannelDataState = container.LastValue(nChannelId).State.ToString(m_CultureInfo);
                    string sChannelDataTimeStampLocal = SiguardTimeConverter.DebugStringLocal(container.LastValue(nChannelId).Time);

                    Trace.WriteLine(String.Format(m_CultureInfo, "[CHANNELDATA] id:{0} local time:{8} timestamp:{1} min:{2} max:{3} avg:{4} val:{5} ang:{6} state:{7}",
                        sChannelId,
                        sChannelDataTimeStamp,
                        sChannelDataMinValue,
                        sChannelDataMaxValue,
                        sChannelDataAvgValue,
                        sChannelDataValue,
                        sChannelDataAngle,
                        sChannelDataState,
                        sChannelDataTimeStampLocal));
                }
            }
            catch (ArgumentNullException ex)
            {
                SiguardExceptionTraceHelper.TraceEx("WriteTestDataToTrace", ex);
            }
            catch (ArgumentException ex)
            {
                SiguardExceptionTraceHelper.TraceEx("WriteTestDataToTrace", ex);
            }
        }
        #endregion
        #endregion


        #region IDataProvider Members

        /// <summary>
        /// Builds a new container from the cache while the cache lock is held.
        /// </summary>
        public IxChannelDataContainer GetCacheCopy()
        {
            IxChannelDataContainer CacheCopy = null;
            lock (_Cache)
            {
                CacheCopy = new ChannelDataContainer(_Cache);
            }
            return CacheCopy;
        }

        /// <summary>
        /// Always returns null; this provider carries channel data only.
        /// </summary>
        public IxEventDataContainer GetEventCopy()
        {
            return null;
        }

        #endregion

        #region Info and Trace Data

        /// <summary>
        /// Trace subscriber. While it is null most trace steps do nothing, but trace_AddMessage
        /// still records messages.
        /// </summary>
        IxTraceCallback _cb;

        Stopwatch trace_newContainerWatch = new Stopwatch();
        Stopwatch trace_CacheWatch = new Stopwatch();
        Stopwatch trace_BufferWatch = new Stopwatch();
        Stopwatch trace_ProcessWatch = new Stopwatch();
        Stopwatch trace_ForumlaWatch = new Stopwatch();
        Stopwatch trace_DispatchWatch = new Stopwatch();
        Stopwatch trace_ThreadWatch = new Stopwatch();
        long trace__CountEvents;
        DateTime _StartRequest;

        /// <summary>
        /// Latest value per trace key and a list of timestamped messages; trace_flush hands both to
        /// the subscriber.
        /// </summary>
        Dictionary<string, string> _traceDic = new Dictionary<string, string>();
        List<string> _traceMessages = new List<string>();


        /// <summary>
        /// While a subscriber is set, further calls are ignored. A new subscriber immediately
        /// receives a snapshot of cache, buffer, requester, resolution, queue, online and locator
        /// state.
        /// </summary>
        public void SubscribeForTrace(IxTraceCallback cb)
        {
            if (null == _cb)
            {
                _cb = cb;

                trace_cache();
                trace_buffer();
                trace_requesterBusy();
                trace_resolutionchange();
                trace_dispatch();
                trace_jobcount();
                trace_online();
                trace_locatorChange();

                trace_flush();
            }
        }

        /// <summary>
        /// The callback object is locked before the field is cleared, so this waits for a
        /// trace_flush that holds that lock.
        /// </summary>
        public void UnsubscribeForTrace()
        {
            if (null != _cb)
            {
                lock (_cb)
                {
                    _cb = null;
                }
            }
        }

        void trace_RequestMessage(long MessageType, long Message)
        {
            if (null != _cb)
            {
                trace_AddMessage("Requester Message: " + SsiResponseMessageTypes.DebugString(MessageType) + ": " + Message.ToString(m_CultureInfo));
            }
        }

        void trace_newcontainer(IxChannelDataContainer container)
        {
            if (null != _cb)
            {
                // Size is timestamps times channels of the incoming container.
                long newcachesize = container.TimeStamps().Count() * container.ChannelIds().Count();

                trace_AddInfo("CacheUpdate", SiguardTimeConverter.DebugStringUtc(DateTime.UtcNow.Ticks));
                trace_AddInfo("NewChannelSize", newcachesize.ToString(m_CultureInfo));
            }
        }

        void trace_online()
        {
            trace_AddMessage("Context has changed");
            if (null != _cb)
            {
                trace_AddInfo("Context", _IsOnline.ToString());
            }
        }

        void trace_resolutionchange()
        {
            trace_AddMessage("Resolution has Changed");
            if (null != _cb)
            {
                trace_AddInfo("CurrentRequestResolution", _currentResolution.ToString(m_CultureInfo));
            }
        }

        void trace_jobcount()
        {
            if (null != _cb)
            {
                trace_AddInfo("CountRequests", _RequestQueue.Count.ToString(m_CultureInfo));
            }
        }

        void trace_cache()
        {
            if (null != _cb)
            {
                lock (_Cache)
                {
                    trace_AddInfo("CacheUpdate", SiguardTimeConverter.DebugStringUtc(DateTime.UtcNow.Ticks));
                    trace_AddInfo("CacheTimeFrom", SiguardTimeConverter.DebugStringUtc(_Cache.MinTime));
                    trace_AddInfo("CacheTimeTo", SiguardTimeConverter.DebugStringUtc(_Cache.MaxTime));
                    trace_AddInfo("CacheTimeStamps", _Cache.TimeStamps().Count().ToString(m_CultureInfo));
                    trace_AddInfo("CacheChannels", _Cache.ChannelIds().Count().ToString(m_CultureInfo));
                }
            }
        }

        void trace_buffer()
        {
            if (null != _cb)
            {
                trace_AddInfo("BufferTimeFrom", SiguardTimeConverter.DebugStringUtc(_Buffer.MinTime));
                trace_AddInfo("BufferTimeTo", SiguardTimeConverter.DebugStringUtc(_Buffer.MaxTime));
                trace_AddInfo("BufferTimeStamps", _Buffer.TimeStamps().Count().ToString(m_CultureInfo));
                trace_AddInfo("BufferChannels", _Buffer.ChannelIds().Count().ToString(m_CultureInfo));
            }
        }

        void trace_StartRequest(ChannelDataRequest req)
        {
            Trace.WriteLine("Request Started from: " + SiguardTimeConverter.DebugStringUtc(req.From) + " to: " + SiguardTimeConverter.DebugStringUtc(req.To));
            trace_AddMessage("Send StartRequest");
            if (null != _cb)
            {
                _StartRequest = DateTime.UtcNow;

                trace_AddInfo("CurrentRequestResolution", req.Resolution.ToString(m_CultureInfo));
                trace_AddInfo("CurrentRequestFrom", SiguardTimeConverter.DebugStringUtc(req.From));
                trace_AddInfo("CurrentRequestTo", SiguardTimeConverter.DebugStringUtc(req.To));
                trace_AddInfo("CurrentRequestPerm", req.PermanentId.ToString(m_CultureInfo));
            }
        }

        /// <summary>
        /// The duration is measured from the last trace_StartRequest, which records a start time
        /// only while a subscriber is set.
        /// </summary>
        void trace_StopRequest()
        {
            long interval = DateTime.UtcNow.Ticks - _StartRequest.Ticks;
            trace_AddMessage("Send Stop Request");
            trace_AddMessage("Duration of last Request: " + (interval / 100000000) + "sec.");
            trace_line();
        }

        void trace_dispatch()
        {
            if (null != _cb)
            {
                trace_flush();
            }
        }

        void trace_dynamicLimits()
        {
        }

        /// <summary>
        /// Logs a ready message whenever the queue would accept a main request, and records whether
        /// the requester is started.
        /// </summary>
        void trace_requesterBusy()
        {
            if (_RequestQueue.ReadyForMainRequest())
            {
                trace_AddMessage("Requester Ready");
            }
            if (null != _cb)
            {
                trace_AddInfo("busy", _bRequesterStarted.ToString());
            }
        }

        void trace_locatorChange()
        {
            trace_AddMessage("LocatorChange: Mouse Up!");
            if (null != _cb)
            {
                trace_AddInfo("Left", SiguardTimeConverter.DebugStringUtc(_CurrentLocator.Left));
                trace_AddInfo("Right", SiguardTimeConverter.DebugStringUtc(_CurrentLocator.Right));
                trace_AddInfo("LeftLocator", SiguardTimeConverter.DebugStringUtc(_CurrentLocator.LeftLocator));
                trace_AddInfo("RightLocator", SiguardTimeConverter.DebugStringUtc(_CurrentLocator.RightLocator));
            }
        }

        void trace_formulas()
        {
            if (null != _cb)
            {
                lock (_cb)
                {
                    trace_AddMessage("Formula Added");
                }
            }
        }

        void trace_startNewContainer()
        {
            if (null != _cb)
            {
                trace_newContainerWatch.Start();
            }
        }

        void trace_stopNewContainer()
        {
            if (null != _cb)
            {
                trace_newContainerWatch.Stop();
                trace_AddInfo("PerfNewContainer", trace_newContainerWatch.ElapsedTicks.ToString(m_CultureInfo));
                trace_newContainerWatch.Reset();
            }
        }

        void trace_startFormula()
        {
            if (null != _cb)
            {
                trace_ForumlaWatch.Start();
            }
        }

        void trace_stopFormula()
        {
            if (null != _cb)
            {
                trace_ForumlaWatch.Stop();
                trace_AddInfo("PerfFormula", trace_ForumlaWatch.ElapsedTicks.ToString(m_CultureInfo));
                trace_ForumlaWatch.Reset();
            }
        }

        void trace_startProcess()
        {
            if (null != _cb)
            {
                trace_ProcessWatch.Start();
            }
        }

        void trace_stopProcess()
        {
            if (null != _cb)
            {
                trace_ProcessWatch.Stop();
                trace_AddInfo("PerfProcess", trace_ProcessWatch.ElapsedTicks.ToString(m_CultureInfo));
                trace_ProcessWatch.Reset();
            }
        }

        void trace_startBuffer()
        {
            if (null != _cb)
            {
                trace_BufferWatch.Start();
            }
        }

        void trace_stopBuffer()
        {
            if (null != _cb)
            {
                trace_BufferWatch.Stop();
                trace_AddInfo("PerfBuffer", trace_BufferWatch.ElapsedTicks.ToString(m_CultureInfo));
                trace_BufferWatch.Reset();
            }
        }

        void trace_startCache()
        {
            if (null != _cb)
            {
                trace_CacheWatch.Start();
            }
        }

        void trace_stopCache()
        {
            if (null != _cb)
            {
                trace_CacheWatch.Stop();
                trace_AddInfo("PerfCache", trace_CacheWatch.ElapsedTicks.ToString(m_CultureInfo));
                trace_CacheWatch.Reset();
            }
        }

        void trace_startdispatch()
        {
            if (null != _cb)
            {
                trace_DispatchWatch.Start();
            }
        }

        void trace_stopdispatch()
        {
            if (null != _cb)
            {
                trace_DispatchWatch.Stop();
                trace_AddInfo("PerfDispatch", trace_DispatchWatch.ElapsedTicks.ToString(m_CultureInfo));
                trace_DispatchWatch.Reset();
            }
        }

        /// <summary>
        /// IncEvent and DecEvent bracket the time from posting a dispatch event to handling it. The
        /// open count rises with every posted event and falls with each normal Dispatch.
        /// </summary>
        void trace_IncEvent()
        {
            if (null != _cb)
            {
                trace_ThreadWatch.Start();
                trace__CountEvents++;
            }
        }

        void trace_DecEvent()
        {
            if (null != _cb)
            {
                trace_ThreadWatch.Stop();
                trace__CountEvents--;
                trace_AddInfo("PerfLatency", trace_ThreadWatch.ElapsedTicks.ToString(m_CultureInfo));
                trace_AddInfo("OpenEvents", trace__CountEvents.ToString(m_CultureInfo));
                trace_AddInfo("PerfLastDispatch", SiguardTimeConverter.DebugStringUtc(DateTime.UtcNow.Ticks));

                trace_ThreadWatch.Reset();
            }
        }

        /// <summary>
        /// Inserts the key or overwrites its value.
        /// </summary>
        void trace_AddInfo(string Key, string Name)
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

        void trace_line()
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
        /// Once the list holds more than 100 entries it is emptied completely rather than trimmed.
        /// </summary>
        void trace_AddMessage(string Message)
        {
            lock (_traceMessages)
            {
                _traceMessages.Add(DateTime.Now.ToLongTimeString() + "." + DateTime.Now.Millisecond + ": " + Message);
                if (_traceMessages.Count > 100)
                {
                    _traceMessages.Clear();
                }
            }
        }

        /// <summary>
        /// Pushes the key map and the message list to the subscriber while holding the callback and
        /// map locks.
        /// </summary>
        void trace_flush()
        {
            if (null != _cb)
            {
                lock (_cb)
                {
                    lock (_traceDic)
                    {
                        _cb.UpdateTrace(_traceDic);
                        _cb.UpdateTrace(_traceMessages);
                    }
                }
            }
        }

        #endregion

    }



}
