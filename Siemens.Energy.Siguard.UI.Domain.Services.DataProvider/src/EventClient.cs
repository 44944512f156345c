/*
 * Collects the event data delivered for one subscription into a single EventDataContainer and
 * passes it to an IxEventDataCallback when Dispatch is called. Incoming containers go through
 * IsAffected and then AddContainer, which trims them to the locator time range before merging
 * them. SetTimeRange removes stored data when a time-range subscription narrows. The _bUpdated
 * flag links these paths: every change sets it, and Dispatch clears it only after a delivery,
 * which it skips while the client is marked busy.
 */
using System;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

using Siemens.Energy.Siguard.UI.Common.Library;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    ///  This class implemented the IxEventDataClient interface to receive subscription notifications from the DPService
    /// </summary>
    public class EventClient : IxEventDataClient
    {
        private IxEventDataCallback _callback = null;
        /// <summary>
        /// Holds all events merged so far and also serves as the lock object; it is never
        /// reassigned, so every lock uses the same instance.
        /// </summary>
        private EventDataContainer _container = new EventDataContainer();
        /// <summary>
        /// Pending-delivery flag: Clear, AddContainer and a narrowing SetTimeRange set it, and only
        /// a completed delivery in Dispatch clears it.
        /// </summary>
        private bool _bUpdated = false;
        private bool _busy = false;
        private long _currentTime = 0;

        /// <summary>
        /// Window that events are kept in; the constructor stores the caller's tr here, and
        /// SetTimeRange then overwrites its Left and Right in place.
        /// </summary>
        private TimeRange _locatorTimeRange = new TimeRange(0,0);
        private TimeRange _clientTimeRange = new TimeRange(0, 0);
        private eEventSubscriptionType _type;

        public EventClient(eEventSubscriptionType SubType, IxEventDataCallback callback, TimeRange tr)
        {
            _type = SubType;
            _callback = callback;
            _locatorTimeRange = tr;
        } 

        public eEventSubscriptionType Type
        {
            get { return _type; }
        }

        public eEventDataClientType ClientType
        {
            get { return eEventDataClientType.eRawFiltered; }
        }

        public void Dispatch()
        {
            lock (_container)
            {
                // While busy the flag stays set, so the data is delivered by the first Dispatch
                // after SetClientBusy(false). The callback runs inside the lock, so AddContainer
                // and Clear wait until it returns.
                if (_bUpdated && !_busy)
                {
                    _callback.OnReceiveEvent(_container);
                    _bUpdated = false;
                }
            }
        }

        public void Clear()
        {
            lock (_container)
            {
                _container.Clear();
            }
            _bUpdated = true;
        }

        public bool IsAffected(IxEventDataContainer container)
        {
            // Only time-range subscriptions filter by time; every other type treats each container
            // as relevant.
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

        public void AddContainer(IxEventDataContainer container)
        {
            lock (_container)
            {
                // A container reaching past either bound is trimmed first: with a range of
                // 100..500, a container spanning 50..300 is reduced through GetSubSet before
                // merging, while one spanning 150..300 is merged as it is.
                if ((container.MinTime < _locatorTimeRange.Left) ||
                    (container.MaxTime > _locatorTimeRange.Right))
                {
                    IxEventDataContainer containerChopped;
                    containerChopped = container.GetSubSet(_locatorTimeRange);
                    _container.AddEventContainer(containerChopped);
                    containerChopped.Clear();
                    _bUpdated = true;
                }
                else
                {
                    _container.AddEventContainer(container);
                    _bUpdated = true;
                }
            }
        }

        public void SetTimeRange(TimeRange tr)
        {
            if (_type == eEventSubscriptionType.eTimeRangeFiltered)
            {
                // Narrowing a time-range subscription deletes stored events outside the new
                // window: going from 100..500 to 200..400 deletes 100..200 and 400..500, and
                // widening deletes nothing.
                if (tr.Left > _locatorTimeRange.Left)
                {
                    TimeRange cut = new TimeRange(_locatorTimeRange.Left, tr.Left);
                    lock (_container)
                    {
                        _container.DeleteEvents(cut);
                    }
                    _bUpdated = true;
                }

                // A right edge of eFuture means open-ended, so no trailing cut is made.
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

            // The new bounds are adopted for every subscription type, even when nothing was
            // deleted.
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

        public bool Busy
        {
            get { return _busy;  }        
        }

        public IxEventPresentationCallback Callback
        { get { return null; } }
        public IxEventDataCallback RawCallback
        { get { return _callback;  } }
        public TimeRange TimeRange 
        { get { return _locatorTimeRange; } }

    }
}
