namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Shell
{
    partial class ShellForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace _layoutWorkspace;
        private Siemens.Energy.Siguard.Engineer.Infrastructure.Library.UI.WindowWorkspace _windowWorkspace;
        private AxWBOCXLib.AxWbocx axWbocx;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShellForm));
            this._layoutWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.axWbocx = new AxWBOCXLib.AxWbocx();

            ((System.ComponentModel.ISupportInitialize)(this.axWbocx)).BeginInit();
            this.SuspendLayout();
            // 
            // _layoutWorkspace
            // 
            this._layoutWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this._layoutWorkspace.Location = new System.Drawing.Point(0, 0);
            this._layoutWorkspace.Name = "_layoutWorkspace";
            this._layoutWorkspace.Size = new System.Drawing.Size(698, 516);
            this._layoutWorkspace.TabIndex = 0;
            this._layoutWorkspace.Text = "_layoutWorkspace";
            this._layoutWorkspace.KeyDown += new System.Windows.Forms.KeyEventHandler(_layoutWorkspace_KeyDown);
     
            
            // 
            // axWbocx
            // 
            this.axWbocx.Enabled = true;
            this.axWbocx.Location = new System.Drawing.Point(184, 102);
            this.axWbocx.Name = "axWbocx";
            this.axWbocx.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWbocx.OcxState")));
            this.axWbocx.Size = new System.Drawing.Size(100, 50);
            this.axWbocx.TabIndex = 1;
            // 
            // ShellForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 516);
            this.Controls.Add(this.axWbocx);
            this.Controls.Add(this._layoutWorkspace);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ShellForm";
            this.Text = "SIGUARD PDP Engineer";
            this.Load += new System.EventHandler(this.ShellForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShellForm_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ShellForm_HelpRequested);
           ((System.ComponentModel.ISupportInitialize)(this.axWbocx)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
