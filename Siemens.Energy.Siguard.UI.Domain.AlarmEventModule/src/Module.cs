using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// The main class for the module loading
    /// </summary>
    public class Module : ModuleInit
    {
        private WorkItem m_RootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            m_RootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// Starts the controller and hands it the shell service, which its open handlers and the
        /// favourite serializer need.
        /// </summary>
        public override void Load()
        {
            base.Load();

            ControlledWorkItem<ModuleController> controlledWorkItem =
                m_RootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            controlledWorkItem.Controller.Run();
            controlledWorkItem.Controller.ShowEventListView(m_RootWorkItem.Services.Get<IShellService>());
        }
    }
}
