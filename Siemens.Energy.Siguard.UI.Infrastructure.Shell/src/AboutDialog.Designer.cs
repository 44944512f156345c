namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    partial class AboutDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerAbout;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerAbout = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerAbout
            // 
            this.timerAbout.Enabled = true;
            this.timerAbout.Interval = 3000;
            this.timerAbout.Tick += new System.EventHandler(this.timerAbout_Tick);
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImage = global::Siemens.Energy.Siguard.UI.Infrastructure.Shell.Properties.Resources.SIGUARDUI;
            this.Name = "AboutDialog";
            this.Size = new System.Drawing.Size(599, 300);
            this.ResumeLayout(false);
        }
    }
}
