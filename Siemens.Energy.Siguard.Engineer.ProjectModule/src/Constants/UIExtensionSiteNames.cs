/*
 * Adds no site names of its own and only re-exposes the inherited shared UI extension site names.
 */
using Siemens.Energy.Siguard.Engineer.Infrastructure.Library;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule.Constants
{
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
	{
		#region CONSTANT DEFINTIONS
		#endregion CONSTANT DEFINTIONS
		public UIExtensionSiteNames() { }
	}

}
