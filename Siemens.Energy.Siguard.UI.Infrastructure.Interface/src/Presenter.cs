using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface
{
    /// <summary>
    /// Base class of the presenters. The view sets itself as View once the presenter is injected;
    /// the WorkItem is the one the view was built in.
    /// </summary>
    /// <typeparam name="TView">The view interface.</typeparam>
    public abstract class Presenter<TView> : IDisposable
    {
        private TView _view;

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public TView View
        {
            get { return _view; }
            set
            {
                _view = value;
                OnViewSet();
            }
        }

        /// <summary>
        /// Called each time the view is set.
        /// </summary>
        protected virtual void OnViewSet()
        {
        }

        /// <summary>
        /// Called by the view once it is loaded.
        /// </summary>
        public virtual void OnViewReady()
        {
        }

        /// <summary>
        /// Called by the view when it is to be closed.
        /// </summary>
        public virtual void OnCloseView()
        {
        }

        /// <summary>
        /// Closes the view in the workspace that shows it, if any.
        /// </summary>
        protected void CloseView()
        {
            IWorkspace workspace = WorkItem.Services.Get<IWorkspaceLocatorService>(true).FindContainingWorkspace(WorkItem, View);
            if (workspace != null)
            {
                workspace.Close(View);
            }
        }

        /// <summary>
        /// Called when the view is disposed: the view leaves its WorkItem, which ends its own and
        /// this presenter's event subscriptions.
        /// </summary>
        public void Dispose()
        {
            if (WorkItem != null && View != null)
            {
                WorkItem.SmartParts.Remove(View);
            }
        }
    }
}
