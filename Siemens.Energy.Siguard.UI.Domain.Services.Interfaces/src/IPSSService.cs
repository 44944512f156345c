/*
 * Playback-style contract covering play and rewind, resolution and locator changes, and context
 * and simulation toggles. Simulation values arrive as a time-keyed sorted dictionary. It exposes
 * chart and simulation values keyed by double timestamps and formatted left and right selection
 * strings. It also exposes online, simulation, waiting and server-state flags, and three slider
 * deltas.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IPSSService
	{
		/// <summary>
		/// PlayPressed returns a bool, unlike RewindPressed, so the caller gets a result back.
		/// </summary>
		bool PlayPressed ();
		void RewindPressed ();
		void LocatorChange(LocatorInformation locator);
		void SetResolution(int resolution);
		void SetResolutionIndex(int resolution, int index);
		void SetLocator(LocatorInformation locator);
		void ToggleSiguardContext();
		void TogglePSSSimulation();
		/// <summary>
		/// Keys are doubles, matching PSSChartValues and PSSSimulationValues; SortedDictionary
		/// keeps them in ascending key order.
		/// </summary>
		void ReceivePSSSimulationValues(SortedDictionary<double, IxChannelData> SimValues);
		void Unsubscribe();
		double PSSLimitValue { get; }
		string PSSName { get; }
		IDictionary<double, IxChannelData> PSSChartValues { get; }
		IDictionary<double, IxChannelData> PSSSimulationValues { get; }
		int RangeSelectorIndex { get; }
		/// <summary>
		/// Both label methods take the state flag as an argument instead of reading IsOnline or
		/// IsSimulation.
		/// </summary>
		string ModeButtonLabel(bool online);
		string SimulationButtonLabel(bool simulation);
		LocatorInformation LocatorInfo { get; }
		string SelectionLeftTimeString { get; }
		string SelectionLeftDateString { get; }
		string SelectionRightTimeString { get; }
		string SelectionRightDateString { get; }
		bool IsOnline { get; }
		bool IsSimulation { get; }
		bool IsWaitingForData { get; }
		bool IsChannelUpdateRight { get; }
		bool IsServerUp { get; }
		void SetChannelProviderState(DataProviderState status);
		double RealTime { get; }
		PSSFavData PSSSettings { get; set; }
		long DeltaLeftSlider { get; }
		long DeltaMiddleSlider { get; }
		long DeltaRightSlider { get; }
	}
}
