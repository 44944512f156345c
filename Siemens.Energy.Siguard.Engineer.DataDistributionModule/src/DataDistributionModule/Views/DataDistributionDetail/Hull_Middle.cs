/*
 * Hosts a deck workspace that switches between five data distribution pages as the user selects
 * nodes in a tree. The control gets a new HullPresenter injected through its Presenter property,
 * and the setter hands the presenter a reference back to this view. On load it notifies the
 * presenter and registers its deck workspace with the root work item under the name
 * "DataDistributionWorkspace". When the "DataDistributionPageSelected" event is published with a
 * TreeTypes value, the handler hides each other page the workspace already holds and shows the
 * page that matches the selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Microsoft.Practices.ObjectBuilder;
namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    /// <summary>
    /// Marked as a smart part so the composite UI can place it in a workspace; its IDummy member is
    /// the Presenter property.
    /// </summary>
    [SmartPart]
    public class Hull_Middle : UserControl, IDummy
    {
		/// <summary>
		/// Assigned only through the Presenter property. OnLoad and OnTabPageSelected both
		/// dereference it, so it must be injected before the control loads.
		/// </summary>
		private HullPresenter _presenter;		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Only the designer layout is built here; the presenter is not available until injection
		/// sets the Presenter property.
		/// </summary>
		public Hull_Middle()
		{
			InitializeComponent();		
		}

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told first, then the workspace is registered. Both happen before
            // base.OnLoad raises the Load event, so Load handlers already find the workspace in
            // the root work item.
            _presenter.OnViewReady();
            // Registering with the root work item makes the workspace reachable by name from
            // OnTabPageSelected. That handler looks it up with the same string, so both names must
            // stay identical.
            _presenter.WorkItem.RootWorkItem.Workspaces.Add(_panelDeckWorkspace, "DataDistributionWorkspace");
            base.OnLoad(e);
        }

        private void DataDistributionDetail_Load(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// The event broker calls this for each publication of the topic, and e.Data selects the
        /// page. A TreeTypes value with no case leaves the workspace unchanged. Each case hides the
        /// parts other than its target and then calls Show on the target. For example,
        /// ICCPServerObjects hides the second, C37.118, OPC and server pages and then shows the
        /// first page. The lookup by name depends on OnLoad having registered the workspace.
        /// </summary>
        [EventSubscription("DataDistributionPageSelected")]
        public void OnTabPageSelected(object sender, EventArgs<TreeTypes> e)
        {
            object item = null;
            switch (e.Data)
            {
                case TreeTypes.PDCServer:
                    #region
                    // Hide is called only after Contains confirms the workspace holds the part. A
                    // page that was never shown is skipped rather than passed to Hide.
                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_1stPage");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_2ndPage");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComOPC");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("ICCPServer");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }


                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComC37118");
                    // The C37.118 branch (PDC and PMU servers) shows the C37118 page.
                    this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Show(item);
                    break;
                #endregion
                case TreeTypes.OPCServer:
                    #region
                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_1stPage");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_2ndPage");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComC37118");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("ICCPServer");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }
                    
                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComOPC");
                    // The OPC branch shows the OPC page.
                    this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Show(item);
                    break;
                #endregion
                case TreeTypes.ICCPServerEventObjects:
                    #region
                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_1stPage");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }


                    // The second page is not hidden in this branch, because it is the page about
                    // to be shown.
                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComC37118");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }


                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComOPC");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("ICCPServer");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }
                    
                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_2ndPage");
                    // An ICCP server's event objects show the second page.
                    this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Show(item);
                    break;
                #endregion
                // The ICCP branch and its servers show the server page.
                case TreeTypes.ICCPServer:
                    #region
                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_2ndPage");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }


                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComC37118");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComOPC");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }
                    
                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_1stPage");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    // The key here is "ICCPServer", without the SmartPart_ prefix used by the
                    // other pages. Renaming that registration means changing this line and the
                    // hide steps of the other four cases.
                    item = this._presenter.WorkItem.SmartParts.Get("ICCPServer");
                    this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Show(item);
                    break;
                #endregion
                case TreeTypes.ICCPServerObjects:
                    #region
                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_2ndPage");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComC37118");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_ComOPC");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("ICCPServer");
                    if (this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].SmartParts.Contains(item))
                    {
                        this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Hide(item);
                    }

                    item = this._presenter.WorkItem.SmartParts.Get("SmartPart_1stPage");
                    // An ICCP server's objects show the first page.
                    this._presenter.WorkItem.RootWorkItem.Workspaces["DataDistributionWorkspace"].Show(item);
                    break;
                #endregion
            }
        }


        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true, meaning the call came from
            // Dispose() rather than a finalizer, and only if the container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._panelDeckWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.SuspendLayout();
            // 
            // _panelDeckWorkspace
            // 
            this._panelDeckWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panelDeckWorkspace.Location = new System.Drawing.Point(0, 0);
            this._panelDeckWorkspace.Name = "_panelDeckWorkspace";
            this._panelDeckWorkspace.Size = new System.Drawing.Size(369, 403);
            this._panelDeckWorkspace.TabIndex = 0;
            this._panelDeckWorkspace.Text = "DataDistributionWorkspace";
            // 
            // Hull
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.Controls.Add(this._panelDeckWorkspace);
            this.Name = "Hull";
            this.Size = new System.Drawing.Size(369, 403);            
            this.Load += new System.EventHandler(this.DataDistributionDetail_Load);
            this.ResumeLayout(false);            
        }

        #endregion
        /// <summary>
        /// Created and docked to fill the control in InitializeComponent. OnLoad registers it as
        /// the shared DataDistributionWorkspace, where every page is shown and hidden.
        /// </summary>
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace _panelDeckWorkspace;
        /// <summary>
        /// Sets the wait cursor on this control. Child controls that do not set their own cursor
        /// show it too, because Cursor is an ambient property.
        /// </summary>
        public void EggPtr()
        {
            this.Cursor = Cursors.WaitCursor;            
        }

        /// <summary>
        /// Restores the default cursor. Nothing here pairs this call with EggPtr automatically, so
        /// a caller that set the wait cursor must call this to clear it.
        /// </summary>
        public void ResetEggPtr()
        {
            this.Cursor = Cursors.Default;            
        }
        #region IDummy Members

        /// <summary>
        /// ObjectBuilder creates a fresh HullPresenter for this attribute when the view is built
        /// and passes it through the setter.
        /// </summary>
        [CreateNew]
        public HullPresenter Presenter
        {
            get
            {
                return _presenter;
            }
            set
            {
                _presenter = value;
                // The back-reference lets the presenter call into this view. The setter
                // dereferences the value, so assigning null throws here.
                _presenter.View = this;
            }
        }
        #endregion
    }
}
