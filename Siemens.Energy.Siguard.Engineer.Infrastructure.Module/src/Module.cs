/*
 * Loads the module by creating a child work item under the root work item, with a ModuleController
 * as its controller, and then starting that controller.
 */
using System.Reflection;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.Engineer.Common.Domain.Extension;
using Siemens.Energy.Siguard.Engineer.Common.Helper;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Event;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Module.Resource;
using Siemens.Siguard.Engine.Interface;
using Siemens.Siguard.Engine.Interface.Core;
using Siemens.Siguard.Engine.Interface.Service;
using Siemens.Siguard.Engine.Interface.Service.GeneralCalculation;

using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Common.Extension;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Module
{
    public partial class Module : ModuleInit
    {
        public Module(WorkItem rootWorkItem)
        {
            // Load needs this root work item later, because it adds the module's own work item
            // beneath it.
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            // AddNew creates the controlled work item and adds it to the root's WorkItems
            // collection, so the controller lives as a child of the root.
            ControlledWorkItem<ModuleController> controlledWorkItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            controlledWorkItem.Controller.Run();
        }
    }
}
