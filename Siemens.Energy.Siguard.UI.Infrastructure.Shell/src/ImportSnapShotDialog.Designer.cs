namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    partial class ImportSnapShotDialog
    {
        private System.Windows.Forms.ListBox listTimeSlices;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;

        private void InitializeComponent()
        {
            this.listTimeSlices = new System.Windows.Forms.ListBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listTimeSlices
            // 
            this.listTimeSlices.Location = new System.Drawing.Point(3, 3);
            this.listTimeSlices.Name = "listTimeSlices";
            this.listTimeSlices.Size = new System.Drawing.Size(344, 160);
            this.listTimeSlices.TabIndex = 0;
            this.listTimeSlices.SelectedIndexChanged += new System.EventHandler(this.listTimeSlices_SelectedIndexChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(191, 169);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Load";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(272, 169);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ImportSnapShotDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.listTimeSlices);
            this.Name = "ImportSnapShotDialog";
            this.Size = new System.Drawing.Size(350, 195);
            this.ResumeLayout(false);
        }
    }
}
