namespace Siemens.Energy.Siguard.Engineer.DataDistributionService.Constants
{
	// Extension sites that this module supports.
	public class UIExtensionSiteNames : Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants.UIExtensionSiteNames
	{
	}
}
