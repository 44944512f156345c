using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// The events a presentation client shows (AllEvents) and what changed since the client last
    /// read them: added and deleted events and the deleted time ranges. The changes collect until
    /// the client reads them; the next change after that starts a new collection.
    /// </summary>
    public class EventDataPresentationContainer : IxEventDataPresentationContainer
    {
        private EventDataContainer _allEvents = new EventDataContainer();
        private EventDataContainer _addEvents = new EventDataContainer();
        private EventDataContainer _delEvents = new EventDataContainer();
        private List<TimeRange> _deleteTimeRange = new List<TimeRange>();
        private bool _bRead;
        private long _lastUpdate;

        /// <summary>
        /// Takes the container as the whole new alarm list. Returns true when there are changes
        /// to show.
        /// </summary>
        public bool AddAlarmContainer(IxEventDataContainer container)
        {
            startChange();
            IxEventDataContainer gone = container.Delta(_allEvents);
            _delEvents.AddEventContainer(_addEvents.Delta(gone));
            _addEvents.RemoveEventContainer(gone);
            _addEvents.AddEventContainer(_allEvents.Delta(container));
            _allEvents.Clear();
            _allEvents.AddEventContainer(container);
            return hasChanges();
        }

        /// <summary>
        /// Adds the events of the container that are not shown yet. Returns true when there are
        /// changes to show.
        /// </summary>
        public bool AddEventContainer(IxEventDataContainer container)
        {
            startChange();
            IxEventDataContainer added = _allEvents.Delta(container);
            _allEvents.AddEventContainer(added);
            _addEvents.AddEventContainer(added);
            return hasChanges();
        }

        public void DeleteEvents(TimeRange range)
        {
            startChange();
            _delEvents.AddEventContainer(_addEvents.Delta(_allEvents.GetSubSet(range)));
            _addEvents.DeleteEvents(range);
            _allEvents.DeleteEvents(range);
            _deleteTimeRange.Add(new TimeRange(range));
        }

        public IxEventDataContainer AllEvents
        {
            get { _bRead = true; return _allEvents; }
        }

        public IxEventDataContainer AddEvents
        {
            get { _bRead = true; return _addEvents; }
        }

        public IxEventDataContainer DelEvents
        {
            get { _bRead = true; return _delEvents; }
        }

        public IEnumerable<TimeRange> DeleteTimeRange
        {
            get { _bRead = true; return _deleteTimeRange; }
        }

        public long LastUpdate
        {
            get { return _lastUpdate; }
        }

        public long MaxTime
        {
            get { return _allEvents.MaxTime; }
        }

        public long MinTime
        {
            get { return _allEvents.MinTime; }
        }

        public long Count
        {
            get { return _allEvents.Count; }
        }

        private void startChange()
        {
            if (_bRead)
            {
                _bRead = false;
                _addEvents.Clear();
                _delEvents.Clear();
                _deleteTimeRange.Clear();
            }
            _lastUpdate = SiguardTimeConverter.Now;
        }

        private bool hasChanges()
        {
            return _addEvents.Count > 0 || _delEvents.Count > 0 || _deleteTimeRange.Count > 0;
        }
    }
}
