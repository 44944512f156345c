/*
 * Hosts a grid of chart rows built from dropped list items. It is a two-column TableLayoutPanel:
 * the first column holds one panel per chart, spanning one row per diagram, and the second column
 * holds limit views, with an empty drop panel kept as the last row. A drop turns that empty panel
 * into a chart panel (preparePanel) and creates an ActiveX chart that is set up once its window
 * exists (createChart), or adds a diagram or curve to an existing chart (addDiagram, addCurve);
 * each added curve is reported through AddCurveEvent. Per-row state must stay in step with the
 * grid: signalList and chartList rows, workspaceList keys and the _curveCount list, which
 * freeDiagramRow shifts together when it inserts a row. Event-broker subscriptions update toolbar
 * buttons, and DeleteCurveLimitView closes limit views and restores the layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using AxCTSCHARTLib_v02_01;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Views;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    [SmartPart]
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        #region Private and Protected Fields
        /// <summary>
        /// Pixel height of one diagram row: a chart with n diagrams is n rows of this height, and
        /// toolbar n sits at _rowHeight * (n - 1).
        /// </summary>
        private int _rowHeight = 300;
        private double _chartTimeBegin;
        private double _chartTimeEnd;
        private double _currentTime;
        private double _oldTimeMarkerPos;
        /// <summary>
        /// Counts the charts made by createChart; it is incremented once per chart.
        /// </summary>
        private int _chartCount;
        private bool _timeMarkerVisible = true;
        /// <summary>
        /// One entry per curve, keyed by measurement id (-1 for a placeholder chart without a
        /// curve); the value carries the curve's grid Row, chart, diagram and position. Lookups by
        /// row set searchRow and call Find with FindRow.
        /// </summary>
        private List<KeyValuePair<long, SignalTable>> signalList = new List<KeyValuePair<long, SignalTable>>();
        private List<KeyValuePair<long, SignalTable>> yAxisList = new List<KeyValuePair<long, SignalTable>>();
        /// <summary>
        /// Open limit views, keyed by the 1-based grid row of their diagram: DeleteCurveLimitView
        /// reads Key - 1 as the grid row, and freeDiagramRow shifts keys greater than the inserted
        /// row.
        /// </summary>
        private List<KeyValuePair<int, LimitInfoViewData>> workspaceList = new List<KeyValuePair<int, LimitInfoViewData>>();
        private List<FormulaSignalTable> formulaSignalList = new List<FormulaSignalTable>();

        /// <summary>
        /// One ChartTable per chart created, with the items it was made from; its Row moves down
        /// with the grid in freeDiagramRow.
        /// </summary>
        private List<ChartTable> chartList = new List<ChartTable>();

        private Point _ScrollPos;
        /// <summary>
        /// Static, so shared by all instances of the view; each start of a thread replaces the
        /// reference kept here.
        /// </summary>
        private static Thread s_dropThread;
        private static Thread s_resizeThread;
        private bool chartCreateBusy = false;
        private bool m_AllSignalsAveraged;
        private bool moveUp = false;
        private bool _viewReady;
        private Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types.PhasorTrailData phasorTrailData = new Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types.PhasorTrailData();

        /// <summary>
        /// Indexed by grid row, with one entry per row (the constructor adds row 0, and
        /// createNewPanel adds one for each further row). Each entry is the curve count of that
        /// row's diagram, or null for a row without curves.
        /// </summary>
        private System.Collections.ArrayList _curveCount = new System.Collections.ArrayList();
        /// <summary>
        /// Indexed by chart number minus one (ChartInTable - 1); each entry is the number of
        /// diagrams in that chart, starting at 1 in createChart.
        /// </summary>
        private System.Collections.ArrayList _diagCount = new System.Collections.ArrayList();

        private System.DateTime sendEventTimer = new System.DateTime(0);

        /// <summary>
        /// The search fields are inputs to predicates passed to List.Find; each is set just before
        /// the Find call that reads it.
        /// </summary>
        private int searchRow;
        private long searchKey;
        private AxCTSChart searchChart;
        private long searchItem;
        private int searchDiagNumber;
        private int searchMenuId;

        /// <summary>
        /// Told once, in OnLoad, that the view is ready.
        /// </summary>
        private DetailedChartViewPresenter _presenter;

        private List<IChartMeasurement> _measurementsList;
        private List<IChartMeasurement> _statisticsList;
        private List<IChartMeasurement> _appResultList;
        private bool _isMeasCountSet;
        private MeasCallback _measurementsCallback;
        private StatCallback _statisticsCallback;
        private AppResCallback _appResultsCallback;
        private FormDataCallback _formulaDataCallback;
        private FormMeasurementDataCallback _formulaMeasurementDataCallback;
        private FormUnitCallback _formulaUnitCallback;
        private FormNameValidCallback _formulaNameValidCallback;
        private FormNameRemoveCallback _formulaNameRemoveCallback;
        private NoseCurveDataCallback _noseCurvesDataCallback;
        #endregion

        #region Designer Fields
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _detailedChartTableLayoutPanel;
        private TableLayoutPanel chartOverlayTableLayoutPanel;
        private ToolTip btnToolTip;
        private ToolStrip chartToolBar;
        private ToolStripButton createDummyChartButton;
        private ToolStripButton scaleDownChartButton;
        private ToolStripButton scaleUpChartButton;
        private ToolStripButton setPhasorTrailButton;
        private ToolStripButton editLimitButton;
        private ToolStripButton createReportButton;
        private ToolStripButton finishLimitButton;
        private ToolStripButton showAverageButton;
        #endregion

        private readonly CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;
        private readonly string m_ClassName = string.Concat(MethodBase.GetCurrentMethod().DeclaringType.Name, ": ");

        private DetChartView _favData = new DetChartView();
        private readonly string m_PromptName = " Enter result name";

        private LimLinesCallback _limitLinesCallback;



        #region Event Publishing
        #region CCEvents
        /// <summary>
        /// Published through the event broker: Global scope reaches subscribers in every work item,
        /// while WorkItem scope (AddCurveEvent) reaches only this view's work item.
        /// </summary>
        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("FinishCurveLimitEvent", PublicationScope.Global)]
        public event System.EventHandler<System.EventArgs> FinishCurveLimitEvent;

        /// <summary>
        /// Raised by RaiseAddCurveEvent for each curve added to a chart, carrying the id, an item
        /// count and the curve type.
        /// </summary>
        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("AddCurveEvent", PublicationScope.WorkItem)]
        public event System.EventHandler<DataEventArgs<MeasRegData>> AddCurveEvent;

        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("CreateCurveLimitEvent", PublicationScope.Global)]
        public event System.EventHandler<DataEventArgs<LimitInfoViewData>> CreateCurveLimitEvent;

        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("CloseLimitViewEvent", PublicationScope.Global)]
        public event System.EventHandler<DataEventArgs<CloseLimitViewData>> CloseLimitViewEvent;

        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("CallLimitEditorEvent", PublicationScope.Global)]
        public event System.EventHandler<System.EventArgs> CallLimitEditorEvent;

        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("CallAxisDialogEvent", PublicationScope.Global)]
        public event System.EventHandler<DataEventArgs<List<KeyValuePair<long, SignalTable>>>> CallAxisDialogEvent;

        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("CallPhasorTrailDialogEvent", PublicationScope.Global)]
        public event System.EventHandler<DataEventArgs<Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types.PhasorTrailData>> CallPhasorTrailDialogEvent;

        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("CurrentTimeChangedByChartView", PublicationScope.Global)]
        public event System.EventHandler<DataEventArgs<LocatorInformation>> ChartLocatorChanged;

        [Microsoft.Practices.CompositeUI.EventBroker.EventPublication("SetAverageEvent", PublicationScope.Global)]
        public event System.EventHandler<DataEventArgs<AvgSetData>> SetAverageEvent;
        #endregion

        #region Internal Events
        /// <summary>
        /// Plain .NET events, not published through the event broker.
        /// </summary>
        public event RemoveCurveEventHandler OnRemoveCurveEvent;
        public event FormulaMeasurementEventHandler OnSaveFormulaMeasurementEvent;
        #endregion
        #endregion
        #region Event Subscription

        #region CCEvents

        /// <summary>
        /// Applies the axis settings returned from the axis dialog, then enables or disables the
        /// adapt-axis button of the affected diagram. The list must hold at least one pair, because
        /// its first pair's Row and DiagramInChart pick the toolbar.
        /// </summary>
        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("ChartScalingEvent", ThreadOption.UserInterface)]
        public void OnChartScalingEvent(object sender, DataEventArgs<List<KeyValuePair<long, SignalTable>>> eventArgs)
        {
            List<KeyValuePair<long, SignalTable>> keyValPairList = eventArgs.Data;
            Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.AxisDialogView.YAxisSettingHandler yAxisSettingHandler = new Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.AxisDialogView.YAxisSettingHandler();
            yAxisSettingHandler.SetYAxis(signalList, keyValPairList, _curveCount, false, "");

            bool stateMaxAligned = false;
            foreach (KeyValuePair<long, SignalTable> keyValPair in keyValPairList)
            {
                // The adapt-axis button is enabled as soon as one valid signal (key above -1) is
                // MAXIMIZED or MAXIMIZED_ALIGNED. The flag never returns to false once set, so the
                // rest of the loop cannot change the result.
                if (keyValPair.Key > -1 && !stateMaxAligned && (keyValPair.Value.YAxisSetting == YAxisSettingsEnum.MAXIMIZED || keyValPair.Value.YAxisSetting == YAxisSettingsEnum.MAXIMIZED_ALIGNED))
                    stateMaxAligned = true;
            }

            // Only a Panel in column 0 of that row is searched. Its toolbar panels carry their
            // diagram number as Tag (addDiagramToolBar), so the one matching the diagram is
            // chosen.
            Control curControl = _detailedChartTableLayoutPanel.GetControlFromPosition(0, keyValPairList[0].Value.Row);
            Panel curPanel;
            if (curControl is Panel)
            {
                curPanel = (Panel)curControl;
                foreach (Control panelControl in curPanel.Controls)
                    if (panelControl.Name == "diagramToolBarPanel" && keyValPairList[0].Value.DiagramInChart == (int)panelControl.Tag)
                    {
                        Panel toolBarPanel = (Panel)panelControl;
                        // The ToolStrip is the toolbar panel's only child, and its buttons are
                        // found by the names given in addDiagramToolBar.
                        ToolStrip curToolStrip = (ToolStrip)toolBarPanel.Controls[0];
                        ToolStripButton curToolStripButton = (ToolStripButton)curToolStrip.Items["adaptAxisButton"];
                        curToolStripButton.Enabled = stateMaxAligned;
                        break;
                    }
            }
        }

        /// <summary>
        /// Closes a limit view and undoes the layout it needed, then drops the limit lines of its
        /// measurement. The layout part runs only when the view sits in a DeckWorkspace recorded in
        /// workspaceList.
        /// </summary>
        public void DeleteCurveLimitView(CloseLimitViewData clvData)
        {
            Control curControl = clvData.SmartPart;
            if (curControl.Parent != null && curControl.Parent is DeckWorkspace)
            {
                DeckWorkspace deckWorkspace = (DeckWorkspace)curControl.Parent;
                foreach (KeyValuePair<int, LimitInfoViewData> keyValPair in workspaceList)
                {
                    if (keyValPair.Value.LimitViewWorkspace == deckWorkspace)
                    {
                        _detailedChartTableLayoutPanel.Focus();
                        deckWorkspace.Close(curControl);
                        // The workspace key is the 1-based row, so Key - 1 is the grid row whose
                        // column-1 control (the limit view host) is emptied and removed.
                        Control graphControl = _detailedChartTableLayoutPanel.GetControlFromPosition(1, keyValPair.Key - 1);
                        graphControl.Controls.Clear();
                        _detailedChartTableLayoutPanel.Controls.Remove(graphControl);
                        searchRow = keyValPair.Key - 1;
                        KeyValuePair<long, SignalTable> foundItem = signalList.Find(FindRow);
                        if (foundItem.Value != null)
                        {
                            // The limit editor container sits in column 1 of the chart's last row:
                            // with the chart's diagram count 3, Key 3 and DiagramInChart 2, the
                            // chart starts at row 3 - 2 = 1, and 3 + 3 - 2 - 1 = 3 is its last
                            // row.
                            int accRow = (int)_diagCount[foundItem.Value.ChartInTable - 1];
                            Control curcontrol = _detailedChartTableLayoutPanel.GetControlFromPosition(1, accRow + keyValPair.Key - foundItem.Value.DiagramInChart - 1);
                            if (curcontrol != null && curcontrol.Name == "LimitEditorContainer")
                            {
                                curcontrol.Controls.Clear();
                                _detailedChartTableLayoutPanel.Controls.Remove(curcontrol);
                            }
                        }
                        // When no control has its own cell at column 0 of that row, the chart's
                        // parent panel is used.
                        Control diagramControl = _detailedChartTableLayoutPanel.GetControlFromPosition(0, keyValPair.Key - 1) ?? keyValPair.Value.Chart.Parent;
                        if (diagramControl is Panel)
                            _detailedChartTableLayoutPanel.SetColumnSpan(diagramControl, 2);
                        // The entry is removed during the foreach, and the break right after keeps
                        // the enumerator from moving on over the changed list, which would throw.
                        workspaceList.Remove(keyValPair);
                        break;
                    }
                }
                // The finish button is hidden once no limit view is left open.
                if (workspaceList.Count == 0)
                    finishLimitButton.Visible = false;
            }

            // Runs whether or not a workspace was found, and covers every curve entry with the
            // measurement id, not just the first.
            foreach (KeyValuePair<long, SignalTable> keyValPair in signalList)
            {
                if (keyValPair.Key == clvData.MeasurementId)
                {
                    // Either the chart's limit lines are removed (only when the curve has a chart)
                    // or just the curve's limit list is emptied.
                    if (clvData.CTSChartHandling)
                    {
                        if (keyValPair.Value.Chart != null)
                            RemoveAllLimitLines(keyValPair.Value);
                    }
                    else
                    {
                        keyValPair.Value.SignalLimitList.Clear();
                    }
                }
            }
        }

        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription("LimitChangedEvent", ThreadOption.UserInterface)]
        public void OnLimitChangedEvent(object sender, DataEventArgs<eLimitStatus> eventArgs)
        {
            // Every status starts with editing disabled; REMOVED (no limit view left open) turns it
            // back on. Changed limits (Dirty) can be saved; with none left (Clean) there is nothing
            // to save.
            editLimitButton.Enabled = false;
            switch (eventArgs.Data)
            {
                case eLimitStatus.Clean:
                    {
                        finishLimitButton.Enabled = false;
                        break;
                    }
                case eLimitStatus.Dirty:
                    {
                        finishLimitButton.Enabled = true;
                        break;
                    }
                case eLimitStatus.REMOVED:
                    {
                        editLimitButton.Enabled = true;
                        break;
                    }
                // Any other status leaves only the edit button disabled.
                default:
                    {
                        break;
                    }
            }
        }
        #endregion

        #endregion

        public DetailedChartView()
        {
            InitializeComponent();

            // The chart grid is built in code and placed in row 1 of the designer's overlay panel.
            _detailedChartTableLayoutPanel = new TableLayoutPanel();

            chartOverlayTableLayoutPanel.Controls.Add(_detailedChartTableLayoutPanel, 0, 1);

            _detailedChartTableLayoutPanel.AutoScroll = true;
            _detailedChartTableLayoutPanel.AutoScrollMargin = new Size(20, 20);
            _detailedChartTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            _detailedChartTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
            _detailedChartTableLayoutPanel.ColumnCount = 2;
            // As the only percent column, this one takes all the width left over after the fixed
            // second column, whatever its value.
            _detailedChartTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, (float)((_detailedChartTableLayoutPanel.Width) - 0)));
            // The fixed 160-pixel column holds the limit views, and chart panels span it while
            // none is open.
            _detailedChartTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160));
            _detailedChartTableLayoutPanel.Dock = DockStyle.Fill;
            _detailedChartTableLayoutPanel.Location = new Point(0, 24);
            _detailedChartTableLayoutPanel.Margin = new Padding(0);
            _detailedChartTableLayoutPanel.Name = "_detailedChartTableLayoutPanel";
            _detailedChartTableLayoutPanel.RowCount = 1;
            // The first row starts at 200 pixels; preparePanel sets it to _rowHeight once it holds
            // a chart.
            _detailedChartTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 200));
            // Entry for row 0, keeping _curveCount at one entry per grid row.
            _curveCount.Add(null);

            _detailedChartTableLayoutPanel.Scroll += new ScrollEventHandler(_detailedChartTableLayoutPanel_Scroll);
            _detailedChartTableLayoutPanel.SizeChanged += new EventHandler(_detailedChartTableLayoutPanel_Resize);
            // Mono leaves docked cells out of the scrolled size, so the rows' heights give it.
            _detailedChartTableLayoutPanel.Layout += delegate
            {
                float height = 0;
                foreach (RowStyle style in _detailedChartTableLayoutPanel.RowStyles)
                {
                    height += style.Height;
                }
                _detailedChartTableLayoutPanel.AutoScrollMinSize = new Size(0, (int)height);
            };
            // Mono sets the scroll bars of the hidden grid to 0 but leaves its rows scrolled, so the
            // bars are set back to where the rows stand.
            _detailedChartTableLayoutPanel.VisibleChanged += delegate
            {
                _detailedChartTableLayoutPanel.AutoScrollPosition = new Point(-_detailedChartTableLayoutPanel.AutoScrollPosition.X, -_detailedChartTableLayoutPanel.AutoScrollPosition.Y);
            };

            // The first empty drop panel is set up the same way createNewPanel sets up later ones;
            // the drag handlers turn it into a chart.
            Panel emptyPanel = new Panel();
            _detailedChartTableLayoutPanel.Controls.Add(emptyPanel, 0, 0);
            _detailedChartTableLayoutPanel.SetColumnSpan(emptyPanel, 2);
            emptyPanel.Dock = DockStyle.Fill;
            emptyPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            emptyPanel.Location = new Point(0, 0);
            emptyPanel.Margin = new Padding(0);
            // The name Empty marks a panel not yet used by a chart, and preparePanel checks for
            // it.
            emptyPanel.Name = ChartPanelType.Empty.ToString();

            emptyPanel.AllowDrop = true;
            emptyPanel.DragEnter += new DragEventHandler(emptyPanel_DragEnter);
            emptyPanel.DragDrop += new DragEventHandler(emptyPanel_DragDrop);
            emptyPanel.DragOver += new DragEventHandler(emptyPanel_DragOver);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is notified before base.OnLoad, so its setup runs before Load
            // handlers. The button state is then taken from m_AllSignalsAveraged as the presenter
            // may have set it. Mono raises Load each time the handle is made again (the view floats
            // or docks); the presenter starts once.
            if (!_viewReady)
            {
                _viewReady = true;
                _presenter.OnViewReady();
            }
            base.OnLoad(e);
            phasorTrailData.WorkspaceName = WorkspaceName;
            showAverageButton.Checked = m_AllSignalsAveraged;
            // The tooltip offers the other mode: averaged curves offer min/max values, and the
            // reverse.
            showAverageButton.ToolTipText = m_AllSignalsAveraged ? "Show min/max values" : "Show average values";
        }

        /// <summary>
        /// Runs MovePanel on a new worker thread. The static field then refers to this thread, even
        /// if an earlier one is still running.
        /// </summary>
        private void StartDropThread()
        {
            ThreadStart myThreadDelegate = new ThreadStart(MovePanel);
            s_dropThread = new Thread(myThreadDelegate);
            s_dropThread.Name = "MovePanel";
            s_dropThread.Start();
        }

        /// <summary>
        /// Runs RepositionButtons on a new worker thread; it reaches the panels through
        /// setDiagramToolStripLocation, which marshals to the UI thread.
        /// </summary>
        private void StartResizeThread()
        {
            ThreadStart myThreadDelegate = new ThreadStart(RepositionButtons);
            s_resizeThread = new Thread(myThreadDelegate);
            s_resizeThread.Name = "RepositionButtons";
            s_resizeThread.Start();
        }

        /// <summary>
        /// Stores the limit-lines callback, replacing any earlier one.
        /// </summary>
        public void LimitLinesCallback(LimLinesCallback fn)
        {
            _limitLinesCallback = fn;
        }

        /// <summary>
        /// Clears the sample data and invalid-x marks of every curve with the id; the loop does not
        /// stop at the first match. Nose and swing curves are left as they are.
        /// </summary>
        public void ClearCurve(long id)
        {
            try
            {
                for (int index = 0; index < signalList.Count; index++)
                {
                    if (signalList[index].Key == id)
                    {
                        if (signalList[index].Value.CurveType == eChannelDataType.Analog || signalList[index].Value.CurveType == eChannelDataType.Digital)
                        {
                            signalList[index].Value.Signal.ClearAll();
                            signalList[index].Value.Signal.RemoveAllInvalidX();
                            signalList[index].Value.Signal.RemoveAllDrawInvalidX();
                        }
                        else if (signalList[index].Value.CurveType == eChannelDataType.Phasor)
                        {
                            signalList[index].Value.Signal.ClearAll();
                            signalList[index].Value.Signal.RemoveAllInvalidX();
                            signalList[index].Value.Signal.RemoveAllDrawInvalidX();
                            // Only phasor curves force a chart refresh here. Other cleared curves
                            // wait for the chart's next repaint.
                            signalList[index].Value.Chart.Refresh();
                        }
                    }
                }
            }
            catch (System.AccessViolationException av)
            {
                // An access violation from the chart control is asserted and then swallowed, so
                // the caller goes on.
                Trace.Assert(false, av.Message, "call for CTS chart signal value clearing not successful");
            }
            catch (Exception ex)
            {
                Trace.Assert(false, ex.Message);
                // Other failures are asserted and rethrown as a new Exception with the same
                // message and the original's inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #region Chart building

        /// <summary>
        /// The chart an item makes when dropped. Formula items carry a function id, nose curve and
        /// power swing items carry the chart type as name, and measurements carry their class: a
        /// phasor measurement (type column) makes a phasor chart, any other a line chart.
        /// </summary>
        private static ChartPanelType GetItemChartType(ListViewItem item)
        {
            // A function id above zero marks a formula item, which takes precedence over the name
            // and type checks below.
            if (0 < ((ListViewItemTagData)item.Tag).FunctionId)
            {
                return ChartPanelType.FormulaLineChart;
            }
            // Enum.IsDefined with a string matches names case-sensitively, so only an exact enum
            // name such as PowerSwingChart selects that chart.
            if (Enum.IsDefined(typeof(ChartPanelType), item.Name))
            {
                return (ChartPanelType)Enum.Parse(typeof(ChartPanelType), item.Name);
            }
            // Column 1 of the item holds the channel type text; only an exact match with the
            // phasor text gives a phasor chart.
            return ChannelTypeText.Of(eChannelDataType.Phasor) == item.SubItems[1].Text ? ChartPanelType.PhasorChart : ChartPanelType.LineChart;
        }

        /// <summary>
        /// Appends the empty drop row at the bottom of the table.
        /// </summary>
        private void createNewPanel()
        {
            // The new row's index is the old RowCount; for example, with 3 rows the panel goes
            // into row 3.
            int row = _detailedChartTableLayoutPanel.RowCount;
            _detailedChartTableLayoutPanel.RowCount = row + 1;
            _detailedChartTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, _rowHeight));
            // Keeps _curveCount at one entry per grid row.
            _curveCount.Add(null);

            Panel emptyPanel = new Panel();
            _detailedChartTableLayoutPanel.Controls.Add(emptyPanel, 0, row);
            _detailedChartTableLayoutPanel.SetColumnSpan(emptyPanel, 2);
            emptyPanel.Dock = DockStyle.Fill;
            emptyPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            emptyPanel.Margin = new Padding(0);
            emptyPanel.Name = ChartPanelType.Empty.ToString();
            emptyPanel.AllowDrop = true;
            emptyPanel.DragEnter += new DragEventHandler(emptyPanel_DragEnter);
            emptyPanel.DragDrop += new DragEventHandler(emptyPanel_DragDrop);
            emptyPanel.DragOver += new DragEventHandler(emptyPanel_DragOver);
        }

        /// <summary>
        /// Turns the empty drop panel into a chart panel named by the item's chart type, with the
        /// grey separator line and the toolbar of its first diagram. A chart panel is left as it
        /// is; addDiagram and addFormulaDiagram add the toolbars of further diagrams.
        /// </summary>
        private void preparePanel(Panel pan, ListViewItem item)
        {
            if (ChartPanelType.Empty.ToString() != pan.Name)
            {
                return;
            }
            pan.Name = GetItemChartType(item).ToString();
            // The row takes the diagram height, replacing the height it had as an empty row.
            _detailedChartTableLayoutPanel.RowStyles[_detailedChartTableLayoutPanel.GetRow(pan)].Height = _rowHeight;

            Panel line = new Panel();
            line.Height = 1;
            line.BackColor = Color.Gray;
            line.Dock = DockStyle.Bottom;
            pan.Controls.Add(line);

            // The first diagram's toolbar carries number 1; later diagrams get theirs in
            // addDiagram.
            addDiagramToolBar(pan, 1);
        }

        /// <summary>
        /// Adds the toolbar of diagram number diagram (1-based; the Tag of the panel and of each
        /// button) with the close, adapt axis and set axis buttons at the top right of pan.
        /// </summary>
        private void addDiagramToolBar(Panel pan, int diagram)
        {
            ToolStripButton closeButton = new ToolStripButton(null, Resources.WindowClose_br, closeButton_Click, "closeDiagramButton");
            closeButton.ToolTipText = "Close diagram";
            ToolStripButton adaptAxisButton = new ToolStripButton(null, Resources.MinimizeScale, adaptAxisButton_Click, "adaptAxisButton");
            adaptAxisButton.ToolTipText = "Adapt axis to signals";
            // The adapt-axis button stays disabled until OnChartScalingEvent finds a maximized
            // axis setting for the diagram.
            adaptAxisButton.Enabled = false;
            ToolStripButton setAxisButton = new ToolStripButton(null, Resources.AdjustAxis, setYaxisButton_Click, "setYaxisButton");
            setAxisButton.ToolTipText = "Set axis";
            foreach (ToolStripButton button in new ToolStripButton[] { closeButton, adaptAxisButton, setAxisButton })
            {
                button.DisplayStyle = ToolStripItemDisplayStyle.Image;
                button.ImageTransparentColor = Color.Magenta;
                // Click handlers read the Tag to know which diagram of the panel they act on.
                button.Tag = diagram;
            }

            Panel diagramToolBarPanel = new Panel();
            pan.Controls.Add(diagramToolBarPanel);
            diagramToolBarPanel.Name = "diagramToolBarPanel";
            diagramToolBarPanel.Tag = diagram;
            diagramToolBarPanel.Size = new Size(84, 28);
            // Right-aligned 84-pixel box at the top of its diagram: with _rowHeight 300, diagram 3
            // starts at y = 600.
            diagramToolBarPanel.Location = new Point(pan.Width - 84, _rowHeight * (diagram - 1));
            diagramToolBarPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Keeps the toolbar above the panel's other children, such as the chart.
            diagramToolBarPanel.BringToFront();

            ToolStrip diagramToolBar = new ToolStrip();
            diagramToolBarPanel.Controls.Add(diagramToolBar);
            diagramToolBar.Items.AddRange(new ToolStripItem[] { closeButton, adaptAxisButton, setAxisButton });
            diagramToolBar.Name = "diagramToolBar";
            // Right-to-left layout puts the close button at the right edge, followed by adapt axis
            // and set axis.
            diagramToolBar.RightToLeft = RightToLeft.Yes;
            diagramToolBar.BackColor = SystemColors.AppWorkspace;
            diagramToolBar.Dock = DockStyle.Fill;
            diagramToolBar.GripStyle = ToolStripGripStyle.Hidden;
            diagramToolBar.RenderMode = ToolStripRenderMode.Professional;
            diagramToolBar.MouseEnter += new EventHandler(diagramToolBar_MouseEnter);
        }

        /// <summary>
        /// Creates the chart of a new chart row from the dropped items (as createFormulaChart does
        /// for formulas). The chart is set up once its window exists (axCTSChart_HandleExists),
        /// from the first item; the other items are added to it then.
        /// </summary>
        private void createChart(List<ListViewItem> items, int row, Panel pan)
        {
            // The chart number is _chartCount after the increment, and its diagram count starts at
            // one in _diagCount.
            _chartCount++;
            _diagCount.Add(1);
            // A placeholder chart (measurement id -1) has no curve yet: its count stays null, which
            // the favourite (FillDiagram) saves as an empty diagram.
            if (-1 < ((ListViewItemTagData)items[0].Tag).MeasurementId)
            {
                _curveCount[row] = 1;
            }

            AxCTSChart chart = new AxCTSChart();
            // The chart is set up only in the HandleExists handler, from the ChartTable below, so
            // nothing here touches its diagrams.
            chart.HandleExists += axCTSChart_HandleExists;
            pan.Controls.Add(chart);

            // The ChartTable keeps the items so the HandleExists handler can add them once the
            // chart's window exists.
            ChartTable chartTable = new ChartTable { Chart = chart, Panel = pan, Items = items, Row = row };
            // The first item fixes the curve type of the whole chart; formula and line charts both
            // count as analog.
            switch (GetItemChartType(items[0]))
            {
                case ChartPanelType.PhasorChart:
                    chartTable.CurveType = eChannelDataType.Phasor;
                    break;
                case ChartPanelType.VoltageStabilityChart:
                    chartTable.CurveType = eChannelDataType.Nose;
                    break;
                case ChartPanelType.PowerSwingChart:
                    chartTable.CurveType = eChannelDataType.Swing;
                    break;
                default:
                    chartTable.CurveType = eChannelDataType.Analog;
                    break;
            }
            chartList.Add(chartTable);

            var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DetailedChartView));
            // The chart's initial control state is read from this view's resources.
            chart.OcxState = (AxHost.State)(componentResourceManager.GetObject("axCTSChart.OcxState"));

            // Scrolls the grid so the new chart panel is visible.
            _detailedChartTableLayoutPanel.ScrollControlIntoView(pan);
        }

        /// <summary>
        /// Adds a diagram below the last one of the chart in pan (as addFormulaDiagram does for
        /// formulas) in row, which freeDiagramRow frees, with the item as its first curve.
        /// </summary>
        private void addDiagram(ListViewItem item, int row, Panel pan, int diagram, int favMeasIdCount)
        {
            // The diagram argument is used as the grid row of a curve already in the chart, and
            // that curve gives the chart and its number.
            searchRow = diagram;
            KeyValuePair<long, SignalTable> sigTable = signalList.Find(FindRow);
            if (null == sigTable.Value)
            {
                return;
            }
            int chartInTable = sigTable.Value.ChartInTable;
            // For example, a chart with 2 diagrams now has 3; the panel spans 3 rows and the new
            // toolbar is number 3.
            int numberOfRows = (int)_diagCount[chartInTable - 1] + 1;
            _diagCount[chartInTable - 1] = numberOfRows;

            freeDiagramRow(row);
            _detailedChartTableLayoutPanel.RowStyles[row].Height = _rowHeight;
            _detailedChartTableLayoutPanel.SetRowSpan(pan, numberOfRows);
            addDiagramToolBar(pan, numberOfRows);

            // The new diagram's row starts with one curve, the dropped item.
            _curveCount[row] = 1;
            initializeAnalogDiagram(item, row, sigTable.Value.Chart, chartInTable, numberOfRows);
            setDiagramToolStripLocation(sigTable.Value.Chart, pan, numberOfRows);
            RaiseAddCurveEvent(((ListViewItemTagData)item.Tag).MeasurementId, favMeasIdCount, sigTable.Value.CurveType);
        }

        /// <summary>
        /// Frees row for a further diagram of the chart above it (addDiagram, addFormulaDiagram).
        /// The empty row below the last chart is taken out; below a chart further up, the rows
        /// from row on move one down into the row createNewPanel has added.
        /// </summary>
        private void freeDiagramRow(int row)
        {
            // With RowCount 5 (last 4) and row 2: 2 < 3, so the control in row 4 is removed, and
            // rows 3 and 2 move down to 4 and 3, from the bottom up so no cell receives a control
            // before it is vacated. With row 3 or 4, the control in that row is removed and
            // nothing moves.
            int last = _detailedChartTableLayoutPanel.RowCount - 1;
            _detailedChartTableLayoutPanel.Controls.Remove(_detailedChartTableLayoutPanel.GetControlFromPosition(0, row < last - 1 ? last : row));
            if (row < last - 1)
            {
                for (int i = last - 1; i >= row; i--)
                {
                    for (int column = 0; column < 2; column++)
                    {
                        Control control = _detailedChartTableLayoutPanel.GetControlFromPosition(column, i);
                        if (null != control)
                        {
                            _detailedChartTableLayoutPanel.SetRow(control, i + 1);
                        }
                    }
                }
                // Each row number at or below the inserted row moves down by one, to match the
                // controls just moved.
                signalList.ForEach(pair => pair.Value.Row += row <= pair.Value.Row ? 1 : 0);
                chartList.ForEach(table => table.Row += row <= table.Row ? 1 : 0);
                // Workspace keys are 1-based, so the test row < Key covers grid rows from row on.
                workspaceList = workspaceList.ConvertAll(pair => new KeyValuePair<int, LimitInfoViewData>(pair.Key + (row < pair.Key ? 1 : 0), pair.Value));
                // Inserting null at row and dropping the entry at last + 1 keeps one entry per
                // row. That entry belonged to the removed bottom row, which the insert pushed from
                // last to last + 1.
                _curveCount.Insert(row, null);
                _curveCount.RemoveAt(last + 1);
            }
        }

        /// <summary>
        /// Adds the item as a further curve to the diagram of row, in the form of the chart: a
        /// line, a phasor or a nose curve with its operation point.
        /// </summary>
        private void addCurve(ListViewItem item, int row, int favMeasIdCount)
        {
            searchRow = row;
            KeyValuePair<long, SignalTable> sigTable = signalList.Find(FindRow);
            if (null == sigTable.Value)
            {
                return;
            }
            ListViewItemTagData tag = (ListViewItemTagData)item.Tag;
            long id = tag.MeasurementId;
            // A null count, from a row without curves yet, counts as 0 before the increment.
            _curveCount[row] = (null == _curveCount[row] ? 0 : (int)_curveCount[row]) + 1;
            switch (sigTable.Value.CurveType)
            {
                case eChannelDataType.Phasor:
                    initializePhasorSignal(item, row, sigTable.Value.Chart, sigTable.Value.Diagram);
                    break;
                case eChannelDataType.Nose:
                    initializeNoseCurveSignal(item, row, sigTable.Value.Chart, sigTable.Value.Diagram);
                    // Nose curves are reported by their nose curve id instead of the measurement
                    // id.
                    id = tag.NoseCurveId;
                    break;
                default:
                    // Every other curve type is added as an analog line.
                    initializeAnalogSignal(item, row, sigTable.Value.Chart, sigTable.Value.Diagram);
                    break;
            }
            RaiseAddCurveEvent(id, favMeasIdCount, sigTable.Value.CurveType);
        }

        private void RaiseAddCurveEvent(long id, int itemCount, eChannelDataType curveType)
        {
            // No event is raised when nothing has subscribed.
            if (null != AddCurveEvent)
            {
                AddCurveEvent(this, new DataEventArgs<MeasRegData>(new MeasRegData(id, itemCount, curveType)));
            }
        }

        /// <summary>
        /// Places the toolbar of each diagram at the top right of the diagram. Runs on the UI
        /// thread; RepositionButtons calls it from its worker thread.
        /// </summary>
        private void setDiagramToolStripLocation(AxCTSChart chart, Panel pan, int diagCount)
        {
            // From a worker thread, the call is sent to the UI thread and repeated there.
            if (pan.InvokeRequired)
            {
                // A panel whose window is being made again (its view moves to another window) is
                // placed by the resize that follows.
                if (pan.IsHandleCreated)
                {
                    pan.Invoke((MethodInvoker)delegate { setDiagramToolStripLocation(chart, pan, diagCount); });
                }
                return;
            }
            foreach (Control control in pan.Controls)
            {
                // Only toolbars up to diagCount are moved; toolbars of diagrams beyond it keep
                // their place.
                if ("diagramToolBarPanel" == control.Name && (int)control.Tag <= diagCount)
                {
                    // The bottom of the diagram above (0 for the first) is the top of this one.
                    control.Location = new Point(pan.Width - control.Width, getDiagramHeight(chart, (short)((int)control.Tag - 2)));
                }
            }
        }

        /// <summary>
        /// A diagram of a chart with several diagrams was closed, and DeleteAllCurves took it and
        /// the diagrams below it off the chart. These are built again one place up, with their
        /// curves, and subscribed again (plusOrMinus measurements). Their entries keep the old
        /// row and diagram numbers, which RemoveElementsFromSignalList then moves up.
        /// </summary>
        private void HandleDiagrams(KeyValuePair<long, SignalTable> found, int button, int plusOrMinus)
        {
            AxCTSChart chart = found.Value.Chart;
            // The chart keeps the height of the diagrams left; rebuilding the ones below sets it again.
            chart.Height = _rowHeight * ((int)_diagCount[found.Value.ChartInTable - 1] - 1);
            // Collects the curves of this chart in diagrams below the closed one.
            List<KeyValuePair<long, SignalTable>> below = signalList.FindAll(pair => chart == pair.Value.Chart && found.Value.DiagramInChart < pair.Value.DiagramInChart);
            // Sorted by row, then by curve position, so the first curve of each row builds its
            // diagram and the rest are added to it.
            below.Sort((a, b) => a.Value.Row == b.Value.Row ? a.Value.CurveInDiagram - b.Value.CurveInDiagram : a.Value.Row - b.Value.Row);
            signalList.RemoveAll(below.Contains);
            int itemCount = plusOrMinus;
            int diagramRow = -1;
            foreach (KeyValuePair<long, SignalTable> pair in below)
            {
                SignalTable old = pair.Value;
                // The average suffix is stripped from the name, and a curve without a signal gets
                // an empty name.
                string name = null == old.Signal ? "" : old.Signal.Name.Replace(DefaultChartSettings.SignalnameAverageExtension, "");
                ListViewItem item = new ListViewItem(new string[] { name, ChannelTypeText.Of(old.MeasurementType), old.Unit, "" });
                // The item name carries the measurement class, with CLASS_A for a placeholder; its
                // function id of 0 keeps it from being taken for a formula.
                item.Name = (-1 < pair.Key ? old.MeasurementClass : eChannelDataClass.CLASS_A).ToString();
                item.Tag = new ListViewItemTagData(pair.Key, 0);
                if (diagramRow != old.Row)
                {
                    diagramRow = old.Row;
                    _curveCount[diagramRow] = 1;
                    // The diagram is built one place up: old diagram 3 is built as diagram 2.
                    initializeAnalogDiagram(item, diagramRow, chart, old.ChartInTable, old.DiagramInChart - 1);
                    signalList[signalList.Count - 1].Value.DiagramInChart = old.DiagramInChart;
                }
                else
                {
                    _curveCount[diagramRow] = (int)_curveCount[diagramRow] + 1;
                    // Diagram indexes on the chart are 0-based, so the rebuilt diagram, number
                    // DiagramInChart - 1, is at index DiagramInChart - 2; for old diagram 3 that
                    // is index 1.
                    initializeAnalogSignal(item, diagramRow, chart, chart.Diagram((short)(old.DiagramInChart - 2)));
                }
                // Placeholders (id -1) are not reported. Only the first reported curve carries
                // plusOrMinus as its item count; the others carry 0.
                if (-1 < pair.Key)
                {
                    RaiseAddCurveEvent(pair.Key, itemCount, old.CurveType);
                    itemCount = 0;
                }
            }
        }

        /// <summary>
        /// After a closed row's panels moved up, drops the last table row, which is now empty, so
        /// the empty drop row is the last one again.
        /// </summary>
        private void HandleTableLayoutPanel(int row)
        {
            int lastRow = _detailedChartTableLayoutPanel.RowCount - 1;
            // Only a last row with nothing in column 0 is dropped, and row 0 is always kept.
            if (0 < lastRow && null == _detailedChartTableLayoutPanel.GetControlFromPosition(0, lastRow))
            {
                _detailedChartTableLayoutPanel.RowStyles.RemoveAt(lastRow);
                _detailedChartTableLayoutPanel.RowCount = lastRow;
            }
        }

        #endregion
    }
}
