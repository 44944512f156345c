/*
 * Drives DPService end to end through its channel and event providers, the locator and context
 * topics, the time slice calls and CSV export. Each test gets a fresh WorkItem holding the
 * configuration service, DPService and a Views item. Views publishes the topics the views would
 * send and records each topic the service publishes back, along with the channel data and events
 * handed to its callbacks. Results arrive on other threads, so the tests poll with WaitFor, and
 * the shared lists are locked on both sides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

// DPService, built as the services module builds it with the UI's sample configuration, against the PDP stand-in and its
// sample data file (channels 1-12, a 20 s cycle of samples one second apart, breaker, PMU and power swing events).
// Disposing a service ends the process' SSI runtime, so the tests that make one run one after another.
[Collection("SSI runtime")]
public class DPServiceTests : IDisposable
{
    /// <summary>
    /// DateTime ticks are 100 ns, so ten million ticks make one second.
    /// </summary>
    const long Second = 10000000;
    readonly Views views;
    readonly DPService service;

    // the views' side of the service's topics
    public class Views : IxChannelDataCallback, IxEventPresentationCallback
    {
        /// <summary>
        /// Each received topic as text, such as "StatusUpdate Ready" or "LoadTimeSlice" plus the
        /// slice name.
        /// </summary>
        public readonly List<string> Topics = new List<string>();
        public readonly ChannelDataContainer Data = new ChannelDataContainer();
        /// <summary>
        /// Replaced as a whole by each presentation callback, so readers see one complete list.
        /// </summary>
        public List<IxEventData> Events = new List<IxEventData>();

        [EventPublication("PssLocatorChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<LocatorInformation>> Locator;
        [EventPublication("PSSSiguardContextChange", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<bool>> Context;
        [EventPublication("AlarmEventListLocatorChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<LocatorInformation>> MoveLocator;

        public void Move(long current)
        {
            // Only the current position carries a value. The move test checks that the service
            // keeps its own left and right locators.
            MoveLocator(this, new DataEventArgs<LocatorInformation>(new LocatorInformation(0, 0, current, 0, 0)));
        }

        public void Window(long left, long right, bool online = false)
        {
            Context(this, new DataEventArgs<bool>(online));
            // The first position lies ten seconds before left, followed by left and then right
            // three times. For Window(now-20 s, now-10 s) the locator thus spans now-30 s to
            // now-10 s.
            Locator(this, new DataEventArgs<LocatorInformation>(new LocatorInformation(left - 10 * Second, left, right, right, right) { MouseUp = true }));
        }

        [EventSubscription("StatusUpdate")]
        public void OnStatus(object sender, DataEventArgs<string> e) { Add("StatusUpdate " + e.Data); }
        [EventSubscription("SiguardLicenseInvalide")]
        public void OnLicence(object sender, EventArgs e) { Add("SiguardLicenseInvalide"); }
        [EventSubscription("LocatorChanged")]
        public void OnLocator(object sender, DataEventArgs<LocatorInformation> e) { Add("LocatorChanged"); }
        [EventSubscription("SiguardContextChanged")]
        public void OnContext(object sender, DataEventArgs<bool> e) { Add("SiguardContextChanged " + e.Data); }
        [EventSubscription("LoadTimeSlice")]
        public void OnLoad(object sender, DataEventArgs<IxTimeSliceInfo> e) { Add("LoadTimeSlice " + e.Data.Name); }
        [EventSubscription("StopTimeSlice")]
        public void OnStop(object sender, DataEventArgs<IxTimeSliceInfo> e) { Add("StopTimeSlice " + e.Data.Name); }

        /// <summary>
        /// Both methods lock Topics, because broker callbacks and the test thread use the list at
        /// the same time.
        /// </summary>
        public void Add(string topic) { lock (Topics) Topics.Add(topic); }
        public bool Has(string topic) { lock (Topics) return Topics.Contains(topic); }
        /// <summary>
        /// Each delivery is merged into Data under a lock that the tests also take while reading.
        /// </summary>
        public void OnReceive(IxChannelDataContainer container) { lock (Data) Data.addContainer(container); }
        public void OnRequestMessage(long type, long message) { }
        /// <summary>
        /// Flattens the lists held per key into one list of events.
        /// </summary>
        public void OnReceive(IxEventDataPresentationContainer container, bool reset) { Events = container.AllEvents.Events().Values.SelectMany(e => e).ToList(); }
    }

    public DPServiceTests()
    {
        WorkItem root = new WorkItem();
        root.Services.AddNew<ConfigurationService, IConfigurationService>();
        service = root.Services.AddNew<DPService, IDPService>();
        // Added as an item so the broker wires the publications and subscriptions of Views.
        views = root.Items.AddNew<Views>();
    }

    // (the stand-in must have told every client "connected" before they go)
    public void Dispose()
    {
        WaitFor(() => service.IsPdpStateUp);
        service.Dispose();
    }

    public static void WaitFor(Func<bool> condition)
    {
        // Polls every 50 ms for at most 200 tries, about ten seconds. It then checks once more so
        // that a timeout fails the test.
        for (int i = 0; i < 200 && !condition(); i++)
            Thread.Sleep(50);
        Assert.True(condition());
    }

    [Fact]
    public void ArchivedRangeComesToTheChartAndReadingEndsWithItsFinishedHandle()
    {
        IxChannelDataProvider provider = service.GetChannelDataProvider("LineChartProvider");
        // Subscribes the views to channels 3 and 8 only.
        provider.SubscribeCallBack(views, new long[] { 3, 8 });
        long now = DateTime.UtcNow.Ticks;
        // A twenty-second archived window ending ten seconds ago; with samples a second apart it
        // holds about 20 timestamps.
        views.Window(now - 30 * Second, now - 10 * Second);

        // Waits for at least 20 timestamps and for the service to have stopped reading.
        WaitFor(() => { lock (views.Data) return views.Data.TimeStamps().Count() >= 20 && !service.IsReadingData; });
        Assert.Equal(new long[] { 3, 8 }, views.Data.ChannelIds().OrderBy(id => id));
        Assert.True(views.Data.TimeStamps().All(t => t >= now - 30 * Second && t <= now - 10 * Second));
        Assert.All(views.Data.TimeSlice(8).Values, v => Assert.InRange(v.Value, 0.4, 1.1));
        // The service answered with its own locator and context topics. Context is False because
        // the window was published offline.
        Assert.True(views.Has("LocatorChanged") && views.Has("SiguardContextChanged False"));
    }

    [Fact]
    public void MoveLocatorOfAnEventListMovesOnlyTheCurrentLocator()
    {
        long now = DateTime.UtcNow.Ticks;
        views.Window(now - 30 * Second, now - 10 * Second);
        views.Move(now - 20 * Second);
        LocatorInformation locator = service.CurrentLocator;
        // Left and right remain as the earlier window set them; only the current locator moved, to
        // now-20 s.
        Assert.Equal(new[] { now - 30 * Second, now - 20 * Second, now - 10 * Second }, new[] { locator.LeftLocator, locator.CurrentLocator, locator.RightLocator });
    }

    [Fact]
    public void OnlineTheChartGoesOnWithNewSamples()
    {
        service.GetChannelDataProvider("InstantChartProvider").SubscribeCallBack(views, new long[] { 5 });
        long now = DateTime.UtcNow.Ticks;
        // Online window covering the last five seconds.
        views.Window(now - 5 * Second, now, true);

        // Only samples arriving after the call can be later than now plus one second.
        WaitFor(() => { lock (views.Data) return views.Data.TimeStamps().Any(t => t > now + Second); });
        Assert.True(views.Has("SiguardContextChanged True"));
    }

    // Subscribes the views to the events once the server is ready; gives the time it did.
    long SubscribeEvents()
    {
        WaitFor(() => views.Has("StatusUpdate Ready"));
        service.GetEventDataProvider("MainEventProvider").Subscribe(views, eEventSubscriptionType.ePresentation);
        return DateTime.UtcNow.Ticks;
    }

    [Fact]
    public void EventsComeToTheListAndTheLicenceStaysInvalid()
    {
        long now = SubscribeEvents();
        // A twenty-second window ending a second ago covers one full cycle of the sample data. Six
        // events are expected there, one from the PSR element 103.
        views.Window(now - 21 * Second, now - Second);

        WaitFor(() => views.Events.Count == 6);
        Assert.Contains(views.Events, e => e.ElementType == eEventElement.ePSR && e.ElementId == 103);
        // The licence topic was published, yet the service still reports the PDP state as up.
        Assert.True(views.Has("SiguardLicenseInvalide") && service.IsLicenseInvalid && service.IsPdpStateUp);
    }

    // the selection narrowed while the wider one loads: its events still come to the list
    [Fact]
    public void ANarrowedSelectionGetsItsEventsFromTheWiderLoadStillRunning()
    {
        long now = SubscribeEvents();
        views.Window(now - 61 * Second, now - Second);
        // The narrower window lies inside the first and is published before the first load has
        // finished.
        views.Window(now - 41 * Second, now - 21 * Second);

        // Reading must end first; then the six events of the narrowed window must still arrive.
        WaitFor(() => !service.IsReadingData);
        WaitFor(() => views.Events.Count == 6);
    }

    [Fact]
    public void SelectionIsSavedAsTimeSliceLoadedLeftDeletedAndAsCsv()
    {
        long now = DateTime.UtcNow.Ticks;
        views.Window(now - 20 * Second, now - 10 * Second);
        string name = service.TimeSliceNameProposal().Name;
        // Saves the current ten-second selection as a slice under the proposed name.
        service.ExportTimeSlice(name, 0);
        IxTimeSliceInfo slice = service.AllTimeSlices.Single(t => t.Name == name);
        Assert.Equal(new[] { now - 20 * Second, now - 10 * Second }, new[] { slice.From, slice.To });

        service.LoadTimeSlice(name);
        // While the slice is loaded, the current permanent number is its id. Publishing another
        // window stops it and resets the number to 0.
        Assert.Equal(slice.Id, service.CurrentPermanentNumber());
        views.Window(now - 60 * Second, now - 50 * Second);
        WaitFor(() => views.Has("StopTimeSlice " + name));
        Assert.True(views.Has("LoadTimeSlice " + name));
        Assert.Equal(0, service.CurrentPermanentNumber());
        service.DeleteTimeSlice(name);
        Assert.DoesNotContain(service.AllTimeSlices, t => t.Name == name);

        string file = Path.GetTempFileName();
        service.SaveToCsv(file);
        WaitFor(() => File.ReadAllLines(file).Length > 1);
        // The ten-second selection at one sample a second gives 10 or 11 rows for the power system
        // state, id 8, depending on whether both ends fall on a sample.
        Assert.InRange(File.ReadAllLines(file).Count(l => l.Contains(";8;Power system state;")), 10, 11);
        File.Delete(file);
    }

    [Fact]
    public void PssSimulationSavesTheWholeWindowAsCsv()
    {
        long now = DateTime.UtcNow.Ticks;
        views.Window(now - 20 * Second, now - 10 * Second);
        service.IsPSSSimulation = true;
        string file = Path.GetTempFileName();
        service.SaveToCsv(file);
        WaitFor(() => File.ReadAllLines(file).Length > 1);
        // In PSS simulation the export covers the whole locator window, which begins ten seconds
        // before left: now-30 s to now-10 s. That is 20 or 21 rows instead of the selection's 10
        // or 11.
        Assert.InRange(File.ReadAllLines(file).Count(l => l.Contains(";8;Power system state;")), 20, 21);
        File.Delete(file);
    }
}
