using Microsoft.Practices.CompositeUI;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface
{
    /// <summary>
    /// Controller of a module's WorkItem.
    /// </summary>
    public interface IWorkItemController
    {
        void Run();
    }

    /// <summary>
    /// Base class of the controllers that ControlledWorkItem builds; Run starts the module.
    /// </summary>
    public abstract class WorkItemController : IWorkItemController
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public virtual void Run()
        {
        }
    }

    /// <summary>
    /// A WorkItem that builds its controller in itself when it is built.
    /// </summary>
    /// <typeparam name="TController">The controller type.</typeparam>
    public sealed class ControlledWorkItem<TController> : WorkItem
    {
        public TController Controller { get; private set; }

        protected override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            Controller = Items.AddNew<TController>();
        }
    }
}
