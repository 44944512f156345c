namespace Siemens.Energy.Siguard.Engineer.DataDistributionService.Constants
{
	// Commands that this module sends or handles.
	public class CommandNames : Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants.CommandNames
	{
	}
}
