namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    partial class ApplicationView
    {
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder smartPartPlaceholder1;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder smartPartPlaceholder4ApplicationDetails;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder smartPartPlaceholder3;

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.smartPartPlaceholder1 = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.smartPartPlaceholder4ApplicationDetails = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.smartPartPlaceholder3 = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.smartPartPlaceholder1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(834, 534);
            this.splitContainer1.SplitterDistance = 179;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 0;
            // 
            // smartPartPlaceholder1
            // 
            this.smartPartPlaceholder1.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder1.Location = new System.Drawing.Point(0, 0);
            this.smartPartPlaceholder1.Margin = new System.Windows.Forms.Padding(0);
            this.smartPartPlaceholder1.Name = "smartPartPlaceholder1";
            this.smartPartPlaceholder1.Size = new System.Drawing.Size(179, 534);
            this.smartPartPlaceholder1.SmartPartName = "SmartPartApplicationList";
            this.smartPartPlaceholder1.TabIndex = 0;
            this.smartPartPlaceholder1.Text = "smartPartPlaceholder1";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.smartPartPlaceholder4ApplicationDetails);
            this.splitContainer2.Panel2.Controls.Add(this.smartPartPlaceholder3);
            this.splitContainer2.Size = new System.Drawing.Size(653, 534);
            this.splitContainer2.SplitterDistance = 468;
            this.splitContainer2.SplitterWidth = 2;
            this.splitContainer2.TabIndex = 0;
            // 
            // smartPartPlaceholder4ApplicationDetails
            // 
            this.smartPartPlaceholder4ApplicationDetails.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder4ApplicationDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder4ApplicationDetails.Location = new System.Drawing.Point(0, 0);
            this.smartPartPlaceholder4ApplicationDetails.Margin = new System.Windows.Forms.Padding(0);
            this.smartPartPlaceholder4ApplicationDetails.Name = "smartPartPlaceholder4ApplicationDetails";
            this.smartPartPlaceholder4ApplicationDetails.Size = new System.Drawing.Size(468, 534);
            this.smartPartPlaceholder4ApplicationDetails.SmartPartName = "SmartPartApplicationDetails";
            this.smartPartPlaceholder4ApplicationDetails.TabIndex = 0;
            this.smartPartPlaceholder4ApplicationDetails.Text = "smartPartPlaceholder4ApplicationDetails";
            // 
            // smartPartPlaceholder3
            // 
            this.smartPartPlaceholder3.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder3.Location = new System.Drawing.Point(0, 0);
            this.smartPartPlaceholder3.Margin = new System.Windows.Forms.Padding(0);
            this.smartPartPlaceholder3.Name = "smartPartPlaceholder3";
            this.smartPartPlaceholder3.Size = new System.Drawing.Size(183, 534);
            this.smartPartPlaceholder3.SmartPartName = "SmartPartAvailiableMeasurements";
            this.smartPartPlaceholder3.TabIndex = 0;
            this.smartPartPlaceholder3.Text = "smartPartPlaceholder3";
            // 
            // ApplicationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ApplicationView";
            this.Size = new System.Drawing.Size(834, 534);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
