using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// <para>Interface to value data container.</para>
    /// <para>This value data container is versatile. One container can be used to
    /// read analog and digital values etc.. The data actual type value is stored within the "Type" getter.</para>
    /// </summary>
    public interface IxChannelDataRaw
    {
        /// <summary>
        /// Implements getter for the component internal channel id which belongs to this value
        /// </summary>
        long Id { get; set; }

        /// <summary>
        /// Implements getter for the component internal time stamp which belongs to this value
        /// </summary>
        long Time { get; set; }

        /// <summary>
        /// Implements getter for the component internal status (Quality) which belongs to this value
        /// </summary>
        long State { get; set; }

        /// <summary>
        /// Implements getter for the Quality of the value
        /// </summary>
        eChannelDataQualityEnum Quality { get; }

        /// <summary>
        /// Getter for the type type of the value, default is analog
        /// </summary>
        eChannelDataType Type { get; set; }
        
        /// <summary>
        /// One of the known component internal value data, channel is analog or value, booleans with zeros and ones as doubles
        /// </summary>
        double Value { get; set; }
        /// <summary>
        /// One of the known component internal value data, channel is analog or value, booleans with zeros and ones as doubles
        /// </summary>
        double MinValue { get; set; }
        /// <summary>
        /// One of the known component internal value data, channel is analog or value, booleans with zeros and ones as doubles
        /// </summary>
        double MaxValue { get; set; }

        /// <summary>
        /// One of the known component internal value data, channel is Phasor there is an Angle
        /// </summary>
        double Angle { get; set; }

        /// <summary>
        /// Angle bounds over a slice; meaningful only for phasor data.
        /// </summary>
        double MinAngle { get; set; }
        double MaxAngle { get; set; }
        /// <summary>
        /// Human-readable dump for logging only; the format is not stable.
        /// </summary>
        string DebugString();
    }
}
