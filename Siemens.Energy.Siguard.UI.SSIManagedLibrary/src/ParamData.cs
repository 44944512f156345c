/*
 * Holds the settings of one parameter: a type, a name, a measurement id, a factor, and a constant
 * for each of digital, analog, magnitude and angle values. The class only stores and returns these
 * values. No member reads the type to choose among the other fields, and nothing checks that the
 * values fit together.
 */
using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class ParamData
    {
        /// <summary>
        /// Only stored and returned here; nothing in this class acts on it.
        /// </summary>
        private ParamTypeEnum _paramType;
        private Int64 _paramMeasID;
        private double _paramFactor;
        private bool _paramDigitalConstant;
        private double _paramAnalogConstant;
        private double _paramMagnitudeConstant;
        private double _paramAngleConstant;
        private string _paramName;
        
        public ParamData()
        {
            // A new instance starts as a MEASUREMENT_ID parameter with an empty name, id 0, all
            // numeric constants and the factor at 0.0, and the digital constant false. Callers
            // that never set the factor therefore read 0.0, not 1.0.
            _paramType              = ParamTypeEnum.MEASUREMENT_ID;
            _paramName              = String.Empty;
            _paramMeasID            = 0;
            _paramAnalogConstant    = 0.0;
            _paramDigitalConstant   = false;
            _paramMagnitudeConstant = 0.0;
            _paramAngleConstant     = 0.0;
            // The factor default is zero like the constants, so a caller that multiplies by it
            // without setting it first gets zero.
            _paramFactor            = 0.0;
        }

        /// <summary>
        /// Holt/setzt Type of param.
        /// </summary>
        public ParamTypeEnum ParamType
        {
            get { return (_paramType); }
            set { _paramType = value; }
        }

        /// <summary>
        /// Holt/setzt Param meas id.
        /// </summary>
        public Int64 ParamMeasID
        {
            get { return (_paramMeasID); }
            set { _paramMeasID = value; }
        }

        /// <summary>
        /// Holt/setzt Param Faktor.
        /// </summary>
        public double ParamFactor
        {
            get { return (_paramFactor); }
            set { _paramFactor = value; }
        }

        /// <summary>
        /// Holt/setzt Param digital konstante.
        /// </summary>
        public bool ParamDigitalConstant
        {
            get { return (_paramDigitalConstant); }
            set { _paramDigitalConstant = value; }
        }

        /// <summary>
        /// Holt/setzt Param analog konstante.
        /// </summary>
        public double ParamAnalogConstant
        {
            get { return (_paramAnalogConstant); }
            set { _paramAnalogConstant = value; }
        }
        
        /// <summary>
        /// Holt/setzt Param betrag konstante.
        /// </summary>
        public double ParamMagnitudeConstant
        {
            get { return (_paramMagnitudeConstant); }
            set { _paramMagnitudeConstant = value; }
        }

        /// <summary>
        /// Holt/setzt Param winkel konstante.
        /// </summary>
        public double ParamAngleConstant
        {
            get { return (_paramAngleConstant); }
            set { _paramAngleConstant = value; }
        }

        /// <summary>
        /// Holt/setzt Param name.
        /// </summary>
        public string ParamName
        {
            get { return (_paramName); }
            set { _paramName = value; }
        }
    }
}
