using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using System.Diagnostics;
using System.Threading;

using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI.Utility;
using System.Runtime.CompilerServices;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;


namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    [Service(typeof(IGEService))]
    public class GeoService: IGEService, IValidator, IDisposable
    {

        /// <summary>
        /// This is the limit for one start attempt. Start may make up to 5 attempts.
        /// </summary>
        private const int _timeout = 120;   // timeout {in secs) the starting of google earth


        #region private variables

        private IValidationService m_ValidationService;
        private IProjectService m_ConfigService;
        private GeoItemModel m_GeoItemModel;
        private KmlModel m_KmlModel;
        private GeoItemTypeModel m_GeoItemTypeModel;
        private GeoConfig m_GeoModel;
        private GeoDataPresenter m_GeoDataProvider;
        private GeoMainWidgetCtrl m_GeoMainWidgetController;
        private GoogleEarthInstance m_Instance; // only here for GeoMainWidgetController
        private Boolean m_Ready;
        private Boolean m_Loaded = false;

        #endregion

        #region public Interface

        // Constructors
        public GeoService()
        {
        }

        /// <summary>
        /// This becomes true only after a start attempt finishes with Google Earth ready.
        /// OnProjectEmpty does not reset it.
        /// </summary>
        public Boolean Ready() { return m_Ready; }

        #endregion

        #region private Interface

        public void StartDataModel()
        {
            // LoadConfguration takes a list of files, and here it holds only the project's
            // graphics file.
            List<string> k = new List<string>();
            k.Add(m_ConfigService.GraphicsFileName);
            m_GeoModel.LoadConfguration(k);

            m_GeoItemTypeModel.Reload();
            m_GeoItemModel.Reload();
            sendEventGeoFileLoaded(this, new EventArgs()); // initial data

            // we create an empty presenter
            m_GeoDataProvider = new GeoDataPresenter(this.m_Instance, this.m_GeoModel);
            // load data.
            m_GeoDataProvider.PrepareViews();

        }

        public void StopDataModel()
        {
            // Clearing the configuration first makes the reloaded models empty. The presenter is
            // stopped but kept, and GeoReady and OnGeoReady reuse it.
            m_GeoModel.Clear();
            m_GeoItemTypeModel.Reload();
            m_GeoItemModel.Reload();
            if (m_GeoDataProvider != null)
            {
                m_GeoDataProvider.Stop();
            }
        }

        public void Start() // called indirectly by ProjectLoad event
        {
            Process[] runningProcesses;
            int processCount = 0;
            // When another application runs Google Earth, it is left alone while any "googleearth"
            // process exists. In that case nothing is started, m_Ready stays as it was and
            // OnGeoReady is not published. The flag is cleared only once no such process remains.
            if (m_Instance.goolgeearth_already_run_by_other_application)
            {
                runningProcesses = null;
                processCount = 0;
                runningProcesses = Process.GetProcessesByName("googleearth");
                foreach (Process process in runningProcesses)
                {
                    processCount++;
                }
                if (processCount <= 0)
                {
                    m_Instance.goolgeearth_already_run_by_other_application = false;
                }
                else
                {
                    return;
                }
            }
            // Only an exception in startAsyncInit causes a retry. In the worst case this blocks
            // the pool thread it runs on for about 5 × 120 s plus 4 × 1 s, roughly ten
            // minutes.
            for (int i = 0; i < 5; i++)
            {
                // ready is set inside (but do not wait)
                if (startAsyncInit()) { break; }
                Thread.Sleep(1000);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "GoogleEarth throws unknown exception. Needs further investigations.")]
        private Boolean startAsyncInit()
        {
            DateTime beginStartDateTime = DateTime.Now;
            DateTime timeouttime = DateTime.Now.AddSeconds(_timeout);

            Boolean ready = false;
            Boolean started = true;
            try
            {

                m_Instance.Start();
                // This rebuilds the controller with the started instance. The one built in the
                // ConfigService setter may hold a null instance, because m_Instance is first
                // assigned on ProjectLoad.
                this.m_GeoMainWidgetController = new GeoMainWidgetCtrl(this.m_GeoModel, this.m_Instance);


                // This polls about every 100 ms until Google Earth reports Started_Ready or the
                // 120 s deadline passes. After the ready state it waits a further 200 ms.
                while ((!ready) && (DateTime.Now < timeouttime))
                {

                    if (m_Instance.WaitForProcess() == GoogleEarthInstance.GoogleEarthState.Started_Ready)
                    {
                        System.Threading.Thread.Sleep(200);
                        if (started)
                        {
                            started = false;
                            ready = true;
                        }

                    }
                    if (!ready)
                    {
                        Thread.Sleep(100);
                    }
                }
                // A timeout is only traced. The method still returns true, so Start does not
                // retry, and GeoReady(false) publishes OnGeoReady with false.
                if (DateTime.Now > timeouttime)
                {
                    Trace.WriteLine("Start of Google Earth Timed out");

                }
            }
            catch (Exception e) // try again the next time
            {

                Trace.WriteLine("Start of Google Earth Excepted: " + e.Message);
                // Returning false makes Start sleep 1 s and try again, up to 5 attempts in total.
                return false;

            }


            // GeoReady runs even when ready is false, so subscribers always learn the outcome of
            // an attempt that did not throw.
            GeoReady(ready);
            m_Ready = ready;

            return true;


        }



        #region  Cleanup 

        ~GeoService()
        {
            Dispose(false);
        }


        /// <summary>
        /// Implementation of the IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// dispose of all the remaining resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(Boolean disposing)
        {
            // The finalizer path releases nothing. Everything is released only through Dispose().
            if (disposing)
            {
                // remove all remaining objects

                if (this.m_GeoDataProvider != null)
                    this.m_GeoDataProvider.Stop();

                // The process is killed only when this application started it. A Google Earth run
                // by another application is never stopped here.
                if (m_Instance != null && !m_Instance.goolgeearth_already_run_by_other_application)
                {
                    m_Instance.StopAndKillProcess();
                }

                if (this.m_GeoDataProvider != null)
                {
                    this.m_GeoDataProvider.Dispose();
                    this.m_GeoDataProvider = null;
                }
                if (this.m_GeoModel != null)
                {
                    this.m_GeoModel.Dispose();
                    this.m_GeoModel = null;
                }
                if (this.m_GeoMainWidgetController != null)
                {
                    this.m_GeoMainWidgetController.Dispose();
                    this.m_GeoMainWidgetController = null;
                }
                if (this.m_GeoItemTypeModel != null)
                {
                    this.m_GeoItemTypeModel.Dispose();
                    this.m_GeoItemTypeModel = null;
                }
                if (this.m_GeoItemModel != null)
                {
                    this.m_GeoItemModel.Dispose();
                    this.m_GeoItemModel = null;
                }
            }
        }

        #endregion

        #endregion

        #region convenience stuff

        public IxGeoMainWidgetCtrl GeWidget
        {
            get { return m_GeoMainWidgetController; }
        }

        public IxGeoSelectionCtrl GeSelection
        {
            get { return m_GeoMainWidgetController; }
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
            get { return m_GeoItemModel; }
        }

        public IxKmlModel KmlModel
        {
            get { return m_KmlModel; }
        }

        public IxGeoModel GeModel
        {
            get { return m_GeoModel; }
        }

        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public IProjectService ConfigService
        {
            set
            {
                 m_ConfigService = value;
                // This builds every model from the project service. It must happen before any
                // project event, because the handlers dereference these fields without null
                // checks.
                m_ConfigService.GeService = this;
                m_GeoModel = new GeoConfig(m_ConfigService, this);
                m_GeoItemTypeModel = new GeoItemTypeModel(m_GeoModel);
                m_GeoItemModel = new GeoItemModel(m_GeoModel);
                m_KmlModel = new KmlModel(m_GeoModel);
                m_GeoMainWidgetController = new GeoMainWidgetCtrl(this.m_GeoModel, this.m_Instance);
            }
        }

        

        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public IValidationService ValidationService
        {
            set
            {
                m_ValidationService = value;
                // Registering here makes the validation service call Validate and DataChanged on
                // this instance.
                m_ValidationService.AddValidator(this);
            }
        }

        /// <summary>
        /// first message after a file has been loaded
        /// </summary>
        [EventPublication("OnGeoFileLoaded", PublicationScope.Global)]
        public event EventHandler<EventArgs> sendEventGeoFileLoaded;

        /// <summary>
        /// second message triggered by google earth launch and being ready
        /// </summary>
        [EventPublication("OnGeoReady", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<Boolean>> EventGeoReady;

        [EventPublication("StartValidation", PublicationScope.Global)]
        public event EventHandler<EventArgs> StartValidation;
        [EventPublication("GeoUndoRedo", PublicationScope.Global)]
        public event EventHandler<EventArgs> eventGeoUndoRedo;
        

        /// <summary>
        /// Updates the data presenter each time Google Earth is ready
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("OnGeoReady", ThreadOption.Background)]
        public void OnGeoReady(object sender, EventArgs e)
        {
            // OnGeoReady is a global event, so it can arrive before this service has built a
            // presenter.
            if (m_GeoDataProvider == null)
            {
                m_GeoDataProvider = new GeoDataPresenter(this.m_Instance, this.m_GeoModel);
            }
            m_GeoDataProvider.Update();
        }


        /// <summary>
        /// A Subscriber to the ProjectEmpty event is only called if there had been a project load before
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("ProjectEventDataEmpty", ThreadOption.Background)]
        public void OnProjectEmpty(object sender, EventArgs e)
        {
            StopDataModel();
            // Clearing the flag lets the next ProjectLoad reload the data and start Google Earth
            // again.
            m_Loaded = false;
            if (m_Instance != null && !m_Instance.goolgeearth_already_run_by_other_application)
            {
                m_Instance.StopAndKillProcess();
            }
        }



        /// <summary>
        /// observed for "ProjectUpdate", reloads the item model, publish nothing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        [EventSubscription("ProjectUpdate", ThreadOption.Background)]
        public void OnProjectUpdate(object sender, DataEventArgs<sProjectUpdateData> e)
        {
            eProjectUpdateReason reason = e.Data.Reason;
            eProjectUpdateType type = e.Data.UpdateType;

            // Only the DERY and DEHY update types reload the item model. All other updates leave
            // the models unchanged.
            if ((type == eProjectUpdateType.DERY) || (type == eProjectUpdateType.DEHY))
            {
                this.m_GeoItemModel.Reload();
            }
        }


        /// <summary>
        /// observed for projectSave, publish nothing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("ProjectSave", ThreadOption.Background)]
        public void OnProjectSave(object sender, EventArgs e)
        {
            SaveDataModel();
        }



         /// <summary>
        /// sequence 1: 
        /// If there is a project's update (without termination), then this should be sufficent 
        /// else: Start the google earth instance (always!) goolearth_already_run_by_other_application=false.
        /// 1) receives the "ProjectLoad" event,
        /// 2) starts the www.Google.Earth 
        /// 3) upon successful start, publish "OnGeoReady"
        /// 4) calls LoadDataModel implicitly
        /// 5) finally fires the Geodata provider
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 

        // The graphics file is loaded before ProjectLoad returns, because the project service takes
        // the first undo generation of the graphics right after it; only Google Earth starts in the
        // background.
        [EventSubscription("ProjectLoad", ThreadOption.Publisher)]
        public void OnProjectLoad(object sender, EventArgs e)
        {
            m_Instance = GoogleEarthInstance.Instance;
            if (m_Instance.goolgeearth_already_run_by_other_application && Process.GetProcessesByName("googleearth").Length <= 0)
            {
                m_Instance.goolgeearth_already_run_by_other_application = false;
            }
            // Repeated ProjectLoad events are ignored until OnProjectEmpty clears m_Loaded.
            // StartDataModel must run after m_Instance is assigned, because the presenter is built
            // with it.
            if (!m_Loaded && !m_Instance.goolgeearth_already_run_by_other_application)
            {
                StartDataModel();
                m_Loaded = true;

                // deferred after model readable 
                ThreadPool.QueueUserWorkItem(state => Start());        // launches Google Earth (blocking, up to 5 attempts)
            }
        }


        #endregion

        #region internal private methodes

        private void SaveDataModel()
        {
            // This writes to the same graphics file that StartDataModel loads.
            m_GeoModel.SaveConfiguration(m_ConfigService.GraphicsFileName);
        }



        /// <summary>
        /// create root view in side map, always
        /// </summary>
        /// <param name="Ready"></param>
        private void GeoReady(Boolean Ready)
        {
            if (m_GeoDataProvider == null)
            {
                m_GeoDataProvider = new GeoDataPresenter(this.m_Instance, this.m_GeoModel);
            }

            // The root view is registered only when Google Earth reported ready. OnGeoReady is
            // published in both cases, carrying the flag.
            if (Ready)                                          // connection flag, allow root to be built
                m_GeoDataProvider.RegisterRootView();

            EventGeoReady(this, new DataEventArgs<bool>(Ready));
        }



        /// <summary>
        /// convenience: NOT USED in current release
        /// </summary>
        /// <returns></returns>
        private Boolean ConvertDataModel()
        {
            // use this function to upgrade/downgrade versions.
            return m_GeoModel.ConvertConfiguration(m_ConfigService.GraphicsFileName);
        }


        #region IValidator Members

        public void DataChanged(eProjectUpdateReason reason)
        {
            // A LIMON_CHANGED reason only saves the graphic data with update type XY. It skips the
            // model reload and the undo/redo event.
            if (reason == eProjectUpdateReason.LIMON_CHANGED)
            {
                m_ConfigService.GraphicData.SaveChanges(eProjectUpdateType.XY);
                return;
            }
            // A user's edit is stored as a new generation of the graphics, for undo.
            if (reason == eProjectUpdateReason.DataModified)
            {
                m_ConfigService.GraphicData.SaveChanges(eProjectUpdateType.ECSPECIFICATION);
            }

            m_GeoItemTypeModel.Reload();
            m_GeoItemModel.Reload();

            eventGeoUndoRedo(this, new EventArgs());
        }



        public void PropertiesChanged()
        {
            StartValidation(this, new EventArgs());
        }

        public IEnumerable<ValidationInfo> Validate()
        {
            List<ValidationInfo> validationInfo = new List<ValidationInfo>();

            // m_GeoModel is null before ConfigService is injected and after Dispose. In that case
            // exactly one error entry is returned instead of an empty list.
            if (m_GeoModel != null)
            {
                validationInfo.AddRange(m_GeoModel.Validate(m_ConfigService.GraphicData));
            }
            else
            {
                // create no validation info => error
                ValidationInfo line = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.Graphic, "No Graphics Data is loaded");
                validationInfo.Add(line);
            }

            return validationInfo;
        }
        #endregion 



        #endregion
    }
}
