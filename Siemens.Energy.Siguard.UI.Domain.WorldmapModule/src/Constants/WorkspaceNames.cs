/*
 * Derives the module's workspace names from the shared infrastructure class and adds no workspace
 * names of its own.
 */
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule.Constants
{
  public class WorkspaceNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.WorkspaceNames
  {
    public WorkspaceNames()
    {
      
    }
  }
}
