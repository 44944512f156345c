/*
 * Keeps events grouped by timestamp in a sorted index. Each timestamp holds a list of events that
 * differ by their Equals check, and a hand-maintained total of events is kept alongside. Delta
 * works out which events of another container are new, and AddEventContainer and Clone build on
 * it. AddEventsToAlarmList treats appearing events as alarms to store and disappearing ones as
 * removals of matching earlier alarms, recording the touched times so emptied lists can be pruned
 * in batches. Most members lock on the index object itself, and merges and removals of whole
 * containers clear everything once the count of distinct timestamps passes the limit set at
 * construction.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Globalization;


namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class EventDataContainer : IxEventDataContainer, IDisposable
    {
        #region Public Methods
        /// <summary>
        /// Only empties the container through Clear. Nothing is released or marked disposed, so the
        /// instance stays usable afterwards.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }

        #endregion

        # region Private Methods

        /// <summary>
        /// Raised by checkForOverflow right after the container has been cleared. Because the event
        /// is private, only code inside this class can subscribe to it.
        /// </summary>
        private event EventHandler<EventArgs> OnOverFlow;

        #endregion

        #region Private Fields

        /// <summary>
        /// Maps each timestamp to the events stored at that time, with keys in ascending order. The
        /// dictionary object also serves as the container's lock. A key can remain with an empty
        /// list after DeleteEvent or the alarm-list removals.
        /// </summary>
        SortedDictionary<long, List<IxEventData>> _eventIndex;
        /// <summary>
        /// Set from SiguardTimeConverter.Now after AddEventContainer adds events, after
        /// RemoveEventContainer gets a non-empty container, and on every AddEvents, AddEvent and
        /// AddEventsToAlarmList call. DeleteEvents, DeleteEvent and Clear leave it unchanged.
        /// </summary>
        long _lastUpdate;
        /// <summary>
        /// Maintained by hand on every add and delete.
        /// </summary>
        int _Count;
        /// <summary>
        /// Times at which AddEventsToAlarmList removed an event, one entry per removed event, so
        /// the same time can appear more than once.
        /// </summary>
        List<long> _emptyEventDataLists;
        CultureInfo ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Limit on the number of distinct timestamps, not events.
        /// </summary>
        readonly long _maxTimeStamps = long.MaxValue;
        #endregion Private Fields

        #region Public Constructors

        /// <summary>Initialisiert eine neue Instanz der <see cref="EventDataContainer" /> class.</summary>
        public EventDataContainer()
        {
            // The timestamp count is an int, so it can never exceed Int64.MaxValue, and a
            // container built this way never overflows.
            _maxTimeStamps = Int64.MaxValue;
            _eventIndex = new SortedDictionary<long, List<IxEventData>>();
            _emptyEventDataLists = new List<long>();
        }

        /// <summary>
        /// Example: with MaxTimeStamps 3, a merge or removal that leaves four distinct timestamps
        /// clears the whole container. AddEvent and AddEvents do not run the check, so the limit
        /// can be passed until the next such call.
        /// </summary>
        public EventDataContainer(Int64 MaxTimeStamps)
        {
            _maxTimeStamps = MaxTimeStamps;
            _eventIndex = new SortedDictionary<long, List<IxEventData>>();
            _emptyEventDataLists = new List<long>();
        }

        ~EventDataContainer()
        {
            lock (_eventIndex)
            {
                _eventIndex.Clear();
            }
        }
        #endregion Public Constructors


        #region Public Methods

        #region IxEventDataContainer interface

        /// <summary>
        /// Merges this container into a new empty one with the same limit. Delta against the empty
        /// copy returns every event, so the copy gets new lists that hold the same event objects.
        /// </summary>
        public IxEventDataContainer Clone()
        {
            EventDataContainer container = new EventDataContainer(this._maxTimeStamps);
            container.AddEventContainer(this);
            return container;
        }

        /// <summary>
        /// Returns a new container with no effective limit, holding the events of addContainer that
        /// are not stored here, or null when addContainer is null. A timestamp absent here is
        /// copied whole through AddEvents. At a shared timestamp, each event is checked with Equals
        /// against the stored list and kept only if nothing matches. Example: this holds {5: A} and
        /// addContainer holds {5: A, B; 7: C}, giving {5: B; 7: C}.
        /// </summary>
        public IxEventDataContainer Delta(IxEventDataContainer addContainer)
        {
            if (addContainer == null)
            {
                return null;
            }
            int EventsInBoth = 0;
            long minDuplicate = Int64.MaxValue;
            long maxDuplicate = 0;

            EventDataContainer delta = new EventDataContainer();

            bool found;
            lock (_eventIndex)
            {
                foreach (long timeStamp in addContainer.TimeStamps())
                {
                    if (!_eventIndex.ContainsKey(timeStamp))
                    {
                        delta.AddEvents(addContainer.Events(timeStamp));
                        continue;
                    }
                    List<IxEventData> tempListData;
                    tempListData = _eventIndex[timeStamp];
                    foreach (IxEventData addData in addContainer.Events(timeStamp))
                    {
                        found = false;
                        foreach (IxEventData data in tempListData)
                        {
                            if (data.Equals(addData))
                            {
                                minDuplicate = Math.Min(timeStamp, minDuplicate);
                                maxDuplicate = Math.Max(timeStamp, maxDuplicate);
                                found = true;
                                EventsInBoth++;
                                break;
                            }
                        }
                        if (!found)
                            delta.AddEvent(addData);
                    }
                }
            }
            return delta;
        }


        /// <summary>
        /// For every timestamp here, oldContainer must have the same timestamp and, at the position
        /// IndexOf gives for each event in this list, an event that Equals it, so order within a
        /// timestamp matters.
        /// </summary>
        public bool EqualContainer(IxEventDataContainer oldContainer)
        {
            // Containers with different numbers of events differ.
            if (Count != oldContainer.Count)
                return false;
            if (_eventIndex.Count == 0)
                if (oldContainer.Count == 0)
                    return true;
                else return false;
            bool returnValue = true;
            lock (_eventIndex)
            {
                foreach (KeyValuePair<Int64, List<IxEventData>> pair in _eventIndex)
                {
                    // With equal counts, a timestamp missing here shows up as a missing or
                    // different event at one of the keys checked.
                    if (!oldContainer.Events().ContainsKey(pair.Key))
                    {
                        returnValue = false;
                        break;
                    }
                    foreach (IxEventData data in pair.Value)
                    {
                        // A position past the end of oldContainer's list means it holds fewer
                        // events at this time. The check also keeps the indexer below from
                        // throwing.
                        if (oldContainer.Events()[pair.Key].Count <= pair.Value.IndexOf(data))
                        {
                            returnValue = false;
                            break;
                        }
                        if (!data.Equals(oldContainer.Events()[pair.Key][pair.Value.IndexOf(data)]))
                        {
                            returnValue = false;
                            break;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Holt ein bestimmtes Event aus dem Container.
        /// </summary>
        public IxEventData Event(int Row)
        {
            // Walks timestamps in ascending order and each list in stored order, counting from
            // zero, so the cost grows with Row. Example: with {5: A, B; 7: C}, Row 2 returns C. A
            // negative Row, or one past the last event, returns null.
            int ActualRow = 0;
            IxEventData resultEventData;
            lock (_eventIndex)
            {
                foreach (KeyValuePair<Int64, List<IxEventData>> pair in _eventIndex)
                {
                    foreach (IxEventData data in pair.Value)
                    {
                        if (ActualRow == Row)
                        {
                            resultEventData = data;
                            return resultEventData;
                        }
                        else
                            ActualRow++;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Holt die Einzelereignisse zu einem bestimmten Zeitstempel aus dem Containerualisation.
        /// </summary>
        public IEnumerable<IxEventData> Events(long Time)
        {
            // Returns a copy, so callers can enumerate it while this container changes. An unknown
            // time gives an empty list, not null.
            List<IxEventData> tempList = new List<IxEventData>();
            lock (_eventIndex)
            {
                if (_eventIndex.ContainsKey(Time))
                    tempList.AddRange(_eventIndex[Time]);
            }
            return tempList;
        }

        /// <summary>
        /// Returns the internal index itself, not a copy. The lock only covers taking the
        /// reference, so the caller's later enumeration runs without it and sees every later
        /// change.
        /// </summary>
        public SortedDictionary<long, List<IxEventData>> Events()
        {
            lock (_eventIndex)
            {
                return _eventIndex;
            }
        }

        /// <summary>
        /// Pushes events in ascending order and returns the stack, which enumerates
        /// last-in-first-out: newest timestamp first, and each list in reverse. Example: {5: A, B;
        /// 7: C} yields C, B, A.
        /// </summary>
        public IEnumerable<IxEventData> EventsBackwards()
        {
            Stack<IxEventData> eventStack = new Stack<IxEventData>();
            lock (_eventIndex)
            {
                foreach (KeyValuePair<Int64, List<IxEventData>> pair in _eventIndex)
                {
                    foreach(IxEventData data in pair.Value)
                    {
                        eventStack.Push(data);
                    }
                }
            }
            return eventStack;
        }


        /// <summary>
        /// Holt alle Zeitstempel aus dem Container.
        /// </summary>
        public IEnumerable<Int64> TimeStamps()
        {
            IEnumerable<Int64> resultList;
            lock (_eventIndex)
            {
                // ToList takes an ascending snapshot under the lock, so callers such as Delta can
                // keep iterating while the index changes.
                resultList = _eventIndex.Keys.ToList<Int64>();
            }
            return resultList;
        }

        /// <summary>
        /// Holt den größten Zeitstempel aus der Containerualisation.
        /// </summary>
        public long MaxTime
        {
            get
            {
                lock (_eventIndex)
                {
                    // An empty index yields Int64.MinValue here and Int64.MaxValue from MinTime,
                    // so an empty container reports MinTime above MaxTime.
                    if (_eventIndex.Count > 0)
                        return _eventIndex.Keys.Max();
                    return Int64.MinValue;
                }
            }
        }

        /// <summary>
        /// Holt den kleinsten Zeitstempel aus der Containerualisation.
        /// </summary>
        public long MinTime
        {
            get
            {
                lock (_eventIndex)
                {
                    if (_eventIndex.Count > 0)
                        return _eventIndex.Keys.Min();
                    return Int64.MaxValue;
                }
            }
        }

        public long LastUpdate
        {
            get { return _lastUpdate; }
        }

        /// <summary>
        /// Copies events whose timestamp lies in the inclusive range Left to Right into a new
        /// container, and a Right of SsiTimeDefinition.eFuture means no upper bound. Example: Left
        /// 10 and Right 20 include keys 10 and 20 themselves, while Left 10 with eFuture takes
        /// every key from 10 up.
        /// </summary>
        public IxEventDataContainer GetSubSet(TimeRange range)
        {
            long right = range.Right;
            if (right == SsiTimeDefinition.eFuture)
                right = Int64.MaxValue;
            EventDataContainer subContainer = new EventDataContainer();
            lock (_eventIndex)
            {
                foreach (KeyValuePair<Int64, List<IxEventData>> pair in _eventIndex)
                {
                    if (pair.Key >= range.Left && pair.Key <= right)
                        subContainer.AddEvents(pair.Value);
                }
            }
            return subContainer;
        }


        /// <summary>
        /// Uses the same inclusive rule as GetSubSet but takes no lock, because DeleteEvents calls
        /// it while already holding the index lock. The keys go into a separate list because
        /// removing keys while enumerating the SortedDictionary would throw.
        /// </summary>
        private List<Int64> timeStampsBetweenTimeRange(TimeRange tr)
        {
            long right = tr.Right;

            if (right == SsiTimeDefinition.eFuture) right = Int64.MaxValue;

            List<Int64> tempList = new List<Int64>();
            foreach (KeyValuePair<Int64, List<IxEventData>> pair in _eventIndex)
            {
                if (pair.Key >= tr.Left && pair.Key <= right)
                    tempList.Add(pair.Key);
            }
            return tempList;
        }

        /// <summary>
        /// Looks only at the list under data.Time and matches with Equals, so the same element at
        /// another time, transition or incidence is not contained.
        /// </summary>
        public bool Contains(IxEventData data)
        {
            bool returnValue;
            lock (_eventIndex)
            {
                if (_eventIndex.ContainsKey(data.Time))
                {
                    foreach (IxEventData tempdata in _eventIndex[data.Time])
                    {
                        if (data.Equals(tempdata))
                        {
                            returnValue = true;
                            return returnValue;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Holt die Anzahl aller Einzelereignisse in der Containerualisation.
        /// </summary>
        public int Count
        {
            get { return (_Count); }
        }

        /// <summary>
        /// Fügt der Containerualisation ein anderer Containerualisation hinzu.
        /// </summary>
        public void AddEventContainer(IxEventDataContainer container)
        {
            // A null container returns before the overflow check.
            if (container == null)
            {
                return;
            }
            // Delta leaves only events not yet stored here, so the loop below appends without its
            // own duplicate check.
            IxEventDataContainer AddContainer = Delta(container);
            if (AddContainer != null && AddContainer.Count > 0)
            {
                List<IxEventData> tempList;
                lock (_eventIndex)
                {
                    foreach (long time in AddContainer.TimeStamps())
                    {
                        foreach (IxEventData data in AddContainer.Events(time))
                        {
                            if (_eventIndex.ContainsKey(data.Time))
                            {
                                _eventIndex[data.Time].Add(data);
                                _Count++;
                            }
                            else
                            {
                                tempList = new List<IxEventData>();
                                tempList.Add(data);
                                _eventIndex.Add(data.Time, tempList);
                                _Count++;
                            }
                        }
                    }
                }
                _lastUpdate = SiguardTimeConverter.Now;
            }
            // Runs even when Delta found nothing new, so any non-null merge clears a container
            // that is already over its limit.
            checkForOverflow();
        }

        /// <summary>
        /// Fügt der Containerualisation einzelne Ereignisse hinzu.
        /// </summary>
        public void AddEvents(IEnumerable<IxEventData> eventData)
        {
            // Each event is checked against the list at its time, including events added earlier
            // in the same call, so repeats in eventData are stored once. No overflow check runs
            // here, and LastUpdate is stamped even when nothing was added.
            bool found;
            List<IxEventData> tempList;
            lock (_eventIndex)
            {
                foreach (IxEventData data in eventData)
                {
                    if (_eventIndex.ContainsKey(data.Time))
                    {
                        found = false;
                        foreach (IxEventData tempData in _eventIndex[data.Time])
                        {
                            if (tempData.Equals(data))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            _Count++;
                            _eventIndex[data.Time].Add(data);
                        }
                    }
                    else
                    {
                        tempList = new List<IxEventData>();
                        tempList.Add(data);
                        _Count++;
                        _eventIndex.Add(data.Time, tempList);
                    }
                }
            }
            _lastUpdate = SiguardTimeConverter.Now;
        }

        /// <summary>
        /// Fügt der Containerualisation ein Einzelereignis hinzu.
        /// </summary>
        public void AddEvent(IxEventData data)
        {
            // Same duplicate rule as AddEvents for one event, again without an overflow check.
            bool found;
            List<IxEventData> tempList;
            lock (_eventIndex)
            {
                if (_eventIndex.ContainsKey(data.Time))
                {
                    found = false;
                    foreach (IxEventData tempData in _eventIndex[data.Time])
                    {
                        if (tempData.Equals(data))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        _eventIndex[data.Time].Add(data);
                        _Count++;
                    }
                }
                else
                {
                    tempList = new List<IxEventData>();
                    tempList.Add(data);
                    _eventIndex.Add(data.Time, tempList);
                    _Count++;
                }
                _lastUpdate = SiguardTimeConverter.Now;
            }
        }

        /// <summary>
        /// Appearing events are added through AddEvent. Each disappearing event removes every
        /// stored event with the same element and incidence at a timestamp up to its own time.
        /// Events with any other transition are ignored. Example: a stored alarm at 100 for element
        /// X with eFailure is removed by a disappearing X eFailure event at 150, but not by one at
        /// 90.
        /// </summary>
        public void AddEventsToAlarmList(IxEventDataContainer eventContainer)
        {
            int EventsAdded = 0;
            int EventsDeleted = 0;

            if (eventContainer == null)
            {
                return;
            }

            List<IxEventData> listForRemove = new List<IxEventData>();
            lock (eventContainer)
            {
                foreach (KeyValuePair<long, List<IxEventData>> pair in eventContainer.Events())
                {
                    foreach (IxEventData data in pair.Value)
                    {
                        if (data.Transition == eEventTransition.Appearing)
                        {
                            EventsAdded++;
                            AddEvent(data);
                        }
                        else if (data.Transition == eEventTransition.Disappearing)
                        {
                            // C# locks are re-entrant, so DeleteEvent and
                            // RemoveEmptyEventDataContainer can take this lock again on the same
                            // thread.
                            lock (_eventIndex)
                            {
                                foreach (long time in _eventIndex.Keys)
                                {
                                    // Keys arrive in ascending order, so the first key after the
                                    // disappearing event's time ends the scan.
                                    if (time > pair.Key)
                                        break;
                                    // Matches are collected first and deleted afterwards, because
                                    // DeleteEvent changes the list being enumerated and the
                                    // enumerator would throw.
                                    listForRemove.Clear();
                                    foreach (IxEventData alarmdata in _eventIndex[time])
                                    {
                                        if (data.EqualElementIncidence(alarmdata))
                                            listForRemove.Add(alarmdata);
                                    }
                                    foreach (IxEventData alarmdata in listForRemove)
                                    {
                                        // DeleteEvent keeps the key even when its list empties, so
                                        // the time is recorded for pruning. Keys are not removed
                                        // here because that would break the enumeration of
                                        // _eventIndex.Keys.
                                        DeleteEvent(alarmdata);
                                        _emptyEventDataLists.Add(alarmdata.Time);
                                    }
                                    EventsDeleted += listForRemove.Count;
                                }
                                // Pruning runs only after the key loop ends, once for each
                                // disappearing event.
                                RemoveEmptyEventDataContainer();
                            }
                        }
                    }
                }
            }
            _lastUpdate = SiguardTimeConverter.Now;
            listForRemove.Clear();
        }


        /// <summary>
        /// Löscht die gesamte Containerualisation.
        /// </summary>
        public void Clear()
        {
            // Each list is emptied before the keys are dropped, so list objects a caller took from
            // the dictionary returned by Events() end up empty too. LastUpdate is left as it is.
            lock (_eventIndex)
            {
                _Count = 0;
                foreach (KeyValuePair<Int64, List<IxEventData>> pair in _eventIndex)
                {
                    pair.Value.Clear();
                }
                _eventIndex.Clear();
                _emptyEventDataLists.Clear();
            }
        }

        /// <summary>
        /// Löscht in der Containerualisation Ereignisse aus einem bestimmten Zeitbereich.
        /// </summary>
        public void DeleteEvents(TimeRange range)
        {
            // Removes whole timestamps in the inclusive range and subtracts each list's size from
            // the count, without touching LastUpdate or running the overflow check.
            List<long> tempList;
            lock (_eventIndex)
            {
                tempList = timeStampsBetweenTimeRange(range);
                foreach (long time in tempList)
                {
                    _Count -= _eventIndex[time].Count;
                    _eventIndex[time].Clear();
                    _eventIndex.Remove(time);
                    _emptyEventDataLists.Remove(time);
                }
            }
        }

        /// <summary>
        /// Löscht in der Containerualisation ein Einzelereignis.
        /// </summary>
        public void DeleteEvent(IxEventData data)
        {
            // Removes the first stored event at data.Time that Equals data, then returns at once
            // so the modified list is not enumerated further. The key stays even if its list is
            // now empty.
            lock (_eventIndex)
            {
                if (_eventIndex.ContainsKey(data.Time))
                {
                    foreach (IxEventData tempData in _eventIndex[data.Time])
                    {
                        if (data.Equals(tempData))
                        {
                            _eventIndex[data.Time].Remove(tempData);
                            _Count--;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Löscht aus der Containerualisation alle Ereignisse einer anderen Containerualisation.
        /// </summary>
        public void RemoveEventContainer(IxEventDataContainer container)
        {
            if (container == null)
            {
                return;
            }
            // Each event of container that is stored here is removed.
            IxEventDataContainer subContainer = container;
            if (subContainer != null && subContainer.Count > 0)
            {
                lock (_eventIndex)
                {
                    foreach (long time in subContainer.TimeStamps())
                    {
                        foreach (IxEventData data in subContainer.Events(time))
                        {
                            if (_eventIndex.ContainsKey(data.Time))
                            {
                                // For each event of the given container, at most one stored match
                                // is removed, and a key is dropped as soon as its list empties.
                                // The break right after Remove keeps the changed list from being
                                // enumerated again.
                                foreach (IxEventData tempData in _eventIndex[data.Time])
                                {
                                    if (data.Equals(tempData))
                                    {
                                        _eventIndex[data.Time].Remove(tempData);
                                        _Count--;
                                        if (_eventIndex[data.Time].Count == 0)
                                        {
                                            _eventIndex[data.Time].Clear();
                                            _eventIndex.Remove(data.Time);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // Stamped whenever the given container is non-empty, whether or not anything
                // matched.
                _lastUpdate = SiguardTimeConverter.Now;
            }
            // Runs for every non-null container, even an empty one.
            checkForOverflow();
        }

        /// <summary>
        /// Once more than 2000 timestamps are recorded, all but the last 1000 are dropped from the
        /// record and, where their lists are empty, from the index. Example: 2500 recorded gives
        /// 1500 dropped and 1000 kept.
        /// </summary>
        private void RemoveEmptyEventDataContainer()
        {
            long notDeletedListsLimit = 1000;
            long counter = 0;
            List<long> listForRemove = new List<long>();

            // Nothing is pruned until the record holds more than twice the limit, so pruning
            // happens in batches rather than on every call.
            if (_emptyEventDataLists.Count > notDeletedListsLimit * 2)
            {
                foreach (long actualTime in _emptyEventDataLists)
                {
                    // counter is the 1-based position in the record, so an entry is dropped while
                    // more than the limit of entries follow it, and the oldest recorded times go
                    // first.
                    counter++;
                    if (_emptyEventDataLists.Count - counter > notDeletedListsLimit)
                    {
                        lock (_eventIndex)
                        {
                            // Removes the key only once its list is empty; alarms still listed
                            // at that time stay.
                            if (_eventIndex.ContainsKey(actualTime) && _eventIndex[actualTime].Count == 0)
                                _eventIndex.Remove(actualTime);
                        }
                        listForRemove.Add(actualTime);
                    }
                }
                // Entries are removed only after the loop, because changing _emptyEventDataLists
                // while enumerating it would throw.
                foreach (long actualTime in listForRemove)
                {
                    _emptyEventDataLists.Remove(actualTime);
                }
            }
        }

        /// <summary>
        /// Compares distinct timestamps, not events, with the limit. Example: a limit of 3 and four
        /// timestamps holding ten events clears all ten, then raises OnOverFlow while the lock is
        /// still held.
        /// </summary>
        private void checkForOverflow()
        {
            lock (_eventIndex)
            {
                // A limit of Int32.MaxValue disables the check; on overflow everything is dropped,
                // and the event count goes back to 0.
                if (_maxTimeStamps != Int32.MaxValue && _eventIndex.Count > _maxTimeStamps)
                {
                    Clear();
                    if (OnOverFlow != null)
                        OnOverFlow(this, new EventArgs());
                }
            }
        }

        #endregion

        #endregion Public Methods
    }
}
