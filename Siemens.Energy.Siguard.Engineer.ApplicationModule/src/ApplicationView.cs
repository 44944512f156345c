/*
 * Hosts three named smart parts in nested split panes and switches the detail pane when an
 * application-detail tab is chosen. A new presenter is injected on build and given this view; it
 * is told the view is ready on load and disposed with the control. For each handled tab, the
 * handler hides the other two detail smart parts in ApplicationDetailWorkspace, shows the tab's
 * own, sets the measurement list's result mode and publishes a cleanup event carrying the tab
 * type.
 */
using System;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.ProjectModule;


namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    #region

    [SmartPart]
    public partial class ApplicationView : UserControl, IApplicationView, ISmartPartInfoProvider
    {

        #region Decleration & Initialisation

        /// <summary>
        /// Set through the Presenter property; OnLoad and the tab handler both dereference it.
        /// </summary>
        private ApplicationViewPresenter _presenter;

        /// <summary>
        /// Global scope delivers this to subscribers in every WorkItem; it is raised at the end of
        /// each handled tab case.
        /// </summary>
        [EventPublication("ApplicationDetailsTabPageSelected_DoCleanup", PublicationScope.Global)]
        public event EventHandler<EventArgs> ApplicationDetailsTabPageSelected_DoCleanup;
        #endregion

        #region Constructor/Destructor/Overridden Methods

        public ApplicationView()
            : base()
        {
            InitializeComponent();

            // These names replace those set in InitializeComponent, so the placeholders show the
            // smart parts registered under these names.
            this.smartPartPlaceholder1.SmartPartName = "AppTreeView";
            this.smartPartPlaceholder4ApplicationDetails.SmartPartName = "AppDetails";
            this.smartPartPlaceholder3.SmartPartName = "SmartPart_AvailableMeasurementsForApp";
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before base.OnLoad raises Load, so Load handlers see a
            // ready presenter.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }


        #endregion

        #region For Presenter & Model plug in

        /// <summary>
        /// CreateNew makes the builder create a fresh presenter for this view; the setter links it
        /// back so its View is this control.
        /// </summary>
        [CreateNew]
        public ApplicationViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
            get
            {
                return _presenter;
            }
        }
        #endregion



        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Activator needs a public parameterless constructor on the requested type; the title
            // is "Application" whatever type is asked for.
            ISmartPartInfo info = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
            info.Title = "Application";
            return info;
        }

        [EventSubscription("ApplicationDetailsTabPageSelected")]
        public void OnTabPageSelected(object sender, Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.EventArgs<TreeTypes> e)
        {
            try
            {
                object smartPart = null;
                Siemens.Energy.Siguard.Engineer.ProjectModule.PropertyListView listView = null;
                // This is the smart part the third placeholder shows; another type under this name
                // makes the cast throw. Multi-selection is switched off before the switch, so even
                // Invalid leaves it off.
                listView = (Siemens.Energy.Siguard.Engineer.ProjectModule.PropertyListView)_presenter.WorkItem.SmartParts.Get("SmartPart_AvailableMeasurementsForApp");
                listView.MultipleSelect(false);
                // Example: PSRs hides AppDetails4ISDs and AppDetails4NoseCurves if the workspace
                // holds them, shows AppDetails4PSRs and publishes cleanup with PSRs.
                switch (e.Data)
                {
                    case TreeTypes.ISDs:
                        smartPart = _presenter.WorkItem.SmartParts.Get("AppDetails4NoseCurves");
                        // Contains guards Hide, so only smart parts already in the workspace are
                        // hidden.
                        if ((_presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].SmartParts.Contains(smartPart)))
                        {
                            _presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].Hide(smartPart);
                        }

                        smartPart = _presenter.WorkItem.SmartParts.Get("AppDetails4PSRs");
                        if ((_presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].SmartParts.Contains(smartPart)))
                        {
                            _presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].Hide(smartPart);
                        }

                        smartPart = _presenter.WorkItem.SmartParts.Get("AppDetails4ISDs");
                        _presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].Show(smartPart);

                        listView.ShowApplicationResults(false, false);
                        // The tab type is passed both as sender and as event data.
                        ApplicationDetailsTabPageSelected_DoCleanup(TreeTypes.ISDs, new Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.EventArgs<TreeTypes>(TreeTypes.ISDs));
                        break;
                    case TreeTypes.VSCs:
                        smartPart = _presenter.WorkItem.SmartParts.Get("AppDetails4ISDs");
                        if ((_presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].SmartParts.Contains(smartPart)))
                        {
                            _presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].Hide(smartPart);
                        }

                        smartPart = _presenter.WorkItem.SmartParts.Get("AppDetails4PSRs");
                        if ((_presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].SmartParts.Contains(smartPart)))
                        {
                            _presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].Hide(smartPart);
                        }

                        smartPart = _presenter.WorkItem.SmartParts.Get("AppDetails4NoseCurves");
                        _presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].Show(smartPart);

                        // Only the nose-curve tab (VSCs) passes true as the second argument of
                        // ShowApplicationResults.
                        listView.ShowApplicationResults(false, true);
                        ApplicationDetailsTabPageSelected_DoCleanup(TreeTypes.VSCs, new Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.EventArgs<TreeTypes>(TreeTypes.VSCs));

                        break;
                    case TreeTypes.PSRs:
                        smartPart = _presenter.WorkItem.SmartParts.Get("AppDetails4ISDs");
                        if ((_presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].SmartParts.Contains(smartPart)))
                        {
                            _presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].Hide(smartPart);
                        }

                        smartPart = _presenter.WorkItem.SmartParts.Get("AppDetails4NoseCurves");
                        if ((_presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].SmartParts.Contains(smartPart)))
                        {
                            _presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].Hide(smartPart);
                        }

                        smartPart = _presenter.WorkItem.SmartParts.Get("AppDetails4PSRs");
                        _presenter.WorkItem.RootWorkItem.Workspaces["ApplicationDetailWorkspace"].Show(smartPart);

                        listView.ShowApplicationResults(false, false);
                        ApplicationDetailsTabPageSelected_DoCleanup(TreeTypes.PSRs, new Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.EventArgs<TreeTypes>(TreeTypes.PSRs));
                        break;
                    // Invalid leaves the detail pane as it is and publishes no cleanup.
                    case TreeTypes.Invalid:
                        break;
                }
            }
            catch (Exception Ex)
            {
                // The message is shown and the exception rethrown, so the event broker's caller
                // still receives it.
                ErrorInfoHandler.Show(Ex.Message, " OnTabPageSelected_xxx ");
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The view owns its presenter and disposes it only on explicit disposal, not on the
            // finalizer path.
            if (disposing && _presenter != null)
                _presenter.Dispose();
            base.Dispose(disposing);
        }

    }
    #endregion
}
