/*
 * Fills the ICCP tree view with the event-objects tree whenever project data becomes ready or
 * changes. CompositeUI injects the three service properties. The data-ready event builds a
 * loaded/merged update record and sends it through the same handler as ProjectUpdate. That handler
 * recalculates trees in DDService, fetches the event-objects tree and gives it to the view. Any
 * exception is shown through ErrorInfoHandler and then rethrown.
 */
using System;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI;

namespace Siemens.Energy.Siguard.Engineer.ICCPModule
{
    public class ICCPTreeViewPresenter : Presenter<IICCPTreeView>
    {
        IProjectService _projectService;
        IDataDistributionService _DDService;
        IApplicationService _ApplicationService;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            // Closing is handed straight to the base CloseView.
            CloseView();
        }

        /// <summary>
        /// CompositeUI sets this property when the presenter is built, so the backing field is null
        /// until then.
        /// </summary>
        [ServiceDependency]
        public IProjectService ProjectService
        {
            get
            {
                return _projectService;
            }
            set
            {
                _projectService = value;
            }
        }

        [ServiceDependency]
        public IDataDistributionService DDService
        {
            get
            {
                return _DDService;
            }
            set
            {
                _DDService = value;
            }
        }

        [EventSubscription("ProjectEventDataReady")]
        public void OnProjectReady(object sender, EventArgs e)
        {
            // OnUpdateProjectData never reads its argument, so these reason and type values do not
            // change what is refreshed.
            sProjectUpdateData updateData = new sProjectUpdateData();
            updateData.Reason = eProjectUpdateReason.eProjectLoaded;
            updateData.UpdateType = eProjectUpdateType.eProjectMerged;

            try
            {
                this.OnUpdateProjectData(this, new DataEventArgs<sProjectUpdateData>(updateData));
            }
            catch (Exception ex)
            {
                ErrorInfoHandler.Show(ex.Message + ex.StackTrace, "ICCPTreeViewPresenter.OnProjectReady" + ex.StackTrace + ex.Message);
                // A bare throw keeps the original stack trace and passes the failure on to the
                // event caller after it is shown.
                throw;
            }
        }

        [EventSubscription("ProjectUpdate")]
        public void OnUpdateProjectData(object sender, DataEventArgs<sProjectUpdateData> e)
        {
            try
            {
                // Calculate the application service trees
                DDService.UpdateApplicationTrees(TreeTypes.tree4_2nd_page_EventObjects);

                // Get one of the actual trees
                TreeNode<Leaf> tree =
                DDService.GetTree4Communication(TreeTypes.tree4_2nd_page_EventObjects);

                // Actually display tree view
                View.FillTreeView2(tree, TreeTypes.tree4_2nd_page_EventObjects);
            }
            catch (Exception ex)
            {
                ErrorInfoHandler.Show(ex.Message + ex.StackTrace, "ICCPTreeViewPresenter.OnUpdateProjectData");
                // Unlike the data-ready handler, the title here carries no stack trace, only the
                // method name.
                throw;
            }
        }

        [ServiceDependency]
        public IApplicationService ApplicationService
        {
            get
            {
                return _ApplicationService;
            }
            set
            {
                _ApplicationService = value;
            }
        }
    }
}
