/*
 * Holds one power swing result for display. It has a mode id, a signal name, the event type, the
 * damping and frequency values and a data quality flag. The constructor takes all six values, and
 * no value is checked or converted.
 */
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    public class PowerSwingChartData
    {
        private long _modeId;
        private string _signalName;
        private PSREventType _eventType;
        private double _damping;
        private double _frequency;
        private eChannelDataQualityEnum _quality;

        /// <summary>
        /// The damping and frequency are stored exactly as given, with no unit conversion or range
        /// check, so a NaN value passes straight through.
        /// </summary>
        public PowerSwingChartData(long modeId, string signalName, PSREventType eventType,
                                       double damping, double frequency, eChannelDataQualityEnum quality)
        {
            _modeId = modeId;
            _signalName = signalName;
            _eventType = eventType;
            _damping = damping;
            _frequency = frequency;
            _quality = quality;
        }

        public long ModeId
        {	
            get { return _modeId; }	
            set { _modeId = value; }	
        }

        public string SignalName
        {	
            get { return _signalName; }	
            set { _signalName = value; }	
        }

        public PSREventType EventType
        {	
            get { return _eventType; }	
            set { _eventType = value; }	
        }

        public double Damping
        {	
            get { return _damping; }	
            set { _damping = value; }	
        }

        public double Frequency
        {	
            get { return _frequency; }	
            set { _frequency = value; }	
        }

        public eChannelDataQualityEnum Quality
        {	
            get { return _quality; }	
            set { _quality = value; }	
        }
    }
}
