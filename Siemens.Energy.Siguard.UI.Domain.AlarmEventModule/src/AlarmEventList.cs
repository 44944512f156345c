/*
 * Shows alarm and event records in a grid whose row 0 is a filter row of combo-box cells, and
 * marks the records against left, current and right time locators. Each data row carries a long
 * time index in the LocatorColumnIndex cell. CheckTimeFrame greys out rows outside the locators,
 * records the boundary row indices that OnPaint turns into coloured lines, and scrolls toward the
 * current locator. Sort reorders the rows with RowComparer, which keeps the filter row on top, and
 * then reruns CheckTimeFrame, because the recorded indices depend on row order and direction.
 * Added rows feed each filter cell's item list, and OnRemoveRows prunes values that no row still
 * uses; InitLayout must run before InitContextMenuStrip, because it creates the menus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using Siemens.Energy.Siguard.UI.Common.Library;
using System.Xml;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
   /// <summary>
   /// Data rows must be AlarmEventListRow instances, since DisableRow and EnableRow cast to that
   /// type. Row 0 is the filter row: every index scan here treats index 0 as the filter row or as
   /// "none found", never as a data row.
   /// </summary>
   public class AlarmEventList : DataGridView 
   {
      #region enum's

      #region LocatorStates
      /// <summary>
      /// Bits are tested one at a time with &amp;: 0x1 is left, 0x2 right and 0x4 current, so a
      /// combined value such as ShowCurrentLeft (0x5 = 0x4 | 0x1) enables both the current-locator
      /// and the left-locator checks.
      /// </summary>
      [Flags]
      public enum LocatorStates
      {
         None = 0,
         ShowLeft = 0x1,
         ShowRight = 0x2,
         ShowLeftRight = 0x3,
         ShowCurrent = 0x4,
         ShowCurrentLeft = 0x5,
         ShowCurrentRight = 0x6,
         ShowAll = 0x7

      }

      #endregion
      
      #endregion 

      #region Constants

      /// <summary>
      /// Column names; columnNameName ("Name") also serves as the attribute name under which
      /// SerializeAppearance writes each column's name and DeserializeAppearance reads it back.
      /// </summary>
      public const string columnNameTime = "Time";
      public const string columnNameDate = "Date";
      public const string columnNameId = "Id"; 
      public const string columnNameName = "Name";
      public const string columnNameEventElement = "Event element";
      public const string columnNameIncidence = "Incidence";
      public const string columnNameTransition = "Transition";
      public const string columnNameComputerName = "Computer Name";
      public const string columnNameMessage = "Message";

      #endregion

      #region Private members

      #region Designer
      private IContainer _components;
      private System.Windows.Forms.ContextMenuStrip cmsColumnVisibility;
      private System.Windows.Forms.ContextMenuStrip cmsMain;
      private System.Windows.Forms.ToolStripMenuItem moveLocatorToolStripMenuItem;
      private System.Windows.Forms.Timer cmsMainAutoCloseTimer;
      #endregion

      /// <summary>
      /// Three-pixel black pen for the current-locator line; it is created in InitLayout and
      /// disposed in Dispose.
      /// </summary>
      private Pen _currentLocatorPen;
      /// <summary>
      /// Row indices filled by CheckTimeFrame and read by OnPaint; 0 means no boundary row was
      /// found, because row 0 is the filter row.
      /// </summary>
      private int _currentLocatorRowIndex;
      private int _leftLocatorRowIndex;
      private int _rightLocatorRowIndex;
      /// <summary>
      /// Area around the last mouse-down point; Rectangle.Empty means no drag can start from the
      /// current press.
      /// </summary>
      private Rectangle _dragBoxFromMouseDown = new Rectangle();
      /// <summary>
      /// Row under the last mouse press of any button, or -1 off the rows; the move-locator menu
      /// item reads it too.
      /// </summary>
      private int _rowIndexFromMouseDown;
      private bool _dragdropbusy;
      private string _oldFilterText;
      /// <summary>
      /// Set to Descending in InitLayout; it decides which side of a row each locator line is drawn
      /// on and how far ScrollGridOnLocatorChange scrolls.
      /// </summary>
      private ListSortDirection _sortOrderDirection;
      private ToolTip _hookedComboLongTextTip;
      private ComboBox _hookedCombo;
      /// <summary>
      /// Exposed as VisibleRowsAdded; Sort sets it, and OnRowsAdded sets it and then may clear it.
      /// </summary>
      private bool _sortNeeded;
      private bool _suspended;

      /// <summary>
      /// The ContextMenuVisible value together with a flag that lets it be set only once outside
      /// design mode.
      /// </summary>
      private bool m_ContextMenuVisible;
      private bool m_ContextMenuItemMoveLocatorEnabled;
      private bool m_IsContextMenuVisibleSet;
      /// <summary>
      /// State of OnRowsAdded's out-of-order check: the time index and row index of the previous
      /// insert, with 0 as the time meaning nothing recorded yet.
      /// </summary>
      private bool m_RowsAreNotSortedInsert;
      private long m_LastRowTimeIndex;
      private int m_LastRowIndex;
      /// <summary>
      /// Invariant culture, so serialized numbers and the debug row count do not depend on the
      /// user's locale.
      /// </summary>
      private CultureInfo m_Ci = CultureInfo.InvariantCulture;

      #endregion 

      #region Public properties

      [Description("Gets and sets the context menu visible property ")]
      public Boolean ContextMenuVisible
      {
         get { return m_ContextMenuVisible; }
         set 
         { 
            // Outside design mode, only the first assignment takes effect and later ones are
            // ignored. InitLayout reads the value once, so it must be assigned before the control
            // is laid out to attach the move-locator menu.
            if ((this.Site != null && this.Site.DesignMode) || m_IsContextMenuVisibleSet == false)
            {
               m_ContextMenuVisible = value;
               m_IsContextMenuVisibleSet = true;
            }
         }
      
      }

      /// <summary>
      /// Read each time the main context menu opens, so a change applies from the next opening.
      /// </summary>
      public bool ContextMenuItemMoveLocatorEnabled
      {
         get { return m_ContextMenuItemMoveLocatorEnabled; }
         set { m_ContextMenuItemMoveLocatorEnabled = value; }
      }

      /// <summary>
      /// Set to 0 in InitLayout. The cells of this column must hold boxed long values or null,
      /// because CheckTimeFrame and the move-locator item cast them to long.
      /// </summary>
      public int LocatorColumnIndex { get; set; }

      /// <summary>
      /// When false, OnRowsAdded always clears the sort flag; when true, it compares each insert
      /// with the previous one.
      /// </summary>
      public bool RowsAreNotSortedInsert
      {
         get { return m_RowsAreNotSortedInsert; }
         set { m_RowsAreNotSortedInsert = value; }
      }
      /// <summary>
      /// Column over which data rows show a hand cursor; InitLayout sets -1, so no column shows it
      /// until a caller assigns one.
      /// </summary>
      public int DragDropIndicatorColumnIndex { get; set; }
      public long LeftTimeFrame { get; set; }
      /// <summary>
      /// Locator bounds in the same long time units as the locator column; CheckTimeFrame compares
      /// each row's value against them.
      /// </summary>
      public long LeftLocator { get; set; }
      public LocatorStates LocatorState { get; set; }
      public long CurrentLocator { get; set; }
      public long RightLocator { get; set; }
      public long RightTimeFrame { get; set; }

      /// <summary>
      /// Only stores the direction and does not reorder rows, so it should match the actual row
      /// order, which CheckTimeFrame and OnPaint assume.
      /// </summary>
      public ListSortDirection SortOrderDirection
      {
         get
         {
            return _sortOrderDirection;
         }
         set
         {
            _sortOrderDirection = value;
         }
      }

      /// <summary>
      /// Gets or sets Suspended.
      /// </summary>
      public bool Suspended
      {
         get
         {
            return _suspended;
         }
         set
         {
            // While suspended, OnRowStateChanged drops row-state notifications; the work below
            // runs only on the change back to false.
            if (_suspended != value)
            {
               _suspended = value;
               if (!_suspended && this.Rows.Count > 1)
               {
                  // Hiding and re-showing row 1 makes the grid process a visibility change with
                  // the row's state left as it was.
                  bool visible = Rows[1].Visible;
                  Rows[1].Visible = !visible;
                  Rows[1].Visible = visible;
                  // Mono's grid keeps its scroll offset when the rows above its first displayed
                  // row are removed, and then shows only the last rows, with no scroll bar once
                  // the rows left fit. The offset goes back to the last one that fills the view.
                  int offset = 0, rest = Rows.GetRowsHeight(DataGridViewElementStates.Visible);
                  // Adds up the heights of leading visible rows until the remaining ones fit under
                  // the header. Example: 10 rows of 20 px (200), header 25, Height 150: removing
                  // rows leaves 180, 160, 140, 120, so offset ends at 80.
                  foreach (DataGridViewRow row in Rows)
                  {
                     if (rest + ColumnHeadersHeight <= Height)
                        break;
                     if (row.Visible)
                     {
                        offset += row.Height;
                        rest -= row.Height;
                     }
                  }
                  // Only pulls the scroll position back and never pushes it forward; OnResize
                  // makes the grid lay out again with the new value.
                  if (VerticalScrollBar.Value > offset)
                  {
                     VerticalScrollBar.Value = offset;
                     OnResize(EventArgs.Empty);
                  }
               }
            }
         }
      }

      /// <summary>
      /// True after a Sort, or when OnRowsAdded found an insert out of order relative to the
      /// previous one.
      /// </summary>
      public bool VisibleRowsAdded
      {
         get { return _sortNeeded; }
      }



      #endregion
      
      #region Public methods

      /// <summary>
      /// Initializes a new instance of AlarmEventList.
      /// </summary>
      public AlarmEventList() : base()
      {
      }

      ///<summary>
      /// Checks the dataRows if they are in timeframe, when not row is shaded from user
      ///</summary>
      public void CheckTimeFrame()
      {
         // Index 0 marks "not found" for each locator, and the loop only ever records data-row
         // indices.
         _currentLocatorRowIndex = 0;
         _rightLocatorRowIndex = 0;
         _leftLocatorRowIndex = 0;

         foreach (DataGridViewRow dataRow in Rows)
         {
            // Rows without a time value, such as the filter row, are neither greyed nor counted.
            if (dataRow.Cells[LocatorColumnIndex].Value == null)
            {
               continue;
            }
            // The current locator is tested first, then the right and then the left, so a row past
            // the current locator is never attributed to the right one. In ascending order the
            // smallest matching index is kept, which is the first row after the locator; in
            // descending order the largest is kept.
            if ((this.LocatorState & LocatorStates.ShowCurrent) == LocatorStates.ShowCurrent && (long)dataRow.Cells[LocatorColumnIndex].Value > CurrentLocator)
            {
               if (this._sortOrderDirection == ListSortDirection.Ascending)
               {
                  if (dataRow.Index < _currentLocatorRowIndex || _currentLocatorRowIndex == 0)
                  {
                     _currentLocatorRowIndex = dataRow.Index;
                  }
               }
               else
               {
                  if (dataRow.Index > _currentLocatorRowIndex)
                  {
                     _currentLocatorRowIndex = dataRow.Index;
                  }
               }
               DisableRow(dataRow);
            }
            else if ((this.LocatorState & LocatorStates.ShowRight) == LocatorStates.ShowRight && (long)dataRow.Cells[LocatorColumnIndex].Value > RightLocator)
            {
               if (this._sortOrderDirection == ListSortDirection.Ascending)
               {
                  if (dataRow.Index < _rightLocatorRowIndex || _rightLocatorRowIndex == 0)
                  {
                     _rightLocatorRowIndex = dataRow.Index;
                  }
               }
               else
               {
                  if (dataRow.Index > _rightLocatorRowIndex)
                  {
                     _rightLocatorRowIndex = dataRow.Index;
                  }
               }
               DisableRow(dataRow);
            }
            else if ((this.LocatorState & LocatorStates.ShowLeft) == LocatorStates.ShowLeft && (long)dataRow.Cells[LocatorColumnIndex].Value < LeftLocator)
            {
               if (this._sortOrderDirection == ListSortDirection.Ascending)
               {
                  if (dataRow.Index > _leftLocatorRowIndex)
                  {
                     _leftLocatorRowIndex = dataRow.Index;
                  }
               }
               else
               {
                  if (dataRow.Index < _leftLocatorRowIndex || _leftLocatorRowIndex == 0)
                  {
                     _leftLocatorRowIndex = dataRow.Index;
                  }
               }
               DisableRow(dataRow);
            }
            else
            {
               EnableRow(dataRow);
            }
         }
         // When no row passes the current locator in ascending order, the index points one past
         // the last row, so the scroll goes to the end and OnPaint draws no current line.
         if (_sortOrderDirection == ListSortDirection.Ascending && _currentLocatorRowIndex == 0)
         {
            _currentLocatorRowIndex = base.Rows.Count;
         }
         ScrollGridOnLocatorChange(_currentLocatorRowIndex);
      }

      /// <summary>
      /// Rebuilds the column-visibility menu with one checkable item per column, named after the
      /// column so that the click handler can find it. It requires InitLayout to have created
      /// cmsColumnVisibility.
      /// </summary>
      public void InitContextMenuStrip()
      {
         if (cmsColumnVisibility != null && cmsColumnVisibility.Items != null
            && cmsColumnVisibility.Items.Count > 0)
         {
            cmsColumnVisibility.Items.Clear();
         }

         int columnCount = ColumnCount;

         for (int i = 0; i < columnCount; i++)
         {
            ToolStripMenuItem menuItem = new ToolStripMenuItem();
            menuItem.Text = Columns[i].Name;
            menuItem.Name = Columns[i].Name;
            menuItem.Checked = Columns[i].Visible;
            menuItem.CheckOnClick = true;

            // The first column can't be hidden, because its item is disabled.
            if (i == 0)
            {
               menuItem.Enabled = false;
            }

            cmsColumnVisibility.Items.Add(menuItem);
         }

         // add debug rowcount info at end of columns list
         if (CommandLineHelper.IsTraceMode)
         {
            // The text stays empty here; cmsColumnVisibility_Opened fills in the row count each
            // time the menu opens.
            ToolStripMenuItem countRowsMenuItem = new ToolStripMenuItem();
            countRowsMenuItem.Name = "DebugRowCount";
            cmsColumnVisibility.Items.Add(countRowsMenuItem);
         }

         // Attach the ContextMenuStrip to each column header cell.
         foreach (DataGridViewColumn column in this.Columns)
         {
            column.HeaderCell.ContextMenuStrip = cmsColumnVisibility;
         }
      }

      #region OnRemoveRows
      /// <summary>
      /// Event handler for the RemoveRows event.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public void OnRemoveRows(object sender, CollectionChangeEventArgs e)
      {
         // For each filter cell, the removed row's value stays in the item list if another row
         // holds it or if the filter currently selects it; otherwise it is removed. e.Element must
         // be a DataGridViewRow.
         if (e.Action == CollectionChangeAction.Remove)
         {
            DataGridViewRow dataRow = (DataGridViewRow)e.Element;
            foreach (DataGridViewCell cell in Rows[0].Cells)
            {
               ComboBoxCellFilter filterCell = cell as ComboBoxCellFilter;
               object filterValue = dataRow.Cells[cell.ColumnIndex].Value;
               bool isInUse = false;
               if (filterCell != null && filterCell.Items.Contains(filterValue))
               {
                  foreach (DataGridViewRow row in this.Rows)
                  {
                     // Any one match is enough, and the currently selected filter value is always
                     // kept, whichever row is being checked.
                     if ((row.Index != dataRow.Index && Object.Equals(row.Cells[cell.ColumnIndex].Value, filterValue)) || Object.Equals(filterCell.Value, filterValue))
                     {
                        isInUse = true;
                     }
                  }
                  if (!isInUse)
                  {
                     filterCell.Items.Remove(filterValue);
                  }
               }
            }
         }
      }
      #endregion
      /// <summary>
      /// Serialize appearance of EventList to Xml
      /// </summary>
      /// <param name="xmlDoc"></param>
      /// <returns></returns>
      public XmlElement SerializeAppearance(XmlDocument xmlDoc)
      {
         // Builds an Appearance element with a Columns child holding one Column element per
         // column, carrying Name, DisplayIndex, Visible, SortDirection (the SortOrder name), Width
         // and, when set, the filter row's value. The caller must attach the returned element.
         XmlElement appearanceElement = xmlDoc.CreateElement("Appearance");

         // columns in appearance:
         XmlElement columns = xmlDoc.CreateElement("Columns");
         appearanceElement.AppendChild(columns);

         XmlElement columnElement;
         foreach (DataGridViewColumn column in this.Columns)
         {
            columnElement = xmlDoc.CreateElement("Column");
            columnElement.SetAttribute(columnNameName, column.Name);
            columnElement.SetAttribute("DisplayIndex", column.DisplayIndex.ToString(m_Ci));
            columnElement.SetAttribute("Visible", column.Visible.ToString(m_Ci));
            columnElement.SetAttribute("SortDirection", column.HeaderCell.SortGlyphDirection.ToString());
            columnElement.SetAttribute("Width", column.Width.ToString(m_Ci));
            // Row 0 must exist; the filter value is stored as its ToString text.
            if (this[column.Name, 0].Value != null)
            {
               columnElement.SetAttribute("Value", this[column.Name, 0].Value.ToString());
            }

            columns.AppendChild(columnElement);
         }

         return appearanceElement;
      }

      /// <summary>
      /// Deserializes the appearance of EventList from Xml.
      /// </summary>
      /// <param name="eventListXml"></param>
      public void DeserializeAppearance(XmlElement eventListXml)
      {
         // Finds Column elements at any depth under the given element. Each one needs Name,
         // DisplayIndex, Visible, SortDirection and Width attributes; Value is optional.
         XmlNodeList columns = eventListXml.GetElementsByTagName("Column");
         foreach (XmlNode node in columns)
         {
            if (node.NodeType == XmlNodeType.Element)
            {
               XmlElement element = (XmlElement)(node);
               XmlAttribute attribute = element.GetAttributeNode(columnNameName);
               DataGridViewColumn column = Columns[attribute.Value];

               attribute = element.GetAttributeNode("DisplayIndex");
               column.DisplayIndex = Int32.Parse(attribute.Value, CultureInfo.InvariantCulture);

               attribute = element.GetAttributeNode("Visible");
               // Matches the "True" text that Boolean.ToString writes in SerializeAppearance.
               column.Visible = attribute.Value == "True";

               attribute = element.GetAttributeNode("SortDirection");
               column.HeaderCell.SortGlyphDirection = (SortOrder)Enum.Parse(typeof(SortOrder), attribute.Value);
               // Only the first column's glyph sets the list's direction, and a glyph of None maps
               // to Descending. The rows themselves are not re-sorted.
               if (column.Index == 0)
               {
                  SortOrderDirection = column.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
               }



               attribute = element.GetAttributeNode("Width");
               column.Width = Int32.Parse(attribute.Value, CultureInfo.InvariantCulture);

               attribute = element.GetAttributeNode("Value");
               // A missing or empty Value leaves the filter cell as it is.
               if (attribute != null && attribute.Value != string.Empty)
               {
                  this[column.Name, 0].Value = attribute.Value;
               }
            }
         }

         // the last visible column is the only column that may have AutoSizeColumnModeFill 
         // to avoid a white space at the right
         SetLastColumnAutoSizeColumnModeFill();
      }

      /// <summary>
      /// Disables a row. 
      /// </summary>
      /// <param name="row"></param>
      public void DisableRow(DataGridViewRow row)
      {
         // Does nothing when the row is already disabled, so repeated CheckTimeFrame passes don't
         // restyle or repaint it. An index of -1 means the row is not in the grid, so there is
         // nothing to repaint.
         AlarmEventListRow alarmListEventRow = (AlarmEventListRow)(row);
         if (alarmListEventRow.Enabled)
         {
            foreach (DataGridViewCell cel in row.Cells)
            {
               cel.Style.ForeColor = SystemColors.GrayText;
            }
            alarmListEventRow.Enabled = false;
            if (row.Index != -1)
            {
               this.InvalidateRow(row.Index);
            }
         }
      }

      /// <summary>
      /// Enables a row 
      /// </summary>
      /// <param name="row"></param>
      public void EnableRow(DataGridViewRow row)
      {
         // Only a disabled row is restyled and repainted; an enabled row is left as it is.
         AlarmEventListRow alarmListEventRow = (AlarmEventListRow)(row);

         if (alarmListEventRow.Enabled == false)
         {
            foreach (DataGridViewCell cel in row.Cells)
            {
               cel.Style.ForeColor = Color.Black;
            }
            alarmListEventRow.Enabled = true;
            this.InvalidateRow(row.Index);
         }
      }

      /// <summary>
      /// Removes all the rows and adds a clone of row 0 (the filter row)
      /// </summary>
      public void RemoveAllRows()
      {
         // The filter values are saved as strings by column position and written back onto the
         // cloned row after Clear. Null entries are left as the clone has them. Row 0 must exist.
         List<String> filterValues = new List<string>();
         foreach (DataGridViewCell cell in Rows[0].Cells)
         {
            if (cell.Value != null)
               filterValues.Add(cell.Value.ToString());
            else
               filterValues.Add(null);
         }

         DataGridViewRow filterRow = (DataGridViewRow)Rows[0].Clone();

         this.Rows.Clear();
         this.Rows.Add(filterRow);

         for (int i = 0; i < filterValues.Count; i++)
         {
            if (filterValues[i] != null)
            {
               Rows[0].Cells[i].Value = filterValues[i];
            }
         }
      }

      #endregion

      #region Busy Event

      public event EventHandler<BusyEventArgs> Busy;

      /// <summary>
      /// Rises the event.
      /// </summary>
      /// <param name="status"></param>
      protected virtual void OnBusy(bool status)
      {
         // Raises nothing when no handler is attached. Busy(true) comes from
         // OnEditingControlShowing and from scrolling; Busy(false) comes from CommitFilter, loss
         // of filter focus and the end of a scroll.
         if (Busy != null)
         {
            Busy(this, new BusyEventArgs(status));
         }
      }

      #endregion

      #region Move Locator Event

      /// <summary>
      /// Move the Locator (envent is fired) to the specified Trend Forecast Value
      /// </summary>
      public event EventHandler<MoveLocatorEventArgs> MoveLocator;

      /// <summary>
      /// Rises the event
      /// </summary>
      /// <param name="moveLocatorValue"></param>
      protected virtual void OnMoveLocator(long moveLocatorValue)
      {
         // Called by the move-locator menu item with the positive time value of the row last
         // pressed.
         MoveLocator(this, new MoveLocatorEventArgs(moveLocatorValue));
      }

      #endregion

      protected override AccessibleObject CreateAccessibilityInstance()
      {
         return new AlarmEventListControlAccessibleObject(this);
      }

      /// <summary>
      /// Event handler for OnColumnDisplayIndexChanged.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
      {
         // A column reorder can change which visible column is last, so the fill column is chosen
         // again.
         base.OnColumnDisplayIndexChanged(e);

         // the last visible column is the only column that may have AutoSizeColumnModeFill 
         // to avoid a white space at the right
         SetLastColumnAutoSizeColumnModeFill();
      }

      #region Sort

      public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
      {
         
         // Stored before sorting because CheckTimeFrame below reads it. Afterwards the locator
         // indices are recomputed, because rows have moved.
         SortOrderDirection = direction;
         // Mono's column sort compares the formatted texts (the time strings) as numbers and moves
         // the filter row, so the rows are sorted by their values here.
         base.Sort(new RowComparer(dataGridViewColumn.Index, direction));
         dataGridViewColumn.HeaderCell.SortGlyphDirection = direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
         CheckTimeFrame();
         _sortNeeded = true;
      }

      /// <summary>
      /// Orders the rows by the values of one column; the filter row, which has none, stays first.
      /// </summary>
      private class RowComparer : System.Collections.IComparer
      {
         private int _column;
         private int _sign;

         public RowComparer(int column, ListSortDirection direction)
         {
            _column = column;
            _sign = direction == ListSortDirection.Ascending ? 1 : -1;
         }

         /// <summary>
         /// Null values sort before non-null ones whatever the direction: x null and y not gives 0
         /// - 1 = -1. Other values must implement IComparable and be of one type. Example:
         /// descending with 5 and 9: 5.CompareTo(9) is negative, times -1 gives positive, so 9
         /// comes first.
         /// </summary>
         public int Compare(object x, object y)
         {
            object a = ((DataGridViewRow)x).Cells[_column].Value;
            object b = ((DataGridViewRow)y).Cells[_column].Value;
            if (a == null || b == null)
            {
               return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            }
            return _sign * ((IComparable)a).CompareTo(b);
         }
      }

      protected override void OnSortCompare(DataGridViewSortCompareEventArgs e)
      {
         if (e != null)
         {
            // Any comparison that involves the filter row is marked handled with the default
            // result, so the built-in column sort doesn't order it by its cell value.
            if (e.RowIndex1 == 0 || e.RowIndex2 == 0)
            {
               e.Handled = true;
            }
         }
         base.OnSortCompare(e);
      }

      #endregion

      protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
      {
         // Commits a filter as soon as the combo value changes, instead of waiting for the cell to
         // be left.
         if (CurrentCell is ComboBoxCellFilter && IsCurrentCellDirty)
         {
            CommitFilter();
         }
         base.OnCurrentCellDirtyStateChanged(e);
      }

      /// <summary>
      /// Ends the edit so the chosen value reaches the cell, recomputes the locator state, moves
      /// focus to the grid and clears the current cell so the combo closes, then ends the busy
      /// state started when editing began.
      /// </summary>
      private void CommitFilter()
      {
         EndEdit();
         CheckTimeFrame();
         this.Focus();
         CurrentCell = null;
         OnBusy(false);
      }


      protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
      {
         base.OnRowPostPaint(e);
      }

      #region Paint

      protected override void OnPaint(PaintEventArgs e)
      {
         // The lines are drawn after the base paint so they lie on top of the rows, and they span
         // only the clip rectangle. Index 0 means "none", so each locator needs an index above 0.
         base.OnPaint(e);

         // paint left locator
         if ((this.LocatorState & LocatorStates.ShowLeft) == LocatorStates.ShowLeft
            && base.Rows.Count > _leftLocatorRowIndex && Rows[_leftLocatorRowIndex].Visible && _leftLocatorRowIndex > 0)
         {
            // Green left line: in ascending order it goes under the last row before the left
            // locator; in descending order it goes above it.
            if (_sortOrderDirection == ListSortDirection.Ascending)
            {
               e.Graphics.DrawLine(new Pen(Color.Green), e.ClipRectangle.Left, this.GetRowDisplayRectangle(_leftLocatorRowIndex, true).Bottom, e.ClipRectangle.Right, this.GetRowDisplayRectangle(_leftLocatorRowIndex, true).Bottom);
            }
            else
            {
               e.Graphics.DrawLine(new Pen(Color.Green), e.ClipRectangle.Left, this.GetRowDisplayRectangle(_leftLocatorRowIndex, true).Top, e.ClipRectangle.Right, this.GetRowDisplayRectangle(_leftLocatorRowIndex, true).Top);
            }
         }

         // paint current locator
         if ((this.LocatorState & LocatorStates.ShowCurrent) == LocatorStates.ShowCurrent && _currentLocatorRowIndex < base.Rows.Count && _currentLocatorRowIndex > 0)
         {
            // A hidden boundary row is replaced by the nearest visible row in sort order. In
            // ascending order the line goes above that row, except when it is row 1, just under
            // the filter row. In descending order it goes below that row, except for the last row.
            int rowIndex = GetVisibleRowIndex(_currentLocatorRowIndex);
            if (rowIndex > 0 && rowIndex < base.Rows.Count)
            {
               if (_sortOrderDirection == ListSortDirection.Ascending)
               {
                  if (rowIndex > 1)
                  {
                     e.Graphics.DrawLine(_currentLocatorPen, e.ClipRectangle.Left, this.GetRowDisplayRectangle(rowIndex, true).Top, e.ClipRectangle.Right, this.GetRowDisplayRectangle(rowIndex, true).Top);
                  }
               }
               else
               {
                  if (rowIndex + 1 < base.Rows.Count)
                  {
                     e.Graphics.DrawLine(_currentLocatorPen, e.ClipRectangle.Left, this.GetRowDisplayRectangle(rowIndex, true).Bottom, e.ClipRectangle.Right, this.GetRowDisplayRectangle(rowIndex, true).Bottom);
                  }
               }
            }
         }

         // paint right locator
         if ((this.LocatorState & LocatorStates.ShowRight) == LocatorStates.ShowRight
            && base.Rows.Count > _rightLocatorRowIndex && Rows[_rightLocatorRowIndex].Visible && _rightLocatorRowIndex > 0)
         {
            // Purple right line: above the first row past the right locator in ascending order,
            // below it in descending order.
            if (_sortOrderDirection == ListSortDirection.Ascending)
            {
               e.Graphics.DrawLine(new Pen(Color.Purple), e.ClipRectangle.Left, this.GetRowDisplayRectangle(_rightLocatorRowIndex, true).Top, e.ClipRectangle.Right, this.GetRowDisplayRectangle(_rightLocatorRowIndex, true).Top);
            }
            else
            {
               e.Graphics.DrawLine(new Pen(Color.Purple), e.ClipRectangle.Left, this.GetRowDisplayRectangle(_rightLocatorRowIndex, true).Bottom, e.ClipRectangle.Right, this.GetRowDisplayRectangle(_rightLocatorRowIndex, true).Bottom);
            }
         }
      }

      #endregion

      #region Rows
      protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
      {
         // The flag is set first, and the unsorted-insert check below may clear it again.
         base.OnRowsAdded(e);
           _sortNeeded = true;

         // e.RowIndex 0 is the filter row being added, which needs no filtering.
         if (e.RowIndex > 0)
         {
            for (int i = 0; i < e.RowCount; i++)
            {
               DataGridViewRow dataRow = this.Rows[e.RowIndex + i];
               // validate cells with filter
               foreach (DataGridViewCell cell in Rows[0].Cells)
               {
                  ComboBoxCellFilter filterCell = cell as ComboBoxCellFilter;
                  
                  // Each new value joins its column's filter list once. A row is then hidden at
                  // the first filter cell with non-empty text that its value doesn't equal, by
                  // Object.Equals, and the remaining columns are not checked.
                  if (filterCell != null && dataRow.Cells[cell.ColumnIndex].Value != null && (!filterCell.Items.Contains(dataRow.Cells[cell.ColumnIndex].Value)))
                  {
                     filterCell.Items.Add(dataRow.Cells[cell.ColumnIndex].Value);
                  }
                  if (cell is ComboBoxCellFilter && (!string.IsNullOrEmpty(cell.EditedFormattedValue as string) && !Object.Equals(dataRow.Cells[cell.ColumnIndex].Value, cell.EditedFormattedValue)))
                  {
                     dataRow.Visible = false;
                     break;
                  }
               }
            }
         }

         // log only smallest/largest log row time index
         if (m_RowsAreNotSortedInsert)
         {
            // Only the first added row's column 0 value is checked, and it must be a long. A first
            // insert (last time 0) or a null value leaves the flag set.
            if (Rows[e.RowIndex].Cells[0].Value != null)
            {
               long rowTimeIndex = (long)Rows[e.RowIndex].Cells[0].Value;
               if (m_LastRowTimeIndex != 0)
               {
                  // The flag is cleared when the insert position agrees with the time order of the
                  // previous insert. Example, ascending: previous at index 5 with time 100; new at
                  // index 6 with time 120 clears it, at index 6 with time 90 keeps it.
                  if (_sortOrderDirection == ListSortDirection.Ascending)
                  {
                     if ((m_LastRowIndex >= e.RowIndex) && (m_LastRowTimeIndex >= rowTimeIndex))
                     {
                        _sortNeeded = false;
                     }
                     if ((m_LastRowIndex < e.RowIndex) && (m_LastRowTimeIndex < rowTimeIndex))
                     {
                        _sortNeeded = false;
                     }
                  }
                  else
                  {
                     if ((m_LastRowIndex <= e.RowIndex) && (m_LastRowTimeIndex >= rowTimeIndex))
                     {
                        _sortNeeded = false;
                     }
                     if ((m_LastRowIndex > e.RowIndex) && (m_LastRowTimeIndex < rowTimeIndex))
                     {
                        _sortNeeded = false;
                     }
                  }
               }

               m_LastRowTimeIndex = rowTimeIndex;
               m_LastRowIndex = e.RowIndex;
            }
         }
         else
         {
            // Outside unsorted-insert mode, added rows never ask for a sort.
            _sortNeeded = false;
         }
      }

      protected override void OnRowStateChanged(int rowIndex, DataGridViewRowStateChangedEventArgs e)
      {
         // While Suspended is true, row-state changes are not passed to the base class, so its
         // handling and the RowStateChanged event are skipped.
         if (_suspended == false)
         {
            base.OnRowStateChanged(rowIndex, e);
         }
      }
      #endregion

      #region Mouse events

      protected override void OnMouseMove(MouseEventArgs e)
      {
         base.OnMouseMove(e);

         // While the left button is held, a move outside the drag box starts a copy drag of the
         // pressed row's cells. An empty box, set when the press was off the rows, never starts
         // one.
         if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
         {
            // If the mouse moves outside the rectangle, start the drag.
            if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
               // Proceed with the drag-and-drop, passing in the list item.                    
               DoDragDrop(Rows[_rowIndexFromMouseDown].Cells, DragDropEffects.Copy);
            }
            _dragdropbusy = true;
         }
         else if (_dragdropbusy)
         {
            _dragdropbusy = false;
         }

         DataGridView.HitTestInfo hitTestInfo = this.HitTest(e.X, e.Y);
         // Shows a hand over the indicator column for data rows only. Elsewhere it resets the
         // cursor only if it was the hand, so other cursors are kept.
         if (hitTestInfo.ColumnIndex == DragDropIndicatorColumnIndex && hitTestInfo.RowIndex > 0)
         {
            this.Cursor = Cursors.Hand;
         }
         else if (this.Cursor == Cursors.Hand)
         {
            this.Cursor = Cursors.Default;
         }
      }

      protected override void OnMouseDown(MouseEventArgs e)
      {
         try
         {
            base.OnMouseDown(e);

            // Get the index of the item the mouse is below.
            _rowIndexFromMouseDown = this.HitTest(e.X, e.Y).RowIndex;
            if (_rowIndexFromMouseDown != -1)
            {
               // Remember the point where the mouse down occurred. 
               // The DragSize indicates the size that the mouse can move 
               // before a drag event should be started. Start the drag-and-drop
               // by DoDragDrop.

               Size dragSize = SystemInformation.DragSize;

               // Create a rectangle using the DragSize, with the mouse position being
               // at the center of the rectangle.
               
               _dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
            {
               // Reset the rectangle if the mouse is not over an item in the ListBox.
               _dragBoxFromMouseDown = Rectangle.Empty;
            }
         }
         catch(InvalidOperationException invalidOperationException)
         {
            // An InvalidOperationException from the base press handling is logged at information
            // level and not rethrown.
            ErrorInfoLog.LogException(invalidOperationException, TraceEventType.Information);
         }
      }
      #endregion

      #region Selection

      /// <summary>
      /// Unselects the selection-row (row 0) 
      /// </summary>
      /// <param name="e"></param>
      protected override void OnSelectionChanged(EventArgs e)
      {
         base.OnSelectionChanged(e);
         // Keeps the filter row from showing as selected whenever the current cell is in it.
         if (CurrentCell != null)
         {
            if (CurrentCell.RowIndex == 0)
            {
               CurrentRow.Selected = false;
            }
         }
      }

      #endregion

      #region Editing

      protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
      {
         // The grid can hand out the same combo again on later edits, so each handler is removed
         // before it is added, which keeps a single subscription.
         _hookedCombo = e.Control as ComboBox;
         if (_hookedCombo != null)
         {
            _hookedCombo.DropDownClosed -= OnFilterDropDownClosed;
            _hookedCombo.DropDownClosed += OnFilterDropDownClosed;
            _hookedCombo.LostFocus -= OnFilterLostFocus;
            _hookedCombo.LostFocus += OnFilterLostFocus;
            OnBusy(true);
            _oldFilterText = _hookedCombo.Text;

            // Owner drawing lets hookedCombo_DrawItem show a tooltip for item texts that are too
            // wide.
            _hookedCombo.DrawMode = DrawMode.OwnerDrawFixed;
            // Hook into the DrawItem event
            _hookedCombo.DrawItem -= hookedCombo_DrawItem;
            _hookedCombo.DrawItem += hookedCombo_DrawItem;

            _hookedComboLongTextTip = new ToolTip();


         }

         base.OnEditingControlShowing(e);
      }



      private void hookedCombo_DrawItem(object sender, DrawItemEventArgs e)
      {
         // Index -1 means there is no item to draw.
         if (e.Index < 0)
         {
            return;
         }

         // Get the current item and cast it to string 
         string itemText = _hookedCombo.GetItemText(_hookedCombo.Items[e.Index]);

         e.DrawBackground();
         // Use e.Graphics object to draw the text.
         using (SolidBrush textBrush = new SolidBrush(e.ForeColor))
         {
            e.Graphics.DrawString(itemText, e.Font, textBrush, e.Bounds.X, e.Bounds.Y);
         }

         // Only a selected item whose bounds lie within the combo and drop-down height may show
         // the tooltip, and only when the measured text is wider than the item. Example: bounds
         // 120 px wide and text 180 px wide: the tooltip appears at the right edge, half a row
         // down.
         if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
         {
            if (e.Bounds.Bottom > 0 && e.Bounds.Bottom <= _hookedCombo.Height + _hookedCombo.DropDownHeight)
            {
               int widthOfText = (int)e.Graphics.MeasureString(itemText, _hookedCombo.Font, 0, StringFormat.GenericTypographic).Width;
               if (widthOfText > e.Bounds.Width)
               {
                  _hookedComboLongTextTip.Show(itemText, _hookedCombo, e.Bounds.Right, e.Bounds.Bottom + (e.Bounds.Height / 2) - 1);
               }
            }
         }
         else
         {
            // Drawing any unselected item hides the tooltip.
            _hookedComboLongTextTip.Hide(_hookedCombo);
         }

         e.DrawFocusRectangle();
      }
      #endregion

      protected override void OnRowLeave(DataGridViewCellEventArgs e)
      {
         base.OnRowLeave(e);
      }

      protected override void OnCellLeave(DataGridViewCellEventArgs e)
      {
         base.OnCellLeave(e);
      }

      /// <summary>
      /// The base is not called, so the mouse wheel does not scroll the grid; the scroll bars and
      /// keyboard still do.
      /// </summary>
      protected override void OnMouseWheel(MouseEventArgs e)
      {
      }

      /// <summary>
      /// Sorts the sjecified column if column is clicked with left mousebutton.
      /// Another ContextMenuStrip Appears if column is clicked with right mousebutton. 
      /// </summary>
      /// <param name="e"></param>
      protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
      {
         // The direction is captured before the base click, which may already run Sort and change
         // it. Example: previous Descending, so the list sorts Ascending.
         ListSortDirection previous = _sortOrderDirection;
         base.OnColumnHeaderMouseClick(e);

         if (e.Button == MouseButtons.Left && Columns[e.ColumnIndex].SortMode == DataGridViewColumnSortMode.Automatic)
         {
            // The base click asks for the direction after the grid's SortOrder, which the sort by
            // rows leaves at None, so the list turns its own direction.
            Sort(Columns[e.ColumnIndex], previous == ListSortDirection.Descending ? ListSortDirection.Ascending : ListSortDirection.Descending);
         }
         if (e.Button == MouseButtons.Right)
         {
            // At the pointer: e.Location is relative to the clicked cell, and Show takes screen
            // coordinates.
            cmsColumnVisibility.Show(Cursor.Position);
         }
      }

      #region Initialisation

      protected override void Dispose(bool disposing)
      {
         // The container owns both context menus and the timer, so disposing it releases them; the
         // pen is disposed separately.
         if (disposing)
         {
            if (_components != null)
               _components.Dispose();
            
            if (_currentLocatorPen != null)
            {
               _currentLocatorPen.Dispose();
            }
                           
         }
         // Mono's grid keeps a deleted current row selected when the row before it is hidden (its
         // selection moves on to the deleted row itself), and its disposal then throws.
         try
         {
            base.Dispose(disposing);
         }
         catch(InvalidOperationException invalidOperationException)
         {
            ErrorInfoLog.LogException(invalidOperationException, TraceEventType.Information);
         }
      }

      protected override void InitLayout()
      {
         base.InitLayout();

         // Runs when the control is laid out; from here on the menus and scroll-bar hooks exist.
         _currentLocatorPen = new Pen(Color.Black, 3);
         this.AllowUserToAddRows = false;
         this.AllowUserToDeleteRows = false;
         this.AllowUserToResizeRows = false;
         this.EditMode = DataGridViewEditMode.EditOnEnter;
         this.RowHeadersVisible = false;
         this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
         LocatorColumnIndex = 0;
         DragDropIndicatorColumnIndex = -1;

         this.DoubleBuffered = true;
         this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
         _sortNeeded = false;

         _sortOrderDirection = ListSortDirection.Descending;
         // This relies on the grid's first two child controls being its horizontal and vertical
         // scroll bars; any other order leaves a null and the subscription throws.
         HScrollBar hScroll = this.Controls[0] as HScrollBar;
         hScroll.Scroll += new ScrollEventHandler(hScroll_Scroll);
         VScrollBar vScroll = this.Controls[1] as VScrollBar;
         vScroll.Scroll += new ScrollEventHandler(vScroll_Scroll);

         this._components = new System.ComponentModel.Container();

         this.cmsMain = new System.Windows.Forms.ContextMenuStrip(_components);

         this.moveLocatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

         this.cmsMainAutoCloseTimer = new System.Windows.Forms.Timer(this._components);

         this.cmsMain.SuspendLayout();
         this.SuspendLayout();

         // The column-visibility menu is always created; InitContextMenuStrip fills its items.
         this.cmsColumnVisibility = new System.Windows.Forms.ContextMenuStrip(_components);
         this.cmsColumnVisibility.Name = "contextMenuStripAlarmEventList";
         this.cmsColumnVisibility.Size = new System.Drawing.Size(153, 26);
         this.cmsColumnVisibility.ItemClicked += new ToolStripItemClickedEventHandler(cmsColumnVisibility_ItemClicked);
         this.cmsColumnVisibility.Opened += new EventHandler(cmsColumnVisibility_Opened);


         // The main menu gets its move-locator item and a 3000 ms auto-close timer, and is
         // attached to the grid, only if ContextMenuVisible was set before this point.
         if (this.m_ContextMenuVisible)
         {
            // 
            // contextMenuStripAlarmEventList
            // 
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveLocatorToolStripMenuItem});
            this.cmsMain.Name = "contextMenuStripAlarmEventList";
            this.cmsMain.Size = new System.Drawing.Size(148, 26);
            this.cmsMain.Opening += new CancelEventHandler(cmsMain_Opening);
            // 
            // moveLocatorToolStripMenuItem
            // 
            this.moveLocatorToolStripMenuItem.Name = "moveLocatorToolStripMenuItem";
            this.moveLocatorToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.moveLocatorToolStripMenuItem.Text = "Move locator";
            this.moveLocatorToolStripMenuItem.Click += new System.EventHandler(this.moveLocatorToolStripMenuItem_Click);
            // 
            // cmsMainAutoCloseTimer
            // 
            this.cmsMainAutoCloseTimer.Interval = 3000;
            this.cmsMainAutoCloseTimer.Tick += new System.EventHandler(this.cmsMainAutoCloseTimer_Tick);
         }

         this.cmsMain.ResumeLayout(false);
         if(this.m_ContextMenuVisible)
         {
               this.ContextMenuStrip = this.cmsMain;
         }
         this.ResumeLayout(false);
      }

      #endregion

      #region Private methods

      /// <summary>
      /// Scrolls the displayed rows depending on Locatorsate.
      /// In case there are to few rows to scroll
      /// scrollbar will be set back to default position.
      /// </summary>
      /// <param name="row"></param>
      private void ScrollGridOnLocatorChange(int row)
      {

         // calculates the bandwidth to scroll
         int desPercentage0 = DisplayedRowCount(false) - (DisplayedRowCount(false) / 4);
         int desPercentage1 = (DisplayedRowCount(false) / 4);
         int calculatedDesPercentage = (this._sortOrderDirection == ListSortDirection.Descending) ? desPercentage1 : desPercentage0;

         // Example: with 20 displayed rows and the first shown row 10, it scrolls when the row is
         // below 25 or at least 15, which covers every row.
         if (((FirstDisplayedScrollingRowIndex + desPercentage0) > row || (FirstDisplayedScrollingRowIndex + DisplayedRowCount(false) - desPercentage0) <= row))
         {
            // shows the rows in the desired view and scrolls to the locator.
            int newFirstScrollIndex = row;
            int count = 0;
            int visibleCount = 0;
            // Counts back from the locator row until enough visible rows lie above it, or until
            // the filter row is reached. Example: row 40, ascending, all rows visible: count
            // reaches 15 and the new first row is 25.
            while(visibleCount < calculatedDesPercentage)
            {
               count += 1;
               if(row - count > 0)
               {
                  if ((Rows[row - count].State & DataGridViewElementStates.Visible) == DataGridViewElementStates.Visible)
                  {
                     visibleCount += 1;
                  }
               }
               else
               {
                  // scroll to max
                  visibleCount = calculatedDesPercentage;
               }
            }
            newFirstScrollIndex = newFirstScrollIndex - count;
            // Never scrolls the filter row into the scrolling area; with only the filter row
            // present the index stays at 0 and nothing is set.
            if (newFirstScrollIndex < 1 && Rows.Count > 1)
            {
               newFirstScrollIndex = 1;
            }

            if (newFirstScrollIndex > 0 && Rows[newFirstScrollIndex].Visible)
            {
               // With no rows displayed yet, the control's height stands in when it exceeds 50 px.
               // The scroll is set only when that height exceeds the height of frozen visible
               // rows.
               int rowHeight = Rows.GetRowsHeight(DataGridViewElementStates.Displayed); ;
               if(rowHeight == 0 && this.Height > 50)
               {
                  rowHeight = this.Height;

               }
               if (rowHeight > 0 && rowHeight > Rows.GetRowsHeight(DataGridViewElementStates.Frozen | DataGridViewElementStates.Visible))
               {
                  FirstDisplayedScrollingRowIndex = newFirstScrollIndex;
               }
            }
         }
      }

      /// <summary>
      /// Steps down in descending order and up in ascending order until it reaches a visible row,
      /// row 0 or the last row. At a bound it may return a hidden row. Example, ascending: rows 4
      /// and 5 hidden and 6 visible, so 4 becomes 6.
      /// </summary>
      private int GetVisibleRowIndex(int rowIndex)
      {
         int decrementor = _sortOrderDirection == ListSortDirection.Descending ? -1 : 1;
         while (Rows.Count - 1 > rowIndex && rowIndex > 0 && !Rows[rowIndex].Visible)
         {
            rowIndex += decrementor;
         }
         return rowIndex;
      }
      #endregion

      #region Private events

      /// <summary>
      /// Handles ComboBoxCell DropDownClosed event.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnFilterDropDownClosed(object sender, EventArgs e)
      {
         ComboBox filter = (ComboBox)sender;
         // Mono's grid never reports a dirty cell, so a filter picked from the list would neither
         // apply nor end the busy state; it is committed when the list closes.
         if (CurrentCell is ComboBoxCellFilter)
         {
            CommitFilter();
         }
      }

      /// <summary>
      /// Forces a "WorkiInProgress" when Filter ComboBox hasn't got .Focus() and a new focus is needed.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnFilterLostFocus(object sender, EventArgs e)
      {
         // Ends the busy state when the filter combo loses focus without a commit.
         OnBusy(false);
      }

      /// <summary>
      /// Scroll through HorizontalScrollBar.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void hScroll_Scroll(object sender, ScrollEventArgs e)
      {
         // Busy stays true for every scroll step and ends with EndScroll.
         if (e.Type == ScrollEventType.EndScroll)
         {
            OnBusy(false);
         }
         else
         {
            OnBusy(true);
         }
      }

      /// <summary>
      /// Scroll through VerticalScrollBar.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void vScroll_Scroll(object sender, ScrollEventArgs e)
      {
         if (e.Type == ScrollEventType.EndScroll)
         {
            OnBusy(false);
         }
         else
         {
            OnBusy(true);
         }
      }
      #endregion

      #region contextmenu's

      /// <summary>
      /// Unhides a Column
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void cmsColumnVisibility_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
      {
         // only if not debug touch the content
         if (!e.ClickedItem.Name.Equals("DebugRowCount"))
         {
            // The item name equals the column name. CheckOnClick already flipped the check mark,
            // so toggling the column keeps the two in step; the disabled first item never reaches
            // here.
            Columns[e.ClickedItem.Name].Visible = !Columns[e.ClickedItem.Name].Visible;
            // the last visible column is the only column that may have AutoSizeColumnModeFill 
            // to avoid a white space at the right
            SetLastColumnAutoSizeColumnModeFill();
         }
      }

      private void cmsColumnVisibility_Opened(object sender, EventArgs e)
      {
         // Refreshes the trace-mode count on each opening; the count includes the filter row.
         if (cmsColumnVisibility != null && cmsColumnVisibility.Items != null
            && cmsColumnVisibility.Items["DebugRowCount"] != null)
         {
            ToolStripItem debugToolStripItem = cmsColumnVisibility.Items["DebugRowCount"];
            debugToolStripItem.Text = string.Format(m_Ci, "Debug RowCount: {0}", Rows.Count);
         }
      }

      /// <summary>
      /// Restarts the auto-close timer.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void cmsMain_Opening(object sender, CancelEventArgs e)
      {
         // Disabling and re-enabling restarts the countdown, so the menu closes 3000 ms after its
         // last opening.
         moveLocatorToolStripMenuItem.Enabled = m_ContextMenuItemMoveLocatorEnabled;
         cmsMainAutoCloseTimer.Enabled = false;                        
         cmsMainAutoCloseTimer.Enabled = true;
      }

      #endregion

      /// <summary>
      /// Moves the locator (value)
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void moveLocatorToolStripMenuItem_Click(object sender, EventArgs e)
      {
         // Uses the row of the press that opened the menu, since OnMouseDown records presses of
         // any button. The filter row and non-positive times raise nothing.
         if (_rowIndexFromMouseDown != -1)
         {
            // Get the dataitem the mouse is over.
            long timeStamp;
            object timeStampValue = Rows[_rowIndexFromMouseDown].Cells[LocatorColumnIndex].Value;
            if (timeStampValue != null && ((long)timeStampValue) > 0)
            {
               timeStamp = ((long)timeStampValue);
               // Raise the MoveLocator event to move the Locator to the respective datarow.
               OnMoveLocator(timeStamp);
            }
         }
      }

      /// <summary>
      /// Close Contextmenu strip after a define time
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void cmsMainAutoCloseTimer_Tick(object sender, EventArgs e)
      {
         // The timer stops after one tick, so each opening closes the menu at most once.
         if (cmsMain.Visible)
         {
            cmsMain.Close();
         }
         cmsMainAutoCloseTimer.Enabled = false;                   
      }

      private void SetLastColumnAutoSizeColumnModeFill()
      {
         // Every column is reset to NotSet with a minimum width of 5 before the last visible one
         // is chosen, by display order, to fill. Example: columns A, B and C with C hidden: B gets
         // Fill and a minimum width of 50.
         foreach (DataGridViewColumn column in Columns)
         {
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
            column.MinimumWidth = 5;
         }

         DataGridViewColumn lastVisibleColumn = Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);

         if (lastVisibleColumn != null)
         {
            lastVisibleColumn.MinimumWidth = 50;
            lastVisibleColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
         }
      }
   }
}
