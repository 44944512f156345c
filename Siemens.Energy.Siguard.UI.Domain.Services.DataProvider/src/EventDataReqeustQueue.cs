using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// The time ranges of events the provider holds (loaded by finished requests), and the requests
    /// still to run. A new range is queued only in the parts that are neither loaded nor requested
    /// (its holes). A right bound of 2 means "until now, then live".
    /// </summary>
    public class EventDataReqeustQueue
    {
        private List<TimeRange> _loaded = new List<TimeRange>();
        private Queue<EventDataRequest> _requests = new Queue<EventDataRequest>();

        /// <summary>
        /// The request started last; a live request stays current while it streams.
        /// </summary>
        public EventDataRequest CurrentRequest { get; private set; }

        public void AddRequest(TimeRange range)
        {
            lock (_requests)
            {
                List<TimeRange> covered = new List<TimeRange>(_loaded);
                foreach (EventDataRequest request in _requests.Concat(new[] { CurrentRequest }).Where(r => r != null))
                {
                    covered.Add(new TimeRange(request.From, request.To));
                }
                foreach (TimeRange hole in holes(range, covered))
                {
                    _requests.Enqueue(new EventDataRequest(hole.Left, hole.Right));
                }
            }
        }

        /// <summary>
        /// Makes the next queued request the current one; null when none is queued.
        /// </summary>
        public EventDataRequest GetNextRequest()
        {
            lock (_requests)
            {
                if (_requests.Count == 0)
                {
                    return null;
                }
                CurrentRequest = _requests.Dequeue();
                return CurrentRequest;
            }
        }

        /// <summary>
        /// The current request with this handle has delivered its range (a live one up to the
        /// newest buffered event).
        /// </summary>
        public void FinishRequest(long handle, long bufferMaxTime)
        {
            lock (_requests)
            {
                if (CurrentRequest != null && CurrentRequest.Handle == handle)
                {
                    long to = CurrentRequest.To == SsiTimeDefinition.eFuture ? Math.Max(CurrentRequest.From, bufferMaxTime) : CurrentRequest.To;
                    _loaded.Add(new TimeRange(CurrentRequest.From, to));
                    CurrentRequest = null;
                }
            }
        }

        public bool HasHole(TimeRange range)
        {
            lock (_requests)
            {
                return holes(range, _loaded).Count > 0;
            }
        }

        /// <summary>
        /// Forgets the loaded ranges left of the time (the buffer dropped those events).
        /// </summary>
        public void ClearCacheLeft(long left)
        {
            lock (_requests)
            {
                _loaded.RemoveAll(r => end(r.Right) < left);
                foreach (TimeRange range in _loaded.Where(r => r.Left < left))
                {
                    range.Left = left;
                }
            }
        }

        /// <summary>
        /// Drops the queued requests and the current one.
        /// </summary>
        public void ClearRequest()
        {
            lock (_requests)
            {
                _requests.Clear();
                CurrentRequest = null;
            }
        }

        /// <summary>
        /// Drops the requests and forgets all loaded ranges.
        /// </summary>
        public void Reset()
        {
            lock (_requests)
            {
                ClearRequest();
                _loaded.Clear();
            }
        }

        public string DebugLoaded()
        {
            lock (_requests)
            {
                return String.Join("; ", _loaded.Select(r => r.DebugString()));
            }
        }

        public string DebugOpenRequests()
        {
            lock (_requests)
            {
                return String.Join("; ", _requests.Select(r => new TimeRange(r.From, r.To).DebugString()));
            }
        }

        private static long end(long right)
        {
            return right == SsiTimeDefinition.eFuture ? Int64.MaxValue : right;
        }

        /// <summary>
        /// The parts of the range that none of the covered ranges holds, from left to right.
        /// </summary>
        private static List<TimeRange> holes(TimeRange range, IEnumerable<TimeRange> covered)
        {
            List<TimeRange> result = new List<TimeRange>();
            long left = range.Left;
            long right = end(range.Right);
            foreach (TimeRange c in covered.OrderBy(c => c.Left))
            {
                if (c.Left > right || left >= right)
                {
                    break;
                }
                if (c.Left > left)
                {
                    result.Add(new TimeRange(left, c.Left));
                }
                left = Math.Max(left, end(c.Right));
            }
            if (left < right)
            {
                result.Add(new TimeRange(left, right == Int64.MaxValue ? 2 : right));
            }
            return result;
        }
    }
}
