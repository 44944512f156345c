/*
 * Base provider contract: a readable and writable DataProviderState.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IxDataProvider
	{
		DataProviderState State { get; set; }
	}
}
