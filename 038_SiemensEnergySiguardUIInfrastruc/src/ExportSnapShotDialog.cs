using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Stores the selection between the locators as a time slice, under the name the PDP service
    /// proposes or one the user types.
    /// </summary>
    [SmartPart]
    public partial class ExportSnapShotDialog : UserControl, ISmartPartInfoProvider
    {
        private IDPService _dpService;

        public ExportSnapShotDialog()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            textName.Text = _dpService.TimeSliceNameProposal().Name;
            base.OnLoad(e);
        }

        private void textName_TextChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = textName.Text.Trim() != string.Empty;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            _dpService.ExportTimeSlice(textName.Text.Trim(), _dpService.CurrentPermanentNumber());
            Dispose(true);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Dispose(true);
        }

        public ISmartPartInfo GetSmartPartInfo(Type SmartPartInfoType)
        {
            WindowSmartPartInfo WindowSmartPartInfo = new WindowSmartPartInfo();
            WindowSmartPartInfo.Title = "SIGUARD PDP UI - Save timeslice";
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
