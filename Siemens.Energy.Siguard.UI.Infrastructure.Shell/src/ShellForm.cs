/*
 * Main window of the shell: it joins the menus, status strip and workspaces built by the designer
 * to the CompositeUI event broker, publishing close, test-data, dock-state and refresh topics and
 * reacting to status, license, context, time-slice and restart topics. The constructor must run
 * first: it stores the root work item, builds the controls, creates the window workspace from the
 * form's handle and hooks the work-item and toolbar events. The menu handlers create dialogs as
 * smart parts of the root work item and show them through that window workspace. Closing saves the
 * default favorite once, then disables all other event topics before announcing the close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Siemens.Energy.Siguard.UI.Infrastructure.Shell.Services;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Base Windows Form for the Shell
    /// </summary>
    public partial class ShellForm : Form
    {
        /// <summary>
        /// Windows message sent when the window is activated or deactivated; WndProc reacts to it.
        /// </summary>
        private const int WM_ACTIVATE = 0x06;
        private readonly System.Globalization.CultureInfo m_CultureInfo =
                System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Created in the constructor with the ActiveX control and the form handle; it supplies the
        /// status strip's background color.
        /// </summary>
        public SkinObject skinObject;
        /// <summary>
        /// Cleared by WorkItems_Added after the first child work item, so the hidden license dialog
        /// is created only once.
        /// </summary>
        private bool _firstWorkItem = true;
        #region CSInterop events
        /// <summary>
        /// Descendants scope reaches subscribers in the root work item and its children; the Global
        /// topics below reach every subscriber.
        /// </summary>
        [EventPublication("ShellFormClosingEvent", PublicationScope.Descendants)]
        public event EventHandler<EventArgs> ShellFormClosing;

        [EventPublication("DeletePSSSimFilesEvent", PublicationScope.Global)]
        public event EventHandler<EventArgs> DeletePSSSimFiles;

        [EventPublication("SmartPartDockStateChanged", PublicationScope.Global)]
        public event EventHandler<EventArgs> OnEventSmartPartDockStateChanged;

        [EventPublication("WriteTestDataEvent", PublicationScope.Descendants)]
        public event EventHandler<DataEventArgs<bool>> OnWriteTestData;

        [EventPublication("SetInstantChartCycleTimeEvent", PublicationScope.Descendants)]
        public event EventHandler<DataEventArgs<bool>> OnSetInstantChartCycleTime;
        #endregion
        #region CSInterop event subscriptions
        [EventSubscription("StatusUpdate", ThreadOption.UserInterface)]
        public void StatusUpdateHandler(object sender, DataEventArgs<string> e)
        {
            // Refresh repaints the status strip at once, so the new text shows even before the
            // next normal paint.
            _statusLabel.Text = e.Data;
            _statusLabel.Owner.Refresh();
        }

        /// <summary>
        /// Only allow on license check at a time to be processed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private LicenseCheckDialog _licenseCheckDialog;
        /// <summary>
        /// The dialog is created once and reused; a new one is made only when none exists yet or
        /// the old one has been disposed, so repeated invalid-license events show the same dialog.
        /// </summary>
        [EventSubscription("SiguardLicenseInvalide", ThreadOption.UserInterface)]
        public void OnLicenseInvalide(object sender, EventArgs e)
        {
            if (_licenseCheckDialog == null || _licenseCheckDialog.IsDisposed)
            {
                _licenseCheckDialog = _rootWorkItem.SmartParts.AddNew<LicenseCheckDialog>();
            }
            _windowWorkspace.Show(_licenseCheckDialog);
        }

        /// <summary>
        /// This method displays the license check dialog directly and shows an error message.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("ShowLicenseCheckDialog", ThreadOption.UserInterface)]
        public void OnShowLicenseCheckDialog(object sender, EventArgs e)
        {
            // Shares the show-or-reuse logic of OnLicenseInvalide, so both topics end with the
            // same single dialog.
            OnLicenseInvalide(sender, e);
        }

        protected virtual void OnSmartPartDockStateChanged(object sender, EventArgs e)
        {
            // Relays the dock workspace's dock-state event, hooked in the constructor, to the
            // global SmartPartDockStateChanged topic.
            OnEventSmartPartDockStateChanged(sender, e);
        }

        protected virtual void OnShellFormClosing(EventArgs eventArgs)
        {
            // Raised first and whether or not anyone handles ShellFormClosing, so the delete
            // request always goes out while all topics are still enabled.
            if (DeletePSSSimFiles != null)
            {
                DeletePSSSimFiles(this, eventArgs);
            }

            if (ShellFormClosing != null)
            {
                // Only when ShellFormClosing has subscribers, every other topic of the root work
                // item is disabled, so during shutdown subscribers receive only the closing event
                // and no further status, license or restart events.
                foreach (KeyValuePair<string, EventTopic> keyTopic in _rootWorkItem.EventTopics)
                {
                    if (keyTopic.Key != "ShellFormClosingEvent")
                    {
                        _rootWorkItem.EventTopics[keyTopic.Key].Enabled = false;
                    }
                }

                ShellFormClosing(this, eventArgs);
            }
        }

        private void maximizeChartAreaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the check mark on each click; the constructor uses this by setting Checked
            // to true and calling the handler, which leaves the item unchecked.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            if (menuItem.Checked == true)
            {
                menuItem.Checked = false;
            }
            else
            {
                menuItem.Checked = true;
            }
        }
        
        private void aboutSiGuardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new About dialog is added to the root work item on each click and shown as a
            // window owned by the shell.
            AboutDialog about = _rootWorkItem.SmartParts.AddNew<AboutDialog>();
            _windowWorkspace.Show(about);
        }

        private void showHelpIndex_click(object sender, EventArgs e)
        {
            // Both help commands use the help file named by HelpProviderHelper, the same one the
            // designer assigns to helpProvider.
            Help.ShowHelpIndex(this, HelpProviderHelper.HelpNamespace);
        }

        private void contentsHelpMenuItem_Click(object sender, EventArgs e)
        {          
            Help.ShowHelp(this, HelpProviderHelper.HelpNamespace,HelpNavigator.TableOfContents, null);
        }

        [EventSubscription("SiguardContextChanged", ThreadOption.UserInterface)]
        public void OnContextChange(object sender, DataEventArgs<bool> e)
        {
            try
            {
                // True disables saving a time slice, loading a time slice and saving to CSV; false
                // enables all three again.
                if (e.Data == true)
                {
                    SaveTimeSlice.Enabled = false;
                    loadTimesliceToolStripMenuItem.Enabled = false;
                    saveToCsvToolStripMenuItem.Enabled = false;
                }
                else
                {
                    SaveTimeSlice.Enabled = true;
                    loadTimesliceToolStripMenuItem.Enabled = true;
                    saveToCsvToolStripMenuItem.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // The new exception keeps only the message and the caught exception's inner
                // exception, not the caught exception itself.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        [EventSubscription("LoadTimeSlice", ThreadOption.UserInterface)]
        public void OnLoadTimeSlice(object sender, DataEventArgs<IxTimeSliceInfo> eventArgs)
        {
            // Shows the loaded time slice's name in the title; OnStopTimeSlice puts back the plain
            // title.
            this.Text = "Siguard PDP UI " + " [loaded timeslice: " + eventArgs.Data.Name + "]";
        }

        [EventSubscription("StopTimeSlice", ThreadOption.UserInterface)]
        public void OnStopTimeSlice(object sender, DataEventArgs<IxTimeSliceInfo> eventArgs)
        {
            this.Text = "SIGUARD PDP UI";
        }

        private void loadTimesliceToolStripMenuItem_Click(object sender, EventArgs e)    
        {
            // Each time-slice and CSV menu command follows the same pattern: add a new dialog to
            // the root work item, then show it through the window workspace.
            ImportSnapShotDialog view = _rootWorkItem.SmartParts.AddNew<ImportSnapShotDialog>();
            _windowWorkspace.Show(view);
        }

        private void SaveTimeSlice_Click(object sender, EventArgs e)
        {
            ExportSnapShotDialog view = _rootWorkItem.SmartParts.AddNew<ExportSnapShotDialog>();
            _windowWorkspace.Show(view);
        }

        private void saveToCsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveToCsvDialog view = _rootWorkItem.SmartParts.AddNew<SaveToCsvDialog>();
            _windowWorkspace.Show(view);
        }

        private void saveFavoriteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateFavoriteDialog view = _rootWorkItem.SmartParts.AddNew<CreateFavoriteDialog>();
            _windowWorkspace.Show(view);
        }

        /// <summary>
        /// Lists the saved favorites under Load and Delete each time the menu opens.
        /// </summary>
        private void favoritesToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Both sub-menus are cleared and rebuilt on every opening, so favorites saved or
            // deleted since the last opening appear without further bookkeeping.
            loadFavoriteToolStripMenuItem.DropDownItems.Clear();
            deleteFavoriteToolStripMenuItem.DropDownItems.Clear();
            foreach (string name in _presenter.FavoriteManager.FavoriteNames)
            {
                // The handlers take the favorite's name from the clicked item's text rather than
                // from the loop variable, so each entry acts on the name it displays.
                loadFavoriteToolStripMenuItem.DropDownItems.Add(name, null, delegate(object item, EventArgs args) { _presenter.FavoriteManager.LoadFavorite(((ToolStripItem)item).Text); });
                deleteFavoriteToolStripMenuItem.DropDownItems.Add(name, null, delegate(object item, EventArgs args) { _presenter.FavoriteManager.DeleteFavorite(((ToolStripItem)item).Text); });
            }
            // With no saved favorites both sub-menus stay disabled instead of opening empty.
            loadFavoriteToolStripMenuItem.Enabled = loadFavoriteToolStripMenuItem.HasDropDownItems;
            deleteFavoriteToolStripMenuItem.Enabled = deleteFavoriteToolStripMenuItem.HasDropDownItems;
        }

        private void OnFileExit(object sender, EventArgs e)
        {
            Close();
        }

        private void ShellForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is never cancelled here.
            e.Cancel = false;

            // The default favorite is saved only when the user closes the window, and at most
            // once, even if FormClosing is raised again.
            if (e.CloseReason == CloseReason.UserClosing && _bFavoriteSaved == false)
            {
                _bFavoriteSaved = true;
                _presenter.FavoriteManager.SaveDefaultFavorite();
            }

            // Runs on every close reason, so DeletePSSSimFiles and ShellFormClosing are raised
            // even when the favorite was not saved.
            OnShellFormClosing(new EventArgs());
        }

        private void deleteTimesliceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSnapShotDialog view = _rootWorkItem.SmartParts.AddNew<DeleteSnapShotDialog>();
            _windowWorkspace.Show(view);
        }

        private Microsoft.Practices.CompositeUI.WorkItem _rootWorkItem;
        private bool _bFavoriteSaved;
        private bool _buttonMoved;
        private ShellLayoutViewPresenter _presenter;

        public void SetPresenter(ShellLayoutViewPresenter presenter)
        {
            _presenter = presenter;
        }

        private void ShellForm_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so these shortcuts reach the form whichever control
            // has focus: Ctrl+Alt+W publishes true and Ctrl+Alt+Q publishes false on
            // WriteTestDataEvent, Ctrl+Alt+P publishes true on SetInstantChartCycleTimeEvent.
            if (e.Control == true
                && e.Alt == true
                && e.KeyCode == Keys.W)
            {
                DataEventArgs<bool> dataEventArgs = new DataEventArgs<bool>(true);
                OnWriteTestData(sender, dataEventArgs);
            }

            if (e.Control == true
                && e.Alt == true
                && e.KeyCode == Keys.Q)
            {
                DataEventArgs<bool> dataEventArgs = new DataEventArgs<bool>(false);
                OnWriteTestData(sender, dataEventArgs);
            }

            if (e.Control == true
                && e.Alt == true
                && e.KeyCode == Keys.P)
            {
                DataEventArgs<bool> dataEventArgs = new DataEventArgs<bool>(true);
                OnSetInstantChartCycleTime(sender, dataEventArgs);
            }
        }

        private void ShowHelp()
        {
            string helpTopic = null;
            // The topic comes from the SiguardDockPanelSmartPartInfo of the active view; a view
            // without that info, or with an empty topic, leaves helpTopic null.
            IActiveViewMonitorService activeViewMonitorService = _rootWorkItem.Services.Get<IActiveViewMonitorService>();
            ISmartPartInfoProvider smartPartInfoProvider = activeViewMonitorService.ActiveView as ISmartPartInfoProvider;

            if (smartPartInfoProvider != null)
            {
                SiguardDockPanelSmartPartInfo dockPanelSmartPartInfo = smartPartInfoProvider.GetSmartPartInfo(typeof(SiguardDockPanelSmartPartInfo)) as SiguardDockPanelSmartPartInfo;

                if (dockPanelSmartPartInfo != null)
                {
                    if (!String.IsNullOrEmpty(dockPanelSmartPartInfo.HelpTopic))
                    {
                        helpTopic = dockPanelSmartPartInfo.HelpTopic;
                    }
                }
            }

            // With a topic the help file opens at that topic, otherwise at its default page; in
            // both cases the file is looked up in the current working directory.
            if (helpTopic != null)
            {
                Help.ShowHelp(this,
                              System.Environment.CurrentDirectory + "\\Siguard_en.chm",
                              HelpNavigator.Topic,
                              helpTopic);
            }
            else
            {
                Help.ShowHelp(this, System.Environment.CurrentDirectory + "\\Siguard_en.chm");
            }
        }

        [EventSubscription("RestartUI", ThreadOption.UserInterface)]
        public void OnRestartUI(object sender, EventArgs e)
        {
            // The handler runs on the UI thread, so the window stops responding for the three
            // seconds before the restart message.
            System.Threading.Thread.Sleep(3000);
            RestartUI();
        }
        #endregion

        #region CSInterop members
        private bool _restartMessageBoxOpen;
        private void RestartUI()
        {
            // The flag stops a second restart event from stacking another message box while the
            // first one is open.
            if (_restartMessageBoxOpen == false)
            {
                _restartMessageBoxOpen = true;

                MessageBox.Show(this,
                                "SIGUARD PDP UI has received a restart command from PDP and will restart.",
                                "SIGUARD PDP UI",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                _restartMessageBoxOpen = false;

                // The command line is built before Close, from the current process id; the new
                // instance is started with it after the shell has begun closing.
                string commandLine = RestartCommandLine(Environment.CommandLine, Process.GetCurrentProcess().Id);
                this.Close();
                Process.Start(Application.ExecutablePath, commandLine);
            }
        }

        /// <summary>
        /// Everything before " -xml" (also quoted, " "-xml"), including the executable path, is
        /// cut off, and the process id is added. Example: "app.exe" -xml cfg.xml with process id
        /// 1234 becomes " -xml cfg.xml -restartui:1234=pid". Without " -xml" only the process id
        /// is passed on.
        /// </summary>
        internal static string RestartCommandLine(string commandLine, int processId)
        {
            // The process-id argument is appended first, so the last fallback search always finds
            // it; the result keeps the text that follows the cut.
            commandLine += String.Format(System.Globalization.CultureInfo.InvariantCulture, " -restartui:{0}=pid", processId);
            int start = commandLine.IndexOf(@" -xml");
            if (start < 0)
            {
                start = commandLine.IndexOf(@" ""-xml");
            }
            if (start < 0)
            {
                start = commandLine.LastIndexOf(@" -restartui:");
            }
            return commandLine.Remove(0, start);
        }
        #endregion

        #region Constructors
        public ShellForm(Microsoft.Practices.CompositeUI.WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
            // InitializeComponent must run before any control is used; reading Handle below
            // creates the window handle that the window workspace and skin object need.
            InitializeComponent();
            _statusLabel.Text = "Disconnected";

            // Dialogs shown through this workspace are owned by the shell window.
            _windowWorkspace = new Siemens.Energy.Siguard.UI.Infrastructure.Library.UI.WindowWorkspace(new WindowHandleWrapper(this.Handle));

            _dockWorkspace.SmartPartDockStateChanged += OnSmartPartDockStateChanged;

            skinObject = new SkinObject();
            skinObject.SetSkinObject(axWbocx, (int)this.Handle);

            _mainStatusStrip.BackColor = skinObject.GetStatusBarBackgoundSkinColor();
            _dockWorkspace.Name = "DockingWorkspace";
            maximizeChartAreaToolStripMenuItem.Checked = true;
            // Runs the toggle with Checked set to true, so the item starts unchecked.
            maximizeChartAreaToolStripMenuItem_Click(maximizeChartAreaToolStripMenuItem, new EventArgs());

            // Lets WorkItems_Added prepare the license dialog once the first child work item is
            // added.
            rootWorkItem.WorkItems.Added += new EventHandler<DataEventArgs<WorkItem>>(WorkItems_Added);
            MainToolStrip.ItemAdded += new ToolStripItemEventHandler(MainToolStrip_ItemAdded);
        }

        void MainToolStrip_ItemAdded(object sender, ToolStripItemEventArgs e)
        {
            // When the toolbar reaches eight items, the item at index 4 is added again, which
            // moves it to the end; adding it raises ItemAdded again, and _buttonMoved stops the
            // move from repeating.
            if (MainToolStrip.Items.Count == 8)
            {
                if (!_buttonMoved)
                {
                    _buttonMoved = true;
                    ToolStripItem ts = MainToolBar.Items[4];
                    MainToolBar.Items.Add(ts);
                }
            }
        }

        void MainToolStrip_MouseEnter(object sender, System.EventArgs e)
        {
            // Hovering over the toolbar gives it focus.
            MainToolStrip.Focus();
        }

        #endregion
        #region Workspace

        void WorkItems_Added(object sender, DataEventArgs<WorkItem> e)

        {
            if (_firstWorkItem == true)
            {
                // The license dialog is shown and hidden at once, so it already exists in the
                // window workspace; later license events reuse it through OnLicenseInvalide.
                _licenseCheckDialog = _rootWorkItem.SmartParts.AddNew<LicenseCheckDialog>();
                _windowWorkspace.Show(_licenseCheckDialog);
                _windowWorkspace.Hide(_licenseCheckDialog);

                _firstWorkItem = false;
            }
        }

        void _dockWorkspace_SmartPartDockFloatFormHelpF1(object sender, EventArgs e)
        {
            // F1 in a floating dock form opens help for the active view.
            ShowHelp();
        }

        /// <summary>
        /// These properties expose the designer's workspaces and strips to other classes of the
        /// shell assembly.
        /// </summary>
        internal SiguardDockPanelWorkspace DockWorkspace
        {
            get { return _dockWorkspace; }
        }

        internal DeckWorkspace TopWorkspace
        {
            get { return _deckWorkspace; }
        }

        internal Microsoft.Practices.CompositeUI.WinForms.WindowWorkspace Windowworkspace
        {
            get { return _windowWorkspace; }
        }

        internal StatusStrip MainStatusStrip
        {
            get { return _mainStatusStrip; }
        }

        internal ToolStrip MainToolBar
        {
            get { return MainToolStrip; }
        }
        #endregion

        [EventPublication("RefreshGE", PublicationScope.Global)]
        public event EventHandler<EventArgs> RefreshGE;

        protected override void WndProc(ref Message m)
        {
            // The message arrives on both activation and deactivation; RefreshGE is raised with
            // null sender and arguments each time, before the base class handles the message.
            if (m.Msg == WM_ACTIVATE)
            {
                if (RefreshGE != null)
                {
                    RefreshGE(null, null);
                }
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's components container when present, then lets the base form
            // release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
