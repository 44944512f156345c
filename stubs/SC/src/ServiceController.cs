// Stand-in for the Windows Service Control Manager as System.ServiceProcess.ServiceController shows it (Status,
// StartType, Start, Stop, WaitForStatus), written from the callers in the service control panel (PDP.Tools). The services
// and their start mode and status live in the file "SC.services" beside the program, which sc.exe (Program.cs)
// writes as well, so they survive restarts. Starting a service records it as running; no service program is run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4
    }

    /// <summary>
    /// Only two start modes exist here; the library's enum also has Boot, System and Disabled.
    /// </summary>
    public enum ServiceStartMode
    {
        Automatic = 2,
        Manual = 3
    }

    /// <summary>
    /// Derives straight from Exception, whereas the library's TimeoutException derives from
    /// SystemException.
    /// </summary>
    public class TimeoutException : Exception
    {
        public TimeoutException(string message) : base(message)
        {
        }
    }

    /// <summary>One service of the store: name, display name, description, binary path, start mode, status.</summary>
    public class ServiceEntry
    {
        public string Name, Display = "", Description = "", BinPath = "";
        public ServiceStartMode StartMode = ServiceStartMode.Manual;
        public ServiceControllerStatus Status = ServiceControllerStatus.Stopped;
    }

    /// <summary>The services file, one tab-separated line per service.</summary>
    public static class ServiceStore
    {
        public static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SC.services"); }
        }

        public static Dictionary<string, ServiceEntry> Load()
        {
            Dictionary<string, ServiceEntry> services = new Dictionary<string, ServiceEntry>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] f = line.Split('\t');
                    if (f.Length == 6)
                        services[f[0]] = new ServiceEntry { Name = f[0], StartMode = (ServiceStartMode)Enum.Parse(typeof(ServiceStartMode), f[1]),
                            Status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), f[2]), Display = f[3], BinPath = f[4], Description = f[5] };
                }
            }
            return services;
        }

        public static void Save(Dictionary<string, ServiceEntry> services)
        {
            List<string> lines = new List<string>();
            foreach (ServiceEntry s in services.Values)
                lines.Add(string.Join("\t", s.Name, s.StartMode, s.Status, s.Display, s.BinPath, s.Description));
            File.WriteAllLines(FilePath, lines);
        }
    }

    public class ServiceController
    {
        readonly string serviceName;

        public ServiceController(string name)
        {
            serviceName = name;
            MachineName = ".";
        }

        public string MachineName { get; set; }

        ServiceEntry Entry(Dictionary<string, ServiceEntry> services)
        {
            ServiceEntry entry;
            if (!services.TryGetValue(serviceName, out entry))
                throw new InvalidOperationException("Service " + serviceName + " was not found on computer '" + MachineName + "'.");
            return entry;
        }

        public ServiceControllerStatus Status
        {
            // Reads the file on every call, unlike the library, which keeps the status until
            // Refresh is called.
            get { return Entry(ServiceStore.Load()).Status; }
        }

        public ServiceStartMode StartType
        {
            get { return Entry(ServiceStore.Load()).StartMode; }
        }

        void Change(ServiceControllerStatus from, ServiceControllerStatus to, string verb)
        {
            Dictionary<string, ServiceEntry> services = ServiceStore.Load();
            ServiceEntry entry = Entry(services);
            if (entry.Status != from)
                throw new InvalidOperationException("Cannot " + verb + " service " + serviceName + " on computer '" + MachineName + "'.");
            entry.Status = to;
            ServiceStore.Save(services);
        }

        /// <summary>
        /// The args are ignored and the status goes straight from Stopped to Running, with no
        /// StartPending step as in a real service start.
        /// </summary>
        public void Start(string[] args)
        {
            Change(ServiceControllerStatus.Stopped, ServiceControllerStatus.Running, "start");
        }

        public void Stop()
        {
            Change(ServiceControllerStatus.Running, ServiceControllerStatus.Stopped, "stop");
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
            }
        }
    }
}
