using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    public partial class Hull_Right
    {
        private IContainer components = null;
        private DeckWorkspace _panelDeckWorkspace;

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
            this._panelDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.SuspendLayout();
            // 
            // _panelDeckWorkspace2
            // 
            this._panelDeckWorkspace.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this._panelDeckWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelDeckWorkspace.Location = new System.Drawing.Point(0, 0);
            this._panelDeckWorkspace.Name = "_panelDeckWorkspace2";
            this._panelDeckWorkspace.Size = new System.Drawing.Size(369, 403);
            this._panelDeckWorkspace.TabIndex = 0;
            this._panelDeckWorkspace.Text = "DataDistributionWorkspace2";
            // 
            // Hull2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panelDeckWorkspace);
            this.Name = "Hull2";
            this.Size = new System.Drawing.Size(369, 403);
            this.Load += new System.EventHandler(this.DataDistributionDetail_Load);
            this.ResumeLayout(false);

        }
    }
}
