namespace Siemens.Energy.Siguard.Engineer.CalculationModule
{
    partial class CalculationView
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
            this.components = new System.ComponentModel.Container();
            this.splitContainer_Tree_and_Rest = new System.Windows.Forms.SplitContainer();
            this.treeViewCalculations = new System.Windows.Forms.TreeView();
            this.imageListCalculations = new System.Windows.Forms.ImageList(this.components);
            this.toolStripCalculations = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_New = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Duplicate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Delete = new System.Windows.Forms.ToolStripButton();
            this.splitContainer_Details_and_Measurements = new System.Windows.Forms.SplitContainer();
            this.smartPartPlaceholder_Details = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.smartPartPlaceholder_Measurements = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.splitContainer_Tree_and_Rest.Panel1.SuspendLayout();
            this.splitContainer_Tree_and_Rest.Panel2.SuspendLayout();
            this.splitContainer_Tree_and_Rest.SuspendLayout();
            this.toolStripCalculations.SuspendLayout();
            this.splitContainer_Details_and_Measurements.Panel1.SuspendLayout();
            this.splitContainer_Details_and_Measurements.Panel2.SuspendLayout();
            this.splitContainer_Details_and_Measurements.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer_Tree_and_Rest
            // 
            this.splitContainer_Tree_and_Rest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Tree_and_Rest.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Tree_and_Rest.Name = "splitContainer_Tree_and_Rest";
            this.splitContainer_Tree_and_Rest.Panel1.Controls.Add(this.treeViewCalculations);
            this.splitContainer_Tree_and_Rest.Panel1.Controls.Add(this.toolStripCalculations);
            this.splitContainer_Tree_and_Rest.Panel2.Controls.Add(this.splitContainer_Details_and_Measurements);
            this.splitContainer_Tree_and_Rest.Size = new System.Drawing.Size(1400, 514);
            this.splitContainer_Tree_and_Rest.SplitterDistance = 200;
            this.splitContainer_Tree_and_Rest.SplitterWidth = 2;
            this.splitContainer_Tree_and_Rest.TabIndex = 0;
            // 
            // treeViewCalculations
            // 
            this.treeViewCalculations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewCalculations.HideSelection = false;
            this.treeViewCalculations.ImageList = this.imageListCalculations;
            this.treeViewCalculations.Name = "treeViewCalculations";
            this.treeViewCalculations.ShowNodeToolTips = true;
            this.treeViewCalculations.TabIndex = 1;
            this.treeViewCalculations.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewCalculations_AfterSelect);
            // 
            // imageListCalculations
            // 
            this.imageListCalculations.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListCalculations.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // toolStripCalculations
            // 
            this.toolStripCalculations.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_New,
            this.toolStripButton_Duplicate,
            this.toolStripButton_Delete});
            this.toolStripCalculations.Name = "toolStripCalculations";
            this.toolStripCalculations.TabIndex = 0;
            // 
            // toolStripButton_New
            // 
            this.toolStripButton_New.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_New.Name = "toolStripButton_New";
            this.toolStripButton_New.Text = "New";
            this.toolStripButton_New.ToolTipText = "New calculation";
            this.toolStripButton_New.Click += new System.EventHandler(this.toolStripButton_New_Click);
            // 
            // toolStripButton_Duplicate
            // 
            this.toolStripButton_Duplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_Duplicate.Name = "toolStripButton_Duplicate";
            this.toolStripButton_Duplicate.Text = "Duplicate";
            this.toolStripButton_Duplicate.ToolTipText = "Duplicate the selected calculation";
            this.toolStripButton_Duplicate.Click += new System.EventHandler(this.toolStripButton_Duplicate_Click);
            // 
            // toolStripButton_Delete
            // 
            this.toolStripButton_Delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_Delete.Name = "toolStripButton_Delete";
            this.toolStripButton_Delete.Text = "Delete";
            this.toolStripButton_Delete.ToolTipText = "Delete the selected calculation";
            this.toolStripButton_Delete.Click += new System.EventHandler(this.toolStripButton_Delete_Click);
            // 
            // splitContainer_Details_and_Measurements
            // 
            this.splitContainer_Details_and_Measurements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Details_and_Measurements.Name = "splitContainer_Details_and_Measurements";
            this.splitContainer_Details_and_Measurements.Panel1.Controls.Add(this.smartPartPlaceholder_Details);
            this.splitContainer_Details_and_Measurements.Panel2.Controls.Add(this.smartPartPlaceholder_Measurements);
            this.splitContainer_Details_and_Measurements.Size = new System.Drawing.Size(1198, 514);
            this.splitContainer_Details_and_Measurements.SplitterDistance = 700;
            this.splitContainer_Details_and_Measurements.SplitterWidth = 2;
            this.splitContainer_Details_and_Measurements.TabIndex = 0;
            // 
            // smartPartPlaceholder_Details
            // 
            this.smartPartPlaceholder_Details.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder_Details.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder_Details.Name = "smartPartPlaceholder_Details";
            this.smartPartPlaceholder_Details.SmartPartName = "SmartPart_CalculationDetails";
            this.smartPartPlaceholder_Details.TabIndex = 0;
            // 
            // smartPartPlaceholder_Measurements
            // 
            this.smartPartPlaceholder_Measurements.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder_Measurements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder_Measurements.Name = "smartPartPlaceholder_Measurements";
            this.smartPartPlaceholder_Measurements.SmartPartName = "SmartPart_AvailableMeasurementsForCalc";
            this.smartPartPlaceholder_Measurements.TabIndex = 0;
            // 
            // CalculationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer_Tree_and_Rest);
            this.Name = "CalculationView";
            this.Size = new System.Drawing.Size(1400, 514);
            this.splitContainer_Tree_and_Rest.Panel1.ResumeLayout(false);
            this.splitContainer_Tree_and_Rest.Panel1.PerformLayout();
            this.splitContainer_Tree_and_Rest.Panel2.ResumeLayout(false);
            this.splitContainer_Tree_and_Rest.ResumeLayout(false);
            this.toolStripCalculations.ResumeLayout(false);
            this.toolStripCalculations.PerformLayout();
            this.splitContainer_Details_and_Measurements.Panel1.ResumeLayout(false);
            this.splitContainer_Details_and_Measurements.Panel2.ResumeLayout(false);
            this.splitContainer_Details_and_Measurements.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer_Tree_and_Rest;
        private System.Windows.Forms.TreeView treeViewCalculations;
        private System.Windows.Forms.ImageList imageListCalculations;
        private System.Windows.Forms.ToolStrip toolStripCalculations;
        private System.Windows.Forms.ToolStripButton toolStripButton_New;
        private System.Windows.Forms.ToolStripButton toolStripButton_Duplicate;
        private System.Windows.Forms.ToolStripButton toolStripButton_Delete;
        private System.Windows.Forms.SplitContainer splitContainer_Details_and_Measurements;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder smartPartPlaceholder_Details;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder smartPartPlaceholder_Measurements;
    }
}
