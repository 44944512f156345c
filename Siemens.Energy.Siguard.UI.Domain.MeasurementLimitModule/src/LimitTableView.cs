using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    /// <summary>
    /// The limit table shown in the limit editor's workspace: one row per configured limit of each measurement.
    /// </summary>
    [SmartPart]
    public class LimitTableView : UserControl, ILimitTableView
    {
        private LimitTableViewPresenter _presenter;
        private DataGridView limitDataGridView;
        CultureInfo ci = CultureInfo.InvariantCulture;

        public LimitTableView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        public void ShowLimits(List<LimitTable> tables)
        {
            limitDataGridView.Rows.Clear();
            foreach (LimitTable table in tables)
            {
                foreach (LimitData configLimit in table.ConfigLimits)
                {
                    // A limit not edited yet has its configured state.
                    LimitData newLimit = table.NewLimits.Find(l => l.Type == configLimit.Type) ?? configLimit;
                    int row = limitDataGridView.Rows.Add(
                        ("" == table.MeasName) ? table.MeasId.ToString(ci) : table.MeasName,
                        table.MeasUnit,
                        LimitName(configLimit.Type),
                        newLimit.Enabled,
                        newLimit.Value.ToString(ci),
                        (configLimit.Enabled ? "on " : "off ") + configLimit.Value.ToString(ci));
                    if (newLimit.Enabled != configLimit.Enabled || newLimit.Value != configLimit.Value)
                    {
                        limitDataGridView.Rows[row].DefaultCellStyle.BackColor = Color.Orange;
                    }
                }
            }
        }

        /// <summary>
        /// The names of the curve limit view's rows: Max3..Max1, Nominal, Min1..Min3.
        /// </summary>
        private static string LimitName(eLimitType type)
        {
            int level = (int)type;
            return (0 < level) ? "Max" + level : (0 > level) ? "Min" + (-level) : "Nominal";
        }

        private void InitializeComponent()
        {
            this.limitDataGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.limitDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // limitDataGridView
            // 
            this.limitDataGridView.AllowUserToAddRows = false;
            this.limitDataGridView.AllowUserToDeleteRows = false;
            this.limitDataGridView.ReadOnly = true;
            this.limitDataGridView.RowHeadersVisible = false;
            this.limitDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.limitDataGridView.Columns.Add("measurementColumn", "Measurement");
            this.limitDataGridView.Columns.Add("unitColumn", "Unit");
            this.limitDataGridView.Columns.Add("limitColumn", "Limit");
            this.limitDataGridView.Columns.Add(new System.Windows.Forms.DataGridViewCheckBoxColumn { Name = "enabledColumn", HeaderText = "On" });
            this.limitDataGridView.Columns.Add("valueColumn", "Value");
            this.limitDataGridView.Columns.Add("configuredColumn", "Configured");
            this.limitDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.limitDataGridView.Name = "limitDataGridView";
            this.limitDataGridView.TabIndex = 0;
            // 
            // LimitTableView
            // 
            this.Controls.Add(this.limitDataGridView);
            this.Name = "LimitTableView";
            this.Size = new System.Drawing.Size(500, 500);
            ((System.ComponentModel.ISupportInitialize)(this.limitDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public LimitTableViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _presenter != null)
            {
                _presenter.OnCloseView();
                _presenter.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
