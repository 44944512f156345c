/*
 * Serves KML built by a tree of geo views to the viewer instance through a local web server, and
 * links geo items to the event provider. The constructor starts the server. PrepareViews registers
 * the views' base files and must run before RegisterRootView, which loads the root file into the
 * viewer. Views then report KML through onGeoItemUpdate. PushKml saves each report as a temp file
 * and pushes it at once when ReadyForUpdate allows; otherwise the name waits in m_TempFileBuffer
 * until a later ReadyForUpdate call flushes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Siemens.Energy.Siguard.UI.Common;
using EARTHLib;
using Siemens.Energy.Siguard.Engineer.Domain.Services;
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Diagnostics;
using Siemens.Energy.Siguard.UI.Common.SharedLibHelperCs;
using Siemens.Energy.Siguard.UI.ServiceAdapter;
using Siemens.Energy.Siguard.UI.Domain.Services.DataManager;
using Siemens.Energy.Siguard.UI.Domain.Services.GoogleEarth.Configuration;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoDataPresenter : IxGeoItemUpdateSink, IxGeoItemSubscription, IxGeoContentCtrl, IDisposable
    {
        private const string MainSiguardView = "Siguard";
        private LocalGeoWebServer m_GeoWebserver = null;
        private GoogleEarthInstance m_Instance = null;
        private GeoConfig m_GeoModel = null;
        /// <summary>
        /// Names of temp KML files waiting for the server to report the base file as sent. Every
        /// access locks the list itself, because updates and flushes can come from different
        /// callers.
        /// </summary>
        private List<string> m_TempFileBuffer = new List<string>();
        private IDPService m_DpService = null;
        private IxEventDataProvider m_EventDataProvider = null;
        /// <summary>
        /// Set only by PrepareViews, so RegisterRootView fails if called before it.
        /// </summary>
        private IxGeoView m_RootView = null;
        /// <summary>
        /// Set by Dispose(true). After that, ReadyForUpdate returns false, so later updates are
        /// only buffered and never pushed.
        /// </summary>
        private bool m_Disposed = false;

        public GeoDataPresenter(GoogleEarthInstance instance, GeoConfig model, IDPService dpService)
        {
            m_GeoModel = model;
            m_Instance = instance;
            m_DpService = dpService;

            // Fetched once by name; every subscribe and unsubscribe below goes through this
            // provider.
            m_EventDataProvider = m_DpService.GetEventDataProvider("MainEventProvider");

            m_GeoModel = model;
            m_GeoWebserver = new LocalGeoWebServer(m_GeoModel.GeoWebServerData);
            // The server runs from construction until Stop or Dispose.
            m_GeoWebserver.Run();
        }

        public void PrepareViews()
        {
            m_RootView = m_GeoModel.RootView;

            m_RootView.SetGeoItemUpdateSink(this);

            foreach (IxGeoView view in m_RootView.childrenViews)            
            {
                // Each child view's built content is served under the href in its properties, and
                // its KML updates come back to this object.
                m_GeoWebserver.AddBaseFile(view.Properties.Href, view.build());

                view.SetGeoItemUpdateSink(this);
            }

            // The root file is registered after all child files have been added.
            m_GeoWebserver.AddBaseFile(m_RootView.Href, m_RootView.build());

            lock (m_TempFileBuffer)
            {
                // Clearing here drops any updates buffered before the views were rebuilt.
                m_TempFileBuffer.Clear();
            }
        }

        public void RegisterRootView()
        {            
            // If a layer with the root id already exists, the root's network link is reported to
            // the server as sent instead of pushing the file again.
            IFeatureGE existing = m_Instance.GetLayer(m_RootView.Properties.Id);

            if (existing != null)
            {
                Trace.WriteLine("RootView is already Provided");
                m_GeoWebserver.FileSent(m_RootView.Properties.NetworkLink);
                return;
            }

            m_Instance.PushFile(m_RootView.Href);
        }

        /// <summary>
        /// Returns true only when the object is not disposed and the server reports the base file
        /// as sent. On true, it first pushes every buffered file in arrival order and empties the
        /// buffer. For example, if two updates arrive before the base file is sent, both are
        /// buffered; the next true call pushes both before the caller pushes its own file.
        /// </summary>
        public bool ReadyForUpdate()
        {
            bool result = false;

            if (m_Disposed)
            {
                return result;
            }

            if (m_GeoWebserver.BaseFileSent)
            {
                result = true;
            }
            if (result == true)
            {
                lock (m_TempFileBuffer)
                {
                    foreach (string filename in m_TempFileBuffer)
                    {
                        m_Instance.PushUpdate(filename);
                    }
                    m_TempFileBuffer.Clear();
                }
            }
            return result;
        }

        /// <summary>
        /// Only views that report Indipendent() send updates here, but every view gets this object
        /// for item subscriptions.
        /// </summary>
        public void PrepareItems()
        {
            foreach (IxGeoView   view in m_GeoModel.Views)
            {
                if (view.Indipendent())
                {
                    view.SetGeoItemUpdateSink(this);
                }
                view.SetItemSubscribtor(this);
            }
        }              

        public void Update()
        {
            foreach (IxGeoView view in m_GeoModel.Views)
            {
                // Hidden views are not refreshed.
                if (!view.IsHidden())
                {
                    view.update();
                }
            }
        }

        public void Stop()
        {
            // The server is stopped first, then each view is stopped and its direct child items
            // are unsubscribed.
            m_GeoWebserver.Stop();

            foreach (IxGeoView view in m_GeoModel.Views)
            {
                view.stop();
                UnregisterGeoItems(view.childrenItems);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_GeoWebserver.Dispose();
                m_Disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
       

        #region IxGeoContentCtrl members
        public void ShowGoogleEarthLayer(string layerId)
        {
            m_Instance.ShowInDataBase(layerId);
        }

        public void HideGoogleEarthLayer(string layerId)
        {
            m_Instance.HideInDataBase(layerId);
        }

        public void ShowItem(string itemId)
        {
            // An unknown id gives no command object, and the call does nothing.
            IxGeoObjectCommands commandObject = m_GeoModel.GetCommandObjectOfId(itemId);
            if (commandObject != null)
            {
                commandObject.cmd_Show();
            }
        }

        public void HideItem(string itemId)
        {
            IxGeoObjectCommands commandObject = m_GeoModel.GetCommandObjectOfId(itemId);
            if (commandObject != null)
            {
                commandObject.cmd_Hide();
            }
        }

        public void MarkItem(string itemId)
        {
            IxGeoObjectCommands commandObject = m_GeoModel.GetCommandObjectOfId(itemId);
            if (commandObject != null)
            {
                commandObject.cmd_Mark();
            }
        }

        public void DimBackground(double amount)
        {
            Math.Max(1.0, amount);
        }
        #endregion

        #region IxGeoItemUpdateSink members
        public void onGeoItemUpdate(string Id, XmlDocument kmlDoc)
        {
            // Holds the document's lock while it is written to a temp file, so the same document
            // is not changed during the write. The Id argument is not used.
            lock (kmlDoc)
            {
                PushKml(kmlDoc);
            }
        }
        #endregion

        private void PushKml(XmlDocument kmlDoc)
        {
            string filename = m_GeoWebserver.AddTempFile(kmlDoc);
            // ReadyForUpdate flushes older buffered files first, so this file is pushed after them
            // and the order is kept.
            if (ReadyForUpdate())
            {
                m_Instance.PushUpdate(filename);
                return;
            }

            lock (m_TempFileBuffer)
            {
                m_TempFileBuffer.Add(filename);
            }
        }

        #region Eventhandling
        public void RegisterGeoItems(IEnumerable<IxGeoItem> items)
        {
            foreach (IxGeoItem item in items)
            {
                // Measurement ids take priority. An item with any measurement ids gets a
                // measurement subscription filtered by those ids and its PMU ids, even if its id
                // is ISDFolder or PSRFolder. Items that match no branch get no subscription.
                if (item.Properties.MeasurementIds.Count() > 0)
                {
                    // register for MeasurmentEvents
                    m_EventDataProvider.SubscribeFiltered(item.EventCallback, eEventSubscriptionType.MEASUREMENT, item.Properties.MeasurementIds, item.Properties.PmuIds);
                }
                else if (item.Properties.Id == "ISDFolder")
                {
                    m_EventDataProvider.SubscribeFiltered(item.EventCallback, eEventSubscriptionType.INTER_PSR_DISTURBANCE);
                }
                else if (item.Properties.Id == "PSRFolder")
                {
                    m_EventDataProvider.SubscribeFiltered(item.EventCallback, eEventSubscriptionType.PSR);
                }
            }
        }

        public void RegisterGeoItem(IxGeoItem item)
        {

            // Unlike RegisterGeoItems, this handles only the measurement case; folder items are
            // not subscribed here.
            if (item.Properties.MeasurementIds.Count() > 0)
            {
                // register for MeasurmentEvents
                m_EventDataProvider.SubscribeFiltered(item.EventCallback, eEventSubscriptionType.MEASUREMENT, item.Properties.MeasurementIds, item.Properties.PmuIds);
            }
        }

        public void UnregisterGeoItem(IxGeoItem item)
        {
            // Subscriptions are removed by callback, so the item must return the same
            // EventCallback it gave when registered.
            m_EventDataProvider.Unsubscribe(item.EventCallback);
        }

        public void UnregisterGeoItems(IEnumerable<IxGeoItem> Items)       
        {
            foreach (IxGeoItem item in Items)
            {
                m_EventDataProvider.Unsubscribe(item.EventCallback);
            }
        }
        #endregion

        public bool GeoWebServerIsBind
        {
            // Reports the server's IsBind state.
            get { return m_GeoWebserver.IsBind; }
        }

    }
}
