/*
 * Connects the data provider service and the configuration service with the chart, detailed chart
 * and property list views that register with it. Each view registers a callback, which is wrapped
 * in a presenter and kept in one of three lists. Channel data, event data and event-broker
 * notifications (context, locator, limits, measurement lists) are passed on to those callbacks. It
 * also caches measurement, statistic, formula, nose curve and unit lists read from configuration,
 * and builds formula type descriptors. Favourite settings are stored per chart view, keyed by the
 * number in names such as 'ChartView3', which also pairs the view with 'DetailedChartWorkspace3'
 * and 'PropertyListWorkspace3'. M_DPService must be set before channel registration or pixel
 * widths reach any provider.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.NoseCurve;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Implements the two data callback interfaces so that it can subscribe itself to the
    /// providers. Every view it serves is reached through a presenter list. ChartSettings reads
    /// those lists in parallel by index.
    /// </summary>
    public class ChartService : IChartService, IxChannelDataCallback, IxEventDataCallback
    {
        /// <summary>
        /// Null until injection. Every method outside the setter that uses it checks for null
        /// first, then skips the call or returns a default.
        /// </summary>
        private IDPService m_DPService;
        private IConfigurationService m_ConfigService;
        private IGEService m_GEService;

        /// <summary>
        /// Injected by the CompositeUI container through [ServiceDependency]. Setting it resolves
        /// both channel providers and the event provider by name. It also subscribes this instance
        /// to both channel providers, so OnReceive starts getting data. The event provider is only
        /// stored here; SubscribePSRClient subscribes it when the first client arrives.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), ServiceDependency]
        public IDPService M_DPService
        {
            set
            {
                m_DPService = value;
                // A provider missing under this name leaves the field null. The channel
                // registration methods, SetPixelWidth and Dispose then depend on that null state.
                _lineChartProvider = m_DPService.GetChannelDataProvider("LineChartProvider");
                if (_lineChartProvider != null)
                {
                    _lineChartProvider.SubscribeCallBack(this);
                }
                _instantChartProvider = m_DPService.GetChannelDataProvider("InstantChartProvider");
                if (_instantChartProvider != null)
                {
                    _instantChartProvider.SubscribeCallBack(this);
                }
                // No subscription is made here; it is counted in and out by SubscribePSRClient and
                // UnsubscribePSRClient.
                _PSRDataProvider = m_DPService.GetEventDataProvider("MainEventProvider");
            }
        }

        /// <summary>
        /// Injected. Once set, each list getter below re-reads its list from it on every call
        /// instead of returning the cache.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), ServiceDependency]
        public IConfigurationService M_ConfigService
        {
            set
            {
                m_ConfigService = value;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), ServiceDependency]
        public IGEService M_GEService
        {
            set
            {
                m_GEService = value;
            }
        }

        #region Controller to View Communication

        /// <summary>
        /// Delivered on the UI thread by the event broker. The flag is stored before the loop, so a
        /// view that reads Online while handling ContextChanged already sees the new value.
        /// </summary>
        [EventSubscription("SiguardContextChanged", ThreadOption.UserInterface)]
        public void OnSiguardContextChange(object sender, DataEventArgs<bool> eventArgs)
        {
            _online = eventArgs.Data;
            foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
            {
                detailedChartPresenter.Callback.ContextChanged(_online);
            }
        }

        /// <summary>
        /// Starts with all five values at zero. The first locator event is compared against these
        /// zeros, and TimeRange and TimemarkerPosition return converted zeros until an event
        /// arrives.
        /// </summary>
        private LocatorInformation _locatorInfo = new LocatorInformation(0,0,0,0,0);
        /// <summary>
        /// Keeps the previous locator so that only the parts that changed are pushed to the views.
        /// A moved current locator sends CurrentLocatorMoved. A moved or resized selection sends
        /// SelectionMoved with the left and right locators converted from UTC ticks to the double
        /// time used by the charts. One event can trigger both notifications.
        /// </summary>
        [EventSubscription("LocatorChangedForChartService", ThreadOption.UserInterface)]
        public void OnLocatorChange(object sender, DataEventArgs<LocatorInformation> eventArgs)
        {
            try
            {
                LocatorInformation lastInfo = _locatorInfo;
                _locatorInfo = eventArgs.Data; // New Info

                if (_locatorInfo.CurrentLocationMoved(lastInfo))
                {
                    double CML = SiguardTimeConverter.UtcDoubleFromUtcTicks(_locatorInfo.CurrentLocator);
                    foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
                    {
                        detailedChartPresenter.Callback.CurrentLocatorMoved(CML);
                    }
                }
                if (_locatorInfo.SelectionMoved(lastInfo) || _locatorInfo.SelectionDeltaChanged(lastInfo))
                {
                    double startMarker = SiguardTimeConverter.UtcDoubleFromUtcTicks(_locatorInfo.LeftLocator);
                    double endMarker = SiguardTimeConverter.UtcDoubleFromUtcTicks(_locatorInfo.RightLocator);
                    KeyValuePair<double, double> newMarkerPosition = new KeyValuePair<double, double>(startMarker, endMarker);
                    foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
                    {
                        detailedChartPresenter.Callback.SelectionMoved(newMarkerPosition);
                    }
                }
            }
            catch (Exception e)
            {
                // Reports the failure through the trace listeners, then throws a new exception
                // carrying the caught exception's message and inner exception back to the event
                // broker.
                Trace.Assert(false, e.Message + " ChartService.OnLocatorChange throws exception during processing of CAB event 'Locator changed'.");
                throw new Exception(e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// Latest timestamp in UTC ticks, as published by the LastTimestamp event. LastTimestamp
        /// returns the current time whenever this converts to zero or less.
        /// </summary>
        long m_LastTimestamp;
        [EventSubscription("LastTimestamp", ThreadOption.UserInterface)]
        public void OnPdpTimestamp(object sender, DataEventArgs<long> eventArgs)
        {
            m_LastTimestamp = eventArgs.Data;
        }

        /// <summary>
        /// Rebuilds SelectedMeasurements by matching each incoming id against AllMeasurements. Ids
        /// with no match are dropped, and the result follows the order of the incoming ids. An id
        /// repeated in the event, or a measurement ID present twice in AllMeasurements, adds the
        /// entry more than once. The list views then receive the new selection.
        /// </summary>
        [EventSubscription("GeoSelectedMeasurements", ThreadOption.UserInterface)]
        public void OnGeoSelectedMeasurements(object sender, DataEventArgs<IEnumerable<long>> eventArgs)
        {
            SelectedMeasurements.Clear();
            foreach (long reqId in eventArgs.Data)
            {
                foreach (IChartMeasurement meas in AllMeasurements)
                {
                    if (reqId == meas.ID)
                    {
                        SelectedMeasurements.Add(meas);
                    }
                }
            }
            foreach (ListPresenter listPresenter in _listPresenters)
            {
                listPresenter.Callback.UpdateSelectedChannels(SelectedMeasurements);
            }
        }

        [EventSubscription("UpdateChartLimitEvent", ThreadOption.UserInterface)]
        public void OnUpdateChartLimitEvent(object sender, DataEventArgs<List<NewLimitData>> eventArgs)
        {
            List<NewLimitData> limits = eventArgs.Data;
            foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
            {
                // Every detailed chart view receives the same list instance.
                detailedChartPresenter.Callback.UpdateChartLimits(limits);
            }
        }

        /// <summary>
        /// Replaces the cached list with the event's list, which OnGeoSelectedMeasurements then
        /// matches against, and pushes it to all list views. GetAllMeasurement overwrites this
        /// cache again from the configuration service when that service is set.
        /// </summary>
        [EventSubscription("UpdateAllMeasurements", ThreadOption.UserInterface)]
        public void OnUpdateAllMeasurements(object sender, DataEventArgs<List<IChartMeasurement>> eventArgs)
        {
            AllMeasurements = eventArgs.Data;
            foreach (ListPresenter listPresenter in _listPresenters)
            {
                listPresenter.Callback.UpdateAllChannels(AllMeasurements);
            }
        }

        #endregion

        /// <summary>
        /// Registers the chart presenter.
        /// </summary>
        /// <param name="callback">The callback.</param>
        public void RegisterChartView(IxChartViewCallback callback)
        {
            lock (_chartPresenters)
            {
                // Each call adds a new presenter, even for a callback already registered. A view
                // registered twice is therefore notified twice.
                ChartPresenter chartPresenter = new ChartPresenter(callback);
                _chartPresenters.Add(chartPresenter);
            }
        }

        /// <summary>
        /// Registers the detailed chart presenter
        /// </summary>
        /// <param name="callback">The callback.</param>
        public void RegisterDetailedChartView(IxDetailedChartViewCallback callback)
        {
            lock (_detailedChartPresenters)
            {
                // ChartSettings treats the i-th chart, list and detailed chart presenters as one
                // group, so the three kinds of views must register in the same order.
                DetailedChartPresenter detailedChartPresenter = new DetailedChartPresenter(callback);
                _detailedChartPresenters.Add(detailedChartPresenter);
            }
        }

        /// <summary>
        /// Registers the list presenter.
        /// </summary>
        /// <param name="callback">The callback.</param>
        public void RegisterListView(IxListViewCallback callback)
        {
            lock (_listPresenters)
            {
                ListPresenter listPresenter = new ListPresenter(callback);
                _listPresenters.Add(listPresenter);
            }
        }

        /// <summary>
        /// Handle request for data time range
        /// </summary>
        /// <param name="messagetype">messagetype</param>
        /// <param name="message">messageid</param>
        public void OnRequestMessage(long messagetype, long message)
        {
        }

        /// <summary>
        /// Receives the specified measurement set.
        /// </summary>
        /// <param name="measurementSet">The measurement set.</param>
        public void OnReceive(IxChannelDataContainer measurementSet)
        {
            // The same container goes to every detailed chart view, whichever of the two channel
            // providers sent it.
            foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
            {
                detailedChartPresenter.Callback.ReceiveChannelData(measurementSet);
            }
        }

        /// <summary>
        /// Most recent event data. SubscribePSRClient uses it so that a client joining after the
        /// first one gets the latest events at once.
        /// </summary>
        IxEventDataContainer m_LastContainer;
        public void OnReceiveEvent(IxEventDataContainer container)
        {
            m_LastContainer = container;
            foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
            {
                detailedChartPresenter.Callback.ReceiveEventData(container);
            }
        }

        #region Member variables

        /// <summary>
        /// The presenter lists grow through the Register methods and shrink through CloseView.
        /// CloseView(name) links entries across the lists by the shared number in their view and
        /// workspace names.
        /// </summary>
        private List<ChartPresenter> _chartPresenters = new List<ChartPresenter>();
        private List<DetailedChartPresenter> _detailedChartPresenters = new List<DetailedChartPresenter>();
        private List<ListPresenter> _listPresenters = new List<ListPresenter>();
        /// <summary>
        /// Replaced, never merged, by OnUpdateAllMeasurements and GetAllMeasurement.
        /// </summary>
        private List<IChartMeasurement> AllMeasurements = new List<IChartMeasurement>();
        /// <summary>
        /// This same instance is handed to the list views. GetMeasurement(Selected) returns a
        /// filtered copy instead.
        /// </summary>
        private List<IChartMeasurement> SelectedMeasurements = new List<IChartMeasurement>();
        /// <summary>
        /// Cleared and refilled by GetAllFormula. GetFormulaData searches it, so any lookup made
        /// before the first GetAllFormula returns null.
        /// </summary>
        private List<IxFunctionData> AllFunctions = new List<IxFunctionData>();
        /// <summary>
        /// Filled only by GetAllNoseCurve. The nose curve lookups search this cache and return
        /// empty lists or null until then.
        /// </summary>
        private List<INoseCurve> AllNoseCurves = new List<INoseCurve>();
        private List<IUnitType> AllUnits = new List<IUnitType>();
        private List<IChartMeasurement> AllStatistics = new List<IChartMeasurement>();
        private List<IChartMeasurement> AllAppResults = new List<IChartMeasurement>();
        /// <summary>
        /// Last pixel width sent to the channel providers. SetPixelWidth never sends zero, so this
        /// value is never reset to zero.
        /// </summary>
        private int _maxResolutionOfAllViews;
        /// <summary>
        /// Favourite settings keyed by chart view number. After the setter it holds restored
        /// settings; after a getter read it holds freshly collected ones.
        /// </summary>
        ChartFavData _favData = new ChartFavData();
        /// <summary>
        /// Changed only through ReferencePhasor and the ChartSettings setter. Each change is also
        /// sent to the data provider service.
        /// </summary>
        private long _refPhasorID = -1;        // -1 == kein ReferenzPhasor gewählt
        private bool _online;

        #endregion

        #region Public Interface

#region IxChartData Implementation

        /// <summary>
        /// Prefix for the trace lines written by the channel registration methods.
        /// </summary>
        private readonly string m_ClassName = typeof(ChartService).Name + ": ";
        /// <summary>
        /// Invariant culture, so the number in 'ChartView12' parses the same under any UI culture.
        /// </summary>
        private readonly CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;
        
        /// <summary>
        /// Recomputed from the stored locator on each read. A view reading it gets the same pair it
        /// would receive through SelectionMoved.
        /// </summary>
        public KeyValuePair<double, double> TimeRange
        {

            get
            {
                double startMarker = SiguardTimeConverter.UtcDoubleFromUtcTicks(_locatorInfo.LeftLocator);
                double endMarker = SiguardTimeConverter.UtcDoubleFromUtcTicks(_locatorInfo.RightLocator);
                KeyValuePair<double, double> newMarkerPosition = new KeyValuePair<double, double>(startMarker, endMarker);

                return newMarkerPosition;
            }
           
        }

        public double TimemarkerPosition
        {
            get
            {
                // Same value that OnLocatorChange sends through CurrentLocatorMoved.
                return SiguardTimeConverter.UtcDoubleFromUtcTicks(_locatorInfo.CurrentLocator);
            } 
        }

        public double LastTimestamp
        {
            get
            {
                double timestamp = SiguardTimeConverter.UtcDoubleFromUtcTicks(m_LastTimestamp);
                // Ticks that convert to zero or less mean no timestamp has been received, so the
                // current time from SiguardTimeConverter.Now is used instead.
                if (0 < timestamp)
                {
                    return timestamp;
                }
                else
                {
                    return SiguardTimeConverter.UtcDoubleFromUtcTicks(SiguardTimeConverter.Now);
                }
            }
        }

        /// <summary>
        /// For -1, the deactivation call passes the stored id, so it must run before the assignment
        /// overwrites that id. Any other value is stored first and then activated. Setting a new id
        /// while another is active sends only the activation of the new id. Views are not notified
        /// here; ReferencePhasorChanged does that.
        /// </summary>
        public long ReferencePhasor
        {
            get { return _refPhasorID; }
            set 
            {
                if (value == -1) // Reset only, when the user hits the X next to 'Set as reference phasor'
                {
                    if (m_DPService != null)
                    {
                        m_DPService.SetReferencePhasor (_refPhasorID, false);
                    }
                    _refPhasorID = value;
                }
                else
                {
                    _refPhasorID = value;
                    if (m_DPService != null)
                    {
                        m_DPService.SetReferencePhasor (_refPhasorID, true);
                    }
                }
            }
        }

        /// <summary>
        /// Referenzphasor PopUp 'Set as Reference Phasor'
        /// </summary>
        public void ReferencePhasorChanged()
        {
            // Kept apart from the ReferencePhasor setter. Callers set the id first, then call this
            // so that both detailed chart views and list views refresh.
            foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
            {
                detailedChartPresenter.Callback.RefPhasorChanged();
            }
            foreach (ListPresenter listPresenter in _listPresenters)
            {
                listPresenter.Callback.RefPhasorChanged();
            }
        }

        public void CellEditActive(bool state)
        {
            // The state is forwarded unchanged as the DisableSaveLimits flag of each detailed
            // chart view.
            foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
            {
                detailedChartPresenter.Callback.DisableSaveLimits(state);
            }
        }

        public bool Online
        {
            get { return _online; }
        }

        /// <summary>
        /// Reading this has a side effect: _favData is replaced by a new snapshot built from the
        /// live views. Each group takes the i-th chart, list and detailed chart presenters and is
        /// keyed by the number after 'ChartView' in the chart view's name, so 'ChartView3' gives
        /// key 3. Names without that prefix are left out. Groups built here have an Id of -1 and an
        /// empty Name. Restored groups are merged in afterwards.
        /// </summary>
        public ChartFavData ChartSettings
        {
            get
            {
                ChartFavData restored = _favData;
                _favData = new ChartFavData();
                _favData.RefPhasorData.ChannelId = _refPhasorID;
                _favData.RefPhasorData.Active = -1 != _refPhasorID;

                for (int i = 0; i < _chartPresenters.Count; i++)
                {
                    SmartPartGroup SPGroup = new SmartPartGroup();
                    SPGroup.Id = -1;
                    SPGroup.Name = "";
                    SPGroup.MeasurementList = _chartPresenters[i].Callback.ChartViewFavorites; // Liste aller Measurements
                    SPGroup.MeasurementList.ListViews = _listPresenters[i].Callback.PropertyListFavorites;
                    SPGroup.DetailedChartView = _detailedChartPresenters[i].Callback.DetailedChartViewFavorites;

                    if (_chartPresenters[i].Callback.ChartViewName.StartsWith("ChartView"))
                    {
                        // A suffix that is not a number, as in 'ChartViewA', makes Convert.ToInt32
                        // throw FormatException and ends the whole read.
                        int Id = Convert.ToInt32(_chartPresenters[i].Callback.ChartViewName.Replace("ChartView", String.Empty), m_CultureInfo);
                        _favData.SmartPartGroupList.Add(Id, SPGroup);
                    }
                }
                // A view restored from a favourite registers once it is first shown (a tab behind
                // another is not); until then it keeps its restored settings.
                foreach (KeyValuePair<int, SmartPartGroup> group in restored.SmartPartGroupList)
                {
                    // Groups collected from live views have an empty Name, so only groups from a
                    // restored favourite pass this check, and only when no live view has taken
                    // their key. The Get...Favorites lookups match this Name against 'ChartViewN'.
                    if (group.Value.Name.Length > 0 && !_favData.SmartPartGroupList.ContainsKey(group.Key))
                    {
                        _favData.SmartPartGroupList.Add(group.Key, group.Value);
                    }
                }

                return _favData;
            }
            // Stores the favourite as given and derives the reference phasor from it. An inactive
            // entry resets the id to -1 whatever ChannelId holds. The provider is told in both
            // cases: false for -1, true otherwise. Views are not notified here.
            set
            {
                _favData = value;

                // refPhasorID noch setzen
                if (_favData.RefPhasorData.Active)
                {
                    _refPhasorID = _favData.RefPhasorData.ChannelId;
                }
                else
                {
                    _refPhasorID = -1;
                }

                // ReferenzPhasor setzen
                if (_refPhasorID == -1)
                {
                    if (m_DPService != null)
                    {
                        m_DPService.SetReferencePhasor (_refPhasorID, false);
                    }
                }
                else
                {
                    if (m_DPService != null)
                    {
                        m_DPService.SetReferencePhasor (_refPhasorID, true);
                    }
                }
            }
        }

        /// <summary>
        /// Matches on the group's Name, not its key. Groups built from live views have an empty
        /// Name and never match, so only restored groups are found. With no match, a new empty
        /// MeasList is returned.
        /// </summary>
        public MeasList GetChartViewFavorites(String workSpaceName)
        {
            foreach (KeyValuePair<int, SmartPartGroup> var in _favData.SmartPartGroupList)
            {
                if (var.Value.Name == workSpaceName)
                {
                    return var.Value.MeasurementList;
                }
            }
            return new MeasList();
        }

        /// <summary>
        /// Maps 'PropertyListWorkspaceN' to 'ChartViewN' and returns the list views stored in that
        /// group's measurement list. For example, 'PropertyListWorkspace2' looks for the group
        /// named 'ChartView2'. Any other name, or no match, gives a new empty list.
        /// </summary>
        public List<LView> GetPropertyListViewFavorites(String workSpaceName)
        {
            if (workSpaceName.StartsWith("PropertyListWorkspace"))
            {
                String ChartWorkSpaceName = workSpaceName.Replace("PropertyListWorkspace", "ChartView");
                foreach (KeyValuePair<int, SmartPartGroup> var in _favData.SmartPartGroupList)
                {
                    if (var.Value.Name == ChartWorkSpaceName)
                    {
                        return var.Value.MeasurementList.ListViews;
                    }
                }
            }
            return new List<LView>();
        }

        /// <summary>
        /// Same mapping as GetPropertyListViewFavorites, from 'DetailedChartWorkspaceN' to the
        /// group named 'ChartViewN'. Without a match, a new empty DetChartView is returned.
        /// </summary>
        public DetChartView GetDetailedChartViewFavorites(String workSpaceName)
        {
            if (workSpaceName.StartsWith("DetailedChartWorkspace"))
            {
                String ChartWorkSpaceName = workSpaceName.Replace("DetailedChartWorkspace", "ChartView");
                foreach (KeyValuePair<int, SmartPartGroup> var in _favData.SmartPartGroupList)
                {
                    if (var.Value.Name == ChartWorkSpaceName)
                    {
                        return var.Value.DetailedChartView;
                    }
                }
            }
            return new DetChartView();
        }

        /// <summary>
        ///  Called when all charts are closed (used e.g. when loading new workspace).
        /// </summary>
        public void CloseView()
        {
            // Each detailed chart view releases its charts, then all three lists are emptied.
            // SetPixelWidth with an empty name changes no presenter, and the presenters are all
            // still listed at that point. The maximum is therefore unchanged and no new width is
            // sent.
            foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
            {
                detailedChartPresenter.Callback.ReleaseCharts();
                SetPixelWidth(0, "");
            }
            _chartPresenters.Clear();
            _detailedChartPresenters.Clear();
            _listPresenters.Clear();
        }

        /// <summary>
        /// Called when a specific chart is closed.
        /// </summary>
        /// <param name="chartViewName">Name of the chart view that is closed.</param>
        public void CloseView(String chartViewName)
        {
            // Only names starting with 'ChartView' are handled. The number after the prefix
            // removes the favourite group. The same number, placed in the DetailedChartWorkspace
            // and PropertyListWorkspace names, finds the matching presenters. Each list drops at
            // most its first match.
            if (chartViewName.StartsWith("ChartView"))
            {
                // A view closed before it was shown leaves no restored settings behind.
                _favData.SmartPartGroupList.Remove(Convert.ToInt32(chartViewName.Replace("ChartView", String.Empty), m_CultureInfo));

                // Remove chart presenter
                for (int i = 0; i < _chartPresenters.Count; i++)
                {
                    if (chartViewName == _chartPresenters[i].Callback.ChartViewName)
                    {
                        _chartPresenters.RemoveAt(i);
                        SetPixelWidth(0, "");
                        break;
                    }
                }

                // Remove detailed chart presenter
                String DetWSName = chartViewName.Replace("ChartView", "DetailedChartWorkspace");
                for (int i = 0; i < _detailedChartPresenters.Count; i++)
                {
                    if (DetWSName == _detailedChartPresenters[i].Callback.DetailedWorkspaceName)
                    {
                        // The view is told to release its charts before its presenter is dropped
                        // from the list.
                        _detailedChartPresenters[i].Callback.ReleaseCharts();
                        _detailedChartPresenters.RemoveAt(i);
                        break;
                    }
                }

                // Remove list presenter
                String ListWSName = chartViewName.Replace("ChartView", "PropertyListWorkspace");
                for (int i = 0; i < _listPresenters.Count; i++)
                {
                    if (ListWSName == _listPresenters[i].Callback.PropertyListWorkspaceName)
                    {
                        _listPresenters.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the presenter references and resources.
        /// </summary>
        public void Dispose()
        {
            // dispose chart presenters
            for (int i = _chartPresenters.Count - 1; i >= 0; i--)
            {
                // Walks backwards because CloseView removes the presenter at this index; counting
                // down keeps the remaining lower indexes valid.
                ChartPresenter chartPresenter = _chartPresenters[i];
                CloseView(chartPresenter.Callback.ChartViewName);
            }

            // Ends the two channel subscriptions made when M_DPService was set.
            _lineChartProvider.UnsubscribeCallBack(this);
            _instantChartProvider.UnsubscribeCallBack(this);
        }

        #endregion
#endregion

#region IChartService interface
        /// <summary>
        /// Linear search of the cache filled by GetAllFormula. Returns null when the id is not
        /// there.
        /// </summary>
        public IxFunctionData GetFormulaData(int funcId)
        {
            foreach (IxFunctionData var in AllFunctions)
            {
                if (var.FunctionId == funcId)
                {
                    return var;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 without the data provider service; otherwise returns whatever AddFormula
        /// returns. The descriptor comes from the cache, so a funcId not yet loaded by
        /// GetAllFormula passes null to AddFormula.
        /// </summary>
        public long GetFormulaMeasurementId(String name, int unitId, int funcId, List<ParamData> parList)
        {
            long result = 0;
            if (m_DPService != null)
            {
                result = m_DPService.AddFormula(GetFormulaData(funcId), name, unitId, parList);
            }
            return result;
        }

        public long CheckFormulaName(String name)
        {
            // -1 is the result when no data provider service is set.
            long result = -1;
            if (m_DPService != null)
            {
                result = m_DPService.CheckFormulaName(name);
            }
            return result;
        }
        
        public void ReleaseFormulaName(String name)
        {
            if (m_DPService != null)
            {
                m_DPService.ReleaseFormulaName(name);
            }
        }

        // inits and updates
        public List<IChartMeasurement> GetAllStatistic()
        {
            // Re-reads the list from the configuration service on every call when it is set.
            // Without the service, the previous cache is returned, which is empty at start.
            if (m_ConfigService != null)
            {
                AllStatistics = m_ConfigService.StatisticObjectList;
            }
            return AllStatistics;
        }

        public List<IChartMeasurement> GetAllAppResult()
        {
            if (m_ConfigService != null)
            {
                // Same refresh-or-cache rule as GetAllStatistic.
                AllAppResults = m_ConfigService.ApplicationResultList;
            }
            return AllAppResults;
        }

        /// <summary>
        /// Is called from ChartWorkspace. The ChartService provides a list of measurements filtered by 
        /// measurement type (current values and statistic values).
        /// </summary>
        /// <returns>Filtered measurement list</returns>
        public List<IChartMeasurement> GetMeasurement(MeasurementGroup selMeas)
        {
            // only selected measurements
            if (selMeas == MeasurementGroup.Selected)
            {
                // only data measurements
                return SelectedMeasurements.FindAll(meas => meas.ChannelType != eChannelDataType.Digital);
            }

            // application result list
            if (MeasurementGroup.Results == selMeas)
            {
                return GetAllAppResult().FindAll(meas => meas.ChannelType != eChannelDataType.Digital);
            }

            // statistic list
            if (MeasurementGroup.Statistics == selMeas)
            {
                return GetAllStatistic().FindAll(meas => meas.ChannelType != eChannelDataType.Digital);
            }

            // Any other group falls through to the full measurement list. Every branch drops
            // Digital channels and returns a new list from FindAll, so callers can change the
            // result without touching the caches.
            return GetAllMeasurement().FindAll(meas => meas.ChannelType != eChannelDataType.Digital);
        }

        /// <summary>
        /// Asks each detailed chart view in registration order and returns the first answer other
        /// than Undefined. With no views, or no view that knows the id, it returns Undefined.
        /// </summary>
        public eChannelDataClass GetMeasurementClass(long measId)
        {
            eChannelDataClass var = eChannelDataClass.Undefined;
            foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
            {
                var = detailedChartPresenter.Callback.GetMeasurementClass(measId);
                if (var != eChannelDataClass.Undefined)
                {
                    return var;
                }
            }
            return var;
        }

        /// <summary>
        /// Rebuilds the formula descriptors from the configuration service's function list.
        /// TypeInfos[0] describes the result, and input i is at index i + 1. For example, a
        /// function with InputCount 2 and inputs Analog and Digital ends with three entries: the
        /// result, Analog with unit '?' and id 0, and Digital as dimensionless. The cache is
        /// cleared first, so lookups see only the latest load.
        /// </summary>
        public List<IxFunctionData> GetAllFormula()
        {
            AllFunctions.Clear();
            List<IFunction> formulas = m_ConfigService.FunctionList;
            foreach (IFunction var in formulas)
            {
                FunctionData function = new FunctionData();
                function.TypeInfos.Add(new FunctionTypeInfo());      // result
                function.FunctionId = var.FunctionId;
                function.Description = var.Description;
                function.Formula = var.Formula;
                // Result channel types not listed here, such as VPhasor or String, keep whatever
                // Type the FunctionTypeInfo constructor sets.
                if (var.ChannelType == eFunctionChannelDataType.Analog)
                {
                    function.TypeInfos[0].Type = FormulaTypeEnum.Analog;
                }
                else if (var.ChannelType == eFunctionChannelDataType.Digital)
                {
                    function.TypeInfos[0].Type = FormulaTypeEnum.Digital;
                }
                else if (var.ChannelType == eFunctionChannelDataType.Phasor
                      || var.ChannelType == eFunctionChannelDataType.PhasorMagnitude
                      || var.ChannelType == eFunctionChannelDataType.PhasorAngle)
                {
                    function.TypeInfos[0].Type = FormulaTypeEnum.Phasor;
                }
                else if (var.ChannelType == eFunctionChannelDataType.NoChannelData)
                {
                    function.TypeInfos[0].Type = FormulaTypeEnum.NoChannelData;
                }
                // The result unit comes from the function's unit type. UnitName is the same id
                // cast to UnitEnum.
                function.TypeInfos[0].Unit = var.UnitType.Unit;
                function.TypeInfos[0].UnitId = var.UnitType.Id;
                function.TypeInfos[0].UnitName = (UnitEnum)var.UnitType.Id;
                if (0 < var.InputCount)
                {
                    for (int i = 0; i < var.InputCount; i++)
                    {
                        // Each input starts with unit '?' and id 0. Only the cases below that set
                        // a unit replace these, so Analog, Phasor, String, Double, Float and the
                        // constant variants keep '?'.
                        function.TypeInfos.Add(new FunctionTypeInfo()); // Inputs
                        function.TypeInfos[i + 1].Unit = "?";
                        function.TypeInfos[i + 1].UnitId = 0;
                        function.TypeInfos[i + 1].UnitName = 0;
                        // FunctionChannelTypes must hold at least InputCount entries, because
                        // entry i is read for input i. Types not listed fall to default and keep
                        // the constructor's Type.
                        switch (var.FunctionChannelTypes[i])
                        {
                            case eFunctionChannelDataType.Analog:
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Analog;
                                }
                                break;
                            case eFunctionChannelDataType.Digital:      // Parameter
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Digital;
                                    function.TypeInfos[i + 1].Unit = " ";
                                    function.TypeInfos[i + 1].UnitId = (int)UnitEnum.Dimensionless;
                                    function.TypeInfos[i + 1].UnitName = UnitEnum.Dimensionless;
                                }
                                break;
                            case eFunctionChannelDataType.Phasor:
                            case eFunctionChannelDataType.VPhasor:
                            case eFunctionChannelDataType.CPhasor:
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Phasor;
                                }
                                break;
                            // Inputs that take a measurement or a value, or a value only.
                            case eFunctionChannelDataType.AnalogOrConstant:
                                function.TypeInfos[i + 1].Type = FormulaTypeEnum.AnalogOrValue;
                                break;
                            case eFunctionChannelDataType.AnalogConstant:
                                function.TypeInfos[i + 1].Type = FormulaTypeEnum.AnalogValue;
                                break;
                            case eFunctionChannelDataType.DigitalOrConstant:
                                function.TypeInfos[i + 1].Type = FormulaTypeEnum.DigitalOrValue;
                                break;
                            case eFunctionChannelDataType.DigitalConstant:
                                function.TypeInfos[i + 1].Type = FormulaTypeEnum.DigitalValue;
                                break;
                            case eFunctionChannelDataType.PhasorOrConstant:
                                function.TypeInfos[i + 1].Type = FormulaTypeEnum.PhasorOrValue;
                                break;
                            case eFunctionChannelDataType.PhasorConstant:
                                function.TypeInfos[i + 1].Type = FormulaTypeEnum.PhasorValue;
                                break;
                            // A magnitude input is typed as a phasor with unit 'V' and
                            // UnitEnum.Voltage. The angle case below is also typed as a phasor,
                            // with unit 'A' and UnitEnum.Current.
                            case eFunctionChannelDataType.PhasorMagnitude:
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Phasor;
                                    function.TypeInfos[i + 1].Unit = "V";
                                    function.TypeInfos[i + 1].UnitId = (int)UnitEnum.Voltage;
                                    function.TypeInfos[i + 1].UnitName = UnitEnum.Voltage;
                                }
                                break;
                            case eFunctionChannelDataType.PhasorAngle:
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Phasor;
                                    function.TypeInfos[i + 1].Unit = "A";
                                    function.TypeInfos[i + 1].UnitId = (int)UnitEnum.Current;
                                    function.TypeInfos[i + 1].UnitName = UnitEnum.Current;
                                }
                                break;
                            case eFunctionChannelDataType.String:
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.String;
                                }
                                break;
                            case eFunctionChannelDataType.Angle:
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Numeric;
                                    // Only the function with id 5 gets the 'Degree' unit on its
                                    // Angle inputs. For any other function, an Angle input keeps
                                    // '?' and id 0.
                                    if (5 == function.FunctionId)       // Aplly Angle-Formula
                                    {
                                        function.TypeInfos[i + 1].Unit = "Degree";
                                        function.TypeInfos[i + 1].UnitId = (int)UnitEnum.Angle;
                                        function.TypeInfos[i + 1].UnitName = UnitEnum.Angle;
                                    }
                                }
                                break;
                            case eFunctionChannelDataType.Integer:     // Parameter
                                {
                                    // Integer, Integer64 and Digital inputs all get a blank unit
                                    // and UnitEnum.Dimensionless.
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Integer;
                                    function.TypeInfos[i + 1].Unit = " ";
                                    function.TypeInfos[i + 1].UnitId = (int)UnitEnum.Dimensionless;
                                    function.TypeInfos[i + 1].UnitName = UnitEnum.Dimensionless;
                                }
                                break;
                            case eFunctionChannelDataType.Integer64:     // Parameter
                                { 
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Integer64;
                                    function.TypeInfos[i + 1].Unit = " ";
                                    function.TypeInfos[i + 1].UnitId = (int)UnitEnum.Dimensionless;
                                    function.TypeInfos[i + 1].UnitName = UnitEnum.Dimensionless;
                                }
                                break;
                            case eFunctionChannelDataType.Double:
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Double;
                                }
                                break;
                            case eFunctionChannelDataType.Float:
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.Float;
                                }
                                break;
                            case eFunctionChannelDataType.NoChannelData:
                                {
                                    function.TypeInfos[i + 1].Type = FormulaTypeEnum.NoChannelData;
                                }
                            break;
                            default:
                                break;
                        }
                    }
                }
                AllFunctions.Add(function);
            }
            return AllFunctions;
        }

        /// <summary>
        /// Also replaces the list that OnGeoSelectedMeasurements matches against.
        /// </summary>
        public List<IChartMeasurement> GetAllMeasurement()
        {
            if (m_ConfigService != null)
            {
                AllMeasurements = m_ConfigService.ChartMeasurementList;
            }
            return AllMeasurements;
        }

        /// <summary>
        /// Must run before the nose curve lookups below, which search only this cache.
        /// </summary>
        public List<INoseCurve> GetAllNoseCurve()
        {
            if (m_ConfigService != null)
            {
                AllNoseCurves = m_ConfigService.NoseCurveList;
            }
            return AllNoseCurves;
        }

        /// <summary>
        /// Returns a list of all channels required for the nose curve calculation.
        /// </summary>
        /// <param name="noseCurveId">The identifier of the nose curve.</param>
        /// <returns>The relevant channel id list.</returns>
        public List<long> GetNoseCurveChannelIdList(long noseCurveId)
        {
            // A Method2Channels curve gives two ids (voltage, current). A Method4Channels curve
            // gives four ids (voltage1, voltage2, current1, current2). The first curve with that
            // id and one of these two types wins. An unknown id, or one whose curves have another
            // type, gives an empty list.
            List<long> idList = new List<long>();
            foreach (INoseCurve INC in AllNoseCurves)
            {
                if (INC.NoseCurveID == noseCurveId)
                {
                    if (eNoseCurveType.Method2Channels == INC.NoseCurveType)
                    {
                        idList.Add(INC.VoltageID);
                        idList.Add(INC.CurrentID);
                        return idList;
                    }
                    if (eNoseCurveType.Method4Channels == INC.NoseCurveType)
                    {
                        idList.Add(INC.Voltage1ID);
                        idList.Add(INC.Voltage2ID);
                        idList.Add(INC.Current1ID);
                        idList.Add(INC.Current2ID);
                        return idList;
                    }
                }
            }
            return idList;
        }

        /// <summary>
        /// Returns a list of parameters required for the nose curver calculation.
        /// </summary>
        /// <param name="noseCurveId">The identifier of the nose curve.</param>
        /// <returns>The parameter list.</returns>
        public List<double> GetNoseCurveParamList(long noseCurveId)
        {
            // Only Method2Channels curves have parameters: R, X, G and B, in that order. This is
            // the order in which the two-channel GetNoseCurveResult passes them to Calc. Every
            // other case returns an empty list.
            List<double> paramList = new List<double>();
            foreach (INoseCurve INC in AllNoseCurves)
            {
                if ((INC.NoseCurveID == noseCurveId) && (eNoseCurveType.Method2Channels == INC.NoseCurveType))
                {
                    paramList.Add(INC.OhmR);
                    paramList.Add(INC.OhmX);
                    paramList.Add(INC.MicroSiemensG);
                    paramList.Add(INC.MicroSiemensB);
                    return paramList;
                }
            }
            return paramList;
        }

        /// <summary>
        /// First curve with the id from the cache, or null when none matches.
        /// </summary>
        public INoseCurve GetNoseCurveData(long noseCurveId)
        {
            foreach (INoseCurve INC in AllNoseCurves)
            {
                if (INC.NoseCurveID == noseCurveId)
                {
                    return INC;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the first four entries as the channels of the four-channel method, the order that
        /// GetNoseCurveChannelIdList gives for Method4Channels. Fewer entries throw
        /// ArgumentOutOfRangeException inside the try, which is rethrown like any error from Calc.
        /// A Calc result of 0 returns null instead of an empty result.
        /// </summary>
        public NoseCurveData GetNoseCurveResult(List<IxChannelData> channelValueList)
        {
            NoseCurveData result = new NoseCurveData();
            try
            {
                int parsOk = NoseCurve.NoseCurve.Calc(channelValueList[0], channelValueList[1], channelValueList[2], channelValueList[3], ref result);
                if (parsOk == 0)        // No Points in the Chart
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                // The rethrown exception keeps the message and inner exception but starts a new
                // stack trace, so the original trace is written out first.
                Trace.WriteLine("NoseCurveCalculator throws an Error: " + e.StackTrace);
                Trace.Assert(false, e.Message);
                throw new Exception(e.Message, e.InnerException);
            }
            return result;
        }

        /// <summary>
        /// Uses the first two channels and four parameters, as returned by
        /// GetNoseCurveChannelIdList and GetNoseCurveParamList for a Method2Channels curve. A Calc
        /// result of 0 returns null, and errors are rethrown the same way as in the four-channel
        /// overload.
        /// </summary>
        public NoseCurveData GetNoseCurveResult(List<IxChannelData> channelValueList, List<double> paramList)
        {
            NoseCurveData result = new NoseCurveData();
            try
            {
                int parsOk = NoseCurve.NoseCurve.Calc(channelValueList[0], channelValueList[1], paramList[0], paramList[1], paramList[2], paramList[3], ref result);
                if (parsOk == 0)        // No Points in the Chart
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("NoseCurveCalculator throws an Error: " + e.StackTrace);
                Trace.Assert(false, e.Message);
                throw new Exception(e.Message, e.InnerException);
            }
            return result;
        }

        /// <summary>
        /// Walks the applications, jobs, modes and outputs from the configuration service. For each
        /// mode ID it collects the output id of a frequency output and of a damping-ratio output.
        /// Without the configuration service both maps stay empty. The walk also refreshes
        /// AllPSRApplications.
        /// </summary>
        public PowerSwingChannelData GetPowerSwingChannelIdList()
        {
            PowerSwingChannelData result = new PowerSwingChannelData();
            if (m_ConfigService != null)
            {
                AllPSRApplications = m_ConfigService.PSRApplicationDataList;
                foreach (IPSRApplication var in AllPSRApplications.PSRList)
                {
                    foreach (IPSRJob job in var.Jobs)
                    {
                        foreach (IPSRMode mode in job.Modes.ModeList)
                        {
                            foreach (IPSROutput ouput in mode.Outputs)
                            {
                                if (PSRPhysType.Frequency == ouput.PhysicalType)
                                {
                                    // Keyed by mode ID. A second frequency output in the same
                                    // mode, or a mode ID repeated across jobs, replaces the first.
                                    result.FrequencyIdList[mode.ModeId] = ouput.OutputId;
                                }
                                if (PSRPhysType.DampingRatio == ouput.PhysicalType)
                                {
                                    result.DampingRatioIdList[mode.ModeId] = ouput.OutputId;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        // Events
        private IxEventDataProvider _PSRDataProvider;
        /// <summary>
        /// Written only by GetPowerSwingChannelIdList.
        /// </summary>
        private IPSRAppData AllPSRApplications;
        /// <summary>
        /// Count of PSR clients. The event provider subscription is held while this is above zero.
        /// </summary>
        private int _psrClients;

        /// <summary>
        /// The first client starts the filtered subscription for active events. Later clients do
        /// not subscribe again. Instead, the last received container goes straight to the detailed
        /// chart view whose DetailedWorkspaceName equals name, which must be registered. If no
        /// container has arrived yet, nothing is sent here and the next OnReceiveEvent reaches
        /// every view.
        /// </summary>
        public void SubscribePSRClient(string name)
        {
            _psrClients++;
            if (1 == _psrClients)
            {
                if (_PSRDataProvider != null)
                {
                    _PSRDataProvider.SubscribeFiltered(this, eEventSubscriptionType.ActiveEvents);
                }
            }
            else if (m_LastContainer != null)
            {
                _detailedChartPresenters.Find(p => (p.Callback.DetailedWorkspaceName == name)).Callback.ReceiveEventData(m_LastContainer);
            }
        }

        /// <summary>
        /// Subscribe and unsubscribe calls must balance, since the subscription ends only when the
        /// count returns to exactly zero.
        /// </summary>
        public void UnsubscribePSRClient()
        {
            _psrClients--;
            if (_psrClients == 0)
            {
                if (_PSRDataProvider != null)
                {
                    _PSRDataProvider.Unsubscribe(this);
                }
            }
        }

        public List<IUnitType> GetAllUnit()
        {
            // Same refresh-or-cache rule as the other list getters.
            if (m_ConfigService != null)
            {
                AllUnits = m_ConfigService.UnitList;
            }
            return AllUnits;
        }

        /// <summary>
        /// Stores the width for the detailed chart view paired with a 'ChartViewN' name. It then
        /// sends the largest width of all detailed views to both channel providers, but only when
        /// that width differs from the last one sent and is not zero. Example: widths 800 and 1200
        /// give 1200; setting the 1200 view to 0 makes 800 the maximum, which is sent. If every
        /// width is 0, nothing is sent.
        /// </summary>
        public void SetPixelWidth(int pixel, string viewName)
        {
            if (viewName.StartsWith("ChartView"))
            {
                string wsName = viewName.Replace("ChartView", "DetailedChartWorkspace");
                foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
                {
                    if (wsName == detailedChartPresenter.Callback.DetailedWorkspaceName)
                    {
                        detailedChartPresenter.Resolution = pixel;
                    }
                }
            }
            int resolution = 0;
            foreach (DetailedChartPresenter detailedChartPresenter in _detailedChartPresenters)
            {
                if (resolution < detailedChartPresenter.Resolution)
                {
                    resolution = detailedChartPresenter.Resolution;
                }
            }
            if ((_maxResolutionOfAllViews != resolution) && (0 != resolution))
            {
                _maxResolutionOfAllViews = resolution;
                Trace.WriteLine("ChartService: New pixel in Charts: " + _maxResolutionOfAllViews);
                if (_lineChartProvider != null)
                {
                    _lineChartProvider.SetPixelWidth(_maxResolutionOfAllViews);
                }
                if (_instantChartProvider != null)
                {
                    _instantChartProvider.SetPixelWidth(_maxResolutionOfAllViews);
                }
            }
        }

        /// <summary>
        /// Both stay null if M_DPService was never set or did not find them.
        /// </summary>
        private IxChannelDataProvider _lineChartProvider;
        private IxChannelDataProvider _instantChartProvider;
        /// <summary>
        /// Logs each id, then registers the whole list with the line chart provider for this
        /// instance, so data arrives through OnReceive. Without a provider, the ids are only
        /// logged.
        /// </summary>
        public void AddLineChannelIds(List<long> ChannelIds)
        {
            foreach (var ChannelId in ChannelIds)
            {
                Trace.WriteLine(m_ClassName + "Register ID for line chart: " + ChannelId);
            }
            if (_lineChartProvider != null)
            {
                try
                {
                    _lineChartProvider.AddChannelIds(this, ChannelIds);
                }
                catch (Exception ex)
                {
                    // Provider errors are asserted through Trace and rethrown as a new Exception
                    // with the same message and inner exception.
                    Trace.Assert(false, ex.Message);
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Same as AddLineChannelIds, for the instant chart provider.
        /// </summary>
        public void AddInstantChannelIds(List<long> ChannelIds)
        {
            foreach (var ChannelId in ChannelIds)
            {
                Trace.WriteLine(m_ClassName + "Register ID for instant chart: " + ChannelId);
            }
            if (_instantChartProvider != null)
            {
                try
                {
                    _instantChartProvider.AddChannelIds(this, ChannelIds);
                }
                catch (Exception ex)
                {
                    Trace.Assert(false, ex.Message);
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Removes one id from the line chart provider for this instance, with the same error
        /// handling as the Add methods.
        /// </summary>
        public void StopLineChannelId(long ChannelId)
        {
            Trace.WriteLine(m_ClassName + "Unregister ID for line chart: " + ChannelId);
            if (_lineChartProvider != null)
            {
                try
                {
                    _lineChartProvider.RemoveChannelId(this, ChannelId);
                }
                catch (Exception ex)
                {
                    Trace.Assert(false, ex.Message);
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Counterpart of StopLineChannelId for the instant chart provider.
        /// </summary>
        public void StopInstantChannelId(long ChannelId)
        {
            Trace.WriteLine(m_ClassName + "Unregister ID for instant chart: " + ChannelId);
            if (_instantChartProvider != null)
            {
                try
                {
                    _instantChartProvider.RemoveChannelId(this, ChannelId);
                }
                catch (Exception ex)
                {
                    Trace.Assert(false, ex.Message);
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Renames first and then persists, so the stored formula carries the new name. Without the
        /// data provider service nothing is saved.
        /// </summary>
        public void SaveFormulaMeasurement(long ChannelId, String Name)
        {
            if (m_DPService != null)
            {
                m_DPService.ChangeFormulaName(ChannelId, Name);
                m_DPService.PersistFormula(ChannelId);
            }
        }

        private ChartMeasurementCallback _measurementCallback;
        /// <summary>
        /// Each of these registration methods keeps a single delegate and replaces any registered
        /// before.
        /// </summary>
        public void RegisterMeasurementCallback(ChartMeasurementCallback fn)
        {
            _measurementCallback = fn;
        }

        private ChartTimeRangeCallback _updateTimeRangeCallback;
        public void UpdateTimeRangeCallback(ChartTimeRangeCallback fn)
        {
            _updateTimeRangeCallback = fn;
        }

        private SetCurTimeCallback _setCurrentTimeCallback;
        public void SetCurrentTimeCallback(SetCurTimeCallback fn)
        {
            _setCurrentTimeCallback = fn;
        }

        private UpdCurTimeCallback _updateCurrentTimeCallback;
        public void UpdateCurrentTimeCallback(UpdCurTimeCallback fn)
        {
            _updateCurrentTimeCallback = fn;
        }

        private GetSelMeasCallback _getSelectedMeasurementCallback;
        public void GetSelectedMeasurementCallback(GetSelMeasCallback fn)
        {
            _getSelectedMeasurementCallback = fn;
        }

        private ChartLimCallback _updateChartLimitCallback;
        public void UpdateChartLimitCallback(ChartLimCallback fn)
        {
            _updateChartLimitCallback = fn;
        }

        private UpdUIDataRateCallback _updateUIDataRateCallback;
        public void UpdateUIDataRateCallback(UpdUIDataRateCallback fn)
        {
            _updateUIDataRateCallback = fn;
        }
#endregion

        #region Presenters

        /// <summary>
        /// Wraps one chart view callback. CloseView(name) finds it by the callback's ChartViewName.
        /// </summary>
        public class ChartPresenter
        {
            private IxChartViewCallback _callback;

            public ChartPresenter(IxChartViewCallback callback)
            {
                _callback = callback;
            }

            public IxChartViewCallback Callback
            {
                get { return _callback; }
            }
        }

        /// <summary>
        /// Also holds the pixel width last set for its view by SetPixelWidth. It starts at 0, which
        /// never raises the maximum.
        /// </summary>
        public class DetailedChartPresenter
        {
            private IxDetailedChartViewCallback _callback;
            private int _resolution;

            public DetailedChartPresenter(IxDetailedChartViewCallback callback)
            {
                _callback = callback;
            }

            public IxDetailedChartViewCallback Callback
            {
                get { return _callback; }
            }

            public int Resolution
            {
                get { return _resolution; }
                set { _resolution = value; }
            }
        }

        /// <summary>
        /// Wraps one list view callback. CloseView(name) finds it by PropertyListWorkspaceName.
        /// </summary>
        public class ListPresenter
        {
            private IxListViewCallback _callback;

            public ListPresenter(IxListViewCallback callback)
            {
                _callback = callback;
            }

            public IxListViewCallback Callback
            {
                get { return _callback; }
            }
        }

        #endregion
    }
}
