/*
 * Walks from the given WorkItem up through its parents and returns the first workspace whose smart
 * parts contain the smart part, trying each WorkItem's workspaces in enumeration order. It gives
 * null when none holds the smart part or when the WorkItem is null.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.Services
{
    /// <summary>
    /// Looks for the smart part in the workspaces of the WorkItem, then of its parents.
    /// </summary>
    public class WorkspaceLocatorService : IWorkspaceLocatorService
    {
        public IWorkspace FindContainingWorkspace(WorkItem workItem, object smartPart)
        {
            for (WorkItem w = workItem; w != null; w = w.Parent)
            {
                foreach (KeyValuePair<string, IWorkspace> workspace in w.Workspaces)
                {
                    if (workspace.Value.SmartParts.Contains(smartPart))
                    {
                        return workspace.Value;
                    }
                }
            }
            return null;
        }
    }
}
