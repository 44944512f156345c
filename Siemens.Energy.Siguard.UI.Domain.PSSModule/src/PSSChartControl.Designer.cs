namespace Siemens.Energy.Siguard.UI.Domain.PSSModule 
{
    partial class PSSChartControl 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSSChartControl));
            this.__ChartControlTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.__CalendarControl = new AxCTSCHARTLib_v02_01.AxCTSChart();
            this.__LegendTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.__CriticalLabel = new System.Windows.Forms.Label();
            this.__OKLabel = new System.Windows.Forms.Label();
            this.__Chart = new AxCTSCHARTLib_v02_01.AxCTSChart();
            this.__ChartControlTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.__CalendarControl)).BeginInit();
            this.__LegendTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.__Chart)).BeginInit();
            this.SuspendLayout();
            // 
            // __ChartControlTableLayoutPanel
            // 
            this.__ChartControlTableLayoutPanel.ColumnCount = 2;
            this.__ChartControlTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.__ChartControlTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.__ChartControlTableLayoutPanel.Controls.Add(this.__CalendarControl, 0, 0);
            this.__ChartControlTableLayoutPanel.Controls.Add(this.__LegendTableLayoutPanel, 0, 1);
            this.__ChartControlTableLayoutPanel.Controls.Add(this.__Chart, 1, 1);
            this.__ChartControlTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.__ChartControlTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.__ChartControlTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.__ChartControlTableLayoutPanel.MinimumSize = new System.Drawing.Size(0, 50);
            this.__ChartControlTableLayoutPanel.Name = "__ChartControlTableLayoutPanel";
            this.__ChartControlTableLayoutPanel.RowCount = 2;
            this.__ChartControlTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.__ChartControlTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.__ChartControlTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.__ChartControlTableLayoutPanel.Size = new System.Drawing.Size(650, 285);
            this.__ChartControlTableLayoutPanel.TabIndex = 0;
            // 
            // __CalendarControl
            // 
            this.__ChartControlTableLayoutPanel.SetColumnSpan(this.__CalendarControl, 2);
            this.__CalendarControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.__CalendarControl.Location = new System.Drawing.Point(0, 0);
            this.__CalendarControl.Margin = new System.Windows.Forms.Padding(0);
            this.__CalendarControl.Name = "__CalendarControl";
            this.__CalendarControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("__CalendarControl.OcxState")));
            this.__CalendarControl.Size = new System.Drawing.Size(650, 80);
            this.__CalendarControl.TabIndex = 5;
            this.__CalendarControl.TabStop = false;
            // 
            // __LegendTableLayoutPanel
            // 
            this.__LegendTableLayoutPanel.ColumnCount = 1;
            this.__LegendTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.__LegendTableLayoutPanel.Controls.Add(this.__CriticalLabel, 0, 1);
            this.__LegendTableLayoutPanel.Controls.Add(this.__OKLabel, 0, 2);
            this.__LegendTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.__LegendTableLayoutPanel.Location = new System.Drawing.Point(0, 80);
            this.__LegendTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.__LegendTableLayoutPanel.MinimumSize = new System.Drawing.Size(0, 180);
            this.__LegendTableLayoutPanel.Name = "__LegendTableLayoutPanel";
            this.__LegendTableLayoutPanel.RowCount = 4;
            this.__LegendTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.__LegendTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.__LegendTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.__LegendTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.__LegendTableLayoutPanel.Size = new System.Drawing.Size(100, 205);
            this.__LegendTableLayoutPanel.TabIndex = 1;
            // 
            // CriticalLabel
            // 
            this.__CriticalLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.__CriticalLabel.AutoSize = true;
            this.__CriticalLabel.Location = new System.Drawing.Point(62, 39);
            this.__CriticalLabel.Margin = new System.Windows.Forms.Padding(0);
            this.__CriticalLabel.MinimumSize = new System.Drawing.Size(0, 12);
            this.__CriticalLabel.Name = "__CriticalLabel";
            this.__CriticalLabel.Size = new System.Drawing.Size(38, 13);
            this.__CriticalLabel.TabIndex = 0;
            this.__CriticalLabel.Text = "Critical";
            // 
            // OKLabel
            // 
            this.__OKLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.__OKLabel.AutoSize = true;
            this.__OKLabel.Location = new System.Drawing.Point(78, 111);
            this.__OKLabel.Margin = new System.Windows.Forms.Padding(0);
            this.__OKLabel.MinimumSize = new System.Drawing.Size(0, 12);
            this.__OKLabel.Name = "__OKLabel";
            this.__OKLabel.Size = new System.Drawing.Size(22, 13);
            this.__OKLabel.TabIndex = 1;
            this.__OKLabel.Text = "OK";
            // 
            // Chart
            // 
            this.__Chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.__Chart.Location = new System.Drawing.Point(100, 80);
            this.__Chart.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.__Chart.MinimumSize = new System.Drawing.Size(0, 50);
            this.__Chart.Name = "__Chart";
            this.__Chart.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("__Chart.OcxState")));
            this.__Chart.Size = new System.Drawing.Size(530, 205);
            this.__Chart.TabIndex = 6;
            this.__Chart.TabStop = false;
            // 
            // PSSChartControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.__ChartControlTableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(400, 50);
            this.Name = "PSSChartControl";
            this.Size = new System.Drawing.Size(650, 285);
            this.__ChartControlTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.__CalendarControl)).EndInit();
            this.__LegendTableLayoutPanel.ResumeLayout(false);
            this.__LegendTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.__Chart)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel __ChartControlTableLayoutPanel;
        private AxCTSCHARTLib_v02_01.AxCTSChart __CalendarControl;
        private System.Windows.Forms.TableLayoutPanel __LegendTableLayoutPanel;
        private System.Windows.Forms.Label __CriticalLabel;
        private System.Windows.Forms.Label __OKLabel;
        private AxCTSCHARTLib_v02_01.AxCTSChart __Chart;
    }
}
