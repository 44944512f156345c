namespace Siemens.Energy.Siguard.Engineer.DataDistributionService.Constants
{
	// Events that this module sends or handles.
	public class EventTopicNames : Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants.EventTopicNames
	{
	}
}
