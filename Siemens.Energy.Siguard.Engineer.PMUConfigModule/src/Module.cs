using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.Engineer.PMUConfigModule
{
    /// <summary>
    /// Loaded by CAB from the catalog: shows the PMU tab.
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
        public override void Run()
        {
            ShowViewInWorkspace<PMUView>(WorkspaceNames.MainTabWorkspace);
        }
    }
}

// Imported by PMUViewPresenter; no type of it is used.
namespace Siemens.Energy.Siguard.Engineer.Common.Constants { }
