/*
 * Registers the print module with the CompositeUI shell. The framework builds Module with the root
 * WorkItem injected, and Load adds a child WorkItem controlled by a ModuleController and then
 * starts that controller.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.Engineer.Common.Helper;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.UI;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    public class Module : ModuleInit
    {
        /// <summary>
        /// Kept from construction so that Load can add the module's WorkItem beneath it.
        /// </summary>
        private WorkItem _rootWorkItem;

        [InjectionConstructor]
        public Module([ServiceDependency]WorkItem rootWorkItem)
            : base()
        {

            _rootWorkItem = rootWorkItem;
        }


        public override void Load()
        {
            base.Load();
            // AddNew creates the child inside the root's WorkItems collection, so the controller's
            // dependencies come from that container.
            ControlledWorkItem<ModuleController> moduleController = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
	    moduleController.Controller.Run();
        }
    }
}

// Imported by Module and ModuleController; no type of them is used.
namespace Siemens.Energy.Siguard.Engineer.Common.UI { }
namespace Siemens.Energy.Siguard.Engineer.Common.UI.AbstractView { }
