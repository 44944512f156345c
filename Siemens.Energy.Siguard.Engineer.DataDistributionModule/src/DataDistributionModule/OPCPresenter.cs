/*
 * Shows the single OPC DA server's settings and its measurement items from the project's
 * data-distribution configuration, and writes edits back. UpdateAfterTVSelect sets
 * donotlistentotextchange while it fills the view. The three update methods check that flag and
 * return false without writing while it is set. The name and server-data updates always save.
 * Measurement deletes and updates save only when asked to, and otherwise leave the save to
 * SaveChanges.
 */
using System;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    public class OPCPresenter : Presenter<IOPC>
    {
        private IProjectService _projectService;
        [ServiceDependency]
        public IProjectService ProjectService
        {
            get { return _projectService; }
            set { _projectService = value; }
        }

        /// <summary>
        /// Set while the page is being filled. While true, UpdateOPCMeasurement, UpdateName4ALL and
        /// UpdateOPCServerData change nothing.
        /// </summary>
        private bool donotlistentotextchange = false;

        /// <summary>
        /// Returns false when the OPC section, its server or its item list is null. Without a
        /// section or server the page stays hidden and the suppress flag stays set until a load
        /// completes; a server without an item list is shown with no rows and takes edits.
        /// </summary>
        public bool UpdateAfterTVSelect(string selection)
        {
            donotlistentotextchange = true;

            // ShowInit is called with true, then false, before the checks. The false call is the
            // state left when the OPC section or server is missing; ShowInit(true) is repeated
            // only once a server exists.
            View.ShowInit(true);
            View.ShowInit(false);

            if (ProjectService.DataDistributionData.opc == null)
            {
                return false;
            }

            if (ProjectService.DataDistributionData.opc.OPCDAServer == null)
            {
                return false;
            }

            View.ShowInit(true);

            if (ProjectService.DataDistributionData.opc.OPCDAServer.OPCDAItems == null)
            {
                View.ShowServerData(ProjectService.DataDistributionData.opc.OPCDAServer.name, ProjectService.DataDistributionData.opc.OPCDAServer.port, ProjectService.DataDistributionData.opc.name);
                View.ShowTooltip(true);
                donotlistentotextchange = false;
                return false;
            }

            View.ShowServerData(ProjectService.DataDistributionData.opc.OPCDAServer.name, ProjectService.DataDistributionData.opc.OPCDAServer.port, ProjectService.DataDistributionData.opc.name);
            if (ProjectService.DataDistributionData.opc.OPCDAServer.OPCDAItems.Length < 1)
            {
                View.ShowTooltip(true);
            }
            else
            {
                View.ShowTooltip(false);
            }

            foreach (PDP_CONFIG.PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem item in ProjectService.DataDistributionData.opc.OPCDAServer.OPCDAItems)
            {
                // Null entries in the item array are skipped without a row.
                if (item == null)
                {
                    continue;
                }

                // The stored invert value is used only when invertSpecified is set; otherwise the
                // row shows false.
                View.ShowMeasurement((int)item.refID, (item.invertSpecified ? item.invert : false));
            }

            donotlistentotextchange = false;
            return true;
        }

        /// <summary>
        /// Always returns false. When immediately is false, the deletion stays unsaved until
        /// SaveChanges is called.
        /// </summary>
        public bool DeleteOPCMeasurement(long id, bool immediately)
        {
            _projectService.DataDistributionData.DeleteOPCMeasurement(id);

            if (immediately)
            {
                _projectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
            }
            return false;
        }

        public void SaveChanges()
        {
            _projectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
        }


        /// <summary>
        /// Returns false in every path. Edits are ignored while the page is being filled.
        /// </summary>
        public bool UpdateOPCMeasurement(long id, bool invert, bool immediately)
        {
            if (donotlistentotextchange == true)
            {
                return false;
            }

            _projectService.DataDistributionData.UpdateOPCMeasurement(id, invert);

            if (immediately)
            {
                _projectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
            }

            return false;
        }


        /// <summary>
        /// Writes the name straight onto the OPC section and saves it. Returns true, or false when
        /// the edit is ignored during a fill.
        /// </summary>
        public bool UpdateName4ALL(String name)
        {
            if (donotlistentotextchange == true)
            {
                return false;
            }

            IConfigData iConfigData = _projectService.DataDistributionData;

            iConfigData.opc.name = name;
            _projectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
            return true;
        }

        /// <summary>
        /// Forwards the server name and port, then saves. Returns false whether or not the edit was
        /// applied.
        /// </summary>
        public bool UpdateOPCServerData(string name, String port)
        {
            if (donotlistentotextchange == true)
            {
                return false;
            }

            _projectService.DataDistributionData.UpdateOPCServerData(name, port);
            _projectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATADISTRIBUTION_CHANGED);
            return false;
        }
    }
}
