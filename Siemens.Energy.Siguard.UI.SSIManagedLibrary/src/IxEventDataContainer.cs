using System.Collections.Generic;
using System.Linq;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// <para>Interface to value data container.</para>
    /// <para>This channel data container holds a list of events</para>
    /// </summary>
    public interface IxEventDataContainer
    {

        /// <summary>
        /// Provides the time range which is available in the container
        /// </summary>
        long MaxTime { get; }
        /// <summary>
        /// Oldest event time, the counterpart of MaxTime.
        /// </summary>
        long MinTime { get; }

        /// <summary>
        /// Provides the amount of contained events
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets a part of the existing container which is located within the time frame of the input variable
        /// </summary>
        /// <param name="range">Time range for sub container</param>
        /// <returns>Sub container for the given time frame</returns>
        IxEventDataContainer GetSubSet(TimeRange range);

        /// <summary>
        /// Implement the difference between to event containers on argument basis as a new event container.
        /// The intersection in.Delta(out) is not implemented because it makes no sense on missing timestamps.
        /// </summary>
        /// <param name="otherContainer">the container to calculate the delta to</param>
        /// <returns>the event container with the difference events</returns>
        IxEventDataContainer Delta(IxEventDataContainer otherContainer);

        /// <summary>
        /// Checks if the instance container is equal to other container in context
        /// </summary>
        /// <param name="otherContainer">the container to compare with</param>
        /// <returns>true if both containers are equal, false if not</returns>
        bool EqualContainer(IxEventDataContainer otherContainer);

        /// <summary>
        /// Provides a dictionary with all events with time as key and a vector of events as selection
        /// </summary>
        SortedDictionary<long, List<IxEventData>> Events();

        /// <summary>
        /// Provides a vector of events which are happened at the given time point
        /// </summary>
        /// <param name="Time">Time point to search for events</param>
        /// <returns>A vector of events which happened at the given time point</returns>
        IEnumerable<IxEventData> Events(long Time);

        /// <summary>
        /// Provides event information at the given row
        /// </summary>
        /// <param name="Row">Row of an event</param>
        /// <returns>the event object at the given index</returns>
        IxEventData Event(int Row);

        /// <summary>
        /// Provides an enumerable which is accessible from the latest event to the oldest event
        /// </summary>
        /// <returns>an enumerable from latest to the oklest event</returns>
        IEnumerable<IxEventData> EventsBackwards();
        /// <summary>
        /// Provides an enumeable of all available timestamps
        /// </summary>
        /// <returns>an enumerable with all available timestamp values</returns>
        IEnumerable<long> TimeStamps();
        /// <summary>
        /// Clears all the stored events
        /// </summary>
        void Clear();
        /// <summary>
        /// Create a new instance of the object an copies all informations into the new object, no lose of data conversion used
        /// </summary>
        /// <returns>the new instance of the container</returns>
        IxEventDataContainer Clone();
    }
}
