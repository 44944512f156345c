using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Commands;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule.Constants;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    /// <summary>
    /// The Controller of the module, which is instantiated
    /// when the module is loaded. This also creates a WorkItem.
    /// </summary>
    /// <remarks>
    /// I18N: only resource text is null probably could be skipped.
    /// Code analysis suppression: all suppressed messages are
    /// "reviewed" to be false alerts due to CAB architecture.
    /// If alerts happen again - this could/should be revisited.
    /// </remarks>
    public class ModuleController : Engineer.Infrastructure.Interface.WorkItemController
    {
        #region ModuleInit Members

        /// <summary>
        /// Called from Module.Load managing the UI integration.
        /// The Controller loads its views and UI extensions.
        /// </summary>
        public override void Run()
        {
            //This method should implement your UI integration requirements.
            //You should move irrelevant methods into other methods for the sake of readability.
            this.ExtendMenu();
            this.ExtendToolStrip();
            this.AddViews();
        }

        #endregion ModuleInit Members
        #region UI extensions

        /// <summary>
        /// Extending the Menu of the main shell.
        /// Extensions are
        /// - additional commands and items or
        /// - context menu of the shell UI elements.
        /// You should implement all required menu extensions
        /// necessary for your module here.
        /// </summary>
        private void ExtendMenu()
        {
        }

        /// <summary>
        /// Extending the ToolStrip of the main shell.
        /// Extensions are
        /// - additional commands or
        /// - items of application specific tool strips.
        /// You should implement all required toolstrip extensions
        /// necessary for your module here.
        /// </summary>
        private void ExtendToolStrip()
        {
        }

        #endregion UI extensions

        /// <summary>
        /// This is the place where your must add/show your specific
        /// views (SmartParts).
        /// </summary>
        private void AddViews()
        {
            // Each view is added under a fixed name in this WorkItem, so other parts can look it
            // up by that name; names must be unique within the WorkItem.
            WorkItem.SmartParts.AddNew<DataDistributionTreeView>(WorkspaceNames.SmartPart_DataDistributionList);

            //Not adding the smartpart in the WorkItem.SmartParts collection
            // makes it very difficult to find later.
            WorkItem.SmartParts.AddNew<DataDistributionDetail_C37118>(
                 WorkspaceNames.SmartPart_DD_ComC37119);

            // The ICCP second page is registered before the ICCP server view and the first page,
            // so this order is kept as it stands.
            WorkItem.SmartParts.AddNew<Views.DataDistributionDetail.ICCPServerEventObjects>(
                 WorkspaceNames.SmartPart_DD_ICCP_2ndPage);

            // Registered under the name held by SmartPart_ICCPServer, which is "ICCPServer".
            WorkItem.SmartParts.AddNew<Views.DataDistributionDetail.ICCPServer>(
                 WorkspaceNames.SmartPart_ICCPServer);

            // The middle pane is registered under the constant whose value is
            // "SmartPart_DataDistributionDetails", not the constant's own name.
            WorkItem.SmartParts.AddNew<Views.DataDistributionDetail.Hull_Middle>(
                WorkspaceNames.SmartPart_DataDistributionDetails_Middle);

            // The right pane is registered under a workspace-name constant whose value is
            // "DataDistributionDetailWorkspaceRL".
            WorkItem.SmartParts.AddNew<Views.DataDistributionDetail.Hull_Right>(
                WorkspaceNames.DataDistributionDetailWorkspace_Right);

            // This tree view comes from the ICCP module and is named by the shared infrastructure
            // FormNames, not by this module's WorkspaceNames.
            WorkItem.SmartParts.AddNew<Engineer.ICCPModule.ICCPTreeView_4_Events>(
                 Engineer.Infrastructure.Interface.Constants.FormNames.ICCPTree);
            
            // The ICCP first page is added after the ICCP tree view.
            WorkItem.SmartParts.AddNew<Views.DataDistributionDetail.ICCPServerObjects>(
                 WorkspaceNames.SmartPart_DD_ICCP_1stPage);

            // The OPC detail view is registered under "SmartPart_ComOPC".
            WorkItem.SmartParts.AddNew<Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail.OPC>(
                 WorkspaceNames.SmartPart_DD_ComOPC);

            // This drag and drop view is registered under SmartPart_AvailableMeasurementsForDataA,
            // which is a different name from the shared view added next.
            WorkItem.SmartParts.AddNew<Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail.DragDropOptions>(
                 WorkspaceNames.SmartPart_AvailableMeasurementsForDataA);

            //NOTE: Use the RootWorkitems one, because we want the slection to be in sync with
            //the selection of the other views.
            WorkItem.SmartParts.Add(
                WorkItem.RootWorkItem.SmartParts[WorkspaceNames.SmartPart_AvailableMeasurementsForData],
                     WorkspaceNames.SmartPart_AvailableMeasurementsForData);

            // The main tab is shown last, after every view it may look up by name has already been
            // registered.
            ShowViewInWorkspace<DataDistributionView_4ALL_3DD>(Engineer.Infrastructure.Interface.Constants.WorkspaceNames.MainTabWorkspace);

        }
          
        #region Services

        /// <summary>
        /// Gets the service about Data Distribution
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        [ServiceDependency()] //this is required and should be not null.
        public Engineer.Common.Interfaces.IDataDistributionService DataDistributionService
        {
            // Write-only on purpose: CAB injects the service through this setter, and nothing in
            // this class reads it back.
            set { this._DataDistributionService = value; }
        }

        /// <summary>
        /// The service dependency is required, so this is expected to be set by the container
        /// rather than left null.
        /// </summary>
        private Engineer.Common.Interfaces.IDataDistributionService _DataDistributionService;

        #endregion
    }
}
