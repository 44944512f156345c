using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Lists the stored time slices; Load shows the selected one in all views.
    /// </summary>
    [SmartPart]
    public partial class ImportSnapShotDialog : UserControl, ISmartPartInfoProvider
    {
        private IDPService _dpService;

        public ImportSnapShotDialog()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (_dpService.AllTimeSlices != null)
            {
                foreach (IxTimeSliceInfo timeSlice in _dpService.AllTimeSlices)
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
            _dpService.LoadTimeSlice((string)listTimeSlices.SelectedItem);
            Dispose(true);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Dispose(true);
        }

        public ISmartPartInfo GetSmartPartInfo(Type SmartPartInfoType)
        {
            WindowSmartPartInfo WindowSmartPartInfo = new WindowSmartPartInfo();
            WindowSmartPartInfo.Title = "SIGUARD PDP UI - Load timeslice";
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
