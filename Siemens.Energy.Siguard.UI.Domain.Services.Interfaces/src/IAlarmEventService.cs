using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    /// <summary>
    /// This is the service for alarm and event subscriptions. Clients are keyed by their callback
    /// together with the subscription type.
    /// </summary>
    public interface IAlarmEventService
    {
        /// <summary>
        /// Adds a client to the event provider.
        /// Adss a call back function to the List.
        /// As soon as at least one client is Added, the Query process starts;
        /// </summary>
        void AddClient(IxEventPresentationCallback callback, eEventSubscriptionType eventSubType);

        /// <summary>
        /// Removes a client from the provider
        /// </summary>
        void RemoveClient(IxEventPresentationCallback callback, eEventSubscriptionType eventSubType);

        /// <summary>
        /// Return Window Locator Information
        /// </summary>
        LocatorInformation Locator
        { get; }
        /// <summary>
        /// set start and end timeStamp of canges Timespan
        /// </summary>
        void SetShownRange(IxEventPresentationCallback callback, Int64 top, Int64 bottom, Int64 rows);
        /// <summary>
        /// This marks the client identified by its callback as busy or not busy.
        /// </summary>
        void SetClientBusy(IxEventPresentationCallback callback, bool busy);
        /// <summary>
        /// This notifies the provider for the given subscription type.
        /// </summary>
        void Notification(eEventSubscriptionType eventSubType);
        bool Online
        {
            get;
        }
        void NotificationStopped();
    }
}
