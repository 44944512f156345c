using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    /// <summary>
    /// The "Application" tab of the Engineer: the application tree, the detail workspace with the
    /// ISD, voltage stability curve and PSR editors, and the measurement list.
    /// </summary>
    public class Module : ModuleInit
    {
        private WorkItem _rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller.Run();
        }
    }

    public class ModuleController : WorkItemController
    {
        /// <summary>
        /// The ids are those of ApplicationView's placeholders and of ApplicationView.OnTabPageSelected.
        /// </summary>
        public override void Run()
        {
            WorkItem.SmartParts.AddNew<ApplicationTreeView>("AppTreeView");
            WorkItem.SmartParts.AddNew<ApplicatonDetails>("AppDetails");
            WorkItem.SmartParts.AddNew<ApplicationDetails4ISDs>("AppDetails4ISDs");
            WorkItem.SmartParts.AddNew<ApplicationDetails4PSRs>("AppDetails4PSRs");
            WorkItem.SmartParts.AddNew<ApplicationDetails4NoseCurves>("AppDetails4NoseCurves");
            // The project module's list in the root WorkItem, so its selection stays in sync with the other tabs.
            WorkItem.SmartParts.Add(WorkItem.RootWorkItem.SmartParts["SmartPart_AvailableMeasurementsForApp"], "SmartPart_AvailableMeasurementsForApp");
            ShowViewInWorkspace<ApplicationView>(WorkspaceNames.MainTabWorkspace);
        }
    }
}
