/*
 * Unit tests of the domain services against Fake proxies of the data provider interfaces. The
 * constructor makes the fake IDPService hand out fake event and channel providers, then registers
 * that fake, a fake chart service and a real ConfigurationService in a root WorkItem, so services
 * later built with AddNew find them. Each test drives one service through its public calls. It
 * then checks the calls recorded on the fakes: Last gives the arguments of the latest call with a
 * name, and Count gives how many there were.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

public class DomainServicesTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so these fakes and their call records never
    /// carry over between tests.
    /// </summary>
    readonly Fake<IDPService> dp = new Fake<IDPService>();
    readonly Fake<IxEventDataProvider> events = new Fake<IxEventDataProvider>();
    readonly Fake<IxChannelDataProvider> channels = new Fake<IxChannelDataProvider>();
    readonly WorkItem root = new WorkItem();

    public DomainServicesTests()
    {
        // The answers ignore their arguments, so every provider name yields the same fake until a
        // test replaces the entry.
        dp.On["GetEventDataProvider"] = a => events.Object;
        dp.On["GetChannelDataProvider"] = a => channels.Object;
        Fake<IChartService> chart = new Fake<IChartService>();
        // Without this entry the fake would return the enum's zero value.
        chart.On["GetMeasurementClass"] = a => eChannelDataClass.CLASS_A;
        root.Services.Add<IDPService>(dp.Object);
        root.Services.Add<IChartService>(chart.Object);
        // Created after the fakes are added, so any of them it resolves is already registered.
        root.Services.AddNew<ConfigurationService, IConfigurationService>();
    }

    // A curve limit view's edit of PMU1_F (sample configuration: High2 50.2 active, Low2 49.8 inactive): High2 -> 50.1.
    static LimitTable CurveEdit(ILimitService limits)
    {
        // MeasId 3 is the id that GetMeasurementLimit is called with and that the persisted limit
        // carries. Only HIGH_2 differs between ConfigLimits and NewLimits, so it is the only
        // changed limit.
        LimitTable table = new LimitTable { MeasId = 3 };
        table.ConfigLimits = new List<LimitData> { Limit(eLimitType.HIGH_2, true, 50.2), Limit(eLimitType.LOW_2, false, 49.8) };
        table.NewLimits = new List<LimitData> { Limit(eLimitType.HIGH_2, true, 50.1), Limit(eLimitType.LOW_2, false, 49.8) };
        // The edit reaches the service only through its CurveLimitList.
        limits.CurveLimitList.Add(table);
        return table;
    }

    static LimitData Limit(eLimitType type, bool enabled, double value)
    {
        return new LimitData(type) { Enabled = enabled, Value = value };
    }

    [Fact]
    public void TimeServiceTicksFromStartTimeAtLeast250msApart()
    {
        TimeService time = new TimeService();
        List<long> ticks = new List<long>();
        // Ticks arrive while the test thread sleeps, so they come from another thread; the list is
        // locked both when adding and when reading.
        time.Tick += (s, e) => { lock (ticks) ticks.Add(e.Data); };
        time.Resolution = 10;
        time.StartTime = 1000000000;
        time.Start();
        Thread.Sleep(900);
        time.Stop();
        // The requested resolution of 10 was raised to 250. Over the 900 ms sleep that gives three
        // full intervals, and the range of 1 to 4 ticks leaves room for timer slack.
        Assert.Equal(250, time.Resolution);
        lock (ticks)
        {
            Assert.InRange(ticks.Count, 1, 4);
            // The first tick reports a time past StartTime, not StartTime itself.
            Assert.InRange(ticks[0], 1000000000 + 2000000, 1000000000 + 8000000);
        }
    }

    [Fact]
    public void AlarmIndicatorNotifiesNewAlarmsOnlyWhileNoAlarmListIsOpen()
    {
        AlarmEventService service = new AlarmEventService();
        service.DPService = dp.Object;
        int notices = 0, stopped = 0;
        service.AlarmEventNotification += (s, e) => notices++;
        service.EventAlarmEventNotificationStopped += (s, e) => stopped++;
        IxEventPresentationCallback list = new Fake<IxEventPresentationCallback>().Object;
        // an alarm list opened and closed before the indicator starts
        service.AddClient(list, eEventSubscriptionType.all);
        // An alarm list opened and closed beforehand must not keep the indicator from starting.
        service.RemoveClient(list, eEventSubscriptionType.all);

        service.OnStartAlarmEventNotification(this, EventArgs.Empty);
        // The service subscribes a callback of its own for alarms only; the test takes it from the
        // recorded Subscribe call so it can feed it batches.
        IxEventPresentationCallback indicator = (IxEventPresentationCallback)events.Last("Subscribe")[0];
        Assert.Equal(eEventSubscriptionType.eAlarms, events.Last("Subscribe")[1]);
        Fake<IxEventDataContainer> added = new Fake<IxEventDataContainer>();
        // Property reads reach the fake as get_ methods, so get_Count answers the Count getter.
        added.On["get_Count"] = a => 1;
        Fake<IxEventDataPresentationContainer> batch = new Fake<IxEventDataPresentationContainer>();
        batch.On["get_AddEvents"] = a => added.Object;
        // The first batch after subscribing raises no notification; only the second one, with the
        // same single added event, does.
        indicator.OnReceive(batch.Object, false);
        Assert.Equal(0, notices);
        indicator.OnReceive(batch.Object, false);
        Assert.Equal(1, notices);

        // Opening a list while the indicator runs raises the stopped event once and unsubscribes
        // the indicator's callback; closing the list subscribes that same callback again.
        service.AddClient(list, eEventSubscriptionType.all);
        Assert.Equal(1, stopped);
        Assert.Same(indicator, events.Last("Unsubscribe")[0]);
        service.RemoveClient(list, eEventSubscriptionType.all);
        Assert.Same(indicator, events.Last("Subscribe")[0]);
    }

    [Fact]
    public void ChartServiceSubscribesChannelsAndFansDataOutToEveryDetailedChart()
    {
        Fake<IxChannelDataProvider> instant = new Fake<IxChannelDataProvider>();
        // Only the name InstantChartProvider gets the separate fake, so each provider's recorded
        // calls show which channel kind reached it.
        dp.On["GetChannelDataProvider"] = a => (string)a[0] == "InstantChartProvider" ? instant.Object : channels.Object;
        root.Services.Add<IGEService>(new Fake<IGEService>().Object);
        ChartService chart = root.Services.AddNew<ChartService, ChartService>();
        // The service subscribes itself as the callback on both providers when AddNew builds it.
        Assert.Same(chart, channels.Last("SubscribeCallBack")[0]);
        Assert.Same(chart, instant.Last("SubscribeCallBack")[0]);
        chart.AddLineChannelIds(new List<long> { 1, 3 });
        chart.AddInstantChannelIds(new List<long> { 4 });
        // Argument 1 of AddChannelIds is the id list; line ids go only to the line provider and
        // instant ids only to the instant one.
        Assert.Equal(new long[] { 1, 3 }, (IEnumerable<long>)channels.Last("AddChannelIds")[1]);
        Assert.Equal(new long[] { 4 }, (IEnumerable<long>)instant.Last("AddChannelIds")[1]);

        Fake<IxDetailedChartViewCallback>[] views = { new Fake<IxDetailedChartViewCallback>(), new Fake<IxDetailedChartViewCallback>() };
        for (int i = 0; i < 2; i++)
        {
            // Declared inside the loop, so each lambda captures its own name; capturing the shared
            // loop variable i would give both views the last name.
            string name = "DetailedChartWorkspace" + (i + 1);
            views[i].On["get_DetailedWorkspaceName"] = a => name;
            chart.RegisterDetailedChartView(views[i].Object);
        }
        chart.SetPixelWidth(1200, "ChartView2");
        chart.SetPixelWidth(800, "ChartView1");
        // The instant provider's last width is 1200 although 800 came later, so the ChartView1
        // call did not reach it. The line provider received exactly one width.
        Assert.Equal(1200, instant.Last("SetPixelWidth")[0]);
        Assert.Equal(1, channels.Count("SetPixelWidth"));

        ChannelDataContainer data = new ChannelDataContainer();
        chart.OnReceive(data);
        // A single OnReceive reaches every registered detailed chart with the same container
        // instance.
        Assert.All(views, v => Assert.Same(data, v.Last("ReceiveChannelData")[0]));

        // PSR events reach the charts through one PSR-filtered subscription; a later chart gets the last container
        chart.SubscribePSRClient("DetailedChartWorkspace1");
        EventDataContainer psr = new EventDataContainer();
        chart.OnReceiveEvent(psr);
        chart.SubscribePSRClient("DetailedChartWorkspace2");
        // Two chart subscriptions lead to one provider subscription, filtered to ePmu events.
        Assert.Equal(1, events.Count("SubscribeFiltered"));
        Assert.Equal(eEventSubscriptionType.ePmu, events.Last("SubscribeFiltered")[1]);
        // The second chart receives two containers, one of them the replay when it subscribed.
        Assert.Equal(2, views[1].Count("ReceiveEventData"));
    }

    [Fact]
    public void LimitServiceMergesCurveEditsIntoTheConfiguredLimitsAndPersistsTheChangedOnes()
    {
        LimitService limits = root.Services.AddNew<LimitService, LimitService>();
        CurveEdit(limits);
        List<LimitData> configured = null, merged = null;
        // The callback gets the measurement id, the configured limits and the merged limits.
        limits.SetCurveLimitCallback((id, c, m) => { configured = c; merged = m; });
        List<NewLimitData> toCharts = null;
        limits.UpdateChartLimitEvent += (s, e) => toCharts = e.Data;

        limits.GetMeasurementLimit(3);
        Assert.Equal(50.2, configured.Single(l => l.Type == eLimitType.HIGH_2).Value);
        // The merged list has six slots, with unused types at 0, the edited High2 at 50.1 and the
        // unchanged Low2 at 49.8.
        Assert.Equal(new[] { 0, 50.1, 0, 0, 49.8, 0 }, merged.Select(l => l.Value));
        Assert.Equal(50.1, toCharts.Single(l => l.LimitType == eLimitType.HIGH_2).NewValue);
        Assert.True(limits.CheckTableLimitValues());

        // the service reuses its list after each call, so it is read at once
        List<(long, eLimitType, double)> persisted = null;
        // Argument 0 is the measurement id and argument 1 the limits to store; each is copied into
        // tuples at once.
        dp.On["PersistDynamicLimit"] = a => persisted = ((List<ILimitData>)a[1]).Select(l => ((long)a[0], l.Type, l.Value)).ToList();
        limits.SaveCurveLimitValues();
        limits.FinishLimitValues();
        // After save and finish, exactly one limit is stored: High2 at 50.1 for measurement 3.
        // Low2 kept its configured 49.8, so it is not stored.
        Assert.Equal(new[] { (3L, eLimitType.HIGH_2, 50.1) }, persisted);
    }

    [Fact]
    public void PsrServiceSubscribesOnceForPsrEventsAndReplaysTheLastContainerToLaterTrees()
    {
        PSRService psr = root.Services.AddNew<PSRService, PSRService>();
        Fake<IxPSRTreeViewCallback>[] trees = { new Fake<IxPSRTreeViewCallback>(), new Fake<IxPSRTreeViewCallback>() };
        trees[0].On["get_TreeViewName"] = a => "T1";
        trees[1].On["get_TreeViewName"] = a => "T2";
        psr.RegisterPSRTreeView(trees[0].Object);
        psr.SubscribePSRClient("T1");
        // The service itself is the callback, filtered to ePmu.
        Assert.Equal(new object[] { psr, eEventSubscriptionType.ePmu }, events.Last("SubscribeFiltered"));
        EventDataContainer container = new EventDataContainer();
        psr.OnReceiveEvent(container);

        psr.RegisterPSRTreeView(trees[1].Object);
        psr.SubscribePSRClient("T2");
        Assert.Equal(1, events.Count("SubscribeFiltered"));
        // T2 registered after the container arrived, so this can only be the replay of the last
        // container.
        Assert.Same(container, trees[1].Last("ReceiveEventData")[0]);
        psr.CloseView("T1");
        // Closing one of two subscribed trees keeps the provider subscription; it is dropped only
        // when the last tree closes.
        Assert.Equal(0, events.Count("Unsubscribe"));
        psr.CloseView("T2");
        Assert.Same(psr, events.Last("Unsubscribe")[0]);
    }

    [Fact]
    public void PssReplayMovesTheLocatorOnEachTickUpToTheRightLocator()
    {
        Fake<ITimeService> time = new Fake<ITimeService>();
        root.Services.Add<ITimeService>(time.Object);
        root.Services.AddNew<LimitService, ILimitService>();
        PSSService pss = root.Services.AddNew<PSSService, PSSService>();
        pss.SetLocator(new LocatorInformation(0L, 100L, 200L, 900L, 1000L));
        LocatorInformation moved = null;
        pss.PSSLocatorChangeEvent += (s, e) => moved = e.Data;

        // Play starts the time service once, from 200.
        Assert.True(pss.PlayPressed());
        Assert.Equal(new object[] { 200L }, time.Last("set_StartTime"));
        Assert.Equal(1, time.Count("Start"));
        pss.OnTimerTick(500);
        Assert.Equal(500, moved.CurrentLocator);
        pss.OnTimerTick(950);
        // A tick at 950 passes the right locator, so the locator is held at 900. Playing then ends
        // and the time service is stopped, once.
        Assert.Equal(900, moved.CurrentLocator);
        Assert.False(pss.IsPlaying);
        Assert.Equal(1, time.Count("Stop"));
    }

    [Fact]
    public void PssSimulationCorrectsThePssCurveByTheChangedLimitsAndDeletesItsFile()
    {
        root.Services.Add<ITimeService>(new Fake<ITimeService>().Object);
        ILimitService limits = root.Services.AddNew<LimitService, ILimitService>();
        CurveEdit(limits);
        PSSService pss = root.Services.AddNew<PSSService, PSSService>();
        // PSS values (channel 8) at t and t + 1 s, the latter a live update at the right; PMU1_F is 50.15 (over the new limit only) from t - 1 s, 50.0 from t + 0.5 s
        long t = new DateTime(2020, 1, 1, 12, 0, 0, DateTimeKind.Utc).Ticks;
        // The simulation uses this resolution when it reads the PSS values.
        pss.SetResolution(1000);
        ChannelDataContainer values = new ChannelDataContainer(50000, true);
        values.addChannelValue(new AnalogChannelData { Id = 8, Time = t, Value = 0.2 });
        values.FlushChanges();
        // 10,000,000 ticks of 100 ns make one second. FlushChanges between the two values keeps
        // the first as already delivered data; the right flag marks the second as the live update.
        values.addChannelValue(new AnalogChannelData { Id = 8, Time = t + 10000000, Value = 0.3 });
        values.setRightDataFlag(8, true);
        ((IxChannelDataCallback)channels.Last("SubscribeCallBack")[0]).OnReceive(values);
        string file = null;
        // Argument 0 is the file path the service asks for. The fake writes a header and two
        // PMU1_F rows there, and the corrected values depend on them.
        dp.On["SaveToCsv"] = a =>
        {
            file = (string)a[0];
            File.WriteAllLines(file, new[] { "Time;Id;Name;Value;Angle;State", "2020-01-01 11:59:59.000;3;PMU1_F;50.15;0;0", "2020-01-01 12:00:00.500;3;PMU1_F;50.0;0;0" });
            return null;
        };
        ManualResetEvent simulated = new ManualResetEvent(false);
        // WaitOne also returns at once if the event was set before it is called.
        pss.PssSimulationChanged += (s, e) => simulated.Set();

        pss.TogglePSSSimulation();
        Assert.True(simulated.WaitOne(5000));
        Assert.Equal(new object[] { true }, dp.Last("set_IsPSSSimulation"));
        // The value at t changes from 0.2 to 1.2 because PMU1_F stands at 50.15, over the edited
        // 50.1 but under the configured 50.2. At t + 1 s PMU1_F is 50.0, so 0.3 stays. Rounding
        // absorbs floating-point error in the sum.
        Assert.Equal(new[] { 1.2, 0.3 }, pss.PSSSimulationValues.Values.Select(v => Math.Round(v.Value, 6)));
        pss.OnShellClosing(this, EventArgs.Empty);
        // Shell closing removes the CSV file that the simulation had written.
        Assert.False(File.Exists(file));
    }
}
