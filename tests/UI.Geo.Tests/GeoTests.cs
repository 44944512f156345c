/*
 * Loads the sample geo configuration into a configuration service and geo model, then checks the
 * KML the model builds and how alarm events recolour an item through an update sink. Other tests
 * cover number and time formatting under another culture or time zone, the geometry helpers of the
 * vector factory, the local web server's serving order, the info box, and the world map module's
 * docking and offline behaviour. xUnit builds a new instance for each test, so each test gets a
 * fresh model from the constructor. Tests that change the thread culture, the TZ variable or
 * temporary files restore them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.WorldmapModule;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

/// <summary>
/// The UI's sample geo configuration (SiguardUI.cfg: the substation of PMU1 with channels 1-6 at 11.5 E 48.1 N in the
/// layer "Grid", the ISD and PSR folders) loaded as the geo service loads it, beside the sample PDP configuration (PSR mode
/// 103 of a job with the inputs 1 and 2).
/// </summary>
public class GeoTests
{
    /// <summary>
    /// Keeps only the most recent KML document pushed to an item and ignores the id, so a test can
    /// read the style after each event.
    /// </summary>
    class Sink : IxGeoItemUpdateSink
    {
        public XmlDocument Last;
        public void onGeoItemUpdate(string Id, XmlDocument kmlDoc) { Last = kmlDoc; }
    }

    readonly IConfigurationService config;
    readonly GeoConfig model;
    /// <summary>
    /// Arguments are latitude, longitude and altitude, as the centre test below shows; the distance
    /// checks measure from this point.
    /// </summary>
    readonly GPSData substation = new GPSData(48.1, 11.5, 0);

    public GeoTests()
    {
        config = new WorkItem().Services.AddNew<ConfigurationService, IConfigurationService>();
        model = new GeoConfig(config, new GeoService { ConfigService = config });
        // LoadConfguration must run before FindGeoItemById or GetView, which read the loaded items
        // and layers.
        model.LoadConfguration(config.GetGeoConfigFiles());
    }

    /// <summary>
    /// Wraps events into a container as an item's callback receives it; called with no events it
    /// gives an empty container, which the tests use to clear alarms.
    /// </summary>
    static EventDataContainer Alarms(params EventData[] events)
    {
        EventDataContainer container = new EventDataContainer();
        container.AddEvents(events.ToList<IxEventData>());
        return container;
    }

    /// <summary>
    /// Every alarm appears at time 1; only element type, id and incidence vary.
    /// </summary>
    static EventData Alarm(eEventElement type, long id, eEventIncidence incidence)
    {
        return new EventData { Time = 1, ElementType = type, ElementId = id, Incidence = incidence, Transition = eEventTransition.Appearing };
    }

    /// <summary>
    /// Reads the first color element; if the document has none, the indexer yields null and reading
    /// InnerText throws, which fails the test.
    /// </summary>
    static string Color(XmlDocument kml)
    {
        return kml.GetElementsByTagName("color")[0].InnerText;
    }

    // metres on a sphere of the mean earth radius
    static double Distance(GPSData a, GPSData b)
    {
        double rad = Math.PI / 180;
        // h is the haversine of the central angle between the points, and the next line turns it
        // into metres. For example, 0.01 degrees of latitude gives about 1112 m.
        double h = Math.Pow(Math.Sin((b.Lat - a.Lat) * rad / 2), 2) + Math.Cos(a.Lat * rad) * Math.Cos(b.Lat * rad) * Math.Pow(Math.Sin((b.Lon - a.Lon) * rad / 2), 2);
        return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
    }

    [Fact]
    public void ConfiguredLayerBecomesKmlWithTheApplicationFoldersAndTheSubstationCircle()
    {
        // The root view holds only a link to the layer file under the service's base address.
        Assert.Equal("http://localhost:8080/SiguardUI/Grid.kml", model.RootView.build().GetElementsByTagName("href")[0].InnerText);

        XmlDocument grid = model.GetView("Grid").build();
        // Folder order matters here: PSR comes before ISD.
        Assert.Equal(new[] { "PSRFolder", "ISDFolder" }, grid.GetElementsByTagName("Folder").Cast<XmlElement>().Select(f => f["name"].InnerText));
        XmlElement placemark = (XmlElement)grid.GetElementsByTagName("Placemark")[0];
        Assert.Equal("PMU1 substation", placemark["name"].InnerText);
        // With no alarm the placemark uses opaque green; KML colours are written as aabbggrr.
        Assert.Equal("ff00ff00", Color(grid));
        // Every point of the substation circle must lie within 50 m of a 5000 m radius.
        Assert.All(GPSData.convertKmlVector(placemark.GetElementsByTagName("coordinates")[0].InnerText), p => Assert.InRange(Distance(substation, p), 4950, 5050));
    }

    [Fact]
    public void AlarmOnAChannelOfTheItemTurnsItsStyleUntilItIsGone()
    {
        IxGeoItemEdit item = model.FindGeoItemById("1");
        Sink sink = new Sink();
        // The view is built before the sink is set, the same order every alarm test keeps.
        model.GetView("Grid").build();
        item.SetGeoItemUpdateSink(sink);

        // Channel 6 is one of the item's channels, and its high-limit violation turns the style
        // opaque red.
        item.EventCallback.OnReceiveEvent(Alarms(Alarm(eEventElement.eChannel, 6, eEventIncidence.ePDPLimitHigh1Violated)));
        Assert.Equal("ff0000ff", Color(sink.Last));
        // An empty container returns the item to green, so each container replaces the item's
        // alarm state rather than adding to it.
        item.EventCallback.OnReceiveEvent(Alarms());
        Assert.Equal("ff00ff00", Color(sink.Last));
    }

    [Fact]
    public void StateBoundWithADecimalPointHoldsOnAMachineWithADecimalComma()
    {
        string file = System.IO.Path.GetTempFileName();
        // Copies the configuration with the state bound changed from 1 to 0.5. Under de-DE, a
        // culture-bound parse would treat the point as a group separator and read 5, and then no
        // red would appear.
        System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(config.GetGeoConfigFiles()[0]).Replace("MinValue=\"1\"", "MinValue=\"0.5\""));
        System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // The culture belongs to the thread, so the finally block restores it for any later test
        // run on this thread.
        Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            GeoConfig german = new GeoConfig(config, new GeoService { ConfigService = config });
            german.LoadConfguration(new List<string> { file });
            IxGeoItemEdit item = german.FindGeoItemById("1");
            Sink sink = new Sink();
            german.GetView("Grid").build();
            item.SetGeoItemUpdateSink(sink);

            item.EventCallback.OnReceiveEvent(Alarms(Alarm(eEventElement.eChannel, 6, eEventIncidence.ePDPLimitHigh1Violated)));
            Assert.Equal("ff0000ff", Color(sink.Last));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
            System.IO.File.Delete(file);
        }
    }

    [Fact]
    public void LastUpdateOfAPlacemarkIsOnTheTwentyFourHourClock()
    {
        // a local time of 15 h, where the 12-hour clock reads 03
        string tz = Environment.GetEnvironmentVariable("TZ");
        // Picks an offset whose local hour is 15. For example, at UTC hour 10, (39 - 10) % 24 = 5,
        // so UTC+5 reads 15.
        int offset = (39 - DateTime.UtcNow.Hour) % 24;
        // Offsets above 14 wrap to the negative side. At UTC hour 20 the offset 19 becomes -5, and
        // 20 - 5 = 15.
        offset = offset > 14 ? offset - 24 : offset;
        // Etc/GMT names invert the sign, so UTC+5 is written Etc/GMT-5.
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
        // Clears the cached local zone so TimeZoneInfo rereads TZ; the finally block clears it
        // again after restoring.
        TimeZoneInfo.ClearCachedData();
        try
        {
            IxGeoItemEdit item = model.FindGeoItemById("1");
            Sink sink = new Sink();
            XmlDocument grid = model.GetView("Grid").build();
            item.SetGeoItemUpdateSink(sink);
            item.EventCallback.OnReceiveEvent(Alarms(Alarm(eEventElement.eChannel, 6, eEventIncidence.ePDPLimitHigh1Violated)));
            // Both the built view and the pushed update must read "15:", which rules out a 12-hour
            // "03:".
            Assert.All(new[] { grid, sink.Last }, kml => Assert.StartsWith("Last Update: 15:", kml.GetElementsByTagName("snippet")[0].InnerText));
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void StateStyleTakesTheFirstStateHoldingTheValueAndKeepsItForOthers()
    {
        XmlDocument doc = new XmlDocument();
        GeoItemStyle_State style = new GeoItemStyle_State("S", new[] {
            new GeoItemStyle_StateElement("Low", 10, false, 0, true, doc.CreateElement("Low")),
            new GeoItemStyle_StateElement("High", 20, true, 10, true, doc.CreateElement("High")) }, "Low");

        // Before any measurement, the state named as default (Low) gives the style.
        Assert.Equal("Low", style.createStyleNode(doc).Name);
        // A value of 10 selects High, the first state whose range holds it.
        style.OnMeasurementUpdate(10);
        Assert.Equal("High", style.createStyleNode(doc).Name);
        // A value of 25 lies in neither range, so the last state, High, is kept.
        style.OnMeasurementUpdate(25);
        Assert.Equal("High", style.updateStyleNode(doc).Name);
        // The update node points at the style's id through targetId, which a KML Change needs to
        // find the node it replaces.
        Assert.Equal("S", style.updateStyleNode(doc).GetAttribute("targetId"));
    }

    [Fact]
    public void IslandOfOneSubstationIsASquareAndItsPowerSwingACircleOfTheConfiguredSizes()
    {
        // Both events go straight to the applications' callbacks; each must yield exactly one sub
        // item, which Single checks below.
        EventData split = Alarm(eEventElement.eISD, 1, eEventIncidence.eISDActualNetworkSplit);
        split.Message = "ZONE=1 ID=3";
        ((IxGeoItem)model.GeoApplications["ISD"]).EventCallback.OnReceiveEvent(Alarms(split));
        ((IxGeoItem)model.GeoApplications["PSR"]).EventCallback.OnReceiveEvent(Alarms(Alarm(eEventElement.ePSR, 103, eEventIncidence.ePSRDistinctPowerSwing)));

        // 200 km sides: corners 141.4 km away; circle radius 100 km
        Assert.All(model.GeoApplications["ISD"].SubItems.Values.Single().Coordinates, p => Assert.InRange(Distance(substation, p), 140000, 142800));
        // The ranges allow about 1 percent around the configured sizes.
        Assert.All(model.GeoApplications["PSR"].SubItems.Values.Single().Coordinates, p => Assert.InRange(Distance(substation, p), 99000, 101000));
    }

    [Fact]
    public void ACircleSegmentIsWrittenAsKmlCoordinatesOnAMachineWithADecimalComma()
    {
        System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            // a radius of 0 puts every point on the centre
            List<GPSData> points = GPSData.convertKmlVector(GeoVectorFactory.drawCircleSector(substation, 0, 1, 0, 1, 0)).ToList();
            // More than two points are checked, so formatting is tested on the whole list, not
            // only on its ends.
            Assert.True(points.Count > 2);
            // Under de-DE a culture-bound format would print 11,5, which would clash with the
            // commas between fields; the text must keep decimal points.
            Assert.All(points, p => Assert.Equal("11.5,48.1,0", p.ToKmlString()));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ACircleSegmentOfTheSubstationsRadiusSpreadsOverItsSpan()
    {
        // A 5000 m radius, the substation circle's size, spread from 0 to 1.5.
        List<GPSData> points = GPSData.convertKmlVector(GeoVectorFactory.drawCircleSector(substation, 5000, 1, 0, 1.5, 0)).ToList();
        Assert.All(points, p => Assert.InRange(Distance(substation, p), 4950, 5050));
        // All points are distinct, so the span is not collapsed onto one repeated point.
        Assert.Equal(points.Count, points.Select(p => p.ToKmlString()).Distinct().Count());
    }

    [Fact]
    public void ACircleSegmentItemDrawsItsSectorAroundItsFirstCoordinate()
    {
        IxGeoItemEdit item = model.FindGeoItemById("1");
        // Sets the span on the item's own type; the model is per test, so other tests are not
        // affected.
        item.GeoItemType.GeometryProperties["Start"] = "0";
        item.GeoItemType.GeometryProperties["Stop"] = "1.5";
        // The segment class's constructor is not public, so it is created through reflection from
        // the item's properties and type.
        GeoItem sector = (GeoItem)Activator.CreateInstance(typeof(GeoItem_CircleSegment), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
            null, new object[] { item.Properties, item.GeoItemType }, null);

        XmlElement placemark = sector.create(new XmlDocument());
        // The item must draw the same sector the factory gives around the substation centre with a
        // 5000 m radius.
        Assert.Equal(GeoVectorFactory.drawCircleSector(substation, 5000, 1, 0, 1.5, 0), placemark.GetElementsByTagName("coordinates")[0].InnerText);
    }

    [Fact]
    public void ABrokenLineIsDrawnAsDashesOfTheirOwnWithGapsBetween()
    {
        // 100 and 50 are the dash and gap lengths, as the next test measures the dashes in metres.
        List<string> dashes = GeoVectorFactory.drawBrokenLine(new[] { new GPSData(48, 11, 0), new GPSData(48.01, 11.01, 0) }, 100, 50);
        Assert.True(dashes.Count > 2);
        List<GPSData>[] points = dashes.Select(d => GPSData.convertKmlVector(d).ToList()).ToArray();
        // Each dash is its own two-point line string.
        Assert.All(points, p => Assert.Equal(2, p.Count));
        for (int i = 1; i < points.Length; i++)
            Assert.NotEqual(points[i - 1][1].ToKmlString(), points[i][0].ToKmlString());
    }

    [Theory]
    [InlineData(48.01, 11)]
    [InlineData(47.99, 11.01)]
    public void BrokenLineDashesAreTheirLengthInMetresAndLieOnTheSegment(double lat, double lon)
    {
        GPSData a = new GPSData(48, 11, 0), b = new GPSData(lat, lon, 0);
        List<GPSData>[] dashes = GeoVectorFactory.drawBrokenLine(new[] { a, b }, 100, 50).Select(d => GPSData.convertKmlVector(d).ToList()).ToArray();
        // At 150 m per dash and gap, the north segment of about 1112 m gives about 7 to 8 dashes.
        // The diagonal one (1112 m north, about 744 m east) of about 1338 m gives about 9.
        Assert.InRange(dashes.Length, 7, 10);
        // A middle dash is measured, away from either end of the segment.
        Assert.InRange(Distance(dashes[2][0], dashes[2][1]), 99, 101);
        // A point on the segment splits it, so the two distances add up to the whole within 1 m.
        Assert.All(dashes.SelectMany(d => d), p => Assert.InRange(Distance(a, p) + Distance(p, b) - Distance(a, b), -1, 1));
    }

    [Fact]
    public void ARectangleIsTurnedByItsHeading()
    {
        IList<GPSData> corners = GeoVectorFactory.DrawRect(substation, 100, 10, 90);
        // Turned by 90, the 100 m side lies along latitude: 0.0009 degrees is about 100 m.
        Assert.InRange(corners.Max(p => p.Lat) - corners.Min(p => p.Lat), 0.00089, 0.00091);
        // Every corner is half a diagonal from the centre: sqrt(50² + 5²) ≈ 50.25 m.
        Assert.All(corners, p => Assert.InRange(Distance(substation, p), 49.6, 50.6));
    }

    [Fact]
    public void TheCentreOfSeveralPointsIsTheMiddleOfTheirLatitudesLongitudesAndAltitudes()
    {
        GPSData centre = GeoVectorFactory.centerOfMaxGps(new[] { new GPSData(48, 11, 100), new GPSData(50, 10, 300), new GPSData(49, 13, 200) });
        // These are the midpoints of the extremes, not the means. The latitude is (48+50)/2 = 49,
        // the longitude (10+13)/2 = 11.5 where the mean would be 11.33, and the altitude
        // (100+300)/2 = 200.
        Assert.Equal(new[] { 49.0, 11.5, 200.0 }, new[] { centre.Lat, centre.Lon, centre.Alt });
    }

    [Fact]
    public void ServerKeepsLayerFilesAndServesEachUpdateOnceAfterItsPredecessor()
    {
        // Port 0 lets the system pick a free port; the listener is stopped so the server can bind
        // the port itself.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        GeoWebServerData data = new GeoWebServerData { Binding = "Local", Port = ((IPEndPoint)free.LocalEndpoint).Port, ServiceName = "SiguardUI" };
        free.Stop();
        string url = "http://127.0.0.1:" + data.Port + "/SiguardUI/";
        XmlDocument update = new XmlDocument();
        update.LoadXml("<kml />");
        // Disposing the server at the end of the using block shuts it down.
        using (LocalGeoWebServer server = new LocalGeoWebServer(data))
        {
            server.Run();
            server.AddBaseFile(data.Href + "Grid.kml", model.GetView("Grid").build());
            // Three temporary files with the same content, served as temp1 to temp3.
            server.AddTempFile(update);
            server.AddTempFile(update);
            server.AddTempFile(update);
            // The listener thread may not listen yet, and the served number is kept across servers:
            // temp1 is fetched first, so the order check starts from it.
            for (int tries = 0; ; tries++)
            {
                try { new WebClient().DownloadString(url + "temp1.kml"); break; }
                catch (WebException) when (tries < 40) { Thread.Sleep(50); }
            }

            // The request for temp3 must wait until temp2 has been served; the 300 ms pause shows
            // it is still blocked.
            Task<string> third = Task.Run(() => new WebClient().DownloadString(url + "temp3.kml"));
            Thread.Sleep(300);
            Assert.False(third.IsCompleted);
            new WebClient().DownloadString(url + "temp2.kml");
            // Once temp2 is out, the waiting request for temp3 completes.
            Assert.Contains("<kml />", third.Result);
            // A temporary file is served once; a second request for temp2 fails.
            Assert.Throws<WebException>(() => new WebClient().DownloadString(url + "temp2.kml"));

            Assert.False(server.BaseFileSent);
            new WebClient().DownloadString(url + "Grid.kml");
            // A base file stays: the second fetch still returns it, and the flag is set only after
            // it is fetched.
            Assert.Contains("PMU1 substation", new WebClient().DownloadString(url + "Grid.kml"));
            Assert.True(server.BaseFileSent);
        }
    }

    [Fact]
    public void InfoBoxShowsKiloVoltsAnOpenBreakerAndASmallAngleWithTheirLeadingZero()
    {
        // An info box for item 1 showing channels 1 and 6; setChart supplies their names and
        // units.
        using (GeoControl box = new GeoControl("PMU1 substation", "1", new List<long> { 1, 6 }, System.Drawing.Point.Empty))
        {
            box.setChart(config.ChartMeasurementList);
            ChannelDataContainer data = new ChannelDataContainer();
            data.addChannelValue(new ChannelData { Id = 1, Time = 1, Value = 245, Angle = 0.5 });
            data.addChannelValue(new ChannelData { Id = 6, Time = 1, Value = 0 });
            box.OnReceive(data);
            // Channel 1 shows kV and the angle 0.5 with its leading zero; channel 6 at 0 shows an
            // open breaker with no unit or angle. Lines are joined with \n.
            Assert.Equal("PMU1_U1: 245 kV < 0.5°\nCB1_CLOSED: 0  \n", box.Controls.OfType<Label>().Single().Text);
        }
    }

    [Fact]
    public void AnInfoBoxIsDraggedByItsText()
    {
        using (GeoControl box = new GeoControl("PMU1 substation", "1", new List<long> { 1, 6 }, System.Drawing.Point.Empty))
        {
            box.setChart(config.ChartMeasurementList);
            box.MoveTo(new System.Drawing.Point(20, 100));
            Label text = box.Controls.OfType<Label>().Single();
            // pressed at (10, 20) on the text, moved to (40, 50) and released there
            foreach (string handler in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
            {
                int at = handler == "OnMouseDown" ? 10 : 40;
                // Calls the protected mouse handlers through reflection to simulate input on the
                // label. Pressed at (10, 20) and moved to (40, 50), the box moves by (30, 30),
                // from (20, 100) to (50, 130).
                typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(text, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at, at + 10, 0) });
            }
            Assert.Equal(new System.Drawing.Point(50, 130), box.Location);
        }
    }

    [Fact]
    public void AFavouriteKeepsTheWorldMapDocked()
    {
        // A fresh configuration directory per run, so saved favourites neither come from nor reach
        // another run's settings.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString()));
        using (Form shell = new Form())
        {
            SiguardDockPanelWorkspace dock = new SiguardDockPanelWorkspace();
            shell.Controls.Add(dock);
            shell.Show();
            FavoriteManager favorites = new FavoriteManager(dock);
            // another module's views, as in the shell
            Fake<IxFavSerializer> lists = new Fake<IxFavSerializer>();
            lists.On["get_FavId"] = a => "EventAlarm";
            lists.On["Deserialize"] = a => new Dictionary<long, Control>();
            favorites.RegisterFavSerializer(lists.Object);
            WorkItem root = new WorkItem();
            Fake<IShellService> shellService = new Fake<IShellService>();
            shellService.On["get_FavoriteManager"] = a => favorites;
            // Forwards showing a view to the real dock, so the world map view lands in it.
            shellService.On["ShowInDockWorkspace"] = a => { dock.Show(a[0]); return null; };
            root.Services.Add<IShellService>(shellService.Object);
            Fake<IGEService> ge = new Fake<IGEService>();
            ge.On["get_GeoControlData"] = a => new List<GeoControlData>();
            root.Services.Add<IGEService>(ge.Object);
            root.Services.Add<IConfigurationService>(new Fake<IConfigurationService>().Object);
            root.Services.Add<IDPService>(new Fake<IDPService>().Object);
            // Running the module controller opens the world map through the shell service, ready
            // to be saved as a favourite.
            root.WorkItems.AddNew<ControlledWorkItem<Siemens.Energy.Siguard.UI.Domain.WorldmapModule.ModuleController>>().Controller.Run();
            favorites.SaveFavorite("Map");
            favorites.LoadFavorite("Map");
            // After saving and loading, the dock holds exactly one view, the world map.
            Assert.Equal("World map", ((Control)dock.SmartParts.Single()).Text);
        }
    }

    [Fact]
    public void OfflineTheInfoBoxShowsTheValuesAtTheTimeMarker()
    {
        // DateTime ticks are 100 ns, so one second is ten million ticks.
        const long Second = 10000000L;
        WorkItem root = new WorkItem();
        // Loading the service module registers the services the world map needs, among them the
        // IDPService read below.
        root.Items.AddNew<Siemens.Energy.Siguard.UI.Domain.Services.SiGuardServiceModule.Module>().Load();
        IDPService dp = root.Services.Get<IDPService>();
        Fake<IShellService> shell = new Fake<IShellService>();
        shell.On["get_FavoriteManager"] = a => new Fake<IxFavManager>().Object;
        root.Services.Add<IShellService>(shell.Object);
        root.WorkItems.AddNew<ControlledWorkItem<Siemens.Energy.Siguard.UI.Domain.WorldmapModule.ModuleController>>().Controller.Run();
        // The world map module opens the info box itself as a form, which is found here among the
        // open forms.
        using (GeoControl box = Application.OpenForms.OfType<GeoControl>().Single())
        {
            Label text = box.Controls.OfType<Label>().Single();
            long now = DateTime.UtcNow.Ticks;
            // Processes window messages n times with 20 ms pauses, so service updates reach the
            // label.
            Action<int> pump = n => { for (int i = 0; i < n; i++, Thread.Sleep(20)) Application.DoEvents(); };
            Func<long, string> marker = at =>
            {
                // Only the third time changes: the marker, the given number of seconds before now.
                // The window starts 120 s back and ends now.
                dp.ChangeLocator(new LocatorInformation(now - 120 * Second, now - 120 * Second, now - at * Second, now, now) { MouseUp = true });
                pump(50);
                return text.Text;
            };
            // Waits up to 20 rounds for the data service to come up before switching offline.
            for (int i = 0; i < 20 && !dp.IsPdpStateUp; i++)
            {
                pump(10);
            }
            dp.ChangeOnline(false);
            marker(60);
            // The first marker starts loading the window; waits until the text no longer holds
            // Value and reading has stopped.
            for (int i = 0; i < 20 && (text.Text.Contains("Value") || dp.IsReadingData); i++)
            {
                pump(50);
            }
            // the window's data loaded, the box reads the sample at the marker: five samples (s) on, PMU1_U1's angle differs
            // anywhere in the stand-in's 20 s cycle
            Assert.NotEqual(marker(55), marker(60));
        }
        ((IDisposable)dp).Dispose();
    }
}
