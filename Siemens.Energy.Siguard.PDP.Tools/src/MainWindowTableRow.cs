/*
 * Places one service's controls into row idx of the details table and keeps them in line with that
 * service's state. For each state, Update picks the action each button offers, whether it is
 * enabled, and the light. Set writes those and remembers the actions, and the click handlers read
 * the remembered actions to choose between the two SSCWin calls for that service. Visible shows or
 * hides the whole row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.PDP.Tools
{
    /// <summary>
    /// One row of the details table: traffic light, service name and the install, startup-mode and
    /// start buttons of that service. Each button text names the action it performs.
    /// </summary>
    public class MainWindowTableRow
    {
        /// <summary>
        /// The light states; None shows no image.
        /// </summary>
        public enum TrafficLightStatus
        {
            None,
            Warning,
            Stopped,
            RunningUp,
            Running,
            RunningDown
        }

        private readonly PictureBox pbLight = new PictureBox { Size = new Size(16, 16), SizeMode = PictureBoxSizeMode.CenterImage, Anchor = AnchorStyles.None };
        private readonly Label lbName = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly Button btInstall = new Button { Width = 80 };
        private readonly Button btAutomatic = new Button { Width = 80 };
        private readonly Button btStart = new Button { Width = 80 };
        /// <summary>
        /// The action each button currently offers; written only by Set.
        /// </summary>
        private SSCWin.InstallButtonText installAction;
        private SSCWin.AutomaticButtonText automaticAction;
        private SSCWin.StartButtonText startAction;

        /// <summary>
        /// idx is both the table row and the service index passed to SSCWin.
        /// </summary>
        public MainWindowTableRow(TableLayoutPanel tlp, short idx, string display)
        {
            lbName.Text = display;
            // The handler captures idx and reads installAction at click time, so the latest Update
            // decides which call is made.
            btInstall.Click += delegate
            {
                if (installAction == SSCWin.InstallButtonText.Install) SSCWin.installService(idx);
                else SSCWin.uninstallService(idx);
            };
            btAutomatic.Click += delegate
            {
                if (automaticAction == SSCWin.AutomaticButtonText.Automatic) SSCWin.autoService(idx);
                else SSCWin.manuService(idx);
            };
            btStart.Click += delegate
            {
                if (startAction == SSCWin.StartButtonText.Start) SSCWin.startService(idx);
                else SSCWin.stopService(idx);
            };
            // Columns 0 to 4 hold light, name, install, mode and start, matching the five columns
            // of tlpMain.
            tlp.Controls.Add(pbLight, 0, idx);
            tlp.Controls.Add(lbName, 1, idx);
            tlp.Controls.Add(btInstall, 2, idx);
            tlp.Controls.Add(btAutomatic, 3, idx);
            tlp.Controls.Add(btStart, 4, idx);
            // SSCWin repaints a row only when its state differs from NotInstallable at first.
            Update(ServiceInfo.tServiceState.NotInstallable);
        }

        public void Visible(bool visible)
        {
            // Toggles all five controls of the row together.
            foreach (Control c in new Control[] { pbLight, lbName, btInstall, btAutomatic, btStart })
                c.Visible = visible;
        }

        /// <summary>
        /// Sets buttons and light from the service state, as UpdateOverallRow does for the whole;
        /// a stopped service shows the Stopped light.
        /// </summary>
        public void Update(ServiceInfo.tServiceState state)
        {
            // *Auto states have even numbers: their mode button offers Manual.
            SSCWin.AutomaticButtonText mode = (short)state % 2 == 0 ? SSCWin.AutomaticButtonText.Manual : SSCWin.AutomaticButtonText.Automatic;
            // mode is used only by the Stopped, Starting, Started and Stopping pairs; the other
            // cases set the mode button themselves. Among those pairs, Uninstall is enabled only
            // while stopped, and the pending pairs disable every button, so no second command goes
            // out while a start or stop is in progress.
            switch (state)
            {
                case ServiceInfo.tServiceState.NotInstallable:
                    // Not installable: every button is disabled.
                    Set(SSCWin.InstallButtonText.Install, false, SSCWin.AutomaticButtonText.Automatic, false, SSCWin.StartButtonText.Start, false, TrafficLightStatus.None);
                    break;
                case ServiceInfo.tServiceState.NotInstalled:
                    // Only Install is enabled; mode and start stay off until the service is
                    // installed.
                    Set(SSCWin.InstallButtonText.Install, true, SSCWin.AutomaticButtonText.Automatic, false, SSCWin.StartButtonText.Start, false, TrafficLightStatus.None);
                    break;
                case ServiceInfo.tServiceState.StoppedAuto:
                case ServiceInfo.tServiceState.StoppedManu:
                    // Stopped is the only listed state with all three buttons enabled.
                    Set(SSCWin.InstallButtonText.Uninstall, true, mode, true, SSCWin.StartButtonText.Start, true, TrafficLightStatus.Stopped);
                    break;
                case ServiceInfo.tServiceState.StartingAuto:
                case ServiceInfo.tServiceState.StartingManu:
                    Set(SSCWin.InstallButtonText.Uninstall, false, mode, false, SSCWin.StartButtonText.Stop, false, TrafficLightStatus.RunningUp);
                    break;
                case ServiceInfo.tServiceState.StartedAuto:
                case ServiceInfo.tServiceState.StartedManu:
                    // Running: Uninstall is off, while the mode switch and Stop remain available.
                    Set(SSCWin.InstallButtonText.Uninstall, false, mode, true, SSCWin.StartButtonText.Stop, true, TrafficLightStatus.Running);
                    break;
                case ServiceInfo.tServiceState.StoppingAuto:
                case ServiceInfo.tServiceState.StoppingManu:
                    Set(SSCWin.InstallButtonText.Uninstall, false, mode, false, SSCWin.StartButtonText.Stop, false, TrafficLightStatus.RunningDown);
                    break;
                default:
                    // Any other state: warning light with all buttons enabled, offering Uninstall,
                    // Automatic and Stop whatever the state's parity.
                    Set(SSCWin.InstallButtonText.Uninstall, true, SSCWin.AutomaticButtonText.Automatic, true, SSCWin.StartButtonText.Stop, true, TrafficLightStatus.Warning);
                    break;
            }
        }

        /// <summary>
        /// Writes each action field together with its text and enabled flag, so label, stored
        /// action and click always agree.
        /// </summary>
        private void Set(SSCWin.InstallButtonText install, bool installEnabled, SSCWin.AutomaticButtonText automatic, bool automaticEnabled,
            SSCWin.StartButtonText start, bool startEnabled, TrafficLightStatus light)
        {
            installAction = install;
            btInstall.Text = install.ToString();
            btInstall.Enabled = installEnabled;
            automaticAction = automatic;
            btAutomatic.Text = automatic.ToString();
            btAutomatic.Enabled = automaticEnabled;
            startAction = start;
            btStart.Text = start.ToString();
            btStart.Enabled = startEnabled;
            pbLight.Image = Image(light);
        }

        /// <summary>
        /// The pending up and down lights use the PendingUp and PendingDown images. None and
        /// unknown values return null, which clears the picture.
        /// </summary>
        internal static Bitmap Image(TrafficLightStatus light)
        {
            switch (light)
            {
                case TrafficLightStatus.Warning: return Resource.Warning;
                case TrafficLightStatus.Stopped: return Resource.Stopped;
                case TrafficLightStatus.RunningUp: return Resource.PendingUp;
                case TrafficLightStatus.Running: return Resource.Running;
                case TrafficLightStatus.RunningDown: return Resource.PendingDown;
                default: return null;
            }
        }
    }
}
