/*
 * Builds the overall row and the details table, and leaves their states to SSCWin. SSCWin calls
 * the public setters, and the buttons call SSCWin back with the action they currently show. Each
 * setter stores the enum together with its text, so a click always does what the button says. The
 * buttons stay disabled until the first update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.PDP.Tools
{
    /// <summary>
    /// Main window: overall traffic light and the Install, Automatic and Start buttons for all
    /// services, and a Details box that shows one row per service in tlpMain. Once shown it reads the
    /// service states again every second, so pending states settle and changes made elsewhere show.
    /// </summary>
    public class MainWindow : Form
    {
        public TableLayoutPanel tlpMain;
        public PictureBox pbTrafficLight;
        private FlowLayoutPanel flpOverall;
        private Button btInstall;
        private Button btAutomatic;
        private Button btStart;
        private CheckBox cbDetails;
        /// <summary>
        /// Started only in MainWindow_Load, so no update reaches the controls before the window has
        /// loaded.
        /// </summary>
        private Timer timerUpdate = new Timer { Interval = 1000 };
        /// <summary>
        /// Written only by SetInstallButtonText and read by btInstall_Click; the other two action
        /// fields work the same way.
        /// </summary>
        private SSCWin.InstallButtonText installAction;
        private SSCWin.AutomaticButtonText automaticAction;
        private SSCWin.StartButtonText startAction;

        public MainWindow()
        {
            InitializeComponent();
            // The look of the overall state NotInstallable, which SSCWin assumes before its first update.
            SetInstallButtonText(SSCWin.InstallButtonText.Install);
            SetAutomaticButtonText(SSCWin.AutomaticButtonText.Automatic);
            SetStartButtonText(SSCWin.StartButtonText.Start);
            EnableInstallButton(false);
            EnableAutomaticButton(false);
            EnableStartButton(false);
        }

        private void InitializeComponent()
        {
            this.flpOverall = new FlowLayoutPanel();
            this.pbTrafficLight = new PictureBox();
            this.btInstall = new Button();
            this.btAutomatic = new Button();
            this.btStart = new Button();
            this.cbDetails = new CheckBox();
            this.tlpMain = new TableLayoutPanel();
            // flpOverall
            this.flpOverall.Dock = DockStyle.Top;
            this.flpOverall.Height = 36;
            this.flpOverall.Controls.AddRange(new Control[] { this.pbTrafficLight, this.btInstall, this.btAutomatic, this.btStart, this.cbDetails });
            this.pbTrafficLight.Margin = new Padding(8, 10, 8, 3);
            this.btInstall.Width = 80;
            this.btInstall.Click += new EventHandler(this.btInstall_Click);
            this.btAutomatic.Width = 80;
            this.btAutomatic.Click += new EventHandler(this.btAutomatic_Click);
            this.btStart.Width = 80;
            this.btStart.Click += new EventHandler(this.btStart_Click);
            this.cbDetails.Text = "Details";
            this.cbDetails.Margin = new Padding(20, 3, 3, 3);
            this.cbDetails.CheckedChanged += new EventHandler(this.cbDetails_CheckedChanged);
            // tlpMain: light, name and three buttons per service row
            this.tlpMain.Dock = DockStyle.Top;
            this.tlpMain.ColumnCount = 5;
            this.tlpMain.AutoSize = true;
            // MainWindow
            this.ClientSize = new Size(560, 260);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.flpOverall);
            this.Text = "PDP Service Control";
            this.Load += new EventHandler(this.MainWindow_Load);
            this.timerUpdate.Tick += delegate { SSCWin.UpdateMainWindowForms(); };
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
            // Pushes the checkbox's starting state to SSCWin before the first timer update.
            SSCWin.detailedInformationVisible(cbDetails.Checked);
            timerUpdate.Start();
        }

        private void cbDetails_CheckedChanged(object sender, EventArgs e)
        {
            SSCWin.detailedInformationVisible(cbDetails.Checked);
        }

        private void btInstall_Click(object sender, EventArgs e)
        {
            // Reads the stored action, not the button text.
            if (installAction == SSCWin.InstallButtonText.Install) SSCWin.installAllServices();
            else SSCWin.uninstallAllServices();
        }

        private void btAutomatic_Click(object sender, EventArgs e)
        {
            if (automaticAction == SSCWin.AutomaticButtonText.Automatic) SSCWin.autoAllServices();
            else SSCWin.manuAllServices();
        }

        private void btStart_Click(object sender, EventArgs e)
        {
            if (startAction == SSCWin.StartButtonText.Start) SSCWin.startAllServices();
            else SSCWin.stopAllServices();
        }

        public void SetInstallButtonText(SSCWin.InstallButtonText text)
        {
            installAction = text;
            // The enum member's name is the label, so renaming a member changes the button text.
            btInstall.Text = text.ToString();
        }

        public void EnableInstallButton(bool enable)
        {
            btInstall.Enabled = enable;
        }

        public void SetAutomaticButtonText(SSCWin.AutomaticButtonText text)
        {
            automaticAction = text;
            btAutomatic.Text = text.ToString();
        }

        public void EnableAutomaticButton(bool enable)
        {
            btAutomatic.Enabled = enable;
        }

        public void SetStartButtonText(SSCWin.StartButtonText text)
        {
            startAction = text;
            btStart.Text = text.ToString();
        }

        public void EnableStartButton(bool enable)
        {
            btStart.Enabled = enable;
        }
    }
}
