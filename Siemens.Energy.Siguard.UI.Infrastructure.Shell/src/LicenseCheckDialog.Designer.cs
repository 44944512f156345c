namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    partial class LicenseCheckDialog
    {
        private System.Windows.Forms.Label labelLicense;
        private System.Windows.Forms.Button buttonOk;

        private void InitializeComponent()
        {
            this.labelLicense = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelLicense
            // 
            this.labelLicense.Location = new System.Drawing.Point(12, 12);
            this.labelLicense.Name = "labelLicense";
            this.labelLicense.Size = new System.Drawing.Size(396, 48);
            this.labelLicense.TabIndex = 0;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(333, 66);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // LicenseCheckDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelLicense);
            this.Name = "LicenseCheckDialog";
            this.Size = new System.Drawing.Size(420, 100);
            this.ResumeLayout(false);
        }
    }
}
