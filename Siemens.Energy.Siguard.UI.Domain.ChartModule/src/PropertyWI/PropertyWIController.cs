/*
 * Creates a property list view and shows it in a workspace the caller passes in. Run only calls
 * AddViews, whose body is empty, so the view exists only after RunWorkItem. The chart and geo
 * services reach the controller through write-only setters filled by dependency injection. Both
 * setters only store the value.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.PropertyWI
{
    public class PropertyWIController : WorkItemController
    {
        #region Fields

        private PropertyListView m_PropertyListView = null;

        private IChartService m_ChartService;
        private IGEService m_GEService;

        #endregion

        #region Properties

        /// <summary>
        /// Required defaults to true here, so the injector expects an IChartService to be
        /// registered when this controller is built.
        /// </summary>
        [ServiceDependency]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IChartService M_ChartService
        {
            set { m_ChartService = value; }
        }

        // Not used here; the geo service (UI.Domain.Services.GEService) is not built yet, so it may be missing.
        [ServiceDependency(Required = false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IGEService M_GEService
        {
            set { m_GEService = value; }
        }

        #endregion

        #region Methods

        public override void Run()
        {
            AddViews();
        }

        public void RunWorkItem(IWorkspace PropertyListWorkspace)
        {
            // AddNew builds the view, registers it in the work item's Items under the id
            // "PropertyListView" and injects its dependencies. The field keeps a reference to it.
            m_PropertyListView = WorkItem.Items.AddNew<PropertyListView>("PropertyListView");
            // The workspace comes from the caller; a null argument throws here, after the view is
            // already registered.
            PropertyListWorkspace.Show(m_PropertyListView);
        }

        public void ActivateWorkItem()
        {
        }

        private void AddViews()
        {
        }

        #endregion
    }
}
