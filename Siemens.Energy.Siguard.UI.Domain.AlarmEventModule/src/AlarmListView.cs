/*
 * Shows alarm events in a grid whose row 0 is a frozen filter row and whose other rows are kept
 * ordered by a long timestamp in column 0. The presenter, injected through the write-only
 * Presenter property, pushes each batch through StartUpdate, then AddRow or RemoveRow per event,
 * then EndUpdate. AddRow puts every row at its place by time, so a full sort runs only when the
 * grid reports visible rows added. On load the presenter subscribes and passes the current
 * locator, which the grid uses to disable later rows. Cell formatting turns the raw timestamps
 * into local time and date text, and disposing the view closes the presenter.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.ObjectBuilder;
using System.Xml;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using System.Drawing;
using Siemens.Energy.Siguard.UI.Domain.AlarmEventModule.Properties;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// Alarm-Liste smartpart
    /// </summary>
    [SmartPart]
    public partial class AlarmListView : UserControl, IAlarmListView, ISmartPartInfoProvider
    {
        /// <summary>
        /// Column 0 holds the event time as a long; it is the locator column, the key AddRow sorts
        /// by and half of the key RemoveRow matches on.
        /// </summary>
        private const int m_ColTimeIndex = 0;
        /// <summary>
        /// Column 2 holds the event id as a string; PopulateDataGridView hides it, but RemoveRow
        /// still reads it to tell apart events with the same time.
        /// </summary>
        private const int m_ColEventIdIndex = 2;
        private int m_InstanceCount = 0;
        /// <summary>
        /// Reset in StartUpdate, set by AddRow when the grid reports visible rows added, and read
        /// in EndUpdate to decide whether one full sort on the locator column is needed.
        /// </summary>
        private bool m_SortNeeded = false;
        /// <summary>
        /// Built in the constructor and used only by cell formatting to append the daylight change
        /// sign to the time text.
        /// </summary>
        private DaylightSaving m_DayLightSaving = null;

        /// <summary>
        /// Plannt oder entfernt Aktualisierung
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        [CreateNew]
        public AlarmListViewPresenter Presenter
        {
            set
            {
                // The CreateNew attribute lets the container build a fresh presenter for this view
                // and hand it in here; no getter exists, so the view only reaches it through
                // m_Presenter.
                m_Presenter = value;
                // The back reference lets the presenter call the IAlarmListView methods; it must
                // be set before OnLoad, which calls m_Presenter without a null check.
                m_Presenter.View = this;
            }
        }
        private AlarmListViewPresenter m_Presenter;  

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AlarmListView()
        {
            // Must run first, because eventList is created here and PopulateDataGridView below
            // configures it.
            InitializeComponent();
            Dock = DockStyle.Fill;

            // Adds the nine columns and the frozen filter row before any event row can arrive.
            PopulateDataGridView();
            int year = DateTime.Now.Year;

            // For a current year Y the table gets Y, Y + 1 and Y - 1, so timestamps just around a
            // year change still find their daylight saving rules.
            int[] decisivYears = new int[]
            {
                year,
                year + 1,
                year - 1
            };
            m_DayLightSaving = new DaylightSaving(decisivYears);
        }

        /// <summary>
        /// SmartPart-Information
        /// </summary>
        /// <param name="smartPartInfoType"></param>
        /// <returns></returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Any requested info type whose name contains "Dock" gets the docking info with float
            // size, icon and case-related type; every other type gets plain info with the same
            // title and description.
            if (smartPartInfoType.Name.Contains("Dock"))
            {
                SiguardDockPanelSmartPartInfo info = new SiguardDockPanelSmartPartInfo();
                info.Title = "Alarm List";
                info.Description = "SIGUARD PDP UI - Alarm List";
                info.SiguardDockType = eSiguardDocType.Document;
                info.FloatCanMaximize = true;
                info.FloatCanMinmize = true;
                info.FloatWidth = 750;
                info.FloatHeight = 400;
                info.SmartPartType = eSiguardSmartPartType.CaseRelated;
                info.Icon = Resource1.ElectricityAlarm;
                return info;
            }
            else
            {
                SmartPartInfo info = new SmartPartInfo();
                info.Title = "Alarm List";
                info.Description = "SIGUARD PDP UI - Alarm List";
                return info;
            }
        }

        /// <summary>
        /// Anzhal der instanzen diesen smartpart
        /// </summary>
        public int InstanceCount
        {
            get
            {
                return m_InstanceCount;
            }
            set
            {
                m_InstanceCount = value;
            }
        }

        /// <summary>
        /// Event handler OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told before base.OnLoad raises the Load event, so OnViewReady
            // always runs before EventListView_Load calls Loaded.
            m_Presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Busy state
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">state</param>
        private void EventList_Busy(object sender, BusyEventArgs e)
        {            
            // Passes the grid's busy state through the presenter to the alarm event service.
            m_Presenter.SetClientBusy(e.State);
        }

        /// <summary>
        /// Formatting timestamp
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">parameters</param>
        private void EventList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // The locator column value is a long timestamp; it becomes local time text plus
                // the daylight change sign for that same value, and FormattingApplied stops the
                // grid from converting the new string again.
                if (eventList.LocatorColumnIndex == e.ColumnIndex && e.Value != null)
                {
                    e.Value = Siemens.Energy.Siguard.UI.SSIManagedLibrary.
                        SiguardTimeConverter.EventListISOLocalTimeString((long)e.Value) +
                        m_DayLightSaving.GetDaylightChangeSign((long)(e.Value));
                    e.FormattingApplied = true;
                }
                // The column right after the locator column, the Date column, is cast to a long
                // timestamp as well and shown as a local date.
                if (eventList.LocatorColumnIndex + 1 == e.ColumnIndex && e.Value != null)
                {
                    e.Value = Siemens.Energy.Siguard.UI.SSIManagedLibrary.
                        SiguardTimeConverter.EventListISOLocalDateString((long)e.Value);
                    e.FormattingApplied = true;
                }
            }
            catch (FormatException)
            {
                // The converters throw before e.Value is replaced, so the raw value is left for
                // the grid's own formatting.
                e.FormattingApplied = false;
            }          
        }

        /// <summary>
        /// Ereignis sortierte erreicht
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e"></param>
        private void EventList_Sorted(object sender, EventArgs e)
        {
            // After a user sort the list scrolls back to its newest event.
            UpdateFirstDisplayedScrollingRowIndex();
        }

        /// <summary>
        /// Aktualisierung des anzuzeigenden Bildlaufzeilenindex
        /// </summary>
        private void UpdateFirstDisplayedScrollingRowIndex()
        {
            // More than one visible row means at least one event row besides the frozen filter
            // row.
            if (eventList.Rows.GetRowCount(DataGridViewElementStates.Visible) > 1)
            {
                // Scrolling is tried only when the displayed rows are taller than the frozen rows,
                // that is when some scrolling area is on screen; the grid can still reject the new
                // index with InvalidOperationException, which is ignored.
                int rowsHeight = eventList.Rows.GetRowsHeight(DataGridViewElementStates.Displayed);
                if (rowsHeight > 0 &&                    
                    rowsHeight > eventList.Rows.GetRowsHeight(DataGridViewElementStates.Frozen | DataGridViewElementStates.Visible))
                {
                    try
                    {
                        // Rows are ordered by time, so in ascending order the latest event is the
                        // last visible row, and in descending order it is the first visible row
                        // that is not frozen, which skips the filter row.
                        if (eventList.SortOrderDirection == System.ComponentModel.ListSortDirection.Ascending)
                        {
                            eventList.FirstDisplayedScrollingRowIndex =
                                eventList.Rows.GetLastRow(DataGridViewElementStates.Visible);
                        }
                        else
                        {
                            eventList.FirstDisplayedScrollingRowIndex =
                                eventList.Rows.GetFirstRow(DataGridViewElementStates.Visible,
                                                           DataGridViewElementStates.Frozen);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // ignore if there is an exception
                    }
                }
            }            
        }        

        /// <summary>
        /// Datagrid
        /// </summary>
        private void PopulateDataGridView()
        {
            eventList.GridColor = Color.WhiteSmoke;
            // The column indices set here must match m_ColTimeIndex, m_ColEventIdIndex and the
            // positions of the values in the event arrays passed to AddRow.
            eventList.ColumnCount = 9;
            eventList.Columns[m_ColTimeIndex].Name = "Time";
            // The first glyph shows descending to match the descending SortOrderDirection set in
            // the designer.
            eventList.Columns[m_ColTimeIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;
            // Cell formatting, EndUpdate's sort and the grid's locator handling all read this
            // index.
            eventList.LocatorColumnIndex = m_ColTimeIndex;
            eventList.Columns[1].Name = "Date";
            // Every column except Time is made not sortable, so the order by time kept by AddRow
            // can't be replaced by another key.
            eventList.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.Columns[m_ColEventIdIndex].Name = "Id";
            eventList.Columns[m_ColEventIdIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.Columns[3].Name = "Name";
            eventList.Columns[3].SortMode = DataGridViewColumnSortMode.NotSortable;
            eventList.DragDropIndicatorColumnIndex = 3; //name column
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
            // The message column takes all remaining width but never gets narrower than 50 pixels.
            eventList.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            eventList.Columns[8].MinimumWidth = 50;
            
            // The filter row gets one cell per column in column order: read-only text cells,
            // except for the name, event element and incidence columns, which get filter combo
            // boxes.
            DataGridViewRow row = new DataGridViewRow();

            DataGridViewTextBoxCell timeCell = new DataGridViewTextBoxCell();
            row.Cells.Add(timeCell);
            timeCell.ReadOnly = true;

            DataGridViewTextBoxCell dateCell = new DataGridViewTextBoxCell();
            row.Cells.Add(dateCell);
            dateCell.ReadOnly = true;

            DataGridViewTextBoxCell columnCell = new DataGridViewTextBoxCell();            
            row.Cells.Add(columnCell);
            columnCell.ReadOnly = true;

            ComboBoxCellFilter nameCell = new ComboBoxCellFilter();
            nameCell.Init();
            // After Init each filter combo box gets one empty item as its first entry.
            nameCell.Items.Add("");
            row.Cells.Add(nameCell);
            
            ComboBoxCellFilter eventCell = new ComboBoxCellFilter();
            eventCell.Init();
            eventCell.Items.Add("");
            row.Cells.Add(eventCell);

            ComboBoxCellFilter incidenceCell = new ComboBoxCellFilter();
            incidenceCell.Init();
            incidenceCell.Items.Add("");
            row.Cells.Add(incidenceCell);

            DataGridViewTextBoxCell transitionCell = new DataGridViewTextBoxCell();
            row.Cells.Add(transitionCell);
            transitionCell.ReadOnly = true;

            DataGridViewTextBoxCell compNameCell = new DataGridViewTextBoxCell();
            row.Cells.Add(compNameCell);
            compNameCell.ReadOnly = true;

            DataGridViewTextBoxCell msgCell = new DataGridViewTextBoxCell();
            row.Cells.Add(msgCell);
            msgCell.ReadOnly = true;

            // Freezing keeps the filter row at index 0 and on top while scrolling; AddRow starts
            // its search at index 1 and the scroll code skips frozen rows, both on this account.
            row.Frozen = true;

            eventList.Rows.Add(row);
            // Columns are hidden only after the row is added; the hidden Id values are still read
            // by RemoveRow.
            eventList.Columns[2].Visible = false;
            eventList.Columns[6].Visible = false;
            eventList.Columns[7].Visible = false;
        }

        /// <summary>
        /// Load-Ereignis
        /// </summary>
        /// <param name="sender">Ereignisquelle</param>
        /// <param name="e">Ereignisdaten</param>
        private void EventListView_Load(object sender, EventArgs e)
        {
            // The context menu is set up first, then Loaded subscribes and passes the current
            // locator, and only then is the time frame checked against that locator.
            eventList.InitContextMenuStrip();
            m_Presenter.Loaded();
            eventList.CheckTimeFrame();
        }

        /// <summary>
        /// Locator change event 
        /// </summary>
        /// <param name="currentLocator">current locator</param>
        public void LocatorChanged(long currentLocator)
        {
            // The new locator is stored before CheckTimeFrame so the check uses it.
            eventList.CurrentLocator = currentLocator;
            eventList.CheckTimeFrame();
        }

        #region IAlarmListView Members

        /// <summary>
        /// Implement StartUpdate of interface IAlarmListView
        /// </summary>
        /// <param name="rowsCount">rows count</param>
        public void StartUpdate(int rowsCount)
        {
            // The row count is not used; only the sort flag is reset and the grid is suspended for
            // the batch.
            m_SortNeeded = false;
            eventList.Suspended = true;
        }

        /// <summary>
        /// Implement EndUpdate of interface IAlarmListView
        /// </summary>
        public void EndUpdate()
        {
            // The grid is resumed before the sort and the scroll so both act on the final rows.
            eventList.Suspended = false;

            if (m_SortNeeded)
            {
                // The Sorted event raised by this sort scrolls the list as well, and the call
                // below scrolls again when no sort ran.
                eventList.Sort(eventList.Columns[eventList.LocatorColumnIndex], eventList.SortOrderDirection);
            }
            UpdateFirstDisplayedScrollingRowIndex();
        }
        
        /// <summary>
        /// Ereignis sortierte achten
        /// </summary>
        /// <param name="obj">Event data</param>
        public void AddRow(ref object[] obj)
        {
            // obj comes from the presenter's message processor: obj[0] is read as the long time
            // and obj[2], in RemoveRow, as the event id; CreateCells fills the new row's cells
            // from it.
            AlarmEventListRow row = new AlarmEventListRow();
            row.CreateCells(eventList, obj);
            row.ReadOnly = true;            
            // A row count of 1 means only the filter row exists, so the first event is appended at
            // index 1.
            if (eventList.RowCount > 1)
            {
                // going down
                if (eventList.SortOrderDirection == ListSortDirection.Ascending)
                {
                    // The search runs from both ends at once, starting at index 1 to skip the
                    // filter row. If the time is smaller than the row at the top index it is
                    // inserted there, and if it is not smaller than the row at the bottom index it
                    // goes right after that row. For example, with times 10, 20, 30 in rows 1 to
                    // 3, the value 25 is compared with 10 and 30, then with 20 and 20, and is
                    // inserted at row 3.
                    for (int up = 1, down = eventList.RowCount; up <= down; )
                    {
                        down--;

                        if ((long)obj[0] < (long)eventList.Rows[up].Cells[m_ColTimeIndex].Value)
                        {
                            eventList.Rows.Insert(up, row);
                            break;                          //inserted
                        }
                        else if (up == eventList.RowCount - 1)
                        {
                            eventList.Rows.Add(row);
                            break;                          //added
                        }

                        up++;

                        if ((long)obj[0] >= (long)eventList.Rows[down].Cells[m_ColTimeIndex].Value)
                        {
                            eventList.Rows.Insert(down + 1, row);
                            break;                          //inserted
                        }
                    }
                }
                else
                {
                    // In descending order the scan runs from index 1 and inserts before the first
                    // row whose time is less than or equal to the new one; with times 30, 20, 10 a
                    // new 20 goes to index 2, above the old 20, and a new 5 is appended at the
                    // last index.
                    for (int i = 1; i < eventList.RowCount; i++)
                    {
                        if ((long)obj[0] >= (long)eventList.Rows[i].Cells[m_ColTimeIndex].Value)
                        {
                            eventList.Rows.Insert(i, row);
                            break;
                        }
                        else if (i == eventList.RowCount - 1)
                        {
                            eventList.Rows.Add(row);
                            break;
                        }
                    }
                }
            }
            else
            {
                eventList.Rows.Add(row);
            }

            // A row later than the current locator is disabled at once; CheckTimeFrame handles
            // rows when the locator moves later.
            if ((long)(obj[0]) > eventList.CurrentLocator)
            {
                eventList.DisableRow(row);
            }

            // Only rows the grid reports as visible set the flag for the full sort in EndUpdate.
            if (eventList.VisibleRowsAdded)
            {
                m_SortNeeded = true;                
            }  
        }

        /// <summary>
        /// Implement RemoveAllRows of interface IAlarmListView
        /// </summary>
        public void RemoveAllRows()
        {
            eventList.RemoveAllRows();
        }

        /// <summary>
        /// Implement RemoveRow of interface IAlarmListView
        /// </summary>
        /// <param name="obj">Event data</param>
        public void RemoveRow(ref object[] obj)
        {
            // Several events can share a time, so a row must match both time and id; the null
            // checks skip the filter row, and only the first match is removed.
            Int64 time = (Int64)obj[0];
            string congestionId = (string)obj[2];
            foreach (DataGridViewRow row in eventList.Rows)
            {
                if (row.Cells[m_ColTimeIndex].Value != null &&
                    (long)row.Cells[m_ColTimeIndex].Value == time &&
                    row.Cells[m_ColEventIdIndex].Value != null &&
                    (string)row.Cells[m_ColEventIdIndex].Value == congestionId)
                {
                    eventList.Rows.Remove(row);
                    // The row is disposed after it leaves the grid.
                    row.Dispose();
                    break;
                }
            }
        }

        /// <summary>
        /// eventList xmlisieren
        /// </summary>
        /// <param name="xmlDoc">document</param>
        /// <returns>serilized eventList</returns>
        public XmlElement Serialize(XmlDocument xmlDoc)
        {
            // Only the grid's appearance is written; the rows are filled again from the service.
            return eventList.SerializeAppearance(xmlDoc);
        }

        /// <summary>
        /// event list des Layouts vom bisher Xml Serialisiertem
        /// deserialisieren
        /// </summary>
        /// <param name="eventListXml">Xml Serialisiertem View</param>
        public void Deserialize(XmlElement eventListXml)
        {
            eventList.DeserializeAppearance(eventListXml);
        }

        #endregion IAlarmListView Members
        #region IDisposable Members

        /// <summary>
        /// Free managed resources from memory
        /// </summary>
        /// <param name="disposing">managed</param>
        protected override void Dispose(bool disposing)
        {
            // Presenter and components are released only on an explicit Dispose, not from the
            // finalizer.
            if (disposing)
            {
                if (m_Presenter != null)
                {
                    // The view owns the presenter created for it, so disposing the view also
                    // disposes the presenter, after ending its subscription at the service.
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
        #endregion IDisposable Members
    }
}
