using Siemens.Energy.Siguard.Engineer.Infrastructure.Library;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule.Constants
{
	/// <summary>
	/// Workspace names used by the <see>ProjectModule</see>
	/// </summary>
	public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
	{
		/// <summary>
		/// Inherits every workspace name from the shared constants and adds none.
		/// </summary>
		public WorkspaceNames() { }
	}
}
