// Stand-in for restart.exe, the outside program the Engineer starts after Activate with "-xml:<PDP_Config.xml>":
// the real one restarts the PDP services and the UI program on the activated configuration. This one starts the
// UI program (setting UIProgram in restart.exe.config, relative to this program's folder) with that -xml argument.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

static class Restart
{
    static void Main(string[] args)
    {
        string program = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["UIProgram"]));
        foreach (string arg in args)
        {
            if (arg.StartsWith("-xml:"))
            {
                Process.Start(program, "-xml:\"" + arg.Substring("-xml:".Length) + "\"");
            }
        }
    }
}
