/*
 * Connects an event data provider to the UI. Views register as presentation or alarm clients
 * through AddClient and RemoveClient, which pass the subscription to the provider and keep a list
 * for Dispose. When the broker raises StartAlarmEventNotification, an AlarmIndicator subscribes
 * itself as an alarm client and publishes AlarmEventNotification when new alarms arrive while no
 * alarm view is open. AddClient and RemoveClient stop and restart the indicator as real alarm
 * views open and close. A separate config-change subscription feeds OnReceiveEvent, which
 * publishes CheckConfigurationChanged while online, and broker events keep the locator and online
 * state current.
 */
#define CODE_ANALYSIS

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Service class for all actions regarding retrieving or publishing AlarmEvent. 
    /// </summary>
    public class AlarmEventService : IAlarmEventService, IxEventDataCallback
    {
        private IDPService m_DPService;
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        [ServiceDependency]
        public IDPService DPService
        {
            // The CAB container calls this setter when it injects the service. From then on the
            // provider fields are set, and this object receives config-change data through
            // OnReceiveEvent.
            set
            {
                m_DPService = value;
                m_EventDataProvider = m_DPService.GetEventDataProvider("MainEventProvider");
                // A second handle is requested under the same provider name. It is used only for
                // the config-change subscription here and for its removal in Dispose.
                m_EventDataProviderConfigChange = m_DPService.GetEventDataProvider("MainEventProvider");
                m_EventDataProviderConfigChange.SubscribeConfigChange(this, eEventSubscriptionType.Presentation);
            }
        }
        private IxEventDataProvider m_EventDataProvider;
        private List<IxEventPresentationCallback> m_EventPresentationCallbacks;
        private LocatorInformation m_Locator;
        private bool m_Online;
        private AlarmIndicator m_AlarmIndicator;
        /// <summary>
        /// Counts alarm subscriptions, including the indicator's own. With the indicator running
        /// and no alarm view open, the count is 1.
        /// </summary>
        private int m_AlarmClientCount;
        public AlarmEventService()
        {
            m_EventPresentationCallbacks = new List<IxEventPresentationCallback>();
            m_AlarmClientCount = 0;
        }

        /// <summary>
        /// Does nothing until DPService has been injected, so a client added before then is neither
        /// subscribed nor listed.
        /// </summary>
        public void AddClient(IxEventPresentationCallback callback, eEventSubscriptionType eventSubType)
        {
            if (m_EventDataProvider != null)
            {
                m_EventDataProvider.Subscribe(callback, eventSubType);
                m_EventPresentationCallbacks.Add(callback);
                if (eventSubType == eEventSubscriptionType.Alarm)
                {
                    m_AlarmClientCount++;
                    // Opening a real alarm view stops the indicator, because while a view is open
                    // no notices are wanted. The indicator's own AddClient call is excluded so
                    // that Start does not stop itself. Before StartAlarmEventNotification there is
                    // no indicator.
                    if (m_AlarmIndicator != null && callback != m_AlarmIndicator && m_AlarmIndicator.Running)
                    {
                        m_AlarmIndicator.Stop();
                    }
                }
            }
        }

        public void RemoveClient(IxEventPresentationCallback callback, eEventSubscriptionType eventSubType)
        {
            if (m_EventDataProvider != null)
            {
                m_EventPresentationCallbacks.Remove(callback);
                m_EventDataProvider.Unsubscribe(callback);
                if (eventSubType == eEventSubscriptionType.Alarm)
                {
                    m_AlarmClientCount--;
                    // Worked case: with the indicator running, the count is 1. A view opens and
                    // the count goes to 2, then the indicator stops and its RemoveClient brings
                    // the count back to 1. The view closes and the count drops to 0, so the
                    // indicator restarts and its AddClient sets the count to 1 again. Removing the
                    // indicator itself never triggers a restart.
                    if (m_AlarmIndicator != null && callback != m_AlarmIndicator && m_AlarmClientCount == 0 && !m_AlarmIndicator.Running)
                    {
                        m_AlarmIndicator.Start();
                    }
                }
            }
        }

        public void SetShownRange(IxEventPresentationCallback callback, long top, long bottom, long rows)
        {
            m_EventDataProvider.SetShownRange(callback, top, bottom, rows);
        }

        public void SetClientBusy(IxEventPresentationCallback callback, bool busy)
        {
            if (m_EventDataProvider != null)
            {
                m_EventDataProvider.SetClientBusy(callback, busy);
            }
        }

        public LocatorInformation Locator { get { return m_Locator; } }
        public bool Online { get { return m_Online; } }

        private System.EventHandler<DataEventArgs<eEventSubscriptionType>> m_AlarmEventNotificationHandler;
        private System.EventHandler<System.EventArgs> m_NotificationStoppedHandler;

        /// <summary>
        /// Handlers are kept in an explicit delegate field so that Notification can test for them
        /// and invoke them. The event broker attaches its handlers through these accessors under
        /// the global topic name.
        /// </summary>
        [EventPublication("AlarmEventNotification", PublicationScope.Global)]
        public event System.EventHandler<DataEventArgs<eEventSubscriptionType>> AlarmEventNotification
        {
            add { m_AlarmEventNotificationHandler += value; }
            remove { m_AlarmEventNotificationHandler -= value; }
        }

        [EventPublication("AlarmEventNotificationStopped", PublicationScope.Global)]
        public event System.EventHandler<System.EventArgs> EventAlarmEventNotificationStopped
        {
            add { m_NotificationStoppedHandler += value; }
            remove { m_NotificationStoppedHandler -= value; }
        }

        /// <summary>
        /// Called by the AlarmIndicator when added events arrive. With no handler attached, the
        /// call does nothing.
        /// </summary>
        public void Notification(eEventSubscriptionType eventSubType)
        {
            if (m_AlarmEventNotificationHandler != null)
            {
                DataEventArgs<eEventSubscriptionType> e = new DataEventArgs<eEventSubscriptionType>(eventSubType);
                m_AlarmEventNotificationHandler(this, e);
            }
        }

        public void NotificationStopped()
        {
            if (m_NotificationStoppedHandler != null)
            {
                m_NotificationStoppedHandler(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Runs on the UI thread through the event broker. The stored value is exposed only through
        /// Locator.
        /// </summary>
        [EventSubscription("LocatorChanged", ThreadOption.UserInterface)]
        public void OnLocatorChange(object sender, DataEventArgs<LocatorInformation> dataEventArgs)
        {
            m_Locator = dataEventArgs.Data;
        }

        /// <summary>
        /// The flag gates OnReceiveEvent, so no configuration check is published while offline.
        /// </summary>
        [EventSubscription("SiguardContextChanged", ThreadOption.UserInterface)]
        public void OnSiguardContextChange(object sender, DataEventArgs<bool> eventArgs)
        {
            m_Online = eventArgs.Data;
        }

        public void Dispose()
        {
            m_EventDataProviderConfigChange.UnsubscribeConfigChange(this);
            if (m_AlarmIndicator != null)
            {
                // Stop removes the indicator from the provider and from the list, and it publishes
                // NotificationStopped.
                m_AlarmIndicator.Stop();
            }
            if (m_EventDataProvider != null)
            {
                // The list is copied to an array first, because RemoveClient removes from the list
                // and changing a List while enumerating it throws. Removing each client as
                // Presentation leaves the alarm count untouched, so the indicator cannot restart
                // here.
                IxEventPresentationCallback[] presentationCallbacks = new IxEventPresentationCallback[m_EventPresentationCallbacks.Count];
                m_EventPresentationCallbacks.CopyTo(presentationCallbacks);
                foreach (IxEventPresentationCallback callback in presentationCallbacks)
                {
                    RemoveClient(callback, eEventSubscriptionType.Presentation);
                }
            }
        }

        #region CheckConfigChange

        private IxEventDataProvider m_EventDataProviderConfigChange;
        /// <summary>
        /// Holds the MaxTime of the last container that triggered a check. Because it starts at 0,
        /// the first container with a later time counts as new.
        /// </summary>
        private long m_LastTimeConfigChange = 0;

        [EventPublication("CheckConfigurationChanged", PublicationScope.Global)]
        public event System.EventHandler<System.EventArgs> eventCheckConfigurationChanged;

        public void OnReceiveEvent(IxEventDataContainer container)
        {
            if (container != null)
            {
                if (container.Count > 0)
                {
                    // Worked case: the stored time is 0 and a container has MaxTime 500, so the
                    // event is raised and 500 is stored. A later container with MaxTime 500 or
                    // less raises nothing. Containers that arrive while offline are dropped
                    // without updating the stored time.
                    if (m_Online && container.MaxTime > m_LastTimeConfigChange)
                    {
                        m_LastTimeConfigChange = container.MaxTime;
                        eventCheckConfigurationChanged(this, new System.EventArgs());
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs on a background thread. Only the first call creates and starts the indicator; later
        /// calls are ignored, even if the indicator has since been stopped.
        /// </summary>
        [EventSubscription("StartAlarmEventNotification", ThreadOption.Background)]
        public void OnStartAlarmEventNotification(object sender, System.EventArgs eventArgs)
        {
            if (m_AlarmIndicator == null)
            {
                m_AlarmIndicator = new AlarmIndicator(this);
                m_AlarmIndicator.Start();
            }

        }

    }

    /// <summary>
    /// Subscribes to its own service as an alarm client, so it receives alarm data when no view
    /// does and turns new events into AlarmEventNotification.
    /// </summary>
    public class AlarmIndicator : IxEventPresentationCallback
    {
        private IAlarmEventService m_AlarmEventService;
        private bool _running;

        public AlarmIndicator()
        {
        }

        public AlarmIndicator(IAlarmEventService alarmEventService)
        {
            m_AlarmEventService = alarmEventService;
        }

        public bool Running
        {
            get { return _running; }
        }

        /// <summary>
        /// _bFirst is reset before subscribing, so the first delivery for this subscription is
        /// skipped. AddClient does not stop the indicator because it recognizes the indicator as
        /// the caller, and _running becomes true only after AddClient returns.
        /// </summary>
        public void Start()
        {
            _bFirst = true;
            m_AlarmEventService.AddClient(this, eEventSubscriptionType.Alarm);
            _running = true;
        }

        /// <summary>
        /// RemoveClient does not restart the indicator for its own removal. The indicator therefore
        /// stays stopped until the alarm client count falls to zero again.
        /// </summary>
        public void Stop()
        {
            m_AlarmEventService.RemoveClient(this, eEventSubscriptionType.Alarm);
            _running = false;
            m_AlarmEventService.NotificationStopped();
        }

        bool _bFirst = true;
        /// <summary>
        /// The first delivery after Start is treated as the initial state and ignored. After that,
        /// only deliveries with added events raise a notification, one per delivery however many
        /// events were added.
        /// </summary>
        public void OnReceive(IxEventDataPresentationContainer container, bool reset)
        {
            if (_bFirst)
            {
                IxEventDataContainer allEvent = container.AllEvents;
                _bFirst = false;
                return;
            }
            IxEventDataContainer newConatoner = container.AddEvents;
            if (newConatoner.Count > 0)
            {
                m_AlarmEventService.Notification(eEventSubscriptionType.Alarm);
            }
        }
    }
}
