/*
 * Rebuilds and shows the application trees when a project is ready or updated, and converts a
 * model whose version contains "2.00". The ready event becomes an update record passed straight to
 * the update handler. That handler refreshes the tree, then for an old model copies the template
 * schema, keeps a backup, saves and reopens the project. Both services are injected and must be
 * set before either handler runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    public class ApplicationTreeViewPresenter : Presenter<IApplicationTreeView>
    {
        private IProjectService _projectService;
        private IApplicationService _applicationService;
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
            get { return _projectService; }
            set { _projectService = value; }
        }

        [ServiceDependency]
        public IApplicationService ApplicationService
        {
            get { return _applicationService; }
            set { _applicationService = value; }
        }

        [EventSubscription("ProjectEventDataReady")]
        public void OnProjectReady(object sender, EventArgs e)
        {
            // OnUpdateProjectData reads neither sender nor e, so the reason and update type set
            // here do not change what it does.
            try
            {
                sProjectUpdateData sProjectData=new sProjectUpdateData();
                sProjectData.Reason = eProjectUpdateReason.OPEN_FROM_PROJECT_MANAGER;
                sProjectData.UpdateType = eProjectUpdateType.UPDATE_APPLICATION; 

                OnUpdateProjectData(this, new DataEventArgs<sProjectUpdateData>(sProjectData));
            }
            catch (Exception Ex)
            {
                // The error is shown with its stack trace and then rethrown, so the event's
                // publisher still sees the failure.
                ErrorInfoHandler.Show(Ex.Message + Ex.StackTrace, "ApplicationTreeViewPresenter.OnProjectReady");
                throw;
            }
        }

        [EventSubscription("ProjectUpdate")]
        public void OnUpdateProjectData(object sender, DataEventArgs<sProjectUpdateData> e)
        {
            _applicationService.UpdateApplicationTrees();
            View.FillTreeView(_applicationService.GetTree());

            // IndexOf matches the text anywhere in the version string, so "Version 2.00" also
            // enters this branch.
            if (_projectService.ApplicationConfigData.Version.IndexOf("2.00") >= 0)
            {
                // Clearing the version first means a repeat of this handler on the same in-memory
                // config skips the conversion.
                _projectService.ApplicationConfigData.Version = "";   

                string oldConfigFile = Path.Combine(Path.GetDirectoryName(_projectService.GetRTConfig()), _projectService.ProjectName + ".sef");

                //Save Backup of model
                string modelPath = _projectService.GetRTConfig();
                // Example: a model at dir\Model.xml gives dir\Model_back.xml as backup and
                // dir\Model.xsd as schema target.
                string backModelPath = Path.Combine(Path.GetDirectoryName(modelPath), Path.GetFileNameWithoutExtension(modelPath) + "_back.xml");
                string defaultModel = Path.Combine(Path.GetDirectoryName(modelPath), Path.GetFileNameWithoutExtension(modelPath) + ".xsd");

                string tempModelFile = Path.Combine(Path.GetDirectoryName(_projectService.GetTemplateXmlFileName()), Path.GetFileNameWithoutExtension(_projectService.GetTemplateXmlFileName()) + ".xsd");

                // The template schema overwrites any schema beside the model, but the backup is
                // copied only if none exists, so a first backup is never replaced.
                File.Copy(tempModelFile, defaultModel, true);
                if (!File.Exists(backModelPath))
                {
                    File.Copy(modelPath, backModelPath);
                }
                _projectService.SaveProject();
                MessageBox.Show("The old Model (Version 2.00) has been copied to '" + backModelPath + "' " +
                                "and has been converted successfully to a Version 2.10 Model (" + modelPath + ")");
                // Reopening happens after the save, loading the .sef file named after ProjectName
                // in the model's directory.
                _projectService.OpenProject(oldConfigFile);
            }
        }
    }
}
