/*
 * Holds four numeric IDs (measurement, function, nose curve and unit) as plain get/set properties
 * for tagging a list item, with no logic beyond storing them.
 */
namespace Siemens.Energy.Siguard.Engineer.ProjectModule.Types
{
    public class ListViewItemTagData
    {
        private long _measId;
        private int _funcId;
        private long _ncId;
        private int _unitId;

        public long MeasurementId
        {
            get { return _measId; }
            set { _measId = value; }
        }
        public int FunctionId
        {
            get { return _funcId; }
            set { _funcId = value; }
        }
        public long NoseCurveId
        {
            get { return _ncId; }
            set { _ncId = value; }
        }
        public int UnitId
        {
            get { return _unitId; }
            set { _unitId = value; }
        }

        public ListViewItemTagData()
        {
            _measId = 0;
            _funcId = 0;
            _ncId = 0;
            _unitId = 0;
        }

        /// <summary>
        /// Sets only the measurement and unit IDs; the function and nose-curve IDs stay 0, as in
        /// the default constructor.
        /// </summary>
        public ListViewItemTagData(long measId, int unitId)
        {
            _measId = measId;
            _funcId = 0;
            _ncId = 0;
            _unitId = unitId;
        }
    }

}
