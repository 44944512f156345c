/*
 * Shows and edits the settings of ICCP servers kept in the project's data distribution
 * configuration. UpdateAfterTVSelect takes a tree selection, finds the server whose ID matches the
 * selection's last tag, records that ID in current_iccp and fills the view with one labelled row
 * per field. UpdateValue then writes one edited field back to the server matching current_iccp and
 * saves the project. While the view is being filled, ignore_update is raised so that UpdateValue
 * calls made during filling change nothing. UpdateName4ALL sets the name on the container that
 * holds all servers, not on one server.
 */
#region << Using >>

using System;
using System.Globalization;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail;
using Siemens.Energy.Siguard.Engineer.Common.CommandsAndEvents;
using System.Threading;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

#endregion

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    #region << ICCP Server >>

    public class ICCPServerPresenter : Presenter<IICCPServer>
    {

        /// <summary>
        /// Identifies which server property a view row stands for: UpdateAfterTVSelect hands each
        /// member to the view through AddValue, and UpdateValue switches on it. Only the first
        /// member has an explicit value, so the rest are numbered from 1 upward in declared order.
        /// </summary>
        public enum ICCP_FIELDS
        { 
            VALUE4_3rdRemoteAR_Name = 0,
            VALUE4_RemoteDomainName,
            VALUE4_PrimaryRemoteARName,
            VALUE4_Name,
            VALUE4_LocalDomainName,
            VALUE4_LocalARName,
            VALUE4_Initiator,
            VALUE4_ICCP_Version,
            VALUE4_ICCP_ID,
            VALUE4_4thRemoteAR_Name,
            VALUE4_Bilateral_TableID,
            VALUE4_Alternate_Remote_AR_Name,
            VALUE4_ShortestPeriodicInterval,
            VALUE4_ServerResponseTimeout,
            VALUE4_ServerReplyTimeout,
            VALUE4_MaxMMSPDUSize,	
            VALUE4_LinkHeartBeatInterval,
            VALUE4_LinkHeartBeat,
            VALUE4_ClientResponseTimeout,
            VALUE4_AssociationRequestTimeout,
            VALUE4_AssociationRequestRetry
        }

        /// <summary>
        /// Field behind ProjectService; the CompositeUI ServiceDependency attribute on the property
        /// fills it. UpdateName4ALL reads the field directly, while the other methods go through
        /// the property.
        /// </summary>
        public IProjectService _projectService = null;
        [ServiceDependency]
        public IProjectService ProjectService { get { return _projectService; } set { _projectService = value; } } 

        #region << Member >>

        /// <summary>
        /// Invariant culture keeps the text form of IDs and the upper-casing of flags the same in
        /// every locale, because servers are matched by comparing ID strings.
        /// </summary>
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Text form of the selected server's ID. While it is still null, no server's ID string
        /// equals it, so UpdateValue edits and saves nothing.
        /// </summary>
        private string current_iccp;
        /// <summary>
        /// Set only for the duration of UpdateAfterTVSelect, so UpdateValue calls made while rows
        /// are being added return at once.
        /// </summary>
        private bool ignore_update = false;

        #endregion


        /// <summary>
        /// Searches the servers one by one for the ID in current_iccp. It edits only the first
        /// match, saves, and returns. When no server matches, nothing is changed or saved.
        /// </summary>
        public void UpdateValue(ICCP_FIELDS c, string value)
        {
            if (ignore_update == true)
            {
                return;
            }

            foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer iccp in ProjectService.DataDistributionData.iccp.ICCPServer)
            {

                // Compares ID strings, for example iccpID 42 becomes "42" and matches current_iccp
                // "42".
                if (iccp.iccpID.ToString(m_Ci) == current_iccp)
                {
                    switch (c)
                    {
                        case ICCP_FIELDS.VALUE4_3rdRemoteAR_Name:
                            iccp.thirdRemoteARName = value;
                            break;
                        case ICCP_FIELDS.VALUE4_4thRemoteAR_Name:
                            iccp.fourthRemoteARName = value;
                            break;
                        case ICCP_FIELDS.VALUE4_AssociationRequestRetry:
                            iccp.associationRequestRetry = value;
                            break;
                        case ICCP_FIELDS.VALUE4_AssociationRequestTimeout:
                            iccp.associationRequestTimeout = value;
                            break;
                        case ICCP_FIELDS.VALUE4_Bilateral_TableID:
                            iccp.bilateralTableID = value;
                            break;
                        case ICCP_FIELDS.VALUE4_Alternate_Remote_AR_Name:
                            iccp.alternateRemoteARName = value;
                            break;
                        case ICCP_FIELDS.VALUE4_ClientResponseTimeout:
                            iccp.clientResponseTimeout = value;
                            break;
                        // A value that does not parse as a 64-bit integer is dropped without
                        // notice, but the project is still saved. After a valid change,
                        // current_iccp follows the new ID, so further edits reach the server.
                        case ICCP_FIELDS.VALUE4_ICCP_ID:
                            long l = 0;
                            if (Int64.TryParse(value, out l))
                            {
                                iccp.iccpID = l;
                                current_iccp = l.ToString(m_Ci);
                            }
                            break;
                        case ICCP_FIELDS.VALUE4_ICCP_Version:
                            iccp.iccpVersion = value;
                            break;
                        case ICCP_FIELDS.VALUE4_Initiator:
                            // Flags are compared upper-cased: "true" or "True" give true, and any
                            // other text, such as "yes" or "1", gives false.
                            iccp.initiator = value.ToUpper(m_Ci) == "TRUE" ? true : false;
                            break;
                        case ICCP_FIELDS.VALUE4_LinkHeartBeat:
                            iccp.linkHeartbeat = value.ToUpper(m_Ci) == "TRUE" ? true : false;
                            break;
                        case ICCP_FIELDS.VALUE4_LinkHeartBeatInterval:
                            iccp.linkHeartbeatInterval = value;
                            break;
                        case ICCP_FIELDS.VALUE4_LocalARName:
                            iccp.localArName = value;
                            break;
                        case ICCP_FIELDS.VALUE4_LocalDomainName:
                            iccp.localDomainName = value;
                            break;
                        case ICCP_FIELDS.VALUE4_MaxMMSPDUSize:
                            iccp.maximumMMSPDUSize = value;
                            break;
                        case ICCP_FIELDS.VALUE4_Name:
                            iccp.name = value;
                            break;
                        case ICCP_FIELDS.VALUE4_PrimaryRemoteARName:
                            iccp.primaryRemoteARName = value;
                            break;
                        case ICCP_FIELDS.VALUE4_RemoteDomainName:
                            iccp.remoteDomainName = value;
                            break;
                        case ICCP_FIELDS.VALUE4_ServerReplyTimeout:
                            iccp.serverReplyTimeout = value;
                            break;
                        case ICCP_FIELDS.VALUE4_ServerResponseTimeout:
                            iccp.serverResponseTimeout = value;
                            break;
                        case ICCP_FIELDS.VALUE4_ShortestPeriodicInterval:
                            iccp.shortestPeriodicInterval = value;
                            break;
                    }
                    // Each single field edit is saved at once, but only when a server matched.
                    ProjectService.DataDistributionData.SaveChanges();

                    // Returning here means a duplicate ID later in the list is never edited.
                    return;
                }
            }

        }

        /// <summary>
        /// Sets the name stored on the ICCP container rather than on one server. Returns false
        /// without saving when the configuration has no container, otherwise saves with the NewName
        /// update type and returns true.
        /// </summary>
        public bool UpdateName4ALL(string name)
        {
            var dd = _projectService.DataDistributionData;
            if (dd.iccp == null) return false;

            dd.iccp.name = name;

            _projectService.DataDistributionData.SaveChanges(Common.Interfaces.eProjectUpdateType.NewName);
            return true;
        }


        /// <summary>
        /// Refreshes the view for a tree selection and always returns true. The view calls come in
        /// order: init, container name, then one AddValue per field of each matching server.
        /// </summary>
        public bool UpdateAfterTVSelect(string selection)
        {
            // Raised before the view is touched and lowered at the end, so values written into
            // rows here are not sent back into the project as edits.
            ignore_update = true;

            base.View.ShowInit(selection);
            // An empty string is shown when the configuration has no ICCP container.
            base.View.ShowName4ALL(this.ProjectService.DataDistributionData.iccp == null ? "" : this.ProjectService.DataDistributionData.iccp.name);

            // The last tag of the selection path is taken as the server ID to look for.
            string tag = TreeNodeHelper.ExtractLastTag(selection, false);

            if (this.ProjectService.DataDistributionData.iccp != null && this.ProjectService.DataDistributionData.iccp.ICCPServer != null)
            {
                // The loop does not stop at the first match, so rows are added again for every
                // server that shares the ID.
                foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer iccp in this.ProjectService.DataDistributionData.iccp.ICCPServer)
                {
                    // current_iccp changes only on a match. If the tag matches no server, it keeps
                    // the earlier selection's ID, and later UpdateValue calls still go to that
                    // server.
                    if (iccp.iccpID.ToString(m_Ci) == tag)
                    {
                        current_iccp = tag;

                        // Rows are added in enum declaration order, each with a display label and
                        // the server's current value.
                        base.View.AddValue(ICCP_FIELDS.VALUE4_3rdRemoteAR_Name, "3rd Remote AR Name", iccp.thirdRemoteARName);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_RemoteDomainName, "Remote Domain Name", iccp.remoteDomainName);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_PrimaryRemoteARName, "Primary Remote AR Name", iccp.primaryRemoteARName);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_Name, "Name", iccp.name);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_LocalDomainName, "Local Domain Name", iccp.localDomainName);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_LocalARName, "Local AR Name", iccp.localArName);
                        // bool.ToString gives "True" or "False", which UpdateValue reads back as
                        // true or false through its upper-case comparison.
                        base.View.AddValue(ICCP_FIELDS.VALUE4_Initiator, "Initiator", iccp.initiator.ToString());
                        base.View.AddValue(ICCP_FIELDS.VALUE4_ICCP_Version, "ICCP Version", iccp.iccpVersion);
                        // Shown with the invariant culture, the same form used for tag matching,
                        // so an unchanged ID row round-trips through UpdateValue.
                        base.View.AddValue(ICCP_FIELDS.VALUE4_ICCP_ID, "ICCP ID", iccp.iccpID.ToString(m_Ci));
                        base.View.AddValue(ICCP_FIELDS.VALUE4_4thRemoteAR_Name, "4th Remote AR Name", iccp.fourthRemoteARName);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_Bilateral_TableID, "Bilateral Table ID", iccp.bilateralTableID);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_Alternate_Remote_AR_Name, "Alternate Remote AR Name", iccp.alternateRemoteARName);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_ShortestPeriodicInterval, "Shortest Periodic Interval", iccp.shortestPeriodicInterval);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_ServerResponseTimeout, "Server Response Timeout", iccp.serverResponseTimeout);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_ServerReplyTimeout, "Server Reply Timeout", iccp.serverReplyTimeout);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_MaxMMSPDUSize, "Max MM SPDUSize", iccp.maximumMMSPDUSize);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_LinkHeartBeatInterval, "Link HeartbeatInterval", iccp.linkHeartbeatInterval);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_LinkHeartBeat, "Link Heartbeat", iccp.linkHeartbeat.ToString());
                        base.View.AddValue(ICCP_FIELDS.VALUE4_ClientResponseTimeout, "Client Response Timeout", iccp.clientResponseTimeout);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_AssociationRequestTimeout, "Association Request Timeout", iccp.associationRequestTimeout);
                        base.View.AddValue(ICCP_FIELDS.VALUE4_AssociationRequestRetry, "Association Request Retry", iccp.associationRequestRetry);
                    }
                }
            }
            // Lowered so that later edits from the view reach UpdateValue again.
            ignore_update = false;
            return true;
        }

    }

    #endregion
}
