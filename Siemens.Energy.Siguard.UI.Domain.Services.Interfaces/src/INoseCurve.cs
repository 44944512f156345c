/*
 * Read-only description of one nose curve: name, id, type, several current and voltage measurement
 * ids, maximum power and voltage, and parameters given in ohms (R, X) and microsiemens (B, G).
 */
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface INoseCurve
	{
		string NoseCurveName { get; }
		long NoseCurveID { get; }
		eNoseCurveType NoseCurveType { get; }
		long Current1ID { get; }
		long Current2ID { get; }
		long Voltage1ID { get; }
		long Voltage2ID { get; }
		double MaxPower { get; }
		double MaxVoltage { get; }
		long CurrentID { get; }
		long VoltageID { get; }
		double OhmR { get; }
		double OhmX { get; }
		double MicroSiemensB { get; }
		double MicroSiemensG { get; }
	}
}
