/*
 * Shows two tables, one per shared-memory segment, and refreshes them from a Windows Forms timer.
 * Polling, button clicks and grid updates therefore all run on the UI thread and need no locking.
 * Segments are opened lazily inside Poll; when opening or reading fails, the label shows the error
 * and the next tick tries again. Start and Stop pass the grid's current row index as the
 * connection index, which holds because Poll fills row i from connection i.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.PDP.PMU_Comm_UI_cs
{
    /// <summary>
    /// Polls the PMU and the PDC-server segment once a second and lists their rows. Start and Stop
    /// write the action word of the selected row, which the server polls.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Null until the first successful open in Poll; the button handlers check for this.
        /// </summary>
        SegmentPMU segmentPMU;
        SegmentPDC segmentPDC;
        Label labelPMU = new Label { AutoSize = true };
        Label labelPDC = new Label { AutoSize = true };
        DataGridView gridPMU = NewGrid("Name", "ID", "IP address", "Port", "Status", "Last time stamp", "Receive errors");
        DataGridView gridPDC = NewGrid("Name", "ID", "IP address", "Port", "Status", "Frames queued", "Frames sent");
        /// <summary>
        /// Windows Forms timer: Tick runs on the UI thread every 1000 ms.
        /// </summary>
        Timer timer = new Timer { Interval = 1000 };

        public MainForm()
        {
            Text = "PMU Communication";
            Size = new System.Drawing.Size(900, 600);
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 6 };
            // Six rows, top to bottom: label, grid and buttons for PMU, then the same for PDC. The
            // 50 applies only to the two Percent rows, so each grid gets half the free height.
            foreach (SizeType type in new[] { SizeType.AutoSize, SizeType.Percent, SizeType.AutoSize, SizeType.AutoSize, SizeType.Percent, SizeType.AutoSize })
                layout.RowStyles.Add(new RowStyle(type, 50));
            layout.Controls.Add(labelPMU);
            layout.Controls.Add(gridPMU);
            // A click before the segment is open, or with no row selected, does nothing.
            layout.Controls.Add(NewButtons(
                delegate { if (segmentPMU != null && gridPMU.CurrentRow != null) segmentPMU.setAction(gridPMU.CurrentRow.Index, eConnStat.Start); },
                delegate { if (segmentPMU != null && gridPMU.CurrentRow != null) segmentPMU.setAction(gridPMU.CurrentRow.Index, eConnStat.Stop); }));
            layout.Controls.Add(labelPDC);
            layout.Controls.Add(gridPDC);
            layout.Controls.Add(NewButtons(
                delegate { if (segmentPDC != null && gridPDC.CurrentRow != null) segmentPDC.setAction(gridPDC.CurrentRow.Index, eConnStatPDC.Start); },
                delegate { if (segmentPDC != null && gridPDC.CurrentRow != null) segmentPDC.setAction(gridPDC.CurrentRow.Index, eConnStatPDC.Stop); }));
            Controls.Add(layout);
            timer.Tick += delegate { Poll(); };
            timer.Start();
            // First poll right away, so the tables aren't empty for the first second.
            Poll();
        }

        static DataGridView NewGrid(params string[] columns)
        {
            // AllowUserToAddRows false removes the blank new-row line, so Rows.Count equals
            // exactly the count SetRowCount sets.
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (string column in columns)
                grid.Columns.Add(column, column);
            return grid;
        }

        static FlowLayoutPanel NewButtons(EventHandler start, EventHandler stop)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true };
            Button buttonStart = new Button { Text = "Start" };
            Button buttonStop = new Button { Text = "Stop" };
            buttonStart.Click += start;
            buttonStop.Click += stop;
            panel.Controls.Add(buttonStart);
            panel.Controls.Add(buttonStop);
            return panel;
        }

        static void SetRowCount(DataGridView grid, int count)
        {
            // Extra rows are removed from the end and missing ones are appended blank, so existing
            // rows and the current selection survive a refresh. Example: 5 rows with count 3
            // removes index 3 twice; 1 row with count 4 adds 3.
            while (grid.Rows.Count > count)
                grid.Rows.RemoveAt(count);
            if (grid.Rows.Count < count)
                grid.Rows.Add(count - grid.Rows.Count);
        }

        void Poll()
        {
            // Reused as ref buffers for every connection of both segments.
            string name = "", id = "", ip = "", port = "";
            // Each segment has its own try, so a missing PMU segment doesn't stop the PDC table
            // from updating.
            try
            {
                if (segmentPMU == null)
                    segmentPMU = new SegmentPMU(SharedMemoryCreationFlag.Open, 0);
                segmentPMU.getSegmentSize();
                labelPMU.Text = "PMU connections - reference time " + segmentPMU.getTimeStampRef() + ", transfer counters " + string.Join(" ", segmentPMU.getTransData());
                int count = segmentPMU.getConnCount();
                SetRowCount(gridPMU, count);
                for (int i = 0; i < count; i++)
                {
                    segmentPMU.getConnConfig(i, ref name, ref id, ref ip, ref port);
                    // SetValues fills the cells in the column order given to NewGrid.
                    gridPMU.Rows[i].SetValues(name, id, ip, port, segmentPMU.getConnStatus(i), segmentPMU.getTimeStamp(i), segmentPMU.getRcvErrCnt(i));
                }
            }
            catch (SharedMemoryException ex)
            {
                // Only the label changes; the rows from the last good poll stay.
                labelPMU.Text = "PMU connections - " + ex.Message;
            }
            try
            {
                if (segmentPDC == null)
                    segmentPDC = new SegmentPDC(SharedMemoryCreationFlag.Open, 0);
                labelPDC.Text = "PDC server clients";
                int count = segmentPDC.getConnCount();
                SetRowCount(gridPDC, count);
                for (int i = 0; i < count; i++)
                {
                    segmentPDC.getConnConfig(i, ref name, ref id, ref ip, ref port);
                    gridPDC.Rows[i].SetValues(name, id, ip, port, segmentPDC.getConnStatus(i), segmentPDC.getFramesQueued(i), segmentPDC.getFramesSent(i));
                }
            }
            catch (SharedMemoryException ex)
            {
                labelPDC.Text = "PDC server clients - " + ex.Message;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopped first so no tick reads a segment after it is disposed.
            timer.Stop();
            if (segmentPMU != null)
                segmentPMU.Dispose();
            if (segmentPDC != null)
                segmentPDC.Dispose();
            base.OnFormClosed(e);
        }
    }
}
