/*
 * Starts the module's controller by building a UIExtensionHelper around the controller's work
 * item. Module.Load calls Run right after it creates that work item.
 */
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.Engineer.Common.Domain.Extension;
using Siemens.Energy.Siguard.Engineer.Common.Extension;
using Siemens.Energy.Siguard.Engineer.Common.Helper;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Event;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Module.Resource;
using Siemens.Siguard.Engine.Interface;
using Siemens.Siguard.Engine.Interface.Core;
using Siemens.Siguard.Engine.Interface.Service;
using Siemens.Siguard.Engine.Interface.Service.GeneralCalculation;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Module
{
    public partial class ModuleController : WorkItemController
    {
        public override void Run()
        {
            // The helper is bound to this controller's own work item, which is the child that
            // Module.Load added under the root, and not to the root itself.
            _helper = new UIExtensionHelper(WorkItem);
        }
    }
}
