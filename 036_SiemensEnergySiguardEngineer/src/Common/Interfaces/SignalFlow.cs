using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
	/// <summary>
	/// Each member occupies its own bit, so values can be OR-ed together and tested with a mask;
	/// None (0) means no flag is set.
	/// </summary>
	public enum ICCP_1stPage_FLAGS
	{
		None  = 0,
		Min1  = 1 << 0,
		Min2  = 1 << 1,
		Min3  = 1 << 2,
		Max1  = 1 << 3,
		Max2  = 1 << 4,
		Max3  = 1 << 5,	
		Magnitude = 1 << 6, 
		Angle = 1 << 7,
		OutOfService = 1 << 8,
		invalid = 1 << 9,
		Measurement = 1 << 10,
		Digital = 1 << 11,
		Analog = 1 << 12,
		CalculatedAnalog = 1 << 13,
		ApplicationResultAnalog = 1 << 14
	}
}

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    /// <summary>
    /// Declaration order fixes the underlying integer of each member, so inserting a member shifts
    /// every value after it.
    /// </summary>
    public enum ChannelType
    {
        V, C, Freq_7, DFreq_8, S, R, P, Digital, ApplicationResultAnalog, undefined
    }
    public enum ChannelGroup
    {
        Phasor, Freq, DFreq, Analog, Digital, undefined
    }
}
