/*
 * Presenter for a new-project dialog. It reads the project name from the view and passes it to the
 * injected project service, either to create a project or to generate performance-test data, and
 * then closes the dialog. The service is supplied only through the write-only ProjectService
 * property, so it must be set before OnOk or OnPerformanceTest runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.ProjectService;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule
{
    public class NewProjectDialogPresenter : Presenter<INewProjectDialog>
    {
        #region Private Fields

        private IProjectService _ProjectService;

        #endregion

        #region Methods

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }

        public void OnPerformanceTest(object sender, EventArgs e)
        {
            // A null or empty name shows a message and generates nothing, but the dialog still
            // closes afterwards.
            if ( string.IsNullOrEmpty(View.ProjectName) )
            {
                MessageBox.Show("Please choose a name for the project to be generated. The Engineer will not generate names for test data such as 'PerformanceTest'.", "Unable to generate test data.");              
            }
            else { _ProjectService.CreatePerformanceTest(View.ProjectName); }

            View.Close();
        }

        public void OnOk(object sender, EventArgs e)
        {
            // The name goes to CreateProject as entered, without the empty check that
            // OnPerformanceTest makes.
            _ProjectService.CreateProject(View.ProjectName);
            View.Close();
        }

        public void OnAbort(object sender, EventArgs e)
        {
            View.Close();
        }

        #endregion

        #region Properties accessors for View of Presenter

        /// <summary>
        /// ServiceDependency has the CompositeUI container inject the project service when it
        /// builds the presenter.
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly",
            Justification = "CAB")]
        public IProjectService ProjectService
        {
            set { _ProjectService = value; }
        }

        #endregion
    }
}
