/*
 * Serves as the Tag object of a list view item in a chart. It records the item's measurement,
 * function, nose curve and unit ids, together with flags for statistics and favorites, the panel
 * type, a row offset and a count of favorite measurement ids. Code that reads a clicked item's Tag
 * can cast it to this type to recover those ids.
 */
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Class for tag information of ListViewItem in diagram chart
    /// </summary>
    public class ListViewItemTagData
    {
        private long _measId;
        private int _funcId;
        private long _ncId;
        private int _unitId;
        private bool _isStatistic;
        private bool _loadedFromFavorites;
        private ChartPanelType _chartPanelType;
        private int _rowOffset;
        private int _favMeasIdCount;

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

        public bool IsStatistic
        {
            get { return _isStatistic; }
            set { _isStatistic = value; }
        }

        public bool LoadedFromFavorites
        {
            get { return _loadedFromFavorites; }
            set { _loadedFromFavorites = value; }
        }

        public ChartPanelType ChartPanelType
        {
            get { return _chartPanelType; }
            set { _chartPanelType = value; }
        }

        public int RowOffset
        {
            get { return _rowOffset; }
            set { _rowOffset = value; }
        }

        public int FavMeasIdCount
        {
            get { return _favMeasIdCount; }
            set { _favMeasIdCount = value; }
        }

        /// <summary>
        /// Sets the four ids to 0, LoadedFromFavorites to false and FavMeasIdCount to 0.
        /// IsStatistic, ChartPanelType and RowOffset are left at their defaults, which are false,
        /// the enum's zero value and 0.
        /// </summary>
        public ListViewItemTagData()
        {
            _measId = 0;
            _funcId = 0;
            _ncId = 0;
            _unitId = 0;
            _loadedFromFavorites = false;
            _favMeasIdCount = 0;
        }

        /// <summary>
        /// Only the measurement and unit ids come from the arguments. The function and nose curve
        /// ids are 0, the favorites fields are reset as in the default constructor, and the three
        /// fields it leaves unassigned keep their defaults.
        /// </summary>
        public ListViewItemTagData(long measId, int unitId)
        {
            _measId = measId;
            _funcId = 0;
            _ncId = 0;
            _unitId = unitId;
            _loadedFromFavorites = false;
            _favMeasIdCount = 0;
        }
    }
}
