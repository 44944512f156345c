/*
 * Connects a detailed chart view with the chart, DP and limit services and keeps the view's line,
 * phasor, nose curve and power swing charts up to date. Services arrive through injected setters,
 * and the chart service setter registers callbacks for time range, context, current time and
 * limits. OnViewSet hands the view delegates it can call to look up measurements, formulas, nose
 * curves, units and limit lines. Curve add requests from the event broker are collected until the
 * expected item count is reached and then passed to the chart service as one batch, and the
 * service pushes channel and event containers back through ReceiveChannelData and
 * ReceiveEventData. Power swing events go through a flagged queue that HandlePsrEvents turns into
 * chart rows, and the Determine* helpers turn dragged grid rows, tree nodes and labels into list
 * view items the view can chart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.PSRModule.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public class DetailedChartViewPresenter
        : Presenter<IDetailedChartView>, IxDetailedChartViewCallback
    {
        #region members

        /// <summary>
        /// Assigned through M_ChartService. Some methods check it for null first, but many
        /// dereference it directly, so those paths need the service to be injected.
        /// </summary>
        private IChartService m_ChartService;
        private IDPService m_DPService;
        private ILimitService m_LimitService;
        /// <summary>
        /// These two counters batch AddCurveEvent calls. Every call raises m_AddItemCount by one,
        /// and a nonzero ItemCount raises the expected total. When the received count reaches the
        /// expected count, the collected ids are flushed and both counters go back to zero.
        /// </summary>
        private Int32 m_expectedAddItemCount;
        private Int32 m_AddItemCount;

        /// <summary>
        /// Channel ids collected across AddCurveEvent calls until a batch is complete. The line
        /// list takes analog and digital ids. The instant list takes phasor ids, the channels
        /// behind a nose curve, and the power swing frequency and damping ratio channels.
        /// </summary>
        private List<Int64> m_AddLineChannelIdList = new List<Int64>();
        private List<Int64> m_AddInstantChannelIdList = new List<Int64>();
        private List<Int64> m_RemovedChannelIdList = new List<Int64>();
        /// <summary>
        /// Frequency and damping ratio channel ids, keyed by PSR element id. It is replaced only
        /// when a swing curve is added in GetDataFromChannelsAndEvents mode. It is read when a
        /// swing curve is removed, when changed channels are checked, and when HandlePsrEvents
        /// looks up samples for an event's element.
        /// </summary>
        private PowerSwingChannelData m_PowerSwingChannelIdList = new PowerSwingChannelData();

        /// <summary>
        /// The last container received from each provider, replaced on every UpdateCurveValues
        /// call. OnSetAverageEvent redraws from the stored line container. The time marker, nose
        /// curve and PSR lookups read the stored instant container.
        /// </summary>
        private IxChannelDataContainer m_containerLineChart = new ChannelDataContainer();
        private IxChannelDataContainer m_containerInstantChart = new ChannelDataContainer();
        /// <summary>
        /// Snapshot of the last PSR event container. The next container is diffed against it, and
        /// it is also used to skip unchanged containers while online.
        /// </summary>
        private IxEventDataContainer m_containerPsrChart = new EventDataContainer();

        /// <summary>
        /// Set by HandlePsrEvents to the entries flagged false, just before the queue is filtered.
        /// The ContainsClearedAlarms predicate reads it during that RemoveAll, so it must be
        /// assigned first.
        /// </summary>
        private EventQueue m_clearedAlarms;
        /// <summary>
        /// PSR events waiting to be drawn, each with a flag. UpdatePowerSwingEvents fills it.
        /// HandlePsrEvents filters it in place. Entries flagged true stay in the queue between
        /// calls, so UpdatePowerSwingData can redraw them when instant channel data changes.
        /// </summary>
        private EventQueue m_eventQueue = new EventQueue();

        private SortedDictionary<Int64, SortedDictionary<Double, IxChannelData>> ncParMeasList =
            new SortedDictionary<Int64, SortedDictionary<Double, IxChannelData>>();

        private List<IUnitType> unitList = new List<IUnitType>();
        /// <summary>
        /// The declaring type's name followed by ": ", used as a prefix for trace and assert
        /// messages.
        /// </summary>
        private readonly String m_ClassName = MethodInfo.GetCurrentMethod().DeclaringType.Name + ": ";

        /// <summary>
        /// Invariant culture is used to parse the measurement id taken from a grid cell and the
        /// numbers in PSR event messages. A '.' decimal separator is therefore expected whatever
        /// the user's locale.
        /// </summary>
        private CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;

        #endregion
        #region services

        /// <summary>
        /// Gets or sets service for CHART.
        /// set: initialize chart services und chart callbacks
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IChartService M_ChartService
        {
            set
            {
                // The service is stored first and the four callbacks are registered next. From
                // then on the chart service can push range, context, current time and limit
                // changes straight into this presenter.
                m_ChartService = value;

                m_ChartService.UpdateTimeRangeCallback(new ChartTimeRangeCallback(UpdateTimeRange));
                m_ChartService.SetCurrentTimeCallback(new SetCurTimeCallback(SetCurrentContext));
                m_ChartService.UpdateCurrentTimeCallback(new UpdCurTimeCallback(UpdateCurrentTime));
                m_ChartService.UpdateChartLimitCallback(new ChartLimCallback(UpdateChartLimit));
            }
        }

        /// <summary>
        /// Gets or sets service for DP.
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IDPService M_DPService { set { m_DPService = value; } }

        /// <summary>
        /// Gets or sets service for LIMIT.
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public ILimitService M_LimitService { set { m_LimitService = value; } }

        #endregion

        #region view lifecycle

        /// <summary>
        /// Registers the view events and the view callbacks.
        /// </summary>
        protected override void OnViewSet()
        {
            // The base class runs first so that View is available. Then the two view events and
            // the ten lookup delegates are attached, through which the view pulls data from the
            // services when it needs it.
            base.OnViewSet();

            this.View.OnRemoveCurveEvent += new RemoveCurveEventHandler(DetailedChartView_RemoveCurveEvent);
            this.View.OnSaveFormulaMeasurementEvent += new FormulaMeasurementEventHandler(DetailedChartView_SaveFormulaMeasurementEvent);

            this.View.MeasurementsCallback(new MeasCallback(GetMeasurements));
            this.View.StatisticsCallback(new StatCallback(GetStatistics));
            this.View.AppResultsCallback(new AppResCallback(GetAppResults));
            this.View.FormulaDataCallback(new FormDataCallback(GetFormula));
            this.View.FormulaMeasurementDataCallback(new FormMeasurementDataCallback(SetFormulaMeasurementData));
            this.View.NoseCurvesDataCallback(new NoseCurveDataCallback(GetNoseCurve));
            this.View.FormulaUnitCallback(new FormUnitCallback(GetUnitName));
            this.View.FormulaNameValidCallback(new FormNameValidCallback(GetFormulaNameValid));
            this.View.FormulaNameRemoveCallback(new FormNameRemoveCallback(ReleaseFormulaName));
            this.View.LimitLinesCallback(new LimLinesCallback(GetLimitLines));
        }

        /// <summary>
        /// Registers the view at the chart service and initializes the view.
        /// </summary>
        public override void OnViewReady()
        {
            // Registering at the chart service is what makes it call ReceiveChannelData,
            // ReceiveEventData and the other callback methods. The saved favorites for this
            // workspace are then applied, and the axis and time marker are initialised.
            base.OnViewReady();

            if (m_ChartService != null)
            {
                m_ChartService.RegisterDetailedChartView(this);
            }

            UpdateDetailedChartViewSettings(this.View.WorkspaceName);
            ViewInitializer();

            if (m_LimitService != null)
            {
                // Editing limits is enabled only when neither the curve limit view nor the limit
                // editor is open.
                this.View.EditLimitButtonEnabled(!m_LimitService.CurveLimitViewEnabled && !m_LimitService.LimitEditorEnabled);
            }

            // The context menu entry is enabled only offline, the same rule SetCurrentContext
            // applies when the context changes later.
            this.View.EnableContextMenuEntry(!m_ChartService.Online);
        }

        /// <summary>
        /// Closes the view.
        /// </summary>
        public override void OnCloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Copies the service's time range to the X axis and shows the time marker only when
        /// offline. It also caches the unit list that GetUnitName searches. Without a chart service
        /// nothing is set, and the unit list stays empty.
        /// </summary>
        private void ViewInitializer()
        {
            if (m_ChartService != null)
            {
                KeyValuePair<Double, Double> timeRange = m_ChartService.TimeRange;
                Double min = timeRange.Key;
                Double max = m_ChartService.TimeRange.Value;

                this.View.UpdateXAxis(min, max);
                this.View.SetTimeMarker(!m_ChartService.Online);
                this.View.UpdateTimeMarker(m_ChartService.TimemarkerPosition);
                unitList = m_ChartService.GetAllUnit();
            }
        }

        /// <summary>
        /// Gets the workspace name of the detailed chart view.
        /// </summary>
        public String DetailedWorkspaceName { get { return this.View.WorkspaceName; } }

        #endregion

        #region event handler

        /// <summary>
        /// Designates the method that will handle the addCurve event.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="eventArgs"></param>
        [EventSubscription("AddCurveEvent", ThreadOption.UserInterface)]
        public void OnAddCurveEvent(Object sender, DataEventArgs<MeasRegData> eventArgs)
        {
            // The counting happens before the service null check. Example: the first event has
            // ItemCount 3, so expected becomes 3 and received 1. Two more events with ItemCount 0
            // bring received to 3, which meets 3 and flushes. A single event with ItemCount 0
            // flushes at once, because 1 ≥ 0.
            m_AddItemCount++;

            if (eventArgs.Data.ItemCount != 0)
            {
                this.m_expectedAddItemCount += eventArgs.Data.ItemCount;
            }

            if (m_ChartService != null)
            {
                Int64 channelId = eventArgs.Data.MeasurementId;
                eChannelDataType curveType = eventArgs.Data.CurveType;

                // Analog and digital channels are drawn as line curves, and phasors go to the
                // instant chart provider.
                if ((eChannelDataType.Analog == curveType) || (eChannelDataType.Digital == curveType)
                    || (eChannelDataType.Phasor == curveType))
                {
                    if ((eChannelDataType.Analog == curveType) || (eChannelDataType.Digital == curveType))
                    {
                        m_AddLineChannelIdList.Add(channelId);
                    }
                    else
                    {
                        m_AddInstantChannelIdList.Add(channelId);
                    }
                }
                else if (eChannelDataType.Nose == curveType)
                {
                    // A nose curve is not a channel itself. It is expanded into the measurement
                    // channels its algorithm needs, and those are requested as instant data.
                    List<Int64> noseChannelList = m_ChartService.GetNoseCurveChannelIdList(channelId);

                    m_AddInstantChannelIdList.AddRange(noseChannelList);
                }

                else if (eChannelDataType.Swing == curveType)
                {
                    // The frequency and damping ratio channels are requested only when PSR values
                    // are computed from channels. In every mode the workspace subscribes as a PSR
                    // client so that event containers arrive through ReceiveEventData.
                    if (DefaultChartSettings.PsrDataCalculation == PsrDataCalcMode.GetDataFromChannelsAndEvents)
                    {
                        m_PowerSwingChannelIdList = m_ChartService.GetPowerSwingChannelIdList();
                        m_AddInstantChannelIdList.AddRange(m_PowerSwingChannelIdList.FrequencyIdList.Values);
                        m_AddInstantChannelIdList.AddRange(m_PowerSwingChannelIdList.DampingRatioIdList.Values);
                    }
                    m_ChartService.SubscribePSRClient(base.View.WorkspaceName);
                }

                Trace.WriteLine(String.Format(CultureInfo.InvariantCulture, m_ClassName
                    + "expected item count: {0} received item count: {1}", m_expectedAddItemCount, m_AddItemCount));
                // The batch is sent once all expected items have arrived. Each list is cleared
                // after it is handed over, so no id is requested twice.
                if (this.m_AddItemCount >= this.m_expectedAddItemCount)
                {
                    if (m_AddLineChannelIdList.Count != 0)
                    {
                        this.m_ChartService.AddLineChannelIds(m_AddLineChannelIdList);
                        m_AddLineChannelIdList.Clear();
                    }

                    if (m_AddInstantChannelIdList.Count != 0)
                    {
                        this.m_ChartService.AddInstantChannelIds(m_AddInstantChannelIdList);
                        m_AddInstantChannelIdList.Clear();
                    }
                    this.m_expectedAddItemCount = this.m_AddItemCount = 0;
                }
            }
        }

        /// <summary>
        /// Event for updating the phasor trail value in detailed chart views
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        [EventSubscription("PhasorTrailSettingEvent", ThreadOption.UserInterface)]
        public void OnPhasorTrailSettingEvent(Object sender, DataEventArgs<PhasorTrailData> eventArgs)
        {
            String workspaceName = eventArgs.Data.WorkspaceName;

            // The event is broadcast to every detailed view, so only the view whose workspace name
            // matches applies the new trail setting.
            if (workspaceName == this.View.WorkspaceName)
            {
                this.View.SetPhasorTrailDots(eventArgs.Data);
            }
        }

        /// <summary>
        /// Mirrors OnAddCurveEvent: each curve kind stops the same channels its add path requested.
        /// For a swing curve the stored power swing id lists are used, and these stay empty unless
        /// the channel-based PSR mode filled them. The PSR subscription is then ended.
        /// </summary>
        private void DetailedChartView_RemoveCurveEvent(Object sender, MeasRegData measRegData)
        {
            if (m_ChartService != null)
            {
                if ((eChannelDataType.Analog == measRegData.CurveType) || (eChannelDataType.Digital == measRegData.CurveType))
                {
                    m_ChartService.StopLineChannelId(measRegData.MeasurementId);
                }
                else if (eChannelDataType.Phasor == measRegData.CurveType)
                {
                    m_ChartService.StopInstantChannelId(measRegData.MeasurementId);
                }
                else if (eChannelDataType.Nose == measRegData.CurveType)
                {
                    List<Int64> noseChannelList = m_ChartService.GetNoseCurveChannelIdList(measRegData.MeasurementId);

                    foreach (Int64 measid in noseChannelList)
                    {
                        m_ChartService.StopInstantChannelId(measid);
                    }
                }

                else if (eChannelDataType.Swing == measRegData.CurveType)
                {
                    foreach (Int64 measid in this.m_PowerSwingChannelIdList.FrequencyIdList.Values)
                    {
                        m_ChartService.StopInstantChannelId(measid);
                    }
                    foreach (Int64 measid in this.m_PowerSwingChannelIdList.DampingRatioIdList.Values)
                    {
                        m_ChartService.StopInstantChannelId(measid);
                    }
                    m_ChartService.UnsubscribePSRClient();
                }
            }
        }
        private void DetailedChartView_SaveFormulaMeasurementEvent(FormulaSignalTable fs)
        {
            // Both services must be present. The formula measurement is saved under its id and
            // name, and its class C limit values are finished for the same id.
            if (m_ChartService != null & m_LimitService != null)
            {
                m_ChartService.SaveFormulaMeasurement(fs.FormulaMeasurementId, fs.MeasurementName);
                m_LimitService.FinishLimitValuesForClassC(fs.FormulaMeasurementId);
            }
        }

        [EventSubscription("CloseLimitViewEvent", ThreadOption.UserInterface)]
        public void OnCloseLimitViewEvent(Object sender, DataEventArgs<CloseLimitViewData> eventArgs)
        {
            // The event data is passed straight to the view, which deletes the matching curve
            // limit view.
            View.DeleteCurveLimitView(eventArgs.Data);
        }

        /// <summary>
        /// Event for setting a new average value for limit line
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        [EventSubscription("SetAverageEvent", ThreadOption.UserInterface)]
        public void OnSetAverageEvent(Object sender, DataEventArgs<AvgSetData> eventArgs)
        {
            // Passing true makes UpdateCurveValues clear every line curve and redraw it from the
            // full time slice of the last line container, whether or not the channel changed.
            Boolean forceUpdate = true;
            this.UpdateCurveValues(m_containerLineChart, forceUpdate);
        }

        #endregion

        #region IxDetailedChartViewCallback

        /// <summary>
        /// receive call from chart service for a new chart data (line / instant)
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public Boolean ReceiveChannelData(IxChannelDataContainer container)
        {
            // The normal push path: false means only channels the container marks as changed are
            // redrawn.
            Boolean updateAll = false;
            return UpdateCurveValues(container, updateAll);
        }

        /// <summary>
        /// receive call from chart service for new and changed events
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public Boolean ReceiveEventData(IxEventDataContainer container)
        {
            // events for powerswing
            return UpdatePowerSwingEvents(container);
        }

        /// <summary>
        /// receive call from chart service. if the context is changed
        /// </summary>
        /// <param name="realtime"></param>
        public void ContextChanged(Boolean realtime)
        {
            // The flag is inverted. Realtime true hides the time marker and disables the context
            // menu entry, and offline shows both. This matches the !Online rule used in
            // OnViewReady.
            Boolean currentTimeFlag = !realtime;
            SetCurrentContext(currentTimeFlag);
        }

        /// <summary>
        /// receive call from chart service. if the selection is changed
        /// </summary>
        /// <param name="timerange"></param>
        public void SelectionMoved(KeyValuePair<Double, Double> timerange)
        {
            // SelectionMoved, CurrentLocatorMoved and UpdateChartLimits are the interface entry
            // points for the same private handlers that M_ChartService registers as service
            // callbacks.
            UpdateTimeRange(timerange);
        }

        /// <summary>
        /// receive call from chart service. if the CurrentLocator moved.
        /// </summary>
        /// <param name="timestamp"></param>
        public void CurrentLocatorMoved(Double timestamp)
        {
            UpdateCurrentTime(timestamp);
        }

        public void UpdateChartLimits(List<Siemens.Energy.Siguard.UI.SSIManagedLibrary.NewLimitData> limitDataList)
        {
            UpdateChartLimit(limitDataList);
        }

        /// <summary>
        /// delete all curv and limit views. relaease all charts. switch into offline.
        /// </summary>
        public void ReleaseCharts()
        {
            this.View.DeleteAllCharts();
        }

        public DetChartView DetailedChartViewFavorites { get { return this.View.FavoriteSettings; } }

        public void RefPhasorChanged()
        {
            this.View.ResetPhasorTrail();
        }

        public void DisableSaveLimits(Boolean state)
        {
            // The flag is inverted: a true state disables the finish-limits button.
            this.View.FinishLimitButtonEnabled(!state);
        }

        /// <summary>
        /// Get the measurement class for a given measurement ID.
        /// 
        /// Return <see cref="eChannelDataClass.VOID"/> if measurement not found.
        /// </summary>
        /// <param name="measId"></param>
        /// <returns></returns>
        public eChannelDataClass GetMeasurementClass(Int64 measId)
        {
            return View.GetMeasurementClass(measId);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the measurement id from the cell at index 2 as a string, parsed with the invariant
        /// culture, and looks it up among all chart measurements. It returns null when the drag
        /// carries no grid cells or the id is unknown. SingleOrDefault throws if two measurements
        /// share the id, and a non-numeric cell makes Int64.Parse throw.
        /// </summary>
        internal ListViewItem DetermineAlarmEventListItem(DragEventArgs e)
        {
            ListViewItem viewItem = null;

            if (e.Data.GetDataPresent(typeof(DataGridViewCellCollection)))
            {
                // A DataGridViewCellCollection is transformed as a drag item.
                // Being the presenter of the DataGridView where the drag starts, it can finish the transformation of the item,
                // so the views don't need to know about the domain (presenter) data type (e.g. ListViewItem with Tag Object) use.
                DataGridViewCellCollection dataGridViewItem = (DataGridViewCellCollection)e.Data.GetData(typeof(DataGridViewCellCollection));
                viewItem = new ListViewItem();
                Int64 measurementId = Int64.Parse((String)dataGridViewItem[2].Value, this.m_CultureInfo);

                List<IChartMeasurement> measurementList = m_ChartService.GetAllMeasurement();
                IChartMeasurement chartMeasurement = measurementList.SingleOrDefault(m => m.ID == measurementId);

                if (chartMeasurement == null)
                {
                    return null;
                }

                // The tag carries the measurement id and unit type id the view needs to chart the
                // item. The item name holds the measurement class, and the two sub-items hold the
                // channel type text and the unit.
                ListViewItemTagData tagData = new ListViewItemTagData(measurementId, chartMeasurement.UnitType.Id);

                viewItem.Name = chartMeasurement.Class.ToString();
                viewItem.Tag = tagData;
                viewItem.Text = chartMeasurement.Name;

                viewItem.SubItems.Add(ChannelTypeText.Of(chartMeasurement.ChannelType));
                viewItem.SubItems.Add(chartMeasurement.UnitType.Unit.ToString());
            }
            return viewItem;
        }

        /// <summary>
        /// Builds one list view item per measurement in the dragged tree node's tag, looked up
        /// among application results and always marked CLASS_B. It returns null if the data holds
        /// no TreeNode, if the tag is null, or if any single measurement id is not found, so one
        /// unknown id discards the items already built.
        /// </summary>
        internal ListViewItem[] DeterminePSRTreeViewItem(DragEventArgs e)
        {
            List<ListViewItem> viewItemList = new List<ListViewItem>();
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                // A TreeNode is transformed as a drag item.
                // Being the presenter of the TreeView where the drag starts, it can finish the transformation of the item,
                // so the views don't need to know about the domain (presenter) data type (e.g. ListViewItem with Tag Object) use.
                TreeNode treeNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                // A direct cast: a Tag of another type throws here rather than returning null.
                TreeNodeTagData tagData = (TreeNodeTagData)treeNode.Tag;
                if (tagData == null)
                {
                    return null;
                }
                List<IChartMeasurement> measurementList = this.m_ChartService.GetAllAppResult();

                foreach (MeasurementTagData measTagData in tagData.Measurements)
                {
                    IChartMeasurement chartMeasurement = measurementList.SingleOrDefault(m => m.ID == measTagData.MeasurementId);

                    if (chartMeasurement == null)
                    {
                        return null;
                    }
                    ListViewItemTagData measTag = new ListViewItemTagData(measTagData.MeasurementId, chartMeasurement.UnitType.Id);

                    ListViewItem viewItem = new ListViewItem();
                    viewItem.Name = eChannelDataClass.CLASS_B.ToString();
                    viewItem.Tag = measTag;
                    viewItem.Text = chartMeasurement.Name;

                    viewItem.SubItems.Add(ChannelTypeText.Of(chartMeasurement.ChannelType));
                    viewItem.SubItems.Add(chartMeasurement.UnitType.Unit.ToString());
                    viewItemList.Add(viewItem);
                }
                return viewItemList.ToArray();
            }
            return null;
        }

        internal ListViewItem DeterminePSRChartItem(DragEventArgs e)
        {
            ListViewItem viewItem = null;

            if (e.Data.GetDataPresent(typeof(Label)))
            {
                // A Label could be transformed as a drag item.
                // Being the presenter of the Label where the drag starts, it can finish the transformation of the item,

                Label label = (Label)e.Data.GetData(typeof(Label));

                // Only the label named PSROverviewChart can be dropped. Any other label returns
                // null.
                if ("PSROverviewChart" != label.Name)
                {
                    return null;
                }

                viewItem = new ListViewItem();
                // the tag defines a viewbale line or a powerswingoverview as drag and drop item
                // this presenter knows the viewable items of the view. so he creates the viewItem for the view
                // so its possible not to send the chart view a tagData object
                ListViewItemTagData tagData = new ListViewItemTagData(0, 0);

                viewItem.Name = ChartPanelType.PowerSwingChart.ToString();
                viewItem.Tag = tagData;
                viewItem.Text = "Power swing overview";

                viewItem.SubItems.Add(ChannelTypeText.Of(eChannelDataType.Swing));
            }
            return viewItem;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method updatesall curve values with given last Update values from chart service. Initialization continues if all values are imported,
        /// otherwise the initialization are continued. The initializationm is still to do, if the timesrange of the chart selector has been changed
        /// so the request isn't the same as in the detailed view.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="updateAll"></param>
        /// <returns>true if initialization is finished, otherwise false</returns>
        private Boolean UpdateCurveValues(IxChannelDataContainer container, Boolean updateAll)
        {
            Boolean result = false;

            // The provider name decides the branch. A container from any other provider updates
            // nothing but still triggers RefreshCharts. The returned flag holds the result of the
            // most recent view update call, with the power swing result OR-ed in.
            if ("LineChartProvider" == container.ChannelDataProviderName)
            {
                m_containerLineChart = container;

                foreach (Int64 id in this.View.LineChannelIds)
                {
                    IDictionary<Double, IxChannelData> data = null;

                    // There are three cases per line channel. A changed channel marked update-all,
                    // or not marked update-right, gets a cleared curve and the full time slice. A
                    // changed channel marked update-right gets only the slice of the last update
                    // appended. With updateAll every channel is cleared and redrawn. Unchanged
                    // channels leave data null and are not touched.
                    if (!updateAll && m_containerLineChart.ChannelChanged(id))
                    {
                        if (m_containerLineChart.ChannelUpdateAll(id) || (!m_containerLineChart.ChannelUpdateRight(id)))
                        {
                            data = container.dTimeSlice(id);
                            this.View.ClearCurve(id);
                        }
                        else
                        {
                            data = m_containerLineChart.LastUpdate().dTimeSlice(id);
                        }
                    }
                    else if (updateAll)
                    {
                        data = container.dTimeSlice(id);
                        this.View.ClearCurve(id);
                    }

                    if (data != null && data.Count > 0)
                    {
                        result = this.View.UpdateLineChart(id, data.Values.ToList());
                    }
                }
            }
            else if ("InstantChartProvider" == container.ChannelDataProviderName)
            {
                m_containerInstantChart = container;

                foreach (Int64 id in this.View.PhasorChannelIds)
                {
                    // Only changed phasor channels are redrawn. Update-right sends only the last
                    // update's slice, and anything else sends the full slice. The cycle time is
                    // divided by 10,000,000 to put it in the same unit as the Double timestamps,
                    // and false marks this as a push rather than a time marker move.
                    if (m_containerInstantChart.ChannelChanged(id))
                    {
                        IDictionary<Double, IxChannelData> data = null;

                        if (m_containerInstantChart.ChannelUpdateRight(id))
                        {
                            data = m_containerInstantChart.LastUpdate().dTimeSlice(id);
                        }
                        else
                        {
                            data = m_containerInstantChart.dTimeSlice(id);
                        }
                        if (data != null && data.Count > 0)
                        {
                            result = this.View.UpdatePhasorChart(id, data.Values.ToList()
                                , m_ChartService.LastTimestamp, m_containerInstantChart.CycleTime / 10000000.0, false);
                        }
                    }
                }

                foreach (Int64 id in View.NoseCurveIds)
                {
                    // Every nose curve is recomputed on each instant push, whether or not its
                    // channels changed. The evaluation time is the last timestamp online and the
                    // time marker position offline.
                    Double timerMarkerTimestamp;

                    if (m_ChartService.Online)
                    {
                        timerMarkerTimestamp = m_ChartService.LastTimestamp;
                    }
                    else
                    {
                        timerMarkerTimestamp = m_ChartService.TimemarkerPosition;
                    }

                    this.noseCurveValuesDispatcher(id, this.noseCurveMeasurementValues(id, timerMarkerTimestamp));
                }

                // Power swing rows are recomputed only if the view shows a power swing chart, at
                // least one frequency or damping ratio channel changed, and values are taken from
                // channels. The frequency ids are checked first, and the damping ids only when no
                // frequency channel changed.
                if (this.View.PowerSwingIds.Count != 0)
                {
                    Boolean powerSwingDataChanged = false;
                    foreach (Int64 measid in this.m_PowerSwingChannelIdList.FrequencyIdList.Values)
                    {
                        if (m_containerInstantChart.ChannelChanged(measid))
                        {
                            powerSwingDataChanged = true;
                            break;
                        }
                    }
                    if (!powerSwingDataChanged)
                    {
                        foreach (Int64 measid in this.m_PowerSwingChannelIdList.DampingRatioIdList.Values)
                        {
                            if (m_containerInstantChart.ChannelChanged(measid))
                            {
                                powerSwingDataChanged = true;
                                break;
                            }
                        }
                    }
                    if (powerSwingDataChanged && DefaultChartSettings.PsrDataCalculation == PsrDataCalcMode.GetDataFromChannelsAndEvents)
                    {
                        result = UpdatePowerSwingData() || result;
                    }
                }
            }
           
                // Runs once per call, after all curves of the container have been passed to the
                // view.
                base.View.RefreshCharts();

                return result;
            }

        /// <summary>
        /// Callback function for time range.
        /// </summary>
        /// <param name="RangeValues"></param>
        private void UpdateTimeRange(KeyValuePair<Double, Double> RangeValues)
        {
            // The pair's key is the lower bound of the axis and its value the upper bound.
            Double min = RangeValues.Key;
            Double max = RangeValues.Value;

            this.View.UpdateXAxis(min, max);
        }

        /// <summary>
        /// Callback function for time context (online/offline).
        /// </summary>
        /// <param name="currentTimeFlag"></param>
        private void SetCurrentContext(Boolean currentTimeFlag)
        {
            // The same flag drives the time marker and the context menu entry, so the two are
            // always shown or hidden together.
            this.View.SetTimeMarker(currentTimeFlag);
            this.View.EnableContextMenuEntry(currentTimeFlag);
        }

        /// <summary>
        /// Callback function for current time.
        /// </summary>
        /// <param name="currentTime"></param>
        private void UpdateCurrentTime(Double currentTime)
        {
            // The marker moves in every context. Offline, the phasors are redrawn from the full
            // slice of the last instant container at the new time, with true marking a marker
            // move, and the nose curves are recomputed for that time. An InvalidOperationException
            // from these updates is caught and not rethrown.
            this.View.UpdateTimeMarker(currentTime);
            if ((!m_ChartService.Online) && (m_containerInstantChart != null))
            {
                try
                {
                    foreach (Int64 id in View.PhasorChannelIds)
                    {
                        IDictionary<Double, IxChannelData> data = m_containerInstantChart.dTimeSlice(id);
                        if (data != null && data.Count > 0)
                        {
                            this.View.UpdatePhasorChart(id, data.Values.ToList()
                                , currentTime, m_containerInstantChart.CycleTime / 10000000.0, true);
                        }
                    }

                    foreach (Int64 id in this.View.NoseCurveIds)
                    {
                        this.noseCurveValuesDispatcher(id, this.noseCurveMeasurementValues(id, currentTime));
                    }
                }
                catch (InvalidOperationException e)
                {
                    Trace.Assert(true, m_ClassName + "UpdateCurrentTime: Invalid Operation.", e.Message);
                }
            }
        }

       

        /// <summary>
        /// Callback function for limit lines.
        /// </summary>
        /// <param name="limitDataList"></param>
        private void UpdateChartLimit(List<Siemens.Energy.Siguard.UI.SSIManagedLibrary.NewLimitData> limitDataList)
        {
            foreach (Siemens.Energy.Siguard.UI.SSIManagedLibrary.NewLimitData changedLine in limitDataList)
            {
                // A line is drawn when its state changed, or when its value changed while its new
                // state is true. Example: a value change on a line whose new state is false, with
                // no state change, is not drawn.
                if (changedLine.StateChanged == true || (changedLine.ValueChanged == true && changedLine.NewState == true))
                {
                    View.DrawLimitLine(changedLine);
                }
            }
        }

        /// <summary>
        /// Callback function for measurements.
        /// </summary>
        /// <returns></returns>
        private List<IChartMeasurement> GetMeasurements()
        {
            // GetMeasurements, GetStatistics, GetAppResults, GetFormula and GetNoseCurve are the
            // delegates handed to the view in OnViewSet. Each passes straight through to the
            // matching chart service call.
            return m_ChartService.GetAllMeasurement();
        }

        /// <summary>
        /// Callback function for statistics.
        /// </summary>
        /// <returns></returns>
        private List<IChartMeasurement> GetStatistics()
        {
            return m_ChartService.GetAllStatistic();
        }

        /// <summary>
        /// Callback function for application result measurements.
        /// </summary>
        /// <returns></returns>
        private List<IChartMeasurement> GetAppResults()
        {
            return m_ChartService.GetAllAppResult();
        }

        /// <summary>
        /// Callback function, returns formula data for a given formula ID.
        /// </summary>
        /// <param name="funcId"></param>
        /// <returns></returns>
        private IxFunctionData GetFormula(Int32 funcId)
        {
            return m_ChartService.GetFormulaData(funcId);
        }

        /// <summary>
        /// Callback function, set and return formula measurement ID from form to chart service 
        /// </summary>
        /// <param name="fs"></param>
        private Int64 SetFormulaMeasurementData(FormulaSignalTable fs)
        {
            // The chart service returns the id for the formula measurement built from name, unit,
            // function and parameters. The save event later passes fs.FormulaMeasurementId back to
            // SaveFormulaMeasurement.
            return m_ChartService.GetFormulaMeasurementId(fs.MeasurementName, fs.UnitId, fs.FuncId, fs.ParameterList);
        }

        /// <summary>
        /// Callback function, check if the name of the formula is already existing.
        /// </summary>
        /// <param name="name"></param>
        private Int64 GetFormulaNameValid(String name)
        {
            // The Int64 result of CheckFormulaName is returned to the view unchanged.
            return m_ChartService.CheckFormulaName(name);
        }

        /// <summary>
        /// Callback function, remove the name of a formula if the call to calculate it expires. 
        /// </summary>
        /// <param name="name"></param>       
        private void ReleaseFormulaName(String name)
        {
            m_ChartService.ReleaseFormulaName(name);
        }

        /// <summary>
        /// Callback function for nose curve
        /// </summary>
        /// <param name="noseCurveId"></param>
        /// <returns></returns>
        private INoseCurve GetNoseCurve(Int64 noseCurveId)
        {
            return m_ChartService.GetNoseCurveData(noseCurveId);
        }

        /// <summary>
        /// Callback function, send limit lines to the detailed chart view for measurement 
        /// </summary>
        /// <param name="measId"></param>
        private LimitTable GetLimitLines(Int64 measId)
        {
            // Returns the first curve limit whose MeasId matches. Without a limit service, or with
            // no match, a new empty LimitTable is returned instead of null, so the view always
            // gets an object.
            List<LimitTable> limitList;
            LimitTable limit;
           
                if (m_LimitService != null)
                {
                    limitList = m_LimitService.CurveLimitList;
                    
                    foreach (LimitTable lim in limitList)
                    {
                        if (measId == lim.MeasId)
                        {
                            limit = lim;
                            return limit;
                        }                    
                    }                
                }

                return new LimitTable();            
        }


        private void noseCurveValuesDispatcher(Int64 ncid, NoseCurveData noseCurveValues)
        {
            if (noseCurveValues != null)
            {
                Double[,] noseCurveTable = noseCurveValues.CurveValuePairs;
                Double opPointX = noseCurveValues.OperationalPower.Value;
                Double opPointY = noseCurveValues.OperationalVoltage.Value;

                // Bad operational power quality clears the curve. OK draws it valid; any other
                // quality draws it with invalid marks.
                if (eChannelDataQualityEnum.PMU_ERROR == noseCurveValues.OperationalPower.Quality)
                {
                    View.ClearCurve(ncid);
                    return;
                }

                if (eChannelDataQualityEnum.NO_ERROR == noseCurveValues.OperationalPower.Quality)
                {
                    View.UpdateNoseCurve(ncid, noseCurveTable, false);
                    View.UpdateOperationPoint(ncid, opPointX, opPointY);
                }
                else
                {
                    View.UpdateNoseCurve(ncid, noseCurveTable, true);
                    View.UpdateOperationPoint(ncid, opPointX, opPointY);
                }
            }
            else
            {
                View.ClearCurve(ncid);
            }
        }
        private Boolean UpdatePowerSwingEvents(IxEventDataContainer eventContainer)
        {
            try
            {
                // With no power swing chart in the view the queue is emptied, so no stale events
                // are drawn if a swing curve is added later. Online, a container equal to the
                // stored snapshot means nothing changed and nothing is sent.
                if (this.View.PowerSwingIds.Count == 0)
                {
                    this.m_eventQueue.Clear();
                    return false;
                }

                if (m_ChartService.Online && eventContainer.EqualContainer(m_containerPsrChart))
                {
                    return false;
                }

                // get the differences between the new event list and the event list already sent to the chart view
                IxEventDataContainer eventData = eventContainer.Delta(m_containerPsrChart).Clone();

                // The snapshot is replaced before queuing, so the next call diffs against this
                // container. The cast requires Clone to return an EventDataContainer; any other
                // exception reaches the general catch below and is rethrown.
                m_containerPsrChart = (EventDataContainer)eventContainer.Clone();
                // add appearing events to the next add queue to send
                if (eventData.Events().Count > 0 && eventData.MaxTime > 0)
                {
                    // Events that Delta reports against the old snapshot are queued with the flag
                    // false. An entry is skipped when one with the same ElementId, Time and
                    // Incidence is already queued with the flag false, so repeated containers do
                    // not duplicate it.
                    foreach (List<IxEventData> eventListData in eventData.Events().Values)
                    {
                        foreach (IxEventData data in eventListData)
                        {
                            Boolean breakFlag = false;
                            foreach (EventQueueData queuedData in this.m_eventQueue)
                            {
                                if (queuedData.EventData.ElementId == data.ElementId
                                && queuedData.EventData.Time == data.Time
                                && queuedData.EventData.Incidence == data.Incidence
                                && queuedData.Appearing == false)
                                {
                                    breakFlag = true;
                                    break;
                                }
                            }
                            if (!breakFlag)
                            {
                                this.m_eventQueue.Add(new EventQueueData(data, false));
                                Debug.WriteLine("addDict Id = " + data.ElementId
                                + " Time(Nano) = " + data.Time
                                + "Nano =" + data.Time
                                + " InSec=" + SiguardTimeConverter.UtcDoubleFromUtcTicks(data.Time)
                                + " Type= " + data.Incidence
                                + " Size = " + this.m_eventQueue.Count);
                            }
                        }
                    }
                }

                // add disappering events to the current clear queue to send
                if (m_containerPsrChart.Events().Count > 0 && m_containerPsrChart.MaxTime > 0)
                {
                    // Every event of the new snapshot is queued with the flag true, using the same
                    // duplicate rule applied to true-flagged entries. The MaxTime > 0 guard skips
                    // containers that have no valid time range.
                    foreach (List<IxEventData> eventListData in m_containerPsrChart.Events().Values)
                    {
                        foreach (IxEventData data in eventListData)
                        {
                            Boolean breakFlag = false;
                            foreach (EventQueueData queuedData in this.m_eventQueue)
                            {
                                if (queuedData.EventData.ElementId == data.ElementId
                                && queuedData.EventData.Time == data.Time
                                && queuedData.EventData.Incidence == data.Incidence
                                && queuedData.Appearing == true)
                                {
                                    breakFlag = true;
                                    break;
                                }
                            }
                            if (!breakFlag)
                            {
                                this.m_eventQueue.Add(new EventQueueData(data, true));
                                Debug.WriteLine("comp o Id = " + data.ElementId
                                + " Time(Nano) = " + data.Time
                                + "  InSec=" + SiguardTimeConverter.UtcDoubleFromUtcTicks(data.Time)
                                + " Type= " + data.Incidence
                                + " Size = " + this.m_eventQueue.Count);
                            }
                        }
                    }
                }

                // send the queue
                if (m_eventQueue.Count > 0)
                {
                    return this.HandlePsrEvents(m_eventQueue);
                }

                return false;
            }
            catch (KeyNotFoundException e)
            {
                Trace.Assert(true, e.Message, "Exception during evaluation of PSR alarms.");
                return false;
            }
            catch (Exception e)
            {
                Trace.Assert(false, e.Message);
                throw new Exception(e.Message, e.InnerException);
            }
        }

        private Boolean UpdatePowerSwingData()
        {
            try
            {
                // Re-evaluates the queued events against new instant data. It only runs when
                // events are queued and the instant container has a positive MaxTime, so empty
                // instant data never produces rows.
                if (m_eventQueue.Count > 0 && m_containerInstantChart.MaxTime > 0)
                {
                    return this.HandlePsrEvents(m_eventQueue);
                }

                return false;
            }

            catch (Exception e)
            {
                Trace.Assert(false, e.Message);
                throw new Exception(e.Message, e.InnerException);
            }
        }

        private Boolean HandlePsrEvents(EventQueue eventQueue)
        {
            try
            {
                // This value is passed unchanged to View.UpdatePowerSwing.
                Int64 time = -2;

                List<PowerSwingChartData> chartData = new List<PowerSwingChartData>();

                if (eventQueue.Count > 0)
                {
                    EventQueue disappearedEvents = new EventQueue();
                    // Error incidences are removed from the shared queue first, so they produce no
                    // row at all. Both callers pass m_eventQueue, so this filtering persists
                    // across calls.
                    eventQueue.RemoveAll(ContainsErrorEvent);

                    foreach (EventQueueData eData in eventQueue)
                    {
                        // Each entry flagged false becomes an Idle row with zero values and
                        // DATA_INVALID_ERROR quality, and it is collected as a cleared alarm.
                        if (eData.Appearing == false)
                        {
                            disappearedEvents.Add(eData);
                            chartData.Add(new PowerSwingChartData(eData.EventData.ElementId, eData.EventData.ElementName, PSREventType.Idle, 0, 0, eChannelDataQualityEnum.DATA_INVALID_ERROR));
                        }
                    }

                    // m_clearedAlarms must be set before RemoveAll, because ContainsClearedAlarms
                    // reads it. The removal drops every false-flagged entry, matched as the same
                    // object, and every true-flagged entry sharing its ElementId, Time and
                    // Incidence. Only true-flagged entries remain to produce value rows below.
                    this.m_clearedAlarms = disappearedEvents;
                    eventQueue.RemoveAll(ContainsClearedAlarms);

                    foreach (EventQueueData eData in eventQueue)
                    {
                        IxEventData currentEventData = eData.EventData;

                        Double freq = 0;
                        Double dampRatio = 0;
                        
                        // Quality starts at DATA_INVALID_ERROR, and GetSumError can only keep it
                        // or move it to a numerically larger value. In GetDataFromEvents mode it
                        // stays DATA_INVALID_ERROR. In any other mode frequency and damping ratio
                        // stay 0.
                        eChannelDataQualityEnum quality = eChannelDataQualityEnum.DATA_INVALID_ERROR;
                       

                        if (DefaultChartSettings.PsrDataCalculation == PsrDataCalcMode.GetDataFromChannelsAndEvents)
                        {
                            Double timemarkerTimestamp;
                            if (m_ChartService.Online)
                            {
                                timemarkerTimestamp = m_ChartService.LastTimestamp;
                            }
                            else
                            {
                                timemarkerTimestamp = m_ChartService.TimemarkerPosition;
                            }

                            // The evaluation time is the last timestamp online and the time marker
                            // offline, converted to ticks so it can be compared with event times
                            // and channel keys.
                            Int64 timemarker = SiguardTimeConverter.UtcTickFromUtcDouble(timemarkerTimestamp);

                            // An event later than the evaluation time has not happened yet at that
                            // point, so it is drawn with PMU_ERROR quality.
                            if (currentEventData.Time <= timemarker)
                            {
                                Int64 lastValidTimestamp_Frequency = 0;
                                // The element needs a frequency channel. Its latest non-filler
                                // sample at or before the marker must lie within the cycle time
                                // plus a fixed allowance of the marker, or the row gets PMU_ERROR.
                                if (this.m_PowerSwingChannelIdList.FrequencyIdList.ContainsKey(currentEventData.ElementId))
                                {
                                    lastValidTimestamp_Frequency = GetLastValidTimestamp(timemarker, m_containerInstantChart.TimeSlice(this.m_PowerSwingChannelIdList.FrequencyIdList[currentEventData.ElementId]));
                                    if (Math.Abs(lastValidTimestamp_Frequency - timemarker) <= m_containerInstantChart.CycleTime + 20000000)
                                    {
                                        IxChannelData ch_freq = m_containerInstantChart.TimeSlice(this.m_PowerSwingChannelIdList.FrequencyIdList[currentEventData.ElementId])[lastValidTimestamp_Frequency];
                                        // When the sample holds a min/max range, the maximum is
                                        // used; otherwise the single value is used. The damping
                                        // ratio below follows the same rule.
                                        if (ch_freq.MinValue != ch_freq.MaxValue)
                                        {
                                            freq = ch_freq.MaxValue;
                                        }
                                        else
                                        {
                                            freq = ch_freq.Value;
                                        }
                                        quality = GetSumError(quality, ch_freq.Quality);
                                    }
                                    else
                                    {
                                        quality = eChannelDataQualityEnum.PMU_ERROR;
                                    }
                                }
                                else
                                {
                                    quality = eChannelDataQualityEnum.PMU_ERROR;
                                }
                                // The damping ratio is read only after the frequency succeeded. A
                                // frequency timestamp of 0 means no valid sample was found. The
                                // damping sample must carry exactly the same timestamp as the
                                // frequency sample; a missing channel or a different timestamp
                                // gives PMU_ERROR.
                                if (quality != eChannelDataQualityEnum.PMU_ERROR)
                                {
                                    Int64 lastValidTimestamp_Ratio = 0;
                                    if (lastValidTimestamp_Frequency != 0 && this.m_PowerSwingChannelIdList.DampingRatioIdList.ContainsKey(currentEventData.ElementId))
                                    {
                                        lastValidTimestamp_Ratio
                                            = GetLastValidTimestamp(timemarker, m_containerInstantChart.TimeSlice(this.m_PowerSwingChannelIdList.DampingRatioIdList[currentEventData.ElementId]));
                                        if (lastValidTimestamp_Ratio == lastValidTimestamp_Frequency)
                                        {
                                            IxChannelData ch_dampRatio = m_containerInstantChart.TimeSlice(this.m_PowerSwingChannelIdList.DampingRatioIdList[currentEventData.ElementId])[lastValidTimestamp_Ratio];
                                            if (ch_dampRatio.MinValue != ch_dampRatio.MaxValue)
                                            {
                                                dampRatio = ch_dampRatio.MaxValue;
                                            }
                                            else
                                            {
                                                dampRatio = ch_dampRatio.Value;
                                            }
                                            quality = GetSumError(quality, ch_dampRatio.Quality);
                                        }
                                        else
                                        {
                                            quality = eChannelDataQualityEnum.PMU_ERROR;
                                        }
                                    }
                                    else
                                    {
                                        quality = eChannelDataQualityEnum.PMU_ERROR;
                                    }
                                }
                            }
                            else
                            {
                                quality = eChannelDataQualityEnum.PMU_ERROR;
                            }
                        }
                        else if (DefaultChartSettings.PsrDataCalculation == PsrDataCalcMode.GetDataFromEvents)
                        {
                            // In event mode both numbers come from the event's message text
                            // instead of channel samples.
                            EvaluateMessageString(currentEventData.Message, ref freq, ref dampRatio);
                        }

                        // Example: a frequency of 0.5 and a damping ratio of 0.1 give 2π × 0.1 ×
                        // 0.5 ≈ 0.314. Rows with PMU_ERROR keep the values reached so far, often
                        // 0.
                        Double rawValue = (2d * Math.PI) * dampRatio * freq;
                        PSREventType type = GetEventType(currentEventData.Incidence);

                        chartData.Add(new PowerSwingChartData(currentEventData.ElementId, currentEventData.ElementName, type, rawValue, freq, quality));
                    }

                    // The view is called only when rows exist, and its result becomes the return
                    // value. Otherwise false is returned.
                    if (chartData.Count > 0)
                    {
                        return this.View.UpdatePowerSwing(time, chartData);
                    }
                }
                return false;
            }
            catch (InvalidOperationException e)
            {
                // An InvalidOperationException is logged as a warning and the update reports
                // false. Other exception types are not caught here.
                ErrorInfoLog.LogException(e, TraceEventType.Warning);
                return false;
            }
        }

        /// <summary>
        /// Takes the text after the first '~' and splits it on '|'. Part 0 is the frequency and
        /// part 2 the damping ratio; part 1 is not used. Example: "x~0.5|a|0.1" gives 0.5 and 0.1.
        /// Without '~' both ref values keep what the caller passed. Fewer than three parts make the
        /// index throw, and non-numeric parts make Double.Parse throw.
        /// </summary>
        private void EvaluateMessageString(String message, ref Double freq, ref Double dampRatio)
        {
            String measString = String.Empty;

            if (message.Contains('~'))
            {
                measString = message.Remove(0, message.IndexOf('~') + 1);
                String[] measParts = measString.Split(new Char[] { '|' });
                freq = Double.Parse(measParts[0], m_CultureInfo);
                dampRatio = Double.Parse(measParts[2], m_CultureInfo);
            }
        }

        private NoseCurveData noseCurveMeasurementValues(Int64 ncid, Double currentTime)
        {
            List<IxChannelData> noseChannelValues = new List<IxChannelData>();

            Int64 timemarker = SiguardTimeConverter.UtcTickFromUtcDouble(currentTime);
            // NextBestTime returning 0 means no sample was found. The lookup is then retried once,
            // one cycle time later, and currentTime keeps the advanced value for the distance
            // check below.
            Int64 nextTime = m_containerInstantChart.NextBestTime(timemarker);
            if (0 == nextTime)
            {
                currentTime += m_containerInstantChart.CycleTime / 10000000.0;
                timemarker = SiguardTimeConverter.UtcTickFromUtcDouble(currentTime);
                nextTime = m_containerInstantChart.NextBestTime(timemarker);
            }

            if (0 != nextTime)
            {
                Double nextTimeDouble = SiguardTimeConverter.UtcDoubleFromUtcTicks(nextTime);
                // The found sample must be within one cycle time plus 2.0 of the evaluation time,
                // or null is returned. Example: with a 0.02 cycle and time 100.0, a sample at
                // 101.5 is accepted (1.5 ≤ 2.02) and one at 102.5 is rejected.
                if (Math.Abs(nextTimeDouble - currentTime) <= m_containerInstantChart.CycleTime / 10000000.0 + 2.0)
                {
                    foreach (Int64 measurementId in m_ChartService.GetNoseCurveChannelIdList(ncid))
                    {
                        if (m_containerInstantChart != null)
                        {
                            // One value per nose curve channel, all read at the same sample time,
                            // so the algorithm gets a consistent set of inputs.
                            noseChannelValues.Add(m_containerInstantChart.Value(measurementId, nextTime));
                        }
                    }

                    // A result is produced only when the channel count matches the curve type: 4
                    // channels for NC_2PMU, 2 for NC_1PMU. Any other combination returns null.
                    if (4 == noseChannelValues.Count & eNoseCurveType.NC_2PMU == m_ChartService.GetNoseCurveData(ncid).NoseCurveType)
                    {
                        return m_ChartService.GetNoseCurveResult(noseChannelValues);
                    }
                    else if (2 == noseChannelValues.Count & eNoseCurveType.NC_1PMU == m_ChartService.GetNoseCurveData(ncid).NoseCurveType)
                    {
                        // A one-PMU curve additionally needs the curve's parameter list for the
                        // result calculation. The two-PMU call gets the channel values only.
                        List<Double> noseCurveParams = m_ChartService.GetNoseCurveParamList(ncid);
                        return m_ChartService.GetNoseCurveResult(noseChannelValues, noseCurveParams);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get the parameters for the nose curve algorithm
        /// </summary>
        /// <param name="parList"></param>
        /// <returns></returns>
        private List<ParamData> GetParameterMeasurementList(List<KeyValuePair<Int32, ParamData>> parList)
        {
            // Keys are 1-based positions. The list is pre-filled with one empty entry per pair,
            // and each pair's fields are copied to index Key − 1. Example: keys 2 and 1 put the
            // key-1 parameter at index 0. A key outside 1..Count makes the indexer throw, and a
            // duplicate key overwrites an entry and leaves another one empty.
            List<ParamData> params_MeasurementList = new List<ParamData>();

            // init
            for (Int32 i = 0; i < parList.Count; i++)
            {
                params_MeasurementList.Add(new ParamData());
            }

            foreach (KeyValuePair<Int32, ParamData> pa in parList)
            {
                params_MeasurementList[pa.Key - 1].ParamType = pa.Value.ParamType;
                params_MeasurementList[pa.Key - 1].ParamMeasID = pa.Value.ParamMeasID;
                params_MeasurementList[pa.Key - 1].ParamAnalogConstant = pa.Value.ParamAnalogConstant;
                params_MeasurementList[pa.Key - 1].ParamDigitalConstant = pa.Value.ParamDigitalConstant;
                params_MeasurementList[pa.Key - 1].ParamMagnitudeConstant = pa.Value.ParamMagnitudeConstant;
                params_MeasurementList[pa.Key - 1].ParamAngleConstant = pa.Value.ParamAngleConstant;
                params_MeasurementList[pa.Key - 1].ParamFactor = pa.Value.ParamFactor;
            }
            return params_MeasurementList;
        }

        /// <summary>
        /// Looks up in a unitList for the String of the unit of a measurement
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private String GetUnitName(Int32 id)
        {
            // A linear search of the unit list cached in ViewInitializer. It returns an empty
            // string for an unknown id, and always does if the list was never loaded.
            foreach (IUnitType unit in unitList)
            {
                if (id == unit.Id)
                {
                    return unit.Unit;
                }
            }
            return String.Empty;
        }

        private Boolean ContainsErrorEvent(EventQueueData eventQueueData)
        {
            // Predicate for RemoveAll in HandlePsrEvents: ePSRStopOnError and ePSRError entries
            // are dropped before any row is built.
            if (eventQueueData.EventData.Incidence == eEventIncidence.ePSRStopOnError
                || eventQueueData.EventData.Incidence == eEventIncidence.ePSRError)
            {
                return true;
            }
            return false;
        }

        private Boolean ContainsClearedAlarms(EventQueueData eventQueueData)
        {
            // && binds tighter than ||, so an entry matches when ElementId, Time and Incidence all
            // equal those of a cleared entry, or when it is the very same object.
            foreach (EventQueueData qData in this.m_clearedAlarms)
            {
                if (eventQueueData.EventData.ElementId == qData.EventData.ElementId
                    && eventQueueData.EventData.Time == qData.EventData.Time
                    && eventQueueData.EventData.Incidence == qData.EventData.Incidence
                    || eventQueueData == qData)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts the eEventIncidence to the PSREventType
        /// </summary>
        /// <param name="incidence"></param>
        /// <returns></returns>
        private PSREventType GetEventType(eEventIncidence incidence)
        {
            // Both error incidences and any unlisted incidence map to Idle. The four power swing
            // levels map one to one.
            switch (incidence)
            {
                case eEventIncidence.ePSRError:
                    return PSREventType.Idle;
                case eEventIncidence.ePSRStopOnError:
                    return PSREventType.Idle;
                case eEventIncidence.ePSRNotifiedPowerSwing:
                    return PSREventType.Notified;
                case eEventIncidence.ePSRDistinctPowerSwing:
                    return PSREventType.Distinct;
                case eEventIncidence.ePSRCriticalPowerSwing:
                    return PSREventType.Critical;
                case eEventIncidence.ePSRUndampedCriticalPowerSwing:
                    return PSREventType.UndampedCritical;
                default:
                    return PSREventType.Idle;
            }
        }

        private eChannelDataQualityEnum GetSumError(eChannelDataQualityEnum quality1, eChannelDataQualityEnum quality2)
        {
            // Dummy filler data counts as DATA_INVALID_ERROR. The enum value with the larger
            // underlying integer then wins, so combining qualities never gives a smaller value
            // than either input after that mapping.
            if (quality1 == eChannelDataQualityEnum.FILLING_DUMMY_DATA)
            {
                quality1 = eChannelDataQualityEnum.DATA_INVALID_ERROR;
            }
            if (quality2 == eChannelDataQualityEnum.FILLING_DUMMY_DATA)
            {
                quality2 = eChannelDataQualityEnum.DATA_INVALID_ERROR;
            }
            return (eChannelDataQualityEnum)Enum.ToObject(typeof(eChannelDataQualityEnum), Math.Max((Int32)quality1, (Int32)quality2));
        }

        private Int64 GetLastValidTimestamp(Int64 time, IDictionary<Int64, IxChannelData> dic)
        {
            // Returns the last key, in the dictionary's enumeration order, that is at or before
            // time and not filler data. For keys enumerated in ascending order this is the latest
            // valid sample. It returns 0 when no key qualifies, which callers treat as none found.
            return dic.Keys.LastOrDefault(elem => elem <= time && dic[elem].Quality != eChannelDataQualityEnum.FILLING_DUMMY_DATA);
        }

        private void UpdateDetailedChartViewSettings(String id)
        {
            // Favorites are looked up by workspace name. The phasor trail setting is applied
            // before the whole favorites object is stored on the view.
            DetChartView favorites = this.m_ChartService.GetDetailedChartViewFavorites(id);

            this.View.SetPhasorTrailDots(favorites.PhasorTrail);
            this.View.FavoriteSettings = favorites;
        }

        #endregion

        /// <summary>
        /// Pairs a PSR event with a flag. HandlePsrEvents turns false-flagged entries into Idle
        /// rows and clears them, while true-flagged entries produce value rows and stay queued.
        /// </summary>
        private class EventQueueData
        {
            private IxEventData _eventData;
            private Boolean _appearing;

            internal EventQueueData(IxEventData eventData, Boolean appearing)
            {
                this._eventData = eventData;
                this._appearing = appearing;
            }

            internal Boolean Appearing
            {
                get { return _appearing; }
                set { _appearing = value; }
            }

            internal IxEventData EventData
            {
                get { return _eventData; }
                set { _eventData = value; }
            }
        }

        /// <summary>
        /// The entries are held in the inherited list itself, which is what enumeration, Count, Add
        /// and RemoveAll operate on.
        /// </summary>
        private class EventQueue : List<EventQueueData>
        {
            #region Private Fields

            private List<EventQueueData> _eventQueue;

            #endregion


            internal EventQueue()
            {
                _eventQueue = new List<EventQueueData>();
            }

            internal EventQueue Clone()
            {
                // Copies each entry into a new EventData with the eight listed event properties
                // and the same flag. Changes to the clone's events do not reach the original
                // entries.
                EventQueue result = new EventQueue();

                foreach (EventQueueData data in this)
                {
                    IxEventData oldEvent = data.EventData;

                    EventData newEvent = new EventData();

                    newEvent.ComputerName = oldEvent.ComputerName;
                    newEvent.ElementId = oldEvent.ElementId;
                    newEvent.ElementName = oldEvent.ElementName;
                    newEvent.ElementType = oldEvent.ElementType;
                    newEvent.Incidence = oldEvent.Incidence;
                    newEvent.Message = oldEvent.Message;
                    newEvent.Time = oldEvent.Time;
                    newEvent.Transition = oldEvent.Transition;

                    EventQueueData newData = new EventQueueData(newEvent, data.Appearing);
                    result.Add(newData);
                }

                return result;
            }
        }
    }
}
