/*
 * Central data-provider contract. It hands out channel, trace and event providers by name, and it
 * changes view-wide settings: resolution, locator, online mode, reference phasor and status bar
 * text. It also manages formulas, dynamic limits and time slices. Several operations come in
 * change and persist pairs. SetReferencePhasor acts on one channel, while PersistReferencePhasor
 * takes no arguments. UpdateDynamicLimit takes one ILimitData, while PersistDynamicLimit takes a
 * list for the channel.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IDPService
	{
		IxChannelDataProvider GetChannelDataProvider(string Name);
		IxTraceProvider GetTraceProvider(string Name);
		IxEventDataProvider GetEventDataProvider(string Name);
		IEnumerable<IxDataProvider> GetAllDataProviders();
		IEnumerable<IxDataProvider> GetChannelDataProviders();
		void SetReferencePhasor(long ChannelId, bool Active);
		void PersistReferencePhasor();
		void ChangeResolution(int Resolution);
		void ChangeLocator(LocatorInformation locator);
		void ChangeOnline(bool IsOnline);
		void UpdateDynamicLimit(long ChannelId, ILimitData data);
		void PersistDynamicLimit(long ChannelId, List<ILimitData> data);
		/// <summary>
		/// Returns a long; the formula members below address a formula by a long ChannelId.
		/// </summary>
		long AddFormula(IxFunctionData funcData, string Name, int Unit, IEnumerable<ParamData> Parameters);
		long CheckFormulaName(string Name);
		void ReleaseFormulaName(string Name);
		void ChangeFormulaName(long ChannelId, string Name);
		void RemoveFormula(long ChannelId);
		void PersistFormula(long ChannelId);
		int CurrentPermanentNumber();
		int CurrentPSSResolution();
		void SaveToCsv(string FileName);
		/// <summary>
		/// PermanentNumber has the int type that CurrentPermanentNumber returns.
		/// </summary>
		void ExportTimeSlice(string TimeSliceName, int PermanentNumber);
		void LoadTimeSlice(string TimeSliceName);
		void DeleteTimeSlice(string TimeSliceName);
		IxTimeSliceInfo TimeSliceNameProposal();
		IEnumerable<IxTimeSliceInfo> AllTimeSlices { get; }
		List<string> ChannelDataProvider { get; }
		/// <summary>
		/// Both sequences yield ChannelInfo; GetChannelInfo fetches a single entry by id.
		/// </summary>
		IEnumerable<ChannelInfo> CClassChannels { get; }
		IEnumerable<ChannelInfo> AllChannelIds { get; }
        ChannelInfo GetChannelInfo(long ChannelId);
		IStatusBar StatusBar { get; }
		LocatorInformation CurrentLocator { get; }
		bool IsLicenseInvalid { get; }
		void OnConfigurationChange ();
		void ChangeStatusBar(string statusBarText);
		bool IsPdpStateUp { get; }
		bool IsPSSSimulation { get; set; }
		bool IsReadingData { get; }
	}
}
