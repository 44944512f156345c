/*
 * Settable implementation of IxTimeSliceInfo, where each property reads and writes its own backing
 * field. setTime sets both tick borders in one call and stores them as given, without the swap
 * into order that the TimeRange constructor performs.
 */
using System.Linq;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class TimeSliceInfo : IxTimeSliceInfo
    {
        private int _id;
        private string _name;
        private long _from;
        private long _to;
        
        public int Id { get { return _id; } set { _id = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public long From { get { return _from; } set { _from = value; } }
        public long To { get { return _to; } set { _to = value; } }
        public void setTime(long from, long to)
        {
            _from = from;
            _to = to;
        }
        public TimeSliceInfo()
        {
            // nothing to do
        }
    }
}
