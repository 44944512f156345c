using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.SSIManagedWrapper;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Central access to the PDP server: holds the SSI factory (to the PDP address and port of the
    /// configuration), the channel data providers, the event data provider "MainEventProvider"
    /// and the command facade. It owns the time locator and the online state: the changes the
    /// power system status view asks for go to the providers and out to every view. The providers'
    /// dispatches and all publications run on the thread that created the service (the UI
    /// thread).
    /// </summary>
    public class DPService : IDPService, IxSsiCommandClient, IDisposable
    {
        #region Members

        private static readonly CultureInfo m_Ci = CultureInfo.InvariantCulture;

        private IConfigurationService m_ConfigService;
        private SynchronizationContext m_UIContext;
        private SsiManagedObjectFactory m_Factory;
        private IxSsiCommandFacade m_CommandFacade;
        /// <summary>
        /// The PSS provider comes first: the status bar sets the state of the first channel
        /// provider for the power system status view.
        /// </summary>
        private List<ChannelDataProvider> m_ChannelProviders = new List<ChannelDataProvider>();
        private EventDataProvider m_EventProvider;
        private StatusBar m_StatusBar;
        private List<ChannelInfo> m_Channels;
        /// <summary>
        /// The formulas (class-C channels) by channel id, with their channel information.
        /// </summary>
        private Dictionary<long, KeyValuePair<ChannelInfo, IxFormula>> m_Formulas = new Dictionary<long, KeyValuePair<ChannelInfo, IxFormula>>();
        private HashSet<ChannelDataProvider> m_ReadingProviders = new HashSet<ChannelDataProvider>();
        private LocatorInformation m_CurrentLocator = new LocatorInformation(0, 0, 0, 0, 0);
        private IxTimeSliceInfo m_TimeSlice;
        private int m_PSSResolution;
        private long m_LastTimestamp;

        #endregion

        #region Constructors

        [InjectionConstructor]
        public DPService([ServiceDependency] IConfigurationService configService)
        {
            m_ConfigService = configService;
            m_UIContext = SynchronizationContext.Current;
            ICommonData common = configService.GetCommonData;
            m_Factory = new SsiManagedObjectFactory(common.PdpIpAddress, common.PdpPort);
            m_Channels = ReadChannels();
            m_StatusBar = new StatusBar(this);

            List<ChannelDataProvider> channelProviders = new List<ChannelDataProvider>();
            foreach (string name in new[] { DataProviderNames.PSSDataProvider, DataProviderNames.LineChartProvider, DataProviderNames.InstantChartProvider, DataProviderNames.GeoChannelProvider, "GeoControl" })
            {
                // The power system status view shows the whole range, the charts and the maps the
                // selection between the locators.
                eDataProviderTimeRange range = name == DataProviderNames.PSSDataProvider ? eDataProviderTimeRange.Absolute : eDataProviderTimeRange.Relative;
                ChannelDataProvider provider = new ChannelDataProvider(this, name, m_Factory, m_Channels, range, 0.8, 1.2, common.InstantChartCycleTime, common.MinLineChartCycleTime);
                provider.SetConfigurationData(m_Channels);
                channelProviders.Add(provider);
            }
            EventDataProvider eventProvider = new EventDataProvider(DataProviderNames.MainEventProvider, m_Factory, this, configService);
            eventProvider.SetConfigurationData(m_Channels);
            m_ChannelProviders = channelProviders;
            m_EventProvider = eventProvider;
            foreach (DataProvider provider in GetAllDataProviders())
            {
                provider.StateChanged += delegate { m_StatusBar.ProcessStateChange(); };
            }
            m_CommandFacade = m_Factory.GetCommandFacade(this);
            m_StatusBar.ProcessStateChange();
        }

        #endregion

        #region Events

        [EventPublication("StatusUpdate", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> StatusUpdate;

        [EventPublication("LastTimestamp", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<long>> LastTimestamp;

        [EventPublication("LocatorChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<LocatorInformation>> LocatorChanged;

        [EventPublication("LocatorChangedForChartService", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<LocatorInformation>> LocatorChangedForChartService;

        [EventPublication("SiguardContextChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<bool>> SiguardContextChanged;

        [EventPublication("LoadTimeSlice", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<IxTimeSliceInfo>> TimeSliceLoaded;

        [EventPublication("StopTimeSlice", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<IxTimeSliceInfo>> TimeSliceStopped;

        [EventPublication("SiguardLicenseInvalide", PublicationScope.Global)]
        public event EventHandler<EventArgs> SiguardLicenseInvalide;

        [EventPublication("RestartUI", PublicationScope.Global)]
        public event EventHandler<EventArgs> RestartUI;

        [EventPublication("EventPdpServerState", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<bool>> EventPdpServerState;

        /// <summary>
        /// The power system status view moves the locator; its owner passes it on.
        /// </summary>
        [EventSubscription("PssLocatorChanged", ThreadOption.UserInterface)]
        public void OnPssLocatorChanged(object sender, DataEventArgs<LocatorInformation> e)
        {
            ChangeLocator(e.Data);
        }

        /// <summary>
        /// A chart's time cursor was dragged: the current locator moves, the rest stays.
        /// </summary>
        [EventSubscription("CurrentTimeChangedByChartView", ThreadOption.UserInterface)]
        public void OnCurrentTimeChangedByChartView(object sender, DataEventArgs<LocatorInformation> e)
        {
            LocatorInformation locator = new LocatorInformation(m_CurrentLocator);
            locator.CurrentLocator = e.Data.CurrentLocator;
            locator.MouseUp = e.Data.MouseUp;
            ChangeLocator(locator);
        }

        /// <summary>
        /// "Move locator" of an event list: only the current locator moves.
        /// </summary>
        [EventSubscription("AlarmEventListLocatorChanged", ThreadOption.UserInterface)]
        public void OnAlarmEventListLocatorChanged(object sender, DataEventArgs<LocatorInformation> e)
        {
            LocatorInformation locator = new LocatorInformation(m_CurrentLocator);
            locator.CurrentLocator = e.Data.CurrentLocator;
            locator.MouseUp = true;
            ChangeLocator(locator);
        }

        [EventSubscription("PSSSiguardContextChange", ThreadOption.UserInterface)]
        public void OnPssSiguardContextChange(object sender, DataEventArgs<bool> e)
        {
            ChangeOnline(e.Data);
        }

        [EventSubscription("PssResolutionChanged", ThreadOption.UserInterface)]
        public void OnPssResolutionChanged(object sender, DataEventArgs<int> e)
        {
            ChangeResolution(e.Data);
        }

        [EventSubscription("WriteTestDataEvent", ThreadOption.UserInterface)]
        public void OnWriteTestData(object sender, DataEventArgs<bool> e)
        {
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.WriteTestData = e.Data;
            }
        }

        /// <summary>
        /// Gives the providers the cycle times of the configuration again.
        /// </summary>
        [EventSubscription("SetInstantChartCycleTimeEvent", ThreadOption.UserInterface)]
        public void OnSetInstantChartCycleTime(object sender, DataEventArgs<bool> e)
        {
            if (e.Data)
            {
                ICommonData common = m_ConfigService.GetCommonData;
                foreach (ChannelDataProvider provider in m_ChannelProviders)
                {
                    provider.SetInstantChartCycleTime(common.InstantChartCycleTime);
                    provider.SetMinLineChartCycleTime(common.MinLineChartCycleTime);
                }
            }
        }

        #endregion

        #region Provider side

        /// <summary>
        /// Set when the program closes: the providers then drop what the server still sends.
        /// </summary>
        public bool GlobalDisposeStarted { get; set; }

        public void Dispatch(ChannelDataProvider provider, bool raw)
        {
            post(() => provider.Dispatch(raw));
        }

        public void Dispatch(EventDataProvider provider, bool raw)
        {
            post(provider.Dispatch);
        }

        public void ChannelRequestsRunning(ChannelDataProvider provider)
        {
            lock (m_ReadingProviders)
            {
                m_ReadingProviders.Add(provider);
            }
        }

        public void ChannelRequestsFinished(ChannelDataProvider provider)
        {
            lock (m_ReadingProviders)
            {
                m_ReadingProviders.Remove(provider);
            }
        }

        /// <summary>
        /// A provider holds data up to this time.
        /// </summary>
        public void OnTimeChange(long maxTicks)
        {
            if (maxTicks > m_LastTimestamp)
            {
                m_LastTimestamp = maxTicks;
                publish(LastTimestamp, new DataEventArgs<long>(maxTicks));
            }
        }

        #endregion

        #region IDPService Members

        public IxChannelDataProvider GetChannelDataProvider(string Name)
        {
            return m_ChannelProviders.Find(p => p.Name == Name);
        }

        public IxTraceProvider GetTraceProvider(string Name)
        {
            if (Name == m_EventProvider.Name)
            {
                return m_EventProvider;
            }
            return m_ChannelProviders.Find(p => p.Name == Name);
        }

        public IxEventDataProvider GetEventDataProvider(string Name)
        {
            return Name == m_EventProvider.Name ? m_EventProvider : null;
        }

        public IEnumerable<IxDataProvider> GetAllDataProviders()
        {
            return GetChannelDataProviders().Concat(new IxDataProvider[] { m_EventProvider });
        }

        public IEnumerable<IxDataProvider> GetChannelDataProviders()
        {
            return m_ChannelProviders.Cast<IxDataProvider>().ToList();
        }

        public List<string> ChannelDataProvider
        {
            get { return m_ChannelProviders.Select(p => p.Name).ToList(); }
        }

        public void SetReferencePhasor(long ChannelId, bool Active)
        {
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.SetReferencePhasor(ChannelId, Active);
            }
        }

        /// <summary>
        /// The command facade has no command to store a reference phasor; it lasts as long as the
        /// program runs.
        /// </summary>
        public void PersistReferencePhasor()
        {
        }

        /// <summary>
        /// The resolution of the power system status view; the charts take theirs from their
        /// width.
        /// </summary>
        public void ChangeResolution(int Resolution)
        {
            m_PSSResolution = Resolution;
            m_ChannelProviders.Find(p => p.Name == DataProviderNames.PSSDataProvider).ChangeResolution(Resolution);
        }

        /// <summary>
        /// Moves the providers to the locator and tells the views. A locator outside the loaded
        /// time slice leaves it.
        /// </summary>
        public void ChangeLocator(LocatorInformation locator)
        {
            m_CurrentLocator = new LocatorInformation(locator);
            if (m_TimeSlice != null)
            {
                TimeRange slice = new TimeRange(m_TimeSlice.From, m_TimeSlice.To);
                TimeRange window = new TimeRange(locator.Left, locator.Right);
                if (!slice.Intersects(window) && !window.Intersects(slice))
                {
                    stopTimeSlice();
                }
            }
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.ChangeLocator(locator);
            }
            m_EventProvider.ChangeLocator(locator);
            publish(LocatorChanged, new DataEventArgs<LocatorInformation>(new LocatorInformation(locator)));
            publish(LocatorChangedForChartService, new DataEventArgs<LocatorInformation>(new LocatorInformation(locator)));
        }

        /// <summary>
        /// Switches the providers between live and archived data and tells the views; going
        /// online leaves a loaded time slice.
        /// </summary>
        public void ChangeOnline(bool IsOnline)
        {
            if (IsOnline && m_TimeSlice != null)
            {
                stopTimeSlice();
            }
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.ChangeOnline(IsOnline);
            }
            m_EventProvider.ChangeOnline(IsOnline);
            // Told at once (this runs on the UI thread): the PSS service takes its online flag
            // from it before its favourite settings go on.
            if (SiguardContextChanged != null)
            {
                SiguardContextChanged(this, new DataEventArgs<bool>(IsOnline));
            }
        }

        public void UpdateDynamicLimit(long ChannelId, ILimitData data)
        {
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.AddDynamicLimit(ChannelId, data);
            }
        }

        public void PersistDynamicLimit(long ChannelId, List<ILimitData> data)
        {
            m_CommandFacade.SetLimit(ChannelId, data);
        }

        /// <summary>
        /// Creates a formula channel with a new unique id in every channel provider.
        /// </summary>
        public long AddFormula(IxFunctionData funcData, string Name, int Unit, IEnumerable<ParamData> Parameters)
        {
            long channelId = m_CommandFacade.GetUniqueId();
            IxFormula formula = m_Factory.CreateFormula(channelId, funcData, Parameters);
            ChannelInfo info = new ChannelInfo { Id = channelId, Name = Name, UnitId = Unit, DataClass = eChannelDataClass.CLASS_C, DataType = formula.ChannelDataType() };
            lock (m_Formulas)
            {
                m_Formulas[channelId] = new KeyValuePair<ChannelInfo, IxFormula>(info, formula);
            }
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.AddFormula(info, formula);
            }
            return channelId;
        }

        public long CheckFormulaName(string Name)
        {
            return m_CommandFacade.CheckClassCName(Name);
        }

        public void ReleaseFormulaName(string Name)
        {
            m_CommandFacade.FreeClassCName(Name);
        }

        public void ChangeFormulaName(long ChannelId, string Name)
        {
            lock (m_Formulas)
            {
                if (m_Formulas.ContainsKey(ChannelId))
                {
                    m_Formulas[ChannelId].Key.Name = Name;
                }
            }
        }

        /// <summary>
        /// Called by a provider that no longer shows the formula: it is dropped everywhere and its
        /// id given back.
        /// </summary>
        public void RemoveFormula(long ChannelId)
        {
            lock (m_Formulas)
            {
                if (!m_Formulas.Remove(ChannelId))
                {
                    return;
                }
            }
            m_CommandFacade.FreeUniqueId(ChannelId);
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.RemoveFormula(ChannelId);
            }
        }

        /// <summary>
        /// The server computes the formula from now on as a class-B channel.
        /// </summary>
        public void PersistFormula(long ChannelId)
        {
            KeyValuePair<ChannelInfo, IxFormula> formula;
            lock (m_Formulas)
            {
                if (!m_Formulas.TryGetValue(ChannelId, out formula))
                {
                    return;
                }
                m_Formulas.Remove(ChannelId);
            }
            formula.Key.DataClass = eChannelDataClass.CLASS_B;
            m_CommandFacade.CreateClassBChannel(formula.Key, formula.Value.FunctionId(), formula.Value.Parameter());
            m_Channels.Add(formula.Key);
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.PersistFormula(ChannelId);
            }
        }

        /// <summary>
        /// The id of the loaded time slice, 0 without one.
        /// </summary>
        public int CurrentPermanentNumber()
        {
            IxTimeSliceInfo slice = m_TimeSlice;
            return slice == null ? 0 : slice.Id;
        }

        public int CurrentPSSResolution()
        {
            return m_PSSResolution;
        }

        /// <summary>
        /// Saves the selection between the locators; for the PSS simulation the whole window, which it corrects.
        /// </summary>
        public void SaveToCsv(string FileName)
        {
            m_CommandFacade.SaveToCsv(FileName, IsPSSSimulation ? m_CurrentLocator.Left : m_CurrentLocator.LeftLocator, IsPSSSimulation ? m_CurrentLocator.Right : m_CurrentLocator.RightLocator, CurrentPermanentNumber());
        }

        /// <summary>
        /// Saves the selection between the locators as a time slice.
        /// </summary>
        public void ExportTimeSlice(string TimeSliceName, int PermanentNumber)
        {
            m_CommandFacade.ExportTimeSlice(TimeSliceName, m_CurrentLocator.LeftLocator, m_CurrentLocator.RightLocator, PermanentNumber);
        }

        /// <summary>
        /// The providers read the time slice's archive from now on; the views are told its range.
        /// </summary>
        public void LoadTimeSlice(string TimeSliceName)
        {
            IxTimeSliceInfo slice = AllTimeSlices.FirstOrDefault(t => t.Name == TimeSliceName);
            if (slice == null)
            {
                return;
            }
            m_TimeSlice = slice;
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.LoadTimeSlice(slice.From, slice.To, slice.Id);
            }
            m_EventProvider.LoadTimeSlice(slice.From, slice.To, slice.Id);
            publish(TimeSliceLoaded, new DataEventArgs<IxTimeSliceInfo>(slice));
        }

        public void DeleteTimeSlice(string TimeSliceName)
        {
            m_CommandFacade.DeleteTimeSlice(TimeSliceName);
        }

        /// <summary>
        /// The selection between the locators, named after its start (local time).
        /// </summary>
        public IxTimeSliceInfo TimeSliceNameProposal()
        {
            TimeSliceInfo proposal = new TimeSliceInfo();
            proposal.setTime(m_CurrentLocator.LeftLocator, m_CurrentLocator.RightLocator);
            proposal.Name = new DateTime(m_CurrentLocator.LeftLocator, DateTimeKind.Utc).ToLocalTime().ToString("yyyy-MM-dd HH-mm-ss", m_Ci);
            return proposal;
        }

        public IEnumerable<IxTimeSliceInfo> AllTimeSlices
        {
            get { return m_CommandFacade.GetTimeSliceInfo(); }
        }

        public IEnumerable<ChannelInfo> CClassChannels
        {
            get
            {
                lock (m_Formulas)
                {
                    return m_Formulas.Values.Select(f => f.Key).ToList();
                }
            }
        }

        public IEnumerable<ChannelInfo> AllChannelIds
        {
            get { return m_Channels.Concat(CClassChannels).ToList(); }
        }

        public ChannelInfo GetChannelInfo(long ChannelId)
        {
            return AllChannelIds.FirstOrDefault(c => c.Id == ChannelId);
        }

        public IStatusBar StatusBar
        {
            get { return m_StatusBar; }
        }

        public LocatorInformation CurrentLocator
        {
            get { return m_CurrentLocator; }
        }

        public bool IsLicenseInvalid { get; private set; }

        /// <summary>
        /// The providers take the channels of the configuration read again.
        /// </summary>
        public void OnConfigurationChange()
        {
            m_Channels = ReadChannels();
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.SetConfigurationData(m_Channels);
            }
            m_EventProvider.SetConfigurationData(m_Channels);
        }

        public void ChangeStatusBar(string statusBarText)
        {
            publish(StatusUpdate, new DataEventArgs<string>(statusBarText));
        }

        public bool IsPdpStateUp { get; private set; }

        public bool IsPSSSimulation { get; set; }

        public bool IsReadingData
        {
            get
            {
                lock (m_ReadingProviders)
                {
                    return m_ReadingProviders.Count > 0;
                }
            }
        }

        #endregion

        #region IxSsiCommandClient Members

        /// <summary>
        /// The server's state: up or down, an invalid licence (the licence dialog), or a restart
        /// of the UI.
        /// </summary>
        public void OnPdpMessage(ePdpState state)
        {
            switch (state)
            {
                case ePdpState.Up:
                case ePdpState.Down:
                    IsPdpStateUp = state == ePdpState.Up;
                    publish(EventPdpServerState, new DataEventArgs<bool>(IsPdpStateUp));
                    break;
                case ePdpState.NoLicense:
                    IsLicenseInvalid = true;
                    publish(SiguardLicenseInvalide, EventArgs.Empty);
                    break;
                case ePdpState.Restart:
                    publish(RestartUI, EventArgs.Empty);
                    break;
            }
        }

        public void OnCommandSent(CommandInfo cinfo)
        {
        }

        public void OnCommandFinished(CommandInfo cinfo)
        {
        }

        #endregion

        /// <summary>
        /// What the server still sends after this is dropped.
        /// </summary>
        public void Dispose()
        {
            GlobalDisposeStarted = true;
            foreach (ChannelDataProvider provider in m_ChannelProviders)
            {
                provider.Dispose();
            }
            m_EventProvider.Dispose();
            m_CommandFacade.ManagedDispose();
            m_Factory.ManagedDispose();
        }

        #region Private

        /// <summary>
        /// The measured, calculated, statistic and application values of the configuration.
        /// </summary>
        private List<ChannelInfo> ReadChannels()
        {
            return m_ConfigService.ChartMeasurementList.Concat(m_ConfigService.StatisticObjectList).Concat(m_ConfigService.ApplicationResultList)
                .Select(m => new ChannelInfo { Id = m.ID, Name = m.Name, DataClass = m.Class, DataType = m.ChannelType, UnitId = m.UnitType == null ? 0 : m.UnitType.Id })
                .ToList();
        }

        private void stopTimeSlice()
        {
            IxTimeSliceInfo slice = m_TimeSlice;
            m_TimeSlice = null;
            publish(TimeSliceStopped, new DataEventArgs<IxTimeSliceInfo>(slice));
        }

        /// <summary>
        /// Runs the action on the thread that created the service, after what runs there now.
        /// </summary>
        private void post(Action action)
        {
            if (m_UIContext != null)
            {
                m_UIContext.Post(state => action(), null);
            }
            else
            {
                action();
            }
        }

        private void publish<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            post(() =>
            {
                if (handler != null)
                {
                    handler(this, args);
                }
            });
        }

        #endregion
    }
}
