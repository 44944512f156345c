/*
 * One event definition: incidence and element keys with text and additional text.
 */
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IEvent
	{
		eEventIncidence IncidentKey { get; }
		eEventElement ElementType { get; }
        string Text { get; }
        string AddText { get; }
	}
}
