using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    public partial class DragDropOptions
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbOutOfService = new System.Windows.Forms.CheckBox();
            this.cbMax3 = new System.Windows.Forms.CheckBox();
            this.cbMax2 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbMax1 = new System.Windows.Forms.CheckBox();
            this.cbMin3 = new System.Windows.Forms.CheckBox();
            this.cbMin2 = new System.Windows.Forms.CheckBox();
            this.cbMin1 = new System.Windows.Forms.CheckBox();
            this.cbAngle = new System.Windows.Forms.CheckBox();
            this.cbMagnitude = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbOutOfService
            // 
            this.cbOutOfService.AutoSize = true;
            this.cbOutOfService.Location = new System.Drawing.Point(204, 19);
            this.cbOutOfService.Name = "cbOutOfService";
            this.cbOutOfService.Size = new System.Drawing.Size(92, 17);
            this.cbOutOfService.TabIndex = 8;
            this.cbOutOfService.Text = "Out of service";
            this.cbOutOfService.UseVisualStyleBackColor = true;
            this.cbOutOfService.CheckStateChanged += new System.EventHandler(this.cbOutOfService_CheckStateChanged);
            // 
            // cbMax3
            // 
            this.cbMax3.AutoSize = true;
            this.cbMax3.Location = new System.Drawing.Point(148, 55);
            this.cbMax3.Name = "cbMax3";
            this.cbMax3.Size = new System.Drawing.Size(52, 17);
            this.cbMax3.TabIndex = 7;
            this.cbMax3.Text = "Max3";
            this.cbMax3.UseVisualStyleBackColor = true;
            this.cbMax3.CheckStateChanged += new System.EventHandler(this.cbMax3_CheckStateChanged);
            // 
            // cbMax2
            // 
            this.cbMax2.AutoSize = true;
            this.cbMax2.Location = new System.Drawing.Point(148, 37);
            this.cbMax2.Name = "cbMax2";
            this.cbMax2.Size = new System.Drawing.Size(52, 17);
            this.cbMax2.TabIndex = 6;
            this.cbMax2.Text = "Max2";
            this.cbMax2.UseVisualStyleBackColor = true;
            this.cbMax2.CheckStateChanged += new System.EventHandler(this.cbMax2_CheckStateChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbOutOfService);
            this.groupBox1.Controls.Add(this.cbMax3);
            this.groupBox1.Controls.Add(this.cbMax2);
            this.groupBox1.Controls.Add(this.cbMax1);
            this.groupBox1.Controls.Add(this.cbMin3);
            this.groupBox1.Controls.Add(this.cbMin2);
            this.groupBox1.Controls.Add(this.cbMin1);
            this.groupBox1.Controls.Add(this.cbAngle);
            this.groupBox1.Controls.Add(this.cbMagnitude);
            this.groupBox1.Location = new System.Drawing.Point(13, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(312, 84);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Default settings for drag and drop operations";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // cbMax1
            // 
            this.cbMax1.AutoSize = true;
            this.cbMax1.Location = new System.Drawing.Point(148, 19);
            this.cbMax1.Name = "cbMax1";
            this.cbMax1.Size = new System.Drawing.Size(52, 17);
            this.cbMax1.TabIndex = 5;
            this.cbMax1.Text = "Max1";
            this.cbMax1.UseVisualStyleBackColor = true;
            this.cbMax1.CheckStateChanged += new System.EventHandler(this.cbMax1_CheckStateChanged);
            // 
            // cbMin3
            // 
            this.cbMin3.AutoSize = true;
            this.cbMin3.Location = new System.Drawing.Point(87, 54);
            this.cbMin3.Name = "cbMin3";
            this.cbMin3.Size = new System.Drawing.Size(49, 17);
            this.cbMin3.TabIndex = 4;
            this.cbMin3.Text = "Min3";
            this.cbMin3.UseVisualStyleBackColor = true;
            this.cbMin3.CheckStateChanged += new System.EventHandler(this.cbMin3_CheckStateChanged);
            // 
            // cbMin2
            // 
            this.cbMin2.AutoSize = true;
            this.cbMin2.Location = new System.Drawing.Point(87, 38);
            this.cbMin2.Name = "cbMin2";
            this.cbMin2.Size = new System.Drawing.Size(49, 17);
            this.cbMin2.TabIndex = 3;
            this.cbMin2.Text = "Min2";
            this.cbMin2.UseVisualStyleBackColor = true;
            this.cbMin2.CheckStateChanged += new System.EventHandler(this.cbMin2_CheckStateChanged);
            // 
            // cbMin1
            // 
            this.cbMin1.AutoSize = true;
            this.cbMin1.Location = new System.Drawing.Point(87, 19);
            this.cbMin1.Name = "cbMin1";
            this.cbMin1.Size = new System.Drawing.Size(49, 17);
            this.cbMin1.TabIndex = 2;
            this.cbMin1.Text = "Min1";
            this.cbMin1.UseVisualStyleBackColor = true;
            this.cbMin1.CheckStateChanged += new System.EventHandler(this.cbMin1_CheckStateChanged);
            // 
            // cbAngle
            // 
            this.cbAngle.AutoSize = true;
            this.cbAngle.Location = new System.Drawing.Point(6, 38);
            this.cbAngle.Name = "cbAngle";
            this.cbAngle.Size = new System.Drawing.Size(53, 17);
            this.cbAngle.TabIndex = 1;
            this.cbAngle.Text = "Angle";
            this.cbAngle.UseVisualStyleBackColor = true;
            this.cbAngle.CheckStateChanged += new System.EventHandler(this.cbAngle_CheckStateChanged);
            // 
            // cbMagnitude
            // 
            this.cbMagnitude.AutoSize = true;
            this.cbMagnitude.Location = new System.Drawing.Point(6, 19);
            this.cbMagnitude.Name = "cbMagnitude";
            this.cbMagnitude.Size = new System.Drawing.Size(76, 17);
            this.cbMagnitude.TabIndex = 0;
            this.cbMagnitude.Text = "Magnitude";
            this.cbMagnitude.UseVisualStyleBackColor = true;
            this.cbMagnitude.CheckStateChanged += new System.EventHandler(this.cbMagnitude_CheckStateChanged);
            // 
            // DragDropOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.groupBox1);
            this.ForeColor = System.Drawing.Color.SteelBlue;
            this.Name = "DragDropOptions";
            this.Size = new System.Drawing.Size(347, 106);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DragDropOptions_HelpRequested);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.CheckBox cbOutOfService;
        private System.Windows.Forms.CheckBox cbMax3;
        private System.Windows.Forms.CheckBox cbMax2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbMax1;
        private System.Windows.Forms.CheckBox cbMin3;
        private System.Windows.Forms.CheckBox cbMin2;
        private System.Windows.Forms.CheckBox cbMin1;
        private System.Windows.Forms.CheckBox cbAngle;
        private System.Windows.Forms.CheckBox cbMagnitude;
    }
}
