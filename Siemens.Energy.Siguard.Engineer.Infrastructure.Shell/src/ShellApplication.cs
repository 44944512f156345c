/*
 * Main runs the CAB application, which builds the ShellForm; once the shell exists,
 * AfterShellCreated shows a ShellLayoutView in the main workspace, registers its menu, toolbar and
 * status strip as named UI extension sites, and adds the shell and skin services to the root work
 * item.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Shell.Services;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Shell
{
    /// <summary>
    /// The Engineer program. CAB builds the ShellForm; the layout, the UI extension sites and the
    /// shell's services are in place before the modules of ProfileCatalog.xml load.
    /// </summary>
    public class ShellApplication : FormShellApplication<WorkItem, ShellForm>
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            new ShellApplication().Run();
        }

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();

            ShellLayoutView layout = RootWorkItem.SmartParts.AddNew<ShellLayoutView>();
            RootWorkItem.Workspaces[WorkspaceNames.MainWorkspace].Show(layout);
            // Modules add their menus and buttons by these site names.
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainMenu, layout.MainMenu);
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainToolbar, layout.MainToolbar);
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainStatus, layout.MainStatus);

            // Both services wrap the ShellForm that CAB created.
            RootWorkItem.Services.Add<IShellService>(new ShellService(Shell));
            RootWorkItem.Services.Add<ISkinObject>(Shell.skinObject);
        }
    }
}
