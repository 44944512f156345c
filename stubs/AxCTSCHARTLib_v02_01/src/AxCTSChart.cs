// Stand-in for AxCTSCHARTLib_v02_01.AxCTSChart, the AxHost wrapper of the chart ActiveX control that the UI's chart
// module (UI.Domain.ChartModule) and power-system-status view (UI.Domain.PSSModule) draw through. Mono cannot show AxHost controls, so this is a plain
// Control that keeps OcxState and takes part in ISupportInitialize, with the members those callers use. It keeps
// what it is given and draws it plainly: diagrams stacked top to bottom, each with its axes, its signals as lines (or
// pointers from the origin for phasors), horizontal lines, violation bands, the cursors and a legend with check
// boxes; above them, when switched on, a calendar strip with the range, the eight time periods (30 d ... 10 s) and
// back/forward buttons. The user can drag interactive cursors, tick legend boxes, double-click curves and pick user
// context-menu entries; each raises the event the callers subscribe to. X values of time axes are UTC seconds since
// 1970.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CTSCHARTLib_v02_01;

namespace AxCTSCHARTLib_v02_01
{
    public class AxCTSChart : Control, ISupportInitialize
    {
        const int CalendarHeight = 44, LegendHeight = 18, XLabelHeight = 16, LeftMargin = 56, RightMargin = 12, ButtonWidth = 48;
        static readonly string[] PeriodNames = { "30 d", "7 d", "1 d", "6 h", "1 h", "10 min", "1 min", "10 s" };
        static readonly int[] PeriodSeconds = { 30 * 86400, 7 * 86400, 86400, 6 * 3600, 3600, 600, 60, 10 };
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        class CursorLine
        {
            public bool Enabled, Interactive, Sticked;
            public double XValue;
            public Color Color = Color.Black;
            public int LineStyle, LineWidth = 1, Handle;
        }

        class LegendBox
        {
            public Rectangle Bounds;
            public short Diagram, Signal;
        }

        readonly List<TSDIAGRAM> diagrams = new List<TSDIAGRAM>();
        readonly CursorLine[] cursors = { new CursorLine(), new CursorLine(), new CursorLine() };
        readonly List<LegendBox> legendBoxes = new List<LegendBox>();
        readonly System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
        int draggedCursor = -1, toolTipSignal = -1, titleStart, titleEnd, periodIndex, periodEvent;
        bool handleReported;

        public AxCTSChart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint, true);
        }

        public event EventHandler HandleExists;
        public event EventHandler CursorMoved;
        public event EventHandler CursorMoveUp;
        public event EventHandler TimePeriodSelectorChanged;
        public event _DCTSChartEvents_LButtonDblClkEventHandler LButtonDblClk;
        public event _DCTSChartEvents_LegendStatusEventHandler LegendStatus;
        public event _DCTSChartEvents_MouseMoveEventHandler MouseMoveEvent;
        public event _DCTSChartEvents_ToolTipEventHandler ToolTip;
        public event _DCTSChartEvents_UserMenuItemSelectedEventHandler UserMenuItemSelected;
        public event _DCTSChartEvents_TimeRangeChangedEventHandler TimeRangeChanged;

        /// <summary>
        /// In this stub OcxState is only stored and is never read. In an AxHost it holds the
        /// ActiveX control's persisted state, which is applied to the control when the control is
        /// created.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        #region Chart properties
        public string Caption { get; set; } = "";
        public Font CaptionFont { get; set; }
        public string XName { get; set; } = "";
        public string XUnit { get; set; } = "";
        public short CellBackGround { get; set; }
        public short Language { get; set; }
        public short LegendPos { get; set; }
        public short NumSignals { get; set; }
        public bool ShowXScrollbar { get; set; }
        public bool ShowYScrollbar { get; set; }
        public bool ShowXGridLines { get; set; }
        public bool ShowToolTips { get; set; }
        public bool MaintainFontAspectRatio { get; set; }
        public bool CtlEditMode { get; set; }
        public bool DisplayValueTips { get; set; }
        public bool EnableInternalContextMenu { get; set; } = true;
        public int NoOfPrecisonsForValueTip { get; set; }
        public bool ChartOff { get; set; }
        public bool ChartSelectionOff { get; set; }
        public bool AlwaysShowSelection { get; set; }
        public bool ShowSelection { get; set; }
        public bool CursorPosOnTimeRangeChanged { get; set; }
        public double XBegin { get; set; }
        public double XEnd { get; set; } = 1;
        public double XMin { get; set; }
        public double XMax { get; set; } = 1;

        public short NumDiagrams
        {
            get { lock (diagrams) return (short)diagrams.Count; }
            set
            {
                lock (diagrams)
                    TSDIAGRAM.Resize(diagrams, value, () => new TSDIAGRAM());
            }
        }

        // 0-based; the same object each time; an index beyond the count creates the diagrams up to it.
        public TSDIAGRAM Diagram(short index)
        {
            lock (diagrams)
            {
                if (diagrams.Count <= index)
                    NumDiagrams = (short)(index + 1);
                return diagrams[index];
            }
        }

        // The chart shows no unit list and no built-in context-menu entries, so these keep nothing.
        public void AddUnit(string unit, string description) { }
        public void set_ContextEnabled(short builtInItem, bool enabled) { }
        public void EnableRelativeValuesAsValueTip(int cursor, bool on) { }
        public void ShowValueTipsAsPerYAxisLabels(int cursor, bool on) { }

        // Pixel rectangle of diagram diag's plot area inside the control.
        public void GetCTSDiagramsWindowRect(short diag, ref int left, ref int top, ref int right, ref int bottom)
        {
            Rectangle legend, plot;
            DiagramLayout(diag, out legend, out plot);
            left = plot.Left;
            top = plot.Top;
            right = plot.Right;
            bottom = plot.Bottom;
        }
        #endregion

        #region Cursors
        public bool Cursor1Enabled { get { return cursors[0].Enabled; } set { cursors[0].Enabled = value; } }
        public bool Cursor2Enabled { get { return cursors[1].Enabled; } set { cursors[1].Enabled = value; } }
        public bool Cursor3Enabled { get { return cursors[2].Enabled; } set { cursors[2].Enabled = value; } }
        public double Cursor1XValue { get { return cursors[0].XValue; } set { cursors[0].XValue = value; } }
        public double Cursor2XValue { get { return cursors[1].XValue; } set { cursors[1].XValue = value; } }
        public double Cursor3XValue { get { return cursors[2].XValue; } set { cursors[2].XValue = value; } }
        public Color Cursor1Color { get { return cursors[0].Color; } set { cursors[0].Color = value; } }
        public Color Cursor2Color { get { return cursors[1].Color; } set { cursors[1].Color = value; } }
        public Color Cursor3Color { get { return cursors[2].Color; } set { cursors[2].Color = value; } }
        public bool Cursor1Interactive { get { return cursors[0].Interactive; } set { cursors[0].Interactive = value; } }
        public bool Cursor2Interactive { get { return cursors[1].Interactive; } set { cursors[1].Interactive = value; } }
        public int Cursor1LineStyle { get { return cursors[0].LineStyle; } set { cursors[0].LineStyle = value; } }
        public int Cursor2LineStyle { get { return cursors[1].LineStyle; } set { cursors[1].LineStyle = value; } }
        public int Cursor3LineStyle { get { return cursors[2].LineStyle; } set { cursors[2].LineStyle = value; } }
        public int Cursor1LineWidth { get { return cursors[0].LineWidth; } set { cursors[0].LineWidth = value; } }
        public int Cursor2LineWidth { get { return cursors[1].LineWidth; } set { cursors[1].LineWidth = value; } }
        public int Cursor3LineWidth { get { return cursors[2].LineWidth; } set { cursors[2].LineWidth = value; } }
        public bool Cursor1Sticked { get { return cursors[0].Sticked; } set { cursors[0].Sticked = value; } }
        public bool Cursor2Sticked { get { return cursors[1].Sticked; } set { cursors[1].Sticked = value; } }
        public int Cursor1Handle { get { return cursors[0].Handle; } set { cursors[0].Handle = value; } }
        public int Cursor2Handle { get { return cursors[1].Handle; } set { cursors[1].Handle = value; } }
        public int Cursor3Handle { get { return cursors[2].Handle; } set { cursors[2].Handle = value; } }
        #endregion

        #region Calendar
        // The calendar's range is XBegin .. XEnd (inclusive end); its period selector offers PeriodNames, index 0..7.
        public bool ShowCalendarControl { get; set; }
        public bool ShowTimePeriodSelector { get; set; }
        public bool EnableTimeRangePickerControl { get; set; }
        public bool DisableCalendarControl { get; set; }
        public Color CalendarForeGroundColor { get; set; } = SystemColors.ControlText;

        // The selector always offers the eight periods of PeriodNames, so these choices of buttons keep nothing.
        public void DeactiveWholeArchive() { }
        public void DeactiveUndefineAndYear() { }
        public void ActivateWeekandQuarterDayMode() { }

        public void SetTimePeriodSelector(int index) { periodIndex = index; Invalidate(); }
        public int GetCalendarTimePeriodSelectorCurSel() { return periodIndex; }

        // 0: a period chosen by the user raises TimeRangeChanged; 1: TimePeriodSelectorChanged; 2: both.
        public void SetEventForTimePeriodSelectorChanged(int mode) { periodEvent = mode; }

        public double GetCalendarStartDate() { return XBegin; }
        public double GetCalendarEndDate() { return XEnd; }

        public void SetCalendarTimeRange(double start, double end)
        {
            XBegin = start;
            XEnd = end;
            Invalidate();
        }

        public void SetCalendarTitleBarXPos(int start, int end)
        {
            titleStart = start;
            titleEnd = end;
            Invalidate();
        }

        // Calls from code step the range by whole periods (a fast step is ten periods) and raise no event.
        public void ClickBackwardButtonofCalenderControl(uint units) { StepCalendar(-(double)units); }
        public void ClickForwardButtonofCalenderControl(uint units) { StepCalendar(units); }
        public void ClickFastBackwardButtonofCalenderControl(uint units) { StepCalendar(-10.0 * units); }
        public void ClickFastForwardButtonofCalenderControl(uint units) { StepCalendar(10.0 * units); }

        void StepCalendar(double periods)
        {
            double step = periods * PeriodSeconds[Math.Min(Math.Max(periodIndex, 0), PeriodSeconds.Length - 1)];
            SetCalendarTimeRange(XBegin + step, XEnd + step);
        }

        Rectangle CalendarButton(int i)
        {
            return new Rectangle(2 + i * (ButtonWidth + 2), 20, ButtonWidth, CalendarHeight - 22);
        }

        // Buttons: 0 = back, 1..8 = the periods, 9 = forward.
        void CalendarClick(Point p)
        {
            for (int i = 0; i < PeriodNames.Length + 2; i++)
            {
                if (!CalendarButton(i).Contains(p))
                    continue;
                if (i == 0 || i == PeriodNames.Length + 1)
                    StepCalendar(i == 0 ? -1 : 1);
                else
                {
                    periodIndex = i - 1;
                    SetCalendarTimeRange(XEnd + 1 - PeriodSeconds[periodIndex], XEnd);
                    if (periodEvent != 0 && TimePeriodSelectorChanged != null)
                        TimePeriodSelectorChanged(this, EventArgs.Empty);
                    if (periodEvent == 1)
                        return;
                }
                if (TimeRangeChanged != null)
                    TimeRangeChanged(this, new _DCTSChartEvents_TimeRangeChangedEvent(XBegin, XEnd));
                return;
            }
        }
        #endregion

        #region Layout and mapping
        Rectangle ChartArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                if (ShowCalendarControl)
                {
                    r.Y += CalendarHeight;
                    r.Height -= CalendarHeight;
                }
                if (!String.IsNullOrEmpty(Caption))
                {
                    r.Y += LegendHeight;
                    r.Height -= LegendHeight;
                }
                return ChartOff ? Rectangle.Empty : r;
            }
        }

        // Diagram i's share of the chart area (by RelativeSize, at least MinimumHeight), split into legend row and plot.
        void DiagramLayout(int index, out Rectangle legend, out Rectangle plot)
        {
            Rectangle area = ChartArea;
            TSDIAGRAM[] all;
            lock (diagrams)
                all = diagrams.ToArray();
            legend = plot = Rectangle.Empty;
            if (index < 0 || index >= all.Length)
                return;
            int total = 0, before = 0;
            for (int i = 0; i < all.Length; i++)
            {
                total += Math.Max(all[i].RelativeSize, 1);
                if (i < index)
                    before += Math.Max(all[i].RelativeSize, 1);
            }
            int top = area.Top + area.Height * before / total;
            int height = Math.Max(area.Height * Math.Max(all[index].RelativeSize, 1) / total, all[index].MinimumHeight);
            int legendHeight = all[index].Legend ? LegendHeight : 0;
            legend = new Rectangle(area.Left + LeftMargin, top, Math.Max(area.Width - LeftMargin - RightMargin, 0), legendHeight);
            plot = new Rectangle(legend.Left, top + legendHeight + 4, legend.Width,
                Math.Max(height - legendHeight - 8 - (all[index].EnableXAxis ? XLabelHeight : 0), 0));
        }

        static float Clamp(double v)
        {
            return double.IsNaN(v) ? 0 : (float)Math.Max(Math.Min(v, 1e5), -1e5);
        }

        float MapX(double x, Rectangle plot)
        {
            double span = XEnd - XBegin;
            return span == 0 ? plot.Left : Clamp(plot.Left + (x - XBegin) / span * plot.Width);
        }

        double UnmapX(int px, Rectangle plot)
        {
            return plot.Width == 0 ? XBegin : XBegin + (px - plot.Left) * (XEnd - XBegin) / plot.Width;
        }

        static float MapY(double y, TSAXIS axis, Rectangle plot)
        {
            double span = axis.End - axis.Begin;
            return span == 0 ? plot.Bottom : Clamp(plot.Bottom - (y - axis.Begin) / span * plot.Height);
        }

        string XLabel(double x, bool time)
        {
            if (!time)
                return x.ToString("G4");
            DateTime t = Epoch.AddSeconds(Math.Max(Math.Min(x, 2e11), -2e10)).ToLocalTime();
            return t.ToString(XEnd - XBegin > 2 * 86400 ? "MM-dd HH:mm" : "HH:mm:ss");
        }

        int DiagramAt(Point p)
        {
            for (short i = 0; i < NumDiagrams; i++)
            {
                Rectangle legend, plot;
                DiagramLayout(i, out legend, out plot);
                if (Rectangle.Union(legend, plot).Contains(p))
                    return i;
            }
            return -1;
        }

        // The enabled signal of diagram d whose line passes within 5 pixels of p; -1 if none.
        int SignalAt(int d, Point p)
        {
            Rectangle legend, plot;
            DiagramLayout(d, out legend, out plot);
            TSDIAGRAM diagram = Diagram((short)d);
            TSSIGNAL[] signals;
            lock (diagram.SignalList)
                signals = diagram.SignalList.ToArray();
            for (int s = 0; s < signals.Length; s++)
            {
                if (!signals[s].Enable)
                    continue;
                foreach (PointF[] line in Lines(diagram, signals[s], s, plot))
                    for (int i = 0; i < line.Length; i++)
                        if (Distance(p, line[i], line[Math.Max(i - 1, 0)]) <= 5)
                            return s;
            }
            return -1;
        }

        static double Distance(Point p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, l = dx * dx + dy * dy;
            double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / l));
            double ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
            return Math.Sqrt(ex * ex + ey * ey);
        }

        // The pixel polylines of a signal: its points in order, or for a pointer the origin to its last point.
        IEnumerable<PointF[]> Lines(TSDIAGRAM diagram, TSSIGNAL signal, int index, Rectangle plot)
        {
            double[] x, y, marks;
            PointF[] tips;
            signal.Snapshot(out x, out y, out marks, out tips);
            TSAXIS axis = diagram.AxisOf(signal, index);
            if (signal.Type == TSSIGNAL.PointerType)
            {
                if (x.Length > 0)
                    yield return new[] { new PointF(MapX(0, plot), MapY(0, axis, plot)),
                        new PointF(MapX(x[x.Length - 1], plot), MapY(y[y.Length - 1], axis, plot)) };
                yield break;
            }
            var points = new PointF[x.Length];
            for (int i = 0; i < x.Length; i++)
                points[i] = new PointF(MapX(x[i], plot), MapY(y[i], axis, plot));
            yield return points;
        }
        #endregion

        #region Painting
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            if (ShowCalendarControl)
                PaintCalendar(g);
            if (ChartOff)
                return;
            if (!String.IsNullOrEmpty(Caption))
                using (var brush = new SolidBrush(ForeColor))
                    g.DrawString(Caption, CaptionFont ?? Font, brush, 2, ShowCalendarControl ? CalendarHeight : 0);
            legendBoxes.Clear();
            for (short d = 0; d < NumDiagrams; d++)
                PaintDiagram(g, d);
        }

        void PaintCalendar(Graphics g)
        {
            using (var brush = new SolidBrush(CalendarForeGroundColor))
            {
                int left = titleEnd > titleStart ? titleStart : 0, right = titleEnd > titleStart ? titleEnd : Width;
                g.FillRectangle(SystemBrushes.ActiveCaption, left, 0, right - left, 18);
                string title = Epoch.AddSeconds(XBegin).ToLocalTime().ToString("ddd, yyyy-MM-dd HH:mm:ss") + "  -  "
                    + Epoch.AddSeconds(XEnd).ToLocalTime().ToString("ddd, yyyy-MM-dd HH:mm:ss");
                g.DrawString(title, Font, brush, left + 4, 2);
                if (!ShowTimePeriodSelector)
                    return;
                for (int i = 0; i < PeriodNames.Length + 2; i++)
                {
                    Rectangle r = CalendarButton(i);
                    g.FillRectangle(i - 1 == periodIndex ? SystemBrushes.Highlight : SystemBrushes.Control, r);
                    g.DrawRectangle(SystemPens.ControlDark, r);
                    string text = i == 0 ? "<" : i == PeriodNames.Length + 1 ? ">" : PeriodNames[i - 1];
                    TextRenderer.DrawText(g, text, Font, r, i - 1 == periodIndex ? SystemColors.HighlightText : CalendarForeGroundColor);
                }
            }
        }

        void PaintDiagram(Graphics g, short d)
        {
            Rectangle legend, plot;
            DiagramLayout(d, out legend, out plot);
            if (plot.Width <= 0 || plot.Height <= 0)
                return;
            TSDIAGRAM diagram = Diagram(d);
            TSSIGNAL[] signals;
            lock (diagram.SignalList)
                signals = diagram.SignalList.ToArray();
            TSAXIS yAxis = diagram.YAxis(0);
            bool time = (diagram.XAxisType & 0x100) != 0;

            g.FillRectangle(Brushes.White, plot);
            if (!double.IsInfinity(diagram.ViolationLimit))
                using (var brush = new SolidBrush(diagram.ViolationBackColor))
                    g.FillRectangle(brush, RectangleF.FromLTRB(plot.Left, plot.Top, plot.Right,
                        Math.Max(plot.Top, Math.Min(plot.Bottom, MapY(diagram.ViolationLimit, yAxis, plot)))));

            // Axes, grid and labels: the x axis in four divisions, the first y axis in its own.
            using (var grid = new Pen(Color.Gainsboro))
            using (var text = new SolidBrush(ForeColor))
            {
                for (int i = 0; i <= 4; i++)
                {
                    float px = plot.Left + plot.Width * i / 4f;
                    if (ShowXGridLines || diagram.ShowXGridLines)
                        g.DrawLine(grid, px, plot.Top, px, plot.Bottom);
                    if (diagram.EnableXAxis)
                        g.DrawString(XLabel(XBegin + (XEnd - XBegin) * i / 4, time), Font, text,
                            Math.Min(px - 20, plot.Right - 60), plot.Bottom + 2);
                }
                int divisions = Math.Max(yAxis.Divisions, 1);
                for (int i = 0; i <= divisions; i++)
                {
                    float py = plot.Bottom - plot.Height * i / (float)divisions;
                    if (yAxis.ShowGridLines)
                        g.DrawLine(grid, plot.Left, py, plot.Right, py);
                    if (yAxis.Enable && yAxis.ShowTickLabels)
                        g.DrawString((yAxis.Begin + (yAxis.End - yAxis.Begin) * i / divisions).ToString("G4"), Font, text,
                            plot.Left - LeftMargin + 2, py - 7);
                }
                if (yAxis.Enable && !String.IsNullOrEmpty(yAxis.Unit))
                    g.DrawString(yAxis.Unit, Font, text, plot.Left - LeftMargin + 2, legend.Top);
            }
            g.DrawRectangle(Pens.Gray, plot);

            // Legend: a check box and the name of each signal that shows its name.
            int lx = legend.Left;
            for (short s = 0; s < signals.Length && diagram.Legend; s++)
            {
                if (!signals[s].ShowName)
                    continue;
                var box = new Rectangle(lx, legend.Top + 4, 10, 10);
                ControlPaint.DrawCheckBox(g, box, signals[s].Enable ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                TextRenderer.DrawText(g, signals[s].Name, Font, new Point(lx + 12, legend.Top + 2), ColorTranslator.FromOle((int)signals[s].Color));
                legendBoxes.Add(new LegendBox { Bounds = box, Diagram = d, Signal = s });
                lx += 24 + TextRenderer.MeasureText(signals[s].Name, Font).Width;
            }

            GraphicsState state = g.Save();
            g.SetClip(plot);
            foreach (TSDIAGRAM.HorizontalLine line in diagram.Lines.Values)
                using (var pen = new Pen(line.Color) { DashStyle = line.Style == 1 ? DashStyle.Dash : DashStyle.Solid })
                    g.DrawLine(pen, plot.Left, MapY(line.Y, yAxis, plot), plot.Right, MapY(line.Y, yAxis, plot));
            for (int s = 0; s < signals.Length; s++)
                if (signals[s].Enable)
                    PaintSignal(g, diagram, signals[s], s, plot);
            for (int c = 0; c < cursors.Length; c++)
                if (cursors[c].Enabled)
                    using (var pen = new Pen(cursors[c].Color, Math.Max(cursors[c].LineWidth, 1)) { DashStyle = cursors[c].LineStyle == 1 ? DashStyle.Dash : DashStyle.Solid })
                        g.DrawLine(pen, MapX(cursors[c].XValue, plot), plot.Top, MapX(cursors[c].XValue, plot), plot.Bottom);
            g.Restore(state);
        }

        void PaintSignal(Graphics g, TSDIAGRAM diagram, TSSIGNAL signal, int index, Rectangle plot)
        {
            Color color = ColorTranslator.FromOle((int)signal.Color);
            TSAXIS axis = diagram.AxisOf(signal, index);
            using (var pen = new Pen(color, Math.Max((int)signal.LineWidth, 1)) { DashStyle = signal.LineStyle == 1 ? DashStyle.Dash : DashStyle.Solid })
            using (var violation = new Pen(diagram.ViolationColor, pen.Width))
                foreach (PointF[] line in Lines(diagram, signal, index, plot))
                {
                    if (line.Length == 1)
                        g.FillRectangle(pen.Brush, line[0].X - 1, line[0].Y - 1, 3, 3);
                    if (line.Length < 2)
                        continue;
                    g.DrawLines(pen, line);
                    if (double.IsInfinity(diagram.ViolationLimit))
                        continue;
                    // The part above the limit is drawn again in the violation colour.
                    GraphicsState state = g.Save();
                    g.IntersectClip(RectangleF.FromLTRB(plot.Left, plot.Top, plot.Right, MapY(diagram.ViolationLimit, diagram.YAxis(0), plot)));
                    g.DrawLines(violation, line);
                    g.Restore(state);
                }

            double[] x, y, marks;
            PointF[] tips;
            signal.Snapshot(out x, out y, out marks, out tips);
            using (var brush = new SolidBrush(color))
                foreach (PointF tip in tips)
                    g.FillEllipse(brush, MapX(tip.X, plot) - 2, MapY(tip.Y, axis, plot) - 2, 4, 4);
            foreach (double mark in marks)
                g.DrawLine(Pens.Red, MapX(mark, plot), plot.Top, MapX(mark, plot), plot.Top + 6);
            // Measure lines: the signal's value at cursor 1 or 2 as a horizontal line.
            bool[] hair = { signal.ShowYHairCursor1, signal.ShowYHairCursor2 };
            for (int c = 0; c < 2; c++)
                if (hair[c] && cursors[c].Enabled)
                    using (var pen = new Pen(signal.HairColor[c]) { DashStyle = DashStyle.Dot })
                    {
                        float py = MapY(signal.GetValue(cursors[c].XValue), axis, plot);
                        g.DrawLine(pen, plot.Left, py, plot.Right, py);
                    }
        }
        #endregion

        #region Mouse and window
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Reported after the code that created the window has finished, as the control did.
            if (!handleReported)
            {
                handleReported = true;
                BeginInvoke((MethodInvoker)delegate
                {
                    if (HandleExists != null)
                        HandleExists(this, EventArgs.Empty);
                });
            }
        }

        // The callers refresh from worker threads as well; the drawing is done on the control's own thread.
        public override void Refresh()
        {
            if (InvokeRequired)
                BeginInvoke((MethodInvoker)base.Refresh);
            else
                base.Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (ShowCalendarControl && e.Y < CalendarHeight)
            {
                if (!DisableCalendarControl && e.Button == MouseButtons.Left)
                    CalendarClick(e.Location);
                return;
            }
            int d = DiagramAt(e.Location);
            if (d < 0)
                return;
            if (e.Button == MouseButtons.Right)
            {
                ShowUserMenu((short)d, e.Location);
                return;
            }
            foreach (LegendBox box in legendBoxes)
                if (box.Bounds.Contains(e.Location))
                {
                    TSSIGNAL signal = Diagram(box.Diagram).Signals(box.Signal);
                    signal.Enable = !signal.Enable;
                    Invalidate();
                    if (LegendStatus != null)
                        LegendStatus(this, new _DCTSChartEvents_LegendStatusEvent(box.Diagram, box.Signal, signal.Enable));
                    return;
                }
            Rectangle legend, plot;
            DiagramLayout(d, out legend, out plot);
            for (int c = 0; c < 2; c++)
                if (cursors[c].Enabled && cursors[c].Interactive && Math.Abs(MapX(cursors[c].XValue, plot) - e.X) <= 4)
                {
                    draggedCursor = c;
                    Capture = true;
                    return;
                }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (MouseMoveEvent != null)
                MouseMoveEvent(this, new _DCTSChartEvents_MouseMoveEvent());
            int d = DiagramAt(e.Location);
            if (draggedCursor >= 0)
            {
                Rectangle legend, plot;
                DiagramLayout(Math.Max(d, 0), out legend, out plot);
                cursors[draggedCursor].XValue = Math.Max(XBegin, Math.Min(XEnd, UnmapX(e.X, plot)));
                Invalidate();
                if (CursorMoved != null)
                    CursorMoved(this, EventArgs.Empty);
                return;
            }
            int s = d < 0 ? -1 : SignalAt(d, e.Location);
            if (s == toolTipSignal)
                return;
            toolTipSignal = s;
            string text = null;
            if (s >= 0)
            {
                TSSIGNAL signal = Diagram((short)d).Signals((short)s);
                var args = new _DCTSChartEvents_ToolTipEvent((short)s, signal.Name);
                if (ToolTip != null)
                    ToolTip(this, args);
                text = args.lpstrText;
            }
            toolTip.SetToolTip(this, text);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (draggedCursor < 0)
                return;
            draggedCursor = -1;
            Capture = false;
            if (CursorMoveUp != null)
                CursorMoveUp(this, EventArgs.Empty);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int d = DiagramAt(e.Location);
            int s = d < 0 ? -1 : SignalAt(d, e.Location);
            if (LButtonDblClk != null && e.Button == MouseButtons.Left)
                LButtonDblClk(this, new _DCTSChartEvents_LButtonDblClkEvent((short)d, (short)s));
        }

        // The diagram's user entries: top-level entries in the order added, each with the entries added under its position.
        // Choosing one raises UserMenuItemSelected, then turns over its check mark if it has one.
        void ShowUserMenu(short d, Point location)
        {
            TSDIAGRAM diagram = Diagram(d);
            if (!EnableInternalContextMenu || diagram.Menu.Count == 0)
                return;
            var menu = new ContextMenuStrip();
            List<TSDIAGRAM.MenuItem> top = diagram.Menu.FindAll(m => m.Parent < 0);
            for (int i = 0; i < top.Count; i++)
            {
                ToolStripMenuItem entry = MenuEntry(d, top[i]);
                foreach (TSDIAGRAM.MenuItem sub in diagram.Menu.FindAll(m => m.Parent == i))
                    entry.DropDownItems.Add(MenuEntry(d, sub));
                menu.Items.Add(entry);
            }
            menu.Closed += delegate { BeginInvoke((MethodInvoker)menu.Dispose); };
            menu.Show(this, location);
        }

        ToolStripMenuItem MenuEntry(short d, TSDIAGRAM.MenuItem item)
        {
            var entry = new ToolStripMenuItem(item.Text) { Enabled = !item.Disabled, Checked = item.Checked == true };
            entry.Click += delegate
            {
                if (entry.HasDropDownItems)
                    return;
                if (UserMenuItemSelected != null)
                    UserMenuItemSelected(this, new _DCTSChartEvents_UserMenuItemSelectedEvent(d, item.Id));
                if (item.Checked != null)
                    item.Checked = !item.Checked;
                Invalidate();
            };
            return entry;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
