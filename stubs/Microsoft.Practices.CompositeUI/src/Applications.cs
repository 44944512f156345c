// Stand-in for the CAB application classes (Microsoft.Practices.CompositeUI.WinForms.FormShellApplication and
// Microsoft.Practices.CompositeUI.WPF.WPFFormShellApplication), written from the project's callers. Run() makes
// the root WorkItem, calls AddBuilderStrategies, adds the module enumerator and loader, calls AddServices, builds
// the shell through the root WorkItem (so its publications, subscriptions and the workspaces in its control tree
// are wired), calls AfterShellCreated, loads the modules and calls Start, which runs the shell form. No WPF content
// is hosted.
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    public class FormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        public TWorkItem RootWorkItem { get; private set; }
        public TShell Shell { get; private set; }

        public void Run()
        {
            RootWorkItem = new TWorkItem();
            AddBuilderStrategies(RootWorkItem.Builder);
            RootWorkItem.Services.AddNew<FileCatalogModuleEnumerator, IModuleEnumerator>();
            RootWorkItem.Services.AddNew<ModuleLoaderService, IModuleLoaderService>();
            AddServices();
            RootWorkItem.Builder.BuildUp(RootWorkItem, RootWorkItem, "RootWorkItem");
            Shell = RootWorkItem.Items.AddNew<TShell>("Shell");
            AfterShellCreated();
            IModuleEnumerator modules = RootWorkItem.Services.Get<IModuleEnumerator>(true);
            RootWorkItem.Services.Get<IModuleLoaderService>(true).Load(RootWorkItem, modules.EnumerateModules());
            Start();
        }

        // The stand-in's Builder takes no extra strategies; the hook stays for the callers' overrides.
        protected virtual void AddBuilderStrategies(Builder builder)
        {
        }

        protected virtual void AddServices()
        {
        }

        protected virtual void AfterShellCreated()
        {
        }

        protected virtual void Start()
        {
            Application.Run(Shell);
        }
    }
}

namespace Microsoft.Practices.CompositeUI.WPF
{
    public class WPFFormShellApplication<TWorkItem, TShell> : WinForms.FormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
    }
}
