using Microsoft.Practices.CompositeUI;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface
{
    /// <summary>
    /// Controller of a module's work item. CAB sets WorkItem when the controller is built; the
    /// module calls Run once after that.
    /// </summary>
    public abstract class WorkItemController
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public virtual void Run()
        {
        }

        /// <summary>
        /// Adds a new view to the work item's smart parts and shows it in the named workspace,
        /// which may belong to a parent work item (e.g. the shell's MainTabWorkspace).
        /// </summary>
        protected TView ShowViewInWorkspace<TView>(string workspaceName)
        {
            TView view = WorkItem.SmartParts.AddNew<TView>();
            WorkItem.Workspaces[workspaceName].Show(view);
            return view;
        }
    }

    /// <summary>
    /// A work item that creates its controller when CAB has built it.
    /// </summary>
    public class ControlledWorkItem<TController> : WorkItem where TController : WorkItemController
    {
        public TController Controller { get; private set; }

        protected override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            Controller = Items.AddNew<TController>();
        }
    }
}
