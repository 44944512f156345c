/*
 * Exposes configuration as read-only lists and id-keyed dictionaries. It also has two void
 * operations, ParseConfig and CheckConfigChanged, and a per-measurement limit lookup through
 * GetLimit. Most name tables map a long id to a display string.
 */
using System.Collections.Generic;
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IConfigurationService
	{
		List<IUnitType> UnitList { get; }
		List<IChartMeasurement> ChartMeasurementList { get; }
		List<INoseCurve> NoseCurveList { get; }
		List<IFunction> FunctionList { get; }
		/// <summary>
		/// StatisticObjectList and ApplicationResultList reuse IChartMeasurement, so callers can
		/// handle them like chart measurements.
		/// </summary>
		List<IChartMeasurement> StatisticObjectList { get; }
		List<IChartMeasurement> ApplicationResultList { get; }
		IPSRAppData PSRApplicationDataList { get; }
		IPSSData PSSConfig { get; }
		void ParseConfig();
		List<string> GetGeoConfigFiles();
		SSIManagedLibrary.ILimits GetLimit(long measurementId);
		ICommonData GetCommonData { get; }
		Dictionary<long, string> PmuDeviceNames { get; }
		Dictionary<long, string> PmuNames { get; }
		Dictionary<long, string> IccpServerNames { get; }
		Dictionary<long, string> IsdNames { get; }
		Dictionary<long, string> OpcdaServerNames { get; }
		Dictionary<long, string> PdcServerNames { get; }
		Dictionary<long, string> PsrNames { get; }
		Dictionary<long, string> PsrJobNames { get; }
		/// <summary>
		/// Maps one long id to another long id, unlike the neighbouring tables that map ids to
		/// strings.
		/// </summary>
		Dictionary<long, long> PsrModeJobRef { get; }
		Dictionary<long, string> PsrModeNames { get; }
		/// <summary>
		/// Each id maps to an array of measurement ids.
		/// </summary>
		Dictionary<long, long[]> PsrJobInputMeasurements { get; }
		List<IEvent> EventList { get; }
		/// <summary>
		/// Two-key lookup from element and incidence to a string array, the same key pair that
		/// IEvent exposes as ElementType and IncidentKey.
		/// </summary>
		SSIManagedLibrary.IDoubleKeyDictionary<SSIManagedLibrary.eEventElement, SSIManagedLibrary.eEventIncidence, string[]> EventDict { get; }
		Dictionary<SSIManagedLibrary.eEventTransition, string> EventTransition { get; }
		void CheckConfigChanged();
	}
}
