using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services
{
    /// <summary>
    /// Finds the workspace that shows a smart part.
    /// </summary>
    public interface IWorkspaceLocatorService
    {
        /// <summary>
        /// The workspace of the WorkItem or of one of its parents that holds the smart part, or null.
        /// </summary>
        IWorkspace FindContainingWorkspace(WorkItem workItem, object smartPart);
    }
}
