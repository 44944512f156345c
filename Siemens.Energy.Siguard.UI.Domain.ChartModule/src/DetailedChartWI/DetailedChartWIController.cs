/*
 * Hosts the detailed chart view in a Composite UI work item: the chart service arrives through a
 * write-only injected property, and RunWorkItem builds the view inside the work item and shows it
 * in the workspace the caller passes in.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.DetailedChartWI
{
    public class DetailedChartWIController : WorkItemController
    {

        private DetailedChartView m_DetailedChartView;
        private IChartService m_ChartService;

        /// <summary>
        /// ServiceDependency has the Composite UI container set this property while it builds the
        /// controller.
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IChartService M_ChartService
        {
            set
            {
                this.m_ChartService = value;
            }
        }

        public override void Run()
        {
            this.AddViews();
        }

        /// <summary>
        /// Runs the work item.
        /// </summary>
        /// <param name="detailedChartWorkspace">The detailed chart workspace.</param>
        public void RunWorkItem(IWorkspace detailedChartWorkspace)
        {
            // AddNew builds the view through the work item, injecting its own dependencies, and
            // registers it under this key.
            m_DetailedChartView = this.WorkItem.Items.AddNew<DetailedChartView>("DetailedChartView");
            detailedChartWorkspace.Show(m_DetailedChartView);
        }

        /// <summary>
        /// Activates the work item.
        /// </summary>
        public void ActivateWorkItem()
        {
        }

        private void AddViews()
        {
        }
    }
}
