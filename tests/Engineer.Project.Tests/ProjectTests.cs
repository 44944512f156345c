/*
 * Tests the project service and the validation service that ProjectFixture joins: creating,
 * saving, reopening, closing and activating project Alpha, undo and redo over config and graphics
 * edits, the measurement list and print paging. Small helpers plug into the WorkItem.
 * ActivationListener counts activation events, MeasurementList stands in as a presenter's view,
 * and FixedValidator returns whatever infos the test sets. Other tests use XMLConfigHandler and
 * ConfigData directly, with no project, to read older file versions, check IDs and copy
 * configurations.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI.EventBroker;
using Moq;
using PDP_CONFIG;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.ProjectModule;
using Siemens.Energy.Siguard.Engineer.ProjectService;
using Xunit;

/// <summary>Counts the validation runs that allow activation, under the topic Engineer.ProjectModule subscribes.</summary>
public class ActivationListener
{
    /// <summary>
    /// Raised once per validation run that allows activation; tests compare it after
    /// StartValidation.
    /// </summary>
    public int Count;

    /// <summary>
    /// The topic string, trailing space included, must match the publisher's exactly, or no event
    /// reaches this method.
    /// </summary>
    [EventSubscription("You may activate now. ")]
    public void OnActivate(object sender, EventArgs<DateTime> e) { Count++; }
}

/// <summary>
/// Stands in as the view of PropertyListViewPresenter and keeps the last array pushed to it, so
/// tests can count the rows and read the name in column 1.
/// </summary>
class MeasurementList : IPropertyListView
{
    public string[,] Rows;
    public void UpdateAllMeasurementList(string[,] arr) { Rows = arr; }
    public string WorkspaceName { get { return ""; } }
}

/// <summary>
/// Returns Infos exactly as set, so a test can change the validation results between runs.
/// </summary>
class FixedValidator : IValidator
{
    public ValidationInfo[] Infos;
    public IEnumerable<ValidationInfo> Validate() { return Infos; }
}

/// <summary>The project service as ProjectFixture joins it, with a listener for the activation topic.</summary>
public class ProjectTests : ProjectFixture
{
    readonly ActivationListener activation;

    /// <summary>
    /// The listener is added through the WorkItem so the event broker attaches OnActivate; an
    /// instance made with new would never be called.
    /// </summary>
    public ProjectTests()
    {
        activation = workItem.Items.AddNew<ActivationListener>();
    }

    IConfigData Data { get { return project.PMUConfigData; } }

    /// <summary>
    /// Each call is one saved edit with the eCalculation update type, and that is what undo and
    /// redo step over in the tests below.
    /// </summary>
    void Rename(string name)
    {
        Data.PSS.Name = name;
        Data.SaveChanges(eProjectUpdateType.eCalculation);
    }

    [Fact]
    public void New_project_is_made_from_the_template_and_validates_without_errors()
    {
        Assert.True(project.CreateProject("Alpha"));

        // Ordinal ordering keeps the expected array independent of culture; exactly these six
        // files may exist, and no others.
        Assert.Equal(new[] { "Alpha.sef", "GraphicConfig.xml", "GraphicConfig.xsd", "PDP_Config.xml", "PDP_Config.xsd", "PDP_ConfigTemp.xml" },
            Directory.GetFiles(Dir).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        Assert.Equal("Alpha", project.ProjectName);
        // A fresh project validates with no errors, and that one run raises the activation topic
        // once.
        validation.StartValidation();
        Assert.Equal(0, validation.ErrorCount());
        Assert.Equal(1, activation.Count);
    }

    [Fact]
    public void Saved_edits_come_back_when_the_project_is_reopened_by_a_path_of_this_machine()
    {
        project.CreateProject("Alpha");
        Rename("Grid state");
        Assert.True(project.CanSave());

        Assert.True(project.SaveProject());
        // Saving clears the unsaved state the rename set.
        Assert.False(project.CanSave());
        Assert.True(project.CloseProject());
        // Reopening reloads from disk, so the name checked next must have come from the saved
        // file.
        Assert.True(project.OpenProject(Dir + "Alpha.sef"));

        Assert.Equal("Grid state", Data.PSS.Name);
        // The project name is also written into the config file's ProjectName attribute.
        Assert.Equal("Alpha", XElement.Load(Dir + "PDP_Config.xml").Attribute("ProjectName").Value);
    }

    [Fact]
    public void Undo_and_redo_step_through_the_edits()
    {
        project.CreateProject("Alpha");
        string first = Data.PSS.Name;
        Rename("A");
        Rename("B");

        // Two renames give two undo steps: B goes back to A, then A to the name the template gave;
        // a single redo returns to A.
        project.UndoProject();
        Assert.Equal("A", Data.PSS.Name);
        project.UndoProject();
        Assert.Equal(first, Data.PSS.Name);
        Assert.True(project.CanRedo());
        project.RedoProject();
        Assert.Equal("A", Data.PSS.Name);
    }

    [Fact]
    public void Undo_of_an_edit_made_before_any_project_brings_back_the_blank_data()
    {
        // No project is created here, so the edit goes to the service's initial data.
        string first = Data.PSS.Name;
        Rename("A");

        // Undo must restore that initial data even though no project is open.
        project.UndoProject();

        Assert.Equal(first, Data.PSS.Name);
    }

    [Fact]
    public void Undo_and_redo_over_a_config_edit_then_a_graphics_edit_take_one_step_each()
    {
        XmlDocument g0 = new XmlDocument(), g2 = new XmlDocument();
        Mock<IxGeoModel> geo = new Mock<IxGeoModel>();
        // GetGeneration returns g0 on its first call and g2 on its second, so the test can tell
        // which document undo and redo hand back.
        geo.SetupSequence(m => m.GetGeneration()).Returns(g0).Returns(g2);
        project.GeService = Mock.Of<IGEService>(s => s.GeModel == geo.Object);
        project.CreateProject("Alpha");
        string first = Data.PSS.Name;
        Rename("A");
        // Saving the same data again with the ECSPECIFICATION update type stands for the graphics
        // edit and adds a separate undo step.
        Data.SaveChanges(eProjectUpdateType.ECSPECIFICATION);

        // The first undo reverts only the graphics step: g0 goes back to the model while the name
        // stays A.
        project.UndoProject();
        geo.Verify(m => m.SetGeneration(It.Is<XmlDocument>(d => d == g0)));
        Assert.Equal("A", Data.PSS.Name);
        project.UndoProject();
        Assert.Equal(first, Data.PSS.Name);
        project.RedoProject();
        Assert.Equal("A", Data.PSS.Name);
        // Redoing the config step must not apply a graphics document.
        geo.Verify(m => m.SetGeneration(It.Is<XmlDocument>(d => d == g2)), Times.Never());
    }

    [Fact]
    public void Available_measurements_follow_each_edit()
    {
        var list = new MeasurementList();
        // The presenter is added to the WorkItem before CreateProject, so it receives the
        // service's updates and fills the list when the project is created.
        workItem.Items.AddNew<PropertyListViewPresenter>().View = list;
        project.CreateProject("Alpha");
        int rows = list.Rows.GetLength(0);

        // Once saved, the calculation adds exactly one row at the end. For example, with 10 rows
        // before there are 11 after, and row 10 holds C1 in column 1.
        Data.AddNewCalculation(new Calculation { ID = 1200, Name = "C1" });
        Data.SaveChanges(eProjectUpdateType.eCalculation);

        Assert.Equal(rows + 1, list.Rows.GetLength(0));
        Assert.Equal("C1", list.Rows[rows, 1]);
    }

    [Fact]
    public void Closed_project_leaves_nothing_to_undo_and_validates_as_no_project()
    {
        project.CreateProject("Alpha");
        Rename("A");

        project.CloseProject();

        // After closing, nothing can be undone and calling UndoProject does not fail; validation
        // then reports a single NOPROJECT info.
        Assert.False(project.CanUndo());
        project.UndoProject();
        var info = Assert.Single(validation.GetValidationInfo());
        Assert.Equal(eValidationTopic.NOPROJECT, info.Topic);
    }

    [Fact]
    public void Activation_copies_the_four_files_to_RT_and_the_next_open_marks_them_in_use()
    {
        project.CreateProject("Alpha");
        project.SaveProject();

        Assert.True(project.ActivateProject());
        Assert.Equal(4, Directory.GetFiles(root + "RT").Length);
        // The UI started on it reads the graphics file the configuration names.
        Assert.True(File.Exists(root + "RT/" + (string)XElement.Load(root + "RT/PDP_Config.xml").Element("Common").Element("UIApplication").Attribute("geConfigFile")));
        // The flag is false straight after activation and turns true only when the project is
        // opened again.
        Assert.False(project.RTmight_be_prevented_from_working());
        project.OpenProject(Dir + "Alpha.sef");
        Assert.True(project.RTmight_be_prevented_from_working());
    }

    [Fact]
    public void Channels_of_every_type_survive_open_and_save()
    {
        project.CreateProject("Alpha");
        XElement config = XElement.Load(Dir + "PDP_Config.xml");
        // A PDCServers block is written into the file directly, bypassing the service, with one
        // PMU server holding one channel of each kind, Unknown included.
        config.Add(XElement.Parse(@"<PDCServers name='PDC' internalPDCServerID='1'>
            <PDCServer localPort='4712' remotePort='4713' localAddr='127.0.0.1' pdcServerID='1' name='S1' pdcServerName='S1' internalPDCServerID='0' remoteAddr='127.0.0.1' commType='udp' repRate='50'>
              <PMUServer stationName='St' pmuServerID='1' fnom='50'>
                <Analog refID='1001' channelName='U1' type='PositiveSequence' /><Other refID='1002' channelName='I1' type='Basic' />
                <Freq refID='1003' /><Unknown refID='1006' channelName='X' />
              </PMUServer></PDCServer></PDCServers>"));
        config.Save(Dir + "PDP_Config.xml");

        // The open and save round-trip that block, so element names and their order must come back
        // unchanged.
        project.OpenProject(Dir + "Alpha.sef");
        project.SaveProject();

        Assert.Equal(new[] { "Analog", "Other", "Freq", "Unknown" },
            XElement.Load(Dir + "PDP_Config.xml").Descendants("PMUServer").Elements().Select(e => e.Name.LocalName));
    }

    [Fact]
    public void Version_2_00_protocol_settings_keep_their_values()
    {
        string file = root + "V200.xml";
        File.WriteAllText(file, "<PDP_CONFIG version='V2.00'><Common><Protocol noOfThreads='3' chatterBlockingDuration='1' rcvErrToleranceCount='2' recoveryDelay='7' timeSyncActive='true' /></Common></PDP_CONFIG>");

        // Read gets the template config beside the V2.00 file. The protocol values must come out
        // of commonV21 unchanged, as the strings 3 and 7.
        IConfigData data = new XMLConfigHandler().Read(file, root + "Engineer/_Template/PDP_Config.xml");

        Assert.Equal("3", data.commonV21.Protocol.noOfThreads);
        Assert.Equal("7", data.commonV21.Protocol.recoveryDelay);
    }

    [Fact]
    public void Version_1_00_device_keeps_its_repetition_rate()
    {
        string file = root + "V100.xml";
        File.WriteAllText(file, "<PDP_CONFIG version='V1.00'><PDCs><PDC CommType='udp' IPAddr='127.0.0.1:4712' PDCID='3' RepRate='25' name='D1' /></PDCs></PDP_CONFIG>");

        // A V1.00 device is a PDC element with a RepRate attribute; after reading it is PMUDevs[0]
        // with RepRate 25.
        IConfigData data = new XMLConfigHandler().Read(file, root + "Engineer/_Template/PDP_Config.xml");

        Assert.Equal(25, data.PMUDevs[0].RepRate);
    }

    [Fact]
    public void Id_check_passes_a_PSR_job_without_modes()
    {
        var data = new ConfigData();
        // The PSR's only job has no PSModes set; IsIdUsed must walk it without failing and report
        // 1500 as free.
        data.psrs = new PDP_CONFIGApplicationsPSRs { PSR = new[] { new PDP_CONFIGApplicationsPSRsPSR { psrID = 11, Jobs = new[] { new PDP_CONFIGApplicationsPSRsPSRJob { psrID = 12 } } } } };

        Assert.False(data.IsIdUsed(1500));
    }

    [Fact]
    public void Copies_of_a_configuration_keep_its_PDC_servers()
    {
        var data = new ConfigData { PDCServers_name = "PDC" };
        data.NewPDCServer();
        data.NewPDCServer();
        data.PDCServers[1].name = "S2";
        // Clone keeps the servers and their names.
        Assert.Equal("S2", ((ConfigData)data.Clone()).PDCServers[1].name);

        data.NewPDCServer();
        data.PDCServers[2].name = "S3";
        // The original now has indices 0 to 2. The copy's own NewPDCServer adds index 3 with an
        // empty name, and the original is left untouched.
        var copy = new ConfigData(data);
        copy.NewPDCServer();

        Assert.Equal(new[] { "S2", "S3", "" }, copy.PDCServers.Skip(1).Take(3).Select(s => s.name));
        Assert.Equal("PDC", copy.PDCServers_name);
    }

    [Fact]
    public void Incidence_key_of_an_event_text_is_its_key()
    {
        project.CreateProject("Alpha");

        // The text is looked up among the created project's event texts and must map back to
        // CommFail.
        Assert.Equal(tIncidenceKey.CommFail, Data.GettIncidenceKey4Text("No link to the PDC"));
    }

    [Fact]
    public void Each_print_reads_the_prepared_file_of_the_project_from_its_top()
    {
        project.CreateProject("Alpha");
        // PreparePrinting writes Print.xml to the project folder, and printPage reads from it.
        project.PreparePrinting();
        int lines = File.ReadAllLines(Dir + "Print.xml").Length;
        var pages = new List<int>();

        // A margin one pixel high takes one line a page.
        using (var bitmap = new Bitmap(10, 10))
        using (var graphics = Graphics.FromImage(bitmap))
            for (int print = 0; print < 2; print++)
            {
                // Margin bounds one pixel high inside 10x10 page bounds mean each page holds one
                // line, so the page count follows the line count of Print.xml.
                var page = new PrintPageEventArgs(graphics, new Rectangle(0, 0, 10, 1), new Rectangle(0, 0, 10, 10), null);
                pages.Add(1);
                // The first page is printed, then one more for each time HasMorePages is set, and
                // each extra page is counted.
                for (project.printPage(null, page); page.HasMorePages; project.printPage(null, page)) pages[print]++;
            }

        // Equal counts show that the second print starts again at the top of the file; the range
        // allows one extra page at the end.
        Assert.Equal(pages[0], pages[1]);
        Assert.InRange(pages[0], lines, lines + 1);
    }

    [Fact]
    public void Only_errors_hold_back_activation()
    {
        var validator = new FixedValidator { Infos = new[] { new ValidationInfo(eValidationMsgType.Warning, eValidationTopic.PMU, "w") } };
        // The project service's own checks are removed, so only FixedValidator produces infos.
        validation.RemoveValidation(project);
        validation.AddValidator(validator);
        // A warning alone still allows activation, so the count goes to 1.
        validation.StartValidation();
        Assert.Equal(1, activation.Count);

        validator.Infos = new[] { validator.Infos[0], new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, "e") };
        // With an error added, both infos are reported and one error is counted, and the
        // activation count stays at 1.
        validation.StartValidation();

        Assert.Equal(1, validation.ErrorCount());
        Assert.Equal(2, validation.GetValidationInfo().Count);
        Assert.Equal(1, activation.Count);
    }
}
