/*
 * Fills the first page of an ICCP server and passes edits and deletions on that page to the
 * project's data-distribution configuration. UpdateAfterTVSelect checks the selected tree path,
 * then finds each server whose ID equals the selection's last tag. For that server it builds a set
 * of referenced IDs: one headline per ID, its server objects, then the single-event event objects
 * on those IDs. The update and delete methods forward to the configuration. They save straight
 * away or leave the save to a later SaveChanges call, depending on a parameter. The ignore_update
 * field lets UpdateAfterTVSelect return before touching the view.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.ProjectService;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    /// <summary>
    /// Class get and deliver
    /// </summary>
    public class ICCPServerObjectsPresenter : Presenter<IICCPServerObjects>
    {
        /// <summary>
        /// ProjectService Object
        /// </summary>
        private IProjectService _projectService;

        /// <summary>
        /// Formats IDs the same way in every UI culture, so server IDs compare equal to tree tags
        /// and reference IDs make stable dictionary keys.
        /// </summary>
        static CultureInfo m_Ci = CultureInfo.InvariantCulture;

        /// <summary>
        /// Projectservice
        /// </summary>
        [ServiceDependency]
        public IProjectService ProjectService
        {
            get { return _projectService; }
            set { _projectService = value; }
        }


        public bool DeleteICCPObject(ICCP_1stPage_FLAGS flag, long id, string current_selection )
        {
            return false;
        }

        /// <summary>
        /// Saves with PROJECT_CHANGED, unlike the other saves in this class, which use
        /// DATADISTRIBUTION_CHANGED.
        /// </summary>
        public void SaveChanges()
        {
            this.ProjectService.DataDistributionData.SaveChanges(eProjectUpdateType.PROJECT_CHANGED );
        }
        /// <summary>
        /// The last tag of the selection is the server ID that UpdateAfterTVSelect matches against.
        /// Data is saved only when the configuration reports a change and immediate_update is true.
        /// Passing false leaves the save to a later SaveChanges call. Returns the configuration's
        /// result.
        /// </summary>
        public bool UpdateICCPServerObject(ICCP_1stPage_FLAGS flags, long id, string current_selection, bool immediate_update)
        {
            View.EggPtr();
            string tag = TreeNodeHelper.ExtractLastTag(current_selection, false);


            tag = TreeNodeHelper.ExtractLastTag(current_selection, false);

            if (_projectService.DataDistributionData.UpdateICCPServerObject(_projectService.DataDistributionData,
            flags,
            id,
            tag))
            {
                if (immediate_update == true)
                {
                    this.ProjectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ignores the configuration's result: it always saves and returns true.
        /// </summary>
        public bool UpdateICCPServerObject(
          long id, string name, float offset, float slope, bool invert, bool global, ICCP_1stPage_FLAGS flags,
          string current_selection)
        {
            string tag = TreeNodeHelper.ExtractLastTag(current_selection, false);

            _projectService.DataDistributionData.UpdateICCPServerObject(
                _projectService.DataDistributionData,
                id,
                name,
                offset,
                slope,
                invert,
                global,
                flags,
                tag);

            _projectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);

            return true;
        }
        /// <summary>
        /// When wait is true, the deletion stays unsaved until SaveChanges is called; the return
        /// value is the configuration's result either way.
        /// </summary>
        public bool DeleteICCPServerObject(string id_center, string id_object, ICCP_1stPage_FLAGS flag, bool wait)
        {
            View.EggPtr();
            if (_projectService.DataDistributionData.DeleteICCPServerObject(this.ProjectService.DataDistributionData, id_center, id_object, flag) == true)
            {
                if (wait == false)
                {
                    this.ProjectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
                }
                return true;
            }

            return false;
        }
        /// <summary>
        /// Same save rule as DeleteICCPServerObject, applied to an event object shown on the first
        /// page.
        /// </summary>
        public bool DeleteICCPServerEventObject_4_1st_Page(string id_center, string id_object, ICCP_1stPage_FLAGS flag, bool wait)
        {
            View.EggPtr();
            if (_projectService.DataDistributionData.DeleteICCPServerEventObject_4_1st_Page(this.ProjectService.DataDistributionData, id_center, id_object, flag) == true)
            {
                if (wait == false)
                {
                    this.ProjectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// While true, UpdateAfterTVSelect returns false without touching the view. Each path that
        /// reaches a fill or a re-sort sets it back to false.
        /// </summary>
        bool ignore_update = false;

        /// <summary>
        /// Returns false only when ignore_update is set or the ICCP root node is selected. It
        /// returns true otherwise, even when no server matches the last tag.
        /// </summary>
        public bool UpdateAfterTVSelect(string selection)
        {
            if (ignore_update == true)
            {
                return false;
            }


            // The view is reset before the path checks, so selecting the root node leaves the page
            // empty without sorting.
            View.ShowInit();


            string fullpath = TreeNodeHelper.ExtractFullPath(selection);

            // The ICCP root node itself has no server page.
            if (fullpath == TreeTypes.ICCP.ToString())
            {
                return false;
            }


            // Only paths that start with the ICCP branch and end in a server's objects node after
            // the parent part fill the page; other nodes just re-sort the view, leaving it reset.
            if (!(fullpath.IndexOf(TreeTypes.ICCP.ToString()) == 0 && fullpath.Replace(TreeNodeHelper.ExtractParent(selection), "").IndexOf(TreeTypes.ICCPServerObjects.ToString()) >= 0))
            {
                View.Sort();
                ignore_update = false;
                return true;
            }

            // Each server's iccpID, formatted with the invariant culture, is compared with this
            // tag.
            string lastTag = TreeNodeHelper.ExtractLastTag(selection, false);


            View.ResetEggPtr();



            IConfigData tmp = ProjectService.DataDistributionData;
            ICCP_1stPage_FLAGS flag = 0;

            // There is no break, so every server whose ID string equals the tag adds its rows to
            // the same page.
            foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer iccpServer in tmp.iccp.ICCPServer)
            {
                long ident = iccpServer.iccpID;
                if (ident.ToString(m_Ci) != lastTag)
                {
                    continue;
                }

                // The first dictionary is used as a set of reference IDs (key and value are
                // equal): each ID added gets exactly one headline. The second holds ID + element
                // type + incidence key strings already shown, so an event row with the same triple
                // appears only once.
                Dictionary<string, string> measurments_with_sufficient_EventsObjects = new Dictionary<string, string>();
                Dictionary<string, string> used_measurmentValues = new Dictionary<string, string>();

                // The tooltip depends only on the server objects; event objects do not clear it.
                if (iccpServer.ICCPServerData.ICCPServerObjects == null || iccpServer.ICCPServerData.ICCPServerObjects.Length < 1)
                {
                    View.ShowTooltip(true);
                }
                else
                {
                    View.ShowTooltip(false);
                }

                if (iccpServer.ICCPServerData.ICCPServerObjects != null)
                {
                    foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject iccpServerObject in iccpServer.ICCPServerData.ICCPServerObjects)
                    {
                        // Each conditional keeps the previous value unless the reference type
                        // matches, so a type outside these four leaves the flag at 0.
                        flag = 0;

                        flag = (iccpServerObject.refType == PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.CALCULATIONS ? ICCP_1stPage_FLAGS.F_CALCULATION_ENABLED : flag);
                        flag = (iccpServerObject.refType == PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.FAULT_LOCATIONS ? ICCP_1stPage_FLAGS.F_TRAVELINGWAVE_ENABLED : flag);
                        flag = (iccpServerObject.refType == PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.MEASUREMENT_VALUES ? ICCP_1stPage_FLAGS.F_MEASUREMENTVALUES_ENABLED : flag);
                        flag = (iccpServerObject.refType == PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType.SIGNALS ? ICCP_1stPage_FLAGS.F_SIGNALS_ENABLED : flag);

                        // The first object for each reference ID adds a headline before its row.
                        // For example, objects with refIDs 5, 5, 7 give headline 5, row, row,
                        // headline 7, row.
                        if (measurments_with_sufficient_EventsObjects.ContainsKey(iccpServerObject.refID.ToString(m_Ci)) == false)
                        {
                            measurments_with_sufficient_EventsObjects.Add(iccpServerObject.refID.ToString(m_Ci), iccpServerObject.refID.ToString(m_Ci));

                            View.ShowFather_aka_Headline_1stPage(iccpServerObject.refID.ToString(m_Ci), ICCP_1stPage_FLAGS.F_OBJECT_TYPE_NOT_KNOWN);
                        }

                        View.ShowICCPServerObject(iccpServerObject.objectName, iccpServerObject.refID.ToString(m_Ci), iccpServerObject.refType.ToString(), flag, iccpServerObject.slope, iccpServerObject.offset, iccpServerObject.invert, (iccpServerObject.scope == PDP_CONFIG.tICCPScopeType.Global));
                    }

                    // This block sits inside the server-objects null check. A server without
                    // server objects therefore gets no headlines from events, and the later loop
                    // finds an empty set and shows no event rows.
                    if (iccpServer.ICCPServerData.ICCPServerEventObjects != null)
                    {
                        foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject iccpServerObject in iccpServer.ICCPServerData.ICCPServerEventObjects)
                        {
                            // Only event objects with exactly one SIGUARD event are considered.
                            // For those, the keys listed below add a headline for the referenced
                            // element ID; any other key is ignored.
                            if (iccpServerObject.SIGUARDEvent.Length == 1)
                            {
                                switch (iccpServerObject.SIGUARDEvent[0].refIncidenceKey)
                                {
                                    case PDP_CONFIG.tIncidenceKey.DIGITALINPUT:
                                    case PDP_CONFIG.tIncidenceKey.DISTANCE:
                                    case PDP_CONFIG.tIncidenceKey.EXCURSION:
                                    case PDP_CONFIG.tIncidenceKey.MINOR_ALARM:
                                    case PDP_CONFIG.tIncidenceKey.MAJOR_ALARM:
                                    case PDP_CONFIG.tIncidenceKey.SEVERE_ALARM:
                                    case PDP_CONFIG.tIncidenceKey.SPECTRUM_MONITORING:
                                        {
                                            if (measurments_with_sufficient_EventsObjects.ContainsKey(iccpServerObject.SIGUARDEvent[0].refElementID.ToString(m_Ci)) == false)
                                            {
                                                measurments_with_sufficient_EventsObjects.Add(iccpServerObject.SIGUARDEvent[0].refElementID.ToString(m_Ci), iccpServerObject.SIGUARDEvent[0].refElementID.ToString(m_Ci));

                                                View.ShowFather_aka_Headline_1stPage(iccpServerObject.SIGUARDEvent[0].refElementID.ToString(m_Ci), ICCP_1stPage_FLAGS.F_OBJECT_TYPE_NOT_KNOWN);
                                            }
                                            break;
                                        }
                                }
                            }
                        }
                    }
                } // end if(iccpServer.ICCPServerData.ICCPServerObjects!=null)

                // The inner check looks for any ID in the set, not only kv. The first pass
                // therefore shows every matching event row, and the used-key dictionary suppresses
                // them on later passes; kv.Value is only stored as the dictionary value.
                foreach (KeyValuePair<string, string> kv in measurments_with_sufficient_EventsObjects)
                {
                    if (iccpServer.ICCPServerData.ICCPServerEventObjects != null)
                    {
                        foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject iccpServerObject in
                            iccpServer.ICCPServerData.ICCPServerEventObjects)
                        {
                            if (iccpServerObject.SIGUARDEvent.Length == 1)
                            {
                                if (measurments_with_sufficient_EventsObjects.ContainsKey(iccpServerObject.SIGUARDEvent[0].refElementID.ToString(m_Ci)))
                                {
                                    // Enum values concatenate by name; for example, ID 12, type
                                    // Channel and key MINOR_ALARM give "12ChannelMINOR_ALARM".
                                    string key = iccpServerObject.SIGUARDEvent[0].refElementID.ToString(m_Ci) +
                                        iccpServerObject.SIGUARDEvent[0].refElementType.ToString() + iccpServerObject.SIGUARDEvent[0].refIncidenceKey;

                                    if (used_measurmentValues.ContainsKey(key) == false)
                                    {
                                        switch (iccpServerObject.SIGUARDEvent[0].refIncidenceKey)
                                        {
                                            case PDP_CONFIG.tIncidenceKey.EXCURSION:
                                                {
                                                    flag = ICCP_1stPage_FLAGS.F_EVENT_OBJECT_EXCURSION_ENABLE;
                                                    break;
                                                }

                                            case PDP_CONFIG.tIncidenceKey.MINOR_ALARM:
                                                {
                                                    flag = ICCP_1stPage_FLAGS.F_EVENT_OBJECT_MINOR_ENABLE;
                                                    break;
                                                }

                                            case PDP_CONFIG.tIncidenceKey.MAJOR_ALARM:
                                                {
                                                    flag = ICCP_1stPage_FLAGS.F_EVENT_OBJECT_MAJOR_ENABLE;
                                                    break;
                                                }

                                            case PDP_CONFIG.tIncidenceKey.DISTANCE:
                                                {
                                                    flag = ICCP_1stPage_FLAGS.F_EVENT_OBJECT_DISTANCE_ENABLE;
                                                    break;
                                                }

                                            case PDP_CONFIG.tIncidenceKey.DIGITALINPUT:
                                                {
                                                    flag = ICCP_1stPage_FLAGS.F_EVENT_OBJECT_DIGITALINPUT_ENABLE;
                                                    break;
                                                }

                                            case PDP_CONFIG.tIncidenceKey.SEVERE_ALARM:
                                                {
                                                    flag = ICCP_1stPage_FLAGS.F_EVENT_OBJECT_SEVERE_ENABLE;
                                                    break;
                                                }

                                            case PDP_CONFIG.tIncidenceKey.SPECTRUM_MONITORING:
                                                {
                                                    flag = ICCP_1stPage_FLAGS.F_EVENT_OBJECT_SPECTRUM_MONITORING;
                                                    break;
                                                }
                                        }

                                        // Event rows reuse the server-object row layout with slope
                                        // and offset set to 0, taking invert from the event and
                                        // scope from the event object.
                                        View.ShowICCPServerObject(iccpServerObject.objectName.ToString(m_Ci), iccpServerObject.SIGUARDEvent[0].refElementID.ToString(m_Ci), iccpServerObject.SIGUARDEvent[0].refElementType.ToString(), flag, 0, 0, iccpServerObject.SIGUARDEvent[0].invert, (iccpServerObject.scope == PDP_CONFIG.tICCPScopeType.Global));

                                        key = iccpServerObject.SIGUARDEvent[0].refElementID.ToString(m_Ci) +
                                            iccpServerObject.SIGUARDEvent[0].refElementType.ToString() + iccpServerObject.SIGUARDEvent[0].refIncidenceKey;
                                        if (used_measurmentValues.ContainsKey(key) == false)
                                        {
                                            used_measurmentValues.Add(key, kv.Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Sorting runs once, after all matched servers have added their rows.
            View.Sort();
            ignore_update = false;
            return true;
        }
    }
}
