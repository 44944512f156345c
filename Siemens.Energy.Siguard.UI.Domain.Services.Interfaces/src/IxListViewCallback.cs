/*
 * Callback that a property list view implements to receive full and selected measurement lists,
 * report its name and favourites, and learn of reference-phasor changes.
 */
using System.Collections.Generic;

using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IxListViewCallback
	{
		void UpdateAllChannels (List<IChartMeasurement> allMeasurementList);
		void UpdateSelectedChannels (List<IChartMeasurement> selectedMeasurementList);
		string PropertyListWorkspaceName{get;}
		List<LView> PropertyListFavorites{get;}
		void RefPhasorChanged();
	}
}
