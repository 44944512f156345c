using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// <para>Interface to channel data container.</para>
    /// <para>This channel data container holds a list of values for channels. The
    /// list is a two dimensional structure which maps a timestamps and channel ids
    /// to a value.</para>
    /// </summary>
    public interface IxChannelDataContainer
    {
        /// <summary>
        /// Method returns an enumerable to the stored timestamps.
        /// </summary>
        IEnumerable<long> TimeStamps();

        /// <summary>
        /// Method returns an enumberable to the stored channel ids.
        /// </summary>
        IEnumerable<long> ChannelIds();

        /// <summary>
        /// Method returns true if channel with channel id was changed.
        /// </summary>
        /// <param name="ChannelId">Unique id of the channel.</param>
        bool ChannelChanged(long ChannelId);

        /// <summary>
        /// Method returns true if channel with channel id was changed right hand side only.
        /// </summary>
        /// <param name="ChannelId">Unique id of the channel.</param>
        bool ChannelUpdateRight(long ChannelId);

        /// <summary>
        /// Method returns true if channel with channel id was changed whole time frame.
        /// </summary>
        /// <param name="ChannelId">Unique id of the channel.</param>
        bool ChannelUpdateAll(long ChannelId);

        /// <summary>
        /// Measurement access.
        /// </summary>
        /// <param name="ChannelId">Id of the channel.</param>
        /// <param name="timestamp">Timestamp of the channel value</param>
        /// <returns>Successful</returns>
        IxChannelData Value(long ChannelId, long timestamp);

        /// <summary>
        /// Measurement access to the last value, which belongs to the channel.
        /// </summary>
        /// <param name="ChannelId">Id of the channel.</param>
        /// <returns>Last value for this channel id.</returns>
        IxChannelData LastValue(long ChannelId);

        /// <summary>
        /// Method returns the available (sub) values for a timestamp within the time range.
        /// </summary>
        /// <param name="timestamp">A tick conform to the timestamps of the container</param>
        /// <returns>A  vector of chaneld values.</returns>
        IDictionary<long, IxChannelData> Values(long timestamp);

        /// <summary>
        /// Method returns the available (sub) values for all timestamps of a channel Id within the time range.
        /// </summary>
        /// <param name="ChannelId"></param>
        /// <returns>A vector of channel values.</returns>
        IDictionary<long, IxChannelData> TimeSlice(long ChannelId);
        /// <summary>
        /// The same slice keyed by seconds since 1970 as a double, as in IxChannelData.dTime.
        /// </summary>
        IDictionary<double, IxChannelData> dTimeSlice(long ChannelId);

        /// <summary>
        /// Provides the name of the channel data provider.
        /// </summary>
        string ChannelDataProviderName { get; }

        /// <summary>
        /// Provides the cycletime of the data source.
        /// </summary>
        long CycleTime { get; }

        /// <summary>
        /// Provides the time of the newest data point within the collection.
        /// </summary>
        long MaxTime { get; }

        /// <summary>
        /// Provides the time of the oldest data point within the collection.
        /// </summary>
        long MinTime { get; }

        /// <summary>
        /// Method returns next best time for a given timestamp. This is needed for analog/digital to
        /// phasor to phasor value conversions.
        /// </summary>
        /// <param name="Time">timestamp to look for best available data timestamp</param>
        /// <returns>best available data timestamp for given time point</returns>
        long NextBestTime(long Time);

        /// <summary>
        /// Method returns next newer timestamp for a given timestamp. If timestamp is empty
        /// or no newer timestamp is available function returns the given value.
        /// </summary>
        /// <param name="time">timestamp to look for next newer timestamp</param>
        /// <returns>available data timestamp for given time point</returns>
        long NextNewerTime(long time);

        /// <summary>
        /// Provides the newest available measurements as channel data container type. If data is available
        /// TimeStamps will contain one entry. If no data is available, the TimeStamp vector will be empty.
        /// </summary>
        /// <returns>One timestamp and ChannelData point pair maximum - as container to prepare construction of formula values</returns>
        IxChannelDataContainer LastUpdate();

        /// <summary>
        /// Destroyes all stored channel data within this container
        /// </summary>
        void clear();
    } // public interface IxChannelDataContainer
} // namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
