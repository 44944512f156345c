namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    partial class ChartView
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel ChartTableLayoutPanel;
        private System.Windows.Forms.SplitContainer ChartSplitContainer;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace _detailedChartWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace _propertyWorkspace;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button MeasurementBtn;
        private CustomControl.OrientAbleTextControls.OrientedTextLabel orientedTextLabel1;
        private System.Windows.Forms.HelpProvider helpProvider;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    // Closing the chart area releases its charts and leaves the chart service.
                    _presenter.OnCloseView();
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ChartTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ChartSplitContainer = new System.Windows.Forms.SplitContainer();
            this._detailedChartWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this._propertyWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.MeasurementBtn = new System.Windows.Forms.Button();
            this.orientedTextLabel1 = new CustomControl.OrientAbleTextControls.OrientedTextLabel();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.ChartTableLayoutPanel.SuspendLayout();
            this.ChartSplitContainer.Panel1.SuspendLayout();
            this.ChartSplitContainer.Panel2.SuspendLayout();
            this.ChartSplitContainer.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChartTableLayoutPanel
            // 
            this.ChartTableLayoutPanel.AutoSize = true;
            this.ChartTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.ChartTableLayoutPanel.ColumnCount = 2;
            this.ChartTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ChartTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.ChartTableLayoutPanel.Controls.Add(this.ChartSplitContainer, 0, 0);
            this.ChartTableLayoutPanel.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.ChartTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChartTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.ChartTableLayoutPanel.Name = "ChartTableLayoutPanel";
            this.ChartTableLayoutPanel.RowCount = 1;
            this.ChartTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ChartTableLayoutPanel.Size = new System.Drawing.Size(800, 200);
            this.ChartTableLayoutPanel.TabIndex = 3;
            this.ChartTableLayoutPanel.SizeChanged += new System.EventHandler(this.ChartTableLayoutPanel_Resize);
            // 
            // ChartSplitContainer
            // 
            this.ChartSplitContainer.BackColor = System.Drawing.SystemColors.Control;
            this.ChartSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChartSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.ChartSplitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.ChartSplitContainer.Name = "ChartSplitContainer";
            // 
            // ChartSplitContainer.Panel1
            // 
            this.ChartSplitContainer.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.ChartSplitContainer.Panel1.Controls.Add(this._detailedChartWorkspace);
            // 
            // ChartSplitContainer.Panel2
            // 
            this.ChartSplitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.ChartSplitContainer.Panel2.Controls.Add(this._propertyWorkspace);
            this.ChartSplitContainer.Panel2MinSize = 0;
            this.ChartSplitContainer.Size = new System.Drawing.Size(772, 200);
            this.ChartSplitContainer.SplitterDistance = 616;
            this.ChartSplitContainer.TabIndex = 1;
            // 
            // _detailedChartWorkspace
            // 
            this._detailedChartWorkspace.BackColor = System.Drawing.SystemColors.Control;
            this._detailedChartWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this._detailedChartWorkspace.Location = new System.Drawing.Point(0, 0);
            this._detailedChartWorkspace.Name = "_detailedChartWorkspace";
            this._detailedChartWorkspace.Size = new System.Drawing.Size(616, 200);
            this._detailedChartWorkspace.TabIndex = 0;
            this._detailedChartWorkspace.Text = "DetailedChartWorkspace";
            // 
            // _propertyWorkspace
            // 
            this._propertyWorkspace.BackColor = System.Drawing.SystemColors.Control;
            this._propertyWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyWorkspace.Location = new System.Drawing.Point(0, 0);
            this._propertyWorkspace.Name = "_propertyWorkspace";
            this._propertyWorkspace.Size = new System.Drawing.Size(152, 200);
            this._propertyWorkspace.TabIndex = 1;
            this._propertyWorkspace.Text = "PropertyWorkspace";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel1.Controls.Add(this.MeasurementBtn);
            this.flowLayoutPanel1.Controls.Add(this.orientedTextLabel1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(775, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(22, 194);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // MeasurementBtn
            // 
            this.MeasurementBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MeasurementBtn.BackColor = System.Drawing.SystemColors.Control;
            this.MeasurementBtn.FlatAppearance.BorderSize = 0;
            this.MeasurementBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MeasurementBtn.Image = global::Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties.Resources.ColumnsHide;
            this.MeasurementBtn.Location = new System.Drawing.Point(0, 0);
            this.MeasurementBtn.Margin = new System.Windows.Forms.Padding(0);
            this.MeasurementBtn.Name = "MeasurementBtn";
            this.MeasurementBtn.Size = new System.Drawing.Size(22, 23);
            this.MeasurementBtn.TabIndex = 0;
            this.MeasurementBtn.UseVisualStyleBackColor = false;
            this.MeasurementBtn.Click += new System.EventHandler(this.MeasurementBtn_Click);
            // 
            // orientedTextLabel1
            // 
            this.orientedTextLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.orientedTextLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.orientedTextLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orientedTextLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.orientedTextLabel1.Location = new System.Drawing.Point(3, 23);
            this.orientedTextLabel1.Name = "orientedTextLabel1";
            this.orientedTextLabel1.RotationAngle = 90D;
            this.orientedTextLabel1.Size = new System.Drawing.Size(19, 244);
            this.orientedTextLabel1.TabIndex = 1;
            this.orientedTextLabel1.Text = "Measurements,  applications  and  formulas";
            this.orientedTextLabel1.TextDirection = CustomControl.OrientAbleTextControls.Direction.Clockwise;
            this.orientedTextLabel1.TextOrientation = CustomControl.OrientAbleTextControls.Orientation.Rotate;
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Siemens.Energy.Siguard.UI.Infrastructure.Interface.HelpProviderHelper.HelpNamespace;
            this.helpProvider.SetHelpKeyword(this, "1040");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            // 
            // ChartView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.ChartTableLayoutPanel);
            this.Font = new System.Drawing.Font("Arial", 8F);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ChartView";
            this.Size = new System.Drawing.Size(800, 200);
            this.ChartTableLayoutPanel.ResumeLayout(false);
            this.ChartSplitContainer.Panel1.ResumeLayout(false);
            this.ChartSplitContainer.Panel2.ResumeLayout(false);
            this.ChartSplitContainer.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
