/*
 * Takes event batches from the alarm event service and applies them to the view. Loaded, called
 * from the view's Load handler, registers this presenter for all subscription types and passes the
 * current locator to the view. The service then calls OnReceive: the first batch, or one flagged
 * as reset, loads all events, and later batches remove deleted events and then add new ones, each
 * converted by the shared EventMessageProcessor and wrapped in StartUpdate and EndUpdate. Locator
 * broadcasts ask the service for a new shown range when the left or right locator moves, and
 * OnCloseView ends the subscription.
 */
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using System.Diagnostics.CodeAnalysis;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Microsoft.Practices.CompositeUI;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// Presenter für die Liste der Alarmereignisse
    /// </summary>
    public class AlarmListViewPresenter : Presenter<IAlarmListView>,
                                          IxEventPresentationCallback
    {
        /// <summary>
        /// True until the first full load; a reset batch sets it back to true so the next load
        /// takes all events.
        /// </summary>
        private bool m_FirstReceive = true;
        /// <summary>
        /// The row cap passed to the service with every shown range request.
        /// </summary>
        private long m_MaxNumberOfRows = 200L;
        private IAlarmEventService m_AlarmEventService;
        private LocatorInformation m_LocatorInfo;

        /// <summary>
        /// One shared processor instance turns each event into the object array the view's AddRow
        /// and RemoveRow read.
        /// </summary>
        private EventMessageProcessor m_MessageProcessor = EventMessageProcessor.Instance;

        /// <summary>
        /// Event-Service für die Eventlisten
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design", 
            "CA1044:PropertiesShouldNotBeWriteOnly", 
            Justification = "CAB")]
        [ServiceDependency]
        public IAlarmEventService M_AlarmEventService
        {
            // Filled by the CompositeUI container through the ServiceDependency attribute before
            // any presenter method uses the service.
            set
            {
                m_AlarmEventService = value;
            }
        }


        /// <summary>
        /// Finds out if events are loading online or offline
        /// </summary>
        public bool Online
        {
            get
            {
                return m_AlarmEventService.Online;
            }
        }

        #region IPresenter Members

        /// <summary>
        /// Callback an einen Client, der die UpdateEvents(-Klasse) 
        /// registriert hat
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }
        /// <summary>
        /// close view
        /// </summary>  
        public override void OnCloseView()
        {
            // The subscription is removed before the base CloseView runs.
            m_AlarmEventService.RemoveClient(
                this, 
                eEventSubscriptionType.all);
            base.CloseView();
        }

        /// <summary>
        /// Events receive
        /// </summary>
        /// <param name="container">container for ixevents</param>
        /// <param name="reset">first received events?</param>        
        public void OnReceive(IxEventDataPresentationContainer container,
            bool reset)
        {
            // The service sees this client as busy for the whole batch and as idle again at the
            // end of OnReceive.
            m_AlarmEventService.SetClientBusy(this, true);
            // A reset clears all rows and sends the batch down the full load path.
            if (reset)
            {
                m_FirstReceive = true;
                View.RemoveAllRows();
            }

            if (m_FirstReceive)
            {
                // A full load reads AllEvents; later batches read only the AddEvents and DelEvents
                // deltas.
                IxEventDataContainer events = container.AllEvents;

                View.StartUpdate(events.Count);
                                
                foreach (long timeStamp in events.TimeStamps())
                {
                    object[] EventObj = null;                                       
                    foreach (IxEventData data in events.Events(timeStamp))
                    {
                        m_MessageProcessor.Serialize(data, ref EventObj);
                        View.AddRow(ref EventObj);                        
                        // EventObj is reset after each row so every Serialize call starts from
                        // null.
                        EventObj = null;
                    }
                }
                View.EndUpdate();
                m_FirstReceive = false;
            }            
            else
            {
                IxEventDataContainer addedEventsContainer = container.AddEvents;
                IxEventDataContainer deletedEventsContainer = container.DelEvents;

                View.StartUpdate(addedEventsContainer.Count + deletedEventsContainer.Count);
                // handle deleted events
                foreach (long timeStamp in deletedEventsContainer.TimeStamps())
                {
                    object[] EventObj = null;
                    foreach (IxEventData data in deletedEventsContainer.Events(timeStamp))
                    {
                        m_MessageProcessor.Serialize(data, ref EventObj);
                        View.RemoveRow(ref EventObj);
                        EventObj = null;
                    }
                }
                // handle added events
                foreach (long timeStamp in addedEventsContainer.TimeStamps())
                {
                    object[] EventObj = null;
                    foreach (IxEventData data in addedEventsContainer.Events(timeStamp))
                    {
                        m_MessageProcessor.Serialize(data, ref EventObj);
                        View.AddRow(ref EventObj);
                        EventObj = null;
                    }
                }

                View.EndUpdate();
            }

            m_AlarmEventService.SetClientBusy(this, false);
        }
        #endregion IPresenter Members

        /// <summary>
        /// Ereignishandler für die Änderung des Locators
        /// </summary>
        /// <param name="sender">Ereignisquelle</param>
        /// <param name="dataEventArgs">Lageinformationen für den Balken</param>
        [EventSubscription("LocatorChanged", ThreadOption.UserInterface)]
        public void OnLocatorChange(object sender,DataEventArgs<LocatorInformation> dataEventArgs)
        {            
            // A new range is requested for the first locator information, or when the left or
            // right locator moved; a change of only the current locator does not query the service
            // again.
            LocatorInformation oldLocatorInfo = m_LocatorInfo; 
            m_LocatorInfo = dataEventArgs.Data;
            if ((null == oldLocatorInfo) ||
                (m_LocatorInfo.LeftLocator != oldLocatorInfo.LeftLocator ||
                m_LocatorInfo.RightLocator != oldLocatorInfo.RightLocator))
            {
                m_AlarmEventService.SetShownRange(this, 
                    m_LocatorInfo.LeftLocator, m_LocatorInfo.RightLocator,
                    m_MaxNumberOfRows);
            }
            //update time frame
            if (m_LocatorInfo.MouseUp || (null != oldLocatorInfo && m_LocatorInfo.Left > oldLocatorInfo.Left))
            {
                View.LocatorChanged(m_LocatorInfo.CurrentLocator);
            }    
        }

        /// <summary>
        /// smartpart geladet
        /// </summary>
        public void Loaded()
        {
            // The client is registered before the locator is read; when the service has no
            // locator, the view keeps the locator value set in the designer.
            m_AlarmEventService.AddClient(this, eEventSubscriptionType.all);
            m_LocatorInfo = m_AlarmEventService.Locator;
            if (null != m_LocatorInfo)
            {                
                View.LocatorChanged(m_LocatorInfo.CurrentLocator);
            }
        }

        /// <summary>
        /// set client busy
        /// </summary>
        /// <param name="busy">state</param>
        public void SetClientBusy(bool busy)
        {
            // Lets the view report its grid's busy state under this presenter's client
            // registration.
            m_AlarmEventService.SetClientBusy(this, busy);
        }
    }
}
