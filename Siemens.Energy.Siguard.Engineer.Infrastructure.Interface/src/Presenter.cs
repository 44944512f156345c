using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Interface
{
    /// <summary>
    /// Base of the presenters: the view sets itself as View, CAB sets WorkItem.
    /// </summary>
    public abstract class Presenter<TView> : IDisposable
    {
        public TView View { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public virtual void OnViewReady()
        {
        }

        public virtual void OnCloseView()
        {
        }

        /// <summary>
        /// Closes the view in the workspaces of this work item and its parents that show it.
        /// </summary>
        protected void CloseView()
        {
            for (WorkItem workItem = WorkItem; workItem != null; workItem = workItem.Parent)
            {
                foreach (var workspace in workItem.Workspaces)
                {
                    if (workspace.Value.SmartParts.Contains(View))
                    {
                        workspace.Value.Close(View);
                    }
                }
            }
        }

        /// <summary>
        /// The view leaves its work item, which ends the wiring of the view and of this presenter.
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
