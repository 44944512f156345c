/*
 * A CAB smart part that hosts a deck workspace and, once loaded, registers it with the root work
 * item under "DataDistributionDetailWorkspaceRL". It subscribes to the
 * "DataDistributionPageSelected" broker topic and, depending on the selected tree type, swaps the
 * deck between the "ICCPTree" smart part and the measurement list view, setting the list's
 * selection mode before it is shown. The presenter is injected before load. The page handler finds
 * the deck by name, so it can reach it only after OnLoad has registered it.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;

using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.ProjectModule;

using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    [SmartPart]
    public partial class Hull_Right : System.Windows.Forms.UserControl, IDummy
    {
        /// <summary>
        /// Set by injection through Presenter before the control loads; OnLoad and
        /// OnTabPageSelected dereference it without a null check.
        /// </summary>
        private Hull2Presenter _presenter;
        public Hull_Right()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CAB creates the presenter for this view, and the setter links its View back here; the
        /// getter lets other code reach the same instance.
        /// </summary>
        [CreateNew]
        public Hull2Presenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        protected override void OnLoad(System.EventArgs e)
        {
            // The presenter is told first, then the deck is registered under the key that
            // OnTabPageSelected looks up; the page handler can reach the deck only after this
            // registration.
            _presenter.OnViewReady();
            _presenter.WorkItem.RootWorkItem.Workspaces.Add( _panelDeckWorkspace, "DataDistributionDetailWorkspaceRL");
            base.OnLoad(e);
        }
        private void DataDistributionDetail_Load(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Swaps what the deck shows for the selected page. The ICCP event objects page shows the
        /// ICCP tree of events, and the pages that take measurements show the measurement list
        /// instead. Any other TreeTypes value leaves the deck unchanged.
        /// </summary>
        [EventSubscription("DataDistributionPageSelected")]
        public void OnTabPageSelected(object sender, Infrastructure.Interface.EventArgs<TreeTypes> e)
        {
            // The ICCP tree and the measurement list are fetched by name from the presenter's work
            // item, and the list is cast wherever its own methods are needed.
            object smartPart = null;
            string smartPartName = "";
            PropertyListView pView = null;
            switch (e.Data)
            {
                case TreeTypes.ICCPServerEventObjects:
                    {
                        // The list is reset to single selection with both result flags off before
                        // it is hidden, so it keeps no multi-select state while the tree is on
                        // show.
                        pView = (PropertyListView)_presenter.WorkItem.SmartParts.Get("SmartPart_AvailableMeasurementsForData");
                        pView.MultipleSelect(false);
                        pView.ShowApplicationResults(false, false);
                        // Hide runs only when the deck holds the list, so selecting this page
                        // before the list was ever shown skips the hide.
                        if (_presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionDetailWorkspaceRL"].SmartParts.Contains(pView))
                        {
                            _presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionDetailWorkspaceRL"].Hide(pView);
                        }

                        smartPartName = "ICCPTree";
                        smartPart = _presenter.WorkItem.SmartParts.Get(smartPartName);
                        // Show puts the tree on top of the deck in place of the list.
                        _presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionDetailWorkspaceRL"].Show(smartPart);
                        break;
                    }
                // The three server pages share one path: hide the tree if the deck holds it,
                // configure the list for the page, then show the list.
                case TreeTypes.PDCServer:
                case TreeTypes.ICCPServerObjects:
                case TreeTypes.OPCServer:
                    {
                        smartPartName = "ICCPTree";
                        smartPart = _presenter.WorkItem.SmartParts.Get(smartPartName);
                        if (_presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionDetailWorkspaceRL"].SmartParts.Contains(smartPart))
                        {
                            _presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionDetailWorkspaceRL"].Hide(smartPart);
                        }

                        pView = (PropertyListView)_presenter.WorkItem.SmartParts.Get("SmartPart_AvailableMeasurementsForData");
                        // ICCP objects and OPC items allow multi-select with both flags true. A PMU
                        // channel takes one item, with only the second flag true.
                        switch (e.Data)
                        {
                            case TreeTypes.ICCPServerObjects:
                            case TreeTypes.OPCServer:
                                pView.MultipleSelect(true);
                                pView.ShowApplicationResults(true, true);
                                break;
                            case TreeTypes.PDCServer:
                                pView.MultipleSelect(false);
                                pView.ShowApplicationResults(false, true);
                                break;
                            default:
                                pView.MultipleSelect(false);
                                pView.ShowApplicationResults(false, false);
                                break;
                        }
                        
                        smartPartName = "SmartPart_AvailableMeasurementsForData";
                        // Looks up by name the same smart part already held in pView and shows it
                        // on the deck.
                        smartPart = _presenter.WorkItem.SmartParts.Get(smartPartName);
                        _presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionDetailWorkspaceRL"].Show(smartPart);
                        break;
                    }
            }
        }

        #region IDummy Members
        /// <summary>
        /// Shows the wait cursor over this control during long work; ResetEggPtr puts the default
        /// cursor back.
        /// </summary>
        public void EggPtr()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        public void ResetEggPtr()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        #endregion
    }
}
