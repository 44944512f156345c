using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.ProjectService;
using Siemens.Energy.Siguard.Engineer.ValidationModule;
using Xunit;

/// <summary>Counts the validation runs that allow activation, under the topic 020 subscribes.</summary>
public class ActivationListener
{
    public int Count;

    [EventSubscription("You may activate now. ")]
    public void OnActivate(object sender, EventArgs<DateTime> e) { Count++; }
}

class FixedValidator : IValidator
{
    public ValidationInfo[] Infos;
    public IEnumerable<ValidationInfo> Validate() { return Infos; }
}

/// <summary>
/// The project service and the validation service joined in one WorkItem as the Engineer's catalog
/// joins them, on a project root below the temp folder. Every message box is answered with Yes. The
/// runner's first argument stands where the Engineer's -ini: file stands: read from the folder the
/// runner started in, it names no folders, so the root is set where the INI's ProjectPath goes.
/// </summary>
public class ProjectTests : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "Engineer" + Guid.NewGuid().ToString("N")) + "/";
    readonly Timer answer = new Timer { Interval = 50 };
    readonly WorkItem workItem = new WorkItem();
    readonly ValidationService validation;
    readonly ProjectService service;
    readonly ActivationListener activation;
    readonly string cwd = Environment.CurrentDirectory;

    public ProjectTests()
    {
        string start = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(start, Environment.GetCommandLineArgs()[1]))) start = Path.GetDirectoryName(start);
        Environment.CurrentDirectory = start;
        answer.Tick += (s, e) => { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.DialogResult = DialogResult.Yes; };
        answer.Start();
        string template = root + "Engineer/_Template/";
        Directory.CreateDirectory(template);
        foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Engineer/_Template")))
            File.Copy(file, template + Path.GetFileName(file));
        // The graphics files are only copied by the project service.
        File.WriteAllText(template + "GraphicConfig.xml", "<GeoConfiguration />");
        File.WriteAllText(template + "GraphicConfig.xsd", "");
        validation = workItem.Services.AddNew<ValidationService, IValidationService>();
        service = workItem.Services.AddNew<ProjectService, IProjectService>();
        typeof(ProjectService).GetField("rootPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, root.Replace('/', '\\'));
        activation = workItem.Items.AddNew<ActivationListener>();
    }

    public void Dispose()
    {
        answer.Dispose();
        Environment.CurrentDirectory = cwd;
        foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories)) File.SetAttributes(file, FileAttributes.Normal);
        Directory.Delete(root, true);
    }

    string Dir { get { return root + "Engineer/Projects/Alpha/"; } }

    IConfigData Data { get { return service.PMUConfigData; } }

    void Rename(string name)
    {
        Data.PSS.Name = name;
        Data.SaveChanges(eProjectUpdateType.eCalculation);
    }

    [Fact]
    public void New_project_is_made_from_the_template_and_validates_without_errors()
    {
        Assert.True(service.CreateProject("Alpha"));

        Assert.Equal(new[] { "Alpha.sef", "GraphicConfig.xml", "GraphicConfig.xsd", "PDP_Config.xml", "PDP_Config.xsd", "PDP_ConfigTemp.xml" },
            Directory.GetFiles(Dir).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        Assert.Equal("Alpha", service.ProjectName);
        validation.StartValidation();
        Assert.Equal(0, validation.ErrorCount());
        Assert.Equal(1, activation.Count);
    }

    [Fact]
    public void Saved_edits_come_back_when_the_project_is_reopened_by_a_path_of_this_machine()
    {
        service.CreateProject("Alpha");
        Rename("Grid state");
        Assert.True(service.CanSave());

        Assert.True(service.SaveProject());
        Assert.False(service.CanSave());
        Assert.True(service.CloseProject());
        Assert.True(service.OpenProject(Dir + "Alpha.sef"));

        Assert.Equal("Grid state", Data.PSS.Name);
        Assert.Equal("Alpha", XElement.Load(Dir + "PDP_Config.xml").Attribute("ProjectName").Value);
    }

    [Fact]
    public void Undo_and_redo_step_through_the_edits()
    {
        service.CreateProject("Alpha");
        string first = Data.PSS.Name;
        Rename("A");
        Rename("B");

        service.UndoProject();
        Assert.Equal("A", Data.PSS.Name);
        service.UndoProject();
        Assert.Equal(first, Data.PSS.Name);
        Assert.True(service.CanRedo());
        service.RedoProject();
        Assert.Equal("A", Data.PSS.Name);
    }

    [Fact]
    public void Closed_project_leaves_nothing_to_undo_and_validates_as_no_project()
    {
        service.CreateProject("Alpha");
        Rename("A");

        service.CloseProject();

        Assert.False(service.CanUndo());
        service.UndoProject();
        var info = Assert.Single(validation.GetValidationInfo());
        Assert.Equal(eValidationTopic.NOPROJECT, info.Topic);
    }

    [Fact]
    public void Activation_copies_the_four_files_to_RT_and_the_next_open_marks_them_in_use()
    {
        service.CreateProject("Alpha");
        service.SaveProject();

        Assert.True(service.ActivateProject());
        Assert.Equal(4, Directory.GetFiles(root + "RT").Length);
        Assert.False(service.RTmight_be_prevented_from_working());
        service.OpenProject(Dir + "Alpha.sef");
        Assert.True(service.RTmight_be_prevented_from_working());
    }

    [Fact]
    public void Channels_of_every_type_survive_open_and_save()
    {
        service.CreateProject("Alpha");
        XElement config = XElement.Load(Dir + "PDP_Config.xml");
        config.Add(XElement.Parse(@"<PDCServers name='PDC' internalPDCServerID='1'>
            <PDCServer localPort='4712' remotePort='4713' localAddr='127.0.0.1' pdcServerID='1' name='S1' pdcServerName='S1' internalPDCServerID='0' remoteAddr='127.0.0.1' commType='udp' repRate='50'>
              <PMUServer stationName='St' pmuServerID='1' fnom='50'>
                <Analog refID='1001' channelName='U1' type='PositiveSequence' /><Other refID='1002' channelName='I1' type='Basic' />
                <Freq refID='1003' /><Unknown refID='1006' channelName='X' />
              </PMUServer></PDCServer></PDCServers>"));
        config.Save(Dir + "PDP_Config.xml");

        service.OpenProject(Dir + "Alpha.sef");
        service.SaveProject();

        Assert.Equal(new[] { "Analog", "Other", "Freq", "Unknown" },
            XElement.Load(Dir + "PDP_Config.xml").Descendants("PMUServer").Elements().Select(e => e.Name.LocalName));
    }

    [Fact]
    public void Version_2_00_protocol_settings_keep_their_values()
    {
        string file = root + "V200.xml";
        File.WriteAllText(file, "<PDP_CONFIG version='V2.00'><Common><Protocol noOfThreads='3' chatterBlockingDuration='1' rcvErrToleranceCount='2' recoveryDelay='7' timeSyncActive='true' /></Common></PDP_CONFIG>");

        IConfigData data = new XMLConfigHandler().Read(file, root + "Engineer/_Template/PDP_Config.xml");

        Assert.Equal("3", data.commonV21.Protocol.noOfThreads);
        Assert.Equal("7", data.commonV21.Protocol.recoveryDelay);
    }

    [Fact]
    public void Only_errors_hold_back_activation()
    {
        var project = new FixedValidator { Infos = new[] { new ValidationInfo(eValidationMsgType.Warning, eValidationTopic.PMU, "w") } };
        validation.RemoveValidation(service);
        validation.AddValidator(project);
        validation.StartValidation();
        Assert.Equal(1, activation.Count);

        project.Infos = new[] { project.Infos[0], new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, "e") };
        validation.StartValidation();

        Assert.Equal(1, validation.ErrorCount());
        Assert.Equal(2, validation.GetValidationInfo().Count);
        Assert.Equal(1, activation.Count);
    }
}
