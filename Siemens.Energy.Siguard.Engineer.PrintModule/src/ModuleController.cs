/*
 * Prints the project's PMU configuration data when the shell publishes the "Print" event. The
 * handler builds a PrintDocument, gives it the injected project and calculation services, and
 * prints the configuration data. Run creates a UI extension helper for the controller's WorkItem
 * and then calls the toolstrip and view setup steps.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.Engineer.Common.Helper;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.UI;
using Siemens.Energy.Siguard.Engineer.Common.UI.AbstractView;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    public class ModuleController : WorkItemController
    {
        private UIExtensionHelper UiExtensionHelper;

        private IProjectService _projectService;
        private ICalculationService _calculationService;     
        public override void Run()
        {
            UiExtensionHelper = new UIExtensionHelper(this.WorkItem);
            ExtendToolStrip();
            AddViews();
        }
    
        private void ExtendMenu()
        {
            
        } 
        private void ExtendToolStrip()
        {
        }

      private void AddViews()
        {
        }
        /// <summary>
        /// ThreadOption.Publisher runs this handler on the thread that fires the event, so printing
        /// finishes before the publisher's call returns.
        /// </summary>
        [EventSubscription("Print", ThreadOption.Publisher)]
        public void OnPrint(object sender, EventArgs eventArgs)
        {
            PrintDocument print = new PrintDocument();
            print.CalculationService = _calculationService;
            print.ProjectService = _projectService;
            print.printtest(_projectService.PMUConfigData);
            
        }
        /// <summary>
        /// Set by the container when the controller is built, which happens before Run or OnPrint
        /// can read it.
        /// </summary>
        [ServiceDependency]
        public IProjectService ProjectService
        {
            get { return _projectService; }
            set { _projectService = value; }
        }
        [ServiceDependency]
        public ICalculationService CalculationService
        {
            get { return _calculationService; }
            set { _calculationService = value; }
        }    
    }
}
