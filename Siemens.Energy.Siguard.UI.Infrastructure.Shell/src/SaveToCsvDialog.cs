/*
 * Takes a file name, typed or picked in a save dialog, and hands it trimmed to
 * DpService.SaveToCsv, then disposes the dialog. Save is enabled only while the trimmed name is
 * not empty, so blanks alone keep it off.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Writes the data between the locators to a CSV file chosen by the user.
    /// </summary>
    [SmartPart]
    public partial class SaveToCsvDialog : ShellDialog
    {
        public SaveToCsvDialog()
            : base("Save to CSV")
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
                // The file dialog starts from the current text, so a name already typed becomes
                // its default.
                dialog.FileName = textFileName.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Setting Text raises TextChanged, which enables Save for the picked name.
                    textFileName.Text = dialog.FileName;
                }
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DpService.SaveToCsv(textFileName.Text.Trim());
            Dispose(true);
        }
    }
}
