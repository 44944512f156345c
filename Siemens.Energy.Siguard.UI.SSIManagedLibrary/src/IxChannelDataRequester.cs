using System.Collections.Generic;
using System.Linq;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// <para>Interface for channel data requests.</para>
    /// <para>This interface provides mechanisms to poll and subscribe actual
    /// process data.</para>
    /// </summary>
    public interface IxChannelDataRequester
    {
        /// <summary>
        /// Writes the actual process data to the callback. This method does not create a subscription.
        /// </summary>
        /// <param name="TimeFrom">Start of time frame. Mind: This is expected as native time system time representation (10MIO, UTC).</param>
        /// <param name="TimeTo">End of time frame.  Mind: This is expected as native time system time representation (10MIO, UTC).</param>
        /// <param name="Resolution">0 => all data available. >0 => cycle of requested data in ticks or negative number of requested data. </param>
        /// <returns></returns>
        long Start(long TimeFrom, long TimeTo, long Resolution);

        /// <summary>
        /// <para>Writes the actual process data to the callback. This method does not create a subscription.</para>
        /// <para>After a disconnection of the SSI this request will be automatically repeated for PermanentId != NotAvailable</para>
		/// <para>If PermanentId=NotAvailable the function Start() with three parameters will be used.</para>
		/// <para>The PermanentId of SSI request will be assigned to the id from Add() method.</para>
        /// </summary>
        /// <param name="TimeFrom">Start of time frame. Mind: This is expected as native time system (10MIO, UTC).</param>
        /// <param name="TimeTo">End of time frame. Mind: This is expected as native time system (10MIO, UTC).</param>
        /// <param name="Resolution">0 => all data available. >0 => cycle of requested data in ticks or negative number of requested data. </param>
        /// <param name="PermanentId">identifier from 0 to 78 to identify the taks independent from SSI session.</param>
        /// <returns></returns>
        long Start(long TimeFrom, long TimeTo, long Resolution, int PermanentId);

        /// <summary>
        /// Method stops the streaming subscription.
        /// </summary>
        void Stop();

        /// <summary>
        /// <para>Adds one ore multiple channels to the actual process data subscription</para>
        /// <para>The data are delivered to callback after next check of the database. Be aware, that the cycletime of the process
        /// archive might reduce the maximum update frequency.</para>
        /// <para>After a disconnection of the SSI this request will be automatically repeated for PermanentId != NotAvailable</para>
		/// <para>If PermanentId = NotAvailable the function Add with two parameters will be used.</para>
		/// <para>The PermanentId of SSI request will be assigned to the id from Add() method.</para>
        /// </summary>
        /// <param name="ChannelIds">List of channel ids to add read.</param>
        /// <param name="ChannelOptions">List of the channel options for each channel id.</param>
        /// <param name="TimeFrom">Start of time frame. Mind: This is expected as native time system time representation (10MIO, UTC).</param>
        /// <param name="TimeTo">End of time frame. Mind: This is expected as native time system time representation (10MIO, UTC).</param>
        /// <param name="PermanentId">identifier from 0 to 78 to identify the taks independent from SSI session.</param>
        /// <returns></returns>
        long Add(List<long> ChannelIds, List<int> ChannelOptions, long TimeFrom, long TimeTo, int PermanentId);
        /// <summary>
        /// Add overloads without a time frame or PermanentId are not repeated after a reconnect.
        /// </summary>
        long Add(List<long> ChannelIds, List<int> ChannelOptions);

        /// <summary>
        /// Single-channel forms of the list overloads above.
        /// </summary>
        long Add(long ChannelId, int ChannelOptions, long TimeFrom, long TimeTo, int PermanentId);
        long Add(long ChannelId, int ChannelOptions);

        /// <summary>
        /// Removes the channel with the given channel id from the subscription.
        /// </summary>
        /// <param name="ChannelId">Channel id</param>
        /// <returns>Error code of the library</returns>
        long Remove(long ChannelId);

        /// <summary>
        /// Removes all channels with the given channel ids from the subscription.
        /// </summary>
        /// <param name="ChannelIds">List of Channel ids</param>
        /// <returns></returns>
        long Remove(List<long> ChannelIds);

        /// <summary>
        /// Implements service which retrieves the server time.
        /// </summary>
        /// <returns>Server time in ticks.</returns>
        long ServerTime();

        /// <summary>
        /// Clears all the values.
        /// </summary>
        void Clear();
		
        /// <summary>
        /// Set a ChannelData request's object callback interface instance
        /// </summary>
        /// <param name="callback">the instance of the object which implements the callback methods</param>
        void setCallback(IxChannelDataCallback callback);

        /// <summary>
        /// Plain Dispose, with no IDisposable; callers must call it explicitly.
        /// </summary>
        void Dispose();
		
        /// <summary>
        /// Gets the information, if the IxRun() method is currently running
        /// </summary>
        /// <returns>The information, if the IxRun is currently running or not (false if no cyclic data request is active)</returns>
        bool Busy();
    } // public interface IxChannelDataRequester
} // namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
