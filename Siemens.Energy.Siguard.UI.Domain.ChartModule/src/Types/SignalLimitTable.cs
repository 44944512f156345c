/*
 * Describes one limit on a diagram signal: the signal's number in the diagram, the kind of limit
 * and its value.
 */
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Class for handling diagram signal limit table
    /// </summary>
    public class SignalLimitTable
    {
        private int _diagramSignalNumber;
        private eLimitType _limitType;
        private double _limitValue;

        /// <summary>
        /// Leaves every field at its default: number 0, the limit type's zero value and a limit
        /// value of 0.0.
        /// </summary>
        public SignalLimitTable()
        {
        }

        /// <summary>
        /// LimitValue is not an argument, so it stays 0.0 until it is set.
        /// </summary>
        public SignalLimitTable(int diagramSignalNumber, eLimitType limitType)
        {
            _diagramSignalNumber = diagramSignalNumber;
            _limitType = limitType;
        }

        public int DiagramSignalNumber
        {
            get { return _diagramSignalNumber; }
            set { _diagramSignalNumber = value; }
        }

        public eLimitType LimitType
        {
            get { return _limitType; }
            set { _limitType = value; }
        }

        public double LimitValue
        {
            get { return _limitValue; }
            set { _limitValue = value; }
        }
    }
}
