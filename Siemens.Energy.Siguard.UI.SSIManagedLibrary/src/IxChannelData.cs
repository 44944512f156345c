using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
	/// <summary>
	/// <para>Interface to value channel data container.</para>
	/// <para>This channel data container is versatile. One container can be used to
	/// for various channel types. The actual value type is stored with the Type type.</para>
	/// </summary>
	public interface IxChannelData : ICloneable
	{
		/// <summary>
		/// Implements getter for the component internal channel id which belongs to this value
		/// </summary>
		long Id { get; }
		/// <summary>
		/// Implements getter and setter for the reference phasor id which belongs to this value
		/// </summary>
		long RefPhasorId { get; set; }
		/// <summary>
		/// Implements getter for the component internal time stamp which belongs to this value
		/// </summary>
		long Time { get; }
		/// <summary>
		/// Implements getter for the time stamp as floating number which belongs to this value
		/// </summary>
		double dTime { get; }
		/// <summary>
		/// Implements getter for the component internal status which belongs to this value
		/// </summary>
		long State { get; set; }
		/// <summary>
		/// Implements getter for the Quality of the value
		/// </summary>
		eChannelDataQualityEnum Quality { get; }

		/// <summary>
		/// Implements getter for the Type of the value
		/// </summary>
		eChannelDataType Type { get; }

		/// <summary>
		/// One of the known component internal value data
		/// </summary>
		double Value { get; }
		/// <summary>
		/// One of the known component internal value data
		/// </summary>
		double AvgValue { get; }
		/// <summary>
		/// One of the known component internal value data
		/// </summary>
		double MinValue { get; }
		/// <summary>
		/// One of the known component internal value data
		/// </summary>
		double MaxValue { get; }
		/// <summary>
		/// One of the known component internal value data, channel is Phasor there is an Angle
		/// </summary>
		double Angle { get; set; }
		/// <summary>
		/// One of the known component internal value data
		/// </summary>
		int Discrete { get; }
		/// <summary>
		/// One of the known component internal value data
		/// </summary>
		bool Digital { get; }
		/// <summary>
		/// One of the known component internal value data
		/// </summary>
		double Real { get; }
		/// <summary>
		/// Average, minimum and maximum of the real part over the slice, like the Value group.
		/// </summary>
		double AvgReal { get; }
		double MinReal { get; }
		double MaxReal { get; }
		/// <summary>
		/// One of the known component internal value data
		/// </summary>
		double Imag { get; }
		/// <summary>
		/// Average, minimum and maximum of the imaginary part over the slice.
		/// </summary>
		double AvgImag { get; }
		double MinImag { get; }
		double MaxImag { get; }

		/// <summary>
		/// Converts the value to an analog channel data value
		/// </summary>
		AnalogChannelData toAnalogChannelData();
		/// <summary>
		/// Converts the value to a digital channel data value
		/// </summary>
		DigitalChannelData toDigitalChannelData();
		/// <summary>
		/// Converts the value to a phasor channel data value
		/// </summary>
		PhasorChannelData toPhasorChannelData();
	}
}
