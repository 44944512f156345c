using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.Services
{
    /// <summary>
    /// Follows the SmartPartActivated events of the root WorkItem's workspaces. They are looked for
    /// whenever an item or a workspace joins that WorkItem (the shell's workspaces are registered
    /// when the shell is built into it).
    /// </summary>
    public class ActiveViewMonitorService : IActiveViewMonitorService
    {
        private readonly List<IWorkspace> _watched = new List<IWorkspace>();
        private WorkItem _workItem;

        public object ActiveView { get; private set; }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            set
            {
                _workItem = value;
                _workItem.Items.Added += delegate { WatchWorkspaces(); };
                _workItem.Workspaces.Added += delegate { WatchWorkspaces(); };
            }
        }

        private void WatchWorkspaces()
        {
            foreach (KeyValuePair<string, IWorkspace> workspace in _workItem.Workspaces)
            {
                if (!_watched.Contains(workspace.Value))
                {
                    _watched.Add(workspace.Value);
                    workspace.Value.SmartPartActivated += (sender, e) => ActiveView = e.SmartPart;
                }
            }
        }
    }
}
