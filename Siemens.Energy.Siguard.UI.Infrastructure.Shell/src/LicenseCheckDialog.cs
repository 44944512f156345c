using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Shows the licence state the PDP server reported. The shell keeps one instance and shows it
    /// again on every licence event, so the text is read each time it becomes visible.
    /// </summary>
    [SmartPart]
    public partial class LicenseCheckDialog : ShellDialog
    {
        public LicenseCheckDialog()
            : base("Licence check")
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                labelLicense.Text = DpService.IsLicenseInvalid
                    ? "The PDP server reports that the licence is invalid."
                    : "The PDP server reports a valid licence.";
            }
            base.OnVisibleChanged(e);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ParentForm.Hide();
        }
    }
}
