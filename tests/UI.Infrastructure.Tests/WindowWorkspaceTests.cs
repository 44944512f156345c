/*
 * Shows a user control in a WindowWorkspace and checks that the form created around it takes every
 * setting the control reports through ISmartPartInfoProvider. These are the typed title, icon and
 * on-top settings, and the start position and border style passed as extra Keys entries. A plain
 * form's handle serves as the workspace's owner window.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Xunit;
using WindowSmartPartInfo = Siemens.Energy.Siguard.UI.Infrastructure.WindowSmartPartInfo;

public class WindowWorkspaceTests
{
    // Asks for its window the way the shell's dialogs do.
    private class Dialog : UserControl, ISmartPartInfoProvider
    {
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            WindowSmartPartInfo info = new WindowSmartPartInfo { Title = "About", Width = 300, Height = 100 };
            info.ShowIcon(false);
            info.ShowOnTop(true);
            info.Keys["StartPosition"] = FormStartPosition.CenterParent;
            info.Keys["FormBorderStyle"] = BorderStyle.FixedSingle;
            return info;
        }
    }

    [Fact]
    public void TheWindowTakesTheKeysOfItsSmartPartInfo()
    {
        using (Form shell = new Form())
        {
            Dialog dialog = new Dialog();
            // The workspace is given the shell's native handle through WindowHandleWrapper rather
            // than the Form itself.
            new WindowWorkspace(new WindowHandleWrapper(shell.Handle)).Show(dialog);
            // The dialog's own form is the window the workspace created around it, so FindForm
            // reaches the settings under test.
            Form window = dialog.FindForm();
            Assert.Equal("About", window.Text);
            Assert.Equal(FormBorderStyle.FixedSingle, window.FormBorderStyle);
            Assert.Equal(FormStartPosition.CenterParent, window.StartPosition);
            Assert.False(window.ShowIcon);
            Assert.True(window.TopMost);
            // The window is closed explicitly before the owning shell is disposed at the end of
            // the using block.
            window.Close();
        }
    }
}
