using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
namespace Siemens.Energy.Siguard.UI.Domain.PSRModule   
{
  #region Module

  ///<summary>
  /// The main class for the module loading
  ///</summary>
  public class Module : ModuleInit
  {
    #region attributes
    private WorkItem _rootWorkItem;
    private IShellService m_ShellService;
    #endregion attributes

    #region constructors
    [InjectionConstructor()]
    public Module([ServiceDependency()] WorkItem rootWorkItem)
    {
      _rootWorkItem = rootWorkItem;
      // The shell service is read from the root work item here; the controller gets its own copy
      // through property injection.
      m_ShellService = _rootWorkItem.Services.Get<IShellService>();
    }
    #endregion constructors

    #region methods

    /// <summary>
    /// Loads the module and its components, after the registrations.
    /// </summary>
    public override void Load()
    {
        // The base load runs first so the module's registrations are in place before the
        // controller starts.
        base.Load();

        // Instantiate the controller 
        ControlledWorkItem<ModuleController> controlledWorkItem = 
          _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
        // Run adds the toolbar button and registers the command handler's invoker, so nothing in
        // this module is visible until it has run.
        controlledWorkItem.Controller.Run();
    }
    #endregion 
  }

  #endregion
}
