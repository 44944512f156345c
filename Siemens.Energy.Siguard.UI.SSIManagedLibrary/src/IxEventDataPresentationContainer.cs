using System.Collections.Generic;
using System.Linq;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// <para>This event data container holds event data structures to store or display events on clients.</para>
    /// <para>There are additional attributes which marks a source data event container as add or delete container in relation to a given source container.</para>
    /// </summary>
    public interface IxEventDataPresentationContainer
    {
        // event getter
        // these attributes provide the ready to use event containers
        /// <summary>
        /// Used to provide all current events from the cache to user interface client
        /// </summary>
        IxEventDataContainer AllEvents { get; }
        /// <summary>
        /// Used to provide all new events from the server to user interface client
        /// </summary>
        IxEventDataContainer AddEvents { get; }
        /// <summary>
        /// Used to provide all expired events from user interface client
        /// </summary>
        IxEventDataContainer DelEvents { get; }
        // timestamps of last update
        /// <summary>
        /// Used to mark up the reception time of the current update operation on user interface client
        /// </summary>
        long LastUpdate { get; }

        // time boarders of the event data container
        /// <summary>
        /// Gets the maximum timestamp from event id = 0, used mostly for remove by client date operation
        /// </summary>
        long MaxTime { get; }
        /// <summary>
        /// Gets the minimum timestamp from event id = max id, used mostly for remove by client date operation
        /// </summary>
        long MinTime { get; }
        // access to the time range values
        /// <summary>
        /// gets the time range list of available periods for events which deleted outside the presentation container 
        /// </summary>
        IEnumerable<TimeRange> DeleteTimeRange { get; }
        /// <summary>
        /// Count is long here while IxEventDataContainer.Count is int.
        /// </summary>
        long Count { get; }
    }
}
