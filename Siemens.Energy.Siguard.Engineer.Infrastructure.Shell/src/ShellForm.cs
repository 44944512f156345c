/*
 * Runs the application's main window and its startup and shutdown rules. The constructor builds
 * the designer controls, renames the layout workspace, creates a window workspace from the form's
 * handle, and binds a skin object to the ActiveX control using that handle. On load, the
 * application exits if another process with the same name is running. Any close not triggered by
 * Application.Exit is cancelled and turned into the global "Exit" event, so its subscribers handle
 * shutdown. F1 on the workspace opens a help file found beside the executable, and HelpRequested
 * shows help for the current page's topic.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;

using Siemens.Energy.Siguard.Engineer.Infrastructure.Library.UI;

using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Shell.Services;
using Siemens.Energy.Siguard.Engineer.Common.Helper;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Shell
{
    public partial class ShellForm : System.Windows.Forms.Form
    {
        private EventHandler<EventArgs> _exitFromShell;
        public SkinObject skinObject;

        //
        // Ctor
        //
        public ShellForm()
        {
            InitializeComponent();
            this._layoutWorkspace.Name = "MainWorkspace";

            // Reading Handle here makes sure the window handle exists before the workspace and
            // skin object use it, so this must come after InitializeComponent.
            _windowWorkspace = new Siemens.Energy.Siguard.Engineer.Infrastructure.Library.UI.WindowWorkspace(new WindowHandleWrapper(this.Handle));

            this.skinObject = new SkinObject();
            this.skinObject.SetSkinObject(this.axWbocx, this.Handle.ToInt32());

        }

        private void ShellForm_Load(object sender, EventArgs e)
        {
            // allow only one instance of the engineer
            System.Diagnostics.Process[] temp_process = null;
            int prvinstance = 0;

            // The list includes the current process, so with one earlier instance running it has 2
            // entries and prvinstance becomes 2.
            temp_process = System.Diagnostics.Process.GetProcessesByName
            (System.Diagnostics.Process.GetCurrentProcess().ProcessName);
            foreach (System.Diagnostics.Process p in temp_process) prvinstance++;
            if (prvinstance > 1)
            {
                // A new process was started while the old process was still running.
                // This is assumed to be caused by an user who tried to start the
                // engineer a second time
                System.Windows.Forms.MessageBox.Show(
                    " You cannot start 2 instances of this program on the same machine.  "," This instance will be closed. ",
                     System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // Application.Exit closes the form with CloseReason ApplicationExitCall, so
                // ShellForm_FormClosing lets this close go ahead instead of cancelling it.
                System.Windows.Forms.Application.Exit();
                return;
            }
        }

        //
        // Public Events
        //
        [EventPublication("Exit", PublicationScope.Global)]
        public event EventHandler<EventArgs> ExitFromShell
        {
            add { _exitFromShell += value; }
            remove { _exitFromShell -= value; }
        }

        //
        // Public Properties
        //
        internal Microsoft.Practices.CompositeUI.WinForms.WindowWorkspace Windowworkspace
        {
            get { return this._windowWorkspace; }
        }

        private void ShellForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Compares the reason's name, so only ApplicationExitCall closes the window directly;
            // a user click or a Windows shutdown is cancelled and passed to the Exit subscribers.
            if (e.CloseReason.ToString() != "ApplicationExitCall")
            {
                e.Cancel = true;
              _exitFromShell(this, new EventArgs());
            }
        }

        private void _layoutWorkspace_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                System.String curDir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

                // Looks for HelpFileName first, then DefaultHelpFileName, both in the executable's
                // folder; if neither exists, the message shows the default path.
                string FileName = Path.Combine(curDir, EngineerHelp.HelpFileName);
                if (!File.Exists(FileName))
                {
                    FileName = Path.Combine(curDir, EngineerHelp.DefaultHelpFileName);
                    if (!File.Exists(FileName))
                    {
                        MessageBox.Show(" could not find the Help-File " + FileName, "OnHelpAbout");
                    }
                    else
                    {
                        Help.ShowHelp(null, FileName);
                    }
                }
                else
                {
                    Help.ShowHelp(null, FileName);
                }

                return;
            }
        }

        private void ShellForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // The topic ID comes from Helper.currentPage, so the help shown follows whichever page
            // is current.
            EngineerHelp.ShowHelp(Helper.GetHelpID_4_Topic(Helper.currentPage));
        }
    }
}
