using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    /// <summary>
    /// Strukture for nose curve data
    /// </summary>
    public class NoseCurveData
    {
        /// <summary>
        /// operational point for power
        /// </summary>
        public AnalogChannelData OperationalPower
        {
            get { return _powerOp; }
            set { _powerOp = value; }
        }

        /// <summary>
        /// operational point for voltage
        /// </summary>
        public AnalogChannelData OperationalVoltage
        {
            get { return _voltageOp; }
            set { _voltageOp = value; }
        }
        /// <summary>
        /// all values of nose curve combined pairwise
        /// </summary>
        public double[,] CurveValuePairs
        {
            // The expected shape is [NumberOfNoseCurvePairs, 2], one power and voltage pair per
            // row. The setter does not check the shape of an array assigned to it.
            get { return _curveValuePairs; }
            set { _curveValuePairs = value; }
        }

        private AnalogChannelData _powerOp = new AnalogChannelData();
        private AnalogChannelData _voltageOp = new AnalogChannelData();
        private double[,] _curveValuePairs = new double[Constants.ChartPoints.NumberOfNoseCurvePairs, 2];

    }
}
