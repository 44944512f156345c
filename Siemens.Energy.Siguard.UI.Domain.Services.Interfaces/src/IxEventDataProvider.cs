/*
 * Event provider that adds two client kinds to IxDataProvider's state. IxEventPresentationCallback
 * clients can also set a shown row range. IxEventDataCallback clients subscribe unfiltered,
 * filtered by channel and device ids, or to configuration changes. Each client kind has its own
 * busy setter, and SetAllFilteredEventClientsBusy takes only a flag.
 */
using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IxEventDataProvider:IxDataProvider
	{
		String Name{get;}
		void SetClientBusy(IxEventPresentationCallback callback, Boolean Busy);
        void SetClientBusy(IxEventDataCallback callback, Boolean Busy);
        void SetAllFilteredEventClientsBusy(Boolean busy);
		void SetShownRange(IxEventPresentationCallback callback, Int64 Top, Int64 Bottom, Int64 Rows);
		void Subscribe(IxEventPresentationCallback callback, eEventSubscriptionType options);
		void Unsubscribe(IxEventPresentationCallback callBack);
		void Subscribe(IxEventDataCallback callback, eEventSubscriptionType options);
		void SubscribeFiltered(IxEventDataCallback callback, eEventSubscriptionType options,IEnumerable<long> channelIds, IEnumerable<long> PmuDevice);
		void SubscribeFiltered(IxEventDataCallback callback, eEventSubscriptionType options);		
		void Unsubscribe(IxEventDataCallback callback);
		void SubscribeConfigChange(IxEventDataCallback callback, eEventSubscriptionType options);
		void UnsubscribeConfigChange(IxEventDataCallback callback);
	}
}
