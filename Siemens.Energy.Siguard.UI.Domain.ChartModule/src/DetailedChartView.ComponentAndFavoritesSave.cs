/*
 * Builds the saved "favorites" form of this chart view and holds the small lookups it shares with
 * the rest of the control. Every lookup scans signalList, whose entries carry each curve's chart,
 * diagram, row, curve position and axis settings. Reading FavoriteSettings runs
 * GetDetailedChartViewFavorites, which turns signalList into a DetChartView tree of charts,
 * diagrams and signals through FillDiagram and FillSignal. The slots in that tree are sized from
 * _chartCount, _diagCount and _curveCount. The file also lays out the chart toolbar, lets the
 * injected presenter reference this view, and stores the data callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using CTSCHARTLib_v02_01;
using AxCTSCHARTLib_v02_01;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        # region Supporting Methods

        /// <summary>
        /// Checks whether the values of a curve are to be sent to the chart.
        /// </summary>
        /// <param name="signal">The signal where the new values are received.</param>
        /// <param name="timestamp">The timestamp of the new values.</param>
        private bool SendValueToChart(TSSIGNAL signal, long timestamp)
        {
            // Only the first entry whose Signal matches decides the result; a signal not found in
            // signalList is never sent.
            foreach (KeyValuePair<long, SignalTable> pair in signalList)
            {
                if (signal == pair.Value.Signal)
                {
                    // 0.1 sec = 1,000,000 ticks of 100 ns
                    return ((timestamp - pair.Value.LastTimestamp) >= 1000000L);
                }
            }
            // No entry holds this signal.
            return false;
        }

        /// <summary>
        /// Calculates how many trailing points to put on the phasor.
        /// </summary>
        /// <param name="sec">The wanted seconds.</param>
        /// <param name="timenow">The timestamp that indicates the most recently arrived record.</param>
        /// <param name="timelast">The timestamp that indicates the previously arrived record.</param>
        /// <returns>The trail points number.</returns>
        private short getTrailPointsNumber(int sec, long timenow, long timelast)
        {
            // The tick gap divides 1.0E+7 ticks (one second), giving records per second, which is
            // multiplied by sec and rounded up. For example, sec 5 with a 2,000,000-tick gap gives
            // 5 * 5 = 25 points, while sec 10 with a 100,000-tick gap gives 1000, capped to 300.
            return Math.Min((short)300, (short)Math.Ceiling(sec * (1.0E+7 / (timenow - timelast))));
        }

        /// <summary>
        /// Gets the unit of the first phasor.
        /// </summary>
        /// <param name="diag">The diagram where to search the phasor.</param>
        /// <returns>The unit, or an empty string if not found.</returns>
        private string GetUnitFirstPhasor(TSDIAGRAM diag)
        {
            foreach (KeyValuePair<long, SignalTable> pair in this.signalList)
            {
                // CurveInDiagram is 1-based, so 1 marks the first curve placed in that diagram.
                if (diag == pair.Value.Diagram && pair.Value.CurveInDiagram == 1)
                {
                    return pair.Value.Unit;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Calculates how many measurements a diagram has when recreated. 
        /// </summary>
        /// <param name="chart">The chart that has the deleted row.</param>
        /// <param name="deletedRow">the deleted row.</param>
        /// <returns>The number of measurements.</returns>
        private int calculateMeasCountForRecreate(AxCTSChart chart, int deletedRow)
        {
            int result = 0;
            foreach (KeyValuePair<long, SignalTable> pair in this.signalList)
            {
                // Counts entries on the same chart that lie below the deleted row and have a
                // non-negative key. For example, with deletedRow 2 and rows 1, 3 and 4 keyed 5, -1
                // and 7, only row 4 counts, so the result is 1.
                if (chart == pair.Value.Chart && deletedRow < pair.Value.Row && -1L < pair.Key)
                {
                    result++;
                }
            }
            return result;
        }

        #endregion Supporting Methods

        #region Event Handlers

        /// <summary>
        /// resets the focus on the chart toolbar, which gets lost when fast switching between DetCharts.
        /// </summary>
        private void chartToolBar_MouseEnter(Object sender, EventArgs e)
        {
            chartToolBar.Focus();
        }

        /// <summary>
        /// resets the focus on the diagram toolbar, which gets lost when fast switching between DetCharts.
        /// </summary>
        private void diagramToolBar_MouseEnter(Object sender, EventArgs e)
        {
            // The handler is cast to the ToolStrip that raised the event, so it works for
            // whichever diagram toolbar it is attached to.
            ToolStrip ts = (ToolStrip)sender;
            ts.Focus();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit dispose: first the presenter, then
            // the designer container that owns the tooltip.
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.chartOverlayTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.chartToolBar = new System.Windows.Forms.ToolStrip();
            this.createDummyChartButton = new System.Windows.Forms.ToolStripButton();
            this.scaleDownChartButton = new System.Windows.Forms.ToolStripButton();
            this.scaleUpChartButton = new System.Windows.Forms.ToolStripButton();
            this.showAverageButton = new System.Windows.Forms.ToolStripButton();
            this.setPhasorTrailButton = new System.Windows.Forms.ToolStripButton();
            this.editLimitButton = new System.Windows.Forms.ToolStripButton();
            this.createReportButton = new System.Windows.Forms.ToolStripButton();
            this.finishLimitButton = new System.Windows.Forms.ToolStripButton();
            this.btnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.chartOverlayTableLayoutPanel.SuspendLayout();
            this.chartToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartOverlayTableLayoutPanel
            // 
            this.chartOverlayTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.chartOverlayTableLayoutPanel.ColumnCount = 1;
            this.chartOverlayTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.chartOverlayTableLayoutPanel.Controls.Add(this.chartToolBar, 0, 0);
            this.chartOverlayTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartOverlayTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.chartOverlayTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.chartOverlayTableLayoutPanel.Name = "chartOverlayTableLayoutPanel";
            this.chartOverlayTableLayoutPanel.RowCount = 2;
            this.chartOverlayTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.chartOverlayTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.chartOverlayTableLayoutPanel.Size = new System.Drawing.Size(400, 200);
            this.chartOverlayTableLayoutPanel.TabIndex = 2;
            // 
            // chartToolBar
            // 
            this.chartToolBar.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.chartToolBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.chartToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.chartToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createDummyChartButton,
            this.scaleDownChartButton,
            this.scaleUpChartButton,
            this.showAverageButton,
            this.setPhasorTrailButton,
            this.editLimitButton,
            this.createReportButton,
            this.finishLimitButton});
            this.chartToolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.chartToolBar.Location = new System.Drawing.Point(0, 0);
            this.chartToolBar.Name = "chartToolBar";
            this.chartToolBar.Padding = new System.Windows.Forms.Padding(0);
            this.chartToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.chartToolBar.Size = new System.Drawing.Size(400, 30);
            this.chartToolBar.TabIndex = 1;
            this.chartToolBar.MouseEnter += new System.EventHandler(this.chartToolBar_MouseEnter);
            // 
            // createDummyChartButton
            // 
            this.createDummyChartButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.createDummyChartButton.Image = global::Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties.Resources.AddLineChart;
            this.createDummyChartButton.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.createDummyChartButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.createDummyChartButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.createDummyChartButton.Name = "createDummyChartButton";
            this.createDummyChartButton.Padding = new System.Windows.Forms.Padding(2);
            this.createDummyChartButton.Size = new System.Drawing.Size(24, 22);
            this.createDummyChartButton.Text = "createDummyChart";
            this.createDummyChartButton.ToolTipText = "Add empty line chart";
            this.createDummyChartButton.Click += new System.EventHandler(this.createDummyChartButton_Click);
            // 
            // scaleDownChartButton
            // 
            this.scaleDownChartButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.scaleDownChartButton.Image = global::Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties.Resources.ScaleDown;
            this.scaleDownChartButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.scaleDownChartButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.scaleDownChartButton.Name = "scaleDownChartButton";
            this.scaleDownChartButton.Padding = new System.Windows.Forms.Padding(2);
            this.scaleDownChartButton.Size = new System.Drawing.Size(24, 22);
            this.scaleDownChartButton.Text = "scaleDownChart";
            this.scaleDownChartButton.ToolTipText = "Size all charts down";
            this.scaleDownChartButton.Click += new System.EventHandler(this.scaleDownChartButton_Click);
            // 
            // scaleUpChartButton
            // 
            this.scaleUpChartButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.scaleUpChartButton.Image = global::Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties.Resources.ScaleUp;
            this.scaleUpChartButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.scaleUpChartButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.scaleUpChartButton.Name = "scaleUpChartButton";
            this.scaleUpChartButton.Padding = new System.Windows.Forms.Padding(2);
            this.scaleUpChartButton.Size = new System.Drawing.Size(24, 22);
            this.scaleUpChartButton.Text = "scaleUpChart";
            this.scaleUpChartButton.ToolTipText = "Size all charts up";
            this.scaleUpChartButton.Click += new System.EventHandler(this.scaleUpChartButton_Click);
            // 
            // showAverageButton
            // 
            this.showAverageButton.CheckOnClick = true;
            this.showAverageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showAverageButton.Image = global::Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties.Resources.MovingAverage;
            this.showAverageButton.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.showAverageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showAverageButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.showAverageButton.Name = "showAverageButton";
            this.showAverageButton.Padding = new System.Windows.Forms.Padding(2);
            this.showAverageButton.Size = new System.Drawing.Size(24, 22);
            this.showAverageButton.Text = "showAverage";
            this.showAverageButton.ToolTipText = "Show average values";
            this.showAverageButton.Click += new System.EventHandler(this.showAverageButton_Click);
            // 
            // setPhasorTrailButton
            // 
            this.setPhasorTrailButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setPhasorTrailButton.Image = global::Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties.Resources.ChangePhasorTrail;
            this.setPhasorTrailButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.setPhasorTrailButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.setPhasorTrailButton.Name = "setPhasorTrailButton";
            this.setPhasorTrailButton.Padding = new System.Windows.Forms.Padding(2);
            this.setPhasorTrailButton.Size = new System.Drawing.Size(24, 22);
            this.setPhasorTrailButton.Text = "setPhasorTrail";
            this.setPhasorTrailButton.ToolTipText = "Set phasor trail";
            this.setPhasorTrailButton.Click += new System.EventHandler(this.setPhasorTrailButton_Click);
            // 
            // editLimitButton
            // 
            this.editLimitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editLimitButton.Image = global::Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties.Resources.LimitDialog;
            this.editLimitButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.editLimitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editLimitButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.editLimitButton.Name = "editLimitButton";
            this.editLimitButton.Padding = new System.Windows.Forms.Padding(2);
            this.editLimitButton.Size = new System.Drawing.Size(24, 22);
            this.editLimitButton.Text = "editLimit";
            this.editLimitButton.ToolTipText = "Edit limits";
            this.editLimitButton.Click += new System.EventHandler(this.editLimitButton_Click);
            // 
            // createReportButton
            // 
            this.createReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.createReportButton.Image = global::Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties.Resources.Report;
            this.createReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.createReportButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.createReportButton.Name = "createReportButton";
            this.createReportButton.Padding = new System.Windows.Forms.Padding(2);
            this.createReportButton.Size = new System.Drawing.Size(24, 22);
            this.createReportButton.Text = "createReport";
            this.createReportButton.ToolTipText = "Create report";
            this.createReportButton.Visible = false;
            this.createReportButton.Click += new System.EventHandler(this.createReportButton_Click);
            // 
            // finishLimitButton
            // 
            this.finishLimitButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.finishLimitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.finishLimitButton.Enabled = false;
            this.finishLimitButton.Image = global::Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties.Resources.CompleteLimitEditing;
            this.finishLimitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.finishLimitButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.finishLimitButton.Name = "finishLimitButton";
            this.finishLimitButton.Size = new System.Drawing.Size(23, 22);
            this.finishLimitButton.Text = "finishLimit";
            this.finishLimitButton.ToolTipText = "Save all changed limits";
            this.finishLimitButton.Visible = false;
            this.finishLimitButton.Click += new System.EventHandler(this.finishLimitButton_Click);
            // 
            // DetailedChartView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartOverlayTableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DetailedChartView";
            this.Size = new System.Drawing.Size(400, 200);
            this.chartOverlayTableLayoutPanel.ResumeLayout(false);
            this.chartOverlayTableLayoutPanel.PerformLayout();
            this.chartToolBar.ResumeLayout(false);
            this.chartToolBar.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion Event Handlers

        #region Constructors

        /// <summary>
        /// Injected by CAB. Inicalizes _presenter
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [CreateNew]
        public DetailedChartViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Hands the presenter a back-reference so it can drive this view; ObjectBuilder's
                // CreateNew makes a fresh presenter for each view.
                _presenter.View = this; // Dependency inversion
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the favorites of this DetailedChart.
        /// For the scenario with the deferred view of charts only:
        /// Please set the charts follow the get.
        /// </summary>
        public DetChartView FavoriteSettings
        {
            get
            {
                // The result is built fresh from the current curves on every read, except in the
                // deferred case handled inside.
                return this.GetDetailedChartViewFavorites();
            }
            set
            {
                // Applies the stored layout, passing 0 as the second argument.
                this.SetDetailedChartViewFavorites(value, 0);
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Sets the callback function for the measurements
        /// </summary>
        /// <param name="fn">Callback function</param>
        public void MeasurementsCallback(MeasCallback fn)
        {
            // Each setter replaces any callback stored earlier.
            _measurementsCallback = fn;
        }

        /// <summary>
        /// Sets the callback function for the statistics
        /// </summary>
        /// <param name="fn">Callback function</param>
        public void StatisticsCallback(StatCallback fn)
        {
            _statisticsCallback = fn;
        }

        /// <summary>
        /// Sets the callback function for the application results
        /// </summary>
        /// <param name="fn">Callback function</param>
        public void AppResultsCallback(AppResCallback fn)
        {
            _appResultsCallback = fn;
        }

        /// <summary>
        /// Returns the configurations of this detailed chart.
        /// </summary>
        /// <returns>The DetChartView structure to save this DetailedChartView to the database.</returns>
        private DetChartView GetDetailedChartViewFavorites()
        {
            DetChartView datas = new DetChartView();

            //this is the situation for deferred view, it uses the last set favorits that the presenter set
            if (this.signalList.Count == 0 && this.chartList.Count != 0)
                return this._favData;

            datas.ChartHeight = _rowHeight;
            // AutoScrollPosition.Y is zero or negative when the panel is scrolled, so its absolute
            // value is saved as the offset.
            datas.ScrollBarYPos = Math.Abs(this._detailedChartTableLayoutPanel.AutoScrollPosition.Y);
            datas.AllSignalsAveraged = this.m_AllSignalsAveraged;
            datas.PhasorTrail.Enabled = this.phasorTrailData.Enabled;
            datas.PhasorTrail.Seconds = this.phasorTrailData.Seconds;

            //Setting the number of charts
            Chart[] dummyArrayCharts = new Chart[this._chartCount];
            // Fills Charts with null slots up to _chartCount, so that the 1-based ChartInTable can
            // index it directly. A chart with no curve in signalList keeps its null slot.
            if (datas.Charts.Count != dummyArrayCharts.Length)
                datas.Charts.AddRange(dummyArrayCharts.ToList<Chart>());

            //Setting the signals in every chart
            Chart chart;
            foreach (KeyValuePair<long, SignalTable> pair in signalList)
            {
                SignalTable s = pair.Value;
                chart = datas.Charts[s.ChartInTable - 1];

                // A chart slot stays null until the first curve of that chart is visited; later
                // curves of the same chart reuse the object stored at the end of this loop.
                if (chart == null)
                {
                    //New chart -> set chart type (there can be more than one signal in the chart)
                    chart = new Chart();
                    // Analog and Digital curves, and any type not listed below, map to "Analog".
                    if (eChannelDataType.Analog == s.CurveType || eChannelDataType.Digital == s.CurveType)
                    {
                        chart.ChartPanelType = "Analog";
                    }
                    else if (eChannelDataType.Phasor == s.CurveType)
                    {
                        chart.ChartPanelType = "Phasor";
                    }
                    else if (eChannelDataType.Nose == s.CurveType)
                    {
                        chart.ChartPanelType = "VoltageStability";
                    }
                    else if (eChannelDataType.Swing == s.CurveType)
                    {
                        chart.ChartPanelType = "PowerSwing";
                    }
                    else
                    {
                        chart.ChartPanelType = "Analog";
                    }
                }

                Diagram[] dummyArrayDiagrams = new Diagram[(int)_diagCount[s.ChartInTable - 1]];
                // The null padding for diagrams is added only once per chart. When a second curve
                // of the same chart arrives, the count already matches and nothing is appended.
                if (chart.Diagrams.Count != dummyArrayDiagrams.Length)
                    chart.Diagrams.AddRange(dummyArrayDiagrams.ToList<Diagram>());

                Diagram diag = chart.Diagrams[s.DiagramInChart - 1];
                if (diag == null)
                {
                    diag = new Diagram();
                }

                // diag is passed by ref, so the slot is then written back explicitly for both new
                // and existing diagrams.
                FillDiagram(ref diag, s);

                chart.Diagrams[s.DiagramInChart - 1] = diag;
                datas.Charts[s.ChartInTable - 1] = chart;
            }
            return datas;
        }

        /// <summary>
        /// Fills the diagram instance.
        /// </summary>
        /// <param name="diag">The diagram instance.</param>
        /// <param name="sigTable">The datas to write.</param>
        private void FillDiagram(ref Diagram diag, SignalTable sigTable)
        {
            // The legend position is always saved as "right".
            diag.LegendPos = "right";	//just a dummy

            // empty diagram: 1 dummy signal for saving favorites
            Signal[] dummyArraySignals;
            // A row with no curve count still gets one slot, so an empty diagram is saved with a
            // single placeholder signal. Nose rows get half the count, since their curves come in
            // pairs.
            if (_curveCount[sigTable.Row] == null)
            {
                dummyArraySignals = new Signal[1];
            }
            else if (eChannelDataType.Nose == sigTable.CurveType)
            {
                dummyArraySignals = new Signal[(int)_curveCount[sigTable.Row] / 2];
            }
            else
            {
                dummyArraySignals = new Signal[(int)_curveCount[sigTable.Row]];
            }
            if (diag.Signals.Count != dummyArraySignals.Length)
                diag.Signals.AddRange(dummyArraySignals.ToList<Signal>());

            if (0 < sigTable.CurveInDiagram)
            {
                // non-empty diagram: 1..n signals for saving favorites
                if (eChannelDataType.Nose == sigTable.CurveType)
                {
                    // Only odd curve numbers of a Nose diagram are stored, at index CurveInDiagram
                    // / 2. With four curves there are 2 slots: curve 1 goes to slot 0 and curve 3
                    // to slot 1, while curves 2 and 4 write nothing.
                    if (sigTable.CurveInDiagram != (sigTable.CurveInDiagram / 2) * 2)
                    {
                        Signal sig = diag.Signals[sigTable.CurveInDiagram / 2];
                        if (sig == null)
                        {
                            sig = new Signal();
                        }
                        FillSignal(ref sig, sigTable);
                        diag.Signals[sigTable.CurveInDiagram / 2] = sig;
                    }
                }
                else
                {
                    // Other curve types map their 1-based CurveInDiagram straight to index
                    // CurveInDiagram - 1.
                    Signal sig = diag.Signals[sigTable.CurveInDiagram - 1];
                    if (sig == null)
                    {
                        sig = new Signal();
                    }
                    FillSignal(ref sig, sigTable);
                    diag.Signals[sigTable.CurveInDiagram - 1] = sig;
                }
            }
            else
            {
                // A curve number of zero or less marks the empty-diagram placeholder, which takes
                // slot 0.
                Signal sig = diag.Signals[0];
                if (sig == null)
                {
                    sig = new Signal();
                }
                FillSignal(ref sig, sigTable);
                diag.Signals[0] = sig;
            }

        }

        /// <summary>
        /// Fills the diagram signal instance.
        /// </summary>
        /// <param name="sig">The signal instance.</param>
        /// <param name="sigTable">THe datas to write.</param>
        private void FillSignal(ref Signal sig, SignalTable sigTable)
        {
            // A new Signal replaces whatever the caller passed, and the caller receives it through
            // the ref parameter.
            sig = new Signal();
            sig.MeasId = sigTable.MeasurementId;

            if (sigTable.Signal != null)
            {
                // For an attached signal, the saved Enabled flag comes from the live chart
                // signal's Enable state.
                sig.Enabled = ((ITSSignal)(sigTable.Signal)).Enable;
            }
            else //signal not in use (e.g. in case of ph/pn switch)
            {
                //via DetMeasTree some curves will be created and later no signal will be attached;
                //still the DetCharts need to be saved
                sig.Enabled = true;
            }

            sig.YAxis = new YAxisData();
            // The axis mode is saved as the lower-case name of the YAxisSetting value, using
            // m_CultureInfo.
            sig.YAxis.AxisMode = sigTable.YAxisSetting.ToString().ToLower(this.m_CultureInfo);
            sig.YAxis.Min = sigTable.YAxisMin;
            sig.YAxis.Max = sigTable.YAxisMax;

            //bolean flag for use or not use curve average 
            sig.IsAveraged = sigTable.IsAveraged;

            //we need to look if we have a formula,MMXU phasor do not have
            sig.FormulaParameters = new List<SSIManagedLibrary.ParamData>();
            // Only CLASS_C measurements get one formula parameter slot, left null. Every other
            // class is saved with an empty parameter list.
            if (eChannelDataClass.CLASS_C == sigTable.MeasurementClass)
            {
                //we assume only one Formula parameter
                SSIManagedLibrary.ParamData[] dummyArrayFormulas = new SSIManagedLibrary.ParamData[1];
                if (sig.FormulaParameters.Count != dummyArrayFormulas.Length)
                    sig.FormulaParameters.AddRange(dummyArrayFormulas.ToList<SSIManagedLibrary.ParamData>()); //only 1 parameter in Formulas!!!

                for (short i = 0; i < dummyArrayFormulas.Length; i++)
                {
                }
            }
        }


        /// <summary>
        /// Fills the diagram formula instance.
        /// </summary>
        /// <param name="formula">The formula instance.</param>
        /// <param name="sigTable">THe datas to write.</param>
        private void FillFormula(ref SSIManagedLibrary.ParamData formula, SignalTable sigTable)
        {
        }

        #endregion

    }
}
