using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Stores the selection between the locators as a time slice, under the name the PDP service
    /// proposes or one the user types.
    /// </summary>
    [SmartPart]
    public partial class ExportSnapShotDialog : ShellDialog
    {
        public ExportSnapShotDialog()
            : base("Save timeslice")
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            textName.Text = DpService.TimeSliceNameProposal().Name;
            base.OnLoad(e);
        }

        private void textName_TextChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = textName.Text.Trim() != string.Empty;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DpService.ExportTimeSlice(textName.Text.Trim(), DpService.CurrentPermanentNumber());
            Dispose(true);
        }
    }
}
