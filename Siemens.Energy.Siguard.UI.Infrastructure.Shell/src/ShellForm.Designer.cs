namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    partial class ShellForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShellForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this._mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToCsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveTimeSlice = new System.Windows.Forms.ToolStripMenuItem();
            this.loadTimesliceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteTimesliceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.favoritesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFavoriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadFavoriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteFavoriteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutSiGuardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maximizeChartAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.lockPowerSystemStatusAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultPowerSystemStatusAreaSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainToolStrip = new System.Windows.Forms.ToolStrip();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._deckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this._dockWorkspace = new Siemens.Energy.Siguard.UI.Infrastructure.Library.UI.SiguardDockPanelWorkspace();
            this.axWbocx = new AxWBOCXLib.AxWbocx();
            this._mainMenuStrip.SuspendLayout();
            this._mainStatusStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWbocx)).BeginInit();
            this.SuspendLayout();
            // 
            // _mainMenuStrip
            // 
            this._mainMenuStrip.BackColor = System.Drawing.SystemColors.Control;
            this._mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.favoritesToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this._mainMenuStrip, "_mainMenuStrip");
            this._mainMenuStrip.Name = "_mainMenuStrip";
            this._mainMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToCsvToolStripMenuItem,
            this.SaveTimeSlice,
            this.loadTimesliceToolStripMenuItem,
            this.deleteTimesliceToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.ForeColor = System.Drawing.SystemColors.Desktop;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // saveToCsvToolStripMenuItem
            // 
            this.saveToCsvToolStripMenuItem.Name = "saveToCsvToolStripMenuItem";
            resources.ApplyResources(this.saveToCsvToolStripMenuItem, "saveToCsvToolStripMenuItem");
            this.saveToCsvToolStripMenuItem.Click += new System.EventHandler(this.saveToCsvToolStripMenuItem_Click);
            // 
            // SaveTimeSlice
            // 
            this.SaveTimeSlice.Name = "SaveTimeSlice";
            resources.ApplyResources(this.SaveTimeSlice, "SaveTimeSlice");
            this.SaveTimeSlice.Click += new System.EventHandler(this.SaveTimeSlice_Click);
            // 
            // loadTimesliceToolStripMenuItem
            // 
            this.loadTimesliceToolStripMenuItem.Name = "loadTimesliceToolStripMenuItem";
            resources.ApplyResources(this.loadTimesliceToolStripMenuItem, "loadTimesliceToolStripMenuItem");
            this.loadTimesliceToolStripMenuItem.Click += new System.EventHandler(this.loadTimesliceToolStripMenuItem_Click);
            // 
            // deleteTimesliceToolStripMenuItem
            // 
            this.deleteTimesliceToolStripMenuItem.Name = "deleteTimesliceToolStripMenuItem";
            resources.ApplyResources(this.deleteTimesliceToolStripMenuItem, "deleteTimesliceToolStripMenuItem");
            this.deleteTimesliceToolStripMenuItem.Click += new System.EventHandler(this.deleteTimesliceToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.BackColor = System.Drawing.SystemColors.Menu;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.OnFileExit);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maximizeChartAreaToolStripMenuItem,
            this.toolStripSeparator1,
            this.lockPowerSystemStatusAreaToolStripMenuItem,
            this.defaultPowerSystemStatusAreaSizeToolStripMenuItem});
            this.viewToolStripMenuItem.ForeColor = System.Drawing.SystemColors.Desktop;
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // favoritesToolStripMenuItem
            // 
            this.favoritesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveFavoriteToolStripMenuItem,
            this.loadFavoriteToolStripMenuItem,
            this.deleteFavoriteToolStripMenuItem});
            this.favoritesToolStripMenuItem.ForeColor = System.Drawing.SystemColors.Desktop;
            this.favoritesToolStripMenuItem.Name = "favoritesToolStripMenuItem";
            resources.ApplyResources(this.favoritesToolStripMenuItem, "favoritesToolStripMenuItem");
            this.favoritesToolStripMenuItem.DropDownOpening += new System.EventHandler(this.favoritesToolStripMenuItem_DropDownOpening);
            // 
            // saveFavoriteToolStripMenuItem
            // 
            this.saveFavoriteToolStripMenuItem.Name = "saveFavoriteToolStripMenuItem";
            resources.ApplyResources(this.saveFavoriteToolStripMenuItem, "saveFavoriteToolStripMenuItem");
            this.saveFavoriteToolStripMenuItem.Click += new System.EventHandler(this.saveFavoriteToolStripMenuItem_Click);
            // 
            // loadFavoriteToolStripMenuItem
            // 
            this.loadFavoriteToolStripMenuItem.Name = "loadFavoriteToolStripMenuItem";
            resources.ApplyResources(this.loadFavoriteToolStripMenuItem, "loadFavoriteToolStripMenuItem");
            // 
            // deleteFavoriteToolStripMenuItem
            // 
            this.deleteFavoriteToolStripMenuItem.Name = "deleteFavoriteToolStripMenuItem";
            resources.ApplyResources(this.deleteFavoriteToolStripMenuItem, "deleteFavoriteToolStripMenuItem");
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsHelpMenuItem,
            this.indexHelpMenuItem,
            this.aboutSiGuardToolStripMenuItem});
            this.helpToolStripMenuItem.ForeColor = System.Drawing.SystemColors.Desktop;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // contentsHelpMenuItem
            // 
            this.contentsHelpMenuItem.Name = "contentsHelpMenuItem";
            resources.ApplyResources(this.contentsHelpMenuItem, "contentsHelpMenuItem");
            this.contentsHelpMenuItem.Click += new System.EventHandler(this.contentsHelpMenuItem_Click);
            // 
            // indexHelpMenuItem
            // 
            this.indexHelpMenuItem.Name = "indexHelpMenuItem";
            resources.ApplyResources(this.indexHelpMenuItem, "indexHelpMenuItem");
            this.indexHelpMenuItem.Click += new System.EventHandler(this.showHelpIndex_click);
            // 
            // aboutSiGuardToolStripMenuItem
            // 
            this.aboutSiGuardToolStripMenuItem.Name = "aboutSiGuardToolStripMenuItem";
            resources.ApplyResources(this.aboutSiGuardToolStripMenuItem, "aboutSiGuardToolStripMenuItem");
            this.aboutSiGuardToolStripMenuItem.Click += new System.EventHandler(this.aboutSiGuardToolStripMenuItem_Click);
            // 
            // maximizeChartAreaToolStripMenuItem
            // 
            this.maximizeChartAreaToolStripMenuItem.Name = "maximizeChartAreaToolStripMenuItem";
            resources.ApplyResources(this.maximizeChartAreaToolStripMenuItem, "maximizeChartAreaToolStripMenuItem");
            this.maximizeChartAreaToolStripMenuItem.Click += new System.EventHandler(this.maximizeChartAreaToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // lockPowerSystemStatusAreaToolStripMenuItem
            // 
            this.lockPowerSystemStatusAreaToolStripMenuItem.Name = "lockPowerSystemStatusAreaToolStripMenuItem";
            resources.ApplyResources(this.lockPowerSystemStatusAreaToolStripMenuItem, "lockPowerSystemStatusAreaToolStripMenuItem");
            // 
            // defaultPowerSystemStatusAreaSizeToolStripMenuItem
            // 
            resources.ApplyResources(this.defaultPowerSystemStatusAreaSizeToolStripMenuItem, "defaultPowerSystemStatusAreaSizeToolStripMenuItem");
            this.defaultPowerSystemStatusAreaSizeToolStripMenuItem.Name = "defaultPowerSystemStatusAreaSizeToolStripMenuItem";
            // 
            // _mainStatusStrip
            // 
            this._mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._statusLabel});
            resources.ApplyResources(this._mainStatusStrip, "_mainStatusStrip");
            this._mainStatusStrip.Name = "_mainStatusStrip";
            // 
            // _statusLabel
            // 
            this._statusLabel.ForeColor = System.Drawing.SystemColors.Desktop;
            this._statusLabel.Margin = new System.Windows.Forms.Padding(6, 3, 0, 2);
            this._statusLabel.Name = "_statusLabel";
            resources.ApplyResources(this._statusLabel, "_statusLabel");
            // 
            // MainToolStrip
            // 
            this.MainToolStrip.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.MainToolStrip, "MainToolStrip");
            this.MainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.MainToolStrip.Name = "MainToolStrip";
            this.MainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.MainToolStrip.MouseEnter += new System.EventHandler(this.MainToolStrip_MouseEnter);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Siemens.Energy.Siguard.UI.Infrastructure.Interface.HelpProviderHelper.HelpNamespace;
            this.helpProvider.SetHelpKeyword(this, "1010");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._deckWorkspace, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._dockWorkspace, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _deckWorkspace
            // 
            resources.ApplyResources(this._deckWorkspace, "_deckWorkspace");
            this._deckWorkspace.MaximumSize = new System.Drawing.Size(5000, 280);
            this._deckWorkspace.MinimumSize = new System.Drawing.Size(800, 280);
            this._deckWorkspace.Name = "_deckWorkspace";
            // 
            // _dockWorkspace
            // 
            this._dockWorkspace.ActiveAutoHideContent = null;
            resources.ApplyResources(this._dockWorkspace, "_dockWorkspace");
            this._dockWorkspace.DockBackColor = System.Drawing.SystemColors.AppWorkspace;
            this._dockWorkspace.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this._dockWorkspace.MinimumSize = new System.Drawing.Size(0, 20);
            this._dockWorkspace.Name = "_dockWorkspace";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.AppWorkspace;
            tabGradient2.StartColor = System.Drawing.SystemColors.AppWorkspace;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.MenuBar;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.MenuBar;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.Control;
            tabGradient3.StartColor = System.Drawing.SystemColors.Control;
            tabGradient3.TextColor = System.Drawing.SystemColors.GrayText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.StartColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.AppWorkspace;
            tabGradient5.StartColor = System.Drawing.SystemColors.AppWorkspace;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.MenuBar;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.MenuBar;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.StartColor = System.Drawing.SystemColors.InactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.InactiveCaptionText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.SystemColors.Control;
            tabGradient7.StartColor = System.Drawing.SystemColors.Control;
            tabGradient7.TextColor = System.Drawing.SystemColors.GrayText;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this._dockWorkspace.Skin = dockPanelSkin1;
            // 
            // axWbocx
            // 
            resources.ApplyResources(this.axWbocx, "axWbocx");
            this.axWbocx.Name = "axWbocx";
            this.axWbocx.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWbocx.OcxState")));
            // 
            // ShellForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.MainToolStrip);
            this.Controls.Add(this._mainStatusStrip);
            this.Controls.Add(this.axWbocx);
            this.Controls.Add(this._mainMenuStrip);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.KeyPreview = true;
            this.MainMenuStrip = this._mainMenuStrip;
            this.Name = "ShellForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShellForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ShellForm_KeyDown);
            this._mainMenuStrip.ResumeLayout(false);
            this._mainMenuStrip.PerformLayout();
            this._mainStatusStrip.ResumeLayout(false);
            this._mainStatusStrip.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWbocx)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip _mainMenuStrip;
        private System.Windows.Forms.StatusStrip _mainStatusStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private Siemens.Energy.Siguard.UI.Infrastructure.Library.UI.WindowWorkspace _windowWorkspace;
        private System.Windows.Forms.ToolStripStatusLabel _statusLabel;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem favoritesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveFavoriteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadFavoriteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteFavoriteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexHelpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutSiGuardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maximizeChartAreaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem lockPowerSystemStatusAreaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultPowerSystemStatusAreaSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveTimeSlice;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStrip MainToolStrip;
        private System.Windows.Forms.ToolStripMenuItem loadTimesliceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToCsvToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace _deckWorkspace;
        private Siemens.Energy.Siguard.UI.Infrastructure.Library.UI.SiguardDockPanelWorkspace _dockWorkspace;
        private AxWBOCXLib.AxWbocx axWbocx;
        private System.Windows.Forms.ToolStripMenuItem deleteTimesliceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsHelpMenuItem;
        private System.Windows.Forms.HelpProvider helpProvider;
    }
}
