/*
 * A user control whose only content is a DeckWorkspace filling it, exposed within the assembly for
 * hosting other smart parts. ObjectBuilder creates its presenter through the CreateNew property,
 * whose setter links the presenter back to this view. The presenter is told the view is ready when
 * the control loads and is disposed along with it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    [SmartPart]
    public class LimitEditorView : UserControl, ILimitEditorView
    {
        private LimitEditorViewPresenter _presenter;

        private DeckWorkspace _limitEditorWorkspace;
		private System.ComponentModel.IContainer components = null;

        public LimitEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// _presenter is dereferenced without a check, so it must have been injected before
        /// loading; it is readied before base.OnLoad raises the Load event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        internal DeckWorkspace LimitEditorWorkspace
        {
            get { return _limitEditorWorkspace; }
        }
        /// <summary>
        /// The presenter and designer components are disposed only on explicit disposal, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._limitEditorWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.SuspendLayout();
            // 
            // _limitEditorWorkspace
            // 
			this._limitEditorWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this._limitEditorWorkspace.Location = new System.Drawing.Point(0, 0);
			this._limitEditorWorkspace.Name = "_limitEditorWorkspace";
			this._limitEditorWorkspace.Size = new System.Drawing.Size(500, 500);
			this._limitEditorWorkspace.TabIndex = 0;
			this._limitEditorWorkspace.Text = "LimitEditorWorkspace";
			// 
			// LimitEditorView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._limitEditorWorkspace);
			this.Name = "LimitEditorView";
			this.Size = new System.Drawing.Size(500, 500);
			this.ResumeLayout(false);

        }

        /// <summary>
        /// CreateNew makes ObjectBuilder build a fresh presenter for this view, and the setter then
        /// sets the presenter's View to this control.
        /// </summary>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public LimitEditorViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
