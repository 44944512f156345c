/*
 * Runs the print module end to end on a real project. The constructor puts a one-item geo
 * configuration into the template, adds a calculation service and loads the module. It then points
 * the paper printer at a folder below the fixture root, creates and closes project Alpha, rewrites
 * its PDP_Config.xml from the sample project and reopens it. Each test edits the open project
 * through its config data, fires the global Print topic through a PrintCommand added to the
 * WorkItem, and reads back the single Alpha_*.html the printer wrote. Headings pulls section
 * titles out of that HTML so tests can check their order, and Assert.Contains checks exact table
 * rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.Engineer.CalculationService;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Xunit;

/// <summary>Project → Print as Engineer.ProjectModule publishes it.</summary>
public class PrintCommand
{
    /// <summary>
    /// The topic string and the global scope are how the WorkItem's event broker connects OnPrint
    /// to the subscriber, so both must stay as they are.
    /// </summary>
    [EventPublication("Print", PublicationScope.Global)]
    public event EventHandler<EventArgs> OnPrint;

    /// <summary>
    /// OnPrint is null unless the broker attached a subscriber, and raising a null event throws, so
    /// Print is only called on an instance created through workItem.Items.AddNew.
    /// </summary>
    public void Print() { OnPrint(this, EventArgs.Empty); }
}

/// <summary>
/// The print module loaded into a WorkItem beside the project, validation and calculation services, set up by
/// ProjectFixture; the project is the sample of tests/Engineer.Common.Tests opened from its folder, with one
/// geo item. The paper printer writes to a folder below the temp folder. Every message box is answered with Yes.
/// </summary>
public class PrintTests : ProjectFixture
{
    public PrintTests()
    {
        // This replaces the empty GraphicConfig.xml the fixture wrote, before the project is
        // created from the template. It gives the single geo item G1 whose two channel references
        // come out as U1 and B1 in the Graphics row asserted below.
        File.WriteAllText(template + "GraphicConfig.xml", "<GeoConfiguration><GeoItems><GeoItem name=\"G1\" displayedName=\"Bus 1\" GeoItemType=\"Substation\">"
            + "<description>North</description><ChannelReferences><Channel id=\"1001\" /><Channel id=\"1005\" /></ChannelReferences></GeoItem></GeoItems></GeoConfiguration>");
        // The service is added before Load, so it is already in the WorkItem beside the fixture's
        // validation and project services when the module starts.
        workItem.Services.AddNew<CalculationService, ICalculationService>();
        new Siemens.Energy.Siguard.Engineer.PrintModule.Module(workItem).Load();
        // The printed HTML lands in root/Print, which Print() searches; the folder is under the
        // fixture root and is deleted with it.
        Environment.SetEnvironmentVariable("PAPER_PRINTER_FOLDER", root + "Print");
        // Creating and then closing leaves the project folder and its PDP_Config.xml on disk,
        // ready to be rewritten before the reopen at the end.
        project.CreateProject("Alpha");
        project.CloseProject();
        // The sample with the settings, unit types and functions of the template.
        string xml = Dir + "PDP_Config.xml";
        // config is the sample project; created is the file the template produced, and only three
        // of its sections are taken.
        XElement config = XElement.Parse(ProjectFileTests.Project), created = XElement.Load(xml);
        // The name must be Alpha to match the project folder and the Alpha.sef that is opened
        // below.
        config.SetAttributeValue("ProjectName", "Alpha");
        config.Add(created.Element("Common"), created.Element("UnitTypes"), created.Element("Functions"));
        config.Save(xml);
        // If the open failed, every test would print the empty template instead of the sample.
        Assert.True(project.OpenProject(Dir + "Alpha.sef"));
    }

    /// <summary>
    /// Single() throws if the folder holds no Alpha_*.html or more than one, so each test prints
    /// once on its own fixture root.
    /// </summary>
    string Print()
    {
        workItem.Items.AddNew<PrintCommand>().Print();
        return File.ReadAllText(Directory.GetFiles(root + "Print", "Alpha_*.html").Single());
    }

    /// <summary>
    /// Takes h2 to h6 elements whose id is h followed by digits, and captures their text lazily up
    /// to the next closing tag. For example, &lt;h3 id="h4"&gt;Dev1&lt;/h3&gt; gives Dev1. An h1,
    /// or a heading without such an id, is skipped, and titles come back in document order.
    /// </summary>
    static string[] Headings(string html)
    {
        return Regex.Matches(html, "<h[2-6] id=\"h\\d+\">(.*?)</h").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
    }

    [Fact]
    public void Print_writes_each_section_with_the_project_data()
    {
        string html = Print();

        // The complete ordered list, so adding, dropping or moving a section fails the test.
        Assert.Equal(new[] { "PMU Devices", "Dev1", "Calculations", "Applications", "Voltage Stability Curves", "Type: 1 PMU", "Type: 2 PMUs",
            "Island State Detections", "I1", "Phasor Swing Recognitions", "P", "J", "Communication", "ICCP", "C", "Measurements",
            "Group Events", "PDC Servers", "S1", "OPC Server", "Graphics" }, Headings(html));
        // PMU U1 with unit, limits and its PSS factor; the calculation's formula; the ICCP object of U1, global; the event's key;
        // the PDC server's remote port and channel; the OPC item; the geo item's channels.
        Assert.Contains("<td>U1</td><td>Phasor</td><td>V</td><td>True</td><td>True</td><td>230</td><td>False</td><td>0</td><td>False</td><td>0</td>"
            + "<td>True</td><td>210</td><td>True</td><td>250</td><td>False</td><td>0</td><td>False</td><td>0</td><td>0.5</td>", html);
        Assert.Contains("<td>C1</td><td>CalculatedPhasor</td><td>V</td><td>False</td><td>1</td><td>Phasor E plus phasor F</td><td>A = E + F</td>", html);
        Assert.Contains("<td>U1.MAGN</td><td>Magnitude</td><td>False</td><td>1</td><td>0</td><td>True</td>", html);
        Assert.Contains("<td>PDPLimitHigh1Violated</td><td>Channel</td>", html);
        Assert.Contains("<td>U1</td><td>U1</td><td>PositiveSequence</td>", html);
        Assert.Contains("Remote Port:</span>4713</div>", html);
        Assert.Contains("<tr><td>U1</td><td>True</td></tr>", html);
        // G1's two channel references share one cell, separated by a newline.
        Assert.Contains("<td>G1</td><td>Bus 1</td><td>North</td><td>Substation</td><td>U1\nB1</td>", html);
    }

    [Fact]
    public void Print_shows_the_applications_and_communication_as_their_tabs_left_them()
    {
        // Each edit is saved with its own update type before printing, so the print sees the
        // renamed PSR and ICCP server.
        project.ApplicationConfigData.psrs.PSR[0].name = "P2";
        project.ApplicationConfigData.SaveChanges(eProjectUpdateType.GALVANIC_DATA_UPDATE);
        project.DataDistributionData.iccp.ICCPServer[0].name = "C2";
        project.DataDistributionData.SaveChanges(eProjectUpdateType.eDataDistribution);
        // The mode's output is the last application result.
        project.PMUConfigData.psrs.PSR[0].Jobs[0].PSModes.PSMode[0].Outputs[0].refID = "1300";
        // This change is made without SaveChanges; the Job Mode assertion expects the print to
        // read it as it stands.
        project.PMUConfigData.psrs.PSR[0].Jobs[0].jobMode = PDP_CONFIG.tPSRJobMode.ActivePower;

        string html = Print();
        string[] headings = Headings(html);

        Assert.Contains("P2", headings);
        Assert.Contains("C2", headings);
        Assert.Contains("<td>M</td><td>Frequency</td><td>R1</td><td>True</td>", html);
        Assert.Contains("Job Mode:</span>ActivePower</div>", html);
    }

    [Fact]
    public void Print_leaves_out_a_PMU_reference_whose_measurement_is_missing()
    {
        // NoRef is raised by one first, and the slot at the new value gets ID 9999, which refers
        // to no measurement of the sample.
        PMU pmu = project.PMUConfigData.PMUDevs[0].PMUs[0];
        pmu.Ref[++pmu.NoRef].RefID = 9999;

        string html = Print();

        // The PMU row and the later Calculations section are still printed, so the bad reference
        // is left out without ending the print.
        Assert.Contains("<td>U1</td><td>Phasor</td>", html);
        Assert.Contains("Calculations", Headings(html));
    }

    [Fact]
    public void Print_shows_a_calculation_whose_formula_is_not_chosen_yet()
    {
        // The calculation is added with NoRefIDs of -1 and no formula; it must still be listed by
        // name.
        project.CalculationConfigData.AddNewCalculation(new Calculation { ID = 1201, Name = "C2", NoRefIDs = -1 });

        string html = Print();

        Assert.Contains("<td>C2</td>", html);
    }

    [Fact]
    public void Print_shows_the_phasor_swing_recognitions_of_a_project_without_other_applications()
    {
        // With both counts set to -1, only the phasor swing recognitions remain under
        // Applications.
        project.ApplicationConfigData.NoNoseCurves = -1;
        project.ApplicationConfigData.NoISDs = -1;

        string[] headings = Headings(Print());

        Assert.Contains("Phasor Swing Recognitions", headings);
    }

    [Fact]
    public void Print_writes_the_OPC_server_without_an_item_list()
    {
        // The item list is null rather than empty; the OPC Server heading must still appear.
        project.DataDistributionData.opc.OPCDAServer.OPCDAItems = null;
        project.DataDistributionData.SaveChanges(eProjectUpdateType.eDataDistribution);

        Assert.Contains("OPC Server", Headings(Print()));
    }
}
