using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.Engineer.ProjectModule.Types;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule
{
    /// <summary>
    /// Lists the available measurements in detail view. The list is sortable by clicking a column
    /// header and can be dragged out as a copy of the selected items.
    /// </summary>
    [SmartPart]
    public class PropertyListView : UserControl, IPropertyListView
    {
        /// <summary>
        /// Reads a window's style bits to tell which scroll bars the native control currently
        /// shows.
        /// </summary>
        public static class Win32
        {
            public const int GWL_STYLE = -16;
            public const int WS_VSCROLL = 0x200000;
            public const int WS_HSCROLL = 0x100000;

            
            /// <summary>
            /// SetLastError lets Marshal.GetLastWin32Error report why a call returned zero.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
            public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        }

        #region Private Fields

        private const int panelHeaderHeight = 22;
        private const int listViewHeaderHeight = 15;

        private IProjectService m_ProjectService;
        private ListViewColumnSorter allMeasurementListColumnSorter;
        private PropertyListViewPresenter _presenter;

        #endregion

        #region CC Added Vars

        private static System.Globalization.CultureInfo m_Ci =
             System.Globalization.CultureInfo.InvariantCulture;

        #endregion

        #region Public Properties

        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly",
            Justification = "CAB")]
        public IProjectService M_ProjectService
        {
            set { m_ProjectService = value; }
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// This class is an implementation of the 'IComparer' interface.
        /// </summary>
        private class ListViewColumnSorter : System.Collections.IComparer
        {
            #region Private Fields

            /// <summary>
            /// Specifies the column to be sorted
            /// </summary>
            private int ColumnToSort;
            /// <summary>
            /// Specifies the order in which to sort (i.e. 'Ascending').
            /// </summary>
            private SortOrder OrderOfSort;
            /// <summary>
            /// Case insensitive comparer object
            /// </summary>
            private System.Collections.CaseInsensitiveComparer ObjectCompare;

            /// <summary>
            /// Invariant culture keeps the sort order the same under every user locale.
            /// </summary>
            private static System.Globalization.CultureInfo m_Ci =
                 System.Globalization.CultureInfo.InvariantCulture;

            #endregion

            #region CTOR

            /// <summary>
            /// Class constructor.  Initializes various elements
            /// </summary>
            public ListViewColumnSorter()
            {
                // Initialize the column to be sorted
                ColumnToSort = 0;

                // Initialize the sort order to 'none'
                OrderOfSort = System.Windows.Forms.SortOrder.None;

                // Initialize the CaseInsensitiveComparer object
                ObjectCompare = new System.Collections.CaseInsensitiveComparer(m_Ci);
            }
            #endregion

            #region IComparer Members

            /// <summary>
            /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
            /// </summary>
            /// <param name="x">First object to be compared</param>
            /// <param name="y">Second object to be compared</param>
            /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
            public int Compare(Object x, Object y)
            {
                // Sorts by the text of the chosen subitem, so numbers sort as strings, for example
                // "10" before "9". With order None every pair compares equal.
                int compareResult;
                ListViewItem listviewX, listviewY;

                // Cast the objects to be compared to ListViewItem objects
                listviewX = (ListViewItem)x;
                listviewY = (ListViewItem)y;

                // Compare the two items
                compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

                // Calculate correct return value based on object comparison
                if (OrderOfSort == SortOrder.Ascending)
                {
                    // Ascending sort is selected, return typical result of compare operation
                    return compareResult;
                }
                else if (OrderOfSort == SortOrder.Descending)
                {
                    // Descending sort is selected, return negative result of compare operation
                    return (-compareResult);
                }
                else
                {
                    // Return '0' to indicate they are equal
                    return 0;
                }
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
            /// </summary>
            public int SortColumn
            {
                // There is no range check. A column index past an item's last subitem throws
                // ArgumentOutOfRangeException in Compare during the next sort.
                set
                {
                    ColumnToSort = value;
                }
                get
                {
                    return ColumnToSort;
                }
            }

            /// <summary>
            /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
            /// </summary>
            public SortOrder Order
            {
                set
                {
                    OrderOfSort = value;
                }
                get
                {
                    return OrderOfSort;
                }
            }

            #endregion
        }

        #endregion

        #region CTOR

        /// <summary>
        /// CTOR
        /// </summary>
        public PropertyListView()
        {
            InitializeComponent();

            // The sorter is attached only in UpdateAllMeasurementList. Until then the list uses
            // the designer's built-in ascending text sort.
            allMeasurementListColumnSorter = new ListViewColumnSorter();
        }

        #endregion

        #region Smart Controller accessor

        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly",
            Justification = "CAB")]
        public PropertyListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is readied before base.OnLoad raises Load, so Load handlers see it
            // ready.
            _presenter.OnViewReady();

            base.OnLoad(e);

            #region Apply skin

            ISkinObject skinObject = _presenter.WorkItem.Services.Get<ISkinObject>();

            // The skin service is optional. Without it the list keeps the system window color.
            if (skinObject != null)
            {
                AllMeasurementListView.BackColor = skinObject.GetLightButtonBackgoundSkinColor();
            }
            #endregion
                    
        }

        #endregion

        #region Methods interface => IPropertyListView

        /// <summary>
        /// Allows single/multiple select functionality
        /// </summary>
        /// <param name="allow"></param>
        public void MultipleSelect(Boolean allow)
        {
            AllMeasurementListView.MultiSelect = allow;
        }

        /// <summary>
        /// Shows all available Application Results
        /// </summary>
        public void ShowApplicationResults(Boolean allowARs, Boolean allowCalcs)
        {
            _presenter.ShowApplicationResults(allowARs, allowCalcs);
        }

        /// <summary>
        /// Updates the AllMeasurements ListView control with new items
        /// </summary>
        /// <param name="listArray">List of measurements</param>
        public void UpdateAllMeasurementList(string[,] listArray)
        {
            // clear the list
            AllMeasurementListView.Items.Clear();

            // add new items 
            string[] rowitems = new String[4];
            // Each row of listArray needs at least seven columns: 0 the id (UInt32), 1 to 4 the
            // subitem texts, 5 the item name used as its key, 6 an Int32 stored in the tag. A
            // non-numeric id or value throws FormatException, and a negative id throws
            // OverflowException. An array with no rows simply empties the list.
            ListViewItem[] listViewItem = new ListViewItem[listArray.GetLength(0)];
            for (int i = 0; i < listArray.GetLength(0); i++)
            {
                rowitems[0] = listArray[i, 1];
                rowitems[1] = listArray[i, 2];
                rowitems[2] = listArray[i, 3];
                rowitems[3] = listArray[i, 4];
                // The ListViewItem builds its own subitems from the array, so reusing rowitems for
                // the next row does not change this item.
                listViewItem[i] = new ListViewItem(rowitems);
                listViewItem[i].Tag = new ListViewItemTagData(Convert.ToUInt32(listArray[i, 0], m_Ci), Convert.ToInt32(listArray[i, 6], m_Ci));
                listViewItem[i].Name = listArray[i, 5];
            }
            AllMeasurementListView.Items.AddRange(listViewItem);

            //auto-size last column by its header only otherwise its content might be skipped from rendering
            AllMeasurementListView.Columns[AllMeasurementListView.Columns.Count - 1].Width = -2;

            // Assigning a new sorter sorts at once with its current order, which is None on the
            // first update. The order and column are set afterwards, so the explicit Sort below is
            // what applies them.
            AllMeasurementListView.ListViewItemSorter = allMeasurementListColumnSorter;
            //set default sorting
            allMeasurementListColumnSorter.Order = SortOrder.Ascending; 
            // Every update resets any column the user chose back to column 0 ascending.
            allMeasurementListColumnSorter.SortColumn = 0;
            AllMeasurementListView.Sort();
        }

        /// <summary>
        /// Gets the workspace name which contains the PropertyListView smart part.
        /// </summary>
        public string WorkspaceName
        {
            get
            {
                // Requires the control to be hosted. With no parent this throws
                // NullReferenceException.
                return Parent.Name;
            }
        }

        #endregion

        #region Local events

        /// <summary>
        /// Method handles the ColumnClick event of the AllMeasurementListView and sorts the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AllMeasurementListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if the clicked column is already the column that is being sorted.
            if (e.Column == allMeasurementListColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (allMeasurementListColumnSorter.Order == SortOrder.Ascending)
                {
                    allMeasurementListColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    allMeasurementListColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                allMeasurementListColumnSorter.SortColumn = e.Column;
                // A newly clicked column starts ascending, and clicking it again toggles the
                // direction.
                allMeasurementListColumnSorter.Order = SortOrder.Ascending;

                // exception for 'unit' column, descending preferred, unit "%" shall be shown first
                if (3 == e.Column)
                {
                    allMeasurementListColumnSorter.Order = SortOrder.Descending;
                }
            }

            // Perform the sort with these new sort options.
            AllMeasurementListView.Sort();

            //apply skins once more, otherwise sorting removes them
            ISkinObject skinObject = _presenter.WorkItem.Services.Get<ISkinObject>();

            if (skinObject != null)
            {
                AllMeasurementListView.BackColor = skinObject.GetLightButtonBackgoundSkinColor();
            }

            // Repaints so the reapplied back color shows right away.
            Refresh();
        }

        /// <summary>
        /// Method handles the ItemDrag event of the AllMeasurementListView (left mouse button start dragging)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AllMeasurementListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Take the selected items and set drag in motion
            ListView myListView = (ListView)sender;
            ListView.SelectedListViewItemCollection selectedItems;

            selectedItems = myListView.SelectedItems;

            // Only left-button drags start a drag. The data is the live
            // SelectedListViewItemCollection, so drop targets must ask for that type. Copy leaves
            // the items in this list.
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(selectedItems, DragDropEffects.Copy);
            }
        }


        #endregion

        #region Private Properties

        /// <summary>
        /// Read once at construction, so later changes to the system scroll-bar width are not
        /// picked up.
        /// </summary>
        private int _vertScrollWidth = SystemInformation.VerticalScrollBarWidth;
        private void SetPanelWidth()
        {
            System.Diagnostics.Debug.WriteLine(string.Format("MaxListViewColumnWidth{0}",
                          MaxListViewColumnWidth));
            System.Diagnostics.Debug.WriteLine(string.Format("Max _vertScrollWidth{0}",
                  _vertScrollWidth));

            // The result is the summed column widths less the scroll bar. For example, 220 + 60
            // (default) + 50 = 330, and minus 17 gives 313.
            int f = MaxListViewColumnWidth - _vertScrollWidth;

            // set the width of the listview so it spills slightly over into the panel
            AllMeasurementListView.Width = f;
            propertyListViewPanel.Width = f;
        }

        private int MaxListViewColumnWidth
        {
            get
            {
                int width = 0;
                foreach (ColumnHeader iCol in AllMeasurementListView.Columns)
                {
                    width += iCol.Width;
                }
                return width;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reading Handle creates the native window if it does not exist yet. The result reflects
        /// the style bits at the moment of the call.
        /// </summary>
        protected static ScrollBars GetVisibleScrollbars(Control ctl)
        {
            int wndStyle = Win32.GetWindowLong(ctl.Handle, Win32.GWL_STYLE);

            // The window has a horizontal scroll bar
            bool hScroll = ((wndStyle & Win32.WS_HSCROLL) != 0);
            // The window has a vertical scroll bar
            bool vScroll = ((wndStyle & Win32.WS_VSCROLL) != 0);

            if (hScroll)
            {
                if (vScroll)
                    return ScrollBars.Both;
                else
                    return ScrollBars.Horizontal;
            }
            else
            {
                return vScroll ? ScrollBars.Vertical : ScrollBars.None;
            }
        }

        #endregion

        #region Destructor
        /// <summary>
        /// Resource Cleanup
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is owned by this view and disposed with it.
                if (_presenter != null) { _presenter.Dispose(); }
                if (components != null) { components.Dispose(); }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Controls 

        private IContainer components;

        private TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel propertyListViewPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView AllMeasurementListView;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnType;
        private System.Windows.Forms.ColumnHeader columnUnit;


        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.propertyListViewPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.AllMeasurementListView = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnType = new System.Windows.Forms.ColumnHeader();
            this.columnUnit = new System.Windows.Forms.ColumnHeader();

            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.propertyListViewPanel.SuspendLayout();
            this.SuspendLayout();

            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.propertyListViewPanel, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(50, 333);
            this.tableLayoutPanel1.TabIndex = 14;

            // flowLayoutPanel1
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(50, 18);
            this.flowLayoutPanel1.TabIndex = 0;

            // label1
            this.label1.AutoEllipsis = true;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 65);
            this.label1.TabIndex = 0;
            this.label1.Text = "Available measurements";

            // propertyListViewPanel
            this.propertyListViewPanel.Controls.Add(this.AllMeasurementListView);
            this.propertyListViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyListViewPanel.Location = new System.Drawing.Point(0, 18);
            this.propertyListViewPanel.Margin = new System.Windows.Forms.Padding(0);
            this.propertyListViewPanel.Name = "propertyListViewPanel";
            this.propertyListViewPanel.Size = new System.Drawing.Size(50, 315);
            this.propertyListViewPanel.TabIndex = 14;

            // AllMeasurementListView
            this.AllMeasurementListView.AllowColumnReorder = true;
            this.AllMeasurementListView.BackColor = System.Drawing.SystemColors.Window;
            this.AllMeasurementListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AllMeasurementListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnName, this.columnType, this.columnUnit });
            this.AllMeasurementListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AllMeasurementListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AllMeasurementListView.ForeColor = System.Drawing.SystemColors.WindowText;
            this.AllMeasurementListView.FullRowSelect = true;
            this.AllMeasurementListView.Location = new System.Drawing.Point(0, 0);
            this.AllMeasurementListView.Margin = new System.Windows.Forms.Padding(0);
            this.AllMeasurementListView.MultiSelect = false;
            this.AllMeasurementListView.Name = "AllMeasurementListView";
            this.AllMeasurementListView.Size = new System.Drawing.Size(50, 315);
            this.AllMeasurementListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.AllMeasurementListView.TabIndex = 14;
            this.AllMeasurementListView.UseCompatibleStateImageBehavior = false;
            this.AllMeasurementListView.View = System.Windows.Forms.View.Details;
            this.AllMeasurementListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.AllMeasurementListView_ColumnClick);
            this.AllMeasurementListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.AllMeasurementListView_ItemDrag);

            // columnName
            this.columnName.Text = "Name";
            this.columnName.Width = 220;

            // columnType
            this.columnType.Text = "Type";

            // columnUnit
            this.columnUnit.Text = "Unit";
            this.columnUnit.Width = 50;

            // PropertyListView
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PropertyListView";
            this.Size = new System.Drawing.Size(50, 333);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.propertyListViewPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
