using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Writes the data between the locators to a CSV file chosen by the user.
    /// </summary>
    [SmartPart]
    public partial class SaveToCsvDialog : UserControl, ISmartPartInfoProvider
    {
        private IDPService _dpService;

        public SaveToCsvDialog()
        {
            InitializeComponent();
        }

        private void textFileName_TextChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = textFileName.Text.Trim() != string.Empty;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                dialog.FileName = textFileName.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textFileName.Text = dialog.FileName;
                }
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            _dpService.SaveToCsv(textFileName.Text.Trim());
            Dispose(true);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Dispose(true);
        }

        public ISmartPartInfo GetSmartPartInfo(Type SmartPartInfoType)
        {
            WindowSmartPartInfo WindowSmartPartInfo = new WindowSmartPartInfo();
            WindowSmartPartInfo.Title = "SIGUARD PDP UI - Save to CSV";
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
