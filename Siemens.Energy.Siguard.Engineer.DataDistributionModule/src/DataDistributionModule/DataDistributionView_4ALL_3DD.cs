/*
 * User control that lays out the data distribution workspace from smart-part placeholders: a list
 * on the left, details in the middle, and a right-hand table whose upper row holds the
 * drag-and-drop options and whose lower row holds a second pane. The container creates a
 * DataDistributionViewPresenter and injects it through the write-only Presenter property, which
 * links it back to this view, and OnLoad then reports the view ready. Each
 * DataDistributionTreeNodeSelected event decides which right-hand panes are visible.
 * Show_DragDropOptions shows the upper row or collapses it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using System.Diagnostics;


namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    [SmartPart()]
    public partial class DataDistributionView_4ALL_3DD : UserControl, IDataDistributionView, ISmartPartInfoProvider
    {
        #region Members
        /// <summary>
        /// Raw text of the last selected tree node; TreeNodeHelper parses the tree type, full path
        /// and parent from it.
        /// </summary>
        private string current_selection;
        /// <summary>
        /// Size of the upper right pane, captured by Show_DragDropOptions only while that pane is
        /// visible.
        /// </summary>
        private Size DragDropOptions_Size;
        /// <summary>
        /// Width of the lower right pane and the combined height of both right panes, captured at
        /// the same moment as DragDropOptions_Size.
        /// </summary>
        private Size total_size;
        /// <summary>
        /// Set through the Presenter property. OnLoad uses it, so injection must happen before the
        /// control loads.
        /// </summary>
        private DataDistributionViewPresenter _presenter;

        // UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The view owns its presenter and disposes it together with itself.
                if (_presenter != null) _presenter.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Constructors
        public DataDistributionView_4ALL_3DD()
        {
            InitializeComponent();
            // These names replace the designer's values, so the placeholders show the smart parts
            // registered under these names.
            smartPartPlaceholder1Left.SmartPartName = "SmartPart_DataDistributionList";
            smartPartPlaceholder3_Middle.SmartPartName = "SmartPart_DataDistributionDetails";
            smartPartPlaceholder2_RightLower.SmartPartName = "SmartPart_AvailableMeasurementsForData";
            smartPartPlaceholder2_RightLower.SmartPartName = "DataDistributionDetailWorkspaceRL";
            smartPartPlaceholder2a_RightUpper.SmartPartName = "SmartPart_AvailableMeasurementsForDataA";

        }
        #endregion

        #region IDataDistributionView Methods
        /// <summary>
        /// [CreateNew] makes the container build a fresh presenter for this view. The setter also
        /// points the presenter's View at this control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        [CreateNew]
        public DataDistributionViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told the view is ready before the base OnLoad raises the Load
            // event.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        #region ISmartPartInfoProvider Methods
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The caller chooses the concrete info type. It needs a public parameterless
            // constructor and must implement ISmartPartInfo, or the creation or the cast throws.
            ISmartPartInfo smartPartInfo = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
            smartPartInfo.Title = "Communication";
            return smartPartInfo;
        }
        #endregion

        #region event handlers
        [EventSubscription("DataDistributionTreeNodeSelected")]
        public void OnTreeNodeSelected(object sender, EventArgs<string> e)
        {
            try
            {
                current_selection = e.Data.ToString();

                TreeNodeHelper.ExtractTreeType(current_selection);

                // Only a non-null path that does not begin with the eApplicationTree name reaches
                // the drag-and-drop decision. A path that is null or begins with that name keeps
                // the upper pane in whatever state the previous selection left.
                if (TreeNodeHelper.ExtractFullPath(current_selection) != null &&
                    TreeNodeHelper.ExtractFullPath(current_selection).IndexOf(TreeTypes.eApplicationTree.ToString()) != 0)
                {
                    // The drag-and-drop options are shown only for ICCP nodes whose path
                    // contains the server objects node (the first page).
                    if (TreeNodeHelper.ExtractTreeType(current_selection) == TreeTypes.ICCP)
                    {
                        // IndexOf >= 0 matches the server objects name anywhere in the path, not
                        // only at its start.
                        if (TreeNodeHelper.ExtractFullPath(current_selection).IndexOf(TreeTypes.ICCPServerObjects.ToString()) >= 0)
                        {
                            Show_DragDropOptions(true);
                        }
                        else
                        {
                            Show_DragDropOptions(false);
                        }
                    }
                    else
                    {
                        Show_DragDropOptions(false);
                    }
                }

                //---- full visible
                smartPartPlaceholder2_RightLower.Visible = true;
                // The lower right and middle panes are first made visible (the upper right pane is
                // left as Show_DragDropOptions set it). The checks below then hide the right panes
                // for root and folder nodes.
                smartPartPlaceholder3_Middle.Visible = true;

                //-------------- invisible
                // for Group Tree and all application folders ( i.e. for all nodes in group tree except projectreadydevices
                if (TreeNodeHelper.ExtractFullPath(current_selection) == TreeTypes.eGroupTree.ToString() ||
                    TreeNodeHelper.ExtractParent(current_selection) == TreeTypes.eGroupTree.ToString() ||
                    TreeNodeHelper.ExtractParent(current_selection) == TreeTypes.eTreeApplication.ToString() ||
                    TreeNodeHelper.ExtractFullPath(current_selection) == TreeTypes.eTreeApplication.ToString())
                {
                    // not applicable for these nodes
                    smartPartPlaceholder2_RightLower.Visible = false;
                    // Hiding the upper pane here overrides the visibility set by
                    // Show_DragDropOptions, but its table row keeps whatever height that call gave
                    // it.
                    smartPartPlaceholder2a_RightUpper.Visible = false;
                    // for application folders ( i.e. for all nodes in group tree e.g. Groups, for all nodes in communication tree
                    // e.g. groupA, groupB, GroupC, all groups
                    if (TreeNodeHelper.ExtractParent(current_selection) == TreeTypes.eGroupTree.ToString())
                    {
                        // all groups
                        // do nothing
                    }
                    else
                    {
                        if (TreeNodeHelper.ExtractFullPath(current_selection) == TreeTypes.eGroupTree.ToString())
                        {
                            // group defined in the group tree e.g. groupA, groupB, GroupC
                            // do nothing
                        }
                        else
                        {
                            if (TreeNodeHelper.ExtractParent(current_selection) == TreeTypes.eTreeApplication.ToString())
                            {
                                // project ready devices
                                // do nothing
                            }
                            else
                            {
                                smartPartPlaceholder3_Middle.Visible = true;
                            }
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                // The error is shown and then rethrown, so the caller of the event still sees the
                // failure.
                ErrorInfoHandler.Show(exception.Message + exception.StackTrace, "DataDistributionView.OnTreeNodeSelected");
                throw;
            }
        }

        #endregion

        #region Internals

        /// <summary>
        /// Shows or hides the upper right pane and resizes row 0 of the table to match. Example: on
        /// the first call the cached height is -1, so row 0's designer height of 87 is saved.
        /// Showing then sets the row to 87, and hiding shrinks it to 0.1, which collapses the row
        /// instead of leaving an empty 87-pixel band.
        /// </summary>
        private void Show_DragDropOptions(bool show)
        {
            // Sizes are recorded before visibility changes, and only while the pane is still
            // shown, so they come from a visible layout.
            if (smartPartPlaceholder2a_RightUpper.Visible)
            {
                total_size = new Size(smartPartPlaceholder2_RightLower.Size.Width,
                    smartPartPlaceholder2_RightLower.Size.Height + smartPartPlaceholder2a_RightUpper.Size.Height);
                DragDropOptions_Size = smartPartPlaceholder2a_RightUpper.Size;
            }
            smartPartPlaceholder2a_RightUpper.Visible = show;
            // The designer height is cached only once. Later calls must not read it back, because
            // by then the row may already hold 0.1.
            if (height_of_temporary_control_drag_and_drop_options < 0)
            {
                height_of_temporary_control_drag_and_drop_options = tablelayoutpanel1.RowStyles[0].Height;

            }
            if (show)
            {
                tablelayoutpanel1.RowStyles[0].Height = height_of_temporary_control_drag_and_drop_options;
            }
            else
            {
                tablelayoutpanel1.RowStyles[0].Height = 0.1f;
            }

        }

        /// <summary>
        /// -1 means no height has been cached yet. Show_DragDropOptions replaces it on its first
        /// call with row 0's height, which is 87 from the designer.
        /// </summary>
        private float height_of_temporary_control_drag_and_drop_options = -1;
        #endregion

    }
}
