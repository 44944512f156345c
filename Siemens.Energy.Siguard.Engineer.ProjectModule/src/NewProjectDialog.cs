/*
 * A small modal dialog that asks for a new project name and hands every button click to a
 * presenter. The object builder sets the presenter through the write-only property, which also
 * links the presenter back to this view. OnLoad then readies the presenter and attaches its
 * handlers, so the presenter must be set before the control loads. The presenter reads the name
 * through ProjectName and ends the dialog through Close, which disposes the presenter along with
 * the control.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Library.UI;
using Siemens.Energy.Siguard.Engineer.ProjectService;

#endregion

namespace Siemens.Energy.Siguard.Engineer.ProjectModule
{
    /// <summary>
    /// Modal smart part for naming a new project. The injected presenter handles all three buttons
    /// and closes the dialog.
    /// </summary>
    [SmartPart]
    public class NewProjectDialog : UserControl, INewProjectDialog, ISmartPartInfoProvider
    {
        #region Private Fields

        /// <summary>
        /// Null until the Presenter setter runs. Dispose checks for null, but OnLoad does not.
        /// </summary>
        private NewProjectDialogPresenter _presenter;

        #endregion

        #region Constructors

        /// <summary>
        /// CTOR
        /// </summary>
        public NewProjectDialog()
        {
            // Must run first: the controls are null until it creates them, and the visibility
            // branches below depend on them.
            InitializeComponent();
            
            // The performance-test button and device-count box are shown only in this mode. Both
            // branches set visibility, so the designer default does not matter.
            if ( CommandLineHelper.IsSiemensMode )
            {
                btnPerformanceTest.Visible = true; 
                tbNoPMUs.Visible = true;
            }
            else
            {
                btnPerformanceTest.Visible = false;
                tbNoPMUs.Visible = false;
            }
        }

        #endregion

        #region INewProjectDialog Members

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Window settings are returned only when the requested type is WindowSmartPartInfo or a
            // base class of it. Any other request gets just the title and description.
            if (smartPartInfoType == typeof(WindowSmartPartInfo) || typeof(WindowSmartPartInfo).IsSubclassOf(smartPartInfoType))
            {
                var wspi = new WindowSmartPartInfo();
                wspi.Title = "Create New Project";
                wspi.Description = "Create New Project";
                // The window is set larger than the control's own size of 365 by 79 from
                // InitializeComponent.
                wspi.Width = 372;
                wspi.Height = 114;
                wspi.MaximizeBox = false;
                wspi.MinimizeBox = false;
                wspi.Modal = true;
                wspi.Keys["StartPosition"] = FormStartPosition.CenterParent;
                wspi.Keys["FormBorderStyle"] = FormBorderStyle.FixedSingle;
                wspi.Keys["ShowIcon"] = false;
                return wspi;
            }
            else
            {
                var spi = new SmartPartInfo();
                spi.Title = "Create New Project";
                spi.Description = "Create New Project";
                return spi;
            }
        }

        #endregion

        #region Controller accessor

        /// <summary>
        /// ObjectBuilder creates a fresh presenter when the view is built. OnLoad dereferences it,
        /// so it must already be set by then.
        /// </summary>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly",
            Justification = "CAB")]
        public NewProjectDialogPresenter Presenter
        {
            set
            {
                _presenter = value;
                // This back-link gives the presenter access to ProjectName and Close on this view.
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Called before any button handler is attached. base.OnLoad runs last, so Load
            // subscribers see the handlers already wired.
            _presenter.OnViewReady();

            btnNewProjectCreate.Click += new EventHandler(_presenter.OnOk);
            btnNewProjectCancel.Click += new EventHandler(_presenter.OnAbort);
            // This click also has the designer handler btnPerformanceTest_Click, attached in
            // InitializeComponent. That handler therefore runs first and passes the device count
            // before the presenter generates data.
            btnPerformanceTest.Click += new EventHandler(_presenter.OnPerformanceTest);

            base.OnLoad(e);
        }

        /// <summary>
        /// This also disposes the presenter, so neither the view nor the presenter may be used
        /// after this call.
        /// </summary>
        public void Close()
        {
            // Calls the protected overload directly, so the presenter, the designer components and
            // the base control are all released at once.
            Dispose(true);
        }

        #endregion

        #region Properties

        public string ProjectName
        {
            // Returns the raw box text, untrimmed. It is the empty string when nothing was typed.
            get { return tbNewProject.Text; }
        }

        private void btnPerformanceTest_Click(object sender, EventArgs e)
        {
            // Overwritten by TryParse on success, so the 0 is never passed on.
            int number = 0;
            // A non-numeric count shows a message and sets no count. The presenter's handler for
            // the same click still runs afterwards.
            if ( !Int32.TryParse(tbNoPMUs.Text, out number) )
            {
                // The caption quotes the rejected text, for example "abc" gives a caption that
                // starts with "abc" in quotes.
                MessageBox.Show("You should enter a valid number (maximum is 100). ", "\"" + tbNoPMUs.Text + "\"  is not a valid number.");
                return; 
            }

            // A new helper instance is created on each click and given the parsed count.
            PerformanceTest_HELPER test = new PerformanceTest_HELPER();
            test.SetNoPMUs(number);
        }

        private void btnNewProjectCreate_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed only on the managed path, where disposing is true, and
                // only if one was injected.
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                // InitializeComponent never assigns components, so this check is what keeps the
                // call from failing.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private Fields

        private Button btnNewProjectCancel;
        private Button btnNewProjectCreate;
        private TextBox tbNewProject;
        private Label lbNewProject;

        private Button btnPerformanceTest;
        /// <summary>
        /// The designer hides this box, but the constructor sets its visibility again in both
        /// branches.
        /// </summary>
        private TextBox tbNoPMUs;

        private IContainer components;

        #endregion

        #region Private Methods

        /// <summary>
        /// Designer layout. The tab order runs from 8 to 13 across the label, name box, buttons and
        /// count box. The designer click handlers attached here are added before the presenter
        /// handlers that OnLoad adds.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnNewProjectCancel = new System.Windows.Forms.Button();
            this.btnNewProjectCreate = new System.Windows.Forms.Button();
            this.tbNewProject = new System.Windows.Forms.TextBox();
            this.lbNewProject = new System.Windows.Forms.Label();
            this.btnPerformanceTest = new System.Windows.Forms.Button();
            this.tbNoPMUs = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnNewProjectCancel
            // 
            this.btnNewProjectCancel.Location = new System.Drawing.Point(282, 50);
            this.btnNewProjectCancel.Name = "btnNewProjectCancel";
            this.btnNewProjectCancel.Size = new System.Drawing.Size(75, 23);
            this.btnNewProjectCancel.TabIndex = 11;
            this.btnNewProjectCancel.Text = "Cancel";
            this.btnNewProjectCancel.UseVisualStyleBackColor = true;
            // 
            // btnNewProjectCreate
            // 
            this.btnNewProjectCreate.Location = new System.Drawing.Point(202, 50);
            this.btnNewProjectCreate.Name = "btnNewProjectCreate";
            this.btnNewProjectCreate.Size = new System.Drawing.Size(75, 23);
            this.btnNewProjectCreate.TabIndex = 10;
            this.btnNewProjectCreate.Text = "&Create";
            this.btnNewProjectCreate.UseVisualStyleBackColor = true;
            this.btnNewProjectCreate.Click += new System.EventHandler(this.btnNewProjectCreate_Click);
            // 
            // tbNewProject
            // 
            this.tbNewProject.Location = new System.Drawing.Point(77, 10);
            this.tbNewProject.Name = "tbNewProject";
            this.tbNewProject.Size = new System.Drawing.Size(280, 20);
            this.tbNewProject.TabIndex = 9;
            // 
            // lbNewProject
            // 
            this.lbNewProject.AutoSize = true;
            this.lbNewProject.Location = new System.Drawing.Point(3, 13);
            this.lbNewProject.Name = "lbNewProject";
            this.lbNewProject.Size = new System.Drawing.Size(68, 13);
            this.lbNewProject.TabIndex = 8;
            this.lbNewProject.Text = "New Project:";
            // 
            // btnPerformanceTest
            // 
            this.btnPerformanceTest.Location = new System.Drawing.Point(7, 49);
            this.btnPerformanceTest.Name = "btnPerformanceTest";
            this.btnPerformanceTest.Size = new System.Drawing.Size(108, 23);
            this.btnPerformanceTest.TabIndex = 12;
            this.btnPerformanceTest.Text = "&Performance Test";
            this.btnPerformanceTest.UseVisualStyleBackColor = true;
            this.btnPerformanceTest.Click += new System.EventHandler(this.btnPerformanceTest_Click);
            // 
            // tbNoPMUs
            // 
            this.tbNoPMUs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.tbNoPMUs.Location = new System.Drawing.Point(122, 51);
            this.tbNoPMUs.Name = "tbNoPMUs";
            this.tbNoPMUs.Size = new System.Drawing.Size(39, 20);
            this.tbNoPMUs.TabIndex = 13;
            this.tbNoPMUs.Visible = false;
            // 
            // NewProjectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbNoPMUs);
            this.Controls.Add(this.btnPerformanceTest);
            this.Controls.Add(this.btnNewProjectCancel);
            this.Controls.Add(this.btnNewProjectCreate);
            this.Controls.Add(this.tbNewProject);
            this.Controls.Add(this.lbNewProject);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NewProjectDialog";
            this.Size = new System.Drawing.Size(365, 79);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
