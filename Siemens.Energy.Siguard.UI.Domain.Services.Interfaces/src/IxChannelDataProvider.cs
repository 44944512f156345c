/*
 * Named channel-data source that clients subscribe to with an IxChannelDataCallback. A client can
 * subscribe for all data, for raw data, or for a set of channel ids. Each add or remove of ids
 * names the callback it applies to, so one client's channel set changes without touching
 * another's. SubscriptedChannelIds reads back the ids in use.
 */
using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IxChannelDataProvider
	{
		string Name { get; }
		void SetPixelWidth(int Pixel);
		void SetProvidedTimeRange(eDataProviderTimeRange eTimeRange);
		void SubscribeCallBack(IxChannelDataCallback Callback);
		void SubscribeRawCallBack(IxChannelDataCallback Callback);
		void SubscribeCallBack(IxChannelDataCallback Callback,IEnumerable<Int64> ChannelIds);
		void UnsubscribeCallBack(IxChannelDataCallback Callback);
		void AddChannelId(IxChannelDataCallback Callback,long ChannelId);
		void AddChannelIds(IxChannelDataCallback CallBack,IEnumerable<Int64> ChannelIds);
		void RemoveChannelId(IxChannelDataCallback CallBack,Int64 ChannelId);
		void RemoveChannelIds(IxChannelDataCallback CallBack,IEnumerable<Int64> ChannelId);
		void SetReferencePhasor(Int64 ChannelId,Boolean Active);
		long GetServerTime();
		IEnumerable<long> SubscriptedChannelIds {get;}
	}
}
