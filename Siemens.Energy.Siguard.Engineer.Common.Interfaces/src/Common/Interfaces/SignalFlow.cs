/*
 * Declares bit flags for ICCP objects and events, which combine by bitwise OR into one long up to
 * bit 40, together with the channel type and channel group enums.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
	[System.Flags]
	public enum ICCP_1stPage_FLAGS : long
	{
		/// <summary>
		/// None is 0, so HasFlag(None) is true for every value; a bit X is set when (flags &amp; X)
		/// != 0.
		/// </summary>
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
		ApplicationResultAnalog = 1 << 14,
		/// <summary>
		/// From bit 15 on, the literal is 1L: with an int 1, 1 &lt;&lt; 31 is negative, and 1
		/// &lt;&lt; 32 gives 1, because int shifts use only the low five bits of the count, so
		/// POWER_OFF would collide with Min1.
		/// </summary>
		F_CALCULATION_ENABLED = 1L << 15,
		F_MEASUREMENTVALUES_ENABLED = 1L << 16,
		F_SIGNALS_ENABLED = 1L << 17,
		F_TRAVELINGWAVE_ENABLED = 1L << 18,
		F_OBJECT_TYPE_NOT_KNOWN = 1L << 19,
		F_EVENT_OBJECT_DIGITALINPUT_ENABLE = 1L << 20,
		F_EVENT_OBJECT_DISTANCE_ENABLE = 1L << 21,
		F_EVENT_OBJECT_EXCURSION_ENABLE = 1L << 22,
		F_EVENT_OBJECT_MAJOR_ENABLE = 1L << 23,
		F_EVENT_OBJECT_MINOR_ENABLE = 1L << 24,
		F_EVENT_OBJECT_SEVERE_ENABLE = 1L << 25,
		F_EVENT_OBJECT_SPECTRUM_MONITORING = 1L << 26,
		DERIVATIVE = 1L << 27,
		OVER = 1L << 28,
		UNDER = 1L << 29,
		RANGE = 1L << 30,
		POWER_ON = 1L << 31,
		POWER_OFF = 1L << 32,
		PLUS = 1L << 33,
		SITE_SWITCH = 1L << 34,
		SITE_SWITCH_3P = 1L << 35,
		PROTECTION_PICKUP = 1L << 36,
		PROTECTION_TRIP = 1L << 37,
		ISD_JOB_LOCAL = 1L << 38,
		ISD_JOB_WIDE = 1L << 39,
		NOSE_CURVE = 1L << 40
	}
}

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    public enum ChannelType
    {
        /// <summary>
        /// Values count from 0 in declared order, so the suffix is not the value: Freq_7 is 2 and
        /// DFreq_8 is 3. undefined (9) and Undefined (26) are separate members.
        /// </summary>
        V, C, Freq_7, DFreq_8, S, R, P, Digital, ApplicationResultAnalog, undefined,
        // Types of the project file's channels and of the communication views.
        PositiveSequence, RMS, LowSequence, Basic, Other, Unknown,
        PHASOR_VOLTAGE, PHASOR_VOLTAGE_MAGNITUDE, PHASOR_POWER, PHASOR_CURRENT, ANALOG, ANALOG_VALUE,
        STATUS, DIGITAL_WORD, FREQUENCY_DEVIATION, MISC,
        Undefined, Magnitude, Angle, Frequency, Df_dt, DigitalStatus,
        AnalogDerived, AngleDerived, MagnitudeDerived, UserDefinedMagnitudeDerived
    }
    public enum ChannelGroup
    {
        /// <summary>
        /// Values run from Phasor 0 to Misc 10, with undefined at 5.
        /// </summary>
        Phasor, Freq, DFreq, Analog, Digital, undefined, Other, Voltage, Current, Power, Misc
    }
}
