using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Shows the licence state the PDP server reported. The shell keeps one instance and shows it
    /// again on every licence event, so the text is read each time it becomes visible.
    /// </summary>
    [SmartPart]
    public partial class LicenseCheckDialog : UserControl, ISmartPartInfoProvider
    {
        private IDPService _dpService;

        public LicenseCheckDialog()
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                labelLicense.Text = _dpService.IsLicenseInvalid
                    ? "The PDP server reports that the licence is invalid."
                    : "The PDP server reports a valid licence.";
            }
            base.OnVisibleChanged(e);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ParentForm.Hide();
        }

        public ISmartPartInfo GetSmartPartInfo(Type SmartPartInfoType)
        {
            WindowSmartPartInfo WindowSmartPartInfo = new WindowSmartPartInfo();
            WindowSmartPartInfo.Title = "SIGUARD PDP UI - Licence check";
            WindowSmartPartInfo.ShowOnTop(true);
            WindowSmartPartInfo.MaximizeBox = false;
            WindowSmartPartInfo.MinimizeBox = false;
            WindowSmartPartInfo.Keys["StartPosition"] = FormStartPosition.CenterParent;
            return WindowSmartPartInfo;
        }

        [ServiceDependency]
        public IDPService DpService
        {
            set { _dpService = value; }
        }
    }
}
