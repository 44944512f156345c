namespace Siemens.Energy.Siguard.UI.Domain.PSSModule
{
    using System.Windows.Forms;

    partial class PowerSystemStatusView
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
            this.__RealTime = new System.Windows.Forms.Button();
            this.__PSSChartControl = new PSSChartControl();
            this.__chartTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.__buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.__Rewind = new System.Windows.Forms.Button();
            this.__Play = new System.Windows.Forms.Button();
            this.__headerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.__DateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.__Simulation = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.__chartTableLayoutPanel.SuspendLayout();
            this.__buttonTableLayoutPanel.SuspendLayout();
            this.__headerTableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // __RealTime
            // 
            this.__RealTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.__RealTime.AutoSize = true;
            this.__RealTime.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.__RealTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.__RealTime.Location = new System.Drawing.Point(615, 101);
            this.__RealTime.Margin = new System.Windows.Forms.Padding(0);
            this.__RealTime.MinimumSize = new System.Drawing.Size(75, 23);
            this.__RealTime.Name = "__RealTime";
            this.__RealTime.Size = new System.Drawing.Size(75, 23);
            this.__RealTime.TabIndex = 0;
            this.__RealTime.TabStop = false;
            this.__RealTime.Text = "Go online";
            this.__RealTime.UseVisualStyleBackColor = true;
            this.__RealTime.Click += new System.EventHandler(this.__RealTime_Click);
            // 
            // __PSSChartControl
            // 
            this.__PSSChartControl.AutoSize = true;
            this.__PSSChartControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.__PSSChartControl.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.__PSSChartControl.CurrentTimeSelector = 30D;
            this.__PSSChartControl.CurrentTimeSelectorVisible = false;
            this.__PSSChartControl.Dock = DockStyle.Fill;
            this.__PSSChartControl.LeftSelector = 0D;
            this.__PSSChartControl.LeftSelectorVisible = false;
            this.__PSSChartControl.Location = new System.Drawing.Point(0, 51);
            this.__PSSChartControl.Margin = new Padding(0);
            this.__PSSChartControl.MinimumSize = new System.Drawing.Size(400, 50);
            this.__PSSChartControl.Name = "__PSSChartControl";
            this.__PSSChartControl.RangeLeft = 0D;
            this.__PSSChartControl.RangeRight = 0D;
            this.__PSSChartControl.RangeSelector = 0;
            this.__PSSChartControl.RightSelector = 0D;
            this.__PSSChartControl.RightSelectorVisible = false;
            this.__chartTableLayoutPanel.SetRowSpan(this.__PSSChartControl, 2);
            this.__PSSChartControl.Size = new System.Drawing.Size(615, 249);
            this.__PSSChartControl.TabIndex = 8;
            this.__PSSChartControl.TabStop = false;
            this.__PSSChartControl.SizeChanged += new System.EventHandler(this.__SizeChanged);
            // 
            // __chartTableLayoutPanel
            // 
            this.__chartTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.__chartTableLayoutPanel.ColumnCount = 2;
            this.__chartTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.__chartTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.__chartTableLayoutPanel.Controls.Add(this.__PSSChartControl, 0, 2);
            this.__chartTableLayoutPanel.Controls.Add(this.__RealTime, 1, 2);
            this.__chartTableLayoutPanel.Controls.Add(this.__buttonTableLayoutPanel, 1, 3);
            this.__chartTableLayoutPanel.Controls.Add(this.__headerTableLayoutPanel, 0, 1);
            this.__chartTableLayoutPanel.Controls.Add(this.panel1, 0, 0);
            this.__chartTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.__chartTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.__chartTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.__chartTableLayoutPanel.Name = "__chartTableLayoutPanel";
            this.__chartTableLayoutPanel.RowCount = 4;
            this.__chartTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.__chartTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.__chartTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.__chartTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.__chartTableLayoutPanel.Size = new System.Drawing.Size(700, 300);
            this.__chartTableLayoutPanel.TabIndex = 7;
            // 
            // __buttonTableLayoutPanel
            // 
            this.__buttonTableLayoutPanel.ColumnCount = 2;
            this.__buttonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.__buttonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.__buttonTableLayoutPanel.Controls.Add(this.__Rewind, 0, 0);
            this.__buttonTableLayoutPanel.Controls.Add(this.__Play, 1, 0);
            this.__buttonTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.__buttonTableLayoutPanel.Location = new System.Drawing.Point(615, 175);
            this.__buttonTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.__buttonTableLayoutPanel.Name = "__buttonTableLayoutPanel";
            this.__buttonTableLayoutPanel.RowCount = 1;
            this.__buttonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.__buttonTableLayoutPanel.Size = new System.Drawing.Size(85, 125);
            this.__buttonTableLayoutPanel.TabIndex = 9;
            // 
            // __Rewind
            // 
            this.__Rewind.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.__Rewind.AutoSize = true;
            this.__Rewind.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.__Rewind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.__Rewind.Image = Siemens.Energy.Siguard.UI.Domain.PSSModule.Properties.Resources.FindFirst;
            this.__Rewind.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.__Rewind.Location = new System.Drawing.Point(3, 50);
            this.__Rewind.Name = "__Rewind";
            this.__Rewind.Size = new System.Drawing.Size(24, 24);
            this.__Rewind.TabIndex = 3;
            this.__Rewind.TabStop = false;
            this.__Rewind.UseVisualStyleBackColor = true;
            this.__Rewind.Click += new System.EventHandler(this.__Rewind_Click);
            // 
            // __Play
            // 
            this.__Play.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.__Play.AutoSize = true;
            this.__Play.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.__Play.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.__Play.Image = Siemens.Energy.Siguard.UI.Domain.PSSModule.Properties.Resources.FindNext;
            this.__Play.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.__Play.Location = new System.Drawing.Point(51, 50);
            this.__Play.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.__Play.Name = "__Play";
            this.__Play.Size = new System.Drawing.Size(24, 24);
            this.__Play.TabIndex = 4;
            this.__Play.TabStop = false;
            this.__Play.UseVisualStyleBackColor = true;
            this.__Play.Click += new System.EventHandler(this.__Play_Click);
            // 
            // __headerTableLayoutPanel
            // 
            this.__headerTableLayoutPanel.ColumnCount = 2;
            this.__headerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.__headerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.__headerTableLayoutPanel.Controls.Add(this.__DateTimePicker, 1, 0);
            this.__headerTableLayoutPanel.Controls.Add(this.__Simulation, 0, 0);
            this.__headerTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.__headerTableLayoutPanel.Location = new System.Drawing.Point(0, 20);
            this.__headerTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.__headerTableLayoutPanel.Name = "__headerTableLayoutPanel";
            this.__headerTableLayoutPanel.RowCount = 1;
            this.__headerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.__headerTableLayoutPanel.Size = new System.Drawing.Size(615, 31);
            this.__headerTableLayoutPanel.TabIndex = 10;
            // 
            // __DateTimePicker
            // 
            this.__DateTimePicker.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.__DateTimePicker.CustomFormat = "ddd, yyyy-MM-dd";
            this.__DateTimePicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.__DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.__DateTimePicker.Location = new System.Drawing.Point(482, 8);
            this.__DateTimePicker.Margin = new System.Windows.Forms.Padding(0, 8, 15, 0);
            this.__DateTimePicker.Name = "__DateTimePicker";
            this.__DateTimePicker.Size = new System.Drawing.Size(118, 20);
            this.__DateTimePicker.TabIndex = 2;
            this.__DateTimePicker.ValueChanged += new System.EventHandler(this.__DateTimePicker_ValueChanged);
            // 
            // __Simulation
            // 
            this.__Simulation.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.__Simulation.Enabled = false;
            this.__Simulation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.__Simulation.Location = new System.Drawing.Point(355, 8);
            this.__Simulation.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.__Simulation.Name = "__Simulation";
            this.__Simulation.Size = new System.Drawing.Size(100, 23);
            this.__Simulation.TabIndex = 1;
            this.__Simulation.Text = "Start simulation";
            this.__Simulation.UseVisualStyleBackColor = true;
            this.__Simulation.Click += new System.EventHandler(this.__Simulation_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.__chartTableLayoutPanel.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 20);
            this.panel1.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "PSS Curve";
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Siemens.Energy.Siguard.UI.Infrastructure.Interface.HelpProviderHelper.HelpNamespace;
            this.helpProvider.SetHelpKeyword(this, "1020");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            // 
            // PowerSystemStatusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.__chartTableLayoutPanel);
            this.MaximumSize = new System.Drawing.Size(5000, 300);
            this.MinimumSize = new System.Drawing.Size(700, 300);
            this.Name = "PowerSystemStatusView";
            this.Size = new System.Drawing.Size(700, 300);
            this.__chartTableLayoutPanel.ResumeLayout(false);
            this.__chartTableLayoutPanel.PerformLayout();
            this.__buttonTableLayoutPanel.ResumeLayout(false);
            this.__buttonTableLayoutPanel.PerformLayout();
            this.__headerTableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private PSSChartControl __PSSChartControl;
        private Button __RealTime;
        private Button __Rewind;
        private Button __Play;
        private TableLayoutPanel __chartTableLayoutPanel;
        private TableLayoutPanel __buttonTableLayoutPanel;
        private TableLayoutPanel __headerTableLayoutPanel;
        private Button __Simulation;
        private DateTimePicker __DateTimePicker;
        private Panel panel1;
        private Label label1;
        private HelpProvider helpProvider;
    }
}
