/*
 * Entry point that creates the channel and event requesters, formulas and the command facade. Each
 * requester comes from one overload with a callback and one without; without it, the callback can
 * be set later through the requester's setCallback.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Managed factory for the managed SIGUARD DSA PDP library
    /// </summary>
    public interface IxSsiManagedFactory
    {

        IxChannelDataRequester CreateChannelRequester();
        IxChannelDataRequester CreateChannelRequester(IxChannelDataCallback CallBack);
        IxEventDataRequester CreateEventRequester();
        IxEventDataRequester CreateEventRequester(IxThickEventDataCallback CallBack);
        IxFormula CreateFormula(long ChannelId, IxFunctionData FuncData, IEnumerable<ParamData> Parameter);
        IxSsiCommandFacade GetCommandFacade(IxSsiCommandClient client);
        void ManagedDispose();
    }
}
