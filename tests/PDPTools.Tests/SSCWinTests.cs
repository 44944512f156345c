/*
 * Reproduces SSCWin's static startup by reflection, then calls its static service commands and
 * checks the outcome through ServiceController, ServiceStore and the window's traffic light. Start
 * runs first in every test. It deletes the store so no service is installed, creates empty program
 * files so their services count as installable, and sets the private static fields before
 * InitializeServiceInfo and addTableRows, which use them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using Siemens.Energy.Siguard.PDP.Tools;
using Xunit;

// PDP.Tools against the stand-in service manager (stubs/SC): SSCWin's Main without the message loop, sc.exe run from here.
public class SSCWinTests
{
    static MainWindow Start()
    {
        // The empty program files are written relative to the test's base folder.
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        File.Delete(ServiceStore.FilePath);
        // Empty files are enough for the programs; DAServer.exe is left out.
        foreach (string exe in new[] { "PDP.exe", "ISD.exe", "PSR.exe", "PDCServer.exe", "ICCPMain.exe" })
            File.WriteAllText(exe, "");
        BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
        Type t = typeof(SSCWin);
        MainWindow mw = new MainWindow();
        // Each array has six slots, one per service row. The field names must match SSCWin's
        // private statics, or GetField returns null and SetValue throws.
        t.GetField("si", flags).SetValue(null, new ServiceInfo[6]);
        t.GetField("mw", flags).SetValue(null, mw);
        t.GetField("mwtr", flags).SetValue(null, new MainWindowTableRow[6]);
        t.GetField("serviceStateBuffer", flags).SetValue(null, new ServiceInfo.tServiceState[6]);
        t.GetField("overallServiceStateBuffer", flags).SetValue(null, ServiceInfo.tServiceState.NotInstallable);
        t.GetMethod("InitializeServiceInfo", flags).Invoke(null, null);
        t.GetMethod("addTableRows", flags).Invoke(null, new object[] { mw });
        return mw;
    }

    [Fact]
    public void InstallStartStopUninstallChangeTheServiceManager()
    {
        Start();
        SSCWin.installAllServices();
        ServiceController pdp = new ServiceController("SIGUARD-PDP");
        Assert.Equal(ServiceControllerStatus.Stopped, pdp.Status);
        Assert.Equal(ServiceStartMode.Automatic, pdp.StartType);
        Assert.Equal(5, ServiceStore.Load().Count);                     // no DAServer.exe: OPC not installable

        SSCWin.startService(0);
        Assert.Equal(ServiceControllerStatus.Running, pdp.Status);
        SSCWin.manuService(0);
        Assert.Equal(ServiceStartMode.Manual, pdp.StartType);
        SSCWin.stopService(0);
        Assert.Equal(ServiceControllerStatus.Stopped, pdp.Status);
        SSCWin.uninstallService(0);
        Assert.False(ServiceStore.Load().ContainsKey("SIGUARD-PDP"));
        // Uninstalling row 0 leaves row 1 at automatic start.
        Assert.Equal(ServiceInfo.tStartupType.eAutomatic, SSCWin.GetStartupType(1));
    }

    [Fact]
    public void OverallLightFollowsTheHighestRowState()
    {
        MainWindow mw = Start();
        Assert.Null(mw.pbTrafficLight.Image);                           // nothing installed
        SSCWin.installAllServices();
        // The colour is read from pixel 8,8 of the light image.
        Assert.Equal(Color.Gold.ToArgb(), ((Bitmap)mw.pbTrafficLight.Image).GetPixel(8, 8).ToArgb());       // all stopped: Warning
        SSCWin.startService(2);
        Assert.Equal(Color.LimeGreen.ToArgb(), ((Bitmap)mw.pbTrafficLight.Image).GetPixel(8, 8).ToArgb());  // one started: Running
    }

    [Fact]
    public void ShownWindowFollowsAServiceStartedElsewhere()
    {
        MainWindow mw = Start();
        SSCWin.installAllServices();
        mw.Show();
        new ServiceController("SIGUARD-PDP").Start(null);                 // e.g. from a second panel
        // Polls for up to 5 s, pumping messages with DoEvents every 50 ms so the shown window can
        // handle the change on this thread. It stops early once the light is green or has no
        // image.
        for (DateTime end = DateTime.UtcNow.AddSeconds(5); DateTime.UtcNow < end && mw.pbTrafficLight.Image != null
            && ((Bitmap)mw.pbTrafficLight.Image).GetPixel(8, 8).ToArgb() != Color.LimeGreen.ToArgb(); System.Threading.Thread.Sleep(50))
            System.Windows.Forms.Application.DoEvents();
        Assert.Equal(Color.LimeGreen.ToArgb(), ((Bitmap)mw.pbTrafficLight.Image).GetPixel(8, 8).ToArgb());
        // The window was shown, so it is disposed here.
        mw.Dispose();
    }
}
