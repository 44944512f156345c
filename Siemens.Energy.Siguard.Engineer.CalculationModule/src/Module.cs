using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.Engineer.CalculationModule
{
    /// <summary>
    /// Shows the calculation tab in the shell.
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

    /// <summary>
    /// Adds the details under the name the tab's placeholder uses, then shows the tab. The tab's
    /// other placeholder finds the root's "SmartPart_AvailableMeasurementsForCalc", which the
    /// project module adds.
    /// </summary>
    public class ModuleController : WorkItemController
    {
        public override void Run()
        {
            WorkItem.SmartParts.AddNew<CalculationDetails>("SmartPart_CalculationDetails");
            ShowViewInWorkspace<CalculationView>(WorkspaceNames.MainTabWorkspace);
        }
    }
}
