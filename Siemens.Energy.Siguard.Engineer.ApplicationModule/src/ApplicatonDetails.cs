/*
 * A CompositeUI smart part that hosts a fill-docked DeckWorkspace. ObjectBuilder creates its
 * presenter through the Presenter setter. On load it notifies the presenter and registers the
 * workspace with the root work item under the key ApplicationDetailWorkspace, so code holding that
 * work item can find it by that name.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    [SmartPart]
    public class ApplicatonDetails : UserControl, IApplicationDetails
    {
        private ApplicatonDetailsPresenter _presenter;
        private DeckWorkspace _panelDeckWorkspace;

        public ApplicatonDetails()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is used here without a null check, so it must be injected before the
            // control loads.
            _presenter.OnViewReady();
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(_panelDeckWorkspace, "ApplicationDetailWorkspace");
            base.OnLoad(e);
        }

        [CreateNew]
        public ApplicatonDetailsPresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                _presenter = value;
                // Links the presenter back to this view, so it can work through
                // IApplicationDetails.
                _presenter.View = this;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The null check covers a control disposed before any presenter was injected.
            if (disposing && _presenter != null)
            {
                _presenter.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ApplicatonDetails_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The workspace's design size is larger than the control, but Dock.Fill resizes it to the
        /// control's client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this._panelDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            // _panelDeckWorkspace
            this._panelDeckWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelDeckWorkspace.Location = new System.Drawing.Point(0, 0);
            this._panelDeckWorkspace.Name = "ApplicationDetailWorkspace";
            this._panelDeckWorkspace.Size = new System.Drawing.Size(698, 516);
            this._panelDeckWorkspace.TabIndex = 0;
            this._panelDeckWorkspace.Text = "ApplicationDetailWorkspace";
            // ApplicatonDetails
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ApplicationDetails";
            this.Size = new System.Drawing.Size(369, 403);
            this.Load += new System.EventHandler(this.ApplicatonDetails_Load);
            this.Controls.Add(this._panelDeckWorkspace);
            this.ResumeLayout(false); 
        }
    }
}
