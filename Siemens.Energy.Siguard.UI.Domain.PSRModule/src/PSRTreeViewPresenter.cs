/*
 * Builds a tree model of PSR applications, jobs, modes and mode outputs from the PSR service's
 * configuration and measurement results, shows it in the view, and then keeps per-mode and per-job
 * criticality markers in step with incoming event containers. OnViewSet registers this presenter
 * with the PSR service as a callback, and OnViewReady builds and shows the model, loads favorites,
 * seeds online state and locator from the PSS service, and subscribes last. ReceiveEventData runs
 * under a lock on the model data. It first sets modes named in the delta against the stored
 * container back to Healthy, then applies the incidence levels of the full new container. Each job
 * takes the highest level among its modes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Diagnostics;

using System.Reflection;

using Microsoft.Practices.CompositeUI;

using Siemens.Energy.Siguard.UI.Infrastructure.Interface;

using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.PSRModule.Types;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule
{
    /// <summary>
    /// Presenter for a PSR tree view that the PSR service calls back through IxPSRTreeViewCallback.
    /// </summary>
    public class PSRTreeViewPresenter : Presenter<IPSRTreeView>, IxPSRTreeViewCallback
    {
        #region Members

        /// <summary>
        /// Service handle
        /// </summary>
        IPSRService m_PSRService;

        /// <summary>
        /// Write-only injection point filled by CompositeUI; OnViewSet, OnViewReady and
        /// UpdatePSRTreeData check the field for null before use.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [ServiceDependency]
        public IPSRService M_PSRService
        {
            set { m_PSRService = value; }
        }

        /// <summary>
        /// Handle for PSS service in shell level
        /// </summary>
        IPSSService m_PSSService;
        /// <summary>
        /// Injected PSS service, read only in OnViewReady to seed the online flag and current
        /// locator.
        /// </summary>
        [ServiceDependency]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IPSSService M_PSSService
        {
            set { m_PSSService = value; }
        }

        /// <summary>
        /// model data of the tree view, holding the current event container
        /// to compare new events received with the current ones
        /// </summary>
        PSRModelData m_PSRModelData = new PSRModelData();
        #endregion // Members

        #region Constants

        /// <summary>
        /// Reflection yields the declaring type's name, so this holds "PSRTreeViewPresenter: ".
        /// </summary>
        readonly string m_ClassName = MethodBase.GetCurrentMethod().DeclaringType.Name + ": ";

        /// <summary>
        /// Convenience object for use in calls to the int.Parse(string, IFormatProvider.CultureInfo) and double.Parse(string, IFormatProvider.CultureInfo)
        /// methods (these methods parse a string that uses the invariant culture's format as specified by CultureInfo.InvariantCulture.
        /// </summary>
        readonly CultureInfo m_CultureInfo = System.Globalization.CultureInfo.InvariantCulture;

        #endregion // Constants

        #region IPSRTreeViewCallback members

        /// <summary>
        /// Forwarded from the view; the service identifies this client by this name.
        /// </summary>
        public string TreeViewName { get { return View.TreeViewName; } }

        /// <summary>
        /// Reads back what UpdatePSRTreeViewSettings stored into the view.
        /// </summary>
        public Services.Interfaces.Types.PSRFavTreeView TreeViewFavorites { get { return View.FavoriteSettings; } }

        /// <summary>
        /// The flag decides in LocatorChanged whether a locator move re-evaluates the stored
        /// events.
        /// </summary>
        public void ContextChanged(bool online)
        {
            m_PSRModelData.Online = online;
        }

        /// <summary>
        /// A locator equal to the stored ticks is ignored; otherwise it is stored, and only when
        /// offline is the stored container passed to ReceiveCurrentLocator, whose result is
        /// discarded.
        /// </summary>
        public void LocatorChanged(long currentLocator)
        {
            if (currentLocator != m_PSRModelData.CurrentLocatorTicks)
            {
                m_PSRModelData.CurrentLocatorTicks = currentLocator;
                if (false == m_PSRModelData.Online)
                {
                    ReceiveCurrentLocator(m_PSRModelData.EventDataContainer);
                }
            }
        }

        /// <summary>
        /// Method will be called by PSR service to update connected view widget
        /// with event
        /// </summary>
        /// <param name="eventContainer">container with the current events</param>
        /// <returns> true if a criticality indicator of a mode was set</returns>
        public bool ReceiveEventData(IxEventDataContainer eventContainer)
        {
            // The whole comparison and update runs under this lock so concurrent service calls
            // cannot interleave changes to the nodes and the stored container.
            lock (m_PSRModelData)
            {
                try
                {
                    // An incoming container equal to the stored one skips all work and the method
                    // returns false.
                    if (!eventContainer.EqualContainer(m_PSRModelData.EventDataContainer))
                    {
                        #region EventDataContainer and general event handling

                        bool indicatorSet = false;
                        bool needUpdate = false;
                        bool isModeEntry;
                        // The delta is taken against the previous container, so it must be
                        // computed before the next line overwrites the stored one.
                        IxEventDataContainer updateEventContainer = eventContainer.Delta(m_PSRModelData.EventDataContainer);

                        // The stored container is the baseline for the next call's comparison and
                        // is what the second pass below walks.
                        m_PSRModelData.EventDataContainer = (EventDataContainer)eventContainer.Clone();

                        // update event for all signals with deleted events --> treated as healthy signal
                        foreach (KeyValuePair<long, List<IxEventData>> detail in updateEventContainer.Events())
                        {
                            foreach (IxEventData data in detail.Value)
                            {
                                // Both flags are reset per event item, not per job, so once a mode
                                // changes, every later job visited for the same item is also
                                // re-evaluated.
                                needUpdate = false;
                                isModeEntry = false;
                                foreach (PSRNode psrNode in m_PSRModelData.PSRNodes)
                                {
                                    foreach (JobNode jobNode in psrNode.JobNodes)
                                    {
                                        // This pass always uses Healthy, so only modes not already
                                        // Healthy are changed.
                                        PSREventType eventType = PSREventType.Healthy;
                                        string path = null;
                                        // The mode's new type is written inside
                                        // HasModeEventChanged, and path is filled only when the
                                        // type differed; otherwise it stays null and no marker
                                        // call is made.
                                        if (HasModeEventChanged(jobNode, data.ElementId, eventType, ref path))
                                        {
                                            needUpdate = true;
                                            if (View.SetCriticalityIndicator(path, (int)eventType))
                                            {
                                                indicatorSet = true;
                                            }
                                        }

                                        PSREventType jobEventType;
                                        // A job is re-evaluated only after a mode change; its
                                        // marker result does not affect indicatorSet, which
                                        // reflects mode markers only.
                                        if (needUpdate && HasJobEventChanged(jobNode, out jobEventType))
                                        {
                                            View.SetCriticalityIndicator(jobNode.PathName, (int)jobEventType);
                                        }

                                        // The search stops at the first job owning this mode id,
                                        // and the break below also leaves the PSR loop; for
                                        // example, a mode in the second job of the first PSR
                                        // checks job one, updates job two, then exits both loops.
                                        isModeEntry = jobNode.ModeNodes.Exists(mode => mode.ModeId == data.ElementId);
                                        if (isModeEntry)
                                        {
                                            break;
                                        }
                                    }
                                    if (isModeEntry)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // This pass runs after the reset pass, so a mode id seen in both ends with
                        // the level from the current container.
                        foreach (var detail in m_PSRModelData.EventDataContainer.Events())
                        {
                            foreach (var data in detail.Value)
                            {
                                needUpdate = false;
                                isModeEntry = false;
                                foreach (PSRNode psrNode in m_PSRModelData.PSRNodes)
                                {
                                    foreach (JobNode jobNode in psrNode.JobNodes)
                                    {
                                        // eNormal, ePSR and any unlisted incidence map to Healthy,
                                        // so they can also clear a marker.
                                        PSREventType eventType = GetCriticalityLevel(data.Incidence);
                                        string path = null;
                                        if (HasModeEventChanged(jobNode, data.ElementId, eventType, ref path))
                                        {
                                            needUpdate = true;
                                            if (View.SetCriticalityIndicator(path, (int)eventType))
                                            {
                                                indicatorSet = true;
                                            }
                                        }

                                        PSREventType jobEventType;
                                        if (needUpdate && HasJobEventChanged(jobNode, out jobEventType))
                                        {
                                            View.SetCriticalityIndicator(jobNode.PathName, (int)jobEventType);
                                        }

                                        isModeEntry = jobNode.ModeNodes.Exists(mode => mode.ModeId == data.ElementId);
                                        if (isModeEntry)
                                        {
                                            break;
                                        }
                                    }
                                    if (isModeEntry)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        #endregion // EventDataContainer

                        // The tree is redrawn once, after all markers of both passes are set.
                        View.RefreshTree();
                        // True only if at least one mode marker call returned true.
                        return indicatorSet;
                    }
                }
                catch (InvalidOperationException ex)
                {
                    // Only InvalidOperationException is logged, as a warning, and leads to the
                    // false return below; any other exception propagates to the service.
                    ErrorInfoLog.LogException(ex, TraceEventType.Warning);
                }
                return false;
            }
        }
        #endregion IPSRTreeViewCallback members

        #region Presenter Members

        /// <summary>
        /// Registration happens as soon as the view is attached, before OnViewReady subscribes the
        /// client by name.
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();
            if (null != m_PSRService)
            {
                m_PSRService.RegisterPSRTreeView(this);
            }
        }

        /// <summary>
        /// The model is built and shown before subscribing, so events received after the
        /// subscription find the nodes in place; the online flag and locator are seeded from the
        /// PSS service in between.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            UpdatePSRTreeData();
            UpdatePSRTreeViewSettings(View.TreeViewName);
            if (null != m_PSSService)
            {
                m_PSRModelData.Online = m_PSSService.IsOnline;
                m_PSRModelData.CurrentLocatorTicks = m_PSSService.LocatorInfo.CurrentLocator;
            }
            if (null != m_PSRService)
            {
                m_PSRService.SubscribePSRClient(View.TreeViewName);
            }
        }

        public override void OnCloseView()
        {
            // The service releases this client by tree view name before the base presenter closes
            // the view.
            m_PSRService.CloseView(TreeViewName);

            base.CloseView();
        }
        #endregion // Presenter Members

        #region Private Methods

        /// <summary>
        /// Without a PSR service the view is shown an empty default model.
        /// </summary>
        void UpdatePSRTreeData()
        {
            if (null != m_PSRService)
            {
                List<IChartMeasurement> appResults = m_PSRService.GetAllAppResults();
                IPSRAppData psrData = m_PSRService.GetAllPSRApplication();
                m_PSRModelData = CreateModelData(psrData, appResults);
            }
            View.ShowData(m_PSRModelData);
        }

        /// <summary>
        /// Each PathName is the node name plus its index in its parent list, joined to the parent
        /// path with backslashes; PSR "A" at index 0 with job "J" at index 1 and mode "M" at index
        /// 2 gives "A0", "A0\J1", "A0\J1\M2" and "A0\J1\M2\Frequency", the keys later passed to
        /// SetCriticalityIndicator.
        /// </summary>
        private PSRModelData CreateModelData(IPSRAppData psrData, List<IChartMeasurement> appResults)
        {
            PSRModelData psrModelData = new PSRModelData();

            try
            {
                foreach (IPSRApplication application in psrData.PSRList)
                {
                    PSRNode psrNode = new PSRNode(application.PSRName);
                    psrNode.PathName = psrNode.PSRName + psrData.PSRList.IndexOf(application).ToString(m_CultureInfo);
                    psrNode.JobNodes = new List<JobNode>();
                    foreach (IPSRJob job in application.Jobs)
                    {
                        JobNode jobNode = new JobNode(job.JobName, job.JobId);
                        jobNode.OriginalSignalRefId = job.SignalRefId;
                        jobNode.OriginalSignalShortName = View.OriginalSignalShortName(job.JobMode.ToString());
                        // Single throws unless exactly one app result has the job's signal id; the
                        // catch below turns that into an assert and rethrow.
                        jobNode.OriginalSignalMeasurementName = appResults.Single(res => res.ID == job.SignalRefId).Name;
                        jobNode.PathName = psrNode.PathName + "\\" + jobNode.JobName + application.Jobs.IndexOf(job).ToString(m_CultureInfo);
                        // Shares the job's index suffix but uses the view's short signal name
                        // instead of the job name.
                        jobNode.OriginalSignalPathName = psrNode.PathName + "\\" + jobNode.OriginalSignalShortName + application.Jobs.IndexOf(job).ToString(m_CultureInfo);
                        jobNode.ModeNodes = new List<ModeNode>();
                        foreach (IPSRMode mode in job.Modes.ModeList)
                        {
                            string modeName = mode.ModeName;
                            // An empty configured mode name is replaced by a name the view builds
                            // from the mode's frequency range.
                            if (string.Empty == modeName)
                            {
                                modeName = View.ModeName(mode.MinFrequency, mode.MaxFrequency);
                            }
                            ModeNode modeNode = new ModeNode(modeName, mode.ModeId);
                            modeNode.PathName = jobNode.PathName + "\\" + modeNode.ModeName + job.Modes.ModeList.IndexOf(mode).ToString(m_CultureInfo);
                            modeNode.ModeTypes = new List<ModeType>();
                            foreach (IPSROutput output in mode.Outputs)
                            {
                                ModeType modeType;
                                switch (output.PhysicalType)
                                {
                                    case PSRPhysType.Freq:
                                        modeType = new ModeType("Frequency");
                                        break;
                                    case PSRPhysType.Mode:
                                        modeType = new ModeType("Magnitude");
                                        break;
                                    case PSRPhysType.Dmprat:
                                        modeType = new ModeType("Damping ratio");
                                        break;
                                    // Only Criticality outputs record DOE channel ids, at mode,
                                    // job and model level; a mode with several such outputs keeps
                                    // the last id.
                                    case PSRPhysType.Index:
                                        modeType = new ModeType("Criticality");
                                        modeNode.DOEChannelId = output.OutputId;
                                        jobNode.DOEChannelIds.Add(output.OutputId);
                                        psrModelData.DOEChannelIds.Add(output.OutputId);
                                        break;
                                    default:
                                        modeType = new ModeType("<unknown>");
                                        break;
                                }
                                modeType.ModeTypeRefId = output.OutputId;
                                // As for the job signal, exactly one app result must match the
                                // output id or Single throws.
                                modeType.MeasurementName = appResults.Single(res => res.ID == output.OutputId).Name;
                                modeType.PathName = modeNode.PathName + "\\" + modeType.ModeTypeName;
                                modeNode.ModeTypes.Add(modeType);
                            }
                            jobNode.ModeNodes.Add(modeNode);
                        }
                        psrNode.JobNodes.Add(jobNode);
                    }
                    psrModelData.PSRNodes.Add(psrNode);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through Trace.Assert and then rethrown as a new Exception
                // carrying the original message and the original's inner exception.
                string errMsg = "Exception occured during creation PSR Application data model from PDP_Config file: " + ex.Message;
                Trace.Assert(false, errMsg);
                throw new Exception(ex.Message, ex.InnerException);
            }
            return psrModelData;
        }

        bool ReceiveCurrentLocator(EventDataContainer container)
        {
            return true;
        }

        /// <summary>
        /// Maps event incidences to marker levels whose integer values are used as image indices by
        /// the view.
        /// </summary>
        PSREventType GetCriticalityLevel(eEventIncidence incidenceLevel)
        {
            switch (incidenceLevel)
            {
                case eEventIncidence.eNormal:
                    return PSREventType.Healthy;
                case eEventIncidence.ePSR:
                    return PSREventType.Healthy;
                case eEventIncidence.ePSRUndampedCriticalPowerSwing:
                    return PSREventType.Fatal;
                case eEventIncidence.ePSRCriticalPowerSwing:
                    return PSREventType.Critical;
                case eEventIncidence.ePSRDistinctPowerSwing:
                    return PSREventType.Warning;
                case eEventIncidence.ePSRNotifiedPowerSwing:
                    return PSREventType.Info;
                default:
                    return PSREventType.Healthy;
            }
        }

        /// <summary>
        /// Returns true at the first mode with this id whose stored type differs, after storing the
        /// new type and its path; a match already at that type returns false and leaves modePath
        /// unchanged.
        /// </summary>
        bool HasModeEventChanged(JobNode jobNode, long modeId, PSREventType modeEvent, ref string modePath)
        {
            foreach (ModeNode mode in jobNode.ModeNodes)
            {
                if (modeId == mode.ModeId)
                {
                    if (modeEvent != mode.ModeEventType)
                    {
                        modePath = mode.PathName;
                        mode.ModeEventType = modeEvent;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the job's modes keeping the larger numeric value of the running level and each
        /// mode's type, starting from Healthy; Enum.Parse turns the integer string back into the
        /// enum. With modes Info and Critical and the job at Healthy, it stores Info, then
        /// Critical, and returns true.
        /// </summary>
        bool HasJobEventChanged(JobNode jobNode, out PSREventType newEvent)
        {
            bool changed = false;
            newEvent = PSREventType.Healthy;
            foreach (ModeNode mode in jobNode.ModeNodes)
            {
                newEvent = (PSREventType)System.Enum.Parse(typeof(PSREventType), Math.Max((int)newEvent, (int)mode.ModeEventType).ToString(m_CultureInfo));
                if (jobNode.JobEventType != newEvent)
                {
                    jobNode.JobEventType = newEvent;
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// Favorites are fetched from the service by tree view name and held by the view, from
        /// which TreeViewFavorites reads them.
        /// </summary>
        void UpdatePSRTreeViewSettings(string id)
        {
            View.FavoriteSettings = m_PSRService.GetPSRTreeViewFavorites(id);
        }

        #endregion Private Methods
    }
}
