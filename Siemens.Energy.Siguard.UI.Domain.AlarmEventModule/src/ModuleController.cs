/*
 * Adds two toolbar buttons that fire the OpenEventList and OpenAlarmList commands, and creates a
 * numbered event or alarm list view each time one of those commands is handled. It also saves and
 * restores those views as favorites through the shell's favorite manager. Run must come first
 * because it builds the buttons. ShowEventListView must then supply the shell service before
 * either command handler or Serialize is used. The alarm button turns red on each alarm
 * notification and gets back its original color when notification stops.
 */
#define CODE_ANALYSIS

using System;
using System.Drawing;
using System.Xml;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Utility;

using Siemens.Energy.Siguard.UI.Domain.AlarmEventModule.Properties;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    // Called when the module is loaded
    public class ModuleController : WorkItemController, IxFavSerializer, IDisposable
    {
        #region Fields
        /// <summary>
        /// Invariant culture makes the ids written by Serialize and read by Deserialize use the
        /// same format in any locale.
        /// </summary>
        private System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;

        private IAlarmEventService m_AlarmEventService;

        /// <summary>
        /// Per-type running numbers given to each view's InstanceCount; Deserialize resets both to
        /// zero and counts again.
        /// </summary>
        private int m_InstanceCountEventListView = 0;
        private int m_InstanceCountAlarmListView = 0;
        /// <summary>
        /// One name-suffix counter shared by both view kinds, so opening an event list and then an
        /// alarm list yields EventListView1 and then AlarmListView2.
        /// </summary>
        private int m_ViewCount = 0;

        /// <summary>
        /// Stays null until ShowEventListView is called; the command handlers and Serialize
        /// dereference it.
        /// </summary>
        private IShellService m_ShellService = null;

        /// <summary>
        /// Created only in ExtendToolStrip; the notification handlers and Dispose assume Run has
        /// already created it.
        /// </summary>
        private ToolStripButton OpenAlarmButton;

        /// <summary>
        /// The original 'backcolor' option of the 'AlarmListOpen' toolstrip button
        /// </summary>
        private Color m_InitialBackColor;
        #endregion

        #region Service Dependencies

        /// <summary>
        /// Filled in by the container when it injects the alarm event service.
        /// </summary>
        [ServiceDependency]
        // Suppress message 'Properties should not be write only'?: Justifed because the m_AlarmEventService is used by the AlarmViews, when it is initialized.
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public IAlarmEventService AlarmEventService
        {
            set { m_AlarmEventService = value; }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// The toolbar is built before the start notification is published, so the alarm button
        /// exists when alarm notifications arrive and recolor it. The null check covers the case
        /// where nothing is subscribed.
        /// </summary>
        public override void Run()
        {
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
            if (EventStartAlarmEventNotification != null)
            {
                EventStartAlarmEventNotification(this, new EventArgs());
            }
        }

        /// <summary>
        /// Add Module Services
        /// </summary>
        private void AddServices()
        {
            // No services are added
        }

        /// <summary>
        /// Extends the Menu
        /// </summary>
        private void ExtendMenu()
        {
        }

        /// <summary>
        /// Extends the ToolStrip
        /// </summary>
        private void ExtendToolStrip()
        {
            // The event button is image-only at 24x22, and its text appears only as a name.
            ToolStripButton eventButton = new ToolStripButton("Open events");
            eventButton.Margin = new Padding(3, 4, 0, 4);
            eventButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            eventButton.Image = Resource1.OperationalLog.ToBitmap();
            eventButton.ImageAlign = ContentAlignment.MiddleLeft;
            eventButton.Padding = new Padding(2);
            eventButton.Size = new Size(24, 22);
            eventButton.ToolTipText = "Open new event list";

            OpenAlarmButton = new ToolStripButton("Open alarm");
            OpenAlarmButton.Margin = new Padding(3, 4, 0, 4);
            OpenAlarmButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            OpenAlarmButton.Image = Resource1.ElectricityAlarm.ToBitmap();
            OpenAlarmButton.ImageAlign = ContentAlignment.MiddleCenter;
            OpenAlarmButton.Padding = new Padding(2);
            OpenAlarmButton.Size = new Size(24, 22);
            OpenAlarmButton.ToolTipText = "Open new alarm list";

            // Saved before any notification recolors the button, so AlarmEventNotificationStopped
            // can put this color back.
            this.m_InitialBackColor = OpenAlarmButton.BackColor;

            // Binds each button's Click to the named command, whose handler is the matching
            // CommandHandler method below.
            this.WorkItem.Commands["OpenEventList"].AddInvoker(eventButton, "Click");
            this.WorkItem.Commands["OpenAlarmList"].AddInvoker(OpenAlarmButton, "Click");

            // The buttons go into the root work item's MainToolbar site, so they appear in the
            // shell's main toolbar.
            this.WorkItem.RootWorkItem.UIExtensionSites["MainToolbar"].Add<ToolStripItem>(eventButton);
            this.WorkItem.RootWorkItem.UIExtensionSites["MainToolbar"].Add<ToolStripItem>(OpenAlarmButton);
        }

        /// <summary>
        /// Adds the Views
        /// </summary>
        private void AddViews()
        {
            // No views are added
        }

        /// <summary>
        /// Keeps the shell service for docking new views and for favorite ids, then registers this
        /// controller so favorites reach Serialize and Deserialize.
        /// </summary>
        public void ShowEventListView(IShellService shellService)
        {

            m_ShellService = shellService;

            // Register favorite serializer - AlarmEventModule
            m_ShellService.FavoriteManager.RegisterFavSerializer(this);
        }

        #region Command
        [CommandHandler("OpenEventList")]
        public void OnOpenEventList(object sender, EventArgs e)
        {
            // SMO-21640
            m_ViewCount += 1;
            // The counter is advanced before use, so suffixes start at 1.
            string viewName = "EventListView" + m_ViewCount;

            // Skips names already taken, for example by views restored from a favorite, until a
            // free suffix is found.
            while (this.WorkItem.SmartParts.Contains(viewName))
            {
                m_ViewCount += 1;
                viewName = "EventListView" + m_ViewCount;
            }

            // InstanceCount counts only event lists, while the name suffix counts views of both
            // kinds.
            EventListView view = WorkItem.SmartParts.AddNew<EventListView>(viewName);
            view.InstanceCount = ++m_InstanceCountEventListView;
            m_ShellService.ShowInDockWorkspace(view);
        }

        [CommandHandler("OpenAlarmList")]
        public void OnOpenAlarmList(object sender, EventArgs e)
        {
            // SMO-21640
            m_ViewCount += 1;
            string viewName = "AlarmListView" + m_ViewCount;

            while (this.WorkItem.SmartParts.Contains(viewName))
            {
                m_ViewCount += 1;
                viewName = "AlarmListView" + m_ViewCount;
            }

            // SMO-21640
            AlarmListView view = WorkItem.SmartParts.AddNew<AlarmListView>(viewName);
            view.InstanceCount = ++m_InstanceCountAlarmListView;
            m_ShellService.ShowInDockWorkspace(view);
        }
        #endregion

        /// <summary>
        /// Get Id - IXFavSerializer
        /// </summary>
        public string FavId
        {
            // Key under which this serializer is registered with the favorite manager.
            get { return "EventAlarm"; }
        }

        /// <summary>
        /// Serialize AlarmListView - IXFavSerializer
        /// </summary>
        /// <param name="xmlDoc"></param>
        public void Serialize(System.Xml.XmlDocument xmlDoc)
        {
            // Writes each alarm list as an AlarmList element under the document's root element,
            // with id and type attributes and the view's own XML as a child. xmlDoc therefore
            // needs a root element.
            ICollection<AlarmListView> alarmLists = WorkItem.SmartParts.FindByType<AlarmListView>();
            foreach (AlarmListView alarmList in alarmLists)
            {
                int id = m_ShellService.FavoriteManager.GetIdOfSmartPart(alarmList);
                string type = m_ShellService.FavoriteManager.GetTypeOfSmartPart(alarmList);
                XmlElement controlElement = xmlDoc.CreateElement("AlarmList");
                // Written with the invariant culture so that int.Parse in Deserialize reads it
                // back.
                controlElement.SetAttribute("id", id.ToString(m_Ci));
                controlElement.SetAttribute("type", type);
                xmlDoc.DocumentElement.AppendChild(controlElement);
                controlElement.AppendChild(alarmList.Serialize(xmlDoc));
            }

            // get all event lists
            ICollection<EventListView> eventList = WorkItem.SmartParts.FindByType<EventListView>();

            // Event lists are written after all alarm lists.
            foreach (EventListView eventLs in eventList)
            {
                int id = m_ShellService.FavoriteManager.GetIdOfSmartPart(eventLs);
                string type = m_ShellService.FavoriteManager.GetTypeOfSmartPart(eventLs);

                XmlElement controlElement = xmlDoc.CreateElement("EventList");
                controlElement.SetAttribute("id", id.ToString(m_Ci));
                controlElement.SetAttribute("type", type);
                xmlDoc.DocumentElement.AppendChild(controlElement);

                // calling the Serialize of the eventLs (AlarmEventModule)
                controlElement.AppendChild(eventLs.Serialize(xmlDoc));
            }

        }

        /// <summary>
        /// Deserialize AlarmListView - IXFavSerializer
        /// </summary>
        /// <param name="xmlDoc"></param>
        public Dictionary<long, Control> Deserialize(XmlDocument xmlDoc)
        {
            // Maps each saved id to the recreated view.
            Dictionary<long, Control> retValue = new Dictionary<long, Control>();

            // The counters are reset so m_ViewCount ends up equal to the number of restored views.
            // For example, after restoring EventListView3 and AlarmListView7 it is 2, and the next
            // OpenEventList tries EventListView3, finds it taken, and uses EventListView4.
            m_ViewCount = 0;
            m_InstanceCountAlarmListView = 0;
            m_InstanceCountEventListView = 0;

            // GetElementsByTagName matches at any depth in the document, not only under the root.
            XmlNodeList eventLists = xmlDoc.GetElementsByTagName("EventList");
            foreach (XmlNode xn in eventLists)
            {
                if (xn.NodeType == XmlNodeType.Element)
                {
                    XmlElement controlElement = (XmlElement)xn;
                    // A missing or non-numeric id makes int.Parse throw, which ends the restore.
                    // The saved id becomes the view-name suffix.
                    int id = int.Parse(controlElement.GetAttribute("id"), m_Ci);
                    // SMO-21640
                    string viewName = "EventListView" + id;

                    // An existing view with the same name is removed first, so AddNew does not
                    // collide with it.
                    if (this.WorkItem.SmartParts.Contains(viewName))
                    {
                        this.WorkItem.SmartParts.Remove(this.WorkItem.SmartParts[viewName]);
                    }

                    // SMO-21640
                    EventListView view = WorkItem.SmartParts.AddNew<EventListView>(viewName);
                    // Event and alarm lists share this dictionary, so Add throws if both kinds
                    // carry the same id.
                    retValue.Add(id, view);
                    m_ViewCount += 1;
                    // The view state is restored first, and only then does the view get its
                    // instance number.
                    view.Deserialize(controlElement);
                    view.InstanceCount = ++m_InstanceCountEventListView;
                }
            }

            // Alarm lists are restored after event lists, the reverse of the order Serialize
            // writes them.
            XmlNodeList alarmLists = xmlDoc.GetElementsByTagName("AlarmList");
            foreach (XmlNode xn in alarmLists)
            {
                if (xn.NodeType == XmlNodeType.Element)
                {
                    XmlElement controlElement = (XmlElement)xn;
                    int id = int.Parse(controlElement.GetAttribute("id"), m_Ci);
                    // SMO-21640
                    string viewName = "AlarmListView" + id;

                    if (this.WorkItem.SmartParts.Contains(viewName))
                    {
                        this.WorkItem.SmartParts.Remove(this.WorkItem.SmartParts[viewName]);
                    }

                    // SMO-21640
                    AlarmListView view = WorkItem.SmartParts.AddNew<AlarmListView>(viewName);
                    retValue.Add(id, view);
                    m_ViewCount += 1;
                    view.Deserialize(controlElement);
                    view.InstanceCount = ++m_InstanceCountAlarmListView;
                }
            }
            return retValue;
        }
        #endregion

        #region Event Broker
        
        #region Publish
        /// <summary>
        /// Published with global scope, so subscribers outside this module's work item also receive
        /// it.
        /// </summary>
        [EventPublication("StartAlarmEventNotification", PublicationScope.Global)]
        public event EventHandler<EventArgs> EventStartAlarmEventNotification;
        #endregion Publish

        /// <summary>
        /// Delivered on the UI thread, which allows the button's color to be set directly.
        /// </summary>
        [EventSubscription("AlarmEventNotificationStopped", ThreadOption.UserInterface)]
        public void AlarmEventNotificationStopped(object sender, EventArgs eventArgs)
        {
            this.OpenAlarmButton.BackColor = this.m_InitialBackColor;
        }

        [EventSubscription("AlarmEventNotification", ThreadOption.UserInterface)]
        // SMO-22053
        public void OnAlarmEventNotification(object sender, DataEventArgs<eEventSubscriptionType> eventArgs)
        {
            // Any alarm notification turns the button red, whatever subscription type it carries.
            if (this.OpenAlarmButton.BackColor != Color.Red)
            {
                this.OpenAlarmButton.BackColor = Color.Red;    
            }  
        }

        /// <summary>
        /// Only the alarm button is released here; there is no unmanaged cleanup for the disposing
        /// false case.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.OpenAlarmButton.Dispose();   
            }
        }

        public void Dispose()
        {
            // Finalization is suppressed because cleanup has already run through Dispose(true).
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion Event Broker

    }
}
