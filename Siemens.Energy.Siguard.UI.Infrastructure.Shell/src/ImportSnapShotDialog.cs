/*
 * Fills a list with the names of the time slices that DpService reports. On Load it asks DpService
 * to load the chosen name, then disposes the dialog. Load stays disabled until an item is
 * selected.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Lists the stored time slices; Load shows the selected one in all views.
    /// </summary>
    [SmartPart]
    public partial class ImportSnapShotDialog : ShellDialog
    {
        public ImportSnapShotDialog()
            : base("Load timeslice")
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // With no time slices the list stays empty and Load stays disabled.
            if (DpService.AllTimeSlices != null)
            {
                foreach (IxTimeSliceInfo timeSlice in DpService.AllTimeSlices)
                {
                    listTimeSlices.Items.Add(timeSlice.Name);
                }
            }
            base.OnLoad(e);
        }

        private void listTimeSlices_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = listTimeSlices.SelectedItem != null;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DpService.LoadTimeSlice((string)listTimeSlices.SelectedItem);
            // Disposing the dialog is how it goes away once the slice is loaded.
            Dispose(true);
        }
    }
}
