/*
 * Shows one power swing recognition (PSR) entry and its jobs for editing: PSR flags, a job's input
 * signals, thresholds, events, frequency modes and outputs. ApplicationDetails4PSRsPresenter is
 * injected through the Presenter property and fills the view through the Show* methods; the view's
 * handlers read the controls and send the values back through the presenter's Update*, New* and
 * Delete* methods. Tree events from the CompositeUI event broker come in filtered to the PSR tree,
 * and a selection runs ShowInit before the presenter reloads the page. The ignore_update flag is
 * set while the view is refilled, so control change events fired by the refill return early in the
 * write-back helpers instead of echoing the values back. ShowJobs switches between the PSR-level
 * layout and the job layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.ProjectModule.Types;
using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    [SmartPart]
    public partial class ApplicationDetails4PSRs : UserControl, IApplicationDetails4PSRs
    {
        #region Properties

        /// <summary>
        /// Column indices of dgvThresholds; they must match the order in which the designer adds
        /// Threshold, Value and Active to the grid.
        /// </summary>
        private const int COL4_TYPE_OF_THRESHOLD = 0;
        private const int COL4_THRESHOLD_VALUE = 1;
        private const int COL4_THRESHOLD_ACTIVE = 2;
        /// <summary>
        /// Column indices of dgvModes, matching the designer order Name2, fYN, minimum frequency,
        /// maximum frequency and the hidden refID; reordering the grid columns without changing
        /// these sends values to the wrong fields.
        /// </summary>
        private const int COL4_MODE_NAME = 0;
        private const int COL4_MINF = 2;
        private const int COL4_MAXF = 3;
        private const int COL4_YN = 1;
        private const int COL4_MODES_ID = 4;
        /// <summary>
        /// Column indices of dgvOutputs in designer order: Mode (0), Type (1), Name (2), Archive
        /// (3) and the hidden ID (4).
        /// </summary>
        private const int COL4_OUTPUT_TYPE = 1;
        private const int COL4_OUTPUT_NAME = 2;
        private const int COL4_OUTPUT_ARCHIVE = 3;
        private const int COL4_OUTPUT_REFID = 4;
        private const int COL4_OUTPUT_MODENAME = 0;
        /// <summary>
        /// Row order of dgvThresholds as ShowThreshold appends it; dgvThresholds_CellValueChanged
        /// switches on the same row numbers written as literals.
        /// </summary>
        private const int ROW4_MAGNITUDE_ALARM = 0;
        private const int ROW4_MAGNITUDE_WARNING = 1;
        private const int ROW4_DAMPING_RATIO_ALARM = 2;
        private const int ROW4_DMAPING_RATIO_WARNING = 3;
        /// <summary>
        /// Row order of dgvEventsNew; rows 0 to 2 are mapped to Critical, Distinct and Notified in
        /// dgvEventsNew_CellValueChanged.
        /// </summary>
        private const int ROW4_CRITICAL = 0;
        private const int ROW4_DISTINCT = 1;
        private const int ROW4_NOTIFIED = 2;
        /// <summary>
        /// Same column as COL4_MODES_ID: the hidden refID column that holds the stored id of a mode
        /// row.
        /// </summary>
        private const int COL4_MODES_REFID = 4;
        private const int maxModes = 5;

        /// <summary>
        /// Backing field of Presenter; it is also disposed by the Dispose override of this partial
        /// class.
        /// </summary>
        ApplicationDetails4PSRsPresenter _presenter;

        /// <summary>
        /// The control that SetFocus last focused; SetFocus(null) returns focus to it after the
        /// Show* methods refill the grids.
        /// </summary>
        private Control ctrlFocus;

        /// <summary>
        /// True while the view is being filled by code; the write-back helpers and several change
        /// handlers return early while it is set, so programmatic value changes are not sent back
        /// to the presenter as user edits.
        /// </summary>
        private bool ignore_update;

        /// <summary>
        /// Static, so one lock is shared by every instance of this view; it guards the test-and-set
        /// of ignore_update in OnTreeNodeSelected.
        /// </summary>
        private static object thisLock = new Object();

        /// <summary>
        /// Invariant culture for number formatting and parsing, so a value such as 12.5 is shown
        /// and read as "12.5" whatever the user's locale is.
        /// </summary>
        private static System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// CompositeUI's object builder creates a new presenter for this attribute and assigns it
        /// through the setter.
        /// </summary>
        [CreateNew]
        public ApplicationDetails4PSRsPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                // Gives the presenter its back reference, which it needs to call the Show*
                // methods; a null value throws here.
                _presenter.View = this;

            }
        }
        #endregion

        #region Initialization / Shut down

        public ApplicationDetails4PSRs()
        {
            // Creates all controls and wires the designer event subscriptions, so it has to run
            // before anything touches dgvModes.
            InitializeComponent();
            // Hands dgvModes and its deletion handler to the shared MonoGridDelete helper; the
            // designer code also subscribes the same handler to UserDeletedRow.
            Common.Helper.MonoGridDelete.PassOnUserDeletedRow(this.dgvModes, this.dgvModes_UserDeletedRow);
        }        

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told before base.OnLoad raises Load, so it gets to fill the view
            // first; the Presenter property must have been set by then.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }


        private void ApplicatonDetails_Load(object sender, EventArgs e)
        {

        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Event broker topic raised for a new tree node; the sender's text must equal the PSRs
        /// tree type, so events from other trees are ignored, and e.Data carries the node key
        /// passed to the presenter.
        /// </summary>
        [EventSubscription("ApplicationDetailsTreeNodeNew")]
        public void OnTreeNodeNew(object sender, EventArgs<string> e)
        {
            if (sender.ToString() != Common.Library.TreeTypes.PSRs.ToString()) return;

            // Sets the wait cursor; this handler does not reset it, that is left to a later
            // ResetEggPtr call.
            Cursor = Cursors.WaitCursor;
            _presenter.NewPSR(e.Data.ToString());
        }

        [EventSubscription("ApplicationDetailsTreeNodeDelete")]
        public void OnTreeNodeDelete(object sender, EventArgs<string> e)
        {
            // Same PSR-tree filter as for new nodes; the node key goes to DeletePSR.
            if (sender.ToString() != Common.Library.TreeTypes.PSRs.ToString()) return;

            Cursor = Cursors.WaitCursor;
           _presenter.DeletePSR(e.Data.ToString());
        }

        [EventSubscription("ApplicationDetailsTreeNodeDuplicate")]
        public void OnTreeNodeDuplicate(object sender, EventArgs<string> e)
        {
            // Only the PSR tree's duplicate command is handled; the root check below compares by
            // substring, so any key containing NodeTree.ROOT is skipped.
            if (sender.ToString() != Common.Library.TreeTypes.PSRs.ToString()) return;

            // Do not duplicate the root node
            if (e.Data.ToString().IndexOf(NodeTree.ROOT) >= 0) return;

            Cursor = Cursors.WaitCursor;
            _presenter.DuplicatePSR(e.Data.ToString());
        }

        [EventSubscription("ApplicationDetailsTreeNodeSelected")]
        public void OnTreeNodeSelected(object sender, EventArgs<string> e)
        {
            // Selection events from other trees leave this view untouched.
            if (sender.ToString() != Common.Library.TreeTypes.PSRs.ToString()) return;

            try
            {
                // The lock is reentrant on the same thread, so a nested selection raised while the
                // presenter reloads the page gets in, sees ignore_update set and returns without
                // reloading again.
                lock (thisLock)
                {
                    // An early return here also skips ResetEggPtr at the end of the method.
                    if (ignore_update == true) return;
                    ignore_update = true;
                
                    // Resets the layout to the PSR level first; the presenter's reload then
                    // reveals the job controls it needs through ShowJobs and the Show* methods.
                    ShowInit(Common.Library.TreeTypes.PSRs);

                    // Every control change raised while the presenter fills the view happens with
                    // ignore_update set, so the write-back helpers ignore it.
                    _presenter.UpdateAfterTVSelect(e.Data.ToString());

                    ignore_update = false; 
                }                
            }
            catch (Exception exc) 
            {
                // The message and stack trace are shown to the user, then the exception is
                // rethrown so the caller still sees it; ResetEggPtr is not reached on this path.
                ErrorInfoHandler.Show(exc.Message + exc.StackTrace.ToString()," UpdateAfterTVSelect (PSR) ");
                throw;
            }

            // Restores the normal cursor that the tree command handlers and EggPtr leave as a wait
            // cursor.
            ResetEggPtr();

        }
      
        #endregion

        #region IApplicationDetails4PSRs Members

        public void EggPtr()
        {
            // Interface member that shows the wait cursor over this control until ResetEggPtr is
            // called.
            this.Cursor = Cursors.WaitCursor;
        }

        public void ResetEggPtr()
        {
            this.Cursor = Cursors.Default;
        }
       
        public void ShowName_4_ALL_PSR(string name)
        {
            // Setting the text raises tbName_4_ALL_PSR_TextChanged, which colours an empty name as
            // an error.
            this.tbName_4_ALL_PSR.Text = name;
        }

        public void ShowInit(Common.Library.TreeTypes tt)
        {
            // The view stays hidden for the AppSNMP and Appl tree types and is shown for every
            // other type.
            this.Visible = false;

            if (tt == Common.Library.TreeTypes.AppSNMP) return;
            if (tt == Common.Library.TreeTypes.Appl) return;

            this.Visible = true;

            // ShowJobs(false, true) hides every job control and enables the name-for-all box; the
            // lines below then hide the PSR name and checkboxes that ShowJobs made visible,
            // leaving the name-for-all row as the editable part.
            this.ShowJobs(false, true);
            this.TBnamePSR.Visible = false;
            this.LNamePSR.Visible = false;
            this.cbPSRaktiv.Visible = false;
            this.cbJobActive.Visible = false;
            this.cbISD4Job.Visible = false;
            this.cbISD4PSR.Visible = false;

        }

        public void ShowAttr4PSR(string Name, bool isActive, bool isUsingISD, string psrID)
        {
            // clear all subdatagrids
            this.dgvInput.Rows.Clear();
            // All five grids are cleared so that rows of a previously shown job do not stay on a
            // PSR page.
            this.dgvModes.Rows.Clear();
            this.dgvOutputs.Rows.Clear();
            this.dgvThresholds.Rows.Clear();
            this.dgvEventsNew.Rows.Clear();

            this.TBnamePSR.Text = Name;
            // Assigning Checked raises CheckedChanged when the value changes, which calls
            // UpdatePSR_related_DATA; only ignore_update being set keeps these assignments from
            // being written back.
            this.cbISD4PSR.Checked = isUsingISD;
            this.cbPSRaktiv.Checked = isActive;
            this.Visible = true;

        }

        public void ShowAttr4Job(string Name, bool isUsingISD, bool isActive, string jobID, PDP_CONFIG.tPSRJobMode jobMode, int SDSnoSamples, int PSMnoSamples, int repRate, float nominal4Magnitude, string NameOfOuput, bool OutputArchive)
        {
            // clear all subdatagrids
            this.dgvThresholds.Rows.Clear();
            // Only these two grids are cleared here because ShowThreshold and ShowEvent always
            // append rows; the input, mode and output grids clear themselves when their first row
            // is shown.
            this.dgvEventsNew.Rows.Clear();     

            this.TBnameJob.Text = Name;

            this.cbJobActive.Checked = isActive;
            this.cbISD4Job.Checked = isUsingISD;

            // Any mode other than ActivePower is shown as phase angle, where the third input
            // column holds a second voltage instead of a current.
            if (jobMode == PDP_CONFIG.tPSRJobMode.ActivePower)
            {
                // Setting one radio button unchecks the other in panelRow2, so both CheckedChanged
                // handlers run and both call UpdateJOB_related_DATA unless ignore_update is set.
                this.Current.HeaderText = "Current";
                this.radioBtnActivePower.Checked = true;
            }
            else
            {
                this.radioBtnPhaseAngle.Checked = true;
                // The third input column is relabelled for the two-voltage layout, matching what
                // radioBtnPhaseAngle_CheckedChanged does when the user switches modes.
                this.Current.HeaderText = "Voltage 2";
            }

            this.noOfSamplesModes.Text = PSMnoSamples.ToString(m_Ci);
            this.repRateModes.Text = repRate.ToString(m_Ci);
            // Written with the invariant culture so that tbNominal_TextChanged and
            // UpdateJOB_related_DATA, which parse with the same culture, read the value back
            // unchanged; for example 12.5f becomes "12.5".
            this.tbNominal.Text = nominal4Magnitude.ToString(m_Ci);
            this.tbNameOfOutputSignal.Text = NameOfOuput;
            this.cbOutputArchive.Checked = OutputArchive;

            // Restores focus to the control focused last, since filling the controls can move it.
            this.SetFocus(null);

        }

        public void ShowJobs(bool jobs, bool TopPage)
        {
            // The PSR row is always made visible here; ShowInit hides it again straight after
            // calling this method.
            this.TBnamePSR.Visible = true;
            this.LNamePSR.Visible = true;
            this.cbPSRaktiv.Visible = true;
            this.cbJobActive.Visible = true;
            this.cbISD4Job.Visible = true;
            this.cbISD4PSR.Visible = true;

            // With jobs true the job page is shown: input, mode, output, threshold and event grids
            // together with the job name, mode and output fields; with jobs false all of them are
            // hidden.
            this.dgvInput.Visible = jobs;
            this.dgvModes.Visible = jobs;
            this.label3.Visible = jobs;
            this.tbNameOfOutputSignal.Visible = jobs;
            this.cbOutputArchive.Visible = jobs;
            this.dgvOutputs.Visible = jobs;
            this.dgvThresholds.Visible = jobs;
            this.dgvEventsNew.Visible = jobs;

            this.tbNominal.Visible = jobs;
            this.TBnameJob.Visible = jobs;
            this.radioBtnActivePower.Visible = jobs;
            this.radioBtnPhaseAngle.Visible = jobs;
            this.cbISD4Job.Visible = jobs;
            this.cbJobActive.Visible = jobs;
            this.TBnameJob.Visible = jobs;
            this.lblInputs.Visible = jobs;
            this.cbOnePhase.Visible = jobs;
            this.lblJobMode.Visible = jobs;
            this.lblJobName.Visible = jobs;
            this.lblModes.Visible = jobs;
            // The number-of-samples and rep-rate controls stay hidden in both layouts;
            // UpdateJOB_related_DATA still reads their text.
            this.lblNoOfSamples2.Visible = false;
            this.lblOutputs.Visible = jobs;
            this.lblRepRate.Visible = false;
            this.lblThreholds.Visible = jobs;

            this.noOfSamplesModes.Visible = false;
            this.repRateModes.Visible = false; 

            this.TBnamePSR.Enabled = 
                (jobs == true) ? false : true;   // this TB is readonly in jobMode

            // The name-for-all box is editable only on the top page; for example ShowJobs(true,
            // false) shows the job page with both the name-for-all box and the PSR name disabled.
            this.tbName_4_ALL_PSR.Enabled = (TopPage == true) ? true : false;

            this.cbPSRaktiv.Enabled = 
                (jobs == true) ? false : true;

            this.cbISD4PSR.Enabled = 
                (jobs == true) ? false : true; 

            this.SetFocus(null);
        }

        public void ShowOutput (
            int r, 
            string type, 
            string name, 
            bool archive, 
            string id,
            string modename)
        {
            // Row 0 starts a new list. A row is appended whenever the grid has at most r+1 rows,
            // and r is replaced by the index of the appended row, so calls with r = 0, 1, 2
            // produce rows 0, 1, 2; an existing row r is overwritten only when at least r+2 rows
            // exist.
            if( r == 0 ) this.dgvOutputs.Rows.Clear();
            int rMax = this.dgvOutputs.Rows.Count;
            if ( rMax <= r+1 ) r = this.dgvOutputs.Rows.Add();

            this.dgvOutputs.Rows[r].Cells[COL4_OUTPUT_NAME].Value =
                name;
            if (type != null)
            {
                // The enum names in the type text are replaced by display text; Replace works on
                // substrings, so the name is also replaced where it appears inside a longer type
                // string.
                type = type.Replace(PDP_CONFIG.tPSRPhysType.PSRPHYS_VPHASE.ToString(), "Damping Ratio");
                type = type.Replace(PDP_CONFIG.tPSRPhysType.PSRPHYS_EXPOSURE.ToString(), "Degree of Exposure");
            }
            this.dgvOutputs.Rows[r].Cells[COL4_OUTPUT_TYPE].Value = type;
            this.dgvOutputs.Rows[r].Cells[COL4_OUTPUT_ARCHIVE].Value = archive;
            this.dgvOutputs.Rows[r].Cells[COL4_OUTPUT_REFID].Value = id;
            this.dgvOutputs.Rows[r].Cells[COL4_OUTPUT_MODENAME].Value = modename;

            // Grey marks the columns filled by the presenter; Type and Mode are read-only in the
            // designer, while Name and Archive are edited and sent back through
            // dgvOutputs_CellValueChanged.
            this.dgvOutputs.Rows[r].Cells[COL4_OUTPUT_TYPE].
                Style.BackColor = System.Drawing.Color.LightGray;
            this.dgvOutputs.Rows[r].Cells[COL4_OUTPUT_MODENAME].
                Style.BackColor = System.Drawing.Color.LightGray;

            this.SetFocus(null);

        }

        public void ShowMode(
            int r,
            float minf,
            float maxf,
            string id,
            string name)
        {
            // Rows.Count includes the user's new-row placeholder, so after Clear it is 1 and row 0
            // is added in front of the placeholder; each following r then adds one row in the same
            // way.
            if (r == 0) this.dgvModes.Rows.Clear();
            int rMax = this.dgvModes.Rows.Count;
            if (rMax <= r + 1) r = this.dgvModes.Rows.Add();


            // float.MinValue and float.MaxValue stand for no lower or upper bound and are shown as
            // empty cells; for example minf 0.1 and maxf float.MaxValue show "0.1" and an empty
            // maximum.
            this.dgvModes.Rows[r].Cells[COL4_MINF].Value =
                (minf == float.MinValue) ? null : minf.ToString(m_Ci);

            this.dgvModes.Rows[r].Cells[COL4_MAXF].Value =
                (maxf == float.MaxValue) ? null : maxf.ToString(m_Ci);

            // The frequency band box is unticked only when neither bound is set; in that case both
            // frequency cells also become read-only and grey, otherwise they stay editable and
            // white.
            this.dgvModes.Rows[r].Cells[COL4_YN].Value =
                (minf == float.MinValue && maxf == float.MaxValue) ? false : true;

            this.dgvModes.Rows[r].Cells[COL4_MINF].ReadOnly =
                (minf == float.MinValue && maxf == float.MaxValue) ? true : false;

            this.dgvModes.Rows[r].Cells[COL4_MAXF].ReadOnly =
                (minf == float.MinValue && maxf == float.MaxValue) ? true : false;

            this.dgvModes.Rows[r].Cells[COL4_MINF].Style.BackColor =
                (minf == float.MinValue && maxf == float.MaxValue) ? System.Drawing.Color.LightGray : System.Drawing.Color.White;

            this.dgvModes.Rows[r].Cells[COL4_MAXF].Style.BackColor =
                (minf == float.MinValue && maxf == float.MaxValue) ? System.Drawing.Color.LightGray : System.Drawing.Color.White;

            // The name is written last: while the name cell is still empty,
            // dgvModes_CellValueChanged returns early for the cells written before it, and once
            // the name is set the row already has its id, so the change goes to ModeUpdate rather
            // than NewMODE.
            this.dgvModes.Rows[r].Cells[COL4_MODES_ID].Value = id;
            this.dgvModes.Rows[r].Cells[COL4_MODE_NAME].Value = name;

            this.SetFocus(null);

        }


        public void ShowInputinRowColumn(
            int r,
            int c,
            string sInput,
            string Voltage,
            string VoltageOrCurrent,
            PDP_CONFIG.tPSRJobMode Mode,
            string refID,
            bool only_1_phase_flag)
        {
            // Setting the check state raises cbOnePhase_CheckStateChanged, which limits or
            // enlarges the presenter's input list unless ignore_update is set; any row above 0
            // forces the box off, since a second row means more than one phase.
            this.cbOnePhase.Checked = only_1_phase_flag;
            if (r > 0) this.cbOnePhase.CheckState = CheckState.Unchecked;  // turn off , for extending the list , allow more than one phase

            // Only the first cell of row 0 starts a new list, so a second call for column 2 of row
            // 0 fills the same row.
            if (r == 0 && c == 1 )
                this.dgvInput.Rows.Clear();
            int rMax = this.dgvInput.Rows.Count;
            // Unlike ShowOutput, a row is appended only when row r does not exist yet; for example
            // r = 0 after a clear adds row 0, and a second call with r = 0 reuses it.
            if (rMax < r + 1) r = this.dgvInput.Rows.Add();

            // Leave InputName in Col#0 unchanged, it shoul be grey in color
            if (sInput != null)
            {
                this.dgvInput.Rows[r].Cells[0].Value = sInput;
                this.dgvInput.Rows[r].Cells[0].
                    Style.BackColor = System.Drawing.Color.LightGray;
            }

            if (Voltage != null)
            {
                // A blank voltage is shown with the error colour; a non-blank one gets the normal
                // window colour.
                this.dgvInput.Rows[r].Cells[1].Value = Voltage;
                this.dgvInput.Rows[r].Cells[1].
                    Style.BackColor = System.Drawing.SystemColors.Window;
                if (Voltage.Trim() == "")
                {
                    this.dgvInput.Rows[r].Cells[1].
                        Style.BackColor = EColors.error;
                }
            }

            if (VoltageOrCurrent != null)
            {
                this.dgvInput.Rows[r].Cells[2].Value = VoltageOrCurrent;
                this.dgvInput.Rows[r].Cells[2].
                    Style.BackColor = System.Drawing.SystemColors.Window;
                // Giving the second column also resets the first column's colour when it has a
                // value; the check further down marks it as an error again if that value is blank.
                if (this.dgvInput.Rows[r].Cells[1].Value == null)
                {
                    this.dgvInput.Rows[r].Cells[1].
                        Style.BackColor = EColors.error;
                }
                else
                {
                    this.dgvInput.Rows[r].Cells[1].
                       Style.BackColor = System.Drawing.SystemColors.Window;
                }

                // The second column is checked against the job mode: blank is an error, in
                // ActivePower mode it must pass IsValidCurrent, in any other mode IsValidVoltage.
                if (VoltageOrCurrent.Trim() == "")
                {
                    this.dgvInput.Rows[r].Cells[2].
                        Style.BackColor = EColors.error;
                }
                else if (Mode == PDP_CONFIG.tPSRJobMode.ActivePower)
                {
                    if (!this._presenter.IsValidCurrent(VoltageOrCurrent))
                    {
                        this.dgvInput.Rows[r].Cells[2].
                            Style.BackColor = EColors.error;
                    }
                }
                else 
                {
                    if (!this._presenter.IsValidVoltage(VoltageOrCurrent))
                    {
                        this.dgvInput.Rows[r].Cells[2].
                            Style.BackColor = EColors.error;
                    }
                }

            }


            // Plausibilisierung

            if (this.dgvInput.Rows[r].Cells[2].Value != null)
            {
                // A filled second column needs a non-blank first column; for example Voltage ""
                // with a valid current ends with the first cell in the error colour.
                if(this.dgvInput.Rows[r].Cells[1].Value == null)
                {                  
                    this.dgvInput.Rows[r].Cells[1].
                        Style.BackColor = EColors.error;
                }
                else if (string.IsNullOrEmpty(this.dgvInput.Rows[r].Cells[1].Value.ToString().Trim()))
                {
                    this.dgvInput.Rows[r].Cells[1].
                     Style.BackColor = EColors.error;
                }
            }

            // The reverse case: a first column with a value and no second column marks the second
            // cell as an error.
            if (this.dgvInput.Rows[r].Cells[1].Value != null
                 && this.dgvInput.Rows[r].Cells[2].Value == null)
            {
                this.dgvInput.Rows[r].Cells[2].
                     Style.BackColor = EColors.error;
            }


        }

        public void ShowThreshold(string what, float value, bool isActive)
        {
            // Rows are appended in call order, so the presenter must show the thresholds in the
            // order given by the ROW4 constants, because dgvThresholds_CellValueChanged picks the
            // physical type and alarm flag from the row index.
            int r = this.dgvThresholds.Rows.Add();
            this.dgvThresholds.Rows[r].Cells[COL4_TYPE_OF_THRESHOLD].Value = what;
            this.dgvThresholds.Rows[r].Cells[COL4_TYPE_OF_THRESHOLD].
                Style.BackColor = System.Drawing.Color.LightGray;

            // The value is formatted with the invariant culture to match the parse in
            // dgvThresholds_CellValueChanged.
            this.dgvThresholds.Rows[r].Cells[COL4_THRESHOLD_VALUE].
                Value = value.ToString(m_Ci);
            this.dgvThresholds.Rows[r].Cells[COL4_THRESHOLD_VALUE].
                ReadOnly = false;

            // Active is written last, so the change handler returns early for the first two cells
            // while the Active cell is still null, and sends the row once this cell is set and
            // ignore_update is not set.
            this.dgvThresholds.Rows[r].Cells[COL4_THRESHOLD_ACTIVE].Value = isActive;
        }

        public void ShowEvent(PDP_CONFIG.tPSEventType eventType, bool isActive)
        {
            // Events are appended in call order; the Tab handling expects at least three rows, and
            // the change handler maps rows 0, 1 and 2 to critical, distinct and notified.
            int r = this.dgvEventsNew.Rows.Add();
            // The first cell shows the enum name of the event; the change handler ignores this
            // text and maps the row index instead.
            this.dgvEventsNew.Rows[r].Cells[0].Value = eventType.ToString();
            this.dgvEventsNew.Rows[r].Cells[0].ReadOnly = true;
            this.dgvEventsNew.Rows[r].Cells[0].Style.BackColor = System.Drawing.Color.LightGray;

            // The Active cell is written after the name, so the change handler only reaches the
            // update call once both are set.
            this.dgvEventsNew.Rows[r].Cells[1].Value = isActive;            
        }

        #endregion

        #region dgv/dd etc

        private void dgvInput_DragDrop(object sender, DragEventArgs e)
        {
            // The drag data must be the selected item collection of a ListView whose items carry
            // ListViewItemTagData in their Tag; only the first selected item is used.
            ListView.SelectedListViewItemCollection SelectedListViewItemCollection = (ListView.SelectedListViewItemCollection)e.Data.GetData(
                typeof(ListView.SelectedListViewItemCollection));
            // The drop position comes in screen coordinates and is converted to grid coordinates
            // before the hit test.
            Point clientPoint = this.dgvInput.PointToClient(new Point(e.X, e.Y));

            int rowIndex = this.dgvInput.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
            int columnIndex = this.dgvInput.HitTest(clientPoint.X, clientPoint.Y).ColumnIndex;
            PDP_CONFIG.tSignalType sTyp = new PDP_CONFIG.tSignalType();

            // A drop on the second row first asks the presenter to grow the input list to three
            // phases, whichever column is hit.
            if (rowIndex == 1) _presenter.Enlarge_this_INPUT_2_3_Phases(); 


            if (rowIndex > -1 & columnIndex >0) // erste Spalte nicht , Index 0 im Gegensatz zu RCU-Sicht ( dort 1...)
            {

                // TreeView MeasUnit info
                ListViewItemTagData objData = (ListViewItemTagData)SelectedListViewItemCollection[0].Tag;

                string objName = this._presenter.GetNameOfMeasurement(objData.MeasurementId);


                // Column 1 takes only voltage measurements, and the cell shows the measurement's
                // name before the presenter records its id.
                if (columnIndex == 1)
                {
                    if (ApplicationDetails4PSRsPresenter.AllowDragAndDropVoltage(objData.UnitId))
                    {
                        this.dgvInput.Rows[rowIndex].Cells[columnIndex].Value = objName;

                        sTyp = PDP_CONFIG.tSignalType.PSSTYPE_VOLTAGE;

                        _presenter.UpdateInput(sTyp, columnIndex, rowIndex, objData.MeasurementId);

                    }
                }
                else if (columnIndex == 2)
                {
                    // Column 2 takes a second voltage in phase angle mode and a current otherwise;
                    // a signal of the wrong kind is dropped without any change.
                    if (this.radioBtnPhaseAngle.Checked == true)
                    {
                        if (ApplicationDetails4PSRsPresenter.AllowDragAndDropVoltage(objData.UnitId))
                        {
                            this.dgvInput.Rows[rowIndex].Cells[columnIndex].Value = objName;

                            sTyp = PDP_CONFIG.tSignalType.PSSTYPE_VOLTAGE;
                            _presenter.UpdateInput(sTyp, columnIndex, rowIndex, objData.MeasurementId);

                        }
                    }
                    else if (ApplicationDetails4PSRsPresenter.AllowDragAndDropCurrent(objData.UnitId))
                    {
                        sTyp = PDP_CONFIG.tSignalType.PSSTYPE_CURRENT;
                        this.dgvInput.Rows[rowIndex].Cells[columnIndex].Value = objName;

                        _presenter.UpdateInput(sTyp, columnIndex, rowIndex, objData.MeasurementId);
                    }
                }
            }
        }

        private void dgvInput_DragEnter(object sender, DragEventArgs e)
        {

        }

        /// <summary>
        /// Every job field is read and sent in one call, so a change to any single job control also
        /// resends all other job values.
        /// </summary>
        private void UpdateJOB_related_DATA()
        {
            if (ignore_update == true) return;

            bool isActive = this.cbJobActive.Checked;
            float fFromTb = 0;
            // An unparsable nominal value is sent as 0, which tbNominal_TextChanged already shows
            // with the error colour.
            if( !float.TryParse(this.tbNominal.Text, System.Globalization.NumberStyles.Any, m_Ci, out fFromTb) )
            {
                fFromTb = 0;
            }
            // Mode follows the phase angle radio button only: checked means PhaseAngle, anything
            // else ActivePower.
            PDP_CONFIG.tPSRJobMode mode = this.radioBtnPhaseAngle.Checked == true ? 
                PDP_CONFIG.tPSRJobMode.PhaseAngle: PDP_CONFIG.tPSRJobMode.ActivePower;

            string Name = this.TBnameJob.Text;
            bool isISD = this.cbISD4Job.Checked;
            int iRepRate = 0;
            // The rep rate and sample count come from the hidden controls; the rep rate is parsed
            // with the current culture and 0 is sent when parsing fails.
            if( !int.TryParse(this.repRateModes.Text, out iRepRate) )
            {
                iRepRate = 0;
            }
            int iNoOfSamples = 0;
            // The masked box holds up to four digits; an empty or unparsable text gives 0.
            Int32.TryParse(this.noOfSamplesModes.Text, out iNoOfSamples);
            string outputName = this.tbNameOfOutputSignal.Text;
            bool archive = this.cbOutputArchive.Checked;

            this._presenter.Update_JOB_related_Data(
                isActive, 
                isISD, 
                mode, 
                fFromTb,
                Name, 
                iRepRate,
                iNoOfSamples,
                outputName,
                archive
                );
        }

        private void Enlarge_this_INPUT_2_3_Phases()
        {
            // The presenter is only told to expand the inputs when the change comes from the user
            // and not from a refill.
            if (ignore_update == true) return;
            this._presenter.Enlarge_this_INPUT_2_3_Phases();
        }


        private void Limit_this_INPUT_2_1_Phase()
        {   
            if (ignore_update == true) return;
            this._presenter.Limit_this_INPUT_2_1_Phase();
        }

        private void UpdateJOB_related_DATA4_Thresholds(string what, bool isActive, float value, bool Alarm)
        {
            // Shared by thresholds and events; the Alarm argument is true for the alarm rows and
            // false for warning rows and events.
            if (ignore_update == true) return;
            this._presenter.Update_JOB_related_Data_4_Threholds( what, isActive, value, Alarm);
        }

        private void UpdateSpectralDataSets(int row, int col, float value)
        {
            if ( ignore_update == true ) return;
            this._presenter.UpdateSpectralDataSets( row, col, value );
        }


        private void UpdatePSR_related_DATA()
        {
            // Sends the PSR name with its active and ISD flags whenever one of the PSR controls
            // changes, unless a refill is running.
            if (ignore_update == true) return;

            String s = TBnamePSR.Text;
            bool isActive = this.cbPSRaktiv.Checked;
            bool isISD = this.cbISD4PSR.Checked;
            this._presenter.Update_PSR_related_Data(s, isActive, isISD);
        }


        #endregion


        private void dgvModes_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int r0 = e.RowCount;
            const int maxModes = 5;
            int r = dgvModes.Rows.Count;


            if (r > maxModes + 1)
            {
                string.Format(m_Ci, "Allowed {00} , you have {00} ", maxModes, r);
            }

        }
        private void dgvModes_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Rows.Count includes the new placeholder row, so with maxModes 5 the count reaches 6
            // as soon as the fifth mode row is started, and adding is switched off, which keeps
            // the user at five mode rows; it is switched back on when a mode is deleted.
            DataGridViewRow row = e.Row;
            const int maxModes = 5;

            if (dgvModes.Rows.Count >= (maxModes + 1))
            {
                // Mono raises UserAddedRow while the current cell is still moving into the new row,
                // which it then selects: the new row is taken away once that move has ended.
                BeginInvoke((MethodInvoker)delegate { dgvModes.AllowUserToAddRows = false; });
            }
        }



        private void dgvModes_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            const int maxModes = 5;

            // Rows at or past index 5 are not handled; clicks on headers, empty cells and rows
            // without a name are ignored as well.
            if (e.RowIndex >= maxModes) return;

            if (ignore_update == true) return;
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex < 0) return;
            if (this.dgvModes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null) return;
            string sValue = this.dgvModes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

            string id = this.dgvModes.Rows[e.RowIndex].Cells[COL4_MODE_NAME].Value != null ?
                this.dgvModes.Rows[e.RowIndex].Cells[COL4_MODE_NAME].Value.ToString() : null;
            if (id == null) return;

            if (e.ColumnIndex == COL4_YN)
            {
                bool oldVal = false;
                // Clicking the band column flips the stored value; the new value raises
                // dgvModes_CellValueChanged, which updates the frequency cells and sends the
                // change to the presenter.
                oldVal = bool.Parse(this.dgvModes.Rows[e.RowIndex].Cells[COL4_YN].Value.ToString());

                this.dgvModes.Rows[e.RowIndex].Cells[COL4_YN].Value = !oldVal;

            }

        }

        private void dgvModes_SelectionChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            // SelectedRows lists only rows that are selected as a whole, so selecting single cells
            // does not reach the presenter.
            if (dgv.SelectedRows.Count <= 0) return;

            int cntr = 0;
            // The flag is set while the presenter reacts to the selection, so rows and fields it
            // refills are not written back.
            ignore_update = true;
            foreach (DataGridViewRow row in dgv.SelectedRows)
            {
                if (row.Cells[COL4_MODES_ID].Value == null)
                {
                    // A row without a stored id, such as the placeholder row, is reported as null
                    // and does not advance the counter.
                    _presenter.UpdateAfterModeSelect(cntr, null);

                }
                else
                {
                    modeID = row.Cells[COL4_MODES_ID].Value.ToString();
                    // The counter returned by the presenter is passed on to the next selected row,
                    // so all rows of one selection share a running count.
                    cntr = _presenter.UpdateAfterModeSelect(cntr, row.Cells[COL4_MODES_ID].Value.ToString());
                }
            }
            ignore_update = false;
        }

        /// <summary>
        /// The id of the most recent selected row that has one, set in dgvModes_SelectionChanged.
        /// </summary>
        string modeID;



        private void dgvModes_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Adding rows is switched back on because dgvModes_UserAddedRow switches it off at the
            // mode limit.
            this.dgvModes.AllowUserToAddRows = true;

            // A row without a mode id was never stored, so there is nothing to delete (Mono reports
            // the new row it drops when the grid is cleared).
            if (e.Row.Cells[COL4_MODES_ID].Value == null) return;
            _presenter.DeleteMODE(e.Row.Cells[COL4_MODES_ID].Value.ToString(), true);

        }

        private void dgvInput_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Caps the input grid at three rows, and at one row while the one-phase box is
            // checked; Rows.Count at this point includes the new placeholder row.
            this.dgvInput.AllowUserToAddRows = true;

            if (this.dgvInput.Rows.Count >= 3)
            {
                this.dgvInput.AllowUserToAddRows = false;
                return;
            }

            if ((this.cbOnePhase.CheckState == CheckState.Checked) && (this.dgvInput.Rows.Count >= 1))
            {
                this.dgvInput.AllowUserToAddRows = false;
            }

        }

        private void SetFocus(Control myControl)
        {
            // A null argument means restore the control focused last; with none recorded, nothing
            // happens.
            if (myControl == null)
            {
                if (this.ctrlFocus != null) myControl = ctrlFocus;
                else return;
            }

            myControl.Focus();
            // The control is recorded as the one to return to, whatever Focus returned.
            ctrlFocus = myControl;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The base handling runs first and its result is returned for every key that is not
            // rerouted below.
            bool res = base.ProcessCmdKey(ref msg, keyData);

            switch (keyData)
            {
                case Keys.Tab:
                // Keys.LButton | Keys.Back has the same value as Keys.Tab, so this case is
                // Shift+Tab.
                case Keys.LButton | Keys.Back | Keys.Shift:

                    {
                        #region TAB
                        // Tab order across the job page: output archive box, nominal box,
                        // threshold row 0 value, then from the last threshold's Active cell to
                        // event row 0, from event row 2 to the one-phase box, then mode row 0,
                        // from the last mode row's maximum frequency to output row 0, and from the
                        // last output row's archive cell to the job name; the first check that
                        // matches wins.
                        if (keyData == Keys.Tab)
                        {

                            if (this.cbOutputArchive.Focused)
                            {
                                SetFocus(tbNominal);
                                return true;
                            }

                            if (this.tbNominal.Focused)
                            {
                                SetFocus(this.dgvThresholds);
                                foreach (DataGridViewCell cell in this.dgvThresholds.SelectedCells)
                                    cell.Selected = false;
                                // Assumes the thresholds grid has rows; the check below also needs
                                // at least four rows and the events grid at least three, as
                                // ShowThreshold and ShowEvent fill them.
                                this.dgvThresholds.Rows[0].Cells[1].Selected = true;

                                this.dgvThresholds.CurrentCell = this.dgvThresholds.Rows[0].Cells[1];

                                return true;

                            }

                            if (dgvThresholds.Focused == true && dgvThresholds.CurrentCell == dgvThresholds.Rows[3].Cells[2])
                            {
                                SetFocus(this.dgvEventsNew);

                                this.dgvThresholds.CurrentCell = null;
                                foreach (DataGridViewCell cell in this.dgvEventsNew.SelectedCells)
                                    cell.Selected = false;
                                this.dgvEventsNew.Rows[0].Cells[1].Selected = true;

                                this.dgvEventsNew.CurrentCell = this.dgvEventsNew.Rows[0].Cells[1];

                                return true;

                            }

                            if (this.dgvEventsNew.Focused == true && this.dgvEventsNew.CurrentCell == this.dgvEventsNew.Rows[2].Cells[1])
                            {
                                SetFocus(this.cbOnePhase);
                                this.dgvEventsNew.CurrentCell = null;
                                return true;
                            }


                            if (this.cbOnePhase.Focused)
                            {
                                SetFocus(this.dgvModes);

                                foreach (DataGridViewCell cell in this.dgvModes.SelectedCells)
                                    cell.Selected = false;
                                this.dgvModes.Rows[0].Cells[0].Selected = true;

                                this.dgvModes.CurrentCell = this.dgvModes.Rows[0].Cells[0];

                                return true;
                            }

                            // Rows.Count - 1 is the last row of the modes grid, which is the new
                            // placeholder row while adding is allowed.
                            if (this.dgvModes.Focused == true && this.dgvModes.CurrentCell == this.dgvModes.Rows[this.dgvModes.Rows.Count - 1].Cells[3])
                            {
                                SetFocus(this.dgvOutputs);

                                foreach (DataGridViewCell cell in this.dgvOutputs.SelectedCells)
                                    cell.Selected = false;
                                this.dgvOutputs.Rows[0].Cells[0].Selected = true;

                                this.dgvOutputs.CurrentCell = this.dgvOutputs.Rows[0].Cells[0];

                                this.dgvModes.CurrentCell = null;

                                return true;

                            }

                            if (this.dgvOutputs.Focused == true && this.dgvOutputs.CurrentCell == this.dgvOutputs.Rows[this.dgvOutputs.Rows.Count - 1].Cells[3])
                            {
                                // This step does not return true, so the base result is returned
                                // after focus has moved to the job name.
                                SetFocus(this.TBnameJob);
                            }
                        }
                        #endregion TAB
                        #region SHIFT-TAB
                        else if (keyData == (Keys.LButton | Keys.Back | Keys.Shift))
                        {

                            // Shift+Tab walks part of the same order backwards; it leaves the
                            // modes grid only from the first row's band cell, column 1.
                            if (this.tbNominal.Focused == true)
                            {
                                SetFocus(this.cbOutputArchive);
                                return true;
                            }

                            if ((this.dgvThresholds.Focused == true) && (this.dgvThresholds.CurrentCell == this.dgvThresholds.Rows[0].Cells[1]))
                            {

                                SetFocus(tbNominal);
                                this.dgvThresholds.CurrentCell = null;
                                return true;
                            }

                            if ((this.dgvEventsNew.Focused == true) && (this.dgvEventsNew.CurrentCell == this.dgvEventsNew.Rows[0].Cells[1]))
                            {
                                SetFocus(this.dgvThresholds);

                                foreach (DataGridViewCell cell in this.dgvThresholds.SelectedCells)
                                    cell.Selected = false;
                                this.dgvThresholds.Rows[0].Cells[1].Selected = true;

                                this.dgvThresholds.CurrentCell = this.dgvThresholds.Rows[0].Cells[1];

                                this.dgvEventsNew.CurrentCell = null;

                                return true;

                            }

                            if (this.cbOnePhase.Focused == true)
                            {
                                SetFocus(this.dgvEventsNew);

                                foreach (DataGridViewCell cell in this.dgvEventsNew.SelectedCells)
                                    cell.Selected = false;
                                this.dgvEventsNew.Rows[0].Cells[1].Selected = true;

                                this.dgvEventsNew.CurrentCell = this.dgvEventsNew.Rows[0].Cells[1];


                                return true;
                            }

                            if ((this.dgvModes.Focused == true) && (this.dgvModes.CurrentCell == this.dgvModes.Rows[0].Cells[1]))
                            {
                                SetFocus(this.cbOnePhase);

                                this.dgvModes.CurrentCell = null;

                                return true;
                            }


                        }
                        #endregion SHIFT-TAB

                        return res;
                    }




                default:
                    {
                        return res;
                    }
            }
        }

        private void dgvInput_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Allows adding inputs again after a row was removed.
            this.dgvInput.AllowUserToAddRows = true;
        }

        private void rbUpSampling_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdatePSR_related_DATA();
        }

        private void rbDownSampling_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdatePSR_related_DATA();
        }

        private void rbServerDefined_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdatePSR_related_DATA();
        }

        /// <summary>
        /// The PSR active and ISD boxes are written back at once, while the PSR name is written
        /// when its box loses focus.
        /// </summary>
        private void cbPSRaktiv_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdatePSR_related_DATA();
        }

        private void cbISD4PSR_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdatePSR_related_DATA();
        }

        private void tbPSRTimeOut_Leave(object sender, EventArgs e)
        {
            this.UpdatePSR_related_DATA();
        }

        private void TBnamePSR_Leave(object sender, EventArgs e)
        {
            // The PSR name is sent on leaving the box, not per keystroke; TBnamePSR_TextChanged
            // only colours it.
            this.UpdatePSR_related_DATA();
        }

        private void TBnameJob_Leave(object sender, EventArgs e)
        {
            // The job name is sent on leaving the box with all other job fields.
            this.UpdateJOB_related_DATA();
        }

        private void radioBtnActivePower_CheckedChanged(object sender, EventArgs e)
        {
            UpdateJOB_related_DATA();
        }

        private void radioBtnPhaseAngle_CheckedChanged(object sender, EventArgs e)
        {
            // The values are sent first, then the third input column is relabelled for the mode
            // now chosen.
            UpdateJOB_related_DATA();
            if (this.radioBtnPhaseAngle.Checked == true) this.Current.HeaderText = "Voltage 2";
            else this.Current.HeaderText = "Current";
        }


        private void cbJobActive_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the job's active or ISD box resends all job values.
            UpdateJOB_related_DATA();
        }

        private void cbISD4Job_CheckedChanged(object sender, EventArgs e)
        {
            UpdateJOB_related_DATA();
        }

        private void tbNominal_Leave(object sender, EventArgs e)
        {
            this.UpdateJOB_related_DATA();
        }

        private void dgvThresholds_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            bool checkVal = false;
            float sValue = -1;

            // A row counts only when its Active cell holds a bool; an unparsable value cancels the
            // update, and an empty value is sent as -1.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (this.dgvThresholds.Rows[e.RowIndex].Cells[COL4_THRESHOLD_ACTIVE].Value == null) return;
            if (!bool.TryParse(this.dgvThresholds.Rows[e.RowIndex].Cells[COL4_THRESHOLD_ACTIVE].Value.ToString(), out checkVal)) return;

            if (this.dgvThresholds.Rows[e.RowIndex].Cells[COL4_THRESHOLD_VALUE].Value != null)
            {
                if (!float.TryParse(this.dgvThresholds.Rows[e.RowIndex].Cells[COL4_THRESHOLD_VALUE].Value.ToString(),
                    System.Globalization.NumberStyles.Any, m_Ci, out sValue))
                {
                    return;
                }
            }
            else
            {
                sValue = -1.0f;
            }

            // The text of the type cell is overwritten for rows 0 to 3 by the switch below, and
            // any other row returns without an update.
            string what = this.dgvThresholds.Rows[e.RowIndex].Cells[COL4_TYPE_OF_THRESHOLD].Value.ToString();
            what = what.Replace(" ", "");
            what = what.Replace("/", "");

            bool valHiLo = false;


            // Rows 0 and 1 are the magnitude alarm and warning, rows 2 and 3 the damping ratio
            // alarm and warning; for example "0.05" typed in row 2 sends PSRPHYS_VPHASE with the
            // active flag, 0.05 and true.
            switch (e.RowIndex)
            {
                default:
                    return;

                case 2:
                    what = PDP_CONFIG.tPSRPhysType.PSRPHYS_VPHASE.ToString();
                    valHiLo = true;
                    break;
                case 3:
                    what = PDP_CONFIG.tPSRPhysType.PSRPHYS_VPHASE.ToString();
                    valHiLo = false;
                    break;
                case 0:
                    what = PDP_CONFIG.tPSRPhysType.PSRPHYS_MAGNIT.ToString();
                    valHiLo = true;
                    break;
                case 1:
                    what = PDP_CONFIG.tPSRPhysType.PSRPHYS_MAGNIT.ToString();
                    valHiLo = false;
                    break;
            }

            // Goes through the ignore_update guard, so values set by ShowThreshold during a refill
            // are not sent back.
            this.UpdateJOB_related_DATA4_Thresholds(
                what,
                checkVal,
                sValue,
                valHiLo);
        }

        private void repRateModes_Leave(object sender, EventArgs e)
        {
            // The rep rate and sample count are sent with the other job fields when their boxes
            // lose focus.
            this.UpdateJOB_related_DATA();
        }

        private void noOfSamplesModes_Leave(object sender, EventArgs e)
        {
            this.UpdateJOB_related_DATA();
        }


        private void dgvModes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (ignore_update == true) return;
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex < 0) return;
            // Mono reports a cell of the new row before its value is in: it is read once the edit has ended.
            if (this.dgvModes.IsCurrentCellInEditMode)
            {
                BeginInvoke((MethodInvoker)delegate { dgvModes_CellValueChanged(sender, e); });
                return;
            }

            // An empty cell is sent as an empty string.
            string newVal = this.dgvModes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null ? "" :
                this.dgvModes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

            // The local named id holds the mode's name; a row without a name is ignored, so a new
            // mode starts once its name has been typed.
            string id = this.dgvModes.Rows[e.RowIndex].Cells[COL4_MODE_NAME].Value != null ?
                this.dgvModes.Rows[e.RowIndex].Cells[COL4_MODE_NAME].Value.ToString() : null;
            if (id == null) return;

            if (e.ColumnIndex == COL4_YN)
            {
                bool newVal4check = false;
                // Ticking the band makes the minimum and maximum frequency editable and white,
                // unticking makes them read-only and grey, matching what ShowMode shows for a mode
                // without bounds.
                newVal4check = bool.Parse(this.dgvModes.Rows[e.RowIndex].Cells[COL4_YN].Value.ToString());

                this.dgvModes.Rows[e.RowIndex].Cells[COL4_MAXF].ReadOnly =
                    this.dgvModes.Rows[e.RowIndex].Cells[COL4_MINF].ReadOnly = !newVal4check;

                this.dgvModes.Rows[e.RowIndex].Cells[COL4_MAXF].Style.BackColor =
                    this.dgvModes.Rows[e.RowIndex].Cells[COL4_MINF].Style.BackColor =
                    (newVal4check == true) ? System.Drawing.Color.White : System.Drawing.Color.LightGray;


            }


            // A row without a stored id asks the presenter to create a mode from the changed cell
            // and its column index; for example typing "M1" into the name of a new row sends
            // NewMODE("M1", 0).
            if (this.dgvModes.Rows[e.RowIndex].Cells[COL4_MODES_ID].Value == null)//a new Mode must be written to DB
            {
                _presenter.NewMODE(newVal, e.ColumnIndex);
            }
            else
            {
                // A stored row sends its id, the new text, the column index and the name so the
                // presenter can update that one field.
                _presenter.ModeUpdate(this.dgvModes.Rows[e.RowIndex].Cells[COL4_MODES_ID].Value.ToString(),
                    newVal.ToString(), e.ColumnIndex, id);
            }




        }

        private void dgvOutputs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (ignore_update == true) return;
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex < 0) return;

            // Only edits of the Name and Archive columns are sent; the Mode and Type columns are
            // read-only.
            if (e.ColumnIndex == COL4_OUTPUT_NAME || e.ColumnIndex == COL4_OUTPUT_ARCHIVE)
            {
                bool archive;
                string Name = this.dgvOutputs.Rows[e.RowIndex].Cells[COL4_OUTPUT_NAME].Value == null ? null : // Name unknown ?
                    this.dgvOutputs.Rows[e.RowIndex].Cells[COL4_OUTPUT_NAME].Value.ToString();
                if (!bool.TryParse(this.dgvOutputs.Rows[e.RowIndex].Cells[COL4_OUTPUT_ARCHIVE].Value.ToString(), out archive)) return;
                // The third argument is the hidden ID column's text, or null when the name cell is
                // empty.
                string modename = this.dgvOutputs.Rows[e.RowIndex].Cells[COL4_OUTPUT_NAME].Value == null ? null : // Mode-ID unknown ?
                    this.dgvOutputs.Rows[e.RowIndex].Cells[COL4_OUTPUT_REFID].Value.ToString();

                this._presenter.OutputUpdate(Name, archive, modename);

            }

        }

        private void dgvEventsNew_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            bool checkVal = false;
            float sValue = -1;

            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // The events grid has the event and its Active column only, so an event is sent with
            // the value -1; rows 0 to 2 map to critical, distinct and notified.
            if (this.dgvEventsNew.Rows[e.RowIndex].Cells[1].Value == null) return;
            if (!bool.TryParse(this.dgvEventsNew.Rows[e.RowIndex].Cells[1].Value.ToString(), out checkVal)) return;

            // The text of the event cell is replaced by the enum name for rows 0 to 2; any other
            // row returns without an update.
            string what = this.dgvEventsNew.Rows[e.RowIndex].Cells[0].Value.ToString();
            what = what.Replace(" ", "");
            what = what.Replace("/", "");

            bool valHiLo = false;

            switch (e.RowIndex)
            {
                default:
                    return;

                case 0:
                    what = PDP_CONFIG.tPSEventType.Critical.ToString();
                    break;
                case 1:
                    what = PDP_CONFIG.tPSEventType.Distinct.ToString();
                    break;
                case 2:
                    what = PDP_CONFIG.tPSEventType.Notified.ToString();
                    break;
            }

            // Events go through the same guarded path as thresholds, always with the Alarm flag
            // false.
            this.UpdateJOB_related_DATA4_Thresholds(
                what,
                checkVal,
                sValue,
                valHiLo);
        }

        private void cbOnePhase_CheckStateChanged(object sender, EventArgs e)
        {
            // Checking the box limits the presenter's input list to one phase; unchecking it
            // allows three again.
            if (this.cbOnePhase.CheckState == CheckState.Checked)
            {
                this.Limit_this_INPUT_2_1_Phase();
            }
            else
            {
                this.Enlarge_this_INPUT_2_3_Phases();
            }
        }

        private void dgvInput_DragOver(object sender, DragEventArgs e)
        {
            // The drop is refused unless a check below allows a copy, and WinForms raises DragDrop
            // only for an allowed effect, so dgvInput_DragDrop relies on these same checks.
            e.Effect = DragDropEffects.None;

            ListView.SelectedListViewItemCollection SelectedListViewItemCollection = (ListView.SelectedListViewItemCollection)e.Data.GetData(
                    typeof(ListView.SelectedListViewItemCollection));
            Point clientPoint = this.dgvInput.PointToClient(new Point(e.X, e.Y));

            int rowIndex = this.dgvInput.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
            int columnIndex = this.dgvInput.HitTest(clientPoint.X, clientPoint.Y).ColumnIndex;

            // While only one phase is allowed, every row past the first refuses the drop and the
            // cursor stays on no-drop.
            if (rowIndex > -1 & columnIndex >0 ) // erste Spalte nicht , Index 0 im Gegensatz zu RCU-Sicht ( dort 1...)
            {
                // if row 1 is this.cbOnePhase , than do not allow to drop more inptus
                if (this.cbOnePhase.CheckState == CheckState.Checked && rowIndex >= 1) 
                {
                    // curosor shoud stay "No"
                }
                else
                {
                    ListViewItemTagData objData = (ListViewItemTagData)SelectedListViewItemCollection[0].Tag;
                    // Input Row
                    if (columnIndex == 1)
                    {
                        // The cursor rules mirror the drop: voltage in column 1, and in column 2 a
                        // voltage in phase angle mode or a current otherwise.
                        if (ApplicationDetails4PSRsPresenter.AllowDragAndDropVoltage(objData.UnitId))
                            e.Effect = DragDropEffects.Copy;
                    }
                    else if (columnIndex == 2)
                    {
                        if (this.radioBtnPhaseAngle.Checked == true)
                        {
                            if (ApplicationDetails4PSRsPresenter.AllowDragAndDropVoltage(objData.UnitId))
                                e.Effect = DragDropEffects.Copy;
                        }
                        else if (ApplicationDetails4PSRsPresenter.AllowDragAndDropCurrent(objData.UnitId))
                            e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }



        #region HELP

        private void flowLayoutPanel1_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Every help handler here opens the help topic of the page that is currently shown,
            // whichever part raised the request.
            EngineerHelp.ShowHelp(Common.Helper.Helper.GetHelpID_4_Topic(Common.Helper.Helper.currentPage));
        }

        private void panelUpper_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            EngineerHelp.ShowHelp(Common.Helper.Helper.GetHelpID_4_Topic(Common.Helper.Helper.currentPage));

        }

        private void panelMiddle_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            EngineerHelp.ShowHelp(Common.Helper.Helper.GetHelpID_4_Topic(Common.Helper.Helper.currentPage));

        }

        private void dgvOutputs_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            EngineerHelp.ShowHelp(Common.Helper.Helper.GetHelpID_4_Topic(Common.Helper.Helper.currentPage));
        }


        #endregion



        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Adding is switched back on first, so a grid held at the mode limit accepts new rows
            // again.
            this.dgvModes.AllowUserToAddRows = true;
            // A left click resets the row to -1 and a right click outside any row records -1 from
            // the hit test, so the menu then deletes nothing.
            if (current_row_dgv < 0) return;
            // Rows without a stored id, such as the placeholder row, are not sent; this method
            // only tells the presenter and removes no grid row itself.
            if (dgvModes.Rows[current_row_dgv].Cells[COL4_MODES_ID].Value != null)
            {
                _presenter.DeleteMODE(this.dgvModes.Rows[current_row_dgv].Cells[COL4_MODES_ID].Value.ToString(), true);

            }
        }

        private void dgvModes_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Row of dgvModes under the last right click, -1 when the last click was not a right click
        /// on a row.
        /// </summary>
        private int current_row_dgv;

        private void dgvModes_MouseDown(object sender, MouseEventArgs e)
        {
            Point clickpoint = new Point(e.X, e.Y);
            DataGridView.HitTestInfo hitTest = this.dgvModes.HitTest(e.X, e.Y);

            // The context menu is not set as the grid's ContextMenuStrip in the designer code, so
            // it is shown here at the click point after recording the row under it.
            if (e.Button == MouseButtons.Right)
            {
                current_row_dgv = hitTest.RowIndex;
                contextMenuStrip1.Show(this.dgvModes, clickpoint);
            }
            else
            {
                current_row_dgv = -1;
            }

        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void contextMenuStrip1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void flowLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panelLower_Paint(object sender, PaintEventArgs e)
        {

        }

        private void dgvOutputs_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void TBnamePSR_TextChanged(object sender, EventArgs e)
        {
            // Only the colour changes while typing: an empty name shows the error colour, and the
            // value is sent when the box loses focus.
            this.TBnamePSR.BackColor = System.Drawing.SystemColors.Window;
            if (this.TBnamePSR.Text.Length < 1)
            {
                this.TBnamePSR.BackColor = EColors.error;
            }
        }

        private void TBnameJob_TextChanged(object sender, EventArgs e)
        {
            // Same rule for the job name: empty means error colour, and the value is sent on
            // leave.
            this.TBnameJob.BackColor = System.Drawing.SystemColors.Window;
            if (this.TBnameJob.Text.Length < 1)
            {
                this.TBnameJob.BackColor = EColors.error;
            }
        }

        private void dgvModes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dgvOutputs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void tbName_4_ALL_PSR_Leave(object sender, EventArgs e)
        {
            // Sent on every leave with no ignore_update check, so the presenter gets the current
            // name-for-all text even when it did not change.
            this._presenter.Update_PSRs_Name(this.tbName_4_ALL_PSR.Text);
        }

        private void tbName_4_ALL_PSR_TextChanged(object sender, EventArgs e)
        {
            // An empty name is coloured as an error, any other text is shown normally.
            this.tbName_4_ALL_PSR.BackColor = System.Drawing.SystemColors.Window;
            if (this.tbName_4_ALL_PSR.Text.Length < 1)
            {
                this.tbName_4_ALL_PSR.BackColor = EColors.error;
            }
            else
            {
                this.tbName_4_ALL_PSR.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        private void dgvModes_CellDoubleClick_1(object sender, DataGridViewCellEventArgs e)
        {
            // F2 is the DataGridView key that starts editing the current cell, so a double-click
            // opens the clicked mode cell for editing.
            System.Windows.Forms.SendKeys.Send("{F2}");
        }

        private void tbNameOfOutputSignal_Leave(object sender, EventArgs e)
        {
            // The output signal name is sent with the other job fields when its box loses focus.
            this.UpdateJOB_related_DATA();
        }

        private void tbNameOfOutputSignal_TextChanged(object sender, EventArgs e)
        {
            // An empty output signal name is coloured as an error while typing.
            this.tbNameOfOutputSignal.BackColor = System.Drawing.SystemColors.Window;
            if (this.tbNameOfOutputSignal.Text.Length < 1)
            {
                this.tbNameOfOutputSignal.BackColor = EColors.error;
            }
        }

        private void cbOutputArchive_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking or unticking archive resends all job values at once.
            UpdateJOB_related_DATA();
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void lblJobMode_Click(object sender, EventArgs e)
        {

        }

        private void tbNominal_TextChanged(object sender, EventArgs e)
        {
            this.tbNominal.BackColor = System.Drawing.SystemColors.Window;
            float testval = 0;
            // A failed parse leaves testval at 0, so the zero check also marks it; for example
            // "abc" and "0.0" are coloured as errors and "50" stays normal.
            if( !float.TryParse(tbNominal.Text, System.Globalization.NumberStyles.Any, m_Ci, out testval) )
            {
                this.tbNominal.BackColor = EColors.error;
            }
            if (testval == 0)
            {
                this.tbNominal.BackColor = EColors.error;
            }
        }


    }
}
