namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    partial class DataDistributionView_4ALL_3DD
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1_Left_and_Rest2 = new System.Windows.Forms.SplitContainer();
            this.smartPartPlaceholder1Left = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.splitContainer2_Middle_and_Right3 = new System.Windows.Forms.SplitContainer();
            this.smartPartPlaceholder3_Middle = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.tablelayoutpanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.smartPartPlaceholder2_RightLower = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.smartPartPlaceholder2a_RightUpper = new Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder();
            this.splitContainer1_Left_and_Rest2.Panel1.SuspendLayout();
            this.splitContainer1_Left_and_Rest2.Panel2.SuspendLayout();
            this.splitContainer1_Left_and_Rest2.SuspendLayout();
            this.splitContainer2_Middle_and_Right3.Panel1.SuspendLayout();
            this.splitContainer2_Middle_and_Right3.Panel2.SuspendLayout();
            this.splitContainer2_Middle_and_Right3.SuspendLayout();
            this.tablelayoutpanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1_Left_and_Rest2
            // 
            this.splitContainer1_Left_and_Rest2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1_Left_and_Rest2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1_Left_and_Rest2.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1_Left_and_Rest2.Name = "splitContainer1";
            // 
            // splitContainer1_Left_and_Rest2.Panel1
            // 
            this.splitContainer1_Left_and_Rest2.Panel1.Controls.Add(this.smartPartPlaceholder1Left);
            // 
            // splitContainer1_Left_and_Rest2.Panel2
            // 
            this.splitContainer1_Left_and_Rest2.Panel2.Controls.Add(this.splitContainer2_Middle_and_Right3);
            this.splitContainer1_Left_and_Rest2.Size = new System.Drawing.Size(842, 514);
            this.splitContainer1_Left_and_Rest2.SplitterDistance = 135;
            this.splitContainer1_Left_and_Rest2.SplitterWidth = 2;
            this.splitContainer1_Left_and_Rest2.TabIndex = 0;
            // 
            // smartPartPlaceholder1Left
            // 
            this.smartPartPlaceholder1Left.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder1Left.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder1Left.Location = new System.Drawing.Point(0, 0);
            this.smartPartPlaceholder1Left.Margin = new System.Windows.Forms.Padding(0);
            this.smartPartPlaceholder1Left.Name = "smartPartPlaceholder1";
            this.smartPartPlaceholder1Left.Size = new System.Drawing.Size(135, 514);
            this.smartPartPlaceholder1Left.SmartPartName = "SmartPartDataDistributionList";
            this.smartPartPlaceholder1Left.TabIndex = 0;
            this.smartPartPlaceholder1Left.Text = "DataDistributionPlaceHolderLeft";
            // 
            // splitContainer2_Middle_and_Right3
            // 
            this.splitContainer2_Middle_and_Right3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2_Middle_and_Right3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2_Middle_and_Right3.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer2_Middle_and_Right3.Name = "splitContainer2";
            // 
            // splitContainer2_Middle_and_Right3.Panel1
            // 
            this.splitContainer2_Middle_and_Right3.Panel1.Controls.Add(this.smartPartPlaceholder3_Middle);
            // 
            // splitContainer2_Middle_and_Right3.Panel2
            // 
            this.splitContainer2_Middle_and_Right3.Panel2.Controls.Add(this.tablelayoutpanel1);
            this.splitContainer2_Middle_and_Right3.Size = new System.Drawing.Size(705, 514);
            this.splitContainer2_Middle_and_Right3.SplitterDistance = 536;
            this.splitContainer2_Middle_and_Right3.SplitterWidth = 2;
            this.splitContainer2_Middle_and_Right3.TabIndex = 0;
            // 
            // smartPartPlaceholder3_Middle
            // 
            this.smartPartPlaceholder3_Middle.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder3_Middle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder3_Middle.Location = new System.Drawing.Point(0, 0);
            this.smartPartPlaceholder3_Middle.Margin = new System.Windows.Forms.Padding(0);
            this.smartPartPlaceholder3_Middle.Name = "smartPartPlaceholder3";
            this.smartPartPlaceholder3_Middle.Size = new System.Drawing.Size(536, 514);
            this.smartPartPlaceholder3_Middle.SmartPartName = "SmartPartDataDistributionDetails";
            this.smartPartPlaceholder3_Middle.TabIndex = 0;
            this.smartPartPlaceholder3_Middle.Text = "SmartPartPlaceHolderMain";
            // 
            // tablelayoutpanel1
            // 
            this.tablelayoutpanel1.ColumnCount = 1;
            this.tablelayoutpanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablelayoutpanel1.Controls.Add(this.smartPartPlaceholder2a_RightUpper, 0, 0);
            this.tablelayoutpanel1.Controls.Add(this.smartPartPlaceholder2_RightLower, 0, 1);
            this.tablelayoutpanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablelayoutpanel1.Location = new System.Drawing.Point(0, 0);
            this.tablelayoutpanel1.Name = "tableLayoutPanel1";
            this.tablelayoutpanel1.RowCount = 2;
            this.tablelayoutpanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 87F));
            this.tablelayoutpanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize, 100F));
            this.tablelayoutpanel1.Size = new System.Drawing.Size(150, 150);
            this.tablelayoutpanel1.TabIndex = 3;
            this.tablelayoutpanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tablelayoutpanel1.Name = "splitContainer3";
            // 
            // smartPartPlaceholder2_RightLower
            // 
            this.smartPartPlaceholder2_RightLower.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder2_RightLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder2_RightLower.Location = new System.Drawing.Point(0, 0);
            this.smartPartPlaceholder2_RightLower.Margin = new System.Windows.Forms.Padding(0);
            this.smartPartPlaceholder2_RightLower.Name = "smartPartPlaceholder2";
            this.smartPartPlaceholder2_RightLower.Size = new System.Drawing.Size(167, 455);
            this.smartPartPlaceholder2_RightLower.SmartPartName = "SmartPartAvailiableMeasurements";
            this.smartPartPlaceholder2_RightLower.TabIndex = 0;
            this.smartPartPlaceholder2_RightLower.Text = "DataDistributionPlaceHolderRight";
            // 
            // smartPartPlaceholder2a_RightUpper
            // 
            this.smartPartPlaceholder2a_RightUpper.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder2a_RightUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder2a_RightUpper.Location = new System.Drawing.Point(0, 0);
            this.smartPartPlaceholder2a_RightUpper.Margin = new System.Windows.Forms.Padding(0);
            this.smartPartPlaceholder2a_RightUpper.Name = "smartPartPlaceholder2a";
            this.smartPartPlaceholder2a_RightUpper.Size = new System.Drawing.Size(167, 57);
            this.smartPartPlaceholder2a_RightUpper.SmartPartName = "SmartPartAvailiableMeasurementsA";
            this.smartPartPlaceholder2a_RightUpper.TabIndex = 0;
            this.smartPartPlaceholder2a_RightUpper.Text = "DataDistributionPlaceHolderRightA";
            // 
            // DataDistributionView_4ALL_3DD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1_Left_and_Rest2);
            this.Name = "DataDistributionView";
            this.Size = new System.Drawing.Size(842, 514);
            this.splitContainer1_Left_and_Rest2.Panel1.ResumeLayout(false);
            this.splitContainer1_Left_and_Rest2.Panel2.ResumeLayout(false);
            this.splitContainer1_Left_and_Rest2.ResumeLayout(false);
            this.splitContainer2_Middle_and_Right3.Panel1.ResumeLayout(false);
            this.splitContainer2_Middle_and_Right3.Panel2.ResumeLayout(false);
            this.splitContainer2_Middle_and_Right3.ResumeLayout(false);
            this.tablelayoutpanel1.ResumeLayout(false);
            this.tablelayoutpanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1_Left_and_Rest2;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder smartPartPlaceholder1Left;
        private System.Windows.Forms.SplitContainer splitContainer2_Middle_and_Right3;
        private System.Windows.Forms.TableLayoutPanel tablelayoutpanel1;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder smartPartPlaceholder3_Middle;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder smartPartPlaceholder2_RightLower;
        private Microsoft.Practices.CompositeUI.WinForms.SmartPartPlaceholder smartPartPlaceholder2a_RightUpper;
    }
}
