/*
 * When a project is loaded or updated, this presenter has the data distribution service rebuild
 * its application trees, reads back the communication tree and gives it to the view's left-hand
 * side. OnProjectReady builds a project-load record for communication and passes it straight to
 * OnUpdateProjectData, which also handles "ProjectUpdate". That handler does not read the record,
 * so both events trigger the same refresh. The container fills the services through the
 * ServiceDependency properties, and they must be set before either event arrives. Errors are shown
 * through ErrorInfoHandler and then rethrown.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;


namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    public class DataDistributionTreeViewPresenter : Presenter<IDataDistributionTreeView>
    {
        private IProjectService _projectService;
        private IDataDistributionService _DDService;
        private IApplicationService _ApplicationService;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }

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

        /// <summary>
        /// The container injects this service when it builds the presenter. OnUpdateProjectData
        /// calls it directly, so it must be set before any project event is delivered.
        /// </summary>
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
            // The reason and update type only describe the cause, because OnUpdateProjectData
            // refreshes the same way whatever the record holds.
            sProjectUpdateData data = new sProjectUpdateData();
            data.Reason = eProjectUpdateReason.eProjectLoad;
            data.UpdateType = eProjectUpdateType.eCommunication;
            try
            {
                OnUpdateProjectData(this , new DataEventArgs<sProjectUpdateData>(data));
            }
            catch (Exception exception)
            {
                ErrorInfoHandler.Show(exception.Message + exception.StackTrace, "DataDistributionTreeViewPresenter.OnProjectReady" + exception.StackTrace + exception.Message);
                // Rethrowing after the message box lets the exception still reach whoever raised
                // the event.
                throw;
            }
        }

        [EventSubscription("ProjectUpdate")]
        public void OnUpdateProjectData(object sender, DataEventArgs<sProjectUpdateData> e)
        {
            try
            {
                // The service rebuilds its trees before the communication tree is read and passed
                // to the view. All three calls use the same bigtree4Communication tree type.
                DDService.UpdateApplicationTrees(TreeTypes.bigtree4Communication);
                TreeNode<Leaf> commTree = DDService.GetTree4Communication(TreeTypes.bigtree4Communication);
                View.FillTreeView4LeftHandSide(commTree, TreeTypes.bigtree4Communication);
            }
            catch (Exception exception)
            {
                ErrorInfoHandler.Show(exception.Message + exception.StackTrace, "DataDistributionTreeViewPresenter.OnUpdateProjectData");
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
