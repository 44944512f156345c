/*
 * Records a registered measurement: its id, a count of items and the curve type. The constructor
 * sets all three values, and each can be changed later.
 */
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    public class MeasRegData
    {
        private long _measId;
        private int _itemCount;
        private eChannelDataType _curveType;

        public MeasRegData(long measId, int itemCount, eChannelDataType curveType)
        {
            _measId = measId;
            _itemCount = itemCount;
            _curveType = curveType;
        }

        public long MeasurementId
        {
            get { return _measId; }
            set { _measId = value; }
        }

        public int ItemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }

        public eChannelDataType CurveType
        {
            get { return _curveType; }
            set { _curveType = value; }
        }
    }
}
