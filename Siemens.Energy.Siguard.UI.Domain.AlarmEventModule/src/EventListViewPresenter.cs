/*
 * Feeds event data from the alarm event service into the event list view and keeps the view's
 * locator in step with the shared locator. Each received event is turned into an object[] row by
 * the message processor and pushed to the view between StartUpdate and EndUpdate. The first
 * receive loads all events. Later receives apply single deletions, then time range deletions, then
 * additions, and switch to a full reload when the view cleared itself. Batches of 1000 events or
 * more go through AddRange, and EndUpdate then sorts.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

using WeifenLuo.WinFormsUI.Docking;
using Microsoft.Practices.CompositeUI.Utility;
using System.Diagnostics.CodeAnalysis;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// Registers with the alarm event service through AddClient in Loaded and unregisters in
    /// OnCloseView.
    /// </summary>
    public class EventListViewPresenter : Presenter<IEventListView>, IxEventPresentationCallback
    {
        #region Patching
        /// <summary>
        /// Injected by CompositeUI. Most methods here call the service through this reference, so
        /// it must be set before they run.
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public Domain.Services.Interfaces.IAlarmEventService M_AlarmEventService
        {
            set { m_AlarmEventService = value; }
        }

        /// <summary>
        /// Gets the is online.
        /// </summary>
        public bool Online
        {
            // The view reads this to allow locator moves only while offline and to record new rows
            // for scrolling only while online.
            get { return m_AlarmEventService.Online; }
        }

        /// <summary>
        /// Called when the view is ready.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Called by view on closing
        /// </summary>
        public override void OnCloseView()
        {
            // Unsubscribes using the same subscription type that Loaded used.
            m_AlarmEventService.RemoveClient(this, eEventSubscriptionType.REQUEST_EVENTLIST_SUBSCRIPTION);

            base.CloseView();
        }
        #endregion

        #region IxEventPresentationCallback Members
        /// <summary>
        /// receive function for event data
        /// </summary>
        public void OnReceive(IxEventDataPresentationContainer container, bool reset)
        {
            // Becomes true when rows go through AddRange, so that EndUpdate asks for a sort.
            bool bulkProcess = false;

            // The client stays marked busy for the whole update and is cleared after EndUpdate.
            m_AlarmEventService.SetClientBusy(this, true);
            // The first call loads every event; later calls apply only the differences.
            if (m_FirstReceive)
            {
                IxEventDataContainer eventContainer = container.AllEvents;
                View.StartUpdate(eventContainer.Count);
                // Fewer than 1000 events are inserted one at a time in sorted order. With 1000 or
                // more, the rows are collected and added in one AddRange, and the sort orders them
                // afterwards. For example, 999 events take the row path and 1000 take the bulk
                // path.
                if (eventContainer.Count < m_RowBulkProcessLimit)
                {
                    foreach (long timeStamp in eventContainer.TimeStamps())
                    {
                        object[] eventRow = null;
                        foreach (IxEventData evData in eventContainer.Events(timeStamp))
                        {
                            m_MessageProcessor.Serialize(evData, ref eventRow);
                            View.AddRow(ref eventRow);
                            // Each Serialize call starts from null instead of from the array that
                            // was just handed to the view.
                            eventRow = null;
                        }

                    }
                }
                else
                {
                    bulkProcess = true;
                    List<object> rowData = new List<object>();
                    foreach (long timeStamp in eventContainer.TimeStamps())
                    {
                        object[] eventRow = null;
                        foreach (IxEventData evData in eventContainer.Events(timeStamp))
                        {
                            m_MessageProcessor.Serialize(evData, ref eventRow);
                            rowData.Add(eventRow);
                            eventRow = null;
                        }

                    }
                    if (rowData.Count > 0)
                    {
                        object[] rows = rowData.ToArray();
                        View.AddRange(ref rows);
                    }
                }
                m_FirstReceive = false;
            }
            else
            {
                IxEventDataContainer addEvents = container.AddEvents;
                IxEventDataContainer deleteEvents = container.DelEvents;
                View.StartUpdate(addEvents.Count + deleteEvents.Count);
                // Single deletions are applied before range deletions and additions.
                foreach (long timeStamp in deleteEvents.TimeStamps())
                {
                    object[] eventRow = null;
                    foreach (IxEventData evData in deleteEvents.Events(timeStamp))
                    {
                        m_MessageProcessor.Serialize(evData, ref eventRow);
                        View.RemoveRow(ref eventRow);
                        eventRow = null;
                    }

                }
                foreach (TimeRange tr in container.DeleteTimeRange)
                {
                    long max = tr.Right == 2 ? Int64.MaxValue : tr.Right;
                    // A true result means the view removed everything, so all events are reloaded
                    // as additions and the remaining ranges are skipped.
                    if (View.RemoveRowsInTimeRange(tr.Left, max))
                    {
                        addEvents = container.AllEvents;
                        break;
                    }
                }
                // Uses the same threshold as the first load, applied to the additions or, after a
                // full clear, to all events.
                if (addEvents.Count < m_RowBulkProcessLimit)
                {
                    foreach (long timeStamp in addEvents.TimeStamps())
                    {
                        object[] eventRow = null;
                        foreach (IxEventData evData in addEvents.Events(timeStamp))
                        {
                            m_MessageProcessor.Serialize(evData, ref eventRow);
                            View.AddRow(ref eventRow);
                            eventRow = null;
                        }

                    }
                }
                else
                {
                    bulkProcess = true;
                    List<object> rowData = new List<object>();
                    foreach (long timeStamp in addEvents.TimeStamps())
                    {
                        object[] eventRow = null;
                        foreach (IxEventData evData in addEvents.Events(timeStamp))
                        {
                            m_MessageProcessor.Serialize(evData, ref eventRow);
                            rowData.Add(eventRow);
                            eventRow = null;
                        }

                    }
                    if (rowData.Count > 0)
                    {
                        object[] rows = rowData.ToArray();
                        View.AddRange(ref rows);
                    }
                }
            }
            View.EndUpdate(bulkProcess);
            m_AlarmEventService.SetClientBusy(this, false);
        }
        #endregion

        #region EventSubscription - EventSubscription

        /// <summary>
        /// Runs on the UI thread. The shown range is sent to the service for the first locator and
        /// whenever its left or right end changes, together with the row limit.
        /// </summary>
        [EventSubscription("LocatorChanged", ThreadOption.UserInterface)]
        public void OnLocatorChange(object sender, DataEventArgs<LocatorInformation> dataEventArgs)
        {
            LocatorInformation oldLocatorInfo = m_LocatorInfo;
            m_LocatorInfo = dataEventArgs.Data;

            if (oldLocatorInfo == null || m_LocatorInfo.LeftLocator != oldLocatorInfo.LeftLocator || m_LocatorInfo.RightLocator != oldLocatorInfo.RightLocator)
            {
                m_AlarmEventService.SetShownRange(this, m_LocatorInfo.LeftLocator, m_LocatorInfo.RightLocator, m_MaxNumberOfRows);
            }

            // The view's locator follows on mouse release, or when Left moved to a later value.
            if (m_LocatorInfo.MouseUp == true || (oldLocatorInfo != null && m_LocatorInfo.Left > oldLocatorInfo.Left))
            {
                View.LocatorChanged(m_LocatorInfo.CurrentLocator);
            }
        }

        [EventSubscription("SmartPartDockStateChanged", ThreadOption.UserInterface)]
        public void OnDockStateChanged(object sender, EventArgs e)
        {
            // The sender must be a DockContentHandler. Only a floating window whose tab text
            // equals this view's title passes the notice on to the view.
            DockContentHandler handler = (DockContentHandler)sender;
            if (handler.IsFloat == true)
            {
                if (handler.TabText == View.GetTitle())
                {
                    View.DockStateChanged();
                }
            }
        }
        #endregion

        #region EventPublished - EventPublished
        /// <summary>
        /// Publication of timeframe was changed
        /// </summary>
        [EventPublication("AlarmEventListLocatorChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<LocatorInformation>> AlarmEventListLocatorChanged;
        #endregion

        /// <summary>
        /// Called from the view's Load handler. It subscribes for event list data and then shows
        /// the service's current locator when one exists.
        /// </summary>
        public void Loaded()
        {
            m_AlarmEventService.AddClient(this, eEventSubscriptionType.REQUEST_EVENTLIST_SUBSCRIPTION);
            m_LocatorInfo = m_AlarmEventService.Locator;
            if (m_LocatorInfo != null)
            {
                View.LocatorChanged(m_LocatorInfo.CurrentLocator);
            }
        }

        public void MoveLocator(long locatorValue)
        {
            // Only CurrentLocator carries a value; the other fields are zero and MouseUp is false.
            // Nothing is raised when there are no subscribers.
            LocatorInformation locatorInfo = new LocatorInformation(0, 0, 0, 0, 0);
            locatorInfo.MouseUp = false;
            locatorInfo.CurrentLocator = locatorValue;
            if (AlarmEventListLocatorChanged != null)
            {
                AlarmEventListLocatorChanged(this, new DataEventArgs<LocatorInformation>(locatorInfo));
            }
        }

        public void SetClientBusy(bool busy)
        {
            m_AlarmEventService.SetClientBusy(this, busy);
        }

        private LocatorInformation m_LocatorInfo;
        private bool m_FirstReceive = true;
        /// <summary>
        /// Row limit passed to the service with each new shown range.
        /// </summary>
        private long m_MaxNumberOfRows = 200;
        Services.Interfaces.IAlarmEventService m_AlarmEventService;
        /// <summary>
        /// Shared processor that fills the row arrays. The view reads index 0 as the long timestamp
        /// and index 2 as the string Id.
        /// </summary>
        EventMessageProcessor m_MessageProcessor = EventMessageProcessor.Instance;
        /// <summary>
        /// Same value as the view's own limit, but kept as a separate field.
        /// </summary>
        private int m_RowBulkProcessLimit = 1000;
    }
}
