/*
 * Describes one data request: its time range, resolution, compression, permanent number and
 * channel ids, plus a type and a running flag used by the queue. The end value
 * SsiTimeDefinition.eFuture marks an open end. f maps it to long.MaxValue before every range
 * comparison, so an open-ended request compares as later than any real time. Contains,
 * IntersectLeft and IntersectRight test overlap on the mapped values. Merge widens a request that
 * is not running so that it covers another.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class ChannelDataRequest
    {
        public enum eRequestType
        {
            eMainRequest = 0,
            eAddChannelReqeust = 1,
            eAddTimeRequest = 2,
            eRemoveRequest = 3 
        }

        private long _handle;
        private long _timeFrom;
        private long _timeTo;
        /// <summary>
        /// Every constructor overwrites this; Resolution reports it as at least 1.
        /// </summary>
        private long _resolution = 1;
        private List<long> _Channels = new List<long>();
        private bool _bRunning = false;

        private int _compression;
        private int _permNum;
        private eRequestType _eRequestType;

        public ChannelDataRequest(eRequestType type, long TimeFrom, long TimeTo, int Resolution, int Compression, int PermanentNumber)
        {
            _eRequestType = type;
            _resolution = Resolution;
            _compression = Compression;
            _timeFrom = TimeFrom;
            _timeTo = TimeTo;
            _permNum = PermanentNumber;
        }

        public ChannelDataRequest(eRequestType type, long TimeFrom, long TimeTo, int Resolution, int Compression, IEnumerable<long> ChannelIds, int PermanentNumber)
        {
            _eRequestType = type;
            _resolution = Resolution;
            _compression = Compression;
            _timeFrom = TimeFrom;
            _timeTo = TimeTo;
            _permNum = PermanentNumber;
            _Channels.AddRange(ChannelIds);
        }

        public ChannelDataRequest(eRequestType type, long TimeFrom, long TimeTo, int Resolution, int Compression, long ChannelId, int PermanentNumber)
        {
            _eRequestType = type;
            _resolution = Resolution;
            _compression = Compression;
            _timeFrom = TimeFrom;
            _timeTo = TimeTo;
            _permNum = PermanentNumber;
            _Channels.Add(ChannelId);
        }

        public long Handle
        {
            get { return _handle; }

            set { _handle = value; }
        }

        public bool CurrentlyRunning
        {
            get { return _bRunning; }
            set { _bRunning = value; }
        }

        public long From
        {
            get { return _timeFrom; }

            set { _timeFrom = value; }
        }

        public long To
        {
            get { return _timeTo; }

            // Setting long.MaxValue stores eFuture instead, so an open end is kept as the marker
            // and mapped back by f when compared.
            set {
                _timeTo = value; 
                if ( _timeTo == long.MaxValue)
                {
                    _timeTo = SsiTimeDefinition.eFuture; // request today until now
                }
            }
        }

        public long Resolution
        {
            // Values below 1, such as 0 or negatives, read as 1.
            get { return Math.Max(1,_resolution); }
        }

        public Int32 Compression 
        {
            get { return _compression; }
        }

        /// <summary>
        /// One entry per channel, each equal to the request's single compression value; empty when
        /// there are no channels.
        /// </summary>
        public List<int> MultiCompression
        {
            get 
            {
                List<int> CompressionList = new List<int>();
                foreach (var channel in _Channels)
                {
                    CompressionList.Add(_compression);
                }
                return CompressionList;
            }
        }

        public List<long> Channels
        {
            get { return _Channels; }
        }

        public long Channel
        {
            // Throws if the request has no channels, as First needs an element.
            get { return _Channels.First(); }                        
        }

        public Int32 PermanentId
        {
            get { return _permNum; }
        }
        public eRequestType Type
        {
            get { return _eRequestType; }
        }

        /// <summary>
        /// True when cdrData lies inside this range or when either end of this range falls inside
        /// cdrData. All ends are inclusive, so [0,10] and [10,20] intersect.
        /// </summary>
        public bool Intersects(ChannelDataRequest cdrData)
        {
            if (Contains(cdrData))
                return true;

            if (IntersectRight(cdrData))
                return true;

            if (IntersectLeft(cdrData))
                return true;

            return false;
        }

        public bool Contains(ChannelDataRequest cdrData)
        {
            // Inclusive on both ends; an open end here contains any end of cdrData.
            if (f(From) <= f(cdrData.From) &&
               (f(To) >= f(cdrData.To) || f(To) == long.MaxValue)) 
            {
                return true;
            }

            return false;
        }

        public bool IntersectRight(ChannelDataRequest cdrData)
        {
            if (f(_timeTo) <= f(cdrData.To) &&
               f(_timeTo) >= f(cdrData.From)) 
            {
                return true;
            }

            return false;
        }

        public bool IntersectLeft(ChannelDataRequest cdrData)
        {
            if (f(cdrData.From) <= f(_timeFrom) &&
               f(cdrData.To) >= f(_timeFrom))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Widens this request to span both ranges, but only while it is not running; a running
        /// request keeps its range. Example: [100,200] merged with [150,300] becomes [100,300].
        /// </summary>
        public void Merge(ChannelDataRequest cdrData)
        {
            if ( _bRunning == false)
            {
                // To goes through f and the setter, so the marker 2 wins over any real end time
                // under Math.Max.
                To = Math.Max(f(To), f(cdrData.To));
                _timeFrom = Math.Min(f(From), f(cdrData.From));

                if (_timeFrom == long.MaxValue)
                {
                    _timeFrom = SsiTimeDefinition.eFuture; //until now
                }
            }
        }

        /// <summary>
        /// Short alias of futureCheck, used in every range comparison.
        /// </summary>
        private long f(long value)
        {
            return futureCheck(value);
        }

        private long futureCheck(long value)
        {
            if (value == SsiTimeDefinition.eFuture)  //bis jetzt
            {
                return long.MaxValue;
            }
            return value;
        }

    }
}
