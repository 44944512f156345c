// Stand-in for CTSCHARTLib_v02_01, the type library of the chart ActiveX control used by the UI's chart module (UI.Domain.ChartModule)
// and power-system-status view (UI.Domain.PSSModule): the diagram, signal and axis objects with the members those callers use, and
// the enums and numeric codes they pass. The objects keep what they are given, so getters return what was set;
// AxCTSCHARTLib_v02_01.AxCTSChart draws them.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CTSCHARTLib_v02_01
{
    // Signal types: 1 draws a line through the points; the pointer type draws a phasor from the origin to the last point.
    public enum TSSIGNALTYPE { TSSIG_ANALOG = 1, TSSIG_POLAR = TSSIGNAL.PointerType }
    public enum CTSSignalTypes { CTSS_PHASOR = TSSIGNAL.PointerType }
    public enum SignalTypeEnum { CurveSignal = 1 }
    public enum eLineStyleType { STYLE_LINE = 1, STYLE_HSTICKLE = TSSIGNAL.PointerType }
    public enum LineStyleEnum { Solid = 0, Dashed = 1 }
    public enum CTSSignalLineStyle { CTSL_SOLID = 0 }
    // Axis types: 0x100 marks a date/time x axis (X in UTC seconds since 1970); 0x404 is a standard ascending y axis.
    public enum CTSStuff { Absolut = 1284, Linear = 0x404, SIGNAL_LINE = 1, HCURSOR_1 = 1 }
    public enum eAxisTypes { Numeric = 4, Linear = 0x404 }
    public enum TSYAXISTYPE { TSYA_YT_RIGHT = 0x405 }
    public enum CTSDiagramType { CTSD_PHASOR = 7 }
    public enum DiagramTypeEnum { XYPlot = 5 }
    public enum CTSLegendPos { CTSC_TOP = 0 }
    public enum eLegendPosition { TOPLEFT = 0 }
    public enum CTSLanguage { CTSC_EN = 1 }
    public enum CTSChartContextMenuItems
    {
        CTSCM_ZOOM_IN = 0, CTSCM_ZOOM_OUT, CTSCM_GRID, CTSCM_SHOW_CURSOR, CTSCM_PRINT, CTSCM_EXPORT, CTSCM_DEMO,
        CTSCM_USER_1 = 7, CTSCM_USER_2, CTSCM_USER_3, CTSCM_USER_4, CTSCM_USER_5, CTSCM_USER_6, CTSCM_USER_7
    }

    public interface ITSSignal
    {
        void ClearAll();
        bool Enable { get; set; }
    }

    public class TSSIGNAL : ITSSignal
    {
        internal const int PointerType = 9;
        internal readonly object Sync = new object();
        readonly List<double> xs = new List<double>(), ys = new List<double>();
        readonly List<double> invalidX = new List<double>(), drawInvalidX = new List<double>();
        readonly List<PointF> trail = new List<PointF>();
        int trailLength;
        internal readonly System.Drawing.Color[] HairColor = { System.Drawing.Color.Gray, System.Drawing.Color.Gray };

        internal TSSIGNAL() { }

        public string Name { get; set; } = "";
        public string XUnit { get; set; } = "";
        public string YUnit { get; set; } = "";
        public uint Color { get; set; }
        public short Type { get; set; } = 1;
        public short LineStyle { get; set; }
        public short LineWidth { get; set; } = 1;
        public bool Enable { get; set; } = true;
        public bool Interactive { get; set; }
        public bool ShowName { get; set; } = true;
        public bool EnableFill { get; set; }
        public bool DisplayValueTips { get; set; }
        public bool EnableCustomTooltip { get; set; }
        public bool ShowYHairCursor1 { get; set; }
        public bool ShowYHairCursor2 { get; set; }
        public double InvalidY { get; set; } = double.MaxValue;

        public void SetValue(double x, double y)
        {
            lock (Sync)
            {
                xs.Add(x);
                ys.Add(y);
                AddToTrail(x, y);
            }
        }

        // Overwrites point i; a list shorter than i + 1 is first filled up with this point.
        public void SetData(int index, double x, double y)
        {
            lock (Sync)
            {
                while (xs.Count <= index)
                {
                    xs.Add(x);
                    ys.Add(y);
                }
                xs[index] = x;
                ys[index] = y;
                AddToTrail(x, y);
            }
        }

        // One point per row: column 0 is x (plus xOffset), column 1 is y.
        public void SetValueArray(double xOffset, double[,] points)
        {
            lock (Sync)
                for (int i = 0; i < points.GetLength(0); i++)
                {
                    xs.Add(points[i, 0] + xOffset);
                    ys.Add(points[i, 1]);
                }
        }

        // y at x, interpolated between the neighbouring points; 0 without points.
        public double GetValue(double x)
        {
            lock (Sync)
            {
                if (xs.Count == 0)
                    return 0;
                for (int i = 1; i < xs.Count; i++)
                    if ((xs[i - 1] <= x && x <= xs[i]) || (xs[i] <= x && x <= xs[i - 1]))
                        return xs[i] == xs[i - 1] ? ys[i] : ys[i - 1] + (ys[i] - ys[i - 1]) * (x - xs[i - 1]) / (xs[i] - xs[i - 1]);
                return Math.Abs(x - xs[0]) < Math.Abs(x - xs[xs.Count - 1]) ? ys[0] : ys[ys.Count - 1];
            }
        }

        public double GetMinYValue(double xFrom, double xTo) { return Extreme(xFrom, xTo, -1); }
        public double GetMaxYValue(double xFrom, double xTo) { return Extreme(xFrom, xTo, 1); }

        // The largest (sign 1) or smallest (sign -1) y of the points with xFrom <= x <= xTo; 0 when there are none.
        double Extreme(double xFrom, double xTo, int sign)
        {
            lock (Sync)
            {
                double? result = null;
                for (int i = 0; i < xs.Count; i++)
                    if (xFrom <= xs[i] && xs[i] <= xTo && (result == null || sign * ys[i] > sign * result.Value))
                        result = ys[i];
                return result ?? 0;
            }
        }

        public int GetNumData() { lock (Sync) return xs.Count; }
        public int GetNumDataLong() { return GetNumData(); }
        public double GetXData(int index) { lock (Sync) return xs[index]; }
        public double GetYData(int index) { lock (Sync) return ys[index]; }
        public double GetXDataLong(int index) { return GetXData(index); }

        // Removes the points from index `from` up to, not including, index `to`; returns how many went.
        public int RemoveDataBlock(int from, int to)
        {
            lock (Sync)
            {
                from = Math.Max(from, 0);
                int count = Math.Min(to, xs.Count) - from;
                if (count <= 0)
                    return 0;
                xs.RemoveRange(from, count);
                ys.RemoveRange(from, count);
                return count;
            }
        }

        public void ClearAll()
        {
            lock (Sync)
            {
                xs.Clear();
                ys.Clear();
            }
        }

        public void AddInvalidX(double x) { lock (Sync) invalidX.Add(x); }
        public void DrawInvalidX(double x) { lock (Sync) drawInvalidX.Add(x); }
        public void RemoveAllInvalidX() { lock (Sync) invalidX.Clear(); }
        public void RemoveAllDrawInvalidX() { lock (Sync) drawInvalidX.Clear(); }
        public int GetNumInvalidX() { lock (Sync) return invalidX.Count; }
        public int GetNumDrawInvalidX() { lock (Sync) return drawInvalidX.Count; }

        // The pointer's last `points` tips stay drawn as a trail; 0 clears it.
        public void DrawPointerTrail(short points)
        {
            lock (Sync)
            {
                trailLength = points;
                if (points <= 0)
                    trail.Clear();
            }
        }

        void AddToTrail(double x, double y)
        {
            if (trailLength <= 0)
                return;
            trail.Add(new PointF((float)x, (float)y));
            if (trail.Count > trailLength)
                trail.RemoveRange(0, trail.Count - trailLength);
        }

        public void SetYHairCursorAttributes(int cursor, short style, short width, uint oleColor)
        {
            if (cursor == 0 || cursor == 1)
                HairColor[cursor] = ColorTranslator.FromOle((int)oleColor);
        }

        internal void Snapshot(out double[] x, out double[] y, out double[] marks, out PointF[] tips)
        {
            lock (Sync)
            {
                x = xs.ToArray();
                y = ys.ToArray();
                marks = drawInvalidX.ToArray();
                tips = trail.ToArray();
            }
        }
    }

    public class TSAXIS
    {
        internal TSAXIS() { }

        public double Begin { get; set; }
        public double End { get; set; } = 100;
        public double Min { get; set; }
        public double Max { get; set; } = 100;
        public bool Enable { get; set; } = true;
        public bool AutoScaling { get; set; }
        public bool ScaleUnit { get; set; }
        public bool ShowGridLines { get; set; }
        public bool ShowPolarGrid { get; set; }
        public bool ShowTickLabels { get; set; } = true;
        public short Type { get; set; } = 0x404;
        public int Divisions { get; set; } = 4;
        public int PolarGridAngle { get; set; }
        public string Name { get; set; } = "";
        public string Separator { get; set; } = "";
        public string Unit { get; set; } = "";
    }

    public class TSDIAGRAM
    {
        internal class MenuItem
        {
            public short Id;
            public string Text;
            public int Parent = -1;   // position of the top-level entry it hangs under; -1 = top level
            public bool Disabled;
            public bool? Checked;     // null until a check mark is set: such an entry is not toggled on selection
        }

        internal class HorizontalLine
        {
            public double Y;
            public short Style;
            public string Label;
            public Color Color;
        }

        internal readonly List<TSSIGNAL> SignalList = new List<TSSIGNAL>();
        internal readonly List<TSAXIS> Axes = new List<TSAXIS>();
        internal readonly TSAXIS XAxisObject = new TSAXIS();
        internal readonly List<MenuItem> Menu = new List<MenuItem>();
        internal readonly Dictionary<short, HorizontalLine> Lines = new Dictionary<short, HorizontalLine>();
        internal double ViolationLimit = double.PositiveInfinity;
        internal Color ViolationColor, ViolationBackColor;

        internal TSDIAGRAM() { }

        public short Type { get; set; } = 1;
        public short XAxisType { get; set; } = 1284;
        public string Name { get; set; } = "";
        public bool ShowName { get; set; }
        public bool Legend { get; set; }
        public bool EnableXAxis { get; set; }
        public bool ShowXGridLines { get; set; }
        public bool AutoScale { get; set; }
        public int MinimumHeight { get; set; }
        public int RelativeSize { get; set; } = 1;
        public short GridZOrder { get; set; }

        // Setting the count creates signals up to it or drops those beyond it.
        public short NumSignals
        {
            get { lock (SignalList) return (short)SignalList.Count; }
            set
            {
                lock (SignalList)
                    Resize(SignalList, value, () => new TSSIGNAL());
            }
        }

        // 0-based; the same object each time; an index beyond the count creates the signals up to it.
        public TSSIGNAL Signals(short index)
        {
            lock (SignalList)
            {
                if (SignalList.Count <= index)
                    NumSignals = (short)(index + 1);
                return SignalList[index];
            }
        }

        public void AddSignal(TSSIGNAL signal)
        {
            lock (SignalList)
                if (!SignalList.Contains(signal))
                    SignalList.Add(signal);
        }

        public void RemoveSignal(TSSIGNAL signal)
        {
            lock (SignalList)
                SignalList.Remove(signal);
        }

        public short NumYAxis
        {
            get { return (short)Axes.Count; }
            set { Resize(Axes, value, () => new TSAXIS()); }
        }

        public TSAXIS YAxis(short index)
        {
            if (Axes.Count <= index)
                NumYAxis = (short)(index + 1);
            return Axes[index];
        }

        // Creates items up to count or drops those beyond it.
        internal static void Resize<T>(List<T> list, int count, Func<T> create)
        {
            while (list.Count < count)
                list.Add(create());
            if (list.Count > Math.Max(count, 0))
                list.RemoveRange(Math.Max(count, 0), list.Count - Math.Max(count, 0));
        }

        public TSAXIS XAxis()
        {
            return XAxisObject;
        }

        // The axis a signal is drawn on: the y axis with the signal's unit, else the one with its index, else the first.
        internal TSAXIS AxisOf(TSSIGNAL signal, int index)
        {
            foreach (TSAXIS axis in Axes)
                if (!String.IsNullOrEmpty(signal.YUnit) && axis.Unit == signal.YUnit)
                    return axis;
            return index < Axes.Count ? Axes[index] : YAxis(0);
        }

        public void DisplayTimeStampAtCursor(int cursor, bool on) { }

        public void AddContextMenuStrings(short id, string text)
        {
            Menu.Add(new MenuItem { Id = id, Text = text });
        }

        public void AddContextSubMenuStrings(short id, short parentPosition, string text)
        {
            Menu.Add(new MenuItem { Id = id, Text = text, Parent = parentPosition });
        }

        public void ModifyContextMenuStrings(short id, string text)
        {
            MenuItem item = Menu.Find(m => m.Id == id);
            if (item != null)
                item.Text = text;
        }

        public void DeleteContextMenuStrings(short id)
        {
            Menu.RemoveAll(m => m.Id == id);
        }

        public void DisableContextMenuItem(short id, bool disabled)
        {
            MenuItem item = Menu.Find(m => m.Id == id);
            if (item != null)
                item.Disabled = disabled;
        }

        public void SetCheckMarkStatusForContextMenuItem(short id, bool check)
        {
            MenuItem item = Menu.Find(m => m.Id == id);
            if (item != null)
                item.Checked = check;
        }

        public bool GetCheckMarkStatusForContextMenuItem(short id)
        {
            MenuItem item = Menu.Find(m => m.Id == id);
            return item != null && item.Checked == true;
        }

        public void DrawHorizontalLine(short id, double y, short style, string label, uint win32Color)
        {
            Lines[id] = new HorizontalLine { Y = y, Style = style, Label = label, Color = ColorTranslator.FromWin32((int)win32Color) };
        }

        public void SetHorizontalLineZOrder(short zOrder) { }

        // Points above the limit are drawn in oleColor over a band of oleBackColor; +infinity switches it off.
        public void RepresentSignalViolations(double limit, short direction, uint oleColor, uint oleBackColor)
        {
            ViolationLimit = limit;
            ViolationColor = ColorTranslator.FromOle((int)oleColor);
            ViolationBackColor = ColorTranslator.FromOle((int)oleBackColor);
        }
    }
}
