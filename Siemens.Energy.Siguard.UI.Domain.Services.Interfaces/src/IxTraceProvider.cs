/*
 * Trace subscribers implement IxTraceCallback to receive dictionary or string-list updates. The
 * provider's unsubscribe takes no callback argument, and the provider hands out channel and event
 * data containers.
 */
using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface IxTraceCallback
    {
        void UpdateTrace(Dictionary<string,string> dic);

        void UpdateTrace(List<String> messaged);
    }
    
    public interface IxTraceProvider
    {
        void SubscribeForTrace(IxTraceCallback cb);
        void UnsubscribeForTrace();
        IxChannelDataContainer GetCacheCopy();
        IxEventDataContainer GetEventCopy();
    }
}
