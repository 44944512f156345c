/*
 * Runs a Windows Forms tool that installs, uninstalls, starts, stops and switches the startup mode
 * of six fixed Windows services, with one table row per service. Main fills the static ServiceInfo
 * array, creates the main window and its rows, then runs the message loop. Action methods take an
 * index into that array and act through SC.exe, the OPC server executable or ServiceController,
 * and most of them end by calling UpdateMainWindowForms. That method polls every service's state
 * and redraws only the rows that changed. It also folds all states into one overall state, which
 * drives the shared buttons and the traffic-light icon. Actions are also written to the log
 * together with the current Windows user.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.PDP.Tools
{
    public class SSCWin
    {
        #region [ members ]
        #region [ Enums ]
        /// <summary>
        /// Member values 0 to 5 are the indexes into si, mwtr and serviceStateBuffer. Their order
        /// must match the Set calls in InitializeServiceInfo, and their count must equal
        /// cMaxServiceInfos.
        /// </summary>
        enum ServiceID : int
        {
            PDP,
            ISD,
            PSR,
            PDCServer,
            ICCP,
            OPC
        }

        /// <summary>
        /// Labels for the shared buttons. UpdateOverallRow chooses the label that names the action
        /// the button would take next, e.g. Uninstall once anything is installed.
        /// </summary>
        public enum InstallButtonText : int
        {
            Install,
            Uninstall
        }

        /// <summary>
        /// Shown as Manual while the combined state is one of the Auto states and as Automatic
        /// otherwise, so the button always offers the other mode.
        /// </summary>
        public enum AutomaticButtonText : int
        {
            Automatic,
            Manual
        }

        public enum StartButtonText : int
        {
            Start,
            Stop
        }

        #endregion

        /// <summary>
        /// Seconds passed to WaitForStatus in startService and stopService; used only while
        /// WaitForService is true.
        /// </summary>
        private const double cWaitTimeOut = 60.0;
        /// <summary>
        /// Number of managed services; it sizes si, mwtr and serviceStateBuffer and bounds every
        /// loop over them.
        /// </summary>
        private const short cMaxServiceInfos = 6;
        /// <summary>
        /// While false, Start and Stop return as soon as the request is sent, so the log entry and
        /// GUI refresh that follow may still see a pending state. The TimeoutException handlers are
        /// reached only through WaitForStatus.
        /// </summary>
        static private bool WaitForService = false;
        static private ServiceInfo[] si = null;
        /// <summary>
        /// Every SC.exe command addresses this machine by name with a \\name prefix, and
        /// ServiceController gets it as MachineName.
        /// </summary>
        static private string servername = SystemInformation.ComputerName;
        /// <summary>
        /// Set in Main; UpdateOverallRow and drawTrafficLightIcon use it without a null check.
        /// </summary>
        static private MainWindow mw = null;
        /// <summary>
        /// One row per service, indexed like si; UpdateMainWindowForms checks it for null because
        /// it is created after si.
        /// </summary>
        static private MainWindowTableRow[] mwtr = null;
        /// <summary>
        /// Last state given to each row; a row is redrawn only when its newly polled state differs.
        /// Entries start at the enum's default value.
        /// </summary>
        static private ServiceInfo.tServiceState[] serviceStateBuffer = new ServiceInfo.tServiceState[cMaxServiceInfos];
        /// <summary>
        /// Last combined state; the shared buttons and icon are set only when the combined state
        /// differs from this one. It starts as NotInstallable.
        /// </summary>
        static private ServiceInfo.tServiceState overallServiceStateBuffer = ServiceInfo.tServiceState.NotInstallable;
        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Private: the class is used only through its static members.
        /// </summary>
        private SSCWin()
        {

        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any window is created; false selects GDI-based text rendering.
            Application.SetCompatibleTextRenderingDefault(false);

            Application.EnableVisualStyles();


            // prepare global data structures
            si = new ServiceInfo[cMaxServiceInfos];
            // si must be complete before addTableRows reads each Display and before any state is
            // polled.
            InitializeServiceInfo();

            // create and show window
            mw = new MainWindow();
            // Allocated before addTableRows, which stores rows into it and then runs the first
            // UpdateMainWindowForms.
            mwtr = new MainWindowTableRow[cMaxServiceInfos];

            // add table rows
            addTableRows(mw);

            // Runs the message loop until the main window closes.
            Application.Run(mw);

        }

        // define installed service
        static private void InitializeServiceInfo()
        {
            // Every slot gets a ServiceInfo first, then Set's return value replaces it; the index
            // passed to Set equals the slot it lands in.
            for (short i = 0; i < cMaxServiceInfos; i++)
            {
                si[i] = new ServiceInfo();
            }
            si[(int)ServiceID.PDP] = si[(int)ServiceID.PDP].Set((int)ServiceID.PDP, "SIGUARD-PDP", "Siemens SIGUARD PDP main service", "Collects phasor data via IEEE C37.118 and stores it into archive", "PDP.exe", "");
            si[(int)ServiceID.ISD] = si[(int)ServiceID.ISD].Set((int)ServiceID.ISD, "SIGUARD-ISD", "Siemens SIGUARD PDP ISD Service", "Detects island condition from phasor data collected by SIGUARD PDP Main service", "ISD.exe", "");
            si[(int)ServiceID.PSR] = si[(int)ServiceID.PSR].Set((int)ServiceID.PSR, "SIGUARD-PSR", "Siemens SIGUARD PDP PSR Service", "Detects power swings from phasor data collected by SIGUARD PDP Main service", "PSR.exe", "");
            si[(int)ServiceID.PDCServer] = si[(int)ServiceID.PDCServer].Set((int)ServiceID.PDCServer, "SIGUARD-PDCServer", "Siemens SIGUARD PDP PDCServer Service", "Sends out phasor data via IEEE C37.118", "PDCServer.exe", "");
            si[(int)ServiceID.ICCP] = si[(int)ServiceID.ICCP].Set((int)ServiceID.ICCP, "SIGUARD-ICCP", "Siemens SIGUARD PDP ICCP Service", "Sends out phasor data via ICCP interface", "ICCPMain.exe", "");
            // installService and uninstallService handle this entry through its executable rather
            // than through SC.exe.
            si[(int)ServiceID.OPC] = si[(int)ServiceID.OPC].Set((int)ServiceID.OPC, "SiguardPDPOPCDAServerService", "Siemens SIGUARD PDP OPC Service", "Runs an OPC DA Server to access phasor ddata", "DAServer.exe", "");

        }

        // add row for each service
        static private void addTableRows(MainWindow mw)
        {

            for (short i = 0; i < cMaxServiceInfos; i++)
            {
                // Row i gets the main table, its index and si[i].Display, so rows follow ServiceID
                // order.
                mwtr[i] = new MainWindowTableRow(mw.tlpMain, i, si[i].Display);

            }
            // First refresh: polls each service, fills every row and sets the shared buttons.
            UpdateMainWindowForms();
        }

        /// <summary>
        /// Shows or hides all service rows and sets the window height to 300 pixels when shown or
        /// 120 when hidden, keeping the width.
        /// </summary>
        public static void detailedInformationVisible(bool detail)
        {
            for (short i = 0; i < cMaxServiceInfos; i++)
            {
                mwtr[i].Visible(detail);
            }
            if (detail)
                mw.Size = new Size(mw.Size.Width, 300);
            else
                mw.Size = new Size(mw.Size.Width, 120);
            mw.Update();

            // Refreshes after the resize so the rows and shared buttons match the current service
            // states.
            UpdateMainWindowForms();
        }

        #region [ Service administration ]

        /// <summary>
        /// Installs in ServiceID order. An exception rethrown by start ends the loop early and
        /// skips the final refresh.
        /// </summary>
        public static void installAllServices()
        {
            for (short i = 0; i < cMaxServiceInfos; i++)
            {
                installService(i);
            }
            UpdateMainWindowForms();
        }

        /// <summary>
        /// Same order and failure behaviour as installAllServices; entries not marked installed are
        /// skipped inside uninstallService.
        /// </summary>
        public static void uninstallAllServices()
        {
            for (short i = 0; i < cMaxServiceInfos; i++)
            {
                uninstallService(i);
            }
            UpdateMainWindowForms();
        }

        public static void installService(short sidx)
        {
            // A missing executable ends the call silently: nothing is logged and IsInstalled stays
            // as it was.
            if (File.Exists(si[sidx].ExePath) == false)
            {
                return;
            }
            string scp = "", opt = "";
            bool installed = false;
            if (sidx != (short)ServiceID.OPC)
            {
                // SC.exe expects a space after each "option=" token, which is why every option
                // below is written as "name= value".
                scp = getsc();

                // Creates the service with automatic start; only this command's exit code decides
                // whether the entry counts as installed.
                opt = @"\\" + servername + " create " + si[sidx].Name + " start= auto DisplayName= \"" + si[sidx].Display + "\" binPath= " + si[sidx].BinPath;
                installed = start(scp, opt);

                // The description is set in a second call, and its exit code is ignored.
                opt = @"\\" + servername + " description " + si[sidx].Name + " \"" + si[sidx].Description + "\"";
                start(scp, opt);

                // Recovery settings: the failure count resets after 120 seconds, and the service
                // restarts 5000 ms after a failure.
                opt = @"\\" + servername + " failure " + si[sidx].Name + " reset= 120 actions= restart/5000";
                start(scp, opt);
            }
            else
            {
                // OPC Service
                string cmd = "", param = "";
                // The path is quoted so that a path with spaces stays one argument; the OPC server
                // gets its config file with -xml and the -regserver switch.
                cmd = "\"" + si[sidx].ExePath + "\"";
                param = @"-xml:""" + ServiceInfo.getConfigFilePath() + @""" -regserver";
                installed = start(cmd, param);
            }
            Trace.WriteLine("Info: Service " + si[sidx].Name + " installed on server " + servername);
            // Set from the exit code of sc.exe create (or of the OPC -regserver call).
            si[sidx].IsInstalled = installed;

            // autoService does nothing when installed is false or when the cached StartupType is
            // already eAutomatic; otherwise it runs sc config start= auto.
            autoService(sidx);
            writeToEventLog(si[sidx].Name, "installed");

            UpdateMainWindowForms();
        }

        /// <summary>
        /// Removes one service; SC.exe delete is used for most entries, and the OPC server is
        /// unregistered through its own executable.
        /// </summary>
        public static void uninstallService(short sidx)
        {
            string serviceName = "";
            serviceName = si[sidx].Name;
            // Relies on the cached IsInstalled flag, not on a query to the service manager.
            if (si[sidx].IsInstalled == false)
            {
                Trace.WriteLine("Error: service " + serviceName + " is not installed on " + servername);
                return;
            }

            if (sidx != (short)ServiceID.OPC)
            {
                string scp = getsc();

                string command = @"\\" + servername + " delete " + serviceName;
                // Waits for sc.exe to finish, like the other sc.exe calls.
                start(scp, command);
            }
            else
            {
                // OPC Service
                string cmd = "";
                string param = "";
                cmd = si[sidx].ExePath;
                // Unregisters with the same config file that was passed at installation.
                param = param = @"-xml:""" + ServiceInfo.getConfigFilePath() + @""" -unregserver";
                start(cmd, param);
            }
            writeToEventLog(si[sidx].Name, "uninstalled");
            // Cleared whatever the command's exit code was, because the result of start is not
            // checked here.
            si[sidx].IsInstalled = false;
            UpdateMainWindowForms();
            Trace.WriteLine("Info: service " + serviceName + " deleted from server " + servername);
        }
        #region [ service control ]

        /// <summary>
        /// Tries every service in ServiceID order; entries that are not installed are only traced.
        /// </summary>
        public static void startAllServices()
        {
            for (short i = 0; i < cMaxServiceInfos; i++)
            {
                startService(i);
            }
            UpdateMainWindowForms();
        }

        /// <summary>
        /// Starts one installed service only if it is currently Stopped. Missing or failing
        /// services end up in the handlers and are only traced.
        /// </summary>
        public static void startService(short sidx)
        {
            string serviceName = si[sidx].Name;
            TimeSpan waittime = TimeSpan.FromSeconds(cWaitTimeOut);
            string[] args = new string[1];
            // This single argument reaches the service's start handler as its argument array.
            args[0] = si[sidx].XmlParameter;

            try
            {
                if (si[sidx].IsInstalled)
                {
                    ServiceController svc = new ServiceController(serviceName);
                    svc.MachineName = servername;
                    // Only a Stopped service is started; any other status, including pending or
                    // paused, is reported as already started.
                    if (svc.Status.Equals(ServiceControllerStatus.Stopped))
                    {
                        svc.Start(args);
                        if (WaitForService)
                        {
                            svc.WaitForStatus(ServiceControllerStatus.Running, waittime);
                        }
                        Trace.WriteLine("Info: service " + serviceName + " started");
                        writeToEventLog(si[sidx].Name, "started");
                        // Refreshes only after a start request; startAllServices refreshes once
                        // more at the end anyway.
                        UpdateMainWindowForms();
                    }
                    else
                    {
                        Trace.WriteLine("Info: service " + serviceName + " already started");
                    }
                }
                else
                {
                    Trace.WriteLine("Error: service " + serviceName + " is not installed");
                }
            }
            catch (InvalidOperationException ex)
            {
                Trace.WriteLine("Error: Could not start service " + serviceName + ". Contact your system administator or SIGUARD PDP expert");
                Trace.WriteLine("       exception info: " + ex.Message);
                if (ex.InnerException != null)
                    Trace.WriteLine("       inner exeption info: " + ex.InnerException.Message);
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                Trace.WriteLine("Error: Could not start service " + serviceName + " due to time out exception. Contact your system administator or SIGUARD PDP expert");
            }
        }

        /// <summary>
        /// Tries every service in ServiceID order; services that are not running are only traced.
        /// </summary>
        public static void stopAllServices()
        {
            for (short i = 0; i < cMaxServiceInfos; i++)
            {
                stopService(i);
            }
            UpdateMainWindowForms();
        }

        /// <summary>
        /// Stops one installed service only if its status is Running; pending states are reported
        /// as already stopped.
        /// </summary>
        public static void stopService(short sidx)
        {
            string serviceName = si[sidx].Name;
            TimeSpan waittime = TimeSpan.FromSeconds(cWaitTimeOut);
            // Building the controller does not contact the service manager. The first Status read
            // inside try does, so a missing service ends in the InvalidOperationException handler.
            ServiceController svc = new ServiceController(serviceName);
            svc.MachineName = servername;
            try
            {
                if (si[sidx].IsInstalled)
                {
                    if (svc.Status.Equals(ServiceControllerStatus.Running))
                    {
                        svc.Stop();
                        if (WaitForService)
                        {
                            svc.WaitForStatus(ServiceControllerStatus.Stopped, waittime);
                        }
                        Trace.WriteLine("Info: Service " + serviceName + " stopped");
                        writeToEventLog(si[sidx].Name, "stopped");
                        UpdateMainWindowForms();
                    }
                    else
                    {
                        Trace.WriteLine("Info: Service " + serviceName + " already stopped");
                    }
                }
                else
                {
                    Trace.WriteLine("Info: Service " + serviceName + " is not installed");
                }
            }
            catch (InvalidOperationException)
            {
                Trace.WriteLine("Error: Could not stop service " + serviceName + " because this service is not installed on server " + servername);
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                Trace.WriteLine("Error: Could not stop service " + serviceName + " due to time out exception. Try to stop corresponding exe with task manager");
            }
        }
        #endregion

        #region [ service mode ]
        /// <summary>
        /// Sets automatic startup for every installed service whose cached type is not already
        /// automatic.
        /// </summary>
        public static void autoAllServices()
        {
            for (short i = 0; i < cMaxServiceInfos; i++)
            {
                autoService(i);
            }
            UpdateMainWindowForms();
        }

        /// <summary>
        /// Changes one service to automatic start. Uninstalled services and those whose cached
        /// StartupType is already eAutomatic are skipped, so repeated calls run SC.exe at most once
        /// until the cached value changes.
        /// </summary>
        public static void autoService(short sidx)
        {
            string serviceName = si[sidx].Name;
            if (si[sidx].IsInstalled == false)
                return;
            if (si[sidx].StartupType == ServiceInfo.tStartupType.eAutomatic)
                return;
            string scp = getsc();
            string opt = @"\\" + servername + " config " + serviceName + " start= auto";
            start(scp, opt);
            // The cached type is updated even if SC.exe returned a non-zero code.
            si[sidx].StartupType = ServiceInfo.tStartupType.eAutomatic;
            UpdateMainWindowForms();
            writeToEventLog(si[sidx].Name, "set to automatic startup");
            Trace.WriteLine("Info: Service " + serviceName + " set to automatic startup");
        }


        /// <summary>
        /// Sets manual startup for every installed service whose cached type is not already manual.
        /// </summary>
        public static void manuAllServices()
        {
            for (short i = 0; i < cMaxServiceInfos; i++)
            {
                manuService(i);
            }
            UpdateMainWindowForms();
        }

        /// <summary>
        /// Mirror of autoService: "start= demand" is SC.exe's manual startup mode, and the same
        /// skip rules apply.
        /// </summary>
        public static void manuService(short sidx)
        {
            string serviceName = si[sidx].Name;
            if (si[sidx].IsInstalled == false)
                return;
            if (si[sidx].StartupType == ServiceInfo.tStartupType.eManual)
                return;
            string scp = getsc();
            string opt = @"\\" + servername + " config " + serviceName + " start= demand";
            start(scp, opt);
            si[sidx].StartupType = ServiceInfo.tStartupType.eManual;
            UpdateMainWindowForms();
            writeToEventLog(si[sidx].Name, "set to manual startup");
            Trace.WriteLine("Info: Service " + serviceName + " set to manual startup");
        }
        #endregion
        #endregion

        // update mainwindow and all its elements
        // check if something has changed before actually changing the gui
        public static void UpdateMainWindowForms()
        {
            // declare overall service state
            ServiceInfo.tServiceState ss = ServiceInfo.tServiceState.NotInstallable;

            // The null checks let this run before si or any row exists; in that case the combined
            // state stays NotInstallable.
            if (si != null)
            {
                for (short i = 0; i < cMaxServiceInfos; i++)
                {
                    if (si[i] != null)
                    {
                        // Queries the service's current state through ServiceInfo on every call,
                        // so the GUI reflects changes made outside this tool.
                        ServiceInfo.tServiceState newState = si[i].UpdateServiceState();
                        // The combined state is the member with the largest numeric value among
                        // all services, so the declared order of tServiceState decides which
                        // service's state the shared row shows.
                        ss = (ServiceInfo.tServiceState)Math.Max((short)newState, (short)ss);
                        if (mwtr != null)
                        {
                            if (mwtr[i] != null)
                            {
                                if (serviceStateBuffer[i].Equals(newState) == false)
                                {
                                    mwtr[i].Update(newState);
                                }
                                // Stored even when unchanged, so the buffer always holds the last
                                // polled state.
                                serviceStateBuffer[i] = newState;
                            }
                        }
                    }
                }
            }

            // Avoids resetting button texts and the icon when the combined state is the same as at
            // the last call.
            if (ss.Equals(overallServiceStateBuffer) == false)
            {
                UpdateOverallRow(ss);
            }

            overallServiceStateBuffer = ss;
        }

        /// <summary>
        /// Full path to SC.exe in the system directory, so no PATH lookup is involved.
        /// </summary>
        static private string getsc()
        {
            return (Path.Combine(Environment.SystemDirectory, "SC.exe"));
        }
        /// <summary>
        /// Runs a command with arguments, waits with no time limit and returns true only for exit
        /// code 0; a non-zero code is traced and gives false. Any exception, such as a missing
        /// executable, is shown in a message box and rethrown, which aborts the calling action.
        /// </summary>
        static private bool start(string cmd, string opt)
        {
            bool started = false;
            Process pr = new Process();

            try
            {
                pr = Process.Start(cmd, opt);
                // Blocks the UI thread until the process has exited.
                pr.WaitForExit();
                if (pr.ExitCode != 0)
                {
                    Trace.WriteLine("Error: Command returned error code " + pr.ExitCode.ToString(CultureInfo.InvariantCulture));
                    return false;
                }
                started = true;
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception in start: " + e.Message + e.StackTrace);
                started = false;
                throw;
            }
        }

        /// <summary>
        /// Maps the combined state to the shared controls. Install/Uninstall is enabled only for
        /// NotInstalled, the Stopped states and Unknown. The mode and Start/Stop buttons are
        /// disabled while nothing is installed and while a service is starting or stopping.
        /// </summary>
        private static void UpdateOverallRow(ServiceInfo.tServiceState ss)
        {

            switch (ss)
            {
                case ServiceInfo.tServiceState.NotInstallable:
                    mw.SetInstallButtonText(InstallButtonText.Install);
                    mw.EnableInstallButton(false);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Automatic);
                    mw.EnableAutomaticButton(false);
                    mw.SetStartButtonText(StartButtonText.Start);
                    mw.EnableStartButton(false);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.None);
                    break;
                case ServiceInfo.tServiceState.NotInstalled:
                    mw.SetInstallButtonText(InstallButtonText.Install);
                    mw.EnableInstallButton(true);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Automatic);
                    mw.EnableAutomaticButton(false);
                    mw.SetStartButtonText(StartButtonText.Start);
                    mw.EnableStartButton(false);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.None);
                    break;
                case ServiceInfo.tServiceState.StoppedAuto:
                    mw.SetInstallButtonText(InstallButtonText.Uninstall);
                    mw.EnableInstallButton(true);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Manual);
                    mw.EnableAutomaticButton(true);
                    mw.SetStartButtonText(StartButtonText.Start);
                    mw.EnableStartButton(true);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.Warning);
                    break;
                case ServiceInfo.tServiceState.StoppedManu:
                    mw.SetInstallButtonText(InstallButtonText.Uninstall);
                    mw.EnableInstallButton(true);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Automatic);
                    mw.EnableAutomaticButton(true);
                    mw.SetStartButtonText(StartButtonText.Start);
                    mw.EnableStartButton(true);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.Warning);
                    break;
                case ServiceInfo.tServiceState.StartingAuto:
                    mw.SetInstallButtonText(InstallButtonText.Uninstall);
                    mw.EnableInstallButton(false);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Manual);
                    mw.EnableAutomaticButton(false);
                    mw.SetStartButtonText(StartButtonText.Stop);
                    mw.EnableStartButton(false);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.RunningUp);
                    break;
                case ServiceInfo.tServiceState.StartingManu:
                    mw.SetInstallButtonText(InstallButtonText.Uninstall);
                    mw.EnableInstallButton(false);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Automatic);
                    mw.EnableAutomaticButton(false);
                    mw.SetStartButtonText(StartButtonText.Stop);
                    mw.EnableStartButton(false);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.RunningUp);
                    break;
                case ServiceInfo.tServiceState.StartedAuto:
                    mw.SetInstallButtonText(InstallButtonText.Uninstall);
                    mw.EnableInstallButton(false);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Manual);
                    mw.EnableAutomaticButton(true);
                    mw.SetStartButtonText(StartButtonText.Stop);
                    mw.EnableStartButton(true);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.Running);
                    break;
                case ServiceInfo.tServiceState.StartedManu:
                    mw.SetInstallButtonText(InstallButtonText.Uninstall);
                    mw.EnableInstallButton(false);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Automatic);
                    mw.EnableAutomaticButton(true);
                    mw.SetStartButtonText(StartButtonText.Stop);
                    mw.EnableStartButton(true);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.Running);
                    break;
                case ServiceInfo.tServiceState.StoppingAuto:
                    mw.SetInstallButtonText(InstallButtonText.Uninstall);
                    mw.EnableInstallButton(false);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Manual);
                    mw.EnableAutomaticButton(false);
                    mw.SetStartButtonText(StartButtonText.Stop);
                    mw.EnableStartButton(false);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.RunningDown);
                    break;
                case ServiceInfo.tServiceState.StoppingManu:
                    mw.SetInstallButtonText(InstallButtonText.Uninstall);
                    mw.EnableInstallButton(false);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Automatic);
                    mw.EnableAutomaticButton(false);
                    mw.SetStartButtonText(StartButtonText.Stop);
                    mw.EnableStartButton(false);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.RunningDown);
                    break;
                // Unknown enables every button, labelled Uninstall, Automatic and Stop, and shows
                // the warning icon.
                case ServiceInfo.tServiceState.Unknown:
                    mw.SetInstallButtonText(InstallButtonText.Uninstall);
                    mw.EnableInstallButton(true);
                    mw.SetAutomaticButtonText(AutomaticButtonText.Automatic);
                    mw.EnableAutomaticButton(true);
                    mw.SetStartButtonText(StartButtonText.Stop);
                    mw.EnableStartButton(true);
                    drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus.Warning);
                    break;
                default:
                    // Reached only by a tServiceState member that has no case here.
                    MessageBox.Show("Error: unknown state in MainWindowTableRow.Update()");
                    break;
            }
        }

        // draw small button
        private static void drawTrafficLightIcon(MainWindowTableRow.TrafficLightStatus tls)
        {
            Bitmap bmp1 = null;
            switch (tls)
            {
                case MainWindowTableRow.TrafficLightStatus.Warning:
                    bmp1 = Resource.Warning;
                    break;
                case MainWindowTableRow.TrafficLightStatus.Stopped:
                    bmp1 = Resource.Stopped;
                    break;
                case MainWindowTableRow.TrafficLightStatus.RunningUp:
                    bmp1 = Resource.PendingUp;
                    break;
                case MainWindowTableRow.TrafficLightStatus.Running:
                    bmp1 = Resource.Running;
                    break;
                case MainWindowTableRow.TrafficLightStatus.RunningDown:
                    bmp1 = Resource.PendingDown;
                    break;
                case MainWindowTableRow.TrafficLightStatus.None:
                    break;
                default:
                    break;
            }
            mw.pbTrafficLight.SizeMode = PictureBoxSizeMode.CenterImage;
            mw.pbTrafficLight.Location = new System.Drawing.Point(0, 0);
            mw.pbTrafficLight.Size = new System.Drawing.Size(16, 16);
            mw.pbTrafficLight.Image = bmp1;

        }
        /// <summary>
        /// Returns the startup type held in si; autoService and manuService update it without
        /// reading it back from the service manager.
        /// </summary>
        public static ServiceInfo.tStartupType GetStartupType(short sidx)
        {
            return (si[sidx].StartupType);
        }


        /// <summary>
        /// IsAdmin()
        /// test if user has admin rights
        /// </summary>
        public static bool IsAdmin()
        {
            // True only if the current Windows identity is in the built-in Administrators role;
            // under UAC a non-elevated process returns false. Each caught exception also gives
            // false after a message box.
            bool rval = false;
            try
            {
                System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(identity);

                rval = principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            }
            catch (System.Security.SecurityException e)
            {
                rval = false;
                MessageBox.Show("Security Exception in SSCWin.IsAdmin: " + e.Message);
            }
            catch (System.ArgumentNullException e)
            {
                rval = false;
                MessageBox.Show("ArgumentNullException in SSCWin.IsAdmin: " + e.Message);
            }
            catch (System.ArgumentException e)
            {
                rval = false;
                MessageBox.Show("ArgumentException in SSCWin.IsAdmin: " + e.Message);
            }

            return rval;
        }

        /// <summary>
        /// changePCHealth
        /// enables Siguard exe in Exclusion list of Windows Error Report 
        /// </summary>
        public static void changePCHealth(bool delete, string exe)
        {

            // Acts by OS major version only: 5 edits the registry, 6 shows a message, and any
            // other major version does nothing.
            OperatingSystem osInfo = System.Environment.OSVersion;
            Version Os = osInfo.Version;
            try
            {
                switch (Os.Major)
                {
                    // XP has registry for disable error reporting
                    case 5: // Windows XP
                        MessageBox.Show("Info: this is operating system version 5 (Windows XP)");
                        RegistryKey rkl;
                        RegistryKey rks;
                        RegistryKey rkm;
                        RegistryKey rkp;
                        RegistryKey rke;
                        RegistryKey rke2;
                        // Each OpenSubKey returns null when its key is missing, which turns into a
                        // NullReferenceException on the next call. Only ExclusionList is opened
                        // writable.
                        rkl = Registry.LocalMachine;
                        rks = rkl.OpenSubKey("SOFTWARE");
                        rkm = rks.OpenSubKey("Microsoft");
                        rkp = rkm.OpenSubKey("PCHealth");
                        rke = rkp.OpenSubKey("ErrorReporting");
                        rke2 = rke.OpenSubKey("ExclusionList", true);
                        if (delete)
                        {
                            // DeleteValue throws ArgumentException when the value is absent; that
                            // case is caught below with the missing-key message.
                            rke2.DeleteValue(exe);
                            if (exe == "ICCPMain.exe")
                            {
                                rke2.DeleteValue("ICCPR.exe");
                            }
                        }
                        else
                        {
                            // Adds a DWORD value named after the executable with data 1;
                            // ICCPMain.exe brings the ICCPR.exe value along, and deleting it
                            // removes both.
                            rke2.SetValue(exe, 1, RegistryValueKind.DWord);
                            if (exe == "ICCPMain.exe") // ICCPR runs as Exe and is started by ICCPMain.exe
                            {
                                rke2.SetValue("ICCPR.exe", 1, RegistryValueKind.DWord);
                            }
                        }
                        break;
                    // later versions: just issue an info
                    case 6: // Windows Vista and later
                        MessageBox.Show("Info: this is operating system version 6");
                        break;
                }
            }
            catch (ArgumentException)
            {
                // Returns after tracing, so a failed delete or add leaves the remaining values
                // untouched.
                Trace.WriteLine("Error: Missing key in Registry: HKEY_LOCAL_servername/SOFTWARE/Microsoft/PCHealth/ErrorReporting/ExclusionList");
                return;
            }
            catch (UnauthorizedAccessException)
            {
                string txt = "add";
                if (delete)
                {
                    txt = "delete";
                }
                MessageBox.Show("Cannot access registry to " + txt + " " + exe + " to Exclusion List of PCHealth", "Error");
                return;
            }
            catch (NullReferenceException)
            {
                string txt = "add";
                if (delete)
                {
                    txt = "delete";
                }
                MessageBox.Show("Cannot access registry to " + txt + " " + exe + " to Exclusion List of PCHealth", "Error");
                return;
            }
        }

        /// <summary>
        /// writeToEventLog
        /// takes current windows user and writes his or her action to Event Log 
        /// </summary>
        public static void writeToEventLog(string serviceName, string action)
        {
            // get current window user
            System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();

            // The Enterprise Library logger routes the entry by the PDPSecurity category according
            // to its logging configuration. The message combines service, action and the account
            // name of the current Windows identity.
            LogEntry logEntry = new LogEntry();
            logEntry.Categories.Add("PDPSecurity");
            logEntry.Message = "Service " + serviceName + " " + action + " by user " + identity.Name;
            Logger.Write(logEntry);
        }
        #endregion
    }
}
