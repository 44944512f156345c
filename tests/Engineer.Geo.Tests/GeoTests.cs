/*
 * Tests the geo graphics service, which is built through a CompositeUI WorkItem and runs against a
 * temporary copy of the graphics template, with mocked project and configuration data. The
 * constructor writes the settings file, switches the working directory, rewrites the template and
 * loads the project. Dispose undoes these steps in reverse. The tests drive the loaded service
 * through saving, its local web server, generation snapshots for undo, state ranges, validation
 * and the item properties presenter. xUnit builds a new instance for each test, so each test gets
 * its own folder, port and service.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Moq;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Domain.Services;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;
using Xunit;

/// <summary>
/// The graphics service as the Engineer's catalog builds it, on a copy of the shipped graphics template holding the
/// substation "Sub A" (channels 7 and 99) in the layer "Grid", which also links the top layer "Area", served on a free port. The project has measurement 7.
/// IniFileHandler reads the settings file named by the program's first argument, the runner's test assembly path,
/// relative to the working directory: a settings file with the InstallPath stands there in the test folder.
/// </summary>
public class GeoTests : IDisposable
{
    class PropertiesView : IGeoItemPropertiesView
    {
        public IxGeoItemProperties Shown;
        public void SetProperties(IxGeoItemProperties properties) { Shown = properties; }
        public void Clear() { Shown = null; }
        public void ShowChannels() { }
        public void ShowCoordinates() { }
        public void ShowProperties() { }
    }

    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so each instance gets its own folder
    /// name.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "Geo" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The constructor changes the working directory for the whole process, so the old value is
    /// kept here for Dispose to restore.
    /// </summary>
    readonly string cwd = Environment.CurrentDirectory;
    readonly string file;
    readonly int port;
    readonly Mock<IConfigData> data = new Mock<IConfigData>();
    readonly WorkItem workItem = new WorkItem();
    readonly GeoService service;

    public GeoTests()
    {
        // Creating the argument's directory part first lets a nested relative path be written
        // under dir.
        string ini = Path.Combine(dir, Environment.GetCommandLineArgs()[1]);
        Directory.CreateDirectory(Path.GetDirectoryName(ini));
        File.WriteAllText(ini, "InstallPath=\\tmp\\Geo\\\r\n");
        // This must happen before the project loads, so that the relative settings path resolves
        // to the file just written.
        Environment.CurrentDirectory = dir;

        // Binding port 0 lets the system pick a free loopback port. The listener stops at once so
        // the service's servers can take that port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Engineer/_Template/GraphicConfig.xml"));
        // Every SiguardUIConfiguration or EngineerConfiguration element gets the same port, so the
        // test knows where to connect.
        foreach (XmlElement server in doc.SelectNodes("//SiguardUIConfiguration|//EngineerConfiguration"))
            server.SetAttribute("Port", port.ToString());
        // All of the template's items are replaced by item 2 alone.
        doc.SelectSingleNode("//GeoItems").InnerXml = "<GeoItem id=\"2\" name=\"Sub A\" displayedName=\"Sub A\" GeoItemType=\"Substation\">" +
            "<coordinates>11.5,48.1,0</coordinates><ChannelReferences><Channel id=\"7\" /><Channel id=\"99\" /></ChannelReferences></GeoItem>";
        // //GeoView picks the first layer in document order, which the tests later find by the
        // name "Grid".
        doc.SelectSingleNode("//GeoView").InnerXml = "<GeoItemReference id=\"2\" order=\"1\" /><GeoViewReference id=\"3\" order=\"2\" />";
        // CloneNode(false) copies Grid's attributes but none of its children, so the new layer
        // starts empty. Its id, name and NetworkLink are then overwritten.
        XmlElement area = (XmlElement)doc.SelectSingleNode("//GeoViews").AppendChild(doc.SelectSingleNode("//GeoView").CloneNode(false));
        area.SetAttribute("id", "3"); area.SetAttribute("name", "Area"); area.SetAttribute("NetworkLink", "Area");
        file = Path.Combine(dir, "GraphicConfig.xml");
        doc.Save(file);

        data.Setup(d => d.NoMeasurements).Returns(0);
        // Only measurement 7 exists, so channel 99 on the item has no match in the project.
        data.Setup(d => d.Measurements).Returns(new[] { new Measurement { ID = 7, Name = "U L1" } });
        data.Setup(d => d.NoCalculations).Returns(-1);
        data.Setup(d => d.NoApplicationResults).Returns(-1);
        data.Setup(d => d.PMUDevs).Returns(new PMUDev[0]);
        Mock<IProjectService> project = new Mock<IProjectService>();
        project.Setup(p => p.GraphicsFileName).Returns(file);
        project.Setup(p => p.GraphicData).Returns(data.Object);
        workItem.Services.Add<IProjectService>(project.Object);
        workItem.Services.Add<IValidationService>(new Mock<IValidationService>().Object);
        // The project and validation services must be registered before this line, since AddNew
        // builds the service inside the WorkItem and registers it as IGEService.
        service = workItem.Services.AddNew<GeoService, IGEService>();
        // The load handler is called directly, so the graphics file is read before any test runs.
        service.OnProjectLoad(this, EventArgs.Empty);
    }

    public void Dispose()
    {
        // Google Earth starts in the background after the load.
        SpinWait.SpinUntil(service.Ready, 10000);
        service.Dispose();
        Environment.CurrentDirectory = cwd;
        // The recursive delete also removes the settings file and every saved graphics file.
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Saves through the service and then reads the file back from disk, so assertions see what was
    /// written rather than the in-memory model. It returns null if item 2 is missing.
    /// </summary>
    XmlElement SavedItem()
    {
        service.OnProjectSave(this, EventArgs.Empty);
        XmlDocument saved = new XmlDocument();
        saved.Load(file);
        return (XmlElement)saved.SelectSingleNode("//GeoItem[@id='2']");
    }

    [Fact]
    public void ProjectSaveWritesTheLoadedGraphicsBack()
    {
        XmlElement item = SavedItem();

        Assert.Equal("2.10", item.OwnerDocument.DocumentElement.GetAttribute("version"));
        Assert.Equal(new[] { "Sub A", "Substation", "11.5,48.1,0" }, new[] { item.GetAttribute("name"), item.GetAttribute("GeoItemType"), item["coordinates"].InnerText });
        Assert.Equal(new[] { "7", "99" }, item.SelectNodes("ChannelReferences/Channel/@id").Cast<XmlNode>().Select(n => n.Value));
        Assert.NotNull(item.OwnerDocument.SelectSingleNode("//GeoView[@name='Grid']/GeoItemReference[@id='2']"));
        // The template's type definitions remain in the saved file even though the constructor
        // replaced only the items and layer contents.
        Assert.NotNull(item.OwnerDocument.SelectSingleNode("//GeoItemType[@id='Line']"));
    }

    [Fact]
    public void TheLocalWebServerServesTheLayerKmlWithTheItem()
    {
        // The listener thread starts listening shortly after the service has started it.
        string kml = null;
        // Each failure before i reaches 40 waits 50 ms and retries. The 41st failure passes the
        // filter and fails the test, which allows about 2 s of waiting.
        for (int i = 0; kml == null; i++)
            try { kml = new WebClient().DownloadString("http://127.0.0.1:" + port + "/SiguardEngineerWebServer/Grid.kml"); }
            catch (WebException) when (i < 40) { Thread.Sleep(50); }

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(kml);
        XmlElement placemark = (XmlElement)doc.GetElementsByTagName("Placemark")[0];
        // The placemark id is "SiguardElement" followed by the item id.
        Assert.Equal("SiguardElement2", placemark.GetAttribute("id"));
        Assert.Equal("Sub A", placemark["name"].InnerText);
        Assert.Equal("11.5,48.1,0", placemark["Point"]["coordinates"].InnerText);
        Assert.Equal("ff0000ff", placemark["Style"]["IconStyle"]["color"].InnerText);
    }

    [Fact]
    public void UndoAndRedoOfTwoNewLayersRemoveAndRestoreBoth()
    {
        GeoConfig geo = (GeoConfig)service.GeModel;
        IxGeoViewProperties grid = geo.Views.First(v => v.Properties.Name == "Grid").Properties;
        // GetGeneration captures the whole model as an XmlDocument. SetGeneration later replaces
        // the model with such a snapshot, which is how undo and redo work.
        XmlDocument before = geo.GetGeneration();
        geo.CreateView(new GeoViewProperties { Name = "New 1" }, grid, -1, eProjectUpdateReason.Update);
        geo.CreateView(new GeoViewProperties { Name = "New 2" }, grid, -1, eProjectUpdateReason.Update);
        XmlDocument after = geo.GetGeneration();

        geo.SetGeneration(before);
        Assert.Empty(geo.Views.Where(v => v.Properties.Name.StartsWith("New")));
        geo.SetGeneration(after);
        // Sorting makes the check independent of where the new layers are placed.
        Assert.Equal(new[] { "New 1", "New 2" }, geo.Views.Select(v => v.Properties.Name).Where(n => n.StartsWith("New")).OrderBy(n => n));
    }

    [Fact]
    public void AStateWithOneInclusiveBoundHoldsThatBoundAndNotTheOther()
    {
        GeoItemStyle_StateElement low = new GeoItemStyle_StateElement("Low", 10, false, 0, true, null);
        GeoItemStyle_StateElement high = new GeoItemStyle_StateElement("High", 20, true, 10, false, null);

        // Value 10 lies in neither state: Low excludes its upper bound of 10 and High excludes its
        // lower bound of 10.
        Assert.Equal(new[] { true, false, false, true }, new[] { low.hasValue(0), low.hasValue(10), high.hasValue(10), high.hasValue(20) });
    }

    [Fact]
    public void ValidationReportsChannelsTheProjectLacks()
    {
        string[] infos = service.Validate().Select(v => v.Message).ToArray();

        Assert.Contains(infos, i => i.Contains("non existing Channel: 99"));
        // The trailing space limits the match to channel 7 itself, not ids that merely begin with
        // 7.
        Assert.DoesNotContain(infos, i => i.Contains("Channel: 7 "));
        Assert.Single(infos, i => i == "Graphics Element 'Area' is referenced more than one time");
    }

    [Fact]
    public void AnEditInThePanelIsStoredForUndoSavedAndUndone()
    {
        // AddNew gives the presenter the WorkItem's services, including the geo service.
        GeoItemPropertiesViewPresenter presenter = workItem.Items.AddNew<GeoItemPropertiesViewPresenter>();
        PropertiesView view = new PropertiesView();
        presenter.View = view;
        // The selection is keyed by the tree node's Tag, which holds the item id as a string.
        service.GeItemModel.SetSelectedNode(new TreeNode { Tag = "2" });
        presenter.OnSelectedItem(null);
        XmlDocument before = service.GeModel.GetGeneration();

        presenter.NameChanged("Sub B", true);

        // The edit has to reach the configuration data as an ECSPECIFICATION change.
        data.Verify(d => d.SaveChanges(eProjectUpdateType.ECSPECIFICATION));
        Assert.Equal("Sub B", SavedItem().GetAttribute("name"));
        // Restoring the earlier snapshot also pushes the old properties back to the view, and the
        // next save writes the old name.
        service.GeModel.SetGeneration(before);
        Assert.Equal("Sub A", view.Shown.Name);
        Assert.Equal("Sub A", SavedItem().GetAttribute("name"));
    }
}
