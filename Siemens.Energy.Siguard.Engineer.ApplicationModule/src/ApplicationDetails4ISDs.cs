/*
 * Acts as the view for island-detection settings: tree events from the event broker drive it, and
 * the injected presenter fills it through the Show methods. ShowInit picks one of two layouts: the
 * collection node, with only the shared name box, or a single entry, with name, active flags, time
 * constants, limits and a grid of sites. Edits are coloured on TextChanged, and committed on Leave
 * or CheckedChanged through the presenter's UpdateAfterTextChanged and UpdateAfterCBChanged. Those
 * calls are keyed by the hidden tbID text. The Presenter property must be set before OnLoad,
 * because OnLoad calls into it at once.
 */
namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    using System;
    using System.Windows.Forms;
    using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
    using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;
    using Siemens.Energy.Siguard.Engineer.Common.Library;
    using Siemens.Energy.Siguard.Engineer.ProjectModule.Types;
    using System.Drawing;
    using System.Globalization;
    using Siemens.Energy.Siguard.Engineer.Common.Helper;


    [SmartPart]
    public partial class ApplicationDetails4ISDs : UserControl, IApplicationDetails4ISDs
    {
        /// <summary>
        /// Column indices follow the order of the grid's AddRange: 0 site, 1 f, 2 df/dt, 3 Active
        /// checkbox. Reordering the designer columns means changing these values.
        /// </summary>
        private const int COL4SITEID = 0;
        private const int COL4UNITTYPE7 = 1;
        private const int COL4UNITTYPE8 = 2;
        private const int COL4ACTIVE = 3;
        /// <summary>
        /// Assigned through the Presenter property setter and disposed in Dispose when disposing is
        /// true.
        /// </summary>
        private ApplicationDetails4ISDsPresenter _presenter;
        /// <summary>
        /// Numbers are formatted with the invariant culture, so the text boxes always show '.' as
        /// the decimal point, e.g. 0.48 becomes "0.48".
        /// </summary>
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Last cell hit-tested during DragOver or DragDrop; -1 means the pointer is not over a
        /// data row or column, as with the column header.
        /// </summary>
        int currentrow = -1;
        int currentcol = -1;

        #region Konstruktor und Eventhandler
        public ApplicationDetails4ISDs()
        {
            // InitializeComponent must run first so that dataGridView1 exists when it is handed to
            // MonoGridDelete with the deleted-row handler.
            InitializeComponent();
            MonoGridDelete.PassOnUserDeletedRow(this.dataGridView1, this.dataGridView1_UserDeletedRow);
        }
        #endregion // Konstruktor


        #region ControlEvents
        protected override void OnLoad(EventArgs e)
        {
            // Called before base.OnLoad, so the presenter is ready before any Load subscribers
            // run; a null _presenter here throws NullReferenceException.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Empty, but the designer subscribes it to Load, so removing it also means removing that
        /// subscription.
        /// </summary>
        private void ApplicatonDetails_Load(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Empty handler still subscribed to Paint in the designer.
        /// </summary>
        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panel4ISDsUpper_Paint(object sender, PaintEventArgs e)
        {
        }
        #endregion


        #region EventHandlers

        /// <summary>
        /// handles the selection of a treeview node
        /// </summary>
        /// <param name="sender">is ISD</param>
        /// <param name="e">the selected node</param>
        [EventSubscription("ApplicationDetailsTreeNodeSelected")]
        public void OnTreeNodeSelected(object sender, EventArgs<string> e)
        {
            // Runs before the sender check, so every tree selection clears the grid and
            // recalculates visibility. Data equal to the collection name selects the collection
            // layout; any other string, including a node from another tree, selects the
            // single-entry layout, which leaves the control hidden.
            ShowInit((e.Data == TreeTypes.ISDs.ToString()) ? TreeTypes.ISDs : TreeTypes.ISDS);
            if (sender.ToString() != TreeTypes.ISDs.ToString()) return;

            try{
                // On failure the message is shown and the exception rethrown, so ResetEggPtr below
                // is not reached and the wait cursor stays.
                _presenter.UpdateAfterTVSelect(e.Data.ToString());
            }catch (Exception ex)
            {
                ErrorInfoHandler.Show(ex.Message,
                    " UpdateAfterTVSelect (ISD) ");
                throw;
            }
            ResetEggPtr();
        }

        /// <summary>
        /// Handels the incoming treeview new command 
        /// </summary>
        /// <param name="sender">is ISD </param>
        /// <param name="e">Namespace or "new"</param>
        [EventSubscription("ApplicationDetailsTreeNodeNew")]
        public void OnTreeNodeNew(object sender,
            EventArgs<string> e)
        {
            if (sender.ToString() != TreeTypes.ISDs.ToString()) return;

            // Only ResetEggPtr puts the default cursor back; this handler leaves the wait cursor
            // on.
            Cursor = Cursors.WaitCursor;
            // A null Data is passed on as null; otherwise its string form is passed.
            _presenter.NewISD(e.Data == null ? null : (e.Data.ToString()));
        }


        /// <summary>
        /// Handles the incoming treeview delete command 
        /// </summary>
        /// <param name="sender">is ISds </param>
        /// <param name="e">Namespace</param>
        [EventSubscription("ApplicationDetailsTreeNodeDelete")]
        public void OnTreeNodeDelete(object sender,
            EventArgs<string> e)
        {
            if (sender.ToString() != TreeTypes.ISDs.ToString()) return;

            Cursor = Cursors.WaitCursor;
            // Unlike the new handler, Data is dereferenced without a null check, so it must be
            // non-null here.
            _presenter.DeleteISD(e.Data.ToString());
        }


        /// <summary>
        /// Handles the incoming test button request
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        [EventSubscription("ApplicationDetailsTest")]
        public void OnTreeNodeTest(object sender, EventArgs<string> e)
        {
            // No sender check: every test request runs this first test unconditionally, then asks
            // about the next ones in a fixed order.
            _presenter.Test(typeof(PDP_CONFIG.PDP_CONFIG));

            // In each prompt, Cancel ends the whole sequence, Yes runs that test and continues,
            // and No skips only that test.
            DialogResult r = MessageBox.Show("Do you want to test new ICCP ? ", "2nd Test: ICCP",
                MessageBoxButtons.YesNoCancel);

            switch (r)        
            {        
                case (DialogResult.Cancel):        
                    return;        
                case (DialogResult.Yes):
                    _presenter.Test(typeof(PDP_CONFIG.PDP_CONFIGICCPServers));
                    break;        
                case (DialogResult.No):        
                    break;        
            }       


            r = MessageBox.Show("Do you want to test new PSR ? ", "3rd Test: PSR",
                MessageBoxButtons.YesNoCancel);

            switch (r)
            {
                case (DialogResult.Cancel):
                    return;
                case (DialogResult.Yes):
                    _presenter.Test(typeof(PDP_CONFIG.PDP_CONFIGApplicationsPSRs));
                    break;
                case (DialogResult.No):
                    break;
            }

            r = MessageBox.Show("Do you want to test Functions ? ",
                "4th Test: Functions", MessageBoxButtons.YesNoCancel);

            switch (r)
            {
                case (DialogResult.Cancel):
                    return;
                case (DialogResult.Yes):
                    _presenter.Test(typeof(PDP_CONFIG.PDP_CONFIGFunction));
                    break;
                case (DialogResult.No):
                    break;
            }

            r = MessageBox.Show("Do you want to test UnitTypes ? ",
                "5th Test: UnitTypes", MessageBoxButtons.YesNoCancel);

            switch (r)
            {
                case (DialogResult.Cancel):
                    return;
                case (DialogResult.Yes):
                    _presenter.Test(typeof(PDP_CONFIG.PDP_CONFIGUnitType));
                    break;
                case (DialogResult.No):
                    break;
            }

            r = MessageBox.Show("Do you want to test Events ? ",
                "6th Test: Events", MessageBoxButtons.YesNoCancel);

            switch (r)
            {
                case (DialogResult.Cancel):
                    return;
                case (DialogResult.Yes):
                    _presenter.Test(typeof(PDP_CONFIG.PDP_CONFIGEvents));
                    break;
                case (DialogResult.No):
                    break;
            }

            r = MessageBox.Show("Do you want to test Common ? ",
                "7th Test: Common", MessageBoxButtons.YesNoCancel);

            switch (r)
            {
                case (DialogResult.Cancel):
                    return;
                case (DialogResult.Yes):
                    _presenter.Test(typeof(PDP_CONFIG.PDP_CONFIGCommon));
                    break;
                case (DialogResult.No):
                    break;
            }       


            // Last prompt; after it the method simply ends whatever the answer.
            r = MessageBox.Show("Do you want to test the creation of PerformanceTest Data for 100 PMUs? ",
                "8th Test: Performance Test", MessageBoxButtons.YesNoCancel);

            switch (r)
            {
                case (DialogResult.Cancel):
                    return;
                case (DialogResult.Yes):
                    _presenter.Test(typeof(PDP_CONFIG.PDP_CONFIGPMUDevice));
                    break;
                case (DialogResult.No):
                    break;
            }       
        }
        /// <summary>
        /// Handles the incoming treeview duplicate command 
        /// </summary>
        /// <param name="sender">is ISd </param>
        /// <param name="e">Namespace</param>
        [EventSubscription("ApplicationDetailsTreeNodeDuplicate")]
        public void OnTreeNodeDuplicate(object sender,
            EventArgs<string> e)
        {
            if (sender.ToString() != TreeTypes.ISDs.ToString()) return;

            // Duplicating is refused when the node id contains NodeTree.ROOT anywhere in the
            // string, not only at its start.
            if (e.Data.ToString().IndexOf(NodeTree.ROOT) >= 0) return;

            Cursor = Cursors.WaitCursor;
            _presenter.DuplicateISD(e.Data.ToString());
        }

        #endregion // EventHandlers


        #region ShowHandlers

        /// <summary>
        /// show a waiting Cursor
        /// </summary>
        public void EggPtr()
        {
            Cursor = Cursors.WaitCursor;
        }


        /// <summary>
        /// resets the waiting Cursor
        /// </summary>
        public void ResetEggPtr()
        {
            Cursor = Cursors.Default;
        }


        /// <summary>
        /// shows in ISDs node
        /// </summary>
        /// <param name="ISDsName"></param>
        public void ShowISDName_4_all(string ISDsName)
        {
            tbName4ALL_ISDs.Text = ISDsName;
        }


        /// <summary>
        /// shows the initial sceme (Show ISDsProject or ISD)
        /// </summary>
        /// <param name="tt">ISDs or ISd</param>
        public void ShowInit(TreeTypes tt)
        {
            // Hiding first and clearing the rows means callers must add site rows again through
            // the ShowInformation4thisSite methods after each call.
            Visible = false;
            dataGridView1.Rows.Clear();

            // Only the collection layout becomes visible here; the single-entry layout stays
            // hidden until ShowGeneralInformation4thisISD or ShowInformation4thisSiteusingNames
            // sets Visible to true.
            Visible = (TreeTypes.ISDs == (tt));
            // The shared name box stays visible in both layouts, since its Visible is never
            // changed here, but can only be edited in the collection layout.
            tbName4ALL_ISDs.Enabled = (TreeTypes.ISDs == (tt));

            // Every detail control, including the header caption label1, is shown only outside the
            // collection layout.
            dataGridView1.Visible = (TreeTypes.ISDs != (tt));
            TBNameISD.Visible = (TreeTypes.ISDs != (tt));
            tbTimeDynamic.Visible = (TreeTypes.ISDs != (tt));
            tbTimeStatic.Visible = (TreeTypes.ISDs != (tt));
            tbHigh2Static.Visible = (TreeTypes.ISDs != (tt));
            tbHigh1Static.Visible = (TreeTypes.ISDs != (tt));
            tbHigh1Dynamic.Visible = (TreeTypes.ISDs != (tt));
            tbHigh2Static.Visible = (TreeTypes.ISDs != (tt));
            label1.Visible = (TreeTypes.ISDs != (tt));
            label2.Visible = (TreeTypes.ISDs != (tt));
            label3.Visible = (TreeTypes.ISDs != (tt));
            label4.Visible = (TreeTypes.ISDs != (tt));
            label5.Visible = (TreeTypes.ISDs != (tt));
            label6.Visible = (TreeTypes.ISDs != (tt));
            cbStaticWarning.Visible = (TreeTypes.ISDs != (tt));
            cbStaticActive.Visible = (TreeTypes.ISDs != (tt));
            cbDynamicActive.Visible = (TreeTypes.ISDs != (tt));
            cbISDaktiv.Visible = (TreeTypes.ISDs != (tt));
            LError.Visible = (TreeTypes.ISDs != (tt));
            LName.Visible = (TreeTypes.ISDs != (tt));
            Ltimeconstant.Visible = (TreeTypes.ISDs != (tt));
            LWarning.Visible = (TreeTypes.ISDs != (tt));
        }


        /// <summary>
        /// shows generelle ISd Information used at tvselect or afte "new"
        /// </summary>
        /// <param name="isdID">ID of the actual ISD</param>
        /// <param name="ISDName">Name of the actual ISD</param>
        /// <param name="jobactive">JobActive</param>
        /// <param name="staticerror">staticError</param>
        /// <param name="high1static">high1static</param>
        /// <param name="high2static">high2static</param>
        /// <param name="high1dynamic">high1dynamic</param>
        /// <param name="filterstatic">filterstatic</param>
        /// <param name="filterdynamic">filterdynamic</param>
        public void ShowGeneralInformation4thisISD(uint isdID,
            string ISDName,
            bool jobactive,
            bool dynamicactive,
            bool staticactive,
            bool staticerror,
            bool staticwarning,
            bool dynamicwarning,
            double high1static,
            double high2static,
            double high1dynamic,
            double filterstatic,
            double filterdynamic)
        {
            Visible = true;
            // tbID is written first because the assignments below raise TextChanged and
            // CheckedChanged handlers that read tbID.Text as the entry key, for example for the
            // duplicate-name check.
            tbID.Text = isdID.ToString(m_Ci);
            TBNameISD.Text = ISDName;
            // Setting Checked programmatically raises CheckedChanged when the value differs, which
            // forwards the value to the presenter again.
            cbISDaktiv.Checked = jobactive;

            // Warnings may only be switched on when static errors are on. With staticerror false
            // and staticwarning true, the inconsistency is reported but the box is still shown
            // checked, and stays disabled.
            if (!staticerror)
            {
                cbStaticWarning.Enabled = false;
                if (staticwarning)
                {
                    ErrorInfoHandler.Show(" Inconsistency in Data model." +
                        " You are not allowed to ignore errors and to have warnings (static job)",
                        "ShowGeneralInformation4thisISD");
                }
            }
            else
            {
                cbStaticWarning.Enabled = true;
            }
            cbStaticWarning.Checked = staticwarning;

            // The TextChanged validators run as each Text is assigned; the colour lines below then
            // override whatever they set.
            tbHigh1Dynamic.Text = high1dynamic.ToString(m_Ci);
            tbHigh1Static.Text = high1static.ToString(m_Ci);
            tbHigh2Static.Text = high2static.ToString(m_Ci);
            tbTimeStatic.Text = filterstatic.ToString(m_Ci);
            tbTimeDynamic.Text = filterdynamic.ToString(m_Ci);

            // Only the exact text "0" is flagged; 0.0 formats to "0" and is flagged, while 0.001
            // is not.
            tbHigh1Dynamic.BackColor = (tbHigh1Dynamic.Text == "0") ? EColors.error : SystemColors.Window;
            tbHigh1Static.BackColor = (tbHigh1Static.Text == "0") ? EColors.error : SystemColors.Window;
            tbHigh2Static.BackColor = (tbHigh2Static.Text == "0") ? EColors.error : SystemColors.Window;
            tbTimeStatic.BackColor = (tbTimeStatic.Text == "0") ? EColors.error : SystemColors.Window;
            tbTimeDynamic.BackColor = tbTimeDynamic.Text == "0" ? EColors.error : SystemColors.Window;

            // The entry's own id is passed with the name so the presenter can tell which entry the
            // name belongs to.
            TBNameISD.BackColor = string.IsNullOrEmpty(TBNameISD.Text) ||
                _presenter.NameIsDuplicate(TBNameISD.Text, isdID.ToString(m_Ci))
                ? EColors.error : SystemColors.Window;

            // Enabled states are worked out in three passes, and later passes only disable. First
            // each group follows its Static or Dynamic box, then an inactive entry disables all
            // five fields, then an unchecked warning box disables tbHigh1Static. Example: active,
            // static on, dynamic off, warning off leaves only tbTimeStatic and tbHigh2Static
            // enabled.
            cbDynamicActive.Checked = dynamicactive;
            cbStaticActive.Checked = staticactive;
            tbTimeStatic.Enabled = cbStaticActive.Checked;
            tbTimeDynamic.Enabled = cbDynamicActive.Checked;
            tbHigh1Static.Enabled = cbStaticActive.Checked;
            tbHigh2Static.Enabled = cbStaticActive.Checked;
            tbHigh1Dynamic.Enabled = cbDynamicActive.Checked;

            // The checkbox handlers below only forward to the presenter, so these Enabled states
            // are only recalculated when this method runs again.
            if(!cbISDaktiv.Checked)
            {
                tbTimeStatic.Enabled = false;
                tbTimeDynamic.Enabled = false;
                tbHigh1Static.Enabled = false ;
                tbHigh2Static.Enabled = false;
                tbHigh1Dynamic.Enabled = false;
            }
            if (!cbStaticWarning.Checked)
            {
                tbHigh1Static.Enabled = false ;
            }
        }


        /// <summary>
        /// shows generaleSite specific settings
        /// </summary>
        /// <param name="SiteID">SiteID</param>
        /// <param name="isactive">isactive</param>
        /// <param name="f">f</param>
        /// <param name="dfdt">dfdt</param>
        public void ShowInformation4thisSite(uint SiteID,
            bool isactive, uint f, uint dfdt)
        {
            // Appends a row; setting each cell raises CellValueChanged for that cell.
            int r = dataGridView1.Rows.Add();
            
            // The site id is set before Active because the Active change handler reads the site
            // cell; in the other order it would find it empty and ask the presenter to generate a
            // new id.
            dataGridView1.Rows[r].Cells[COL4SITEID].Value = SiteID;
            dataGridView1.Rows[r].Cells[COL4ACTIVE].Value = isactive;
            dataGridView1.Rows[r].Cells[COL4UNITTYPE7].Value = f;
            dataGridView1.Rows[r].Cells[COL4UNITTYPE8].Value = dfdt;
        }


        /// <summary>
        /// shows generaleSite specific settings
        /// </summary>
        /// <param name="SiteID">SiteID</param>
        /// <param name="isactive">isactive</param>
        /// <param name="fname">name of the f measurement</param>
        /// <param name="dfdtname">name of the df/dt measurement</param>
        public void ShowInformation4thisSiteusingNames(uint SiteID,
            bool isactive, string fname, string dfdtname)
        {
            // Makes the control visible, because ShowInit leaves the single-entry layout hidden.
            Visible = true;
            int r = dataGridView1.Rows.Add();

            dataGridView1.Rows[r].Cells[COL4SITEID].Value = SiteID;
            dataGridView1.Rows[r].Cells[COL4ACTIVE].Value = isactive;
            dataGridView1.Rows[r].Cells[COL4UNITTYPE7].Value = fname;
            dataGridView1.Rows[r].Cells[COL4UNITTYPE8].Value = dfdtname;

            // An empty name is marked after the cell validation has already run, so the error
            // colour holds even for a null value.
            if (string.IsNullOrEmpty(fname))
            {
                dataGridView1.Rows[r].Cells[COL4UNITTYPE7].Style.BackColor = EColors.error;
            }
            if (string.IsNullOrEmpty(dfdtname))
            {
                dataGridView1.Rows[r].Cells[COL4UNITTYPE8].Style.BackColor = EColors.error;
            }
        }
        #endregion


        #region ControlHandlers

        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            /// holds the location of the point where the mouse pointer
            /// pulls out 
            Point pointInClient = dataGridView1.PointToClient(new Point(e.X, e.Y));
            // The screen coordinates from the drag event are converted to grid coordinates before
            // the hit test; -1 in either index means the drop is outside a cell.
            currentrow = dataGridView1.HitTest(pointInClient.X, pointInClient.Y).RowIndex;
            currentcol = dataGridView1.HitTest(pointInClient.X, pointInClient.Y).ColumnIndex;

            // The dragged data is expected to be the selected items of a ListView; only the first
            // item's Tag is used.
            ListView.SelectedListViewItemCollection c =
                (ListView.SelectedListViewItemCollection)e.Data.GetData(
                                        typeof(ListView.SelectedListViewItemCollection));            
            if ((currentrow>-1) & (currentcol>-1) )
            {
                ListViewItemTagData ldata = (ListViewItemTagData)c[0].Tag;   
                if (currentcol == 1)
                {
                    // The presenter decides from the unit id whether this item may go into the f
                    // column; refused drops change nothing.
                    if (ApplicationDetails4ISDsPresenter.AllowDragAndDropf(ldata.UnitId))
                    {
                        // Writing the measurement name raises CellValueChanged, which validates it
                        // with IsValidf and colours the cell.
                        dataGridView1.Rows[currentrow].Cells[currentcol].Value = _presenter.GetNameOfMeasurement(ldata.MeasurementId);
                        uint siteId = 0;

                        // A row without a site id, such as the new-row line, gets an id generated
                        // by the presenter for this entry.
                        if(dataGridView1.Rows[currentrow].Cells[COL4SITEID].Value == null)
                        {
                            siteId = (uint)_presenter.GenerateID4Site(tbID.Text);
                        }
                        else
                        {
                            siteId = Convert.ToUInt32(dataGridView1.Rows[currentrow].Cells[COL4SITEID].Value, CultureInfo.InstalledUICulture);
                        }

                        /// update, if data grid view is changed;
                        _presenter.UpdateAfterTextChanged(tbID.Text, ISDsTypeOfInfo.ToSitefMeasTag,
                            siteId, ldata.MeasurementId);
                        return;
                    }
                }
                // activate cell 2 fdft
                else if (currentcol == 2)
                {
                    // Same flow as the f column, but checked with AllowDragAndDropdfdt and stored
                    // under the df/dt tag.
                    if (ApplicationDetails4ISDsPresenter.AllowDragAndDropdfdt(ldata.UnitId))
                    {
                        dataGridView1.Rows[currentrow].Cells[currentcol].Value = _presenter.GetNameOfMeasurement(ldata.MeasurementId);
                        uint siteId = 0;

                        if (dataGridView1.Rows[currentrow].Cells[COL4SITEID].Value == null)
                        {
                            siteId = (uint)_presenter.GenerateID4Site(tbID.Text);
                        }
                        else
                        {
                            // Converts the existing site cell value with the invariant culture.
                            siteId = Convert.ToUInt32(dataGridView1.Rows[currentrow].Cells[COL4SITEID].Value, m_Ci);
                        }

                        /// update, if data grid view is changed;
                        _presenter.UpdateAfterTextChanged(tbID.Text, ISDsTypeOfInfo.ToSitedfdtMeasTag,
                            siteId, ldata.MeasurementId);
                    }
                }
            }
        }


        private void dataGridView1_DragEnter(object sender, DragEventArgs e){}

        private void dataGridView1DragOver(object sender,
            DragEventArgs e)
        {
            /// holds the location of the point where the mouse pointer pulls out 
            Point pointInClient = dataGridView1.PointToClient(new Point(e.X, e.Y));
            // Hit-tested on every DragOver so the allowed effect follows the pointer from cell to
            // cell.
            currentrow = dataGridView1.HitTest(pointInClient.X, pointInClient.Y).RowIndex;
            currentcol = dataGridView1.HitTest(pointInClient.X, pointInClient.Y).ColumnIndex;


            ListView.SelectedListViewItemCollection c =
                (ListView.SelectedListViewItemCollection)e.Data.GetData(
                                        typeof(ListView.SelectedListViewItemCollection));
            // Outside any cell, e.Effect is left as it was from the previous DragOver.
            if ((currentrow>-1) & (currentcol>-1) )
            {
                ListViewItemTagData ldata = (ListViewItemTagData)c[0].Tag;   
                if (currentcol == 1)
                {
                    if (!ApplicationDetails4ISDsPresenter.AllowDragAndDropf(ldata.UnitId))
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    // Copy is shown only over the f column for units the presenter allows; every
                    // other case sets None.
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
                // activate cell 2 fdft
                else if (currentcol == 2)
                {
                    if (!ApplicationDetails4ISDsPresenter.AllowDragAndDropdfdt(ldata.UnitId))
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
                // Over the site or Active column, dropping is refused.
                e.Effect =DragDropEffects.None;

            }
        }



        private void TBNameISD_TextChanged(object sender, EventArgs e)
        {
            TBNameISD.BackColor = SystemColors.Window;
            // Red when the name is empty or already used by another entry; nothing is saved until
            // Leave.
            if (TBNameISD.Text.Length < 1 ||
                _presenter.NameIsDuplicate(TBNameISD.Text, tbID.Text))
            {
                TBNameISD.BackColor = EColors.error;
            }
            else
            {
                TBNameISD.BackColor = SystemColors.Window;
            }
        }

        private void TBNameISD_Leave(object sender, EventArgs e)
        {
            // Sent on every focus loss, even when the box is red; the presenter receives the raw
            // text.
            _presenter.UpdateAfterTextChanged(tbID.Text,
                ISDsTypeOfInfo.ISDname, TBNameISD.Text);
        }

        private void cbStaticJobAktiv_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbDynamicJobAktiv_CheckedChanged(object sender,
            EventArgs e)
        {
        }

        private void cbISDaktiv_CheckedChanged(object sender,
            EventArgs e)
        {
            // Also raised when ShowGeneralInformation4thisISD sets Checked to a different value.
            _presenter.UpdateAfterCBChanged(tbID.Text, ISDsTypeOfInfo.ISDactive, cbISDaktiv.Checked);
        }


        /// <summary>
        /// handles the changing of the CheckBox Static Warnings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbStaticWarning_CheckedChanged(object sender,
            EventArgs e)
        {
            _presenter.UpdateAfterCBChanged(tbID.Text,
                ISDsTypeOfInfo.ToStaticWarning, cbStaticWarning.Checked);
        }

        private void dataGridView1_CellValueChanged(object sender,
            DataGridViewCellEventArgs e)
        {
            // Header cells report row -1 and are ignored.
            if (e.RowIndex < 0) return;

            // The f and df/dt cells are validated as text: null or empty is an error, otherwise
            // the presenter's IsValidf or IsValiddfdt decides the colour.
            if(e.ColumnIndex == COL4UNITTYPE8 || e.ColumnIndex == COL4UNITTYPE7 )
            {
                if (dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
                {
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = EColors.error;
                }
                // value null or empty
                else if (string.IsNullOrEmpty(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString()))
                {
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = EColors.error;
                }
                else
                {
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = SystemColors.Window;

                    if (e.ColumnIndex == COL4UNITTYPE7)
                    {
                        if (!_presenter.IsValidf(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString()))
                        {
                            dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = EColors.error;
                        }
                    }
                    else
                    {
                        if (!_presenter.IsValiddfdt(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString()))
                        {
                            dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = EColors.error;
                        }
                    }
                }
            }

            // For a click on a checkbox cell, the grid raises this only once the edit is
            // committed, usually when the cell loses focus.
            if (e.ColumnIndex == COL4ACTIVE)
            {
                uint siteId = 0;
                bool active = false;
                // A row with no site id gets a generated one; a site cell that does not parse as
                // uint ends the handler without saving.
                if (dataGridView1.Rows[e.RowIndex].Cells[COL4SITEID].Value == null)
                {
                    siteId = (uint)_presenter.GenerateID4Site(tbID.Text);
                }
                else if (!uint.TryParse(dataGridView1.Rows[e.RowIndex].Cells[COL4SITEID].Value.ToString(), out siteId)) return;

                // The checkbox value is read through its text form, so true becomes "True" and
                // parses; any other text stops the update.
                if (!bool.TryParse(dataGridView1.Rows[e.RowIndex].Cells[COL4ACTIVE].Value.ToString(), out active)) return;

                //update if data grid view is changed;
                _presenter.UpdateAfterCBChanged(tbID.Text,
                        ISDsTypeOfInfo.ToSitedactive, siteId, active);
            }
        }


        private void dataGridView1_UserDeletedRow(object sender,
            DataGridViewRowEventArgs e)
        {
            // Rows without a site id were never saved, so deleting them needs no presenter call.
            if (e.Row.Cells[COL4SITEID].Value == null) return;

            Cursor = Cursors.WaitCursor;
            // The wait cursor is only reset by ResetEggPtr.
            _presenter.DeleteSite(tbID.Text, e.Row.Cells[COL4SITEID].Value.ToString());
        }

        
        /// <summary>
        /// handles Tab and Shift+Tab to move between the limit
        /// text boxes and the site grid
        /// </summary>
        /// <param name="keyData">the pressed key</param>
        /// <returns>true if the key was handled here</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The base handler always runs first; its result is returned unless a custom Tab move
			// below applies.
			bool result = base.ProcessCmdKey(ref msg, keyData);
            switch (keyData)
			{
				case Keys.Tab:
				case Keys.Tab | Keys.Shift:
					if (keyData == Keys.Tab)
					{
						// Tab order: with warnings on, tbHigh2Static goes to tbHigh1Static;
						// tbHigh1Static goes to tbHigh1Dynamic if dynamic is active; otherwise
						// focus jumps into the grid.
						if (cbStaticWarning.Checked && tbHigh2Static.Focused)
						{
							tbHigh1Static.Focus();
							return true;
						}
						else if (tbHigh2Static.Focused || tbHigh1Dynamic.Focused)
						{
							dataGridView1.Focus();

							// Any earlier selection is cleared so only the first row's f cell ends
							// up selected and current.
							foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
								cell.Selected = false;

							// Rows[0] exists even with no sites, because the grid keeps the
							// new-row line while AllowUserToAddRows stays at its default true.
							dataGridView1.Rows[0].Cells[COL4UNITTYPE7].Selected = true;
							dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[COL4UNITTYPE7];
							return true;
						}
						else if (tbHigh1Static.Focused && cbDynamicActive.Checked)
						{
							tbHigh1Dynamic.Focus();
							return true;
						}
						else if (tbHigh1Static.Focused)
						{
							dataGridView1.Focus();

							foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
								cell.Selected = false;

							dataGridView1.Rows[0].Cells[COL4UNITTYPE7].Selected = true;
							dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[COL4UNITTYPE7];
							return true;
						}
					}
					else if (keyData == (Keys.Tab | Keys.Shift) && dataGridView1.Focused)
					{
						// Shift+Tab leaves the grid only from the first row's site cell. Tab entry
						// lands in the f cell, so from there two Shift+Tab presses are needed.
						if (dataGridView1.CurrentCell == dataGridView1.Rows[0].Cells[0])
						{
							TBNameISD.Focus();

							// Clearing CurrentCell drops the grid's selection once focus has moved
							// to the name box.
							dataGridView1.CurrentCell = null;
							return true;
						}
					}
					return result;
			}
			return result;
		}

        private void tbTimeStatic_TextChanged(object sender, EventArgs e)
        {
            double zahl;
            // Parsed with the installed UI culture and only AllowDecimalPoint, so signs, spaces
            // and thousands separators fail. Example: "-1" turns red, and "0.48" passes only where
            // that culture uses '.'.
            if (!double.TryParse(tbTimeStatic.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InstalledUICulture, out zahl))
            {
                tbTimeStatic.BackColor = EColors.error;
                return;
            }
            tbTimeStatic.BackColor = SystemColors.Window;
        }

        private void tbTimeDynamic_TextChanged(object sender, EventArgs e)
        {
            double zahl;
            // fehler
            if (!double.TryParse(tbTimeDynamic.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InstalledUICulture, out zahl))
            {
                tbTimeDynamic.BackColor = EColors.error;
                return;
            }
            tbTimeDynamic.BackColor = SystemColors.Window;
        }

        private void tbTimeDynamic_Leave(object sender, EventArgs e)
        {
            // The raw text is committed on focus loss; colouring does not block it.
            _presenter.UpdateAfterTextChanged(tbID.Text,
                ISDsTypeOfInfo.ISDtcdynamic, tbTimeDynamic.Text);
        }

        private void tbTimeStatic_Leave(object sender, EventArgs e)
        {
            _presenter.UpdateAfterTextChanged(tbID.Text,
                ISDsTypeOfInfo.ISDtcstatic, tbTimeStatic.Text);
        }

        private void tbHigh2Static_TextChanged(object sender, EventArgs e)
        {
            double zahl;
            // Uses the installed UI culture, like the time constants.
            if (!double.TryParse(tbHigh2Static.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InstalledUICulture, out zahl))
            {
                tbHigh2Static.BackColor = EColors.error;
                return;
            }
            tbHigh2Static.BackColor = SystemColors.Window;
        }

        private void tbHigh1Static_TextChanged(object sender, EventArgs e)
        {
            double zahl;
            // fehler
            if (!double.TryParse(tbHigh1Static.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out zahl))
            {
                tbHigh1Static.BackColor = EColors.error;
                return;
            }
            tbHigh1Static.BackColor = SystemColors.Window;
        }

        private void tbHigh1Dynamic_TextChanged(object sender, EventArgs e)
        {
            double zahl;
            // fehler
            if (!double.TryParse(tbHigh1Dynamic.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out zahl))
            {
                tbHigh1Dynamic.BackColor = EColors.error;
                return;
            }
            tbHigh1Dynamic.BackColor = SystemColors.Window;
        }

        private void tbHigh2Static_Leave(object sender, EventArgs e)
        {
            // Each limit is committed on Leave with its own ISDsTypeOfInfo tag and the entry key
            // from tbID.
            _presenter.UpdateAfterTextChanged(tbID.Text,
                ISDsTypeOfInfo.ISDHighStatic2, tbHigh2Static.Text);
        }

        private void tbHigh1Static_Leave(object sender, EventArgs e)
        {
            _presenter.UpdateAfterTextChanged(tbID.Text,
                ISDsTypeOfInfo.ISDHighStatic1, tbHigh1Static.Text);
        }

        private void tbHigh1Dynamic_Leave(object sender, EventArgs e)
        {
            _presenter.UpdateAfterTextChanged(tbID.Text,
                ISDsTypeOfInfo.ISDHighDynamic, tbHigh1Dynamic.Text);
        }

        private void dataGridView1_CellContentClick(object sender,
            DataGridViewCellEventArgs e)
        {
        }
        #endregion 

        #region HelpRequested
        /// <summary>
        /// Calls the help page for the current context
        /// </summary>
        private void flowLayoutPanel1_HelpRequested(object sender,
            HelpEventArgs hlpevent)
        {
            // F1 opens the help topic for whatever page Helper.currentPage names.
            EngineerHelp.ShowHelp(Helper.GetHelpID_4_Topic(Helper.currentPage));
        }


        /// <summary>
        /// Calls the help page for the current context.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void dataGridView1_HelpRequested(object sender,
            HelpEventArgs hlpevent)
        {
            // Same help lookup as for the caption bar.
            EngineerHelp.ShowHelp(Helper.GetHelpID_4_Topic(Helper.currentPage));
        }

        #endregion // HelpRequested


        /// <summary>
        /// inject presenter into view
        /// </summary>
        [CreateNew]
        public ApplicationDetails4ISDsPresenter Presenter
        {
            set
            {
                // The back-reference is set here, so the presenter can call the Show methods as
                // soon as it is injected.
                _presenter = value;
                _presenter.View = this;
            }
            get
            {
                return _presenter;
            }
        }


        private void tbName4ALL_ISDs_TextChanged(object sender, EventArgs e)
        {
            tbName4ALL_ISDs.BackColor = SystemColors.Window;
            // Only emptiness is checked; unlike the single-entry name, there is no duplicate
            // check.
            if (tbName4ALL_ISDs.Text.Length < 1) 
            {
                tbName4ALL_ISDs.BackColor = EColors.error;
            }
            else
            {
                tbName4ALL_ISDs.BackColor = SystemColors.Window;
            }
        }

        private void tbName4ALL_ISDs_Leave(object sender, EventArgs e)
        {
            // Committed with tbID.Text as key, like every other field.
            _presenter.UpdateAfterTextChanged(tbID.Text,
                ISDsTypeOfInfo.ISNsISDsname, tbName4ALL_ISDs.Text);
        }

        private void cbStaticActive_CheckedChanged(object sender, EventArgs e)
        {
            // Only forwards the flag; the enabled state of the static fields is recalculated only
            // by ShowGeneralInformation4thisISD.
            _presenter.UpdateAfterCBChanged(tbID.Text,
                ISDsTypeOfInfo.ToSiteStaticActive, cbStaticActive.Checked);
        }

        private void cbDynamicActive_CheckedChanged(object sender, EventArgs e)
        {
            // Only forwards the flag; the dynamic fields keep their current enabled state.
            _presenter.UpdateAfterCBChanged(tbID.Text,
                ISDsTypeOfInfo.ToSiteDynamicActive, cbDynamicActive.Checked);
        }
    }
}
