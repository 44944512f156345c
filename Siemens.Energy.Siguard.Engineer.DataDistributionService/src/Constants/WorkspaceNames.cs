namespace Siemens.Energy.Siguard.Engineer.DataDistributionService.Constants
{
	// Workspaces that this module manages or exposes.
	public class WorkspaceNames : Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants.WorkspaceNames
	{
	}
}
