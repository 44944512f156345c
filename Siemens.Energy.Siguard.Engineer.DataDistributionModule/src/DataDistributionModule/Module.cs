using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    /// <summary>
    /// Every Module should have an entry class derived from <see cref="ModuleInit"/>.
    /// The entry class is loaded by CAB as a Module during startup. 
    /// </summary>
    public class Module : ModuleInit
    {
        /// <summary>
        /// Every Module should have an entry class derived from <see cref="ModuleInit"/>.
        /// The entry class is loaded by CAB as a Module during startup. 
        /// <para>
        /// Needed Parameters must be resolved out of the DI container
        /// via a constructor with the <see langword="InjectionConstructor" onlydirective="true" />
        /// attribute.
        /// </para>
        /// </summary>
        /// <param name="rootWorkItem">The WorkItem associated to the Module.</param>
        [InjectionConstructor()]
        public Module([ServiceDependency()] WorkItem rootWorkItem)
        {
            // Kept so Load can create the module's child WorkItem under the root; Load reads this
            // field and nothing else sets it.
            this._rootWorkItem = rootWorkItem;
        }

        /// <summary>
        /// o	This is the method that is loaded by CAB as a Module during startup.
        /// o	It instantiates the module and
        /// o	executes it.
        /// </summary>
        public override void Load()
        {
            // The base Load runs before the module's own WorkItem is created, so this module's
            // setup follows the base class's.
            base.Load();

            // The WorkItemController is created from the base WorkItem
            ControlledWorkItem<ModuleController> moduleWorkItem =
                this._rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            // Run registers the module's views, so nothing from this module is shown until the
            // controller created here has run.
            moduleWorkItem.Controller.Run();
        }

        #region Member variables/Constants

        /// <summary>
        /// Set once by the injection constructor; the module holds no other state.
        /// </summary>
        private WorkItem _rootWorkItem;
        #endregion Member variables
    }
}
