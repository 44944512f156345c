using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Nose curve of the configuration (named apart from the calculation namespace ...Services.NoseCurve).
    /// </summary>
    internal class NoseCurveConfig : INoseCurve
    {
        #region Members

        /// <summary>
        /// The fields are internal and the properties read-only, so only code in this assembly can
        /// fill a curve, typically by writing the fields right after construction.
        /// </summary>
        internal string _noseCurveName;

        internal long _noseCurveId;

        internal eNoseCurveType _noseCurveType;

        /// <summary>
        /// The four numbered IDs and the single CurrentId and VoltageId are separate fields; which
        /// ones are used is not decided here, and unused ones stay 0.
        /// </summary>
        internal long _current1Id;

        internal long _current2Id;

        internal long _voltage1Id;

        internal long _voltage2Id;

        internal double _maxPower;

        internal double _maxVoltage;

        internal long _currentId;

        internal long _voltageId;

        /// <summary>
        /// R and X are stored in ohms, B and G in microsiemens, as the names state. No conversion
        /// is applied on read.
        /// </summary>
        internal double _rOhm;

        internal double _xOhm;

        internal double _bMicroSiemens;

        internal double _gMicroSiemens;

        #endregion

        #region Properties

        /// <summary>
        /// Gets NoseCurveName.
        /// </summary>
        public string NoseCurveName
        {
            get { return _noseCurveName; }
        }

        /// <summary>
        /// Gets NoseCurveId.
        /// </summary>
        public long NoseCurveID
        {
            get { return _noseCurveId; }
        }

        /// <summary>
        /// Gets NoseCurveType.
        /// </summary>
        public eNoseCurveType NoseCurveType
        {
            get { return _noseCurveType; }
        }

        /// <summary>
        /// Gets Current1Id.
        /// </summary>
        public long Current1ID
        {
            get { return _current1Id; }
        }

        /// <summary>
        /// Gets Current2Id.
        /// </summary>
        public long Current2ID
        {
            get { return _current2Id; }
        }

        /// <summary>
        /// Gets Voltage1Id.
        /// </summary>
        public long Voltage1ID
        {
            get { return _voltage1Id; }
        }

        /// <summary>
        /// Gets Voltage2Id.
        /// </summary>
        public long Voltage2ID
        {
            get { return _voltage2Id; }
        }

        /// <summary>
        /// Gets MaxPower.
        /// </summary>
        public double MaxPower
        {
            get { return _maxPower; }
        }

        /// <summary>
        /// Gets MaxVoltage.
        /// </summary>
        public double MaxVoltage
        {
            get { return _maxVoltage; }
        }

        /// <summary>
        /// Gets CurrentId.
        /// </summary>
        public long CurrentID
        {
            get { return _currentId; }
        }

        /// <summary>
        /// Gets VoltageId.
        /// </summary>
        public long VoltageID
        {
            get { return _voltageId; }
        }

        /// <summary>
        /// Gets R.
        /// </summary>
        public double OhmR
        {
            get { return _rOhm; }
        }

        /// <summary>
        /// Gets X.
        /// </summary>
        public double OhmX
        {
            get { return _xOhm; }
        }

        /// <summary>
        /// Gets B.
        /// </summary>
        public double MicroSiemensB
        {
            get { return _bMicroSiemens; }
        }

        /// <summary>
        /// Gets G.
        /// </summary>
        public double MicroSiemensG
        {
            get { return _gMicroSiemens; }
        }

        #endregion
    }
}
