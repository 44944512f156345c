/*
 * Callback that a detailed chart view implements, so services can push channel and event
 * containers, selection and locator moves, context switches, limit updates and reference-phasor
 * changes into it. Both Receive methods return bool to the caller.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IxDetailedChartViewCallback
	{
		bool ReceiveChannelData(IxChannelDataContainer container);
		bool ReceiveEventData(IxEventDataContainer container);
		void SelectionMoved (KeyValuePair<double,double> timerange);
		void CurrentLocatorMoved (double timestamp);
		void ContextChanged(bool realtime);
		void UpdateChartLimits (List<NewLimitData> limitDataList);
		void ReleaseCharts ();
		void RefPhasorChanged();
		string DetailedWorkspaceName {get;}
		void DisableSaveLimits(bool state);
		eChannelDataClass GetMeasurementClass(long measId);
		DetChartView DetailedChartViewFavorites { get; }
	}
}
