/*
 * Composite UI module entry point. The root work item is injected and the shell service is fetched
 * from its services. On load, the module adds a child controlled work item whose ModuleController
 * is then run.
 */
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Domain.WorldmapModule.Constants;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule
{
  public class Module : ModuleInit
  {
    private WorkItem _rootWorkItem;
    IShellService m_ShellService;

    [InjectionConstructor]
    public Module([ServiceDependency] WorkItem rootWorkItem)
    {
      _rootWorkItem = rootWorkItem;
      // The lookup happens in the constructor, so the shell service must already be registered on
      // the root work item when this module is built.
      m_ShellService = _rootWorkItem.Services.Get<IShellService>();

    }

    public override void Load()
    {
      base.Load();

      // Create controlled WorkItem for module
      ControlledWorkItem<ModuleController> work = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();

      // Run is called only after AddNew has created the work item and added it to the root work
      // item's collection.
      work.Controller.Run();
    }
  }
}
