namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    using System;
    using System.Reflection;
    using System.Collections.Generic;
    using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
    using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

    using System.Diagnostics.CodeAnalysis;
    using Microsoft.Practices.CompositeUI;
    using Siemens.Energy.Siguard.UI.SSIManagedLibrary;


    /// <summary>
    /// Representation of a time range item
    /// </summary>
    public class TimeRangeItem
    {
        string      _name;
        TimeSpan    _span;
        TimeSpan    _unit;

        /// <summary>
        /// TimeRangeItem constructor
        /// </summary>
        /// <param name="Name";>Timerange item name</param>
        /// <param name="Span";>Timerange time span</param>
        /// <param name="Unit";>Timerange time unit</param>
        public TimeRangeItem(
                string Name,
                TimeSpan Span,
                TimeSpan Unit) {
            _name = Name;
            _span = Span;
            _unit = Unit;
        }

        /// <summary>
        /// property to get the name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// property to get the spand value
        /// </summary>
        public TimeSpan SpanDelta
        {
            get
            {
                return _span;
            }
        }

        /// <summary>
        /// property to get the unit timespan
        /// </summary>
        public TimeSpan UnitDelta
        {
            get
            {
                return _unit;
            }
        }
    }

    /// <summary>
    /// Representation of the PSS data model
    /// </summary>
    public class PSSModel : IxChannelDataCallback
    {
        // Attributes
        private PSSService _pssService;
        private int _PSSResolution;
        private double _Limit;
        private bool _IsChannelUpdateRight;
        private string _Name;
        private long _PSSChannelId;


        /// <summary>
        /// m_ClassName is used for logging of messages.
        /// </summary>
        private String m_ClassName = MethodBase.GetCurrentMethod().DeclaringType.Name + ": ";


        private int _RangeSelectorIndex;
        private LocatorInformation _locatorInfo;
        private IConfigurationService _ConfigService;
        private IDPService _DPService;
        private IxChannelDataProvider _PSSDataProvider;
        
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), ServiceDependency]
        /// <summary>
        /// method to set config service
        /// </summary>
        public IConfigurationService CfgService
        {
            set
            {
                _ConfigService = value;
            }
        }


        /// <summary>
        /// method to set PDP service
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), ServiceDependency]
        public IDPService DpService
        {
            set
            {
                _DPService = value;
            }
        }

        /// <summary>
        /// bool data to check for first time processing
        /// </summary>
        private bool _bfirst = true;
        /// <summary>
        /// Eight entries are added by the constructor, the time periods of the PSS chart's calendar,
        /// so RangeSelectorIndex values 0 to 7 address a time range, from "30 Days" at index 0 to
        /// "10 Seconds" at index 7.
        /// </summary>
        private List<TimeRangeItem> _TimeRangeItems = new List<TimeRangeItem> { };
        /// <summary>
        /// This starts as an unsorted dictionary and is replaced by a sorted copy when the first
        /// non-empty slice arrives, so key order is only guaranteed after that.
        /// </summary>
        private IDictionary<double, IxChannelData> _PssValues = new Dictionary<double, IxChannelData>();
        /// <summary>
        /// The PSS values of the whole window, also while only the latest update goes to the chart.
        /// </summary>
        private IDictionary<double, IxChannelData> _PssWindowValues = new Dictionary<double, IxChannelData>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dpService";> DataProvider service</param>
        /// <param name="configService";> Configuration service</param>
        /// <param name="service";> PSS service</param>
        public PSSModel(IDPService dpService, IConfigurationService configService, PSSService service)
        {
            _DPService = dpService;
            _ConfigService = configService;
            _pssService = service;
            // The field initializer already built an empty list; it is rebuilt here so the order
            // of the added items is the only thing that decides the index mapping.
            _TimeRangeItems = new List<TimeRangeItem> { };
            // Each item pairs the visible span with a tick unit, for example one hour split into
            // ten minute steps.
            _TimeRangeItems.Add(new TimeRangeItem("30 Days", TimeSpan.FromDays(30), TimeSpan.FromDays(1)));
            _TimeRangeItems.Add(new TimeRangeItem("7 Days", TimeSpan.FromDays(7), TimeSpan.FromDays(1)));
            _TimeRangeItems.Add(new TimeRangeItem("1 Day", TimeSpan.FromDays(1), TimeSpan.FromHours(1)));
            _TimeRangeItems.Add(new TimeRangeItem("6 Hours", TimeSpan.FromHours(6), TimeSpan.FromHours(1)));
            _TimeRangeItems.Add(new TimeRangeItem("1 Hour", TimeSpan.FromHours(1), TimeSpan.FromMinutes(10)));
            _TimeRangeItems.Add(new TimeRangeItem("10 Minutes", TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(1)));
            _TimeRangeItems.Add(new TimeRangeItem("1 Minute", TimeSpan.FromMinutes(1), TimeSpan.FromSeconds(1)));
            _TimeRangeItems.Add(new TimeRangeItem("10 Seconds", TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(1)));
            // Must run after the range list is built, because init selects index 5 ("10 Minutes")
            // from this list.
            init();
        }

        /// <summary>
        /// Subscribes PSS chart on the event aggregator
        /// </summary>
        public void SubscribePSSCurve()
        {
            // The service creates this model only when both services are present, but the setters
            // can later replace them with null, so a missing service skips subscription silently.
            if (_ConfigService != null && _DPService != null)
            {
                _PSSChannelId = _ConfigService.PSSConfig.ID;                
                // The provider is looked up once and reused; init resets it to null, so the first
                // subscription always performs the lookup.
                if (null == _PSSDataProvider)
                {
                    _PSSDataProvider = _DPService.GetChannelDataProvider("PSSProvider");
                }

                if (null != _PSSDataProvider)
                {
                    //Add to the generic property.Here "this" refers to the instance PSSmodel only.
                    _PSSDataProvider.SubscribeCallBack(this);
                    // The callback is registered before the channel id, so data for the channel
                    // can be delivered to a known receiver.
                    _PSSDataProvider.AddChannelId(this, _PSSChannelId);
                }
            }
        }

        /// <summary>
        /// Unsubscribes PSS chart from the event aggregator
        /// </summary>
        public void UnsubscribePSSCurve()
        {
            if (null != _PSSDataProvider)
            {
                // The channel is removed before the callback is unsubscribed, the reverse of the
                // subscribe order.
                _PSSDataProvider.RemoveChannelId(this, _PSSChannelId);
                _PSSDataProvider.UnsubscribeCallBack(this);
            }
        }

        #region Implementation of Inherit Interface
        public void OnRequestMessage(Int64 messagetype, Int64 message)
        {
        }

        /// <summary>
        /// Implements the Inherit Interface method
        /// </summary>
        /// <param name="container";> Channel data container interface</param>
        public void OnReceive(IxChannelDataContainer container)
        {           
            IDictionary<double, IxChannelData> dtSlice = null;
            IDictionary<double, IxChannelData> window = container.dTimeSlice(_PSSChannelId);
            if ((window != null) && (0 < window.Count))
            {
                _PssWindowValues = new SortedDictionary<double, IxChannelData>(window);
            }
            // With update right set, only the latest update for the channel is taken; otherwise
            // the whole time slice of the container is used.
            if (container.ChannelUpdateRight(_PSSChannelId))
            {
                _IsChannelUpdateRight = true;
                dtSlice = container.LastUpdate().dTimeSlice(_PSSChannelId);
            }
            else 
            {
                _IsChannelUpdateRight = false;
                dtSlice = container.dTimeSlice(_PSSChannelId);               
            }

            // A null or empty slice keeps the previous values, so the chart does not blank out
            // between updates.
            if ( (dtSlice != null) && (0 < dtSlice.Count) )
            {
                _PssValues = new SortedDictionary<double, IxChannelData>(dtSlice);
            }

            // The change event is raised even when no new values were stored, so listeners also
            // learn about a changed update right.
            _pssService.PSSModelChangeEvent(true);
        }
        #endregion

        /// <summary>
        /// Module property to get the PSS dictionary
        /// </summary>
        public IDictionary<double, IxChannelData> PssChartValues
        {
            get
            {
                return _PssValues;
            }
        }

        /// <summary>
        /// Module property to get the PSS values of the whole window
        /// </summary>
        public IDictionary<double, IxChannelData> PssWindowValues
        {
            get
            {
                return _PssWindowValues;
            }
        }

        /// <summary>
        /// Module property to get the channel update right
        /// </summary>
        public bool IsChannelUpdateRight
        {
            get
            {
                return _IsChannelUpdateRight;
            }
        }

        /// <summary>
        /// Module property to get PSS limit
        /// </summary>
        public double PSSLimit
        {
            get
            {
                try
                {
                    // The limit is read again from the configuration on every access instead of
                    // being cached.
                    _Limit = _ConfigService.PSSConfig.Limit;
                }
                catch (Exception ex)
                {
                    // The fallback value is set before the rethrow, so it stays in the field but
                    // is never returned by this call.
                    _Limit = 1.2;
                    SiguardExceptionTraceHelper.TraceEx("PssLimit", ex);
                    // The rethrown exception keeps the message and the inner exception of the
                    // original but not its type or stack.
                    throw new System.Exception(ex.Message, ex.InnerException);
                }
                return _Limit;
            }
        }

        /// <summary>
        /// Module property to get PSS name
        /// </summary>
        public string PSSName
        {
            get
            {
                try
                {
                    _Name = _ConfigService.PSSConfig.Name;
                }
                catch (Exception ex)
                {
                    string strt = "Exception occurred during reading of config file for PSS config: " + ex.Message;
                    // Assert with a true condition never fires, so the message is only built here
                    // and not reported.
                    System.Diagnostics.Trace.Assert(true, strt);
                    _Name = "PSS";
                    throw new System.Exception(ex.Message, ex.InnerException);
                }
                return _Name;
            }
        }

        /// <summary>
        /// Module method to set time locator
        /// </summary>
        /// <param name="locator";> time information for locator</param>
        public void SetLocator(LocatorInformation locator)
        {
            // A copy is stored so later changes to the caller's object do not move this model's
            // locator.
            _locatorInfo = new LocatorInformation(locator);
        }

        /// <summary>
        /// Module property to get the locator information
        /// </summary>
        public LocatorInformation LocatorInfo
        {
            get
            {
                return _locatorInfo;
            }
        }

        /// <summary>
        /// Module property to get the server time
        /// </summary>
        public double GetServerTime
        {
            get
            {
                if (null == _PSSDataProvider)
                {
                    _PSSDataProvider = _DPService.GetChannelDataProvider("PSSProvider");
                }

                // The provider's ticks are converted to the double UTC form; a value of zero or
                // less falls back to the local clock.
                double serverTime = SiguardTimeConverter.UtcDoubleFromUtcTicks(_PSSDataProvider.GetServerTime());
                if (serverTime > 0)
                {
                    return serverTime;
                }
                else
                {
                    return SiguardTimeConverter.UtcDoubleFromUtcTicks(SiguardTimeConverter.Now);
                }
            }
        }

        /// <summary>
        /// Module property to get the current time string
        /// </summary>
        public string SelectionLeftTimeString
        {
            get
            {
                // LeftLocator holds ticks, so it is turned into a DateTime and shown in local
                // time.
                return (new DateTime(_locatorInfo.LeftLocator).ToLocalTime()).ToShortTimeString();
            }
        }

        /// <summary>
        /// Module property to get the current date string
        /// </summary>
        public string SelectionLeftDateString
        {
            get
            {
                return (new DateTime(_locatorInfo.LeftLocator).ToLocalTime()).ToShortDateString();
            }
        }

        /// <summary>
        /// Module property to get the current time string
        /// </summary>
        public string SelectionRightTimeString
        {
            get
            {
                return (new DateTime(_locatorInfo.RightLocator).ToLocalTime()).ToShortTimeString();
            }
        }

        /// <summary>
        /// Module property to get the current date string
        /// </summary>
        public string SelectionRightDateString
        {
            get
            {
                return (new DateTime(_locatorInfo.RightLocator).ToLocalTime()).ToShortDateString();
            }
        }
        /// <summary>
        /// Module property to get the current time string
        /// </summary>
        public string SelectionCurrentTimeString
        {
            get
            {
                return (new DateTime(_locatorInfo.CurrentLocator).ToLocalTime()).ToShortTimeString();
            }
        }

        /// <summary>
        /// Module property to get the current date string
        /// </summary>
        public string SelectionCurrentDateString
        {
            get
            {
                return (new DateTime(_locatorInfo.CurrentLocator).ToLocalTime()).ToShortDateString();
            }
        }

        /// <summary>
        /// Module property to get the left time string
        /// </summary>
        public string LeftTimeString
        {
            get
            {
                return (new DateTime(_locatorInfo.Left).ToLocalTime()).ToShortTimeString();
            }
        }

        /// <summary>
        /// Module property to get the left date string
        /// </summary>
        public string LeftDateString
        {
            get
            {
                return (new DateTime(_locatorInfo.Left).ToLocalTime()).ToShortDateString();
            }
        }

        /// <summary>
        /// Module property to get the right time string
        /// </summary>
        public string RightTimeString
        {
            get
            {
                return (new DateTime(_locatorInfo.Right).ToLocalTime()).ToShortTimeString();
            }
        }

        /// <summary>
        /// Module property to get the right date string
        /// </summary>
        public string RightDateString
        {
            get
            {
                return (new DateTime(_locatorInfo.Right).ToLocalTime()).ToShortDateString();
            }
        }

        /// <summary>
        /// Module method to get the range selector item strings
        /// </summary>
        public string[] RangeSelectorItemStrings
        {
            get
            {
                // The names are returned in list order, so a position in this array matches
                // RangeSelectorIndex.
                string[] array = new string[_TimeRangeItems.Count];
                for (int i = 0; i < _TimeRangeItems.Count; i++)
                {
                    array[i] = _TimeRangeItems[i].Name;
                }
                return array;
            }
        }

        /// <summary>
        /// Module property to get the range selector index
        /// </summary>
        public int RangeSelectorIndex
        {
            get
            {
                return _RangeSelectorIndex;
            }

            // The value is not range checked against the number of time range items.
            set
            {
                _RangeSelectorIndex = value;
            }
        }

        /// <summary>
        /// Module property to get the PSS chart resolution
        /// </summary>
        public int PSSResolution
        {
            get
            {
                return _PSSResolution;
            }

            set
            {
                _PSSResolution = value;

                // The first resolution assignment also subscribes the chart, so live data starts
                // only after a resolution is known.
                if (_bfirst)
                {
                    _bfirst = false;
                    SubscribePSSCurve();
                }
            }
        }

        /// <summary>
        /// Method to init the configuration
        /// </summary>
        void init()
        {
            _PSSDataProvider = null;
            // This is only a starting value; the PSSLimit getter overwrites it from the
            // configuration.
            _Limit = 1.0f;
            // Index 5 selects "10 Minutes" from the list built in the constructor, the span of the
            // window below.
            _RangeSelectorIndex = 5;
            _PSSResolution = 1000;

            long curent = SiguardTimeConverter.Now;
            long current = curent;
            // 600 seconds at 10,000,000 ticks per second is 6,000,000,000 ticks, so the window
            // starts ten minutes before now.
            long left = curent - (long)600 * 10000000;
            long leftLocator = left;
            long rightLocator = current;
            // The current locator lies 300 ticks, 30 microseconds, before the right edge.
            long currentLocator = Convert.ToInt64(curent - 300);
            // The window opens with the selection covering the whole window: Left equals
            // LeftLocator and RightLocator equals Right.
            _locatorInfo = new LocatorInformation(left, leftLocator, currentLocator, rightLocator, current);
        }
    }
}
