using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    
    /// <summary>
    /// This describes one list view column in a saved favorite. Its values default to null, 0 and
    /// 0.
    /// </summary>
    public class Column
    {
        private string _columnName;
        private int _columnWidth;
        private int _columnIdx;

        /// <summary>
        /// Get or Set Column Name
        /// </summary>
        public string Name
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        /// <summary>
        /// Get or Set Column Index
        /// </summary>
        public int Index
        {
            get { return _columnIdx; }
            set { _columnIdx = value; }
        }
        /// <summary>
        /// Get or Set Column Width
        /// </summary>
        public int Width
        {
            get { return _columnWidth; }
            set { _columnWidth = value; }
        }
    }
    /// <summary>
    /// Data for List view in property view(favorites)   
    /// </summary>
    public class LView
    {
        /// <summary>
        /// TopItemIdx defaults to 0 and SortingOrder to SortOrder.None, which is 0. A new view
        /// starts collapsed.
        /// </summary>
        private string _listViewName;
        private int _topItemIdx;
        private SortOrder _listViewSortingOrder;
        private int _listViewSortingColumn;
        private List<Column> _columns;
        private bool _listViewCollapsed = true;

        /// <summary>
        /// constructor
        /// </summary>
        public LView()
        {
            // This assigns the field its own default value of 0, so it has no effect beyond the
            // initializer.
            TopItemIdx = _topItemIdx;
            // Columns starts as an empty list, but the setter accepts null.
            Columns = new List<Column>();
        }

        /// <summary>
        /// Get or  Set list View Name
        /// </summary>
        public string ListViewName
        {
            get { return _listViewName; }
            set { _listViewName = value; }
        }

        /// <summary>
        /// Get or Set List view is collapsed
        /// </summary>
        public bool ListViewCollapsed
        {
            get { return _listViewCollapsed; }
            set { _listViewCollapsed = value; }
        }

        /// <summary>
        /// Get or Set TopItemIWndex
        /// </summary>
        public int TopItemIdx
        {
            get { return _topItemIdx; }
            set { _topItemIdx = value; }
        }
        /// <summary>
        /// Get or Set SortingorderAs
        /// </summary>
        public SortOrder SortingOrder
        {
            get
            {
                return _listViewSortingOrder;
            }
            set
            {
                _listViewSortingOrder = value;
            }
        }
        /// <summary>
        /// get or Set Column number for Sorting
        /// </summary>
        public int SortColumn
        {
            get
            {
                return _listViewSortingColumn;
            }
            set
            {
                _listViewSortingColumn = value;
            }
        }
        /// <summary>
        /// Gets or Sets a list of  Columns in ListView
        /// </summary>
        public List<Column> Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }
    }
    /// <summary>
    /// Favorite Data for Measurement list (Window Layout)
    /// </summary>
    public class MeasList
    {
        private  bool _collapsed;
        private List<LView> _listViews;
        /// <summary>
        /// The default width is 616, and the constructor assigns it through the property.
        /// </summary>
        private int _width = 616;
        
        /// <summary>
        /// Constructor, initialize members
        /// </summary>
        public MeasList()
        {
            Width = _width;
            Collapsed = _collapsed;
            // This is empty on construction. A deserializer or caller may replace it with null
            // through the setter.
            ListViews = new List<LView>();
        }
        
        /// <summary>
        /// Gets or Sets Width of measurement list
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Gets or Sets State of Collapsed Measurement List
        /// </summary>
        public bool Collapsed
        {
            get { return _collapsed; }
            set { _collapsed = value; }
        }

        /// <summary>
        /// Gets or Sets the List of Listviews in Measurement list
        /// </summary>
        public List<LView> ListViews
        {
            get { return _listViews; }
            set { _listViews = value; }
        }
    }

    /// <summary>
    /// Holds the min and max values for the Y-axis.
    /// </summary>
    public class YAxisData
    {
        /// <summary>
        /// AxisMode is a free string with no check that it is Normal or Logarithmic. Min and Max
        /// default to 0, and the code does not enforce Min &lt;= Max.
        /// </summary>
        private string _axisMode;
        private Double _min;
        private Double _max;

        /// <summary>
        /// Initializes a new instance of <see cref="YAxisData" />.
        /// </summary>
        public YAxisData()
        {}

        /// <summary>
        /// Gets or Sets the mode of the axis (Normal or Logarithmic).
        /// </summary>
        public string AxisMode
        {
            get { return _axisMode; }
            set { _axisMode = value; }
        }

        /// <summary>
        /// Gets or Sets the minimum value.
        /// </summary>
        public double Min
        {
            get { return _min; }
            set { _min = value; }
        }

        /// <summary>
        /// Gets or Sets the maximum value.
        /// </summary>
        public double Max
        {
            get { return _max; }
            set { _max = value; }
        }
    }

    /// <summary>
    /// Holds information about a Signal in a Diagram.
    /// </summary>
    public class Signal
    {
        private long _measId;
        /// <summary>
        /// YAxis and FormulaParameters have no initializer and stay null until they are assigned.
        /// Readers have to handle null.
        /// </summary>
        private YAxisData _yAxis;
        private bool _enabled;
        private bool _isAveraged;
        private List<ParamData> _formulaParameters;

        /// <summary>
        /// Initializes a new instance of <see cref= "Signal" />.
        /// </summary>
        public Signal()
        {}

        /// <summary>
        /// Gets or Sets the channel ID; this especially is required for measured values, but also for e.g. formula measurements
        /// </summary>
        public long MeasId
        {
            get { return _measId; }
            set { _measId = value; }
        }

        /// <summary>
        /// Gets or Sets the values for the Y-axis.
        /// </summary>
        public YAxisData YAxis
        {
            get { return _yAxis; }
            set { _yAxis = value; }
        }

        /// <summary>
        /// Gets or Sets a value indicating whether the measurement should be displayed in the chart or not.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Gets or Sets a value indicating whether the values should be averaged.
        /// </summary>
        public bool IsAveraged
        {
            get { return _isAveraged; }
            set { _isAveraged = value; }
        }

        /// <summary>
        /// Gets the list of formula parameters
        /// </summary>
        public List<ParamData> FormulaParameters
        {
            get { return _formulaParameters; }
            set { _formulaParameters = value; }
        }
    }

    /// <summary>
    /// Holds information about Diagrams.
    /// </summary>
    public class Diagram
    {
        private List<Signal> _signals;
        /// <summary>
        /// LegendPos is a free string that defaults to null. Only Signals is initialized.
        /// </summary>
        private string _legendPos;

        /// <summary>
        /// Initializes a new instance of <see cref= "Diagram" />.
        /// </summary>
        public Diagram()
        {
            Signals = new List<Signal>();
        }

        /// <summary>
        /// Gets or Sets a value indicating list of signals (every diagram has a curve referring to one signal).
        /// </summary>
        public List<Signal> Signals
        {
            get { return _signals; }
            set { _signals = value; }
        }

        /// <summary>
        /// Gets or Sets the position of the Diagram legend.
        /// </summary>
        public string LegendPos
        {
            get { return _legendPos; }
            set { _legendPos = value; }
        }
    }

    /// <summary>
    /// Holds information about Charts.
    /// </summary>
    public class Chart
    {
        /// <summary>
        /// ChartPanelType is a free string with no initial value. Readers should expect null.
        /// </summary>
        private string _chartPanelType;
        private List<Diagram> _diagrams;
        
        /// <summary>
        /// Initializes a new instance of <see cref= "Chart" />.
        /// </summary>
        public Chart()
        {
            Diagrams = new List<Diagram>();
        }

        /// <summary>
        /// Gets or Sets the descriping type of ChartPanel (LineTrendChartPanel,InstantSignalChartPanel,PhasorDiagramPanel).
        /// </summary>
        public string ChartPanelType
        {
            get { return _chartPanelType; }
            set { _chartPanelType = value; }
        }

        /// <summary>
        /// Gets or Sets a list of charts (each chart displays the signals in one of its diagrams.
        /// </summary>
        public List<Diagram> Diagrams
        {
            get { return _diagrams; }
            set { _diagrams = value; }
        }
    }

    /// <summary>
    /// Holds information about PhasorTrailing
    /// </summary>
    public class PhasorTrailData
    {
        private string _workspaceName;
        private bool _enabled;
        private Int16 _seconds;
        private Int16 _numTrailDots;
        /// <summary>
        /// Initializes a new instance of <see cref= "PhasorTrailData" />.
        /// </summary>
        public PhasorTrailData()
        {
            // The defaults are trails enabled, 2 seconds and 6 dots. Both numbers are Int16, so
            // they are limited to 32767.
            _enabled = true;
            _seconds = 2;
            _numTrailDots = 6;
        }
        /// <summary>
        /// Get or Set Workspace Name
        /// </summary>
        public string WorkspaceName
        {
            get { return _workspaceName; }
            set { _workspaceName = value; }
        }
        /// <summary>
        /// Get or  set whether Phasor Trails are enabled
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        /// <summary>
        /// Gets or Sets PhasorTrailSeconds
        /// </summary>
        public Int16 Seconds
        {
            get { return _seconds; }
            set { _seconds = value; }
        }
        /// <summary>
        /// Gets or Sets Number of PhasorTrailDots
        /// </summary>
        public Int16 NumberOfTrailDots
        {
            get { return _numTrailDots; }
            set { _numTrailDots = value; }
        }
    }

    /// <summary>
    /// Holds information about detailed chart views.
    /// </summary>
    public class DetChartView
    {
        private int _scrollBarYPos;
        /// <summary>
        /// The default chart height is 300. The constructor writes the field defaults back through
        /// the setters.
        /// </summary>
        private int _chartHeight = 300;
        private bool _allSignalsAveraged;
        /// <summary>
        /// Every DetChartView gets its own PhasorTrailData instance, so views do not share trail
        /// settings.
        /// </summary>
        private PhasorTrailData _phasorTrail = new PhasorTrailData() ;

        private List<Chart> _charts;

        /// <summary>
        /// Initializes a new instance of <see cref= "DetChartView" />.
        /// </summary>
        public DetChartView()
        {
            ScrollBarYPos = _scrollBarYPos;
            ChartHeight = _chartHeight;
            AllSignalsAveraged = _allSignalsAveraged;
            PhasorTrail = _phasorTrail;
            
            Charts = new List<Chart>();
        }
        /// <summary>
        /// Gets or Sets Y-position of scrollbar (detailed chart view)
        /// </summary>
        public int ScrollBarYPos
        {
            get { return _scrollBarYPos; }
            set { _scrollBarYPos = value; }
        }
        /// <summary>
        /// Gets or Sets  Height of chart (detailed chart view)
        /// </summary>
        public int ChartHeight
        {
            get { return _chartHeight; }
            set { _chartHeight = value; }
        }
        /// <summary>
        /// Gets or Sets  Allsignals averaged for view (detailed chart view)
        /// </summary>
        public bool AllSignalsAveraged
        {
            get { return _allSignalsAveraged; }
            set { _allSignalsAveraged = value; }
        }
        /// <summary>
        /// Gets or Sets PhasorTrailData
        /// </summary>
        public PhasorTrailData PhasorTrail
        {
            get
            {
                return _phasorTrail;
            }
            set
            {
                _phasorTrail = value;
            }
        }
        /// <summary>
        /// Gets or Sets List of Charts
        /// </summary>
        public List<Chart> Charts
        {
            get { return _charts; }
            set { _charts = value; }
        }
    }

    /// <summary>
    /// Data container for a smart part group
    /// </summary>
    public class SmartPartGroup
    {
        private int _id;
        private string _name;
        private MeasList _measurementList;
        private DetChartView _detailedChartView;

        /// <summary>
        /// A new group has Id 0, an empty name and fresh default child objects. No child is null
        /// until a caller replaces it.
        /// </summary>
        public SmartPartGroup()
        {
            Id = 0;
            Name = "";
            MeasurementList = new MeasList();
            DetailedChartView = new DetChartView();
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public MeasList MeasurementList
        {
            get { return _measurementList; }
            set { _measurementList = value; }
        }
        public DetChartView DetailedChartView
        {
            get { return _detailedChartView; }
            set { _detailedChartView = value; }
        }
    }

    /// <summary>
    /// ChartFavoriteData used for Storing Favorite Informations
    /// </summary>
    public class ChartFavData
    {
        /// <summary>
        /// The key is the int group id, and adding a key that already exists throws
        /// ArgumentException. The class does not keep the key equal to SmartPartGroup.Id.
        /// </summary>
        private Dictionary<int, SmartPartGroup> _smartPartGroupList;
        private RefPhasorData _refPhasorData;

        /// <summary>
        /// Initializes a new instance of <see cref= "ChartFavData" />.
        /// </summary>
        public ChartFavData()
        {
            this.RefPhasorData = new RefPhasorData();
            SmartPartGroupList = new Dictionary<int, SmartPartGroup>();
        }

        /// <summary>
        /// Gets or Sets a value reference phasor data
        /// </summary>
        public RefPhasorData RefPhasorData
        {
            get { return _refPhasorData; }
            set { _refPhasorData = value; }
        }
               
        /// <summary>
        /// Gets or Sets dictionary containing SmartPartGroups(for saving of user-defined layouts)
        /// </summary>
        public Dictionary<int, SmartPartGroup> SmartPartGroupList
        {
            get { return _smartPartGroupList; }
            set { _smartPartGroupList = value; }
        }
    }

    /// <summary>
    /// Holds information about AnglePowerSwing Measurements
    /// </summary>
    public class PowerSwingChannelData
    {
        /// <summary>
        /// Both maps are keyed by an Int64 id and start empty. A duplicate key throws on Add.
        /// </summary>
        private Dictionary<Int64, Int64> _freqIdList;
        private Dictionary<Int64, Int64> _dampRatioIdList;
        /// <summary>
        /// Initializes a new instance of <see cref= "PowerSwingChannelData" />.
        /// </summary>
        public PowerSwingChannelData()
        {
            _freqIdList = new Dictionary<Int64,Int64>();
            _dampRatioIdList = new Dictionary<Int64, Int64>();
        }
        /// <summary>
        /// Gets or Sets Frequency IdList
        /// </summary>
        public Dictionary<Int64, Int64> FrequencyIdList
        {
            get { return _freqIdList; }
            set { _freqIdList = value; }
        }
        /// <summary>
        /// Gets or Sets DampingRatioIdList
        /// </summary>
        public Dictionary<Int64, Int64> DampingRatioIdList
        {
            get { return _dampRatioIdList; }
            set { _dampRatioIdList = value; }
        }
    }

    /// <summary>
    /// Favorite Data for tree nodes (FavWizard) in PSR
    /// <remarks>
    /// Wizard Data Structure for  TreeViews
    /// </remarks>
    /// </summary>
    public class PSRFavTreeNode
    {
        private string _name;
        private bool _collapsed;
        /// <summary>
        /// NodeList has no initializer, so leaf nodes may hold null instead of an empty list.
        /// </summary>
        private List<PSRFavTreeNode> _nodeList;

        /// <summary>
        /// Get or Set NodeName
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Get or  Set whether a node is Collapsed/Expanded
        /// </summary>
        public bool Collapsed
        {
            get { return _collapsed; }
            set { _collapsed = value; }
        }

        /// <summary>
        /// Get or Set a List of Child nodes
        /// </summary>
        public List<PSRFavTreeNode> NodeList
        {
            get { return _nodeList; }
            set { _nodeList = value; }
        }
    }

    /// <summary>
    /// Favorite Data for tree views (FavWizard) in PSR
    /// </summary>
    public class PSRFavTreeView
    {
        /// <summary>
        /// An Id of -1 is the unassigned default. Unlike PSRFavTreeNode, the Name here starts as an
        /// empty string and not null.
        /// </summary>
        private int _id = -1;
        private string _name = string.Empty;
        private bool _showMeasNames;
        /// <summary>
        /// NodeList is not initialized and stays null until it is set.
        /// </summary>
        private List<PSRFavTreeNode> _nodeList;

        /// <summary>
        /// Gets or Sets TreeViewId
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or Sets TreeViewName
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or Sets whether MeasurementsNames Should be(not) shown in TreeView
        /// </summary>
        public bool ShowMeasurementNames
        {
            get { return _showMeasNames; }
            set { _showMeasNames = value; }
        }

        /// <summary>
        /// Gets or Sets a List of Nodes in tree View
        /// </summary>
        public List<PSRFavTreeNode> NodeList
        {
            get { return _nodeList; }
            set { _nodeList = value; }
        }
    }

    /// <summary>
    /// Favorite Wizard Data for all Tree views
    /// </summary>
    public class PSRFavData
    {
        private List<PSRFavTreeView> _treeViewList;

        /// <summary>
        /// Initializes a new instance of <see cref= "PSRFavData" />.
        /// </summary>
        public PSRFavData()
        {
            TreeViewList = new List<PSRFavTreeView>();
        }

        /// <summary>
        /// Gets or Sets a List of Treeviews
        /// </summary>
        public List<PSRFavTreeView> TreeViewList
        {
            get { return _treeViewList; }
            set { _treeViewList = value; }
        }
    }
    /// <summary>
    /// Structure for PSS favorites
    /// </summary>
    public class PSSFavData
    {
        private bool _online;
        /// <summary>
        /// Resolution is in ms, so 1000 means one point per second. RangeSelection defaults to 3.
        /// </summary>
        private int _resolution = 1000;
        private int _rangeSelection = 3;
        private Int64 _deltaLeft = 0;
        /// <summary>
        /// The deltas are in ticks of 100 ns, with 10,000,000 ticks in one second. 300 * 10,000,000
        /// is 5 minutes and 600 * 10,000,000 is 10 minutes. The L suffix keeps the multiplication
        /// in 64-bit arithmetic.
        /// </summary>
        private Int64 _deltaMiddle = 300L * 10000000;
        private Int64 _deltaRight = 600L * 10000000;

        /// <summary>
        /// Constructor
        /// </summary>
        public PSSFavData()
        {
            Online = _online;
            Resolution = _resolution;
            RangeSelection = _rangeSelection;
            DeltaLeft = _deltaLeft;
            DeltaMiddle = _deltaMiddle;
            DeltaRight = _deltaRight;
        }

        /// <summary>
        /// Gets or Sets online state
        /// </summary>
        public bool Online
        {
            get { return _online; }
            set { _online = value; }
        }

        /// <summary>
        /// Gets or Sets PSS Data Resolution in ms
        /// </summary>
        public int Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        /// <summary>
        /// Gets or Sets range selection type
        /// </summary>
        public int RangeSelection
        {
            get { return _rangeSelection; }
            set { _rangeSelection = value; }
        }

        /// <summary>
        /// Gets or Sets Delta from "left limit of time range shown" to the time marker
        /// </summary>
        public Int64 DeltaLeft
        {
            get { return _deltaLeft; }
            set { _deltaLeft = value; }
        }

        /// <summary>
        /// Gets or Sets Delta from middle of time range shown to time marker
        /// Mode: Middle
        /// </summary>
        public Int64 DeltaMiddle
        {
            get { return _deltaMiddle; }
            set { _deltaMiddle = value; }
        }

        /// <summary>
        /// Gets or Sets Delta from "right limit of time range shown" to time marker
        /// Mode: Variable/Right
        /// </summary>
        public Int64 DeltaRight
        {
            get { return _deltaRight; }
            set { _deltaRight = value; }
        }
    }
 
}
