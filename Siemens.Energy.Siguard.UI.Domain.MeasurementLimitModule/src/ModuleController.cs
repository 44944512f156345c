using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    /// <summary>
    /// Opens the limit views on the chart area's events: a curve limit view beside a double-clicked curve, and the
    /// limit editor (the limit table of all measurements) in a window of its own, at most one at a time.
    /// </summary>
    public class ModuleController : WorkItemController
    {
        private ILimitService m_LimitService;
        private LimitEditorView _limitEditorView;

        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public ILimitService M_LimitService
        {
            set { m_LimitService = value; }
        }

        /// <summary>
        /// Notify all interested component that the limit has been changed.
        /// </summary>
        [EventPublication("LimitChangedEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<eLimitStatus>> LimitChangedEvent;

        /// <summary>
        /// Shows a curve limit view in the workspace the chart made beside the curve and fills it from the
        /// configured limits and those edited so far.
        /// </summary>
        [EventSubscription("CreateCurveLimitEvent", ThreadOption.UserInterface)]
        public void OnCreateCurveLimitEvent(object sender, DataEventArgs<LimitInfoViewData> eventArgs)
        {
            LimitInfoViewData limitInfo = eventArgs.Data;
            CurveLimitView view = WorkItem.SmartParts.AddNew<CurveLimitView>();
            view.Tag = new CloseLimitViewTagData(limitInfo.Id, limitInfo.Class);
            view.SetUnitName(limitInfo.UnitName);
            limitInfo.LimitViewWorkspace.Show(view);
            // The chart area takes the view out of its workspace when it is closed, when all changed limits are saved
            // and when the calculated signals of its formula are saved.
            view.ParentChanged += CurveLimitView_ParentChanged;

            m_LimitService.CurveLimitViewLaunched();
            // The view's presenter registered itself as the service's curve limit callback when it was built.
            m_LimitService.GetMeasurementLimit(limitInfo.Id);
            LimitViewOpened(m_LimitService.CheckTableLimitValues());
        }

        private void CurveLimitView_ParentChanged(object sender, EventArgs e)
        {
            if (((Control)sender).Parent == null)
            {
                m_LimitService.CurveLimitViewClosed();
                LimitViewClosed();
            }
        }

        /// <summary>
        /// "Save all changed limits": the changed limits go to the PDP server, and none is left to save. The chart
        /// area then removes its curve limit views.
        /// </summary>
        [EventSubscription("FinishCurveLimitEvent", ThreadOption.UserInterface)]
        public void OnFinishCurveLimitEvent(object sender, EventArgs eventArgs)
        {
            m_LimitService.FinishLimitValues();
            if (LimitChangedEvent != null)
            {
                LimitChangedEvent(this, new DataEventArgs<eLimitStatus>(eLimitStatus.VALID));
            }
            LimitViewClosed();
        }

        [EventSubscription("CallLimitEditorEvent", ThreadOption.UserInterface)]
        public void OnCallLimitEditorEvent(object sender, EventArgs eventArgs)
        {
            IWorkspace windows = WorkItem.RootWorkItem.Workspaces[WorkspaceNames.ModalWindows];
            if (_limitEditorView != null)
            {
                windows.Activate(_limitEditorView);
                return;
            }

            // Read before the limit table registers, which the service then reads its limits from.
            bool changed = m_LimitService.CheckTableLimitValues();
            _limitEditorView = WorkItem.SmartParts.AddNew<LimitEditorView>();
            _limitEditorView.LimitEditorWorkspace.Show(WorkItem.SmartParts.AddNew<LimitTableView>());
            // Closing the window disposes the editor with its limit table.
            _limitEditorView.Disposed += LimitEditorView_Disposed;
            windows.Show(_limitEditorView);
            m_LimitService.LimitEditorLaunched();
            LimitViewOpened(changed);
        }

        private void LimitEditorView_Disposed(object sender, EventArgs e)
        {
            _limitEditorView = null;
            m_LimitService.LimitEditorClosed();
            LimitViewClosed();
        }

        /// <summary>
        /// A limit view is open: any status ends limit editing in the chart areas until REMOVED, and Dirty lets them
        /// save the limits changed so far.
        /// </summary>
        private void LimitViewOpened(bool changed)
        {
            if (LimitChangedEvent != null)
            {
                LimitChangedEvent(this, new DataEventArgs<eLimitStatus>(changed ? eLimitStatus.Dirty : eLimitStatus.Clean));
            }
        }

        /// <summary>
        /// Once no limit view is open, the chart areas may open one again.
        /// </summary>
        private void LimitViewClosed()
        {
            if (!m_LimitService.CurveLimitViewEnabled && !m_LimitService.LimitEditorEnabled && LimitChangedEvent != null)
            {
                LimitChangedEvent(this, new DataEventArgs<eLimitStatus>(eLimitStatus.REMOVED));
            }
        }
    }
}
