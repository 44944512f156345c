/*
 * Tree view service contract. Views register an IxPSRTreeViewCallback, clients subscribe by name
 * and unsubscribe, and settings and per-view favourites can be read.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IPSRService
	{
		void RegisterPSRTreeView(IxPSRTreeViewCallback callback);
		IPSRAppData GetAllPSRApplication();
		List<IChartMeasurement> GetAllAppResults();
		void SubscribePSRClient(string name);
		PSRFavData PSRSettings { get; set; }
		PSRFavTreeView GetPSRTreeViewFavorites(string viewName);
		void UnsubscribePSRClient();
		void CloseView();
		void CloseView(string viewName);
	}
}
