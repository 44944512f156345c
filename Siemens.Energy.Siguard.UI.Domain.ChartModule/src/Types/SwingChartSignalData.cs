/*
 * Pairs a chart library signal with the power swing event type it shows.
 */
using CTSCHARTLib_v02_01;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    public class SwingChartSignalData
    {
        private TSSIGNAL _ctsSignal;
        private PSREventType _eventType;

        /// <summary>
        /// The parameter ctsSignal hides the property of the same name inside the constructor, so
        /// the assignment goes straight to the field.
        /// </summary>
        public SwingChartSignalData(TSSIGNAL ctsSignal, PSREventType eventType)
        {
            _ctsSignal = ctsSignal;
            _eventType = eventType;
        }

        public TSSIGNAL ctsSignal
        {
            get { return _ctsSignal; }
            set { _ctsSignal = value; }
        }

        public PSREventType EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }
    }
}
