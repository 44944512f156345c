// Stand-in for sc.exe, the Service Control Manager's command line, with the commands the service control panel (PDP.Tools)
// gives: [\\server] create|description|failure|config|delete <service> [option= value ...]. It changes the services
// file of ServiceStore and returns sc's error codes (1060 no such service, 1073 already exists, 87 bad command).
using System;
using System.Collections.Generic;
using System.ServiceProcess;

static class Program
{
    const int ERROR_INVALID_PARAMETER = 87, ERROR_SERVICE_DOES_NOT_EXIST = 1060, ERROR_SERVICE_EXISTS = 1073;

    static int Main(string[] args)
    {
        List<string> a = new List<string>(args);
        // A leading \\server argument is dropped, so every command acts on the local file, unlike
        // sc.exe, which sends it to that machine.
        if (a.Count > 0 && a[0].StartsWith("\\"))
            a.RemoveAt(0);
        if (a.Count < 2)
            return Fail(ERROR_INVALID_PARAMETER, "usage: sc [\\\\server] create|description|failure|config|delete <service> [option= value ...]");
        string verb = a[0].ToLowerInvariant(), name = a[1];
        Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 2; i + 1 < a.Count; i += 2)
            options[a[i].TrimEnd('=')] = a[i + 1];
        Dictionary<string, ServiceEntry> services = ServiceStore.Load();
        ServiceEntry entry;
        bool exists = services.TryGetValue(name, out entry);
        if (verb == "create")
        {
            if (exists)
                return Fail(ERROR_SERVICE_EXISTS, "The specified service already exists.");
            entry = services[name] = new ServiceEntry { Name = name };
            string value;
            if (options.TryGetValue("DisplayName", out value))
                entry.Display = value;
            if (options.TryGetValue("binPath", out value))
                entry.BinPath = value;
        }
        else if (!exists)
            return Fail(ERROR_SERVICE_DOES_NOT_EXIST, "The specified service does not exist as an installed service.");
        else if (verb == "description")
            entry.Description = a.Count > 2 ? a[2] : "";
        else if (verb == "delete")
            services.Remove(name);
        else if (verb != "config" && verb != "failure")
            return Fail(ERROR_INVALID_PARAMETER, "unknown command " + verb);
        if ((verb == "create" || verb == "config") && options.ContainsKey("start"))
            entry.StartMode = options["start"] == "auto" ? ServiceStartMode.Automatic : ServiceStartMode.Manual;
        ServiceStore.Save(services);
        Console.WriteLine("[SC] " + verb + " " + name + " SUCCESS");
        return 0;
    }

    static int Fail(int code, string message)
    {
        Console.WriteLine("[SC] FAILED " + code + ": " + message);
        return code;
    }
}
