/*
 * Presenter for the application details view. It holds the IProjectService that the container
 * injects. OnViewReady only defers to the base presenter, and OnCloseView hands off to the base
 * CloseView.
 */
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    public class ApplicatonDetailsPresenter : Presenter<IApplicationDetails>
    {
        IProjectService _projectService;
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            CloseView();
        }



        /// <summary>
        /// CompositeUI fills this property from the work item's registered IProjectService when it
        /// builds the presenter.
        /// </summary>
        [ServiceDependency]
        public IProjectService ProjectService
        {
            get
            {
                return this._projectService;
            }
            set
            {
                this._projectService = value;
            }
        }


    }
}
