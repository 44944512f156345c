/*
 * Fills the event-object page for one ICCP server chosen in the tree and passes edits made on that
 * page to the project's data-distribution configuration. UpdateAfterTVSelect resets the view and
 * finds the server by the name taken from the selection. It lists each event object that refers to
 * no channel, with one row per SIGUARD event and a resolved element name. The display reads
 * through TheProjectService, while the update and drop methods go through ProjectService. Those
 * two properties are injected separately and kept in separate fields. Edits are saved by
 * SaveChanges or, after a successful drop, straight away.
 */
using System.Globalization;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.ProjectService;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    public class ICCPServerEventObjectsPresenter : Presenter<IICCPServerEventObjects>
    {
        private IProjectService projectService;

        /// <summary>
        /// Backing for the projectService field, which UpdateAfterTVSelect and SaveChanges read.
        /// </summary>
        [ServiceDependency]
        public IProjectService TheProjectService
        {
            get { return projectService; }
            set { projectService = value; }
        }

        public IProjectService _projectService;

        /// <summary>
        /// Backing for _projectService, which the three update methods use; the drop method also
        /// saves through the ProjectService getter.
        /// </summary>
        [ServiceDependency]
        public IProjectService ProjectService
        {
            get { return _projectService; }
            set { _projectService = value; }
        }


        /// <summary>
        /// Formats element IDs the same way in every UI culture, so the strings match the keys
        /// built for ID2NAME4Events.
        /// </summary>
        static CultureInfo m_Ci = CultureInfo.InvariantCulture;


        /// <summary>
        /// Always returns false. Any exception, including one rethrown by a single event row, is
        /// shown through ErrorInfoHandler and swallowed. In that case the rows added so far stay,
        /// but Sort and ShowTooltip are skipped.
        /// </summary>
        public bool UpdateAfterTVSelect(string selection)
        {
            try
            {
                View.ShowInit();


                // Selections outside the ICCP branch leave the view reset and empty.
                if (TreeNodeHelper.ExtractTreeType(selection) != TreeTypes.ICCP)
                {
                    return false;
                }

                string fullpath = TreeNodeHelper.ExtractFullPath(selection);
                string parent = TreeNodeHelper.ExtractParent(selection);
                string content = TreeNodeHelper.ExtractICCPServer(selection);

                // The configuration is read through TheProjectService, not through the
                // ProjectService property that the update methods use.
                IConfigData tmp = TheProjectService.DataDistributionData;

                int index = 0;
                int index2nd_page = 0;
                // Starts true and is cleared once any event row is shown, so the tooltip appears
                // only for a server with no displayable events.
                bool tooltip = true;

                // Compares by server name, not ID. The break after the inner loop means only the
                // first server with that name is shown.
                foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer iccpServer in tmp.iccp.ICCPServer)
                {
                    if (iccpServer.name != content)
                    {
                        continue;
                    }

                    // Missing server data or event objects end the search, so the page stays empty
                    // after Sort and the tooltip is shown.
                    if (iccpServer.ICCPServerData == null)
                    {
                        break;
                    }

                    if (iccpServer.ICCPServerData.ICCPServerEventObjects == null)
                    {

                        break;
                    }

                    foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject iccpServerObject in iccpServer.ICCPServerData.ICCPServerEventObjects)
                    {
                        // Counts every event object of the server, skipped ones included, so the
                        // index is the object's position in the full list. For example, if the
                        // third object is skipped for a channel event, the fourth is still shown
                        // with index 4.
                        index++;
                        index2nd_page = 0;

                        PDP_CONFIG.tElementType first_refElementType = PDP_CONFIG.tElementType.IncidenceSignals;

                        // An event object with an event on a measurement value (a channel) belongs
                        // to the first page, which makes the channel's limit and out-of-service
                        // events; it is skipped here and all others are shown.
                        foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent e in iccpServerObject.SIGUARDEvent)
                        {
                            if (e.refElementType == PDP_CONFIG.tElementType.Channel)
                            {
                                first_refElementType = PDP_CONFIG.tElementType.MeasurementValues;
                                break;
                            }
                        }

                        // The object's header row and all its event rows are left out when any one
                        // event refers to a channel.
                        if (first_refElementType == PDP_CONFIG.tElementType.MeasurementValues)
                        {
                            continue;
                        }


                        // Header row for the object: name, ICCP data type, whether its scope is
                        // Global, and its position index; its event rows below reuse the same
                        // index.
                        View.ShowICCPServerEventObject(iccpServerObject.objectName, iccpServerObject.iccpDataType, (iccpServerObject.scope == PDP_CONFIG.tICCPScopeType.Global), index);

                        foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent e in iccpServerObject.SIGUARDEvent)
                        {
                            try
                            {
                                string name;

                                // The name is first looked up in the ID2NAME4Events cache under
                                // the element type name followed by the invariant ID; for example,
                                // type IncidenceSignals with ID 12 gives "IncidenceSignals12". If
                                // the cache is null or lacks the key, the name is resolved through
                                // iccp_helper.GetName4ID.
                                if (ICCP_HELPER.ID2NAME4Events != null)
                                {
                                    if (ICCP_HELPER.ID2NAME4Events.ContainsKey(e.refElementType.ToString() + e.refElementID.ToString(m_Ci)))
                                    {
                                        name = ICCP_HELPER.ID2NAME4Events[e.refElementType.ToString() + e.refElementID.ToString(m_Ci)];
                                    }
                                    else
                                    {
                                        name = tmp.iccp_helper.GetName4ID(e.refElementID.ToString(m_Ci), e.refElementType, tmp);
                                    }
                                }
                                else
                                {
                                    name = tmp.iccp_helper.GetName4ID(e.refElementID.ToString(m_Ci), e.refElementType, tmp);
                                }

                                index2nd_page++;

                                tooltip = false;

                                View.ShowICCPServerEventObject(e.invert, e.refElementType, e.refIncidenceKey, e.refElementID, iccpServerObject.objectName, name, index);
                            }
                            catch
                            {
                                index2nd_page++;

                                // The failing event is still shown with a placeholder name made of
                                // its element ID and incidence key. The exception is then rethrown
                                // to the outer handler, which stops all remaining rows.
                                View.ShowICCPServerEventObject(e.invert, e.refElementType, e.refIncidenceKey, e.refElementID, iccpServerObject.objectName, "NAME NOT FOUND For " + e.refElementID + e.refIncidenceKey, index);
                                throw;
                            }
                        }

                    }



                    break;
                }

                // Sorting runs after all rows are added, and the tooltip flag is applied last.
                View.Sort();

                View.ShowTooltip(tooltip);

                return false;
            }
            catch (System.Exception e)
            {
                ErrorInfoHandler.Show(e.Message + e.StackTrace, " Severe Error in UpdateAfterTVSelect ");
                return false;
            }
        }

        /// <summary>
        /// Forwards to the configuration object, passing that object as its own first argument, and
        /// returns its result. Nothing is saved here; the caller must call SaveChanges.
        /// </summary>
        public bool UpdateICCPServerEventObject_4_2ndPage(string father, string object_name, bool global, string current_selection_in_lefthand_tree, bool delete_me)
        {
            return _projectService.DataDistributionData.UpdateICCPServerEventObject_4_2ndPage
                (_projectService.DataDistributionData,
                father,
                object_name,
                global,
                current_selection_in_lefthand_tree,
                delete_me);
        }

        /// <summary>
        /// Saves through the projectService field, the one injected via TheProjectService.
        /// </summary>
        public void SaveChanges()
        {
            projectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
        }
        /// <summary>
        /// Forwards one SIGUARD event change for the second page without saving, in the same way as
        /// UpdateICCPServerEventObject_4_2ndPage.
        /// </summary>
        public bool UpdateSIGUARDEvent_4_2ndPage(
            string father,
            bool invert,
              string current_selection_in_lefthand_tree,
            PDP_CONFIG.tIncidenceKey ekey,
            PDP_CONFIG.tElementType eType,
            string refName,
            bool delete_me)
        {
            return _projectService.DataDistributionData.UpdateSIGUARDEvent_4_2ndPage(_projectService.DataDistributionData,
            father,
            invert,
            current_selection_in_lefthand_tree,
            ekey,
            eType,
            refName,
            delete_me);
        }

        /// <summary>
        /// Calls View.EggPtr before the update. Saves only when the configuration reports that the
        /// drop changed something, and returns that result.
        /// </summary>
        public bool UpdateICCPServerEventObject_4_2ndPage_after_DROP(string FullPath, string current_seleciton_in_lefthand_tree, string into_objectname)
        {

            View.EggPtr();
            if (_projectService.DataDistributionData.UpdateICCPServerEventObject_4_2ndPage_after_DROP(_projectService.DataDistributionData,
                FullPath,
                current_seleciton_in_lefthand_tree,
                into_objectname))
            {
                this.ProjectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
                return true;
            }

            return false;
        }

    }
}
