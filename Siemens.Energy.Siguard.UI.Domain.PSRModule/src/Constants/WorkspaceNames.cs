using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;
namespace Siemens.Energy.Siguard.UI.Domain.PSRModule.Constants
{
  /// <summary>
  /// Contains definitions of standard workspaces of the PSR module
  /// </summary>
  public class WorkspaceNames : Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants.WorkspaceNames
  {
  }
}
