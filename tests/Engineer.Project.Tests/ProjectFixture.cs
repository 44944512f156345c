using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.ProjectService;
using Siemens.Energy.Siguard.Engineer.ValidationModule;

/// <summary>
/// The project service and the validation service joined in one WorkItem as the Engineer's catalog
/// joins them, on a project root below the temp folder holding a copy of the template. Every message box
/// is answered with Yes. The runner's first argument stands where the Engineer's -ini: file stands: read
/// from the folder the runner started in, it names no folders, so the root is set where the INI's
/// ProjectPath goes. Base of the Engineer test classes that work on a project (linked into their projects).
/// </summary>
public class ProjectFixture : IDisposable
{
    protected readonly string root = Path.Combine(Path.GetTempPath(), "Engineer" + Guid.NewGuid().ToString("N")) + "/";
    protected readonly string template;
    protected readonly WorkItem workItem = new WorkItem();
    protected readonly ValidationService validation;
    protected readonly ProjectService project;
    readonly Timer answer = new Timer { Interval = 50 };
    readonly string cwd = Environment.CurrentDirectory;

    public ProjectFixture()
    {
        string start = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(start, Environment.GetCommandLineArgs()[1]))) start = Path.GetDirectoryName(start);
        Environment.CurrentDirectory = start;
        answer.Tick += (s, e) => { foreach (Form f in new ArrayList(Application.OpenForms)) if (f.Modal) f.DialogResult = DialogResult.Yes; };
        answer.Start();
        template = root + "Engineer/_Template/";
        Directory.CreateDirectory(template);
        foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Engineer/_Template")))
            File.Copy(file, template + Path.GetFileName(file));
        // The graphics files are only copied by the project service.
        File.WriteAllText(template + "GraphicConfig.xml", "<GeoConfiguration />");
        File.WriteAllText(template + "GraphicConfig.xsd", "");
        validation = workItem.Services.AddNew<ValidationService, IValidationService>();
        project = workItem.Services.AddNew<ProjectService, IProjectService>();
        typeof(ProjectService).GetField("rootPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(project, root.Replace('/', '\\'));
    }

    public void Dispose()
    {
        answer.Dispose();
        Environment.CurrentDirectory = cwd;
        foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories)) File.SetAttributes(file, FileAttributes.Normal);
        Directory.Delete(root, true);
    }

    protected string Dir { get { return root + "Engineer/Projects/Alpha/"; } }
}
