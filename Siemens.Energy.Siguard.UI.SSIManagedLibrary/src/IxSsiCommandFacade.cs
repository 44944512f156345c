/*
 * Declares the command operations the managed factory hands out through GetCommandFacade: channel
 * creation, limits, CSV and time slice export, connection control, id and name bookkeeping, and
 * server time. The client registered with SetCallback hears about PDP state and about sent and
 * finished commands.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Command facade interface definition
    // this type will provided by the SSI managed factory
    public interface IxSsiCommandFacade
    {
        void SetCallback(IxSsiCommandClient client);
        long CreateClassBChannel(ChannelInfo channelInfo, int ForumlaId, IEnumerable<ParamData> Params);
        long SetLimit(long ChannelId, IEnumerable<ILimitData> limitdata);
        long SaveToCsv(string FileName, long TimeFrom, long TimeTo, int PermanentNumber);
        long ExportTimeSlice(string TimeSliceName, long TimeFrom, long TimeTo, int PermanentNumber);
        long DeleteTimeSlice(string TimeSliceId);
        long StartConnection(eEventElement elementtype, long Id);
        long StopConnection(eEventElement elementtype, long Id);
        long GetUniqueId();
        /// <summary>
        /// Counterpart of GetUniqueId, taking back an id it issued.
        /// </summary>
        void FreeUniqueId(long Id);
        long CheckClassCName(string p_Name);
        /// <summary>
        /// Counterpart of CheckClassCName for the same name.
        /// </summary>
        void FreeClassCName(string p_Name);
        long ServerTime();
        void ManagedDispose();
        IEnumerable<IxTimeSliceInfo> GetTimeSliceInfo();
    }
}
