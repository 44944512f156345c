/*
 * Shows and edits the six limits of one measurement curve (Max3 down to Min3) in a small grid.
 * Each row holds a name, an enable checkbox and the value text. The presenter fills the grid
 * through UpdateCurveLimit, which mutes CellValueChanged while it writes. User edits are checked
 * against a number pattern and reported through OnLimitChanged using one shared NewLimitData
 * object. Checkbox clicks are reported the same way, and text edits also raise OnCellEdit. The
 * close button publishes a global CloseLimitViewEvent carrying the data stored in the control's
 * Tag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;

using Siemens.Energy.Siguard.UI;
using Siemens.Energy.Siguard.UI.Domain;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule.Properties;
using System.Globalization;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    [SmartPart]
    public partial class CurveLimitView : UserControl, ICurveLimitView
    {
        /// <summary>
        /// Injected through the M_LimitService setter below.
        /// </summary>
        private ILimitService m_LimitService;
        /// <summary>
        /// One NewLimitData instance is reused for every change notification. Each handler
        /// overwrites its fields before raising OnLimitChanged, and MeasurementID comes from the
        /// latest UpdateCurveLimit call.
        /// </summary>
        private NewLimitData _newLimit = new NewLimitData();
        /// <summary>
        /// Set by the presenter through LimitChanged. When a text edit ends, its negation is passed
        /// to OnCellEdit.
        /// </summary>
        private bool m_LimitChanged = false;
        /// <summary>
        /// Last accepted value text per row, indexed like the grid rows (0 = Max3 … 5 = Min3). It
        /// is used to revert invalid input and to detect whether an edit really changed the value.
        /// </summary>
        private List<string> _lastTextList = new List<string>();
        /// <summary>
        /// Configured value text per row, same indexing, used only to build the "configured limit"
        /// tooltip.
        /// </summary>
        private List<string> _configTextList = new List<string>();
        /// <summary>
        /// Invariant culture fixes the decimal separator to "." for formatting, parsing and the
        /// pattern in IsTextRegular, so "12.5" is accepted and "12,5" is not.
        /// </summary>
        CultureInfo ci = CultureInfo.InvariantCulture;

        public CurveLimitView()
        {
            InitializeComponent();

            // The handler is detached while rows and names are seeded. The name column is also a
            // text box column, so the handler would otherwise treat it as a value cell and look
            // for a checkbox at column -1.
            this.curveLimitDataGridView.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(this.curveLimitDataGridView_CellValueChanged);

            // Six fixed rows; every other method relies on the mapping row 0 = Max3, 1 = Max2, 2 =
            // Max1, 3 = Min1, 4 = Min2, 5 = Min3.
            this.curveLimitDataGridView.RowCount = 6;

            curveLimitDataGridView.Rows[0].Cells[0].Value = "Max3";
            curveLimitDataGridView.Rows[1].Cells[0].Value = "Max2";
            curveLimitDataGridView.Rows[2].Cells[0].Value = "Max1";
            curveLimitDataGridView.Rows[3].Cells[0].Value = "Min1";
            curveLimitDataGridView.Rows[4].Cells[0].Value = "Min2";
            curveLimitDataGridView.Rows[5].Cells[0].Value = "Min3";

            this.curveLimitDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.curveLimitDataGridView_CellValueChanged);
            // Begin/end edit handlers are attached here only, so they fire for user edits after
            // construction.
            this.curveLimitDataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(curveLimitDataGridView_CellBeginEdit);
            this.curveLimitDataGridView.CellEndEdit += new DataGridViewCellEventHandler(curveLimitDataGridView_CellEndEdit);

            // Both lists need six null slots up front because the handlers index them directly by
            // row.
            for (int i = 0; i < 6; i++)
                _lastTextList.Add(null);

            for (int i = 0; i < 6; i++)
                _configTextList.Add(null);
        }

        #region [ICurveLimitView]

        [EventPublication("CloseLimitViewEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<Siemens.Energy.Siguard.UI.Domain.ChartModule.Types.CloseLimitViewData>> CloseLimitViewEvent;
        public event EventHandler<NewLimitData> OnLimitChanged;
        public event EventHandler<CellEditEventArgs> OnCellEdit;

        /// <summary>
        /// Calls into the presenter before the base load. This relies on the Presenter property
        /// having been injected first; otherwise _presenter is null here.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this._presenter.OnViewReady();

            base.OnLoad(e);
        }

        public void LimitChanged(bool value)
        {
            m_LimitChanged = value;
        }

        /// <summary>
        /// For example "kV" becomes "[kV]" in the header label.
        /// </summary>
        public void SetUnitName(string unitName)
        {
            string newUnit = "[" + unitName + "]";
            this.unitLabel.Text = newUnit;
        }

        public void SetFrameColor(Color frameColor)
        {
            // The outer panel is 6 pixels larger in each direction than the inner panel, which
            // sits at (3,3). This leaves a 3-pixel border of frameColor on every side.
            this.curveLimitOutPanel.Size = new Size(148, 175);
            this.curveLimitOutPanel.BackColor = frameColor;

            this.curveLimitInPanel.Size = new Size(142, 169);
            // The inner background comes from the skin service of the presenter's WorkItem, so
            // this needs the presenter and its WorkItem to be set.
            ISkinObject skin = this._presenter.WorkItem.Services.Get<ISkinObject>();
            curveLimitInPanel.BackColor = skin.GetLightButtonBackgoundSkinColor();

            this.curveLimitInPanel.Visible = true;
            this.curveLimitOutPanel.Visible = true;
        }

        /// <summary>
        /// Colors column 1, the checkbox, of the row matching limitType. Types outside the six
        /// cases leave the grid unchanged.
        /// </summary>
        public void SetCheckBoxColor(eLimitType limitType, Color newColor)
        {
            switch (limitType)
            {
                case eLimitType.MinLimit3: curveLimitDataGridView.Rows[5].Cells[1].Style.BackColor = newColor; break;
                case eLimitType.MinLimit2: curveLimitDataGridView.Rows[4].Cells[1].Style.BackColor = newColor; break;
                case eLimitType.MinLimit1: curveLimitDataGridView.Rows[3].Cells[1].Style.BackColor = newColor; break;
                case eLimitType.MaxLimit1: curveLimitDataGridView.Rows[2].Cells[1].Style.BackColor = newColor; break;
                case eLimitType.MaxLimit2: curveLimitDataGridView.Rows[1].Cells[1].Style.BackColor = newColor; break;
                case eLimitType.MaxLimit3: curveLimitDataGridView.Rows[0].Cells[1].Style.BackColor = newColor; break;
            }
        }

        /// <summary>
        /// Same row mapping as SetCheckBoxColor, but colors column 2, the value text.
        /// </summary>
        public void SetTextBoxColor(eLimitType limitType, Color newColor)
        {
            switch (limitType)
            {
                case eLimitType.MinLimit3: curveLimitDataGridView.Rows[5].Cells[2].Style.BackColor = newColor; break;
                case eLimitType.MinLimit2: curveLimitDataGridView.Rows[4].Cells[2].Style.BackColor = newColor; break;
                case eLimitType.MinLimit1: curveLimitDataGridView.Rows[3].Cells[2].Style.BackColor = newColor; break;
                case eLimitType.MaxLimit1: curveLimitDataGridView.Rows[2].Cells[2].Style.BackColor = newColor; break;
                case eLimitType.MaxLimit2: curveLimitDataGridView.Rows[1].Cells[2].Style.BackColor = newColor; break;
                case eLimitType.MaxLimit3: curveLimitDataGridView.Rows[0].Cells[2].Style.BackColor = newColor; break;
            }
        }

        /// <summary>
        /// Writes each new limit into its row and records it in _lastTextList. It also looks up the
        /// configured limit of the same type to keep the tooltip text. Rows whose type is absent
        /// from newLimits keep their previous contents.
        /// </summary>
        public void UpdateCurveLimit(long id, List<LimitData> configLimits, List<LimitData> newLimits)
        {
            // Detached so that these programmatic writes do not come back as user edits and raise
            // OnLimitChanged.
            this.curveLimitDataGridView.CellValueChanged -= new System.Windows.Forms.DataGridViewCellEventHandler(this.curveLimitDataGridView_CellValueChanged);

            _newLimit.MeasurementID = id;

            foreach (LimitData limit in newLimits)
            {
                eLimitType type = limit.Type;

                switch (type)
                {
                    case eLimitType.MaxLimit3:          // index == 0

                        // The same string goes to the cell and to _lastTextList, so a later edit
                        // that restores this text compares equal and raises nothing.
                        curveLimitDataGridView.Rows[0].Cells[2].Value = _lastTextList[0] = limit.Value.ToString(ci);
                        curveLimitDataGridView.Rows[0].Cells[1].Value = limit.Enabled;

                        // Only the first configured entry of the matching type is used; the loop
                        // breaks after it.
                        foreach (LimitData configLimit in configLimits)
                        {
                            if (configLimit.Type == eLimitType.MaxLimit3)
                            {
                                _configTextList[0] = configLimit.Value.ToString(ci);

                                // The tooltip is written only when the shown value differs from
                                // the configured one.
                                if (limit.Value != configLimit.Value)
                                {
                                    curveLimitDataGridView.Rows[0].Cells[2].ToolTipText = " configured limit \n " + (("" == _configTextList[0]) ? "none" : _configTextList[0]);
                                }

                                break;
                            }
                        }

                        break;

                    case eLimitType.MaxLimit2:          // index == 1

                        curveLimitDataGridView.Rows[1].Cells[2].Value = _lastTextList[1] = limit.Value.ToString(ci);
                        curveLimitDataGridView.Rows[1].Cells[1].Value = limit.Enabled;

                        foreach (LimitData configLimit in configLimits)
                        {
                            if (configLimit.Type == eLimitType.MaxLimit2)
                            {
                                _configTextList[1] = configLimit.Value.ToString(ci);

                                if (limit.Value != configLimit.Value)
                                {
                                    curveLimitDataGridView.Rows[1].Cells[2].ToolTipText = " configured limit \n " + (("" == _configTextList[1]) ? "none" : _configTextList[1]);
                                }

                                break;
                            }
                        }

                        break;

                    case eLimitType.MaxLimit1:          // index == 2

                        curveLimitDataGridView.Rows[2].Cells[2].Value = _lastTextList[2] = limit.Value.ToString(ci);
                        curveLimitDataGridView.Rows[2].Cells[1].Value = limit.Enabled;

                        foreach (LimitData configLimit in configLimits)
                        {
                            if (configLimit.Type == eLimitType.MaxLimit1)
                            {
                                _configTextList[2] = configLimit.Value.ToString(ci);

                                if (limit.Value != configLimit.Value)
                                {
                                    curveLimitDataGridView.Rows[2].Cells[2].ToolTipText = " configured limit \n " + (("" == _configTextList[2]) ? "none" : _configTextList[2]);
                                }

                                break;
                            }
                        }

                        break;

                    case eLimitType.MinLimit1:          // index == 3

                        curveLimitDataGridView.Rows[3].Cells[2].Value = _lastTextList[3] = limit.Value.ToString(ci);
                        curveLimitDataGridView.Rows[3].Cells[1].Value = limit.Enabled;

                        foreach (LimitData configLimit in configLimits)
                        {
                            if (configLimit.Type == eLimitType.MinLimit1)
                            {
                                _configTextList[3] = configLimit.Value.ToString(ci);

                                if (limit.Value != configLimit.Value)
                                {
                                    curveLimitDataGridView.Rows[3].Cells[2].ToolTipText = " configured limit \n " + (("" == _configTextList[3]) ? "none" : _configTextList[3]);
                                }

                                break;
                            }
                        }

                        break;

                    case eLimitType.MinLimit2:          // index == 4

                        curveLimitDataGridView.Rows[4].Cells[2].Value = _lastTextList[4] = limit.Value.ToString(ci);
                        curveLimitDataGridView.Rows[4].Cells[1].Value = limit.Enabled;

                        foreach (LimitData configLimit in configLimits)
                        {
                            if (configLimit.Type == eLimitType.MinLimit2)
                            {
                                _configTextList[4] = configLimit.Value.ToString(ci);

                                if (limit.Value != configLimit.Value)
                                {
                                    curveLimitDataGridView.Rows[4].Cells[2].ToolTipText = " configured limit \n " + (("" == _configTextList[4]) ? "none" : _configTextList[4]);
                                }

                                break;
                            }
                        }

                        break;

                    case eLimitType.MinLimit3:          // index == 5

                        curveLimitDataGridView.Rows[5].Cells[2].Value = _lastTextList[5] = limit.Value.ToString(ci);
                        curveLimitDataGridView.Rows[5].Cells[1].Value = limit.Enabled;

                        foreach (LimitData configLimit in configLimits)
                        {
                            if (configLimit.Type == eLimitType.MinLimit3)
                            {
                                _configTextList[5] = configLimit.Value.ToString(ci);

                                if (limit.Value != configLimit.Value)
                                {
                                    curveLimitDataGridView.Rows[5].Cells[2].ToolTipText = " configured limit \n " + (("" == _configTextList[5]) ? "none" : _configTextList[5]);
                                }

                                break;
                            }
                        }

                        break;
                }
            }

            // Reattached only after all rows are written.
            this.curveLimitDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.curveLimitDataGridView_CellValueChanged);
        }

        #endregion

        #region [Event Handling]

        //one of the cells' value has changed
        private void curveLimitDataGridView_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Only text box cells outside the header row are handled. In practice this is the
            // value column, because the name column is read-only. The checkbox is expected
            // directly to its left.
            if (e.RowIndex != -1 && curveLimitDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewTextBoxCell)
            {
                DataGridViewTextBoxCell currentCell = (DataGridViewTextBoxCell)curveLimitDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                string currentText = (string)currentCell.Value;

                DataGridViewCheckBoxCell cbCell = (DataGridViewCheckBoxCell)curveLimitDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex - 1];

                // A null value, for example a cleared cell, is treated as empty text. Empty text
                // fails the pattern, so the previous text is restored.
                if (currentText == null)
                    currentText = "";

                //if the string contains invalid character
                //reset to last text
                if (IsTextRegular(currentText))
                {
                    _newLimit.NewValue = Convert.ToDouble(currentCell.Value, ci);

                    // A null entry in _lastTextList converts to 0, so on a row never filled,
                    // typing "0" is treated as no change. Example: last "10", typed "12.5"
                    // compares 10 != 12.5, so it is reported; typed "10.0" compares equal and
                    // nothing is raised.
                    if ("" == _lastTextList[e.RowIndex] || Convert.ToDouble(_lastTextList[e.RowIndex], ci) != _newLimit.NewValue)
                    {
                        _newLimit.StateChanged = false;
                        _newLimit.ValueChanged = true;

                        // NewState takes the current checkbox state. If the checkbox holds neither
                        // a bool nor a string, NewState keeps whatever the shared _newLimit last
                        // held.
                        if (cbCell.Value is bool)
                        {
                            _newLimit.NewState = (bool)cbCell.Value;
                        }
                            //This case should not be occurred, as for now, it demands setting from outside
                        else if (cbCell.Value is String)
                        {
                            if ("false" == (string)cbCell.Value)
                                _newLimit.NewState = false;
                            else if ("true" == (string)cbCell.Value)
                                _newLimit.NewState = true;
                        }

                        // Maps the row back to its limit type, the reverse of the mapping in
                        // UpdateCurveLimit.
                        switch (e.RowIndex)
                        {
                            case 0: _newLimit.LimitType = eLimitType.MaxLimit3; break;
                            case 1: _newLimit.LimitType = eLimitType.MaxLimit2; break;
                            case 2: _newLimit.LimitType = eLimitType.MaxLimit1; break;
                            case 3: _newLimit.LimitType = eLimitType.MinLimit1; break;
                            case 4: _newLimit.LimitType = eLimitType.MinLimit2; break;
                            case 5: _newLimit.LimitType = eLimitType.MinLimit3; break;
                        }

                        // Accepting the text here means a later invalid entry reverts to this
                        // value, not the one from UpdateCurveLimit.
                        _lastTextList[e.RowIndex] = (string)currentCell.Value;
                        // After any accepted edit, the tooltip shows the configured value, whether
                        // or not it differs.
                        curveLimitDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = " configured limit \n " + ("" == _configTextList[e.RowIndex] ? "none" : _configTextList[e.RowIndex]);

                        if (_newLimit.ValueChanged)
                            OnLimitChanged(currentCell, _newLimit);
                    }
                }
                else
                {
                    // Restoring the cell raises CellValueChanged again. The restored text normally
                    // passes the pattern and equals the last text, so nothing more is reported.
                    currentCell.Value = _lastTextList[e.RowIndex];
                }
            }
        }

        /// <summary>
        /// Handles clicks on the checkbox column. The checkbox value is flipped here in code and
        /// reported together with the current value text of the next column.
        /// </summary>
        private void curveLimitDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1 && curveLimitDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewCheckBoxCell)
            {
                DataGridViewCheckBoxCell cbCell = (DataGridViewCheckBoxCell)curveLimitDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                _newLimit.StateChanged = true;
                _newLimit.ValueChanged = false;

                _newLimit.NewValue = Convert.ToDouble(curveLimitDataGridView[e.ColumnIndex + 1, e.RowIndex].Value, ci);

                if (cbCell.Value is bool)
                {
                    // The flip is done here rather than left to the grid, so the reported NewState
                    // matches what the cell shows after this call.
                    cbCell.Value = !(bool)cbCell.Value;
                    _newLimit.NewState = (bool)cbCell.Value;
                }
                    //This case should not be occurred, as for now, it demands setting from outside
                else if (cbCell.Value is String)
                {
                    if ("false" == (string)cbCell.Value)
                    {
                        cbCell.Value = true;
                        _newLimit.NewState = true;
                    }
                    else if ("true" == (string)cbCell.Value)
                    {
                        cbCell.Value = false;
                        _newLimit.NewState = false;
                    }
                }

                switch (e.RowIndex)
                {
                    case 0: _newLimit.LimitType = eLimitType.MaxLimit3; break;
                    case 1: _newLimit.LimitType = eLimitType.MaxLimit2; break;
                    case 2: _newLimit.LimitType = eLimitType.MaxLimit1; break;
                    case 3: _newLimit.LimitType = eLimitType.MinLimit1; break;
                    case 4: _newLimit.LimitType = eLimitType.MinLimit2; break;
                    case 5: _newLimit.LimitType = eLimitType.MinLimit3; break;
                }

                // StateChanged was just set to true, so every checkbox click on a data row raises
                // OnLimitChanged with the checkbox cell as sender.
                if (_newLimit.StateChanged)
                    OnLimitChanged(cbCell, _newLimit);

            }
        }

        /// <summary>
        /// Forwards to the click handler, so a content double-click is handled as another toggle.
        /// </summary>
        private void curveLimitDataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            curveLimitDataGridView_CellContentClick(sender, e);
        }

        /// <summary>
        /// While a value is being typed, the close button is disabled and OnCellEdit is raised with
        /// true.
        /// </summary>
        private void curveLimitDataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex != -1 && curveLimitDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] is System.Windows.Forms.DataGridViewTextBoxCell)
            {
                Trace.WriteLine("Cell Begin Edit");
                closeToolStripButton.Enabled = false;
                OnCellEdit(sender, new CellEditEventArgs(true));
            }
        }

        /// <summary>
        /// Re-enables the close button. It then reports !m_LimitChanged, so a pending limit change
        /// makes the flag false.
        /// </summary>
        private void curveLimitDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1 && curveLimitDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] is System.Windows.Forms.DataGridViewTextBoxCell)
            {
                Trace.WriteLine("Cell End Edit");
                closeToolStripButton.Enabled = true;
                OnCellEdit(sender, new CellEditEventArgs(!m_LimitChanged));
            }
        }

        /// <summary>
        /// Walks up from the clicked button to find the enclosing view: strip → header table →
        /// outer layout table (held in the local named headerTableLayoutPanel) → inner panel →
        /// outer panel → this CurveLimitView.
        /// </summary>
        private void closeToolStripButton_Click(object sender, EventArgs e)
        {
            ToolStripButton closeButton = (ToolStripButton)sender;
            ToolStrip closeButtonToolStrip = closeButton.Owner;
            TableLayoutPanel headerTableLayoutPanel = (TableLayoutPanel)closeButtonToolStrip.Parent.Parent;

            Panel curveLimitInPanel = (Panel)headerTableLayoutPanel.Parent;
            Panel curveLimitOutPanel = (Panel) curveLimitInPanel.Parent;

            CurveLimitView currentCurveLimit = (CurveLimitView)curveLimitOutPanel.Parent;

            if (null != this.CloseLimitViewEvent)
            {
                // The view's Tag must hold a CloseLimitViewTagData set elsewhere; the cast throws
                // if it holds anything else.
                CloseLimitViewTagData tagData =
                    (CloseLimitViewTagData)(currentCurveLimit.Tag);

                // Published through the CompositeUI event broker with global scope. It carries the
                // view itself plus the measurement id and class from the Tag.
                this.CloseLimitViewEvent(this, new DataEventArgs<CloseLimitViewData>(new CloseLimitViewData(currentCurveLimit, tagData.MeasurementId, tagData.MeasurementClass, false, true)));
            }
        }

        #endregion

        #region [private function]
        /// <summary>
        /// With the invariant separator the pattern becomes ^[-+]?[0-9]+[\.]?[0-9]*$. "-3", "+7.25"
        /// and "4." match; ".5", "1e3" and "" do not. A new Regex is built on each call.
        /// </summary>
        private bool IsTextRegular(String text)
        {
            String strRegex = @"^[-+]?[0-9]+[\" + ci.NumberFormat.NumberDecimalSeparator + "]?[0-9]*$";

            Regex re = new Regex(strRegex);

            return re.IsMatch(text);
        }

        #endregion

        /// <summary>
        /// Moves keyboard focus to the strip as soon as the pointer enters it, taking focus away
        /// from the grid.
        /// </summary>
        private void closeButtonToolStrip_MouseEnter(object sender, EventArgs e)
        {
            closeButtonToolStrip.Focus();
        }

        #region [ DI ]

        /// <summary>
        /// Set the associated Presenter
        /// </summary>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public CurveLimitViewPresenter Presenter
        {
            // ObjectBuilder injects a new presenter through [CreateNew]; the setter also gives the
            // presenter its back-reference to this view.
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        /// <summary>
        /// Track the smart part presenter
        /// </summary>
        private CurveLimitViewPresenter _presenter;

        /// <summary>
        /// Disposes the injected presenter along with the designer's component container, which
        /// owns the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(null != this._presenter)
                    this._presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Set the service instance
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public ILimitService M_LimitService
        {
            // Filled by CompositeUI through [ServiceDependency] when the view is built.
            set
            {
                m_LimitService = value;
            }
        }

        #endregion
    }
}
