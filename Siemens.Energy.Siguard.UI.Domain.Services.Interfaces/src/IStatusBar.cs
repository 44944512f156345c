/*
 * Status bar hooks: a state-change refresh and a provider-state setter.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IStatusBar
	{
		void ProcessStateChange();
		void SetChannelProviderState(DataProviderState status);
	}
}
