/*
 * Implements an event client that filters incoming events by element, plus two subclasses that
 * keep only appearing ISD or PSR events. Data arrives through IsAffected and AddContainer and is
 * checked event by event by isFilteredData against the element id lists given to the constructor.
 * The events that pass build up in a container, which Dispatch hands to the raw callback once per
 * pending update. Latest-filtered subscriptions replace the stored events on each AddContainer
 * call, while other types append events trimmed to the locator time range. SetTimeRange narrows
 * that range for time-range subscriptions. The _bUpdated flag and a lock on the container tie
 * these calls together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

using Siemens.Energy.Siguard.UI.Common.Library;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    ///  This class implemented the IxEventDataClient interface to receive subscription notifications from the DPService
    /// </summary>
    public class FilteredEventClient : IxEventDataClient
    {
        protected IxEventDataCallback _callback = null;
        protected EventDataContainer _container = new EventDataContainer();
        protected bool _bUpdated = false;
        protected bool _busy = false;
        protected long _currentTime = 0;

        protected TimeRange _locatorTimeRange = new TimeRange(0, 0);
        protected TimeRange _clientTimeRange = new TimeRange(0, 0);
        protected eEventSubscriptionType _type;
        /// <summary>
        /// Channel element ids that pass isFilteredData; a null constructor argument leaves it
        /// empty, so no channel event passes.
        /// </summary>
        protected List<long> _channels = new List<long>();
        /// <summary>
        /// Ids accepted for ePMU and ePMUdevice events; a null argument leaves it empty in the same
        /// way.
        /// </summary>
        protected List<long> _pmudevices = new List<long>();

        /// <summary>
        /// Null id sequences are allowed. Duplicate ids are kept, but they do not change filtering
        /// results, because the lists are only queried with Contains.
        /// </summary>
        public FilteredEventClient(eEventSubscriptionType SubType, IEnumerable<long> Channels, IEnumerable<long> PmuDevices, IxEventDataCallback callback, TimeRange tr)
        {
            _type = SubType;
            _callback = callback;
            _locatorTimeRange = tr;
            if (Channels != null)
            {
                _channels.AddRange(Channels);
            }
            if (PmuDevices != null)
            {
                _pmudevices.AddRange(PmuDevices);
            }
        }

        public virtual bool Busy
        {
            get { return _busy; }
        }

        public virtual eEventSubscriptionType Type
        {
            get { return _type; }
        }

        public virtual eEventDataClientType ClientType
        {
            get { return eEventDataClientType.eRawFiltered; }
        }

        public virtual void Dispatch()
        {
            try
            {
                lock (_container)
                {
                    // A pending update is held back while busy and is delivered by the first
                    // Dispatch after the client is no longer busy.
                    if (_bUpdated && !_busy)
                    {
                        _callback.OnReceiveEvent(_container);
                        _bUpdated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing callback is logged as a warning and rethrown; _bUpdated is cleared
                // only after the callback returns, so it stays set and the next Dispatch delivers
                // again.
                ErrorInfoLog.LogException("Error occurred in FilteredEventClient Dispatch.", ex, TraceEventType.Warning);
                throw;
            }
        }

        public virtual void Clear()
        {
            lock (_container)
            {
                _container.Clear();
            }
            _bUpdated = true;
        }

        public virtual bool IsAffected(IxEventDataContainer container)
        {
            if (_type == eEventSubscriptionType.eTimeRangeFiltered)
            {
                TimeRange containertimerange = new TimeRange(container.MinTime, container.MaxTime);
                if (_locatorTimeRange.Intersects(containertimerange))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        public virtual void AddContainer(IxEventDataContainer container)
        {
            lock (_container)
            {
                // Latest-filtered subscriptions keep only the newest container: the stored events
                // are replaced by the filtered events of this one. The flag is set even if no
                // event passes, so an emptied container is still delivered.
                if (_type == eEventSubscriptionType.eLatestFiltered)
                {
                    _container.Clear();
                    foreach (KeyValuePair<long, List<IxEventData>> eventsofelements in container.Events())
                    {
                        foreach (IxEventData eventData in eventsofelements.Value)
                        {
                            if (isFilteredData(eventData))
                            {
                                _container.AddEvent(eventData);
                            }
                        }
                    }

                    _bUpdated = true;
                }
                else
                {
                    // Other types append. A container reaching past either bound of the locator
                    // range is trimmed through GetSubSet before filtering, and the trimmed copy is
                    // cleared afterwards.
                    if ((container.MinTime < _locatorTimeRange.Left) ||
                        (container.MaxTime > _locatorTimeRange.Right))
                    {
                        IxEventDataContainer containerChopped;
                        containerChopped = container.GetSubSet(_locatorTimeRange);
                        foreach (KeyValuePair<long, List<IxEventData>> eventsofelements in containerChopped.Events())
                        {
                            foreach (IxEventData eventData in eventsofelements.Value)
                            {
                                if (isFilteredData(eventData))
                                {
                                    _container.AddEvent(eventData);
                                    // Set only when at least one event passes, so a container
                                    // whose events are all filtered out does not cause a delivery.
                                    _bUpdated = true;
                                }
                            }
                        }
                        containerChopped.Clear();
                    }
                    else
                    {
                        foreach (KeyValuePair<long, List<IxEventData>> eventsofelements in container.Events())
                        {
                            foreach (IxEventData eventData in eventsofelements.Value)
                            {
                                if (isFilteredData(eventData))
                                {
                                    _container.AddEvent(eventData);
                                    _bUpdated = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Channel events are matched against _channels and ePMU or ePMUdevice events against
        /// _pmudevices, both by ElementId; any other element type is rejected. Each check is a
        /// linear search of the list.
        /// </summary>
        protected bool isFilteredData(IxEventData data)
        {
            if (data.ElementType == eEventElement.eChannel)
            {
                if (_channels.Contains(data.ElementId))
                {
                    return true;
                }
            }
            else if (data.ElementType == eEventElement.ePMU || 
                     data.ElementType == eEventElement.ePMUdevice)
            {
                if (_pmudevices.Contains(data.ElementId))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void SetTimeRange(TimeRange tr)
        {
            if (_type == eEventSubscriptionType.eTimeRangeFiltered)
            {
                // Going from 100..500 to 200..400 deletes the stored events in 100..200 and
                // 400..500; a right edge of eFuture is treated as open and never cuts.
                if (tr.Left > _locatorTimeRange.Left)
                {
                    TimeRange cut = new TimeRange(_locatorTimeRange.Left, tr.Left);
                    lock (_container)
                    {
                        _container.DeleteEvents(cut);
                    }
                    _bUpdated = true;
                }

                if ((tr.Right != SsiTimeDefinition.eFuture) && tr.Right < _locatorTimeRange.Right)
                {
                    TimeRange cut = new TimeRange(tr.Right, _locatorTimeRange.Right);
                    lock (_container)
                    {
                        _container.DeleteEvents(cut);
                    }
                    _bUpdated = true;
                }
            }

            // The bounds are adopted for every subscription type, including types that never
            // delete here.
            _locatorTimeRange.Left = tr.Left;
            _locatorTimeRange.Right = tr.Right;
        }

        public virtual void SetCurrentTime(long time)
        {
            if (time != _currentTime)
            {
                _currentTime = time;
            }
        }

        public virtual void SetClientTimeRange(TimeRange tr)
        {
        }

        public virtual void SetClientBusy(bool busy)
        {
            _busy = busy;
        }

        public virtual IxEventPresentationCallback Callback
        { get { return null; } }
        public virtual IxEventDataCallback RawCallback
        { get { return _callback; } }
        public virtual TimeRange TimeRange
        { get { return _locatorTimeRange; } }
    }
    /// <summary>
    /// Keeps only appearing ISD events. The base is built with no channel or PMU ids, so the base
    /// filter rejects every event. Because this class lists IxEventDataClient again, calls through
    /// that interface map to the AddContainer declared here, while a call made through a
    /// FilteredEventClient reference still runs the base method.
    /// </summary>
    public class FilteredIsdEventClient : FilteredEventClient, IxEventDataClient
    {
        public FilteredIsdEventClient(IxEventDataCallback callback, TimeRange tr)
            : base(eEventSubscriptionType.eIsdEventFiltered, null, null, callback, tr)
        {
        }

        /// <summary>
        /// Replaces the stored events on every call, like a latest-filtered subscription, and sets
        /// the update flag even when no event passes.
        /// </summary>
        new public void AddContainer(IxEventDataContainer container)
        {
            lock (_container)
            {
                _container.Clear();
                foreach (KeyValuePair<long, List<IxEventData>> eventsofelements in container.Events())
                {
                    foreach (IxEventData eventData in eventsofelements.Value)
                    {
                        if (isFilteredData(eventData))
                        {
                            _container.AddEvent(eventData);
                        }
                    }
                }
                _bUpdated = true;
            }
        }
        /// <summary>
        /// Hides the base filter instead of overriding it: only the AddContainer in this class uses
        /// this version, while the base AddContainer keeps calling the base one.
        /// </summary>
        new protected bool isFilteredData(IxEventData eventData)
        {
            if ((eventData.ElementType == eEventElement.eISD) &&
                (eventData.Transition == eEventTransition.Appearing))
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Follows the ISD client's pattern but keeps only appearing PSR events; the same interface
    /// mapping and hiding rules apply.
    /// </summary>
    public class FilteredPsrEventClient : FilteredEventClient, IxEventDataClient
    {
        public FilteredPsrEventClient(IxEventDataCallback callback, TimeRange tr)
            : base(eEventSubscriptionType.ePsrEventFiltered, null, null, callback, tr)
        {
        }

        /// <summary>
        /// Replaces the stored events with the appearing PSR events of this container on each call.
        /// </summary>
        new public void AddContainer(IxEventDataContainer container)
        {
            lock (_container)
            {
                _container.Clear();
                foreach (KeyValuePair<long, List<IxEventData>> eventsofelements in container.Events())
                {
                    foreach (IxEventData eventData in eventsofelements.Value)
                    {
                        if (isFilteredData(eventData))
                        {
                            _container.AddEvent(eventData);
                        }
                    }
                }
                _bUpdated = true;
            }
        }
        new protected bool isFilteredData(IxEventData eventData)
        {
            if ((eventData.ElementType == eEventElement.ePSR) &&
                (eventData.Transition == eEventTransition.Appearing))
            {
                return true;
            }
            return false;
        }
    }
}
