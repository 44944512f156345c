using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using EARTHLib;
using Siemens.Energy.Siguard.Engineer.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// The map of the UI: loads the geo configuration files, serves their KML on the local web
    /// server, starts Google Earth and lets it load the root layer; the items follow the PDP events
    /// from then on. The UI has no map widget of its own: Google Earth shows the map.
    /// </summary>
    public class GeoService : IGEService, IDisposable
    {
        /// <summary>
        /// Seconds Google Earth may take to start.
        /// </summary>
        private const int _timeout = 120;

        private IConfigurationService m_ConfigService;
        private IDPService m_DPService;
        private GeoConfig m_GeoModel;
        private GeoItemTypeModel m_GeoItemTypeModel;
        private KmlModel m_KmlModel;
        private GeoDataPresenter m_GeoDataProvider;
        private GoogleEarthInstance m_Instance = GoogleEarthInstance.Instance;
        private List<GeoControlData> m_GeoControlData = new List<GeoControlData>();
        private bool m_Ready;

        [ServiceDependency]
        public IConfigurationService ConfigService
        {
            get { return m_ConfigService; }
            set { m_ConfigService = value; }
        }

        [ServiceDependency]
        public IDPService DPService
        {
            set { m_DPService = value; }
        }

        /// <summary>
        /// Set by the consistency check when Google Earth does not show what was sent.
        /// </summary>
        public bool WrongGeItemModelRepresentation { get; set; }

        [EventPublication("OnGeoFileLoaded", PublicationScope.Global)]
        public event EventHandler<EventArgs> sendEventGeoFileLoaded;

        [EventPublication("OnGeoReady", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<bool>> EventGeoReady;

        [EventPublication("GeoSelectedMeasurements", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<IEnumerable<long>>> GeoSelectedMeasurements;

        /// <summary>
        /// Loads the geo configuration, serves its layers and starts Google Earth in the background.
        /// </summary>
        public void StartDataModel()
        {
            m_GeoModel = new GeoConfig(m_ConfigService, this);
            m_GeoModel.LoadConfguration(m_ConfigService.GetGeoConfigFiles());
            m_GeoItemTypeModel = new GeoItemTypeModel(m_GeoModel);
            m_KmlModel = new KmlModel(m_GeoModel);
            sendEventGeoFileLoaded(this, EventArgs.Empty);

            m_GeoDataProvider = new GeoDataPresenter(m_Instance, m_GeoModel, m_DPService);
            m_GeoDataProvider.PrepareViews();
            m_GeoDataProvider.PrepareItems();

            foreach (IxGeoItem item in m_GeoModel.GeoItems)
            {
                if (item.Properties.MeasurementIds.Count > 0)
                {
                    GeoControlData data = new GeoControlData();
                    data.Type = item.GeoItemType.Properties.Name;
                    data.Name = item.Properties.Name;
                    data.Partner = item.Properties.Id;
                    data.MeasurementId.AddRange(item.Properties.MeasurementIds);
                    m_GeoControlData.Add(data);
                }
            }
            ThreadPool.QueueUserWorkItem(state => Start());
        }

        /// <summary>
        /// Starts Google Earth and, once it is ready, lets it load the root layer; publishes
        /// OnGeoReady with the outcome.
        /// </summary>
        public void Start()
        {
            m_Instance.Start();
            DateTime timeouttime = DateTime.Now.AddSeconds(_timeout);
            while (m_Instance.WaitForProcess() != GoogleEarthInstance.GoogleEarthState.Started_Ready && DateTime.Now < timeouttime)
            {
                Thread.Sleep(100);
            }
            m_Ready = m_Instance.WaitForProcess() == GoogleEarthInstance.GoogleEarthState.Started_Ready;
            if (m_Ready)
            {
                m_GeoDataProvider.RegisterRootView();
            }
            EventGeoReady(this, new DataEventArgs<bool>(m_Ready));
        }

        public bool Ready()
        {
            return m_Ready;
        }

        /// <summary>
        /// The shell asks on each activation: updates that waited for Google Earth to load the
        /// layers go out.
        /// </summary>
        [EventSubscription("RefreshGE", ThreadOption.Background)]
        public void OnRefreshGE(object sender, EventArgs e)
        {
            if (m_GeoDataProvider != null)
            {
                m_GeoDataProvider.ReadyForUpdate();
            }
        }

        public IxGeoMainWidgetCtrl GeWidget
        {
            get { return null; }
        }

        public IxGeoSelectionCtrl GeSelection
        {
            get { return null; }
        }

        public IxGeoContentCtrl GeContent
        {
            get { return m_GeoDataProvider; }
        }

        public IxGeoItemTypeModel GeTypeModel
        {
            get { return m_GeoItemTypeModel; }
        }

        public IxGeoItemModel GeItemModel
        {
            get { return null; }
        }

        public IxKmlModel KmlModel
        {
            get { return m_KmlModel; }
        }

        /// <summary>
        /// One entry per item with measurements: the item type, the item's name and id, its channels.
        /// </summary>
        public List<GeoControlData> GeoControlData
        {
            get { return m_GeoControlData; }
        }

        public void SelectMeasurements(IEnumerable<long> ChannelIds)
        {
            GeoSelectedMeasurements(this, new DataEventArgs<IEnumerable<long>>(ChannelIds));
        }

        public bool GeIsCompatible
        {
            get { return true; }
        }

        public bool GeoWebServerIsBind
        {
            get { return m_GeoDataProvider != null && m_GeoDataProvider.GeoWebServerIsBind; }
        }

        public bool GeoDataProviderIsReadyForUpdate
        {
            get { return m_GeoDataProvider != null && m_GeoDataProvider.ReadyForUpdate(); }
        }

        /// <summary>
        /// Appends Google Earth's camera as a LookAt to the document element.
        /// </summary>
        public void StoreStartupGeLookAt(XmlDocument xmlDoc)
        {
            ICameraInfoGE camera = m_Instance.GetCamera();
            GeoCameraData lookAt = new GeoCameraData();
            lookAt.Lat = camera.Latitude;
            lookAt.Lon = camera.Longitude;
            lookAt.Alt = camera.Altitude;
            lookAt.Head = camera.Heading;
            lookAt.Tilt = camera.Tilt;
            lookAt.Range = camera.Range;
            lookAt.AltMode = camera.AltitudeMode;
            xmlDoc.DocumentElement.AppendChild(lookAt.CreateLookAt(xmlDoc));
        }

        public void RegisterGeographicalView(IxChannelDataProvider geoChannelProvider, IxChannelDataCallback geoChannelDataCallback)
        {
            geoChannelProvider.SubscribeCallBack(geoChannelDataCallback);
        }

        /// <summary>
        /// Stops the web server and the event subscriptions, and Google Earth unless another
        /// program runs it.
        /// </summary>
        public void Dispose()
        {
            if (m_GeoDataProvider != null)
            {
                m_GeoDataProvider.Stop();
                m_GeoDataProvider.Dispose();
                m_GeoDataProvider = null;
            }
            if (!m_Instance.goolgeearth_already_run_by_other_application)
            {
                m_Instance.StopAndKillProcess();
            }
            if (m_GeoModel != null)
            {
                m_GeoModel.Dispose();
                m_GeoModel = null;
            }
            if (m_GeoItemTypeModel != null)
            {
                m_GeoItemTypeModel.Dispose();
                m_GeoItemTypeModel = null;
            }
        }
    }
}
