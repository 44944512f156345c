using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Base of the shell's dialogs on the PDP service: a window of the shell's window workspace,
    /// centred on the shell, that closes when the dialog disposes itself.
    /// </summary>
    public class ShellDialog : UserControl, ISmartPartInfoProvider
    {
        private readonly string _title;

        protected ShellDialog(string title)
        {
            _title = title;
        }

        [ServiceDependency]
        public IDPService DpService { protected get; set; }

        protected void buttonCancel_Click(object sender, EventArgs e)
        {
            Dispose(true);
        }

        public ISmartPartInfo GetSmartPartInfo(Type SmartPartInfoType)
        {
            WindowSmartPartInfo WindowSmartPartInfo = new WindowSmartPartInfo();
            WindowSmartPartInfo.Title = "SIGUARD PDP UI - " + _title;
            WindowSmartPartInfo.MaximizeBox = false;
            WindowSmartPartInfo.MinimizeBox = false;
            WindowSmartPartInfo.Keys["StartPosition"] = FormStartPosition.CenterParent;
            return WindowSmartPartInfo;
        }
    }
}
