/*
 * Pairs an event transition value with its display text.
 */
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IEventTransition
	{
        eEventTransition Transition { get; }
        string Text { get; }
	}
}
