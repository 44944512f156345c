using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.PMUConfigModule
{
    /// <summary>
    /// The PMU tab: the tree "All PMUs" with New, Duplicate and Delete, the grid of the selected
    /// PMU device and PMU, and the measurement grid. Edits go to PMUViewPresenter.
    /// </summary>
    [SmartPart]
    public class PMUView : UserControl, IPMUView, ISmartPartInfoProvider
    {
        // The device grid's columns carry the field names PMUViewPresenter.OnPMUDevInfoChanged
        // takes; the bits are those of ValidatePMUDev (first eight columns) and ValidatePMU (last
        // two) that colour the column.
        private static readonly string[] configColumns = { "tbPMUDevName", "tbPMUDevID", "tbIPAddr", "tbPort", "tbUDPPort", "cbComType", "cbRepRate", "tbTimeout", "tbPMUName", "tbPMUID" };
        private static readonly string[] configHeaders = { "Device name", "Device ID", "IP address", "Port", "UDP port", "Comm type (tcp/udp)", "Rep rate", "Timeout", "PMU name", "PMU ID" };
        private static readonly short[] configBits = { 128, 8 | 1024, 2 | 2048, 4 | 2048, 64, 1, 16, 32, 2, 1 };

        // The measurement grid's columns in the order of the presenter's dgvPMUsColIdx; the last,
        // hidden one holds the measurement's index iM.
        private static readonly string[] measurementColumns = { "MmID", "MmName", "PMUDevName", "PMUID", "Index", "MmType", "MmUnit", "MmArchive", "MmNominalAct", "MmNominalVal", "MmLow3Act", "MmLow3Val", "MmLow2Act", "MmLow2Val", "MmLow1Act", "MmLow1Val", "MmHigh1Act", "MmHigh1Val", "MmHigh2Act", "MmHigh2Val", "MmHigh3Act", "MmHigh3Val", "HasPSSFactor", "PSSFactor", "iM" };
        private static readonly string[] measurementHeaders = { "ID", "Name", "PMU device", "PMU ID", "Index", "Type", "Unit", "Archive", "Nominal", "Value", "Low 3", "Value", "Low 2", "Value", "Low 1", "Value", "High 1", "Value", "High 2", "Value", "High 3", "Value", "PSS", "PSS factor", "iM" };

        private readonly TreeView pmuTreeView = new TreeView();
        private readonly DataGridView pmuConfigGrid = new DataGridView();
        private readonly DataGridView measurementGrid = new MeasurementGridView();
        private PMUViewPresenter _presenter;
        private bool userChangedPMUDevInfo;

        public PMUView()
        {
            // Icons by the service's node types: root, PMU device, PMU, critical.
            ImageList images = new ImageList();
            foreach (Color color in new Color[] { Color.SteelBlue, Color.SeaGreen, Color.Goldenrod, Color.Red })
            {
                Bitmap image = new Bitmap(16, 16);
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.FillEllipse(new SolidBrush(color), 3, 3, 10, 10);
                }
                images.Images.Add(image);
            }
            pmuTreeView.ImageList = images;
            pmuTreeView.HideSelection = false;
            pmuTreeView.Dock = DockStyle.Fill;
            pmuTreeView.AfterSelect += delegate(object sender, TreeViewEventArgs e) { _presenter.OnTreeNodeSelect(e); };

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add("New", null, delegate { _presenter.OnCreateNew(); });
            toolStrip.Items.Add("Duplicate", null, delegate { _presenter.OnDuplicateSelectedTreeViewItem(); });
            toolStrip.Items.Add("Delete", null, delegate { _presenter.OnDeleteSelectedTreeViewItem(); });

            for (int i = 0; i < configColumns.Length; i++)
            {
                pmuConfigGrid.Columns.Add(configColumns[i], configHeaders[i]);
            }
            pmuConfigGrid.Rows.Add();
            pmuConfigGrid.AllowUserToAddRows = false;
            pmuConfigGrid.AllowUserToDeleteRows = false;
            pmuConfigGrid.RowHeadersVisible = false;
            pmuConfigGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            pmuConfigGrid.Dock = DockStyle.Top;
            pmuConfigGrid.Height = 50;
            pmuConfigGrid.CellEndEdit += PMUConfigGrid_CellEndEdit;

            for (int i = 0; i < measurementColumns.Length; i++)
            {
                string name = measurementColumns[i];
                DataGridViewColumn column;
                if (name.EndsWith("Act", StringComparison.Ordinal) || name == "MmArchive" || name == "HasPSSFactor")
                {
                    column = new DataGridViewCheckBoxColumn();
                }
                else if (name == "MmType" || name == "MmUnit")
                {
                    DataGridViewComboBoxColumn comboBoxColumn = new DataGridViewComboBoxColumn();
                    if (name == "MmType")
                    {
                        comboBoxColumn.Items.AddRange(Enum.GetNames(typeof(Measurement.MTypes)));
                    }
                    column = comboBoxColumn;
                }
                else
                {
                    column = new DataGridViewTextBoxColumn();
                }
                column.Name = name;
                column.HeaderText = measurementHeaders[i];
                measurementGrid.Columns.Add(column);
            }
            measurementGrid.Columns["MmID"].ReadOnly = true;
            measurementGrid.Columns["HasPSSFactor"].ReadOnly = true;
            measurementGrid.Columns["iM"].Visible = false;
            measurementGrid.Dock = DockStyle.Fill;

            Panel treePanel = new Panel();
            treePanel.Dock = DockStyle.Left;
            treePanel.Width = 250;
            treePanel.Controls.Add(pmuTreeView);
            treePanel.Controls.Add(toolStrip);
            Splitter splitter = new Splitter();
            splitter.Dock = DockStyle.Left;
            Controls.Add(measurementGrid);
            Controls.Add(pmuConfigGrid);
            Controls.Add(splitter);
            Controls.Add(treePanel);
        }

        [CreateNew]
        public PMUViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return new SmartPartInfo("PMU", "PMU devices, PMUs and measurements");
        }

        /// <summary>
        /// Hands an edited field of the device grid to the presenter under the field's name. The IP
        /// address goes as an IPAddress; text that is no address, or no number where a number is
        /// needed, colours the cell red and changes nothing.
        /// </summary>
        private void PMUConfigGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = pmuConfigGrid[e.ColumnIndex, e.RowIndex];
            string text = Convert.ToString(cell.Value, CultureInfo.InvariantCulture);
            IPAddress address;
            using (Control field = new Control())
            {
                field.Name = cell.OwningColumn.Name;
                userChangedPMUDevInfo = true;
                try
                {
                    if (field.Name != "tbIPAddr")
                    {
                        _presenter.OnPMUDevInfoChanged(field, text);
                    }
                    else if (IPAddress.TryParse(text, out address))
                    {
                        _presenter.OnPMUDevInfoChanged(field, address);
                    }
                    else
                    {
                        cell.Style.BackColor = Color.Red;
                    }
                }
                catch (FormatException)
                {
                    cell.Style.BackColor = Color.Red;
                }
                catch (OverflowException)
                {
                    cell.Style.BackColor = Color.Red;
                }
                finally
                {
                    userChangedPMUDevInfo = false;
                }
            }
        }

        #region IPMUView

        public TreeView PmuTreeView
        {
            get { return pmuTreeView; }
        }

        public DataGridView MeasurementGrid
        {
            get { return measurementGrid; }
        }

        public DataGridView PMUConfigGrid
        {
            get { return pmuConfigGrid; }
        }

        public bool ViewEnabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        public int IdxPMU { get; set; }

        public int IdxPMUDev { get; set; }

        public bool UserChangedPMUDevInfo
        {
            get { return userChangedPMUDevInfo; }
        }

        /// <summary>
        /// The unit column offers every unit of the project's unit types; the presenter narrows
        /// each cell to the units of its measurement type.
        /// </summary>
        public void SetConfigData(IConfigData configData)
        {
            DataGridViewComboBoxColumn unitColumn = (DataGridViewComboBoxColumn)measurementGrid.Columns["MmUnit"];
            unitColumn.Items.Clear();
            foreach (string unit in UnitTypes.Unit)
            {
                if (unit != null)
                {
                    unitColumn.Items.Add(unit);
                }
            }
        }

        public void SetPMUsGridCellBgColor(int row, int col, bool parseError, short status, short bit)
        {
            measurementGrid[col, row].Style.BackColor = parseError ? Color.Red : (status & bit) != 0 ? Color.Yellow : Color.Empty;
        }

        public void SetPMUsGridCellEnabled(int row, int col, bool enabled)
        {
            measurementGrid[col, row].ReadOnly = !enabled;
            measurementGrid[col, row].Style.BackColor = enabled ? Color.Empty : SystemColors.Control;
        }

        /// <summary>
        /// Shows the device and the PMU in the device grid; a field whose error bit is set in the
        /// status is yellow. Without a device (or PMU) its fields are empty and read-only.
        /// </summary>
        public void UpdatePMUDevsPMUsInfo(PMUDev pmuDev, PMU pmu, short PMUDevErrorStatus, short PMUErrorStatus)
        {
            object[] values = new object[configColumns.Length];
            if (pmuDev != null)
            {
                values = new object[] { pmuDev.name, pmuDev.PMUDevID, pmuDev.IPAddr, pmuDev.IPPort, pmuDev.UDPPort, pmuDev.CommType, pmuDev.RepRate, pmuDev.Timeout, null, null };
            }
            if (pmu != null)
            {
                values[8] = pmu.name;
                values[9] = pmu.PMUID;
            }
            for (int i = 0; i < configColumns.Length; i++)
            {
                DataGridViewCell cell = pmuConfigGrid[i, 0];
                bool pmuColumn = i >= 8;
                cell.Value = Convert.ToString(values[i], CultureInfo.InvariantCulture);
                cell.ReadOnly = pmuColumn ? pmu == null : pmuDev == null;
                cell.Style.BackColor = ((pmuColumn ? PMUErrorStatus : PMUDevErrorStatus) & configBits[i]) != 0 ? Color.Yellow : Color.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Rows.Add(values) as .NET does it: Mono raises CellValueChanged for each value it puts in
        /// and moves the current cell onto the new row before its values are in, which the
        /// presenter's handlers would take for user input. A value the user commits reaches the
        /// presenter once the edit has ended: the presenter rebuilds the grid on it, which Mono's
        /// EndEdit does not survive.
        /// </summary>
        private class MeasurementGridView : DataGridView
        {
            private bool adding;
            private int pendingValueChanges;

            protected override DataGridViewRowCollection CreateRowsInstance()
            {
                return new Rows(this);
            }

            protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
            {
                if (IsCurrentCellInEditMode)
                {
                    pendingValueChanges++;
                    BeginInvoke((Action)(() => { pendingValueChanges--; base.OnCellValueChanged(e); }));
                }
                else if (!adding)
                {
                    base.OnCellValueChanged(e);
                }
            }

            protected override void OnCurrentCellChanged(EventArgs e)
            {
                if (pendingValueChanges > 0)
                {
                    // Tab leaves the edit before the value reaches the presenter: the move follows it.
                    BeginInvoke((Action)(() => base.OnCurrentCellChanged(e)));
                }
                else if (!adding)
                {
                    base.OnCurrentCellChanged(e);
                }
            }

            private class Rows : DataGridViewRowCollection
            {
                private readonly MeasurementGridView grid;

                public Rows(MeasurementGridView grid) : base(grid)
                {
                    this.grid = grid;
                }

                public override int Add(params object[] values)
                {
                    grid.adding = true;
                    try
                    {
                        return base.Add(values);
                    }
                    finally
                    {
                        grid.adding = false;
                    }
                }
            }
        }
    }
}
