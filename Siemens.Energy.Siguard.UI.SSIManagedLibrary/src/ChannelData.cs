/*
 * Holds one channel sample: a time stamp, state bits, a value with its average, minimum and
 * maximum, and an angle in degrees. Quality decodes the state bits in a fixed priority. The Real
 * and Imag group turns each magnitude into cartesian parts using the one shared angle. The
 * to…ChannelData methods create a typed object and copy every field into it except the type, which
 * the new object keeps as it was created. Clone makes a shallow copy that keeps the type.
 */
using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// One sample of a channel. The angle is in degrees; a new sample is unshifted, with
    /// RefPhasorId -1. The plain ChannelData has type Any and serves as the empty value.
    /// </summary>
    public class ChannelData : IxChannelData
    {
        /// <summary>
        /// Degree-to-radian factor, since Math.Cos and Math.Sin take radians.
        /// </summary>
        private static readonly double _deg2rad = Math.PI / 180.0;

        private long _id;
        private long _refPhasorId = -1;
        private long _time;
        private long _state;
        private eChannelDataType _type;
        private double _value;
        private double _avgValue;
        private double _minValue;
        private double _maxValue;
        private double _angle;

        public ChannelData() { }

        protected ChannelData(eChannelDataType type)
        {
            _type = type;
        }

        public long Id { get { return _id; } set { _id = value; } }
        public long RefPhasorId { get { return _refPhasorId; } set { _refPhasorId = value; } }
        public long Time { get { return _time; } set { _time = value; } }
        /// <summary>
        /// dTime has no setter and is recomputed from Time by SiguardTimeConverter on every read.
        /// </summary>
        public double dTime { get { return SiguardTimeConverter.UtcDoubleFromUtcTicks(_time); } }
        public long State { get { return _state; } set { _state = value; } }
        /// <summary>
        /// Type has no setter. The protected constructor fixes it, and the public constructor
        /// leaves it at the enum's zero value.
        /// </summary>
        public eChannelDataType Type { get { return _type; } }

        /// <summary>
        /// Taken from the PMU state bits, data invalid first; no bit set means no error.
        /// </summary>
        public eChannelDataQualityEnum Quality
        {
            get
            {
                // The checks run in this order, so with several bits set the first match wins. For
                // example, invalid data together with no sync gives DATA_INVALID_ERROR.
                if (isSet(eChannelDataBits.PMUDataInvalid))
                    return eChannelDataQualityEnum.DATA_INVALID_ERROR;
                if (isSet(eChannelDataBits.PMUNoSync))
                    return eChannelDataQualityEnum.SYNC_ERROR;
                if (isSet(eChannelDataBits.PMUError))
                    return eChannelDataQualityEnum.PMU_ERROR;
                if (isSet(eChannelDataBits.DataFilling))
                    return eChannelDataQualityEnum.FILLING_DUMMY_DATA;
                return eChannelDataQualityEnum.NO_ERROR;
            }
        }

        /// <summary>
        /// Analog value, phasor magnitude, or 0 and 1 for a digital channel.
        /// </summary>
        public double Value { get { return _value; } set { _value = value; } }
        public double AvgValue { get { return _avgValue; } set { _avgValue = value; } }
        public double MinValue { get { return _minValue; } set { _minValue = value; } }
        public double MaxValue { get { return _maxValue; } set { _maxValue = value; } }
        public double Angle { get { return _angle; } set { _angle = value; } }
        /// <summary>
        /// The cast truncates toward zero: 2.7 gives 2 and -2.7 gives -2.
        /// </summary>
        public int Discrete { get { return (int)_value; } }
        /// <summary>
        /// True for any value other than zero, including negatives and NaN.
        /// </summary>
        public bool Digital { get { return _value != 0.0; } }

        // cartesian form of magnitude and angle
        public double Real { get { return _value * Math.Cos(_angle * _deg2rad); } }
        public double AvgReal { get { return _avgValue * Math.Cos(_angle * _deg2rad); } }
        public double MinReal { get { return _minValue * Math.Cos(_angle * _deg2rad); } }
        public double MaxReal { get { return _maxValue * Math.Cos(_angle * _deg2rad); } }
        /// <summary>
        /// All eight properties use the sample's one angle, so average, minimum and maximum are
        /// projected with it too. For example, value 10 at 90 degrees gives Imag 10 and Real about
        /// 6e-16, not exactly 0.
        /// </summary>
        public double Imag { get { return _value * Math.Sin(_angle * _deg2rad); } }
        public double AvgImag { get { return _avgValue * Math.Sin(_angle * _deg2rad); } }
        public double MinImag { get { return _minValue * Math.Sin(_angle * _deg2rad); } }
        public double MaxImag { get { return _maxValue * Math.Sin(_angle * _deg2rad); } }

        public object Clone()
        {
            // MemberwiseClone copies field by field and keeps the runtime type, so a clone of a
            // derived sample is of the same derived class.
            return MemberwiseClone();
        }

        public AnalogChannelData toAnalogChannelData()
        {
            return copyTo(new AnalogChannelData());
        }

        public DigitalChannelData toDigitalChannelData()
        {
            return copyTo(new DigitalChannelData());
        }

        public PhasorChannelData toPhasorChannelData()
        {
            return copyTo(new PhasorChannelData());
        }

        private bool isSet(eChannelDataBits bit)
        {
            // Shifts the state right by the enum value of the bit and tests bit 0. For example,
            // with state 5 (binary 101), bit 2 is set and bit 1 is not.
            return ((_state >> (int)bit) & 1) == 1;
        }

        // copies everything but the type, which the target keeps
        private T copyTo<T>(T target) where T : ChannelData
        {
            // The fields are written through a ChannelData reference to the same object. target is
            // returned as T so callers get the derived type back.
            ChannelData data = target;
            data._id = _id;
            data._refPhasorId = _refPhasorId;
            data._time = _time;
            data._state = _state;
            data._value = _value;
            data._avgValue = _avgValue;
            data._minValue = _minValue;
            data._maxValue = _maxValue;
            data._angle = _angle;
            return target;
        }
    }
}
