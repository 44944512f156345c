/*
 * Keeps channel samples in a two-level sorted map from channel id to timestamp to value, alongside
 * a flat list of every timestamp seen and a set of flags per channel. The add methods write
 * samples into the map, record new timestamps and mark channels as changed, while readers query by
 * channel, by timestamp or by nearest timestamp. The trim and clear methods remove ranges of
 * timestamps from both the map and the list. When built with storeLastChunk enabled, samples
 * passed to the single-value add and to addContainer are mirrored into a nested container that
 * LastUpdate returns until FlushChanges drops it together with the flags. Most methods lock the
 * outer map and, where both are held, lock the timestamp list inside it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;


namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Thread safe container of channel values keyed by channel id and timestamp.
    /// </summary>
    public class ChannelDataContainer : IxChannelDataContainer
    {
        /// <summary>
        /// Nested container holding the samples received since the last FlushChanges; it is created
        /// on first use by the single-value add or by addContainer, and only when _StoreLastChunk
        /// is set. It is built with the default constructor, so it never keeps a chunk of its own.
        /// </summary>
        private ChannelDataContainer _lastChunk = null;

        /// <summary>
        /// Stores last chunk of data received by AddChannelValues() methods.
        /// </summary>
        private bool _StoreLastChunk = false;

        #region Private helper class for channel properties

        /// <summary>
        /// Flags for one channel; an entry exists only after one of the set methods has touched the
        /// channel, and FlushChanges or clear() removes all entries.
        /// </summary>
        private class ChannelProperties
        {
            /// <summary>
            /// Set through setRightDataFlag, which the merge methods call when incoming samples are
            /// all newer than the channel's current newest sample.
            /// </summary>
            public bool RightDataOnly;
            /// <summary>
            /// Set by setChannelChanged, and also set true whenever any of the set methods creates
            /// a new entry.
            /// </summary>
            public bool Changed;
            /// <summary>
            /// Set only through setAllDataInitial.
            /// </summary>
            public bool AllDataInitial;
        }

        #endregion

        #region Privates 

        /// <summary>
        /// Outer key is the channel id, inner key the timestamp, so each channel's samples stay
        /// ordered by time. This outer map also serves as the lock object for most reads and
        /// writes.
        /// </summary>
        private SortedDictionary<long, SortedDictionary<long, IxChannelData>> _dataContainer = new SortedDictionary<long, SortedDictionary<long, IxChannelData>>();
        private SortedDictionary<long, ChannelProperties> _channelProps = new SortedDictionary<long, ChannelProperties>();
        /// <summary>
        /// Union of the timestamps of all channels, without duplicates since every add checks
        /// Contains first. It stays in insertion order until NextBestTime, NextNewerTime,
        /// CycleTime, TrimLeft(int) or Trim sorts it in place.
        /// </summary>
        private List<long> _timeStamps = new List<long>();
        /// <summary>
        /// One shared instance handed out by Value and LastValue when nothing is found, so callers
        /// receive the same object every time.
        /// </summary>
        private IxChannelData m_EmptyChannelValue = new ChannelData();
        /// <summary>
        /// Every constructor overwrites this initial value; only Trim reads it, and int.MaxValue
        /// there means no count limit.
        /// </summary>
        private int _nMaxNumberTimeStamps = 50000;
        private string _channelDataProviderName = string.Empty;
        #endregion

        /// <summary>
        /// Unlimited timestamps and no last-chunk storage.
        /// </summary>
        public ChannelDataContainer()
        {
            _nMaxNumberTimeStamps = int.MaxValue;
            _StoreLastChunk = false;
        }

        /// <summary>
        /// maxNumberTimeStamps is enforced only when Trim is called, by dropping the oldest stamps
        /// above the limit.
        /// </summary>
        public ChannelDataContainer(int maxNumberTimeStamps, bool StoreLastChunk)
        {
            _StoreLastChunk = StoreLastChunk;
            _nMaxNumberTimeStamps = maxNumberTimeStamps;
        }

        /// <summary>
        /// Copies another container's data with no count limit and no last-chunk storage. TimeSlice
        /// returns IDictionary, so the IDictionary overload of addChannelValue runs, copying each
        /// channel into a fresh sorted map and recording its timestamps.
        /// </summary>
        public ChannelDataContainer( IxChannelDataContainer container )
        {
            _nMaxNumberTimeStamps = int.MaxValue;
            _StoreLastChunk = false;

            IEnumerable<long> channelId = container.ChannelIds();
            // A null or empty id sequence leaves the new container empty.
            if ( channelId != null && channelId.Count() > 0)
            {
                foreach ( long obj in channelId )
                {
                    addChannelValue( obj, container.TimeSlice( obj ) );
                }
            }
        }


        /// <summary>
        /// Destructor / finalizer for internal memory release.
        /// Empties only the outer container; inner dictionaries may be shared and stay intact.
        /// </summary>
        ~ChannelDataContainer()
        {
            // The finalizer clears a managed collection that is itself about to be collected.
            _dataContainer.Clear();
        }

        #region Public properties 
        /// <summary>
        /// Returns false for channels with no flag entry, which includes every channel after
        /// FlushChanges or clear().
        /// </summary>
        public bool ChannelChanged(long ChannelId)
        {
            lock (_channelProps)
            {
                if (_channelProps.ContainsKey(ChannelId))
                    return _channelProps[ChannelId].Changed;
            }
            return false;
        }

        /// <summary>
        /// Reads RightDataOnly; false for channels without an entry.
        /// </summary>
        public bool ChannelUpdateRight(long ChannelId)
        {
            lock (_channelProps)
            {
                if (_channelProps.ContainsKey(ChannelId))
                    return _channelProps[ChannelId].RightDataOnly;
            }
            return false;
        }

        /// <summary>
        /// Reads AllDataInitial; false for channels without an entry.
        /// </summary>
        public bool ChannelUpdateAll(long ChannelId)
        {
            lock (_channelProps)
            {
                if (_channelProps.ContainsKey(ChannelId))
                    return _channelProps[ChannelId].AllDataInitial;
            }
            return false;
        }

        /// <summary>
        /// Last received chunk of data (from AddChannelValues()) methods.
        /// </summary>
        /// <returns></returns>
        public IxChannelDataContainer LastUpdate()
        {
            // With storage off, or before anything has been mirrored, the whole container stands
            // in for the last update.
            if (_StoreLastChunk && _lastChunk != null)
            {
                return _lastChunk;
            }
            return this;
        }

        /// <summary>
        /// List of all timestamps inside the container
        /// </summary>
        public IEnumerable<long> TimeStamps()
        {
            // Returns a copy, so callers can enumerate it while other threads add stamps; its
            // order is whatever the shared list holds, sorted only if a sorting method ran
            // earlier.
            List<long> timeStampsList = new List<long>();
            lock (_dataContainer)
            {
                lock (_timeStamps)
                {
                    if (_timeStamps.Count > 0)
                        timeStampsList.AddRange(_timeStamps);
                }
            }
            return timeStampsList;
        }

        /// <summary>
        /// List of all ChannelIds inside the container
        /// </summary>
        public IEnumerable<long> ChannelIds()
        {
            List<long> channelIds = new List<long>();
            lock (_dataContainer)
            {
                // Also a copy; it comes out in ascending id order because the outer map is sorted.
                if (_dataContainer.Count > 0)
                    channelIds.AddRange(_dataContainer.Keys.ToList());
            }
            return channelIds;
        }
        /// <summary>
        /// A dictionary of channel IDs with corresponding channel data value for the given timestamp.
        /// </summary>
        public IDictionary<long, IxChannelData> Values(long timestamp)
        {
            // Channels lacking a sample at exactly this timestamp are left out, so an unknown
            // timestamp yields an empty dictionary.
            Dictionary<long, IxChannelData> dictionary = new Dictionary<long, IxChannelData>();
            lock (_dataContainer)
            {
                if (_dataContainer.Count > 0)
                {
                    foreach (KeyValuePair<long, SortedDictionary<long, IxChannelData>> item in _dataContainer)
                    {
                        if (item.Value.ContainsKey(timestamp))
                        {
                            dictionary.Add(item.Key, item.Value[timestamp]);
                        }
                    }
                }
            }
            return dictionary;
        }
        /// <summary>
        /// Empty channel data value. Return when no data for given channel and timestamp found.
        /// </summary>
        public IxChannelData Value(long ChannelId, long timestamp) 
        {
            // Both keys must match exactly; no nearest-time lookup is done here, see NextBestTime.
            lock (_dataContainer)
            {
                if (_dataContainer.ContainsKey(ChannelId))
                {
                    if (_dataContainer[ChannelId].ContainsKey(timestamp))
                    {
                        SortedDictionary<long, IxChannelData> _channelData = _dataContainer[ChannelId];
                        if (_channelData.ContainsKey(timestamp)) 
                        {
                            return _channelData[timestamp];
                        }
                    } 
                }
            }
            return m_EmptyChannelValue;
        }

        /// <summary>
        /// Next timestamp with data less or equal to the given timestamp.
        /// </summary>
        public long NextBestTime(long Time) 
        {
            // Only the timestamp list is locked, so the answer reflects stamps of all channels
            // together.
            lock (_timeStamps)
            {
                // An exact match wins. Otherwise the list is sorted and walked until the first
                // stamp at or after Time, and the stamp before it is returned. Example: stamps
                // {10, 20, 30} give 20 for Time 25, 20 for Time 20, and 0 for Time 5 because no
                // earlier stamp exists.
                if (_timeStamps.Contains(Time))
                    return Time;

                // Zero is the result when the list is empty or every stamp is later than Time.
                long newestTime = 0;
                if (_timeStamps.Count > 0)
                {
                    // Sorting happens in place on the shared list.
                    _timeStamps.Sort();
                    foreach (long timeStamp in _timeStamps)
                    {
                        if (timeStamp >= Time)
                            break;
                        newestTime = timeStamp;
                    } // foreach
                }
                return newestTime;
            }
        }

        /// <summary>
        /// Next timestamp greater to the given timestamp.
        /// </summary>
        public long NextNewerTime(long time)
        {
            lock (_timeStamps)
            {
                // An exact match returns time itself; otherwise the smallest stamp greater than
                // time is returned. Example: stamps {10, 20, 30} give 30 for time 25, 20 for time
                // 20, and 0 for time 35 since no later stamp exists.
                if (_timeStamps.Contains(time))
                    return time;

                long newestTime = 0;
                if (_timeStamps.Count > 0)
                {
                    _timeStamps.Sort();
                    foreach (long timeStamp in _timeStamps)
                    {
                        if (timeStamp > time)
                        {
                            newestTime = timeStamp;
                            break;
                        }
                    } // foreach
                }
                return newestTime;
            }
        }

        /// <summary>
        /// A dictionary of timestamps with corresponding channel data value for the requested channel.
        /// </summary>
        public IDictionary<long, IxChannelData> TimeSlice(long ChannelId) 
        {
            // Hands back the container's own inner map, not a copy, so changes a caller makes to
            // it show up in the container; CloneTimeSlice gives an independent copy. A missing
            // channel gets a new empty map.
            lock (_dataContainer)
            {
                if (_dataContainer.ContainsKey(ChannelId))
                    return _dataContainer[ChannelId];
            }
            return new SortedDictionary<long, IxChannelData>();
        }
        
        public IDictionary<double, IxChannelData> dTimeSlice(long ChannelId)
        {
            // Keys are converted from ticks by SiguardTimeConverter.UtcDoubleFromUtcTicks; the
            // result is a plain Dictionary, so its enumeration order is not tied to time.
            Dictionary<double, IxChannelData> result = new Dictionary<double, IxChannelData>();

            // TimeSlice takes and releases the lock itself; the lock below is taken again while
            // the live inner map is read.
            IDictionary<long, IxChannelData> ts = TimeSlice(ChannelId);

            lock (_dataContainer)
            {
                if (ts != null && ts.Count > 0)
                {
                    foreach (var item in ts)
                    {
                        result.Add(SiguardTimeConverter.UtcDoubleFromUtcTicks( item.Key ), item.Value);
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// the latest single value for the requested channel.
        /// </summary>
        public IxChannelData LastValue(long ChannelId) 
        {
            lock (_dataContainer)
            {
                if (_dataContainer.ContainsKey(ChannelId) && _dataContainer[ChannelId].Count > 0)
                {
                    // Keys.Max finds the newest timestamp of this channel alone, which can be
                    // older than MaxTime when other channels have later samples.
                    long newestTimestamp = _dataContainer[ChannelId].Keys.Max();
                    return _dataContainer[ChannelId][newestTimestamp];
                }
            }
            return m_EmptyChannelValue;
        }

        /// <summary>
        /// Estimates cycle time taking last two timestamp differences as base
        /// If container has less than 2 timestamps defaults to 10 sec timestamp difference
        /// </summary>
        public long CycleTime
        {
            get
            {
                lock (_timeStamps)
                {
                    _timeStamps.Sort();
                    // Use always the last two timestamps for cycle time calculations
                    if (_timeStamps.Count > 1)
                    {
                        // The list holds no duplicates, so index is always Count - 1 and the
                        // result is the gap between the two newest stamps. Example: stamps {0, 10,
                        // 25} give 15.
                        int index = _timeStamps.IndexOf(_timeStamps.Last());
                        return _timeStamps.ElementAt(index) - _timeStamps.ElementAt(index - 1);
                    }
                }
                // default value in case of not enough timestamps
                return 10000000;
            }
        }

        /// <summary>
        /// Newest timestamp of any channel, or 0 when empty; the list may be unsorted, so Max scans
        /// all of it.
        /// </summary>
        public long MaxTime
        {
            get
            {
                lock ( _timeStamps )
                {
                    if (_timeStamps.Count > 0)
                    {
                        return  (_timeStamps.Max());
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Oldest timestamp of any channel, or 0 when empty.
        /// </summary>
        public long MinTime
        {
            get
            {
                lock (_timeStamps)
                {
                    if (_timeStamps.Count > 0)
                    {
                        return (_timeStamps.Min());
                    }
                }
                return 0;
            }
        }

        public string ChannelDataProviderName
        {
            get { return _channelDataProviderName; }
            set { _channelDataProviderName = value; }
        }
        #endregion

        #region Public methods 

        /// <summary>
        /// Add a dictionary of timestamps with corresponding channel data value for the given channel id
        /// </summary>
        public void addChannelValue( long ChannelId, SortedDictionary<long, IxChannelData> Dictionary)
        {
            // Null or empty input is ignored and no flag is set.
            if (Dictionary != null && Dictionary.Count > 0)
            {
                lock (_dataContainer)
                {
                    if (_dataContainer.ContainsKey(ChannelId))
                    {
                        // The caller's dictionary object itself becomes the channel's inner map,
                        // replacing any previous one; later changes through either reference
                        // affect both, and clearing this container empties it for the caller too.
                        _dataContainer[ChannelId] = Dictionary;
                    }
                    else
                    {
                        _dataContainer.Add(ChannelId, Dictionary);
                    }
                    setChannelChanged(ChannelId);
                } // lock 'datacontainer'
            } //if
        }

        /// <summary>
        /// Add a dictionary of timestamps with corresponding channel data value for the given channel id
        /// </summary>
        public void addChannelValue( long ChannelId, IDictionary<long, IxChannelData> Dictionary )
        {
            // Null or empty input is ignored and no flag is set.
            if (Dictionary != null && Dictionary.Count > 0)
            {
                lock (_dataContainer)
                {
                    // first time this channel is added...
                    lock(_timeStamps)
                    {
                        // The channel is marked changed first, while both locks are held.
                        setChannelChanged( ChannelId );

                        if (!_dataContainer.ContainsKey(ChannelId))
                        {
                            // A new channel gets its own sorted copy, so the caller's dictionary
                            // stays separate from the container.
                            SortedDictionary<long, IxChannelData> channelData = new SortedDictionary<long, IxChannelData>();
                            foreach (KeyValuePair<long, IxChannelData> pair in Dictionary)
                            {
                                channelData.Add(pair.Key, pair.Value);
                                // Each stamp enters the shared list once, keeping it free of
                                // duplicates.
                                if (!_timeStamps.Contains(pair.Key))
                                {
                                    _timeStamps.Add(pair.Key);
                                }
                            }
                            _dataContainer.Add(ChannelId, channelData);
                        }// else because channel already in container...
                        else
                        {
                            foreach (KeyValuePair<long, IxChannelData> pair in Dictionary)
                            {
                                // For a known channel, a sample at an existing timestamp is
                                // replaced in place; a new timestamp is added to the channel and
                                // recorded in the shared list.
                                if (_dataContainer[ChannelId].ContainsKey(pair.Key))
                                {
                                    _dataContainer[ChannelId][pair.Key] = pair.Value;
                                }
                                else
                                {
                                    _dataContainer[ChannelId].Add(pair.Key,pair.Value);
                                    if (!_timeStamps.Contains(pair.Key))
                                    {
                                        _timeStamps.Add(pair.Key);
                                    }
                                }
                            }
                        }
                    } // loc timestamps
                } // lock datacontainer
            } //if
        }

        /// <summary>
        /// Add a channel value with timestamp to the container.
        /// </summary>
        /// <param name="val">The channel value to be added to the container</param>
        public void addChannelValue( IxChannelData val)
        {
            // Null is ignored. The sample's own Id and Time choose its slot, so adding the same
            // channel and time twice keeps only the later value.
            if (val != null)
            {
                lock (_dataContainer)
                {
                    if (_dataContainer.ContainsKey(val.Id))
                    {
                        if (_dataContainer[val.Id].ContainsKey(val.Time))
                        {
                            _dataContainer[val.Id][val.Time] = val;
                        }
                        else
                        {
                            _dataContainer[val.Id].Add(val.Time, val);
                        }
                        setChannelChanged(val.Id);
                    }
                    else
                    {
                        // The first sample of a channel creates its inner map.
                        _dataContainer.Add(val.Id, new SortedDictionary<long, IxChannelData>());
                        _dataContainer[val.Id].Add(val.Time, val);
                        setChannelChanged(val.Id);
                    }
                    // Store last chunk?
                    if (_StoreLastChunk)
                    {
                        // Mirrors the same sample into the last chunk, creating it on first use;
                        // the nested container does not mirror any further.
                        if (_lastChunk != null)
                        {
                            _lastChunk.addChannelValue(val);
                        }
                        else
                        {
                            _lastChunk = new ChannelDataContainer();
                            _lastChunk.addChannelValue(val);
                        }

                    }
                    // add time stamp
                    lock (_timeStamps)
                    {
                        // Recorded once, so the list stays free of duplicates.
                        if (!_timeStamps.Contains(val.Time))
                        {
                            _timeStamps.Add(val.Time);
                        }
                    }
                } // lock 'datacontainer'
            } // if
        }

        /// <summary>
        /// Add a list of channel data values (each carrying its channel id and timestamp)
        /// </summary>
        public void addChannelValues( IEnumerable<IxChannelData> channelData )
        {
            // Count() enumerates the sequence once before the loop enumerates it again. Each value
            // goes through the single-value add, so the locks are taken per value and each value
            // is mirrored into the last chunk when storage is on.
            if (channelData != null && channelData.Count() > 0)
                foreach (IxChannelData val in channelData)
                    addChannelValue(val);    
        }

        /// <summary>
        /// Merges the given dictionary of channel IDs (keyed) and channel values (values).
        /// </summary>
        public void addChannelValues(IDictionary<long, IxChannelData> Dictionary)
        {
            // Keys are channel ids and each value carries a single sample; the sample's own Time,
            // not the key, is its timestamp. Unlike the single-value add, nothing here is mirrored
            // into the last chunk.
            if (Dictionary != null && Dictionary.Count > 0)
            {
                lock (_dataContainer)
                {
                    foreach (KeyValuePair<long, IxChannelData> pair in Dictionary)
                    {
                        if (_dataContainer.ContainsKey(pair.Key))
                        {
                            setChannelChanged(pair.Key);
                            SortedDictionary<long, IxChannelData> channelData = _dataContainer[pair.Key];
                            // latest value belongs to our right border, so all incoming value
                            // also belong to the right border
                            if (channelData.Count > 0 && channelData.Keys.Max() < pair.Value.Time)
                            {
                                // Example: a channel holding {100, 200} and an incoming sample at
                                // 250 sets RightDataOnly; a sample at 150 leaves the flag as it
                                // was, since nothing here resets it to false.
                                setRightDataFlag(pair.Key, true);
                            }
                            
                            if (channelData.ContainsKey(pair.Value.Time))
                            {
                                channelData[pair.Value.Time] = pair.Value;
                            }
                            else
                            {
                                _dataContainer[pair.Key].Add(pair.Value.Time, pair.Value);
                            }
                        }
                        else
                        {
                            // A new channel gets a fresh map with just this sample; no
                            // right-border check applies since there is nothing older to compare
                            // with.
                            _dataContainer.Add(pair.Key, new SortedDictionary<long, IxChannelData>());
                            _dataContainer[pair.Key].Add(pair.Value.Time, pair.Value);
                            setChannelChanged(pair.Key);
                        }

                        if (!_timeStamps.Contains(pair.Value.Time))
                        {
                            lock (_timeStamps)
                            {
                                _timeStamps.Add(pair.Value.Time);
                            }
                        }
                    } // foreach
                } // lock 'datacontainer'                
            } // if
        }

        /// <summary>
        /// Add another ChannelDataContainer (or IxChannelDataContainer in general) to the current one...
        /// </summary>
        /// <param name="container">The container to be merged into 'this' instance</param>
        /// <remarks>The method always clones the given inner dictionaries -> not fully time efficient</remarks>
        public void addContainer(IxChannelDataContainer container)
        {
            //
            // don't continue without data!
            //
            if (container.ChannelIds().Count() <= 0 )
                return;

            IEnumerable<long> channelId = container.ChannelIds();
            if (channelId != null && channelId.Count() > 0)
            {
                // With storage on, the incoming container is mirrored into the last chunk before
                // it is merged into this one.
                if (_StoreLastChunk)
                {
                    if (_lastChunk != null)
                    {
                        _lastChunk.addContainer(container);
                    }
                    else
                    {
                        // The incoming container is copied into a new last chunk, and later
                        // chunks are merged into that copy.
                        _lastChunk = new ChannelDataContainer(container);
                    }
                }

                foreach (long obj in channelId)
                {
                    // Each channel is read through TimeSlice, which for a ChannelDataContainer
                    // source is that source's live inner map.
                    IDictionary<long, IxChannelData> channelData = container.TimeSlice(obj);
                    if (channelData != null && channelData.Count > 0)
                    {
                        // The channel is marked changed before the data lock is taken;
                        // setChannelChanged locks only the flag map.
                        setChannelChanged( obj );

                        lock (_dataContainer)
                        {
                            if (_dataContainer.ContainsKey(obj))
                            {

                                SortedDictionary<long, IxChannelData> innerContainer = _dataContainer[obj];
                                if (innerContainer.Count > 0)
                                {
                                    // latest value belongs to our right border, so all incoming value
                                    // also belong to the right border
                                    if (innerContainer.Keys.Max() < channelData.Keys.Min())
                                    {
                                        // Example: existing samples up to 200 and incoming samples
                                        // starting at 210 set RightDataOnly; incoming samples
                                        // starting at 200 or earlier leave the flag unchanged.
                                        setRightDataFlag(obj, true);
                                    }

                                    setChannelChanged(obj);
  
                                }

                                // Incoming samples overwrite existing ones with the same
                                // timestamp, and each timestamp is recorded once in the shared
                                // list.
                                foreach (KeyValuePair<long, IxChannelData> pair in channelData)
                                {
                                    if (_dataContainer[obj].ContainsKey(pair.Key))
                                    {
                                        _dataContainer[obj][pair.Key] = pair.Value;
                                    }
                                    else
                                    {
                                        _dataContainer[obj].Add(pair.Key, pair.Value);
                                    }
                                    lock (_timeStamps)
                                    {
                                        if (!_timeStamps.Contains(pair.Key))
                                        {
                                            _timeStamps.Add(pair.Key);
                                        }
                                    }
                                } // foreach 'pair'
                            } // if
                            else
                            {
                                // A new channel gets a sorted copy of the incoming map, so the
                                // source container's map is not shared.
                                _dataContainer.Add(obj, new SortedDictionary<long, IxChannelData>(channelData));

                                foreach (KeyValuePair<long, IxChannelData> pair in channelData)
                                {
                                    lock (_timeStamps)
                                    {
                                        if (!_timeStamps.Contains(pair.Key))
                                        {
                                            _timeStamps.Add(pair.Key);
                                        }
                                    }
                                } // foreach
                            } // else
                        } // lock 'datacontainer'
                    } //if
                } // foreach
            } //if
          
        }

        /// <summary>
        /// Trim left times still outside the interval
        /// </summary>
        public bool TrimLeft( int TimestampsCount )
        {
            bool bClear = false;
            long mintime = 0;
            long maxtime = 0;
            lock (_dataContainer)
            {
                lock (_timeStamps)
                {
                    // Sorts the stamps and clears from the oldest stamp through the stamp at index
                    // TimestampsCount - 1, or through the newest stamp when fewer are present.
                    _timeStamps.Sort();
                    if (_timeStamps.Count > 0)
                    {
                        mintime = _timeStamps[0];
                        // Example: five stamps with TimestampsCount 3 give maxtime at index 2, so
                        // the three oldest are cleared; TimestampsCount 10 clears all five.
                        maxtime = _timeStamps[Math.Min(TimestampsCount, _timeStamps.Count) - 1];
                    }
                    
                    // Zero serves as the value for nothing found, so when the oldest or the chosen
                    // stamp is 0 nothing is cleared and false is returned.
                    if (mintime != 0 && maxtime != 0)
                    {
                        // clear takes both locks again; this works because C# lock is reentrant
                        // for the thread that already holds it.
                        clear(mintime, maxtime);
                        bClear = true;
                    }
                }
            }
            return bClear;
        }

        /// <summary>
        /// Trim left times still outside the interval
        /// </summary>
        public bool TrimLeft( long Left, long Delta )
        {
            bool bClear = false;
            long mintime = 0;
            long left = Left;
            lock (_timeStamps)
            {
                // Min scans the list, which may be unsorted.
                if (_timeStamps.Count > 0)  mintime = _timeStamps.Min();
            }

            // Trim left tail
            if (mintime > 0)
            {
                // Example: oldest stamp 100, Left 500 and Delta 100 clear 100 through 400
                // inclusive. With Left 150 the bound 50 is not past 100, so nothing is removed.
                if (left - Delta > mintime)
                {   // Clear only if difference is greater than delta parameter...
                    clear(mintime, left - Delta);
                }
                // True is returned whenever the container holds a positive stamp, even when
                // nothing was removed.
                bClear = true;
            }
            return bClear;
        }
        
        /// <summary>
        /// Trim times outside the interval
        /// </summary>
        public bool Trim(long Left, long Right, long Delta)
        {
            bool bClear = false;
            long left = Left;
            long right = Right;

            // Trim information out of visible time slice
            long mintime = 0;
            long maxtime = 0;

            long mintimeNumeric = 0;
            long maxtimeNumeric = 0;
            // Minimum and maximum are taken once under this lock; each clear below takes the locks
            // again on its own.
            lock (_timeStamps)
            {
                if (_timeStamps.Count > 0)
                {
                    mintime = _timeStamps.Min();
                    maxtime = _timeStamps.Max();
                }

                // The count cap applies only when a finite limit was given to the two-argument
                // constructor.
                if (_nMaxNumberTimeStamps != int.MaxValue)
                {
                    if (_timeStamps.Count > _nMaxNumberTimeStamps)
                    {
                        // Example: 50010 stamps with a limit of 50000 give numToRemove 10. The list
                        // is sorted first, and because clear() includes both ends, the range
                        // First() to element 9 removes the 10 oldest entries.
                        _timeStamps.Sort();
                        int numToRemove = _timeStamps.Count - _nMaxNumberTimeStamps;
                        maxtimeNumeric = _timeStamps.ElementAt(numToRemove - 1);
                        mintimeNumeric = _timeStamps.First();
                    }
                }
            }

            // Trim left tail
            if (mintime < left - Delta && mintime > 0)
            {
                // Left tail: everything from the oldest stamp up to left - Delta, inclusive, goes.
                // Example: Left 1000, Delta 100 and oldest stamp 800 clear 800 through 900.
                bClear = true;
                clear(mintime, left - Delta);
            }

            // Trim right tail
            if (right + Delta < maxtime)
            {
                // Right tail: everything from right + Delta to the newest stamp, inclusive, goes;
                // with Right 2000, Delta 100 and newest stamp 2300 that is 2100 through 2300.
                bClear = true;
                clear(right + Delta, maxtime);
            }

            // Trim numeric left
            if ((mintimeNumeric > 0) && (maxtimeNumeric > 0))
            {
                // Runs after the tail trims, with bounds computed before them; stamps already
                // removed are skipped because clear only touches stamps still in the list.
                clear(mintimeNumeric, maxtimeNumeric);
                bClear = true;
            }
            return bClear;
        }

        /// <summary>
        /// Total container release (GC)
        /// </summary>
        public void clear()
        {
            // Any exception is written to the trace with its stack trace, asserted, and thrown
            // again as a new Exception carrying the caught message and the caught exception's
            // inner exception.
            try
            {
                lock (_dataContainer)
                {
                    lock (_timeStamps)
                    {
                        _timeStamps.Clear();
                    }
                    lock (_channelProps)
                    {
                        _channelProps.Clear();
                    }

                    foreach (KeyValuePair<long, SortedDictionary<long, IxChannelData>> pairA in _dataContainer)
                    {
                        // Each inner map is emptied before the outer map is cleared, so a map also
                        // held elsewhere, such as one passed to the SortedDictionary overload of
                        // addChannelValue or one returned by TimeSlice, is emptied for that holder
                        // as well.
                        while (pairA.Value.Count > 0)
                        {
                            pairA.Value.Remove(pairA.Value.Keys.First());
                        }
                        pairA.Value.Clear();
                    }
                    // The last chunk is not touched here; FlushChanges is what drops it.
                    _dataContainer.Clear();
                } // lock 'datacontainer'
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Exception during cache clearing: " + e.StackTrace);
                Trace.Assert(false, e.Message);
                throw new Exception(e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// Removes the values for given ChannelId from the container
        /// </summary>
        public void clear(long ChannelId)
        {
            lock (_dataContainer)
            {
                if (_dataContainer.ContainsKey(ChannelId))
                {
                    // The inner map is emptied before removal, which also empties it for any other
                    // holder of the same object.
                    _dataContainer[ChannelId].Clear(); // remove all stamps from 'this' channel container
                    _dataContainer.Remove(ChannelId); // release 'this' channel
                }

                // The timestamp list is shared by all channels, so it is emptied only once no
                // channel remains; otherwise stamps used only by the removed channel stay listed.
                if (_dataContainer.Count == 0)
                {
                    lock (_timeStamps)
                    {
                        _timeStamps.Clear();
                    }
                }

                // The channel's flags go with it, so ChannelChanged and the other flag queries
                // return false for it afterwards.
                if (_channelProps.ContainsKey(ChannelId))
                {
                    _channelProps.Remove(ChannelId);
                }
            } // lock 'datacontainer'
        } // clear(channelId)

        /// <summary>
        /// Clears the time interval given from the container
        /// </summary>
        public void clear(long begin, long end)
        {
            lock (_dataContainer)
            {
                if ((_dataContainer.Count > 0) && (_timeStamps.Count > 0))
                {
                    // Matching stamps are collected first because removing from a List while
                    // enumerating it throws.
                    List<long> timestampsToClear = new List<long>();
                    lock (_timeStamps)
                    {

                        foreach (long item in _timeStamps)
                        {
                            // Both ends are inclusive. Example: stamps {10, 20, 30} with begin 15
                            // and end 30 remove 20 and 30.
                            if (item >= begin && item <= end)
                            {
                                timestampsToClear.Add(item);
                            }
                        }

                        foreach (long timestampToClear in timestampsToClear)
                        {
                            foreach (KeyValuePair<long, SortedDictionary<long, IxChannelData>> innerContainer in _dataContainer)
                            {
                                if (innerContainer.Value.Keys.Contains(timestampToClear))
                                {
                                    innerContainer.Value.Remove(timestampToClear);
                                }
                                // A channel whose map becomes empty keeps its key in the outer
                                // map, so ChannelIds still lists it.
                                if (innerContainer.Value.Count == 0)
                                {
                                    innerContainer.Value.Clear();
                                }
                            }
                            _timeStamps.Remove(timestampToClear);
                        } // foreach
                    } // lock 'timeStamps'
                }// if
            } // lock 'datacontainer'
        }

        /// <summary>
        /// Resets all change, right-only and initial flags. The last chunk is emptied before being
        /// dropped.
        /// </summary>
        public void FlushChanges()
        {
            // After this every flag query returns false until an add or set method marks channels
            // again.
            lock(_channelProps)
            {
                _channelProps.Clear();
            }
            
            if (_lastChunk != null)
            {
                // Emptying the chunk before dropping it also empties it for anyone still holding
                // the object LastUpdate returned.
                _lastChunk.clear();
            }

            _lastChunk = null;
        }

        /// <summary>
        /// Returns a copy of the channel data container with only requested channel's data included.
        /// </summary>
        public IxChannelDataContainer getSubSet( long ChannelId )
        {
            // The subset receives the same inner map object as this container, not a copy, because
            // the SortedDictionary overload of addChannelValue stores the reference; changes
            // through either container show in both.
            ChannelDataContainer ChannelDataContainer = new ChannelDataContainer();
            lock (_dataContainer)
            {
                if (_dataContainer.ContainsKey(ChannelId))
                {
                    SortedDictionary<long, IxChannelData> channelContainer = _dataContainer[ChannelId];
                    ChannelDataContainer.addChannelValue(ChannelId, channelContainer);
                }
            } // lock 'datacontainer'
            return ChannelDataContainer;
        }

        /// <summary>
        /// Returns a copy of the channel data container with only requested channel's data included.
        /// </summary>
        public IxChannelDataContainer getSubSet( IEnumerable<long> ChannelIds )
        {
            // Ids not present here are skipped; as with the single-channel form, the inner maps
            // are shared rather than copied.
            ChannelDataContainer ChannelDataContainer = new ChannelDataContainer();
            if (ChannelIds != null && ChannelIds.Count() > 0)
            {
                lock (_dataContainer)
                {
                    foreach (long channelId in ChannelIds)
                    {
                        if (_dataContainer.ContainsKey(channelId))
                        {
                            SortedDictionary<long, IxChannelData> channelContainer = _dataContainer[channelId];
                            ChannelDataContainer.addChannelValue(channelId, channelContainer);
                        }
                    } // foreach
                } // lock 'datacontainer'
            } // if
            return ChannelDataContainer;
        }

        /// <summary>
        /// Returns a copy of the channel data container reduced to the lower and upper specified
        /// timestamps.
        /// </summary>
        public IxChannelDataContainer getSubSet(long Min, long Max, IEnumerable<long> ChannelIds)
        {
            ChannelDataContainer ChannelDataContainer = new ChannelDataContainer();
            if (ChannelIds != null && ChannelIds.Count() > 0)
            {
                lock (_dataContainer)
                {
                    if (_dataContainer.Count > 0)
                    {
                        foreach (KeyValuePair<long, SortedDictionary<long, IxChannelData>> pair in _dataContainer)
                        {
                            // ChannelIds is searched once per stored channel, and stored channels
                            // are visited in ascending id order.
                            if (ChannelIds.Contains(pair.Key))
                            {
                                SortedDictionary<long, IxChannelData> channelDict = pair.Value;
                                foreach (KeyValuePair<long, IxChannelData> valuePair in channelDict)
                                {
                                    // Both bounds are inclusive. Each sample goes through the
                                    // single-value add, so the subset builds its own maps and
                                    // records its own timestamps, keyed by the sample's Id and
                                    // Time.
                                    if (valuePair.Key >= Min && valuePair.Key <= Max)
                                        ChannelDataContainer.addChannelValue(valuePair.Value);
                                }
                            }
                        } // foreach
                    } // if _dataContainer has values
                } // lock _dataContainer
            } // if ChannelIds != null
            return ChannelDataContainer;
        } // getSubSet()

        public SortedDictionary<long, IxChannelData> CloneTimeSlice(long ChannelId)
        {
            SortedDictionary<long, IxChannelData> result = new SortedDictionary<long, IxChannelData>();
            lock (_dataContainer)
            {
                if (_dataContainer.ContainsKey(ChannelId))
                {
                    SortedDictionary<long, IxChannelData> temp = _dataContainer[ChannelId];
                    foreach (KeyValuePair<long, IxChannelData> pair in temp)
                    {
                        // Each value is replaced by the result of its Clone method and the
                        // returned map is new, so callers can change the map without touching the
                        // container's own.
                        result.Add(pair.Key, (IxChannelData)pair.Value.Clone());
                    }
                }
            } // lock 'datacontainer'
            return result;
        }

        /// <summary>
        /// Realtime is stored as the RightDataOnly flag; a channel without an entry gets a new one
        /// with Changed also set true.
        /// </summary>
        public void setRightDataFlag(long ChannelId, bool Realtime)
        {
            lock (_channelProps)
            {
                if (_channelProps.ContainsKey(ChannelId))
                {
                    _channelProps[ChannelId].RightDataOnly = Realtime;
                }
                else
                {
                    ChannelProperties properties = new ChannelProperties();
                    properties.Changed = true;
                    properties.RightDataOnly = Realtime;
                    properties.AllDataInitial = false;
                    _channelProps.Add(ChannelId, properties);
                }
            }
        }

        /// <summary>
        /// If true, data container contains full dimension of data
        /// </summary>
        public void setAllDataInitial(long channelId, bool init)
        {
            // A channel without an entry gets a new one with Changed set true and RightDataOnly
            // false.
            lock (_channelProps)
            {
                if (_channelProps.ContainsKey(channelId))
                {
                    _channelProps[channelId].AllDataInitial = init;
                }
                else
                {
                    ChannelProperties properties = new ChannelProperties();
                    properties.Changed = true;
                    properties.RightDataOnly = false;
                    properties.AllDataInitial = init;
                    _channelProps.Add(channelId, properties);
                }
            }
        }

        /// <summary>
        /// Marks the given channel as changed.
        /// </summary>
        public void setChannelChanged( long ChannelId )
        {
            // Existing entries keep their other flags; a new entry starts with both other flags
            // false.
            lock (_channelProps)
            {
                if (_channelProps.ContainsKey(ChannelId))
                {
                    _channelProps[ChannelId].Changed = true;
                }
                else
                {
                    ChannelProperties properties = new ChannelProperties();
                    properties.Changed = true;
                    properties.RightDataOnly = false;
                    properties.AllDataInitial = false;
                    _channelProps.Add(ChannelId, properties);
                }
            }
        }
    

        #endregion

        #region Private methods 

        /// <summary>
        /// Copies each channel of the given container into the last chunk through the IDictionary
        /// overload of addChannelValue; when no last chunk exists nothing happens.
        /// </summary>
        private void appendOnLastChunk( IxChannelDataContainer container )
        {
            if( _lastChunk != null )
            {
                foreach (long channelId in container.ChannelIds())
                {
                    _lastChunk.addChannelValue(channelId, container.TimeSlice(channelId));
                }
            }
        }

        #endregion
    }
}
