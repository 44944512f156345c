/*
 * Hosts the event list grid as a dockable smart part and carries out on the grid the row
 * operations its presenter asks for. The presenter calls StartUpdate, then AddRow, AddRange or the
 * remove methods, then EndUpdate. EndUpdate schedules a one-shot sort through a 500 ms timer and
 * may scroll to the newest row. Row 0 is a frozen filter row, so data rows start at index 1 and
 * timestamp scans skip rows whose first cell is null. Locator changes from the presenter move the
 * grid's current locator, and rows later than it are disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;


using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using System.Diagnostics.CodeAnalysis;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// The presenter is injected through the Presenter setter and must be set before OnLoad runs,
    /// because OnLoad and the Load handler call it directly.
    /// </summary>
    [SmartPart]
    public class EventListView : UserControl, IEventListView, ISmartPartInfoProvider
    {
        /// <summary>
        /// Index recorded by AddRow for a row added while online. StartUpdate resets it to 0, and
        /// EndUpdate scrolls to it only when it is above 0.
        /// </summary>
        private int m_LastAddedRowIndex;
        /// <summary>
        /// Set when added rows may be out of order. SortList sorts only while it is true and clears
        /// it after sorting.
        /// </summary>
        private bool m_SortNeeded;
        /// <summary>
        /// Created in the Load handler, so EndUpdate must not run before the control has loaded.
        /// </summary>
        private Timer m_SortTimer;
        /// <summary>
        /// Set by DockStateChanged and consumed by the next OnResize, which then rechecks the time
        /// frame once.
        /// </summary>
        private bool m_DockStateChanged;
        /// <summary>
        /// Filled by GetSmartPartInfo. The presenter compares it with the tab text of a floating
        /// dock window.
        /// </summary>
        private string m_Title;
        /// <summary>
        /// Built for the current year and the years on either side of it.
        /// </summary>
        private DaylightSaving m_DayLightSaving;
        /// <summary>
        /// When more rows than this fall in the range, RemoveRowsInTimeRange clears the whole grid
        /// instead of removing rows one by one.
        /// </summary>
        private int m_RowBulkProcessLimit = 1000;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>  
        public EventListView()
        {
            InitializeComponent();

            Dock = DockStyle.Fill;

            // Must follow InitializeComponent, which creates the grid that this sets up.
            PopulateDataGridView();

            int year = DateTime.Now.Year;
            int[] years = { year, year + 1, year - 1 };
            m_DayLightSaving = new DaylightSaving(years);
        }
        #endregion

        #region ISmartPartInfoProvider Members

        #region GetSmartPartInfo
        /// <summary>
        /// Provides a SmartPartInfo object to decorate the part when
        /// <see cref="T:Microsoft.Practices.CompositeUI.UIElements.IWorkItemUIManagerService" /> puts it on a UI container.
        /// </summary>
        /// <returns>
        /// An instance <see cref="T:Microsoft.Practices.CompositeUI.SmartParts.ISmartPartInfo" /> with metadata about
        /// the smart part.
        /// </returns>
        public Microsoft.Practices.CompositeUI.SmartParts.ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // A requested info type whose name contains Dock gets the dock panel variant with
            // floating size and icon. Any other type gets only a title and description. Both
            // branches store the title for GetTitle.
            if (smartPartInfoType.Name.Contains("Dock"))
            {
                SiguardDockPanelSmartPartInfo sspInfo = new SiguardDockPanelSmartPartInfo();
                sspInfo.Title = "Event List";
                m_Title = sspInfo.Title;
                sspInfo.Description = "SIGUARD PDP UI - Event List";
                sspInfo.SiguardDockType = eSiguardDocType.OperationalLogDock;
                sspInfo.FloatCanMaximize = true;
                sspInfo.FloatCanMinmize = true;
                sspInfo.FloatWidth = 750;
                sspInfo.FloatHeight = 400;
                sspInfo.SmartPartType = eSiguardSmartPartType.Kernel;
                sspInfo.Icon = Properties.Resource1.OperationalLog;
                return sspInfo;
            }
            else
            {
                SmartPartInfo spInfo = new SmartPartInfo();
                spInfo.Title = "Event List";
                m_Title = spInfo.Title;
                spInfo.Description = "SIGUARD PDP UI - Event List";
                return spInfo;
            }
        }
        #endregion

        #endregion

        #region InstanceCount Property

        private int m_InstanceCount = 0;
        /// <summary>
        /// instance count of this view for enhanced workspaces
        /// </summary>
        public int InstanceCount
        {
            get { return m_InstanceCount; }
            set { m_InstanceCount = value; }
        }
        #endregion

        #region OnLoad
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told the view is ready before base.OnLoad raises Load, which in
            // turn runs EventListView_Load.
            m_Presenter.OnViewReady();
            base.OnLoad(e);
        }
        #endregion

        #region OnResize
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (m_DockStateChanged)
            {
                m_DockStateChanged = false;
                // The flag is cleared first, so only the first resize after a dock state change
                // triggers the recheck.
                eventList.CheckTimeFrame();
            }
        }
        #endregion

        #region DataGridView related
        #region Busy - EventList event

        private void EventList_Busy(object sender, BusyEventArgs e)
        {
            // Passes the grid's busy state on to the alarm event service through the presenter.
            m_Presenter.SetClientBusy(e.State);
        }

        #endregion

        #region CellFormatting - EventList event
        private void EventList_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // The Time column shows the long timestamp as local time followed by the daylight
                // change sign. The column right after it holds the same long timestamp and shows
                // it as a date.
                if (eventList.LocatorColumnIndex == e.ColumnIndex && e.Value != null)
                {
                    e.Value = SiguardTimeConverter.EventListISOLocalTimeString((long)e.Value) + m_DayLightSaving.GetDaylightChangeSign((long)e.Value);
                    e.FormattingApplied = true;
                }
                if (eventList.LocatorColumnIndex + 1 == e.ColumnIndex && e.Value != null)
                {
                    e.Value = SiguardTimeConverter.EventListISOLocalDateString((long)e.Value);
                    e.FormattingApplied = true;
                }
            }
            catch (FormatException)
            {
                // A value that the converters cannot format is left unformatted instead of failing
                // the paint.
                e.FormattingApplied = false;
                return;
            }
        }
        #endregion

        #region MouseDown - EventListControl event
        private void EventList_MouseDown(object sender, MouseEventArgs e)
        {
            // Moving the locator from the context menu is allowed only while the presenter is
            // offline. The setting is refreshed on every mouse press on the grid.
            eventList.ContextMenuItemMoveLocatorEnabled = !m_Presenter.Online;
        }
        #endregion

        #region MoveLocator - EventList event
        private void EventList_MoveLocator(object sender, MoveLocatorEventArgs e)
        {
            // The presenter publishes the chosen value as a global locator change.
            m_Presenter.MoveLocator(e.MoveLocatorValue);
        }
        #endregion

        #region PopulateDataGridView

        /// <summary>
        /// Sets up nine columns and the frozen filter row 0. Every row method skips that row,
        /// either by starting at index 1 or by checking for a null timestamp.
        /// </summary>
        private void PopulateDataGridView()
        {
            eventList.GridColor = Color.WhiteSmoke;

            eventList.ColumnCount = 9;

            // Set the column header names.
            eventList.Columns[0].Name = "Time";
            // Time is the only sortable column. SortList sorts by it through LocatorColumnIndex,
            // which is set to 0 here.
            eventList.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
            eventList.LocatorColumnIndex = 0;
            eventList.Columns[1].Name = "Date";
            eventList.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.Columns[2].Name = "Id";
            eventList.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.Columns[3].Name = "Name";
            eventList.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;
            // Overrides the -1 that InitializeComponent sets.
            eventList.DragDropIndicatorColumnIndex = 3;
            eventList.Columns[4].Name = "Event element";
            eventList.Columns[4].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.Columns[5].Name = "Incidence";
            eventList.Columns[5].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.Columns[6].Name = "Transition";
            eventList.Columns[6].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.Columns[7].Name = "Computer Name";
            eventList.Columns[7].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.Columns[8].Name = "Message";
            eventList.Columns[8].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            eventList.Columns[8].MinimumWidth = 50;

            // Filter row: the text cells are read-only, and Name, Event element and Incidence get
            // combo box filters whose first item is an empty string.
            DataGridViewRow row = new DataGridViewRow();
            //  Columns: Time
            row.Cells.Add(new DataGridViewTextBoxCell());
            row.Cells[0].ReadOnly = true;
            //  Columns: Date
            row.Cells.Add(new DataGridViewTextBoxCell());
            row.Cells[1].ReadOnly = true;
            //  Columns: Id
            row.Cells.Add(new DataGridViewTextBoxCell());
            row.Cells[2].ReadOnly = true;
            //  Columns: Name
            var c1 = new ComboBoxCellFilter();
            c1.Init();
            c1.Items.Add("");
            row.Cells.Add(c1);
            //  Columns: Event element
            var c2 = new ComboBoxCellFilter();
            c2.Init();
            c2.Items.Add("");
            row.Cells.Add(c2);
            //  Columns: Incidence
            var c3 = new ComboBoxCellFilter();
            c3.Init();
            c3.Items.Add("");
            row.Cells.Add(c3);
            //  Columns: Transition
            row.Cells.Add(new DataGridViewTextBoxCell());
            row.Cells[6].ReadOnly = true;
            //  Columns: Computer Name
            row.Cells.Add(new DataGridViewTextBoxCell());
            row.Cells[7].ReadOnly = true;
            //  Columns: Message
            row.Cells.Add(new DataGridViewTextBoxCell());
            row.Cells[8].ReadOnly = true;

            // Freezing keeps the filter row at the top while the data rows scroll.
            row.Frozen = true;
            eventList.Rows.Add(row);

            // Id stays hidden, yet RemoveRow still matches rows on its value. Computer Name is
            // hidden as well.
            eventList.Columns[2].Visible = false;
            eventList.Columns[6].Visible = true;
            eventList.Columns[7].Visible = false;

        }

        #endregion


        #endregion

        #region SortTimer - Tick event
        private void SortTimer_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot. Each tick sorts if a sort is needed and then stops the timer
            // until the next EndUpdate starts it again.
            SortList();
            m_SortTimer.Enabled = false;
        }

        private void SortList()
        {
            if (m_SortNeeded)
            {
                if (eventList != null && !eventList.IsDisposed)
                {
                    // Sorts by the locator column in the grid's configured direction, the same
                    // direction that AddRow's insertion follows.
                    eventList.Sort(this.eventList.Columns[eventList.LocatorColumnIndex], eventList.SortOrderDirection);
                    m_SortNeeded = false;
                }
            }
        }
        #endregion

        #region EventListView_Load event
        private void EventListView_Load(object sender, EventArgs e)
        {
            // Runs after the presenter's OnViewReady. Loaded subscribes to the service and pushes
            // the current locator, and the final CheckTimeFrame then works on that locator.
            this.eventList.InitContextMenuStrip();
            this.m_SortTimer = new Timer();
            this.m_SortTimer.Interval = 500;
            this.m_SortTimer.Tick += new EventHandler(this.SortTimer_Tick);
            this.m_Presenter.Loaded();
            this.eventList.CheckTimeFrame();
        }
        #endregion

        public void DockStateChanged()
        {
            m_DockStateChanged = true;
            int w = Width;
        }

        #region IEventListView implementation
        public string GetTitle()
        {
            return m_Title;
        }

        public void LocatorChanged(long currentLocator)
        {
            // Rows added later compare their timestamp with this value and are disabled when they
            // are later than it.
            this.eventList.CurrentLocator = currentLocator;
            this.eventList.CheckTimeFrame();
            // The old line may lie on rows whose state did not change, which are not redrawn.
            this.eventList.Invalidate();
        }

        public void StartUpdate(int rowsCount)
        {
            // Suspends the grid until EndUpdate and clears the last added index, so only a row
            // added in this batch can cause a scroll.
            eventList.Suspended = true;
            this.m_LastAddedRowIndex = 0;
        }

        public void EndUpdate(bool rowBulkProcess)
        {
            // Resumes the grid. A bulk add always asks for a sort, because AddRange appends rows
            // without ordering them.
            eventList.Suspended = false;
            if (rowBulkProcess == true)
            {
                m_SortNeeded = true;
            }
            // The sort runs 500 ms later. Batches that end while the timer is already running
            // share that one sort.
            if (this.m_SortTimer.Enabled == false)
            {
                this.m_SortTimer.Enabled = true;
            }
            // Scrolls only when the recorded row is visible and the displayed rows are taller than
            // the frozen visible rows, so there are data rows showing beyond the filter row.
            if (m_LastAddedRowIndex > 0 && eventList.Rows[m_LastAddedRowIndex].Visible == true)
            {
                int displayedRowsHeight = eventList.Rows.GetRowsHeight(DataGridViewElementStates.Displayed);
                int headerAndFillerHeight = eventList.Rows.GetRowsHeight(DataGridViewElementStates.Visible | DataGridViewElementStates.Frozen);
                if (displayedRowsHeight > 0 && displayedRowsHeight > headerAndFillerHeight)
                {
                    this.eventList.FirstDisplayedScrollingRowIndex = this.m_LastAddedRowIndex;
                }
            }
            eventList.CheckTimeFrame();
        }

        /// <summary>
        /// Builds every row first and adds them in one call, in the order given, leaving ordering
        /// to the sort that EndUpdate schedules. Afterwards, every row in the grid, not just the
        /// new ones, is disabled if its timestamp is later than the current locator. The filter row
        /// is skipped because its timestamp is null.
        /// </summary>
        public void AddRange(ref object[] objs)
        {
            List<AlarmEventListRow> rows = new List<AlarmEventListRow>();
            foreach (var obj in objs)
            {
                var objrow = new AlarmEventListRow();
                objrow.CreateCells(eventList, (object[])obj);
                objrow.ReadOnly = true;
                rows.Add(objrow);
            }
            var aerows = rows.ToArray();
            eventList.Rows.AddRange(aerows);
            foreach (DataGridViewRow r in eventList.Rows)
            {
                if (r.Cells[0].Value != null && (long)r.Cells[0].Value > eventList.CurrentLocator)
                {
                    eventList.DisableRow(r);
                }
            }
        }

        /// <summary>
        /// Inserts one row at its sorted place, so that small batches need no sort. Because row 0
        /// is the filter row, RowCount &gt; 1 means data rows already exist; otherwise the row is
        /// simply appended.
        /// </summary>
        public void AddRow(ref object[] obj)
        {
            AlarmEventListRow row = new AlarmEventListRow();
            row.CreateCells(eventList, obj);
            row.ReadOnly = true;
            if (eventList.RowCount > 1)
            {
                if (eventList.SortOrderDirection == ListSortDirection.Ascending)
                {
                    // Ascending: searches from both ends at once; loop moves up from the first
                    // data row and rev down from the last, and it stops at the first row with a
                    // larger timestamp or once the new row is not smaller than the row at rev,
                    // where it goes right after that row.
                    for (int loop = 1, rev = eventList.RowCount; loop <= rev; )
                    {
                        // Example: rows 1 to 3 hold 10, 20 and 30, and a new row holds 25. On the
                        // first pass rev is 3, and 25 is neither below 10 nor at least 30. On the
                        // second pass rev is 2, and 25 is not below 20 but is at least the 20 at
                        // rev, so it is inserted at row 3.
                        rev--;
                        if ((long)obj[0] < (long)eventList.Rows[loop].Cells[0].Value)
                        {
                            eventList.Rows.Insert(loop, row);
                            break;
                        }
                        else
                        {
                            // the new row is handled by sort, after the last element
                            if (loop == eventList.RowCount - 1)
                            {
                                eventList.Rows.Add(row);
                                // The position is recorded only while online, so EndUpdate scrolls
                                // to live additions but not to rows added offline.
                                if (m_Presenter.Online == false)
                                    break;
                                m_LastAddedRowIndex = loop;
                                break;
                            }
                            loop++;
                            if ((long)obj[0] >= (long)eventList.Rows[rev].Cells[0].Value)
                            {
                                eventList.Rows.Insert(rev + 1, row);
                                if (m_Presenter.Online == false)
                                    break;
                                m_LastAddedRowIndex = rev;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Descending: the row goes before the first row whose timestamp is not larger,
                    // so with equal timestamps the newer row comes first. Example: with rows 30,
                    // 20 and 10, a new 25 goes to row 2, and a new 5 reaches the last row and is
                    // appended.
                    for (int i = 1; i < eventList.RowCount; i++)
                    {
                        if ((long)obj[0] >= (long)eventList.Rows[i].Cells[0].Value)
                        {
                            eventList.Rows.Insert(i, row);
                            // Only a row inserted at the top while online is recorded for
                            // EndUpdate to scroll to.
                            if (i != 1 || m_Presenter.Online == false)
                                break;
                            m_LastAddedRowIndex = i;
                            break;
                        }
                        else
                        {
                            // the new row is handled by sort, after the last element
                            if (i == eventList.RowCount - 1)
                            {
                                eventList.Rows.Add(row);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                eventList.Rows.Add(row);
            }
            // A row later than the current locator is disabled as soon as it arrives.
            if ((long)obj[0] > eventList.CurrentLocator)
            {
                eventList.DisableRow(row);
            }

            // Even a row placed in order asks for a sort when the grid reports that visible rows
            // were added.
            if (eventList.VisibleRowsAdded == true)
            {
                m_SortNeeded = true;
            }
        }

        public void RemoveRow(ref object[] obj)
        {
            // Matches on the timestamp in column 0 and then on the Id in column 2. Only the first
            // matching row is removed and disposed.
            long timeStamp = (long)obj[0];
            string ID = (string)obj[2];
            foreach (DataGridViewRow row in eventList.Rows)
            {
                if (row.Cells[0].Value != null && (long)row.Cells[0].Value == timeStamp)
                {
                    if (row.Cells[2].Value != null && (string)row.Cells[2].Value == ID)
                    {
                        // Mono's grid moves a removed current row's cell on to the row itself when the
                        // row before it is hidden, and a later removal then fails on it.
                        if (row == eventList.CurrentRow)
                            eventList.CurrentCell = null;
                        eventList.Rows.Remove(row);
                        row.Dispose();
                        break;
                    }
                }
            }
        }

        public void RemoveRowsOutsideLeftRightLocator(long left, long right)
        {
            // Rows are collected first, because removing rows while enumerating Rows would change
            // the collection being walked. Rows with no timestamp, such as the filter row, are
            // kept, and so are rows exactly on either bound.
            List<DataGridViewRow> rowsToDelete = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in eventList.Rows)
            {
                if (row.Cells[0].Value != null)
                {
                    if ((long)row.Cells[0].Value < left || (long)row.Cells[0].Value > right)
                    {
                        rowsToDelete.Add(row);
                    }
                }
            }
            foreach (DataGridViewRow row in rowsToDelete)
            {
                eventList.Rows.Remove(row);
                row.Dispose();
            }
        }

        /// <summary>
        /// Bounds are inclusive. Returns true when the grid was cleared even though rows outside
        /// the range existed, so the caller must reload everything. Example with the limit of 1000:
        /// if 1200 of 1500 rows are in range, the grid is cleared and true is returned. If over
        /// 1000 rows are in range and only one row is outside it, the grid is cleared and false is
        /// returned. If 800 rows are in range, they are removed one by one and false is returned.
        /// </summary>
        public bool RemoveRowsInTimeRange(long left, long right)
        {
            bool bulkReadNeeded = false;
            List<DataGridViewRow> rowsToDelete = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in eventList.Rows)
            {
                if (row.Cells[0].Value != null)
                {
                    if ((long)row.Cells[0].Value >= left && (long)row.Cells[0].Value <= right)
                    {
                        rowsToDelete.Add(row);
                    }
                }
            }
            // Last row is handled also
            if (rowsToDelete.Count + 1 == eventList.Rows.Count && rowsToDelete.Count > m_RowBulkProcessLimit)
            {
                eventList.RemoveAllRows();
            }
            else if (rowsToDelete.Count > m_RowBulkProcessLimit)
            {
                eventList.RemoveAllRows();
                bulkReadNeeded = true;
            }
            else
            {
                foreach (DataGridViewRow row in rowsToDelete)
                {
                    eventList.Rows.Remove(row);
                    row.Dispose();
                }
            }

            return bulkReadNeeded;
        }
        #endregion

        #region SerializeAndDeserialize
        /// <summary>
        /// Only the grid's appearance is written and read back, not its rows.
        /// </summary>
        public XmlElement Serialize(XmlDocument xmlDoc)
        {
            return eventList.SerializeAppearance(xmlDoc);
        }

        public void Deserialize(XmlElement eventListXml)
        {
            this.eventList.DeserializeAppearance(eventListXml);
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // When a presenter was injected, it is closed and then disposed before the
                // designer components.
                if (this.m_Presenter != null)
                {
                    // Closing the list ends its subscription at the alarm event service.
                    m_Presenter.OnCloseView();
                    m_Presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private IContainer components;
        private AlarmEventList eventList;
        private HelpProvider helpProvider;
        private Label lblMaxElementCountWarning;

        /// <summary>
        /// Designer setup: it wires the grid's MouseDown, MoveLocator, CellFormatting and Busy
        /// events and the control's Load event to the handlers above. It also sets a descending
        /// sort direction, so AddRow takes its descending branch unless that direction is changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.lblMaxElementCountWarning = new System.Windows.Forms.Label();
            this.eventList = new AlarmEventList();
            ((System.ComponentModel.ISupportInitialize)(this.eventList)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = HelpProviderHelper.HelpNamespace;
            this.helpProvider.SetHelpKeyword(this, "1050");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            // 
            // lblMaxElementCountWarning
            // 
            this.lblMaxElementCountWarning.BackColor = System.Drawing.SystemColors.Info;
            this.lblMaxElementCountWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblMaxElementCountWarning.Location = new System.Drawing.Point(0, 514);
            this.lblMaxElementCountWarning.Name = "lblMaxElementCountWarning";
            this.lblMaxElementCountWarning.Size = new System.Drawing.Size(835, 16);
            this.lblMaxElementCountWarning.TabIndex = 1;
            this.lblMaxElementCountWarning.Text = "Maximum element count reached";
            this.lblMaxElementCountWarning.Visible = false;
            // 
            // eventList
            // 
            this.eventList.AllowUserToAddRows = false;
            this.eventList.AllowUserToDeleteRows = false;
            this.eventList.AllowUserToOrderColumns = true;
            this.eventList.AllowUserToResizeRows = false;
            this.eventList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.eventList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.eventList.ContextMenuItemMoveLocatorEnabled = false;
            this.eventList.ContextMenuVisible = true;
            this.eventList.CurrentLocator = 0L;
            this.eventList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eventList.DragDropIndicatorColumnIndex = -1;
            this.eventList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.eventList.LeftLocator = 0L;
            this.eventList.LeftTimeFrame = 0L;
            this.eventList.Location = new System.Drawing.Point(0, 0);
            this.eventList.LocatorColumnIndex = 0;
            this.eventList.LocatorState = AlarmEventList.LocatorStates.ShowCurrent;
            this.eventList.Name = "eventList";
            this.eventList.RightLocator = 0L;
            this.eventList.RightTimeFrame = 0L;
            this.eventList.RowHeadersVisible = false;
            this.eventList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.eventList.Size = new System.Drawing.Size(835, 514);
            this.eventList.SortOrderDirection = System.ComponentModel.ListSortDirection.Descending;
            this.eventList.Suspended = false;
            this.eventList.TabIndex = 0;
            this.eventList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EventList_MouseDown);
            this.eventList.MoveLocator += new System.EventHandler<MoveLocatorEventArgs>(this.EventList_MoveLocator);
            this.eventList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.EventList_CellFormatting);
            this.eventList.Busy += new System.EventHandler<BusyEventArgs>(this.EventList_Busy);
            // 
            // EventListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.eventList);
            this.Controls.Add(this.lblMaxElementCountWarning);
            this.Name = "EventListView";
            this.helpProvider.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(835, 530);
            this.Load += new System.EventHandler(this.EventListView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.eventList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region ### SmartPart pattern ###

        #region Presenter Property

        private EventListViewPresenter m_Presenter = null;

        /// <summary>
        /// Sets the presenter for this view
        /// </summary>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public EventListViewPresenter Presenter
        {
            set
            {
                // Also gives the presenter its back reference to this view, which the presenter
                // uses for every row update.
                m_Presenter = value;
                m_Presenter.View = this;
            }
        }
        #endregion

        #endregion
    }
}
