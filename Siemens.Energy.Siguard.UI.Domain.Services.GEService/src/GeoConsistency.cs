/*
 * Keeps each geo application's list of deleted sub-items in step with the child features that the
 * GE layer still reports for that application. A timer starts disabled. DemandCheckConsistency
 * arms it and PauseCheckConsistency stops it. Each tick runs CheckConsistency through a
 * GeoConsistencyOnTimeChecker wrapper, which locks the application collection and checks the
 * applications one by one. Names that are gone are dropped from the deleted list. Names still
 * present after a tolerance are deleted again and counted in a dictionary shared by all
 * applications. A count above ten sets the service's WrongGeItemModelRepresentation flag, and
 * later passes then skip every application.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;

using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.Engineer.Domain.Services;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoConsistency : IDisposable
    {
        /// <summary>
        /// This also serves as the slow-run threshold in CheckConsistency. A pass longer than 5000
        /// ms is logged, and one longer than CheckConsistencyIsSlowInMS (10000 ms) passes true as
        /// the logging call's third argument.
        /// </summary>
        const int CheckConsistencyStartTimerInMS = 5000;
        const int CheckConsistencyPeriodeInMS = 30000;
        const int CheckConsistencyIsSlowInMS = 10000;
        /// <summary>
        /// A deleted name may still appear among the GE children for this many seconds after its
        /// LastUpdate before an extra delete is issued.
        /// </summary>
        const double DeleteWaitToleranceInSec = 3;
        /// <summary>
        /// This cap on an application's DeletedSubItems is enforced only when that application's GE
        /// layer cannot be obtained.
        /// </summary>
        const int MaxAppDeletedSubItems = 1000;

        GeoConfig m_GeoConfig;
        Timer m_CheckConsistencyTimer;
        TimerCallback m_CheckConsistencyCallBack;


        public GeoConsistency(GeoConfig geoConfig)
        {
            m_GeoConfig = geoConfig;
            // The timer calls CheckConsistency on the wrapper, which is given this instance,
            // rather than calling this class directly.
            m_CheckConsistencyCallBack = new TimerCallback(new GeoConsistencyOnTimeChecker(this).CheckConsistency);
            // A due time and period of -1 create the timer disabled, so no check runs until
            // DemandCheckConsistency arms it.
            m_CheckConsistencyTimer = new Timer(m_CheckConsistencyCallBack, null, -1, -1);
        }

        /// <summary>
        /// This flag is true while a run is pending, so repeated demands do not keep pushing the
        /// first run back. CheckConsistency clears it when a pass starts.
        /// </summary>
        bool m_DoCheckConsistency;
        public void DemandCheckConsistency()
        {
            // The first demand arms a run after 5000 ms and then every 30000 ms. Further calls do
            // nothing until a pass clears the flag.
            if (m_DoCheckConsistency == false)
            {
                m_DoCheckConsistency = true;
                m_CheckConsistencyTimer.Change(CheckConsistencyStartTimerInMS, CheckConsistencyPeriodeInMS);
            }
        }

        public void PauseCheckConsistency(bool pause)
        {
            if (pause == true)
            {
                // Setting the flag while the timer is stopped turns DemandCheckConsistency into a
                // no-op, so no other caller can restart checks during a pause.
                m_DoCheckConsistency = true;
                m_CheckConsistencyTimer.Change(-1, -1);
            }
            else
            {
                // The flag is cleared first so that DemandCheckConsistency actually re-arms the
                // timer.
                m_DoCheckConsistency = false;
                DemandCheckConsistency();
            }
        }

        /// <summary>
        /// This counts extra deletes per sub-item name. It is keyed by name alone, so it is shared
        /// across all applications and all passes. An entry leaves only when its name is removed in
        /// the code below.
        /// </summary>
        Dictionary<string, int> m_CountExtraDeleteForSubItems = new Dictionary<string, int>();
        public void CheckConsistency()
        {
            // The flag is cleared before the work starts, so a demand made during this pass,
            // including the re-demand at the end of the per-application check, re-arms the timer.
            m_DoCheckConsistency = false;

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // The lock on GeoApplications is held for the whole pass. Any code locking the same
            // collection waits until every application is processed, and the timing below includes
            // that wait.
            lock (m_GeoConfig.GeoApplications)
            {
                foreach (var geoApp in m_GeoConfig.GeoApplications.Values)
                {
					// Once one application's check sets WrongGeItemModelRepresentation, the
					// remaining applications in this pass are skipped as well.
					if (m_GeoConfig.GeoService.WrongGeItemModelRepresentation == false)
	                {
						CheckConsistency(geoApp);
					}
                }
            }

            stopWatch.Stop();
            {
                int time = (int)stopWatch.ElapsedMilliseconds;
                if (time > CheckConsistencyStartTimerInMS)
                {
                    ErrorInfoLog.LogMessage("CheckConsistency takes a long time for GE get children: " + time + " ms",
                        TraceEventType.Information, time > CheckConsistencyIsSlowInMS);
                }
            }
        }

        void CheckConsistency(IGeoApplication app)
        {
            EARTHLib.IFeatureGE appGeItem = null;
            try
            {
                // COM and cast failures are logged and leave appGeItem null, which is then handled
                // like a missing layer.
                appGeItem = GoogleEarthInstance.Instance.GetLayer(((GeoItem) app).Properties.Name);
            }
            catch (COMException cex)
            {
                ErrorInfoLog.LogException("Catched GE COMException caused by GetLayer.", cex, TraceEventType.Information);
            }
            catch (InvalidCastException icex)
            {
                ErrorInfoLog.LogException("Catched GE InvalidCastException caused by GetLayer.", icex, TraceEventType.Information);
            }

            if (appGeItem == null)
            {
                // Application deleted
                lock (app.DeletedSubItems)
                {
                    // Without a layer nothing can be compared, so the list is only bounded: above
                    // 1000 entries it is cleared completely, while the shared counts stay.
                    if (app.DeletedSubItems.Count > MaxAppDeletedSubItems)
                    {
                        Trace.WriteLine("Remove of all DeletedSubItems from: " + ((GeoItem)app).Properties.Name);
                        app.DeletedSubItems.Clear();
                    }
                }
                return;
            }

            EARTHLib.IFeatureCollectionGE appGeItems = null;
            try
            {
                appGeItems = appGeItem.GetChildren();
            }
            catch (COMException cex)
            {
                ErrorInfoLog.LogException("Catched GE COMException caused by GetChildren.", cex, TraceEventType.Information);
            }
            catch (InvalidCastException icex)
            {
                ErrorInfoLog.LogException("Catched GE InvalidCastException caused by GetChildren.", icex, TraceEventType.Information);
            }

            // If the children cannot be read, this application's list is left unchanged until the
            // next pass.
            if (appGeItems == null)
            {
                return;
            }

            lock (app.DeletedSubItems)
            {
                List<string> deletedItemsToRemove = new List<string>();
                List<string> deletedItemsForExtraDelete = new List<string>();

                // The keys are 1-based to match the COM collection's indexing. If reading a name
                // throws, the loop stops and only the names read so far are kept, so the later
                // 1..Count lookup stays within existing keys.
                Dictionary<int, string> appGeItemsNames = new Dictionary<int, string>();
                try
                {
                    for (int no = 1; no <= appGeItems.Count; no++)
                    {
                        appGeItemsNames.Add(no, ((EARTHLib.IFeatureGE)appGeItems[no]).Name);
                    }
                }
                catch (COMException cex)
                {
                    ErrorInfoLog.LogException("Catched GE COMException by appGeItems[no].Name.", cex, TraceEventType.Information);
                }
                catch (InvalidCastException icex)
                {
                    ErrorInfoLog.LogException("Catched GE InvalidCastException caused by appGeItems[no].Name.", icex, TraceEventType.Information);
                }

                // Names are collected into the two lists so that DeletedSubItems is not modified
                // while its keys are being enumerated.
                foreach (string appGeItemDeletedName in app.DeletedSubItems.Keys)
                {
                    bool stillExist = false;
                    for (int no = 1; no <= appGeItemsNames.Count; no++)
                    {
                        if (appGeItemDeletedName == appGeItemsNames[no])
                        {
                            DateTime lastUpdate = ((GeoItem)app.DeletedSubItems[appGeItemDeletedName]).LastUpdate;
                            DateTime lastUpdatPlusTolerance = lastUpdate.AddSeconds(DeleteWaitToleranceInSec);
                            // Example: a LastUpdate of 10:00:00 gives 10:00:03. A pass at 10:00:05
                            // finds that earlier than now and queues an extra delete, while a pass
                            // at 10:00:02 only marks the name as still existing.
                            if (lastUpdatPlusTolerance.CompareTo(DateTime.Now) < 0)
                            {
                                // Deleted item exist, but is to long in the deleted list
                                deletedItemsForExtraDelete.Add(appGeItemDeletedName);
                            }
                            stillExist = true;
                            break;
                        }
                    }

                    if (!stillExist)
                    {
                        // Deleted item isn't existing any more. Remove from list
                        deletedItemsToRemove.Add(appGeItemDeletedName);
                    }
                }

                if (deletedItemsForExtraDelete.Count > 0)
                {
                    foreach (string deleteItemName in deletedItemsForExtraDelete)
                    {
                        // The first extra delete for a name stores 1, and each later one adds 1.
                        if (!m_CountExtraDeleteForSubItems.ContainsKey(deleteItemName))
                        {
                            m_CountExtraDeleteForSubItems.Add(deleteItemName, 1);
                        }
                        else
                        {
                            m_CountExtraDeleteForSubItems[deleteItemName] = m_CountExtraDeleteForSubItems[deleteItemName] + 1;
                        }

                        // Extra tries to delete an GE item 
                        app.DeletedSubItems[deleteItemName].cmd_DeleteAgain();
                    }

                    ErrorInfoLog.LogMessage("To many AppGeoItems! Elements:( " + string.Join(", ", deletedItemsForExtraDelete.ToArray()) +
                        " ). Try to solve by extra delete at:" + DateTime.Now.ToLongTimeString(), TraceEventType.Information);

                    List<string> elementsNeedDeleteTriesAbove3 = new List<string>();
                    List<string> elementsNeedDeleteTriesAbove10 = new List<string>();
                    // The scan covers every name in the shared dictionary, not only the names
                    // deleted again in this pass. Counts from 4 to 10 produce a warning, and
                    // counts above 10 are queued for removal.
                    foreach (var countExtraDeletePair in m_CountExtraDeleteForSubItems)
                    {
                        if (countExtraDeletePair.Value > 10)
                        {
                            elementsNeedDeleteTriesAbove10.Add(countExtraDeletePair.Key);

                            deletedItemsToRemove.Add(countExtraDeletePair.Key);
                        }
                        else if (countExtraDeletePair.Value > 3)
                        {
                            elementsNeedDeleteTriesAbove3.Add(countExtraDeletePair.Key);
                        }
                    }

                    if (elementsNeedDeleteTriesAbove3.Count > 0)
                    {
                        ErrorInfoLog.LogMessage("Extra tries to delete AppGeoItems failed at least three times! Elements:( " + string.Join(", ", elementsNeedDeleteTriesAbove3.ToArray()) + " ).", TraceEventType.Warning);
                    }

                    if (elementsNeedDeleteTriesAbove10.Count > 0)
                    {
                        ErrorInfoLog.LogMessage("Extra tries to delete AppGeoItems failed ten times! Elements:( " + string.Join(", ", elementsNeedDeleteTriesAbove10.ToArray()) + " ). GoogleEarth restarts.",
                            TraceEventType.Error);

                        // Reset GE and all items will be shown new
						m_GeoConfig.GeoService.WrongGeItemModelRepresentation = true;

                        // Names are removed from this application's list and their counts are
                        // dropped, even for names that belong to other applications. The return
                        // skips the re-demand, so only a pending or earlier demand keeps the timer
                        // running.
                        foreach (string deleteItemName in deletedItemsToRemove)
                        {
                            app.DeletedSubItems.Remove(deleteItemName);
                            m_CountExtraDeleteForSubItems.Remove(deleteItemName);
                        }

                        return;
                    }

                    // Stay alive for more extra delete tries
                    DemandCheckConsistency();
                }

                // This is reached when no extra delete was needed or none exceeded ten tries. It
                // drops names GE no longer reports and resets their counts.
                foreach (string deleteItemName in deletedItemsToRemove)
                {
                    app.DeletedSubItems.Remove(deleteItemName);
                    m_CountExtraDeleteForSubItems.Remove(deleteItemName);
                    
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // The timer is released only when disposing is true. Setting it to null makes a second
            // Dispose call a no-op.
            if (disposing && m_CheckConsistencyTimer != null)
            {
                m_CheckConsistencyTimer.Dispose();
                m_CheckConsistencyTimer = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
