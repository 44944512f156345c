/*
 * On load, creates a child work item under the injected root work item and runs its controller,
 * which shows a ValidationView in the main tab workspace.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.Engineer.ValidationModule
{
    /// <summary>
    /// Shows the validation view as a tab of the shell.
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
            // The controller exists only once AddNew has built the child work item, so Run is
            // called on the item it returns.
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>().Controller.Run();
        }
    }

    public class ModuleController : WorkItemController
    {
        public override void Run()
        {
            ShowViewInWorkspace<ValidationView>(WorkspaceNames.MainTabWorkspace);
        }
    }
}
