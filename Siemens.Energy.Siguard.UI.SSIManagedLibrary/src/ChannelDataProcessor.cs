/*
 * Applies per-channel processing to ChannelDataContainer samples before and after they reach the
 * display buffer. It handles three things: dynamic limits that set or clear violation bits in a
 * sample's State, formulas computed from parameter channels, and a reference phasor whose angle is
 * subtracted from the other phasors. Limits are kept per channel id and formulas per output
 * channel id, in dictionaries shared across calls. PreProcessContainer stamps limit bits and
 * shifts angles on incoming data, and PostProcessContainer brings the buffer and the incoming
 * container onto the same reference. setRightDataFlagForFormulas and ProcessFormulas then decide
 * which formula outputs are valid and append newly computed values to the buffer.
 * SetReferencePhasor undoes the previous reference shift before applying a new one, using
 * _RefChannelId and _addReferencePhasor as the shared reference state.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class ChannelDataProcessor
    {
        /// <summary>
        /// Formulas keyed by the id each formula reports through ChannelId(); AddFormula keeps the
        /// first formula for an id and ignores later ones.
        /// </summary>
        private Dictionary<long, IxFormula> _Formulas = new Dictionary<long, IxFormula>();
        /// <summary>
        /// Limits per channel id; when filled through AddDynamicLimit a list holds one object per
        /// limit Type, because a second limit of the same Type only copies its Value and Enabled
        /// into the object already stored.
        /// </summary>
        private Dictionary<long, List<ILimitData>> _DynamicLimits = new Dictionary<long, List<ILimitData>>();
        /// <summary>
        /// Channel whose angle is the reference; only used while _addReferencePhasor is true.
        /// </summary>
        private long _RefChannelId;
        private bool _addReferencePhasor;
        /// <summary>
        /// Channel id under which a copy of the reference channel's samples is stored in a
        /// container, so reference angles per timestamp stay readable after the reference channel's
        /// own samples have been shifted.
        /// </summary>
        private long _refSubChannelId = 989898L;

        public ChannelDataProcessor(IxSsiManagedFactory SSIFactory)
        {

        }

        /// <summary>
        /// Drops all limits and formulas; the reference phasor setting is kept.
        /// </summary>
        public void Clear()
        {
            _DynamicLimits.Clear();
            _Formulas.Clear();
        }

        /// <summary>
        /// If a reference was active, its shift is undone in Container and its id is returned,
        /// otherwise 0 is returned; then, when active is true, Container's phasors are shifted
        /// against RefId. The undo must run before _RefChannelId is overwritten, because it needs
        /// the old id to find the samples tagged with it.
        /// </summary>
        public long SetReferencePhasor(long RefId, bool active, ref ChannelDataContainer Container)
        {
            long OldRefChannelId = 0;

            if (_addReferencePhasor)
            {
                removeOldReferencePhasor(Container, _RefChannelId);
                OldRefChannelId = _RefChannelId;
            }

            _RefChannelId = RefId;
            _addReferencePhasor = active;

            if (_addReferencePhasor)
            {
                addReferencePhasor(Container, _RefChannelId);
            }

            return OldRefChannelId;

        }

        /// <summary>
        /// Returns a new list, so adding or removing entries in it leaves the stored list
        /// unchanged; an unknown channel gives an empty list.
        /// </summary>
        public List<ILimitData> DynamicLimits(long ChannelId)
        {
            if (_DynamicLimits.ContainsKey(ChannelId))
                return _DynamicLimits[ChannelId].ToList();
            return new List<ILimitData>();
        }

        /// <summary>
        /// Updates in place when the channel already has a limit of the same Type; e.g. a stored
        /// LOW_1 at 10 and a new disabled LOW_1 at 12 leave one LOW_1 at 12, disabled, and nothing
        /// is added.
        /// </summary>
        public void AddDynamicLimit(long ChannelId, ILimitData LimitData)
        {
            if (_DynamicLimits.ContainsKey(ChannelId))
            {
                foreach (var item in _DynamicLimits[ChannelId])
                {
                    if (item.Type == LimitData.Type)
                    {
                        item.Value = LimitData.Value;
                        item.Enabled = LimitData.Enabled;
                        return;
                    }
                }

                _DynamicLimits[ChannelId].Add(LimitData);
            }
            else
            {
                // First limit for this channel starts its list.
                List<ILimitData> TimeSlice = new List<ILimitData>();
                TimeSlice.Add(LimitData);
                _DynamicLimits.Add(ChannelId, TimeSlice);
            }
        }

        /// <summary>
        /// Removes each listed limit found for the channel, using the list's equality for
        /// ILimitData; entries not found are skipped. An emptied list stays in _DynamicLimits, so
        /// only RemoveDynamicLimit(ChannelId) deletes the key.
        /// </summary>
        public void RemoveDynamicLimit(long ChannelId, List<ILimitData> LimitData)
        {
            foreach (ILimitData item in LimitData)
            {
                if (_DynamicLimits.ContainsKey(ChannelId) && _DynamicLimits[ChannelId].Contains(item))
                {
                    _DynamicLimits[ChannelId].Remove(item);
                }
            }
        }

        public void RemoveDynamicLimit(long ChannelId, ILimitData LimitData)
        {
            if (_DynamicLimits.ContainsKey(ChannelId) && _DynamicLimits[ChannelId].Contains(LimitData))
            {
                _DynamicLimits[ChannelId].Remove(LimitData);
            }
        }

        /// <summary>
        /// Deletes every limit of the channel together with its key.
        /// </summary>
        public void RemoveDynamicLimit(long ChannelId)
        {
            if (_DynamicLimits.ContainsKey(ChannelId))
            {
                _DynamicLimits.Remove(ChannelId);
            }
        }

        /// <summary>
        /// Aligns the reference shift between buffer (data already held) and container (incoming
        /// data), and does nothing while no reference is active. If buffer lacks the reference
        /// channel, the container's reference copy shifts buffer's unshifted phasors at matching
        /// timestamps and is then added to buffer. Otherwise buffer's reference copy shifts the
        /// container's phasor channels that buffer does not hold yet.
        /// </summary>
        public void PostProcessContainer(ChannelDataContainer buffer, ChannelDataContainer container)
        {
            if (_addReferencePhasor)
            {
                if (!buffer.ChannelIds().Contains(_RefChannelId))
                {
                    // The copy made by addReferencePhasor in PreProcessContainer; null or empty
                    // means there is no reference data to apply.
                    SortedDictionary<long, IxChannelData> RefPhasorTimeSlice = container.CloneTimeSlice(_refSubChannelId);
                    if (RefPhasorTimeSlice != null && RefPhasorTimeSlice.Count > 0)
                    {
                        foreach (var RefPhasorValue in RefPhasorTimeSlice)
                        {
                            // Example: reference angle 30 at time t and a buffer phasor at 50 with
                            // RefPhasorId -1 at t give 20, tagged with _RefChannelId.
                            IDictionary<long, IxChannelData> PhasorTimeSlice = buffer.Values(RefPhasorValue.Key);
                            foreach (var PhasorValue in PhasorTimeSlice)
                            {
                                // A RefPhasorId of -1 marks an unshifted angle, so each phasor
                                // is shifted at most once.
                                if (PhasorValue.Value.Type == eChannelDataType.Phasor && PhasorValue.Value.RefPhasorId == -1)
                                {
                                    PhasorValue.Value.Angle = PhasorValue.Value.Angle - RefPhasorValue.Value.Angle;
                                    PhasorValue.Value.RefPhasorId = _RefChannelId;
                                }
                            }
                        }
                        // Stores the reference copy in buffer under _refSubChannelId, where the
                        // other branch reads it through buffer.CloneTimeSlice.
                        buffer.addChannelValue(_refSubChannelId, RefPhasorTimeSlice);
                    }                    
                }
                else
                {
                    // Timestamps of the container that buffer's copy lacks are left unshifted.
                    IDictionary<long, IxChannelData> RefPhasorTimeSlice = buffer.CloneTimeSlice(_refSubChannelId);
                    if (RefPhasorTimeSlice != null && RefPhasorTimeSlice.Count > 0)
                    {
                        IEnumerable<long> ChannelIds = container.ChannelIds();
                        foreach (long ChannelId in ChannelIds)
                        {
                            // Skips the copy channel itself and channels buffer already holds, and
                            // takes only channels whose latest value is a phasor; marking the
                            // channel changed makes ProcessFormulas recompute formulas that read
                            // it.
                            if (ChannelId != _refSubChannelId && 
                                !buffer.ChannelIds().Contains(ChannelId) && 
                                container.LastValue(ChannelId).Type == eChannelDataType.Phasor)
                            {
                                container.setChannelChanged(ChannelId);
                                IDictionary<long, IxChannelData> PhasorTimeSlice = container.TimeSlice(ChannelId);
                                foreach (var item in PhasorTimeSlice)
                                {
                                    if (RefPhasorTimeSlice.ContainsKey(item.Key) && item.Value.RefPhasorId == -1)
                                    {
                                        item.Value.Angle = item.Value.Angle - RefPhasorTimeSlice[item.Key].Angle;
                                        item.Value.RefPhasorId = _RefChannelId;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Under a lock on _DynamicLimits, first adds the reference copy and shifts phasors in
        /// container, then checks each sample of each timestamp against the limits of its channel.
        /// Samples of channels without limits are left as they are.
        /// </summary>
        public void PreProcessContainer(ChannelDataContainer container)
        {
            if (_DynamicLimits.Count == 0 && !_addReferencePhasor)
            {
                return;
            }

            lock (_DynamicLimits)
            {
                if ( _addReferencePhasor )
                {
                    addReferencePhasor(container, _RefChannelId);
                }

                IEnumerable<long> TimeStamps = container.TimeStamps();
                foreach (var item in TimeStamps)
                {
                    IDictionary<long, IxChannelData> TimeSlice = container.Values(item);
                    foreach (var dataItem in TimeSlice)
                    {
                        if (_DynamicLimits.ContainsKey(dataItem.Key))
                        {
                            processDynamicLimit(dataItem.Value, _DynamicLimits[dataItem.Key]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each formula, sets the right-data flag of its output channel in container. The flag
        /// becomes true at the first parameter found in buffer and turns false, ending the loop, at
        /// the first such parameter whose ChannelUpdateRight is false. Parameters absent from
        /// buffer leave the flag untouched. Example: parameters A and B both in buffer, A right and
        /// B not, give true after A and false at B.
        /// </summary>
        public void setRightDataFlagForFormulas(ChannelDataContainer buffer, ChannelDataContainer container)
        {
            if (_Formulas.Count > 0 && container.TimeStamps().Count() > 0)
            {
                lock (buffer)
                {
                    foreach (KeyValuePair<long, IxFormula> formula in _Formulas)
                    {
                        foreach (long ChannelId in formula.Value.ParameterChannelIds())
                        {
                            if (buffer.ChannelIds().Contains(ChannelId))
                            {
                                container.setRightDataFlag(formula.Key, true);
                                if (!container.ChannelUpdateRight(ChannelId))
                                {
                                    container.setRightDataFlag(formula.Key, false);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes formulas whose inputs changed in classCContainer and appends the results to
        /// buffer. Each changed parameter adds its buffer timestamps to TimeList without
        /// duplicates. TimeList is declared outside the formula loop, so it accumulates across
        /// formulas, and a later formula is invoked with the timestamps gathered for earlier ones
        /// as well.
        /// </summary>
        public void ProcessFormulas(ChannelDataContainer buffer, ChannelDataContainer classCContainer)
        {
            List<long> TimeList = new List<long>();

            if (classCContainer != null && classCContainer.TimeStamps().Count() > 0 && _Formulas.Count > 0)
            {
                lock (_Formulas)
                {
                    // Check for each formula, if the input changes and the inputs and output 
                    // are in the container
                    foreach (KeyValuePair<long, IxFormula> formula in _Formulas)
                    {
                        bool linkedChannelChanged = false;
                        foreach (long ChannelId in formula.Value.ParameterChannelIds())
                        {
                            if (classCContainer.ChannelChanged(ChannelId))
                            {
                                linkedChannelChanged = true;
                                foreach (long time in buffer.TimeSlice(ChannelId).Keys)
                                {
                                    if (!TimeList.Contains(time))
                                    {
                                        TimeList.Add(time);
                                    }
                                }
                            }

                            // A parameter missing from classCContainer cancels the formula even if
                            // earlier parameters changed; timestamps already added stay in
                            // TimeList.
                            if (!classCContainer.ChannelIds().Contains(ChannelId))
                            {
                                linkedChannelChanged = false;
                                break;
                            }
                        }

                        if (linkedChannelChanged)
                        {
                            // A null or empty result adds nothing to buffer.
                            IDictionary<long, IxChannelData> refCh = formula.Value.Invoke(TimeList, classCContainer);
                            if (refCh != null && refCh.Count > 0)
                            {
                                buffer.addChannelValues(refCh.Values);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers the formula under its ChannelId() unless one is already registered for that
        /// id; returns true in both cases.
        /// </summary>
        public bool AddFormula(IxFormula formula)
        {
            lock (_Formulas)
            {
                if (!_Formulas.ContainsKey(formula.ChannelId()))
                {
                    _Formulas.Add(formula.ChannelId(), formula);
                }
            }

            return true;
        }

        public void RemoveFormula(long ChannelId)
        {
            lock (_Formulas)
            {
                if (_Formulas.ContainsKey(ChannelId))
                {
                    _Formulas.Remove(ChannelId);
                }
            }
        }

        /// <summary>
        /// Copies the reference channel's samples to _refSubChannelId, then subtracts the reference
        /// angle at the same timestamp from each unshifted (RefPhasorId -1) sample of every phasor
        /// channel and tags it with RefChannelId. The copy is taken before the loop because the
        /// reference channel is a phasor too and is shifted in place; e.g. reference 30 and phasor
        /// 50 at t become 0 and 20. Nothing happens if the reference channel has no samples in
        /// Container.
        /// </summary>
        private void addReferencePhasor(ChannelDataContainer Container, long RefChannelId)
        {
            IDictionary<long, IxChannelData> RefPhasorTimeSlice = Container.CloneTimeSlice(RefChannelId);
            if (RefPhasorTimeSlice != null && RefPhasorTimeSlice.Count > 0)
            {
                Container.addChannelValue(_refSubChannelId, RefPhasorTimeSlice);

                IEnumerable<long> ChannelIds = Container.ChannelIds();
                foreach (var ChannelId in ChannelIds)
                {
                    // The latest sample alone decides whether a channel is treated as a phasor;
                    // its older samples are then shifted without a type check.
                    if (ChannelId != _refSubChannelId &&
                        Container.LastValue(ChannelId).Type == eChannelDataType.Phasor)
                    {
                        Container.setChannelChanged(ChannelId);
                        IDictionary<long, IxChannelData> PhasorTimeSlice = Container.TimeSlice(ChannelId);
                        foreach (var item in PhasorTimeSlice)
                        {
                            if (RefPhasorTimeSlice.ContainsKey(item.Key) && item.Value.RefPhasorId == -1)
                            {
                                item.Value.Angle = item.Value.Angle - RefPhasorTimeSlice[item.Key].Angle;
                                item.Value.RefPhasorId = RefChannelId;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses addReferencePhasor with the stored copy: samples tagged with OldRefChannelId
        /// get the reference angle added back, e.g. 20 + 30 = 50, and their tag reset to -1.
        /// Samples tagged with another id are left as they are. Nothing happens if the copy channel
        /// is empty or absent.
        /// </summary>
        private void removeOldReferencePhasor(ChannelDataContainer Container, long OldRefChannelId)
        {
            IDictionary<long, IxChannelData> OldRefPhasorTimeSlice = Container.TimeSlice(_refSubChannelId);
            if (OldRefPhasorTimeSlice != null && OldRefPhasorTimeSlice.Count > 0)
            {
                IEnumerable<long> ChannelIds = Container.ChannelIds();
                foreach (var ChannelId in ChannelIds)
                {
                    Container.setRightDataFlag(ChannelId, false); //put all buffer data to "WRONG" for reference phasor correction 

                    if (Container.LastValue(ChannelId).Type == eChannelDataType.Phasor)
                    {
                        Container.setChannelChanged(ChannelId);
                        IDictionary<long, IxChannelData> PhasorTimeSlice = Container.TimeSlice(ChannelId);
                        foreach (var item in PhasorTimeSlice)
                        {
                            if (OldRefPhasorTimeSlice.ContainsKey(item.Key) && item.Value.RefPhasorId == OldRefChannelId)
                            {
                                item.Value.Angle = item.Value.Angle + OldRefPhasorTimeSlice[item.Key].Angle; ;
                                item.Value.RefPhasorId = -1;
                            }
                        }
                    }
                }
                Container.clear(_refSubChannelId); //delete virtual reference phasor channel
            }
        }

        /// <summary>
        /// For each limit of the channel: when enabled, a value below the limit sets that limit's
        /// Violated and Active bits if it is a LOW type, and a value above sets them if it is a
        /// HIGH type. A value equal to the limit or on the other side changes nothing, so bits set
        /// earlier are not cleared here. When disabled, both bits of the limit's type are cleared
        /// whatever the value. Example: enabled LOW_1 at 10 with value 8 sets LimitLow1Violated and
        /// LimitLow1Active, and value 12 leaves State unchanged.
        /// </summary>
        private void processDynamicLimit(IxChannelData value, List<ILimitData> limits)
        {
            foreach (ILimitData limit in limits)
            {
                if (limit.Enabled)
                {
                    if (value.Value < limit.Value)
                    {
                        if (limit.Type == eLimitType.LOW_1)
                        {
                            long lowlimitavg = createBit(eChannelDataBits.LimitLow1Violated);
                            long lowlimitactive = createBit(eChannelDataBits.LimitLow1Active);
                            value.State |= lowlimitactive;
                            value.State |= lowlimitavg;
                        }
                        else if (limit.Type == eLimitType.LOW_2)
                        {
                            long lowlimitavg = createBit(eChannelDataBits.LimitLow2Violated);
                            long lowlimitactive = createBit(eChannelDataBits.LimitLow2Active);
                            value.State |= lowlimitavg;
                            value.State |= lowlimitactive;
                        }
                        else if (limit.Type == eLimitType.LOW_3)
                        {
                            long lowlimitavg = createBit(eChannelDataBits.LimitLow3Violated);
                            long lowlimitactive = createBit(eChannelDataBits.LimitLow3Active);
                            value.State |= lowlimitavg;
                            value.State |= lowlimitactive;
                        }
                    }
                    else if (value.Value > limit.Value)
                    {
                        if (limit.Type == eLimitType.HIGH_3)
                        {
                            long highlimitavg = createBit(eChannelDataBits.LimitHigh3Violated);
                            long highlimitactive = createBit(eChannelDataBits.LimitHigh3Active);
                            value.State |= highlimitavg;
                            value.State |= highlimitactive;
                        }
                        else if (limit.Type == eLimitType.HIGH_2)
                        {
                            long highlimitavg = createBit(eChannelDataBits.LimitHigh2Violated);
                            long highlimitactive = createBit(eChannelDataBits.LimitHigh2Active);
                            value.State |= highlimitavg;
                            value.State |= highlimitactive;
                        }
                        else if (limit.Type == eLimitType.HIGH_1)
                        {
                            long highlimitavg = createBit(eChannelDataBits.LimitHigh1Violated);
                            long highlimitactive = createBit(eChannelDataBits.LimitHigh1Active);
                            value.State |= highlimitavg;
                            value.State |= highlimitactive;
                        }
                    }
                }
                else
                {
                    if (limit.Type == eLimitType.LOW_1)
                    {
                        long lowlimitactive = createBit(eChannelDataBits.LimitLow1Active);
                        long lowlimitavg = createBit(eChannelDataBits.LimitLow1Violated);
                        value.State &= ~lowlimitactive;
                        value.State &= ~lowlimitavg;
                    }
                    else if (limit.Type == eLimitType.LOW_2)
                    {
                        long lowlimitactive = createBit(eChannelDataBits.LimitLow2Active);
                        long lowlimitavg = createBit(eChannelDataBits.LimitLow2Violated);
                        value.State &= ~lowlimitactive;
                        value.State &= ~lowlimitavg;
                    }
                    else if (limit.Type == eLimitType.LOW_3)
                    {
                        long lowlimitactive = createBit(eChannelDataBits.LimitLow3Active);
                        long lowlimitavg = createBit(eChannelDataBits.LimitLow3Violated);
                        value.State &= ~lowlimitactive;
                        value.State &= ~lowlimitavg;
                    }
                    else if (limit.Type == eLimitType.HIGH_1)
                    {
                        long highlimitactive = createBit(eChannelDataBits.LimitHigh1Active);
                        long highlimitavg = createBit(eChannelDataBits.LimitHigh1Violated);
                        value.State &= ~highlimitactive;
                        value.State &= ~highlimitavg;
                    }
                    else if (limit.Type == eLimitType.HIGH_2)
                    {
                        long highlimitactive = createBit(eChannelDataBits.LimitHigh2Active);
                        long highlimitavg = createBit(eChannelDataBits.LimitHigh2Violated);
                        value.State &= ~highlimitactive;
                        value.State &= ~highlimitavg;
                    }
                    else if (limit.Type == eLimitType.HIGH_3)
                    {
                        long highlimitactive = createBit(eChannelDataBits.LimitHigh3Active);
                        long highlimitavg = createBit(eChannelDataBits.LimitHigh3Violated);
                        value.State &= ~highlimitactive;
                        value.State &= ~highlimitavg;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a bit index into its mask, 2 to the power of the enum value; e.g. index 3 gives 8.
        /// Math.Pow computes in double, which gives exact powers of two for indices 0 through 62.
        /// </summary>
        private long createBit(eChannelDataBits bit)
        {
            int index = (int)bit;
            long number = (long)Math.Pow(2, index);
            return number;
        }
    }
}
