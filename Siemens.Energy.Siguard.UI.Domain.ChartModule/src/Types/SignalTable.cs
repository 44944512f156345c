/*
 * Keeps all the state for one signal drawn on a chart. This covers the measurement it comes from,
 * where its curve sits in the chart control, its diagram, Y axis and axis ranges, and its drawing
 * and receive counters. It also holds the context menu with its menu ids, cursor and measure line
 * flags, its limits and its power swing signals. Other types point back to it;
 * FormulaSignalTable.Signal holds one. The class has no constructor, so only the swing dictionary
 * starts non-null.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using AxCTSCHARTLib_v02_01;
using CTSCHARTLib_v02_01;
using TSSIGNAL = CTSCHARTLib_v02_01.TSSIGNAL;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Class for handling diagram signal table
    /// </summary>
    public class SignalTable
    {
        #region Fields
        
        private string _detailedChartWorkspaceName;
        private long _measId;
        private int _row;
        /// <summary>
        /// Curve type and measurement type share the eChannelDataType enum but are stored apart, so
        /// they can differ for the same signal.
        /// </summary>
        private eChannelDataType _curveType;
        private eChannelDataType _measType;
        private eChannelDataClass _measClass;
        /// <summary>
        /// Three integer positions, for the chart, the diagram and the curve, which sit next to the
        /// chart control and diagram objects held below.
        /// </summary>
        private int _chartInTable;
        private int _diagramInChart;
        private int _curveInDiagram;
        private AxCTSChart _chart;
        private TSDIAGRAM _diagram;
        private TSAXIS _yAxis;
        private double? _yMin = null; //Null means automatic
        private double? _yMax = null; //Null means automatic
        private bool _yAxisEnabled;
        private YAxisSettingsEnum _setting;
        private bool _yAxisFullRangeAlignment;
        private double _xAxisMin;
        private double _xAxisMax;
        /// <summary>
        /// These plain doubles are separate from the nullable YMin/YMax above, so setting one pair
        /// leaves the other unchanged.
        /// </summary>
        private double _yAxisMin;
        private double _yAxisMax;
        private bool _isTimestampDraw;
        /// <summary>
        /// A double, while LastTimestamp below is a long, so the two cannot be compared without a
        /// conversion.
        /// </summary>
        private double _lastTimestampDraw;
        private string _unit;
        private TSSIGNAL _signal;
        /// <summary>
        /// The point and pack counters are longs and start at 0; nothing in this class increments
        /// or resets them.
        /// </summary>
        private long _numberOfReceivedDataPoints;
        private long _numberOfReceivedDataPacks;
        private double _maxValueInPhasorSignal;
        private long _lastTimestamp;
        private bool _isAveraged;
        private ContextMenuHandler _contextMenu;
        /// <summary>
        /// The short menu ids pair up with the ContextMenu handler held in this object. Each is 0
        /// until assigned.
        /// </summary>
        private short _menuAverageId;
        private short _subMenuAverageId;
        private short _menuLimitId;
        private short _subMenuLimitId;
        private short _menuShowCursorId;
        private short _menuMeasureLineId;
        private short _subMenuMeasureLineId;
        /// <summary>
        /// These two flags start false; this class does not keep them in step with the cursor and
        /// measure line menu ids.
        /// </summary>
        private bool _isSecondCursor;
        private bool _isMeasureLine;
        /// <summary>
        /// This list has no initializer, so SignalLimitList is null until a caller assigns one.
        /// </summary>
        private List<SignalLimitTable> _signalLimitList;
        /// <summary>
        /// Created up front, so SwingChartSignalDataList can be used right away unless a caller
        /// replaces it with null. Keys are longs; a duplicate key passed to Add throws, while the
        /// indexer overwrites.
        /// </summary>
        private Dictionary<long, SwingChartSignalData> _swingChartSignalDataList = new Dictionary<long, SwingChartSignalData>();

        #endregion

        #region Properties

        public string DetailedChartWorkspaceName
        {
            get { return _detailedChartWorkspaceName; }
            set { _detailedChartWorkspaceName = value; }
        }

        public long MeasurementId
        {
            get { return _measId; }
            set { _measId = value; }
        }

        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public eChannelDataType CurveType
        {	
            get { return _curveType; }
            set { _curveType = value; }
        }

        public eChannelDataType MeasurementType
        {	
            get { return _measType; }
            set { _measType = value; }
        }
        
        public eChannelDataClass MeasurementClass
        {
            get { return _measClass; }
            set { _measClass = value; }
        }

        public int ChartInTable
        {	
            get { return _chartInTable; }
            set { _chartInTable = value; }
        }

        public int DiagramInChart
        {	
            get { return _diagramInChart; }
            set { _diagramInChart = value; }
        }

        public int CurveInDiagram
        {	
            get { return _curveInDiagram; }
            set { _curveInDiagram = value; }
        }

        public AxCTSChart Chart
        {	
            get { return _chart; }
            set { _chart = value; }
        }

        public TSDIAGRAM Diagram
        {	
            get { return _diagram; }
            set { _diagram = value; }
        }

        public TSAXIS YAxis
        {	
            get { return _yAxis; }
            set { _yAxis = value; }
        }

        /// <summary>
        /// A null value is kept as the automatic marker. A caller that needs a number must check
        /// HasValue first.
        /// </summary>
        public double? YMin
        {	
            get { return _yMin; }
            set { _yMin = value; }
        }

        public double? YMax
        {	
            get { return _yMax; }
            set { _yMax = value; }
        }

        public bool YAxisEnabled
        {
            get { return _yAxisEnabled; }
            set { _yAxisEnabled = value; }
        }

        /// <summary>
        /// The property name differs from its backing field, _setting.
        /// </summary>
        public YAxisSettingsEnum YAxisSetting
        {
            get { return _setting; }
            set { _setting = value; }
        }

        public bool YAxisFullRangeAlignment
        {
            get { return _yAxisFullRangeAlignment; }
            set { _yAxisFullRangeAlignment = value; }
        }

        public double XAxisMin
        {	
            get { return _xAxisMin; }
            set { _xAxisMin = value; }
        }

        public double XAxisMax
        {	
            get { return _xAxisMax; }
            set { _xAxisMax = value; }
        }

        public double YAxisMin
        {	
            get { return _yAxisMin; }
            set { _yAxisMin = value; }
        }

        public double YAxisMax
        {	
            get { return _yAxisMax; }
            set { _yAxisMax = value; }
        }

        public bool IsTimestampDraw
        {	
            get { return _isTimestampDraw; }
            set { _isTimestampDraw = value; }
        }

        public double LastTimestampDraw
        {	
            get { return _lastTimestampDraw; }
            set { _lastTimestampDraw = value; }
        }

        public string Unit
        {	
            get { return _unit; }
            set { _unit = value; }
        }

        public TSSIGNAL Signal
        {	
            get { return _signal; }
            set { _signal = value; }
        }

        public double MaxValueInPhasorSignal
        {	
            get { return _maxValueInPhasorSignal; }
            set { _maxValueInPhasorSignal = value; }
        }

        public long NumberOfReceivedDataPoints
        {	
            get { return _numberOfReceivedDataPoints; }
            set { _numberOfReceivedDataPoints = value; }
        }

        public long NumberOfReceivedDataPacks
        {	
            get { return _numberOfReceivedDataPacks; }
            set { _numberOfReceivedDataPacks = value; }
        }

        public bool IsAveraged
        {	
            get { return _isAveraged; }
            set { _isAveraged = value; }
        }

        public long LastTimestamp
        {	
            get { return _lastTimestamp; }	
            set { _lastTimestamp = value; }	
        }
        
        public ContextMenuHandler ContextMenu
        {	
            get { return _contextMenu; }	
            set { _contextMenu = value; }	
        }
        
        public short MenuAverageId
        {	
            get { return _menuAverageId; }	
            set { _menuAverageId = value; }	
        }
        
        public short SubMenuAverageId
        {	
            get { return _subMenuAverageId; }	
            set { _subMenuAverageId = value; }	
        }
        
        public short MenuLimitId
        {	
            get { return _menuLimitId; }	
            set { _menuLimitId = value; }	
        }
        
        public short SubMenuLimitId
        {	
            get { return _subMenuLimitId; }	
            set { _subMenuLimitId = value; }	
        }
        
        public short MenuShowCursorId
        {	
            get { return _menuShowCursorId; }	
            set { _menuShowCursorId = value; }	
        }
        
        public short MenuMeasureLineId
        {	
            get { return _menuMeasureLineId; }	
            set { _menuMeasureLineId = value; }	
        }
        
        public short SubMenuMeasureLineId
        {	
            get { return _subMenuMeasureLineId; }	
            set { _subMenuMeasureLineId = value; }	
        }

        public bool IsSecondCursor
        {	
            get { return _isSecondCursor; }	
            set { _isSecondCursor = value; }	
        }

        public bool IsMeasureLine
        {	
            get { return _isMeasureLine; }	
            set { _isMeasureLine = value; }	
        }

        public List<SignalLimitTable> SignalLimitList
        {	
            get { return _signalLimitList; }	
            set { _signalLimitList = value; }	
        }

        /// <summary>
        /// The setter replaces the whole dictionary, so references to the old one stop seeing
        /// changes.
        /// </summary>
        public Dictionary<long, SwingChartSignalData> SwingChartSignalDataList
        {	
            get { return _swingChartSignalDataList; }	
            set { _swingChartSignalDataList = value; }	
        }
        #endregion
    }
}
