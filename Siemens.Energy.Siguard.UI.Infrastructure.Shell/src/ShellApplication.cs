using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Common.Library;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Constants;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Library;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// The UI program. A splash shows while CAB builds the ShellForm; the toolbar site, the skin,
    /// the shell service and the favorites are in place before the modules of ProfileCatalog.xml
    /// load.
    /// </summary>
    public class ShellApplication : SmartClientApplication<WorkItem, ShellForm>
    {
        [STAThread]
        public static void Main()
        {
            // Log entries name this thread "Main thread".
            ErrorInfoLog.SetStartupThread = Thread.CurrentThread;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e)
            {
                ErrorInfoLog.LogException(e.ExceptionObject as Exception, TraceEventType.Critical);
            };

            new ShellApplication().SplashRun(Properties.Resources.Splash);
        }

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();

            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainToolbar, Shell.MainToolBar);
            RootWorkItem.Services.Add<ISkinObject>(Shell.skinObject);
            RootWorkItem.Workspaces.Add(Shell.Windowworkspace, WorkspaceNames.ModalWindows);

            ShellLayoutViewPresenter presenter = RootWorkItem.Items.AddNew<ShellLayoutViewPresenter>();
            presenter.View = Shell;
            Shell.SetPresenter(presenter);
            RootWorkItem.Services.Add<IShellService>(presenter);
        }
    }
}
