using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Each test builds its own folder under the temp path, so runs never share files.
/// </summary>
public class ServicePackSetupTests
{
    static string Write(string root, string file, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, file)));
        File.WriteAllText(Path.Combine(root, file), text);
        return root;
    }

    // Runs the setup from folder sp with Mono's registry in folder reg, and presses Enter.
    static string Run(string root)
    {
        var psi = new ProcessStartInfo(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ServicePackSetup.exe"))
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Directory.CreateDirectory(Path.Combine(root, "sp")).FullName
        };
        // Mono keeps its registry as folders under this path, so the setup reads the values
        // written below and never the machine's registry.
        psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "reg");
        Process p = Process.Start(psi);
        // One Enter for each prompt. Closing input afterwards makes a further prompt read end of
        // input instead of waiting forever.
        p.StandardInput.Write("\n\n");
        p.StandardInput.Close();
        // The output is read to the end before waiting, so a full output pipe cannot stall the
        // setup while the test waits.
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    static string NewRoot() { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName; }

    [Fact]
    public void ReplacesInstalledFilesAndBacksThemUpByVersion()
    {
        string root = NewRoot();
        foreach (string f in new[] { "pdp/bin/a.dll", "pdp/bin/de/b.dll", "pdp/Documentation/m.pdf" }) Write(root, f, "old");
        foreach (string f in new[] { "sp/Bin/a.dll", "sp/Bin/de/b.dll", "sp/Bin/extra.dll", "sp/Documentation/m.pdf" }) Write(root, f, "new");
        // Mono stores a key as a lower-case folder holding values.xml; InstallPath points the
        // setup at pdp.
        Write(root, "reg/LocalMachine/software/siemens/siguard pdp/values.xml", "<values><value name=\"InstallPath\" type=\"string\">"
            + root + "/pdp</value><value name=\"ConfigPath\" type=\"string\">" + root + "/cfg</value></values>");
        // Only files already installed count: a.dll and de/b.dll as binaries, m.pdf as
        // documentation.
        Assert.Contains("Installation finished. 2 binary and 1 documentation files copied.", Run(root));
        Assert.Equal("new", File.ReadAllText(root + "/pdp/bin/de/b.dll"));
        // With no version found, each replaced folder is kept beside it with the suffix
        // .unknownVersion.
        Assert.Equal("old", File.ReadAllText(root + "/pdp/bin.unknownVersion/de/b.dll"));
        Assert.Equal("old", File.ReadAllText(root + "/pdp/Documentation.unknownVersion/m.pdf"));
        // A file new in the service pack is not copied.
        Assert.False(File.Exists(root + "/pdp/bin/extra.dll"));
    }

    [Fact]
    public void MissingRegistryKeyGivesTheMessage()
    {
        // The root has no reg folder, so the key is missing.
        Assert.Contains("Missing key in Registry: HKEY_LOCAL_servername/SOFTWARE/Siemens/SIGUARD PDP/", Run(NewRoot()));
    }
}
