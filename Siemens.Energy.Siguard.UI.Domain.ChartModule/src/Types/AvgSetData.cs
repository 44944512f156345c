/*
 * Holds averaging options for one measurement: an averaging flag, an all-signals flag and the
 * measurement id. The constructor sets all three, and each can be changed later through its
 * property.
 */
namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    public class AvgSetData
    {
        private bool _averaging;
        private bool _allSignals;
        private long _measId;

        public AvgSetData(bool averaging, bool allSignals, long measId)
        {
            _averaging = averaging;
            _allSignals = allSignals;
            _measId = measId;
        }

        public bool Averaging
        {
            get { return _averaging; }
            set { _averaging = value; }
        }

        public bool AllSignals
        {
            get { return _allSignals; }
            set { _allSignals = value; }
        }

        public long MeasurementId
        {
            get { return _measId; }
            set { _measId = value; }
        }
    }
}
