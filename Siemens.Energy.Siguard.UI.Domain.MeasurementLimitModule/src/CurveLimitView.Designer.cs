namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    public partial class CurveLimitView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle rowsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.curveLimitOutPanel = new System.Windows.Forms.Panel();
            this.curveLimitInPanel = new System.Windows.Forms.Panel();
            this.curveLimitTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.headerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.limitLabel = new System.Windows.Forms.Label();
            this.unitLabel = new System.Windows.Forms.Label();
            this.closeButtonToolStrip = new System.Windows.Forms.ToolStrip();
            this.closeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.curveLimitDataGridView = new System.Windows.Forms.DataGridView();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.textBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.limitToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.curveLimitOutPanel.SuspendLayout();
            this.curveLimitInPanel.SuspendLayout();
            this.curveLimitTableLayoutPanel.SuspendLayout();
            this.headerTableLayoutPanel.SuspendLayout();
            this.closeButtonToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.curveLimitDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // curveLimitOutPanel
            // 
            this.curveLimitOutPanel.Controls.Add(this.curveLimitInPanel);
            this.curveLimitOutPanel.Location = new System.Drawing.Point(4, 4);
            this.curveLimitOutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.curveLimitOutPanel.Name = "curveLimitOutPanel";
            this.curveLimitOutPanel.Size = new System.Drawing.Size(146, 286);
            this.curveLimitOutPanel.TabIndex = 0;
            // 
            // curveLimitInPanel
            // 
            this.curveLimitInPanel.Controls.Add(this.curveLimitTableLayoutPanel);
            this.curveLimitInPanel.Location = new System.Drawing.Point(3, 3);
            this.curveLimitInPanel.Margin = new System.Windows.Forms.Padding(0);
            this.curveLimitInPanel.Name = "curveLimitInPanel";
            this.curveLimitInPanel.Size = new System.Drawing.Size(142, 282);
            this.curveLimitInPanel.TabIndex = 0;
            // 
            // curveLimitTableLayoutPanel
            // 
            this.curveLimitTableLayoutPanel.ColumnCount = 1;
            this.curveLimitTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.curveLimitTableLayoutPanel.Controls.Add(this.headerTableLayoutPanel, 0, 0);
            this.curveLimitTableLayoutPanel.Controls.Add(this.curveLimitDataGridView, 0, 1);
            this.curveLimitTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.curveLimitTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.curveLimitTableLayoutPanel.Name = "curveLimitTableLayoutPanel";
            this.curveLimitTableLayoutPanel.RowCount = 2;
            this.curveLimitTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.curveLimitTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.curveLimitTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.curveLimitTableLayoutPanel.Size = new System.Drawing.Size(142, 282);
            this.curveLimitTableLayoutPanel.TabIndex = 14;
            // 
            // headerTableLayoutPanel
            // 
            this.headerTableLayoutPanel.ColumnCount = 3;
            this.headerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.headerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.headerTableLayoutPanel.Controls.Add(this.limitLabel, 0, 0);
            this.headerTableLayoutPanel.Controls.Add(this.unitLabel, 1, 0);
            this.headerTableLayoutPanel.Controls.Add(this.closeButtonToolStrip, 2, 0);
            this.headerTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.headerTableLayoutPanel.Name = "headerTableLayoutPanel";
            this.headerTableLayoutPanel.RowCount = 1;
            this.headerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerTableLayoutPanel.Size = new System.Drawing.Size(136, 24);
            this.headerTableLayoutPanel.TabIndex = 0;
            // 
            // limitLabel
            // 
            this.limitLabel.AutoSize = true;
            this.limitLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.limitLabel.Location = new System.Drawing.Point(3, 6);
            this.limitLabel.Margin = new System.Windows.Forms.Padding(3, 6, 0, 0);
            this.limitLabel.Name = "limitLabel";
            this.limitLabel.Size = new System.Drawing.Size(39, 13);
            this.limitLabel.TabIndex = 0;
            this.limitLabel.Text = "Limits";
            // 
            // unitLabel
            // 
            this.unitLabel.AutoSize = true;
            this.unitLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitLabel.Location = new System.Drawing.Point(42, 6);
            this.unitLabel.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.unitLabel.Name = "unitLabel";
            this.unitLabel.Size = new System.Drawing.Size(23, 13);
            this.unitLabel.TabIndex = 2;
            this.unitLabel.Text = "[  ]";
            // 
            // closeButtonToolStrip
            // 
            this.closeButtonToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButtonToolStrip.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.closeButtonToolStrip.CanOverflow = false;
            this.closeButtonToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.closeButtonToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.closeButtonToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripButton});
            this.closeButtonToolStrip.Location = new System.Drawing.Point(105, 0);
            this.closeButtonToolStrip.Name = "closeButtonToolStrip";
            this.closeButtonToolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.closeButtonToolStrip.Size = new System.Drawing.Size(31, 24);
            this.closeButtonToolStrip.TabIndex = 1;
            this.closeButtonToolStrip.Text = "closeButtonToolStrip";
            this.closeButtonToolStrip.MouseEnter += new System.EventHandler(this.closeButtonToolStrip_MouseEnter);
            // 
            // closeToolStripButton
            // 
            this.closeToolStripButton.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.closeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.closeToolStripButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.closeToolStripButton.Image = global::Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule.Properties.Resources.WindowClose_br;
            this.closeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.closeToolStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 1);
            this.closeToolStripButton.Name = "closeToolStripButton";
            this.closeToolStripButton.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.closeToolStripButton.Size = new System.Drawing.Size(24, 22);
            this.closeToolStripButton.ToolTipText = "Close limits without save";
            this.closeToolStripButton.Click += new System.EventHandler(this.closeToolStripButton_Click);
            // 
            // curveLimitDataGridView
            // 
            this.curveLimitDataGridView.AllowUserToAddRows = false;
            this.curveLimitDataGridView.AllowUserToDeleteRows = false;
            this.curveLimitDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.curveLimitDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.curveLimitDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.curveLimitDataGridView.ColumnHeadersVisible = false;
            this.curveLimitDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.checkBoxColumn,
            this.textBoxColumn});
            this.curveLimitDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.curveLimitDataGridView.Location = new System.Drawing.Point(3, 33);
            this.curveLimitDataGridView.MultiSelect = false;
            this.curveLimitDataGridView.Name = "curveLimitDataGridView";
            this.curveLimitDataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.curveLimitDataGridView.RowHeadersVisible = false;
            this.curveLimitDataGridView.RowHeadersWidth = 30;
            this.curveLimitDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsCellStyle.BackColor = System.Drawing.SystemColors.AppWorkspace;
            rowsCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowsCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowsCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.curveLimitDataGridView.RowsDefaultCellStyle = rowsCellStyle;
            this.curveLimitDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.curveLimitDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.curveLimitDataGridView.Size = new System.Drawing.Size(136, 246);
            this.curveLimitDataGridView.TabIndex = 1;
            this.curveLimitDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.curveLimitDataGridView_CellValueChanged);
            this.curveLimitDataGridView.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.curveLimitDataGridView_CellContentDoubleClick);
            this.curveLimitDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.curveLimitDataGridView_CellContentClick);
            // 
            // nameColumn
            // 
            this.nameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.nameColumn.Frozen = true;
            this.nameColumn.HeaderText = "Column1";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.ReadOnly = true;
            this.nameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.nameColumn.Width = 35;
            // 
            // checkBoxColumn
            // 
            this.checkBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.checkBoxColumn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxColumn.HeaderText = "Column2";
            this.checkBoxColumn.Name = "checkBoxColumn";
            this.checkBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.checkBoxColumn.Width = 25;
            // 
            // textBoxColumn
            // 
            this.textBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.textBoxColumn.HeaderText = "Column3";
            this.textBoxColumn.Name = "textBoxColumn";
            this.textBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.textBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.textBoxColumn.Width = 75;
            // 
            // limitToolTip
            // 
            this.limitToolTip.AutomaticDelay = 10;
            this.limitToolTip.AutoPopDelay = 10000;
            this.limitToolTip.InitialDelay = 10;
            this.limitToolTip.ReshowDelay = 2;
            this.limitToolTip.ToolTipTitle = "configured limit ";
            this.limitToolTip.UseAnimation = false;
            this.limitToolTip.UseFading = false;
            // 
            // CurveLimitView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.curveLimitOutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CurveLimitView";
            this.Size = new System.Drawing.Size(160, 300);
            this.curveLimitOutPanel.ResumeLayout(false);
            this.curveLimitInPanel.ResumeLayout(false);
            this.curveLimitTableLayoutPanel.ResumeLayout(false);
            this.headerTableLayoutPanel.ResumeLayout(false);
            this.headerTableLayoutPanel.PerformLayout();
            this.closeButtonToolStrip.ResumeLayout(false);
            this.closeButtonToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.curveLimitDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel curveLimitOutPanel;
        private System.Windows.Forms.Panel curveLimitInPanel;
        private System.Windows.Forms.ToolTip limitToolTip;
        private System.Windows.Forms.TableLayoutPanel curveLimitTableLayoutPanel;
        private System.Windows.Forms.Label limitLabel;
        private System.Windows.Forms.TableLayoutPanel headerTableLayoutPanel;
        private System.Windows.Forms.DataGridView curveLimitDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn checkBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn textBoxColumn;
        private System.Windows.Forms.ToolStrip closeButtonToolStrip;
        private System.Windows.Forms.ToolStripButton closeToolStripButton;
        private System.Windows.Forms.Label unitLabel;
    }
}
