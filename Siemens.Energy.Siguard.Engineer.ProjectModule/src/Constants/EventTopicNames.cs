/*
 * Adds no event topics of its own and only re-exposes the inherited shared topic names.
 */
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule.Constants
{
	public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
	{
		#region CONSTANT DEFINTIONS
        #endregion CONSTANT DEFINTIONS
		public EventTopicNames() { }
	}

	
	
}
