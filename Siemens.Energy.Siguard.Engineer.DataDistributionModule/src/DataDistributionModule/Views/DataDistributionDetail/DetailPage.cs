using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.ProjectModule.Types;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    /// <summary>
    /// Layout, edit and drop helpers shared by the detail pages of the communication tab.
    /// </summary>
    internal static class DetailPage
    {
        /// <summary>
        /// A two-column table (labels and boxes) docked at the top of its page.
        /// </summary>
        public static TableLayoutPanel Table()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.ColumnCount = 2;
            table.AutoSize = true;
            table.Dock = DockStyle.Top;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            return table;
        }

        /// <summary>
        /// Adds a labelled box as the next row of table. edited runs when the user leaves the box
        /// after changing it; text set by the page itself does not count as a change.
        /// </summary>
        public static TextBox AddField(TableLayoutPanel table, string label, EventHandler edited)
        {
            TextBox box = new TextBox();
            box.Dock = DockStyle.Fill;
            box.Validated += delegate(object sender, EventArgs e)
            {
                if (box.Modified)
                {
                    box.Modified = false;
                    edited(box, e);
                }
            };
            Label text = new Label();
            text.Text = label;
            text.AutoSize = true;
            text.Anchor = AnchorStyles.Left;
            table.Controls.Add(text);
            table.Controls.Add(box);
            return box;
        }

        /// <summary>
        /// A grid filling its page; rows are only added by the page. commit runs, after the grid
        /// event, for a row whose cell the user edited or whose check box the user clicked.
        /// </summary>
        public static DataGridView Grid(Action<DataGridViewRow> commit)
        {
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AllowDrop = true;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            grid.CellEndEdit += delegate(object sender, DataGridViewCellEventArgs e)
            {
                if (!(grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn))
                {
                    Post(grid, commit, grid.Rows[e.RowIndex]);
                }
            };
            grid.CellContentClick += delegate(object sender, DataGridViewCellEventArgs e)
            {
                if (e.RowIndex >= 0 && grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn && !grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
                {
                    Post(grid, commit, grid.Rows[e.RowIndex]);
                }
            };
            return grid;
        }

        /// <summary>
        /// Adds a column; check makes it a check box column.
        /// </summary>
        public static void Column(DataGridView grid, string header, bool check, bool readOnly)
        {
            DataGridViewColumn column = check ? new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
            column.HeaderText = header;
            column.ReadOnly = readOnly;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            grid.Columns.Add(column);
        }

        /// <summary>
        /// The cell's value as the user left it: the text of a text cell, the state of a check box.
        /// </summary>
        public static string Text(DataGridViewRow row, int column)
        {
            return Convert.ToString(row.Cells[column].EditedFormattedValue);
        }

        public static bool Checked(DataGridViewRow row, int column)
        {
            return Convert.ToBoolean(row.Cells[column].EditedFormattedValue);
        }

        /// <summary>
        /// The model update reloads the page, which a grid does not allow inside its own events.
        /// </summary>
        private static void Post(DataGridView grid, Action<DataGridViewRow> commit, DataGridViewRow row)
        {
            grid.BeginInvoke((MethodInvoker)delegate { commit(row); });
        }

        /// <summary>
        /// Lets target take measurements dragged from the measurement list (PropertyListView).
        /// drop gets their ids and the point of the drop in target's coordinates.
        /// </summary>
        public static void AcceptMeasurements(Control target, Action<List<long>, System.Drawing.Point> drop)
        {
            target.AllowDrop = true;
            target.DragEnter += delegate(object sender, DragEventArgs e)
            {
                e.Effect = e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)) ? DragDropEffects.Copy : DragDropEffects.None;
            };
            target.DragDrop += delegate(object sender, DragEventArgs e)
            {
                List<long> ids = new List<long>();
                foreach (ListViewItem item in (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection)))
                {
                    ids.Add(((ListViewItemTagData)item.Tag).MeasurementId);
                }
                drop(ids, target.PointToClient(new System.Drawing.Point(e.X, e.Y)));
            };
        }

        /// <summary>
        /// The row under a point of the grid, or null.
        /// </summary>
        public static DataGridViewRow RowAt(DataGridView grid, System.Drawing.Point point)
        {
            int index = grid.HitTest(point.X, point.Y).RowIndex;
            return index < 0 ? null : grid.Rows[index];
        }
    }
}
