using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Shell
{
    /// <summary>
    /// The shell's layout, shown in MainWorkspace: menu, toolbar, the tab workspace
    /// "MainTabWorkspace" for the modules' views, and the status bar.
    /// </summary>
    public class ShellLayoutView : UserControl
    {
        private readonly MenuStrip _mainMenu = new MenuStrip();
        private readonly ToolStrip _mainToolbar = new ToolStrip();
        private readonly StatusStrip _mainStatus = new StatusStrip();
        private readonly TabWorkspace _mainTabWorkspace = new TabWorkspace();

        public ShellLayoutView()
        {
            _mainTabWorkspace.Name = Interface.Constants.WorkspaceNames.MainTabWorkspace;
            _mainTabWorkspace.Dock = DockStyle.Fill;
            // Docked in reverse order of adding: menu on top, toolbar below it.
            Controls.Add(_mainTabWorkspace);
            Controls.Add(_mainToolbar);
            Controls.Add(_mainMenu);
            Controls.Add(_mainStatus);
        }

        internal MenuStrip MainMenu
        {
            get { return _mainMenu; }
        }

        internal ToolStrip MainToolbar
        {
            get { return _mainToolbar; }
        }

        internal StatusStrip MainStatus
        {
            get { return _mainStatus; }
        }

        /// <summary>
        /// The project service names the open project in the window title.
        /// </summary>
        [EventSubscription(EventTopicNames.Titlebar, ThreadOption.UserInterface)]
        public void OnTitlebar(object sender, EventArgs<string> e)
        {
            ParentForm.Text = e.Data;
        }
    }
}
