using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// Module entry for the chart module. The Composite UI Application Block creates it and calls
    /// Load when it loads the module.
    /// </summary>
    public class Module : ModuleInit
    {
        #region Constructors

        /// <summary>
        /// ObjectBuilder builds the module through this constructor and fills rootWorkItem from the
        /// root service container.
        /// </summary>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        : base()
        {
            _rootWorkItem = rootWorkItem;
            m_ShellService = _rootWorkItem.Services.Get<Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services.IShellService>();
        }

        #endregion

        #region Overrides

        public override void Load()
        {
            // Base initialisation runs before the child work item is added.
            base.Load();

            // Add a controlled work item explicitley. We may not need anything else for this, but having a controller for more complicated modules usually makes sense to configure the modules dependencies. 
            ControlledWorkItem<ModuleController> controller = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            // AddNew builds the work item and its controller with their dependencies, so Run comes
            // only after the controller is ready.
            controller.Controller.Run();
        }

        #endregion

        #region Private Members

        private WorkItem _rootWorkItem;
        private Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services.IShellService m_ShellService;
        #endregion
    }
}
