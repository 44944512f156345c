/*
 * Runs a minimal smart-client application whose shell form hosts one dock workspace, then inspects
 * the root work item it built. The first checks confirm that the root's module enumerator and
 * module loader services are the dependent-module implementations. A view is then docked, and the
 * test follows it through the root's services: the active-view monitor must report it, and the
 * workspace locator must map it back to the shell's dock workspace.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Xunit;

public class SmartClientApplicationTests
{
    public class Shell : Form
    {
        public readonly SiguardDockPanelWorkspace DockWorkspace = new SiguardDockPanelWorkspace { Name = "DockingWorkspace" };

        public Shell()
        {
            Controls.Add(DockWorkspace);
        }
    }

    /// <summary>
    /// Start does nothing, so Run only builds the root work item and shell, and the test drives the
    /// shell itself afterwards.
    /// </summary>
    private class Application : SmartClientApplication<WorkItem, Shell>
    {
        protected override void Start()
        {
        }
    }

    [Fact]
    public void TheApplicationRunsOnItsOwnServicesAndFollowsTheActiveView()
    {
        Application application = new Application();
        application.Run();
        WorkItem root = application.RootWorkItem;
        Assert.IsType<XmlStreamDependentModuleEnumerator>(root.Services.Get<IModuleEnumerator>());
        Assert.IsType<DependentModuleLoaderService>(root.Services.Get<IModuleLoaderService>());

        // The using block disposes the shell once the active-view and locator checks are done.
        using (application.Shell)
        {
            application.Shell.Show();
            Label view = new Label();
            // Docking the label is the only step between the two assertions below, so both
            // services must have picked up the view from this call alone.
            application.Shell.DockWorkspace.Show(view);
            Assert.Same(view, root.Services.Get<IActiveViewMonitorService>().ActiveView);
            Assert.Same(application.Shell.DockWorkspace, root.Services.Get<IWorkspaceLocatorService>().FindContainingWorkspace(root, view));
        }
    }
}
