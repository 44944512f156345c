/*
 * Starts the shell application in-process and checks what its start registers in the root
 * WorkItem. TestShell extends the shell's service setup in two ways. It swaps the module
 * enumerator for one that drops some catalog assemblies, and it registers a mocked project service
 * whose config data reports -1 counts. Its Start is overridden with an empty body, so whatever the
 * base Start does is skipped. Each test reads the root WorkItem, then adds a Publisher to it and
 * fires the title-bar and project-ready topics. It then checks the shell's title or which main
 * toolbar buttons are enabled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.WinForms;
using Moq;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Shell;
using Xunit;

namespace Engineer.Infrastructure.Tests
{
    public class ShellStartTests
    {
        // The Engineer's start without the message loop; the project service of the catalog is a mock of an
        // empty project, so the tabs that read a project's data stay out.
        private class TestShell : ShellApplication
        {
            /// <summary>
            /// Returns the file catalog's modules without those whose assembly path contains one of
            /// the listed fragments. The dots around each fragment make it match a whole name
            /// segment, so the ProjectModule assembly stays while the ProjectService one is
            /// dropped.
            /// </summary>
            private class CatalogWithoutProjectService : IModuleEnumerator
            {
                public IModuleInfo[] EnumerateModules()
                {
                    string[] left = { ".ProjectService.", ".PMUConfigModule.", ".CalculationModule.", ".ApplicationModule.", ".DataDistributionModule." };
                    // Any gets Contains as a method group, so one matching fragment is enough to
                    // leave a module out. Where keeps the remaining modules in catalog order.
                    return new FileCatalogModuleEnumerator().EnumerateModules().Where(m => !left.Any(m.AssemblyFile.Contains)).ToArray();
                }
            }

            /// <summary>
            /// The base runs first because the Remove below clears the enumerator it registered.
            /// After that, the filtered enumerator is the only one under IModuleEnumerator.
            /// </summary>
            protected override void AddServices()
            {
                base.AddServices();
                RootWorkItem.Services.Remove<IModuleEnumerator>();
                RootWorkItem.Services.Add<IModuleEnumerator>(new CatalogWithoutProjectService());
                // An empty project: no measurements, PMU devices, calculations or application results.
                Mock<IConfigData> data = new Mock<IConfigData>();
                // The counts act as last indexes, as the PMU tests show: one device gives
                // NoPMUDevs 0. So -1 means no items at all.
                data.Setup(d => d.NoMeasurements).Returns(-1);
                data.Setup(d => d.NoPMUDevs).Returns(-1);
                data.Setup(d => d.NoCalculations).Returns(-1);
                data.Setup(d => d.NoApplicationResults).Returns(-1);
                Mock<IProjectService> project = new Mock<IProjectService>();
                // Whichever of the two config-data properties a module reads, it gets the same
                // empty-count mock.
                project.Setup(p => p.PMUConfigData).Returns(data.Object);
                project.Setup(p => p.CalculationConfigData).Returns(data.Object);
                RootWorkItem.Services.Add<IProjectService>(project.Object);
            }

            protected override void Start()
            {
            }
        }

        /// <summary>
        /// Both topics are published at global scope. The events are wired only once the object is
        /// added to a WorkItem, which is why the tests create it through Items.AddNew.
        /// </summary>
        public class Publisher
        {
            [EventPublication(EventTopicNames.Titlebar, PublicationScope.Global)]
            public event EventHandler<EventArgs> Titlebar;

            [EventPublication(EventTopicNames.PROJECTEVENTDATAREADY, PublicationScope.Global)]
            public event EventHandler<EventArgs> ProjectReady;

            /// <summary>
            /// Raises the title first, then project-ready. The events are invoked directly, so they
            /// depend on subscribers being attached when the object is added to the root WorkItem.
            /// </summary>
            public void Fire(string title)
            {
                // The title travels as an EventArgs<string> through a handler declared on plain
                // EventArgs.
                Titlebar(this, new EventArgs<string>(title));
                ProjectReady(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Creates and runs a TestShell. It returns the app so the tests can reach both
        /// RootWorkItem and the Shell form.
        /// </summary>
        private static TestShell Start()
        {
            TestShell app = new TestShell();
            app.Run();
            return app;
        }

        [Fact]
        public void StartWiresSitesServicesWorkspacesAndCatalogModules()
        {
            TestShell app = Start();
            WorkItem root = app.RootWorkItem;

            Assert.True(new[] { "MainMenu", "MainToolbar", "MainStatus" }.All(root.UIExtensionSites.Contains));
            Assert.NotNull(root.Services.Get<IShellService>());
            // The skin object registered as a service must be the very instance the shell form
            // holds, not an equal copy.
            Assert.Same(app.Shell.skinObject, root.Services.Get<ISkinObject>());
            Assert.IsType<DeckWorkspace>(root.Workspaces["MainWorkspace"]);
            Assert.IsType<TabWorkspace>(root.Workspaces["MainTabWorkspace"]);
            // This reads the unfiltered file catalog, so the list includes the assemblies the test
            // shell leaves out. Assert.Equal compares element by element, so the order must also
            // match.
            Assert.Equal(new[] { "Siemens.Energy.Siguard.Engineer.ValidationModule.dll", "Siemens.Energy.Siguard.Engineer.ProjectService.dll", "Siemens.Energy.Siguard.Engineer.Domain.Services.GEService.dll", "Siemens.Energy.Siguard.Engineer.PMUService.dll", "Siemens.Energy.Siguard.Engineer.CalculationService.dll", "Siemens.Energy.Siguard.Engineer.DataDistributionService.dll", "Siemens.Energy.Siguard.Engineer.ApplicationService.dll", "Siemens.Energy.Siguard.Engineer.Infrastructure.Module.dll", "Siemens.Energy.Siguard.Engineer.ProjectModule.dll", "Siemens.Energy.Siguard.Engineer.PMUConfigModule.dll", "Siemens.Energy.Siguard.Engineer.CalculationModule.dll", "Siemens.Energy.Siguard.Engineer.ApplicationModule.dll", "Siemens.Energy.Siguard.Engineer.DataDistributionModule.dll", "Siemens.Energy.Siguard.Engineer.PrintModule.dll" },
                new FileCatalogModuleEnumerator().EnumerateModules().Select(m => m.AssemblyFile));
            // The infrastructure module's load shows up as a ControlledWorkItem of its
            // ModuleController among the root's child WorkItems.
            Assert.Contains(root.WorkItems, w => w.Value is ControlledWorkItem<Siemens.Energy.Siguard.Engineer.Infrastructure.Module.ModuleController>);

            // The escaped quotes make the title Project: "P1", and the shell text must equal it
            // exactly.
            root.Items.AddNew<Publisher>().Fire("Project: \"P1\"");
            Assert.Equal("Project: \"P1\"", app.Shell.Text);
        }

        [Fact]
        public void ProjectModuleGoesFromJustStartedToWorking()
        {
            TestShell app = Start();
            WorkItem root = app.RootWorkItem;
            // Finds a main toolbar item by its exact text. Single throws if no item, or more than
            // one, has that text.
            Func<string, bool> enabled = text => root.UIExtensionSites["MainToolbar"].OfType<ToolStripItem>().Single(i => i.Text == text).Enabled;

            // Before any project exists, New and Open are enabled while Save, Validate and Print
            // are not.
            Assert.Equal(new[] { true, true, false, false, false }, new[] { "New...", "Open", "Save", "Validate", "Print" }.Select(enabled));

            // After the project-ready topic, New and Open turn off and Validate and Print turn on.
            // Save stays off.
            root.Items.AddNew<Publisher>().Fire("");
            Assert.Equal(new[] { false, false, false, true, true }, new[] { "New...", "Open", "Save", "Validate", "Print" }.Select(enabled));
        }
    }
}
