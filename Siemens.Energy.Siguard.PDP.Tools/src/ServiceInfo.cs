using Microsoft.Win32;
using System;
using System.IO;
using System.ServiceProcess;

namespace Siemens.Energy.Siguard.PDP.Tools
{
    /// <summary>
    /// One PDP service: its names, the path of its executable (beside this tool) and the state the
    /// Service Control Manager reports for it.
    /// </summary>
    public class ServiceInfo
    {
        /// <summary>
        /// The order matters: the overall state is the largest state of all rows.
        /// </summary>
        public enum tServiceState : short
        {
            NotInstallable,
            NotInstalled,
            StoppedAuto,
            StoppedManu,
            StartingAuto,
            StartingManu,
            StartedAuto,
            StartedManu,
            StoppingAuto,
            StoppingManu,
            Unknown
        }

        public enum tStartupType
        {
            eAutomatic,
            eManual
        }

        public int Id;
        public string Name = "";
        public string Display = "";
        public string Description = "";
        public string ExePath = "";
        public string XmlParameter = "";
        public bool IsInstalled;
        public tStartupType StartupType = tStartupType.eManual;

        /// <summary>
        /// Command line sc.exe registers: the quoted executable path.
        /// </summary>
        public string BinPath
        {
            get { return "\"" + ExePath + "\""; }
        }

        public ServiceInfo Set(int id, string name, string display, string description, string exe, string xmlParameter)
        {
            Id = id;
            Name = name;
            Display = display;
            Description = description;
            ExePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
            XmlParameter = xmlParameter;
            return this;
        }

        /// <summary>
        /// Asks the Service Control Manager for the service, updates IsInstalled and StartupType
        /// and returns the combined state. A service that is not installed is NotInstalled when
        /// its executable exists, else NotInstallable.
        /// </summary>
        public tServiceState UpdateServiceState()
        {
            ServiceControllerStatus status;
            try
            {
                ServiceController svc = new ServiceController(Name);
                status = svc.Status;
                StartupType = svc.StartType == ServiceStartMode.Automatic ? tStartupType.eAutomatic : tStartupType.eManual;
                IsInstalled = true;
            }
            catch (InvalidOperationException)
            {
                IsInstalled = false;
                return File.Exists(ExePath) ? tServiceState.NotInstalled : tServiceState.NotInstallable;
            }
            short manual = (short)(StartupType == tStartupType.eManual ? 1 : 0);
            switch (status)
            {
                case ServiceControllerStatus.Stopped: return (tServiceState)((short)tServiceState.StoppedAuto + manual);
                case ServiceControllerStatus.StartPending: return (tServiceState)((short)tServiceState.StartingAuto + manual);
                case ServiceControllerStatus.Running: return (tServiceState)((short)tServiceState.StartedAuto + manual);
                case ServiceControllerStatus.StopPending: return (tServiceState)((short)tServiceState.StoppingAuto + manual);
                default: return tServiceState.Unknown;
            }
        }

        /// <summary>
        /// The PDP configuration file in the ConfigPath registry value that the service-pack setup
        /// (ServicePackSetup) reads as well.
        /// </summary>
        public static string getConfigFilePath()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Siemens\SIGUARD PDP");
            string configPath = key == null ? "" : key.GetValue("ConfigPath", "").ToString();
            return Path.Combine(configPath, "PDP_Config.xml");
        }
    }
}
