/*
 * Implements an event client that fills a presentation container and reports to an
 * IxEventPresentationCallback rather than to a raw data callback. Latest-filtered subscriptions
 * merge incoming data as alarms, while other types merge it as events trimmed to the locator
 * range. The container's return values are OR-ed into the pending-update flag. Dispatch delivers
 * the container together with a reset flag, which is raised when Dispatch finds pending deletions
 * on a busy latest-filtered client. SetTimeRange and Clear delete stored events, and all container
 * access is locked on the container.
 */
using System;
using System.Diagnostics;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

using Siemens.Energy.Siguard.UI.Common.Library;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    ///  This class implemented the IxEventDataClient interface to receive subscription notifications from the DPService
    /// </summary>
    public class PresentationEventClient : IxEventDataClient
    {
        private IxEventPresentationCallback _callback = null;
        private EventDataPresentationContainer _presentationEvents = new EventDataPresentationContainer();
        private bool _bUpdated = false;
        private bool _busy = false;
        private long _currentTime = 0;

        private TimeRange _locatorTimeRange = new TimeRange(0,0);
        private TimeRange _clientTimeRange = new TimeRange(0, 0);
        /// <summary>
        /// Defaults to eLatestFiltered, but the constructor always overwrites it.
        /// </summary>
        private eEventSubscriptionType _type = eEventSubscriptionType.eLatestFiltered;
        /// <summary>
        /// Passed to OnReceive; it stays true until one delivery has carried it.
        /// </summary>
        private bool m_DoAlarmListReset = false;

        public PresentationEventClient(eEventSubscriptionType SubType, IxEventPresentationCallback callback, TimeRange tr)
        {
            _type = SubType;
            _callback = callback;
            // Both ranges are built as new TimeRange objects from tr, so the in-place writes in
            // SetTimeRange change this client's copy and not the caller's tr.
            _locatorTimeRange = new TimeRange(tr);
            _clientTimeRange = new TimeRange(tr);
        }

        public bool Busy
        {
            get { return _busy; }
        }

        public eEventSubscriptionType Type
        {
            get { return _type; }
        }

        public eEventDataClientType ClientType
        {
            get { return eEventDataClientType.ePresentation; }
        }

        public void Dispatch()
        {
            try
            {

                lock (_presentationEvents)
                {
                    if (_bUpdated && !_busy)
                    {
                        // The reset flag is passed along and then cleared, so only one delivery
                        // carries it.
                        _callback.OnReceive(_presentationEvents, m_DoAlarmListReset);
                        if (m_DoAlarmListReset)
                        {
                            m_DoAlarmListReset = false;
                        }
                        _bUpdated = false;
                    }
                    else if (_bUpdated && _busy && (Type == eEventSubscriptionType.eLatestFiltered) && (_presentationEvents.DelEvents.Count > 0))
                    {
                        m_DoAlarmListReset = true;
                    }
                }


            }
            catch (Exception ex)
            {
                // Logged as a warning and rethrown; both flags keep the values they had when the
                // callback threw, so a later Dispatch delivers again.
                ErrorInfoLog.LogException("Error occurred in PresentationEventClient Dispatch.", ex, TraceEventType.Warning);
                throw;
            }
        }

        public void Clear()
        {
            lock (_presentationEvents)
            {
                // An empty container is merged through the path that matches the subscription
                // type, and then every stored event from 0 to long.MaxValue is deleted.
                if (_type == eEventSubscriptionType.eTimeRangeFiltered)
                {
                    _presentationEvents.AddEventContainer(new EventDataContainer());
                    _presentationEvents.DeleteEvents(new TimeRange(0, long.MaxValue));
                }
                else
                {  // alarm
                    _presentationEvents.AddAlarmContainer(new EventDataContainer());
                    _presentationEvents.DeleteEvents(new TimeRange(0, long.MaxValue));
                }
            }
            _bUpdated = true;
        }

        public bool IsAffected(IxEventDataContainer container)
        {
            if (_type == eEventSubscriptionType.eTimeRangeFiltered)
            {
                TimeRange containertimerange = new TimeRange(container.MinTime, container.MaxTime);
                // Intersection is tested in both directions, so the container counts as relevant
                // if either call reports an overlap.
                if (_locatorTimeRange.Intersects(containertimerange) || containertimerange.Intersects(_locatorTimeRange))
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

        public void AddContainer(IxEventDataContainer container)
        {
            lock (_presentationEvents)
            {
                if (_type == eEventSubscriptionType.eLatestFiltered)
                {
                    // Whatever AddAlarmContainer returns is OR-ed into the flag, so a false return
                    // keeps an update that has not been dispatched yet.
                    _bUpdated |= _presentationEvents.AddAlarmContainer(container);
                }
                else
                {
                    // When the right edge is eFuture, only a container starting before the left
                    // bound is trimmed. With a range of 100..eFuture, a container spanning
                    // 150..900 is merged whole, while one spanning 50..900 goes through GetSubSet.
                    if ((container.MinTime < _locatorTimeRange.Left) ||
                        (_locatorTimeRange.Right != SsiTimeDefinition.eFuture && _locatorTimeRange.Right < container.MaxTime))
                    {
                        IxEventDataContainer containerChopped;
                        containerChopped = container.GetSubSet(_locatorTimeRange);
                        // The result is OR-ed in, so a pending update is kept the same way.
                        _bUpdated |= _presentationEvents.AddEventContainer(containerChopped);
                        // The trimmed copy is cleared after merging, and its reference is dropped.
                        containerChopped.Clear();
                        containerChopped = null;
                    }
                    else
                    {
                        _bUpdated |= _presentationEvents.AddEventContainer(container);
                    }
                }
            }
        }

        public void SetTimeRange(TimeRange tr)
        {
            if (_type == eEventSubscriptionType.eTimeRangeFiltered)
            {
                // Narrowing from 100..500 to 200..400 deletes 100..200 and 400..500 from the
                // presentation container; an eFuture right edge never causes a trailing cut.
                if (tr.Left > _locatorTimeRange.Left)
                {
                    TimeRange cut = new TimeRange(_locatorTimeRange.Left, tr.Left);
                    lock (_presentationEvents)
                    {
                        _presentationEvents.DeleteEvents(cut);
                    }
                    _bUpdated = true;
                }
                if ((tr.Right != SsiTimeDefinition.eFuture) && tr.Right < _locatorTimeRange.Right)
                {
                    TimeRange cut = new TimeRange(tr.Right, _locatorTimeRange.Right);
                    lock (_presentationEvents)
                    {
                        _presentationEvents.DeleteEvents(cut);
                    }
                    _bUpdated = true;
                }
            }

            // The bounds are adopted for every subscription type, even when nothing was deleted.
            _locatorTimeRange.Left = tr.Left;
            _locatorTimeRange.Right = tr.Right;
        }

        public void SetCurrentTime(long time)
        {
            if (time != _currentTime)
            {
                _currentTime = time;
            }
        }

        public void SetClientTimeRange(TimeRange tr)
        {
        }

        /// <summary>
        /// Set to busy or not. busy means not accepting new dispatch
        /// </summary>
        /// <param name="busy"></param>
        public void SetClientBusy(bool busy)
        {
            _busy = busy;
        }

        public IxEventPresentationCallback Callback
        { get { return _callback; } }
        public IxEventDataCallback RawCallback
        { get { return null; } }
        public TimeRange TimeRange 
        { get { return _locatorTimeRange;  } }
    }
}
