/*
 * Shows and edits one voltage stability curve for a presenter that loads and stores it. Tree
 * events from the event broker select, create, delete or duplicate curves, and the presenter fills
 * the fields back through Show1PMUusingNames or Show2PMUusingNames. Every field sits in a
 * two-column table row built by AddRow, whose Tag names the curve property it edits. Leaving a
 * plain text box, or dropping a measurement on a reference box, sends that property and its text
 * to the presenter, keyed by the id in the hidden tbID box. The type radio buttons decide which
 * rows are visible: output measurements for two PMUs, or line parameters R, X, G and B for one.
 */
namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;
    using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
    using Siemens.Energy.Siguard.Engineer.Common.Library;
    using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
    using Siemens.Energy.Siguard.Engineer.ProjectModule.Types;

    /// <summary>
    /// Detail view of a voltage stability curve (nose curve): name, type (1 or 2 PMUs), Pmax [MW],
    /// Umax [kV], the voltage and current measurements dragged in from the measurement list, and
    /// the line parameters of the 1-PMU form.
    /// </summary>
    [SmartPart]
    public class ApplicationDetails4NoseCurves : UserControl, IApplicationDetails4NoseCurves
    {
        /// <summary>
        /// Set only through the Presenter property; OnLoad, Dispose and every handler use it, so it
        /// must be injected before the control loads.
        /// </summary>
        private ApplicationDetails4NoseCurvesPresenter _presenter;
        /// <summary>
        /// Hidden box holding the id of the curve on show; every presenter call passes its text as
        /// the key. It lives outside tableDetails, so clearing the table's boxes does not reach it.
        /// </summary>
        private TextBox tbID = new TextBox();
        private TextBox tbName = new TextBox();
        private RadioButton rb1PMU = new RadioButton();
        private RadioButton rb2PMU = new RadioButton();
        private TextBox tbPmax = new TextBox();
        private TextBox tbUmax = new TextBox();
        private TextBox tbVI = new TextBox();
        private TextBox tbCI = new TextBox();
        private TextBox tbVO = new TextBox();
        private TextBox tbCO = new TextBox();
        private TextBox tbR = new TextBox();
        private TextBox tbX = new TextBox();
        private TextBox tbG = new TextBox();
        private TextBox tbB = new TextBox();
        /// <summary>
        /// Two columns: labels in column 0 and editors in column 1, one row per curve property, as
        /// AddRow lays them out.
        /// </summary>
        private TableLayoutPanel tableDetails = new TableLayoutPanel();

        public ApplicationDetails4NoseCurves()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told the view is ready before the base raises the Load event.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// The injected presenter learns its view here, so the presenter and view point at each
        /// other from the moment of injection.
        /// </summary>
        [CreateNew]
        public ApplicationDetails4NoseCurvesPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
            get
            {
                return _presenter;
            }
        }

        #region EventHandlers

        /// <summary>
        /// The root (data "VSCs") matches no curve and leaves the view empty.
        /// </summary>
        [EventSubscription("ApplicationDetailsTreeNodeSelected")]
        public void OnTreeNodeSelected(object sender, EventArgs<string> e)
        {
            // The same broker events also serve other application kinds; only events whose sender
            // text is the VSCs root are handled here.
            if (sender.ToString() != TreeTypes.VSCs.ToString()) return;

            _presenter.UpdateAfterTVSelect(e.Data);
            // Clears a wait cursor left by an earlier new, delete or duplicate request.
            ResetEggPtr();
        }

        [EventSubscription("ApplicationDetailsTreeNodeNew")]
        public void OnTreeNodeNew(object sender, EventArgs<string> e)
        {
            if (sender.ToString() != TreeTypes.VSCs.ToString()) return;

            // The wait cursor stays until ResetEggPtr runs, either from the presenter through the
            // interface or on the next tree selection.
            Cursor = Cursors.WaitCursor;
            _presenter.NewNoseCurve();
        }

        [EventSubscription("ApplicationDetailsTreeNodeDelete")]
        public void OnTreeNodeDelete(object sender, EventArgs<string> e)
        {
            if (sender.ToString() != TreeTypes.VSCs.ToString()) return;

            Cursor = Cursors.WaitCursor;
            _presenter.DeleteNoseCurve(e.Data);
        }

        [EventSubscription("ApplicationDetailsTreeNodeDuplicate")]
        public void OnTreeNodeDuplicate(object sender, EventArgs<string> e)
        {
            if (sender.ToString() != TreeTypes.VSCs.ToString()) return;
            // An id containing the tree's root marker is not a single curve, so nothing is
            // duplicated.
            if (e.Data.IndexOf(NodeTree.ROOT) >= 0) return;

            Cursor = Cursors.WaitCursor;
            _presenter.DuplicateNoseCurve(e.Data);
        }

        #endregion

        #region IApplicationDetails4NoseCurves

        /// <summary>
        /// Sets the wait cursor; ResetEggPtr restores the default cursor.
        /// </summary>
        public void EggPtr()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ResetEggPtr()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Empties the fields; the view stays visible only on the curves' page, the fields appear
        /// when a curve is shown.
        /// </summary>
        public void ShowInit(TreeTypes tt)
        {
            // Visible is set before the table is hidden, so on the VSCs page the control stays
            // shown but empty until ShowCommon runs.
            Visible = (TreeTypes.VSCs == tt);
            tableDetails.Visible = false;
            foreach (Control c in tableDetails.Controls)
            {
                if (c is TextBox) c.Text = string.Empty;
            }
            // tbID is not among the table's controls, so the loop above does not clear it.
            tbID.Text = string.Empty;
        }

        /// <summary>
        /// The line parameters are formatted with the current culture, while the id uses the
        /// invariant culture.
        /// </summary>
        public void Show1PMUusingNames(uint id, string Name, double Pmax, double Umax, string VIRefIDname, string CIRefIDname, double BMicroSiemens, double GMicroSiemens, double XOhm, double ROhm)
        {
            ShowCommon(id, Name, Pmax, Umax, VIRefIDname, CIRefIDname, false);
            tbB.Text = BMicroSiemens.ToString();
            tbG.Text = GMicroSiemens.ToString();
            tbX.Text = XOhm.ToString();
            tbR.Text = ROhm.ToString();
        }

        public void Show2PMUusingNames(uint id, string Name, double Pmax, double Umax, string VIRefIDname, string CIRefIDname, string VORefIDname, string CORefIDname)
        {
            ShowCommon(id, Name, Pmax, Umax, VIRefIDname, CIRefIDname, true);
            tbVO.Text = VORefIDname;
            tbCO.Text = CORefIDname;
            // The output references are colored here and not in ShowCommon, because they exist
            // only in the two-PMU form.
            tbVO.BackColor = _presenter.IsValidVoltage(tbVO.Text) ? SystemColors.Window : EColors.error;
            tbCO.BackColor = _presenter.IsValidCurrent(tbCO.Text) ? SystemColors.Window : EColors.error;
        }

        #endregion

        /// <summary>
        /// Pmax is kept in W and Umax in V; the presenter multiplies what is typed in MW and kV accordingly.
        /// </summary>
        private void ShowCommon(uint id, string name, double pmax, double umax, string vi, string ci, bool twoPMUs)
        {
            // Set first, because the duplicate-name check below reads tbID.Text to leave the
            // curve's own name out.
            tbID.Text = id.ToString(CultureInfo.InvariantCulture);
            tbName.Text = name;
            rb1PMU.Checked = !twoPMUs;
            rb2PMU.Checked = twoPMUs;
            // Example: a stored pmax of 250000000 W shows as 250, and a umax of 400000 V shows as
            // 400.
            tbPmax.Text = (pmax / 1000000).ToString();
            tbUmax.Text = (umax / 1000).ToString();
            tbVI.Text = vi;
            tbCI.Text = ci;
            // An empty name is an error without asking the presenter; otherwise the name is an
            // error when another curve already uses it.
            tbName.BackColor = (string.IsNullOrEmpty(name) || _presenter.NameIsDuplicate(name, tbID.Text)) ? EColors.error : SystemColors.Window;
            tbVI.BackColor = _presenter.IsValidVoltage(vi) ? SystemColors.Window : EColors.error;
            tbCI.BackColor = _presenter.IsValidCurrent(ci) ? SystemColors.Window : EColors.error;
            foreach (TextBox tb in new TextBox[] { tbVO, tbCO })
                tableDetails.GetControlFromPosition(0, tableDetails.GetRow(tb)).Visible = tb.Visible = twoPMUs;
            foreach (TextBox tb in new TextBox[] { tbR, tbX, tbG, tbB })
                tableDetails.GetControlFromPosition(0, tableDetails.GetRow(tb)).Visible = tb.Visible = !twoPMUs;
            // The table is shown only after all values and row visibilities are set.
            tableDetails.Visible = true;
            Visible = true;
        }

        #region ControlHandlers

        /// <summary>
        /// Only rb2PMU is wired. The two buttons share one panel, so checking either one changes
        /// rb2PMU and lands here.
        /// </summary>
        private void rb2PMU_CheckedChanged(object sender, EventArgs e)
        {
            // While the presenter fills the view the change is not taken; a change by the user
            // is saved and the view shown again in the other form.
            if (_presenter.UpdateAfterTextChanged(tbID.Text, NoseCurveTypeOfInfo.Type,
                (rb2PMU.Checked ? NoseCurve.NCType.Type2PMU : NoseCurve.NCType.Type1PMU).ToString()))
            {
                _presenter.UpdateAfterTVSelect(tbID.Text);
            }
        }

        private void tb_Leave(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // The Tag set by AddRow tells the presenter which curve property the text is for; only
            // non-reference boxes get this handler.
            _presenter.UpdateAfterTextChanged(tbID.Text, (NoseCurveTypeOfInfo)tb.Tag, tb.Text);
            if (tb == tbName)
            {
                // The name is checked again after it is saved, using the same rule as ShowCommon.
                tbName.BackColor = (string.IsNullOrEmpty(tbName.Text) || _presenter.NameIsDuplicate(tbName.Text, tbID.Text)) ? EColors.error : SystemColors.Window;
            }
        }

        /// <summary>
        /// The drag data is the measurement list's selection; its first item's Tag holds the ids.
        /// </summary>
        private static ListViewItemTagData DraggedItem(DragEventArgs e)
        {
            ListView.SelectedListViewItemCollection c = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));
            // Null when the drag carries no list selection or an empty one; only the first
            // selected item counts.
            return (c == null || c.Count == 0) ? null : (ListViewItemTagData)c[0].Tag;
        }

        private static bool Fits(TextBox tb, ListViewItemTagData data)
        {
            // Voltage slots accept only items whose unit passes the voltage check, and current
            // slots only those passing the current check. Any other tag, or no item, never fits.
            return data != null && (((tb.Tag.Equals(NoseCurveTypeOfInfo.VIRefID) || tb.Tag.Equals(NoseCurveTypeOfInfo.VORefID)) && ApplicationDetails4NoseCurvesPresenter.AllowDragAndDropVoltage(data.UnitId))
                || ((tb.Tag.Equals(NoseCurveTypeOfInfo.CIRefID) || tb.Tag.Equals(NoseCurveTypeOfInfo.CORefID)) && ApplicationDetails4NoseCurvesPresenter.AllowDragAndDropCurrent(data.UnitId)));
        }

        private void tbRef_DragOver(object sender, DragEventArgs e)
        {
            // Copy is shown only over a box that would accept the item; otherwise the drop is
            // refused.
            e.Effect = Fits((TextBox)sender, DraggedItem(e)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void tbRef_DragDrop(object sender, DragEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            ListViewItemTagData data = DraggedItem(e);
            // The drop checks the item again on its own, so an unfitting drop changes nothing.
            if (!Fits(tb, data)) return;

            // The box shows the measurement's name, while the presenter receives its id as
            // invariant text.
            tb.Text = _presenter.GetNameOfMeasurement(data.MeasurementId);
            tb.BackColor = SystemColors.Window;
            _presenter.UpdateAfterTextChanged(tbID.Text, (NoseCurveTypeOfInfo)tb.Tag, data.MeasurementId.ToString(CultureInfo.InvariantCulture));
        }

        #endregion

        /// <summary>
        /// Places the label in column 0 and the control in column 1 of the next row, then raises
        /// RowCount so the following call starts a new row.
        /// </summary>
        private void AddRow(string label, Control control, object info)
        {
            Label l = new Label();
            l.Text = label;
            l.AutoSize = true;
            l.Anchor = AnchorStyles.Left;
            control.Tag = info;
            control.Width = 250;
            tableDetails.Controls.Add(l, 0, tableDetails.RowCount);
            tableDetails.Controls.Add(control, 1, tableDetails.RowCount++);
            TextBox tb = control as TextBox;
            if (tb == null) return;
            // The four measurement properties end in RefID, and those boxes become read-only drop
            // targets. Every other text box saves its value on Leave. The type panel is not a
            // TextBox and returns above with neither.
            if (info.ToString().EndsWith("RefID", StringComparison.Ordinal))
            {
                // Measurements are only dragged in from the measurement list.
                tb.ReadOnly = true;
                tb.AllowDrop = true;
                tb.DragOver += new DragEventHandler(tbRef_DragOver);
                tb.DragDrop += new DragEventHandler(tbRef_DragDrop);
            }
            else
            {
                tb.Leave += new EventHandler(tb_Leave);
            }
        }

        /// <summary>
        /// Builds the whole layout in code. tbID is hidden and added to the control itself, not to
        /// the table, so it takes no row and ShowInit clears it separately.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label title = new Label();
            title.Text = "Application - Voltage stability curve";
            title.Font = new Font(this.Font, FontStyle.Bold);
            title.Dock = DockStyle.Top;
            this.tableDetails.Dock = DockStyle.Fill;
            this.tableDetails.ColumnCount = 2;
            this.tableDetails.AutoScroll = true;
            this.rb1PMU.Text = "1 PMU";
            this.rb2PMU.Text = "2 PMUs";
            this.rb2PMU.CheckedChanged += new EventHandler(this.rb2PMU_CheckedChanged);
            FlowLayoutPanel type = new FlowLayoutPanel();
            type.AutoSize = true;
            type.Controls.Add(this.rb1PMU);
            type.Controls.Add(this.rb2PMU);
            this.tbID.Visible = false;
            AddRow("Name", this.tbName, NoseCurveTypeOfInfo.Name);
            AddRow("Type", type, NoseCurveTypeOfInfo.Type);
            AddRow("Pmax [MW]", this.tbPmax, NoseCurveTypeOfInfo.Pmax);
            AddRow("Umax [kV]", this.tbUmax, NoseCurveTypeOfInfo.Umax);
            AddRow("Voltage (input)", this.tbVI, NoseCurveTypeOfInfo.VIRefID);
            AddRow("Current (input)", this.tbCI, NoseCurveTypeOfInfo.CIRefID);
            AddRow("Voltage (output)", this.tbVO, NoseCurveTypeOfInfo.VORefID);
            AddRow("Current (output)", this.tbCO, NoseCurveTypeOfInfo.CORefID);
            AddRow("R [Ohm]", this.tbR, NoseCurveTypeOfInfo.ROhm);
            AddRow("X [Ohm]", this.tbX, NoseCurveTypeOfInfo.XOhm);
            AddRow("G [µS]", this.tbG, NoseCurveTypeOfInfo.GMicroSiemens);
            AddRow("B [µS]", this.tbB, NoseCurveTypeOfInfo.BMicroSiemens);
            // An empty last row takes the room left below, which the last row otherwise gets.
            this.tableDetails.RowCount++;
            this.Controls.Add(this.tableDetails);
            this.Controls.Add(title);
            this.Controls.Add(this.tbID);
            this.Name = "ApplicationDetails4NoseCurves";
            this.Size = new Size(450, 400);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The presenter is disposed along with the view, since the view holds the only
            // reference shown here.
            if (disposing && _presenter != null)
                _presenter.Dispose();
            base.Dispose(disposing);
        }
    }
}
