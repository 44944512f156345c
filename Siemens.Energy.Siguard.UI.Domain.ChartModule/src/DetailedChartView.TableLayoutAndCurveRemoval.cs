/*
 * Removes chart rows, diagrams and curves from the detailed chart view and keeps the table layout
 * and the index bookkeeping in step. ShiftTableLayoutControls can re-host a multi-diagram chart in
 * a new panel with one toolbar per diagram, then moves limit editor containers and chart panels in
 * the TableLayoutPanel up one row. DeleteAllCurves clears curves and their context menu entries
 * from one diagram of a chart onward and disposes the chart when it had a single diagram.
 * RemoveElementsFromSignalList and RemoveElementsFromChartList drop entries and lower the Row,
 * DiagramInChart and ChartInTable numbers of the entries that follow. UnsubscribeMeasurements
 * raises OnRemoveCurveEvent per curve, and ChangeClassCintoClassB turns a formula signal into a
 * class B signal. The methods share signalList, workspaceList, _diagCount, _curveCount,
 * _chartCount and the searchRow field, which is set before every FindRow search.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using System.Xml.Xsl;
using Microsoft.Practices.CompositeUI.SmartParts;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Views;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// This control embeds the CTS Chart Winforms control and binds the II_SCADA domain to a Graph control
    /// </summary>
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        #region Methods
        /// <summary>
        /// Shifts the controls of the TableLayoutPanel down or up depending on if an additional panel should be inserted or is to delete
        /// </summary>
        /// <param name="row">The actual row in which an additional panel should be inserted</param>
        /// <param name="multiDiagram">True if more than one diagram is included in the table</param>
        /// <param name="rowOffset">Numbers of chart rows minus number of table rows. </param>
        void ShiftTableLayoutControls(int row, bool multiDiagram, int rowOffset)
        {
            // Every control move below happens while layout is suspended; it is resumed and forced
            // once at the end.
            this._detailedChartTableLayoutPanel.SuspendLayout();

            // Stays 1 when multiDiagram is false, so the column-0 shift loop further down then
            // starts at row - rowOffset.
            int cntDiagram = 1;
            // Stays 0 unless a limit editor container holding a workspace is moved; it then names
            // the row whose signal is used to redraw limit lines.
            int rowWorkspace = 0;


            #region Find chart row and insert additional panel in table layout
            // searchRow must hold the wanted row before the FindRow search; every search in this
            // file follows the same order.
            searchRow = row - rowOffset;
            // List.Find gives a default pair with a null Value when nothing matches; the
            // multi-diagram branch reads findSt.Value directly, so an entry must exist for that
            // row.
            KeyValuePair<long, SignalTable> findSt = signalList.Find(this.FindRow);
            if (multiDiagram)
            {
                // Count of diagrams in chart
                cntDiagram = (int)_diagCount[findSt.Value.ChartInTable - 1];

                // ChartInTable is 1-based, hence the - 1 when reading _diagCount. The new panel
                // hosts the whole chart over cntDiagram rows and starts out spanning both table
                // columns.
                Panel emptyPanel = new Panel();
                this._detailedChartTableLayoutPanel.Controls.Add(emptyPanel, 0, row - rowOffset);
                this._detailedChartTableLayoutPanel.SetColumnSpan(emptyPanel, 2);
                #region Search LimitEditor
                // If any limit editor workspace sits in one of the chart's rows, the panel shrinks
                // to column 0 so column 1 stays free. Example: row - rowOffset = 3 and cntDiagram
                // = 2 cover rows 3 and 4; a workspace key of 5 gives 5 - 1 = 4, so the span
                // becomes 1.
                foreach (KeyValuePair<int, LimitInfoViewData> limitPair in workspaceList)
                {
                    for (int i = (row - rowOffset); i < (row - rowOffset + cntDiagram); i++)
                    {
                        if ((limitPair.Key - 1) == i)
                        {
                            this._detailedChartTableLayoutPanel.SetColumnSpan(emptyPanel, 1);
                            break;
                        }
                    }
                }
                #endregion
                // One table row per diagram of the chart.
                this._detailedChartTableLayoutPanel.SetRowSpan(emptyPanel, cntDiagram);

                // Only analog and digital charts get the LineChart name; other curve types keep
                // the panel's default name.
                if (SSIManagedLibrary.eChannelDataType.Analog == findSt.Value.CurveType ||
                    eChannelDataType.Digital == findSt.Value.CurveType)
                {
                    emptyPanel.Name = ChartPanelType.LineChart.ToString();
                }

                emptyPanel.BackColor = SystemColors.AppWorkspace;
                emptyPanel.Location = new System.Drawing.Point(0, 0);
                emptyPanel.Margin = new Padding(0);
                emptyPanel.Anchor = AnchorStyles.Left;
                emptyPanel.Dock = DockStyle.Fill;
                emptyPanel.AllowDrop = true;
                // The existing chart control is moved into the new panel.
                emptyPanel.Controls.Add(findSt.Value.Chart);

                // The panel accepts drops, and these three handlers take part in dragging onto it.
                emptyPanel.DragEnter += new DragEventHandler(emptyPanel_DragEnter);
                emptyPanel.DragDrop += new DragEventHandler(emptyPanel_DragDrop);
                emptyPanel.DragOver += new DragEventHandler(emptyPanel_DragOver);

                #region Create gray separation lines in chart area and visible chart areas

                // One-pixel gray line docked at the bottom separates this chart from the next one.
                Panel ln2 = new Panel();
                ln2.Height = 1;
                ln2.BackColor = Color.Gray;
                emptyPanel.Controls.Add(ln2);
                ln2.BringToFront();
                ln2.Dock = DockStyle.Bottom;

                #endregion

                // Repaints the chart in its new parent before the per-diagram toolbars are placed
                // on top of it.
                findSt.Value.Chart.Refresh();

                #region ToolStrip with Buttons

                // One toolbar per diagram; each button and toolbar panel gets Tag i + 1, so
                // diagram numbers here run from 1 to cntDiagram.
                for (short i = 0; i < cntDiagram; i++)
                {
                    #region ToolStrip buttons in chart area
                    // The close button is built first; it is never disabled below, unlike the two
                    // axis buttons.
                    ToolStripButton closeButton = new System.Windows.Forms.ToolStripButton();
                    closeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                    closeButton.Image = Resources.WindowClose_br;
                    closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
                    closeButton.Margin = new System.Windows.Forms.Padding(2, 3, 1, 3);
                    closeButton.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    closeButton.Name = "closeDiagramButton";
                    closeButton.Size = new System.Drawing.Size(23, 22);
                    closeButton.Text = "closeDiagram";
                    closeButton.ToolTipText = "Close diagram";
                    closeButton.Tag = i + 1;
                    closeButton.Click += new System.EventHandler(this.closeButton_Click);

                    ToolStripButton adaptAxisButton = new System.Windows.Forms.ToolStripButton();
                    adaptAxisButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                    adaptAxisButton.Image = Resources.MinimizeScale;
                    adaptAxisButton.ImageTransparentColor = System.Drawing.Color.Magenta;
                    adaptAxisButton.Margin = new System.Windows.Forms.Padding(2, 3, 1, 3);
                    adaptAxisButton.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    adaptAxisButton.Name = "adaptAxisButton";
                    adaptAxisButton.Size = new System.Drawing.Size(23, 22);
                    adaptAxisButton.Text = "adaptAxis";
                    adaptAxisButton.ToolTipText = "Adapt axis to signals";
                    adaptAxisButton.Tag = i + 1;
                    adaptAxisButton.Click += new System.EventHandler(this.adaptAxisButton_Click);

                    ToolStripButton setAxisButton = new System.Windows.Forms.ToolStripButton();
                    setAxisButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                    setAxisButton.Image = Resources.AdjustAxis;
                    setAxisButton.ImageTransparentColor = System.Drawing.Color.Magenta;
                    setAxisButton.Margin = new System.Windows.Forms.Padding(2, 3, 1, 3);
                    setAxisButton.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    setAxisButton.Name = "setYaxisButton";
                    setAxisButton.Size = new System.Drawing.Size(23, 22);
                    setAxisButton.Text = "setYaxis";
                    setAxisButton.ToolTipText = "Set axis";
                    setAxisButton.Tag = i + 1;
                    setAxisButton.Click += new System.EventHandler(this.setYaxisButton_Click);
                    #endregion

                    #region Panel with subtracted height of chart area with tool strip

                    Panel pnlToolBar = new Panel();
                    emptyPanel.Controls.Add(pnlToolBar);

                    // The toolbar's vertical position comes from getDiagramHeight called with i -
                    // 1, which is -1 for the first diagram; the x value puts the 84-pixel panel
                    // flush with the right edge of emptyPanel.
                    int diagHeight = this.getDiagramHeight(findSt.Value.Chart, (short)(i - 1));
                    pnlToolBar.Location = new System.Drawing.Point(emptyPanel.Width - 84, diagHeight);
                    // Anchoring to Top and Right keeps the toolbar at the right edge when the
                    // panel is resized.
                    pnlToolBar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    pnlToolBar.Name = "diagramToolBarPanel";
                    pnlToolBar.Size = new System.Drawing.Size(84, 28);
                    pnlToolBar.BorderStyle = BorderStyle.None;
                    pnlToolBar.Tag = i + 1;
                    pnlToolBar.BringToFront();
                    pnlToolBar.Visible = true;
                    #endregion

                    ToolStrip tlBar = new ToolStrip();
                    pnlToolBar.Controls.Add(tlBar);
                    // With RightToLeft the items are laid out from the right, so the close button,
                    // added first, sits rightmost.
                    tlBar.RightToLeft = RightToLeft.Yes;
                    tlBar.BackColor = SystemColors.AppWorkspace;
                    tlBar.BackgroundImageLayout = ImageLayout.Center;
                    tlBar.Dock = DockStyle.Fill;
                    tlBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
                    tlBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { closeButton, adaptAxisButton, setAxisButton });
                    tlBar.Name = "diagramToolBar";
                    tlBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
                    tlBar.TabIndex = 1;
                    tlBar.Text = "";
                    tlBar.MouseEnter += new EventHandler(diagramToolBar_MouseEnter);

                    #region visibility of buttons
                    // Both axis buttons are first shown and enabled; the checks below may turn
                    // them off again.
                    adaptAxisButton.Enabled = adaptAxisButton.Visible = true;
                    setAxisButton.Enabled = setAxisButton.Visible = true;

                    #region Enable adapt axis button
                    // setEnabled becomes true as soon as one signal of this diagram row has
                    // YAxisSetting MAXIMIZED or MAXIMIZED_ALIGNED. Example: settings of two
                    // signals being other and MAXIMIZED give true.
                    bool setEnabled = false; // Enables AdjustAxis-Buttons if one YAxisSetting is linear or maximized aligned
                    // Diagram i of the chart sits in table row row - rowOffset + i.
                    this.searchRow = row - rowOffset + i;
                    List<KeyValuePair<long, SignalTable>> findSta =
                       new List<KeyValuePair<long, SignalTable>>(
                                this.signalList.FindAll(this.FindRow));
                    foreach (KeyValuePair<long, SignalTable> sl in findSta)
                    {
                        // Entries whose key is -1 take no part in the check.
                        if (-1 < sl.Key)
                        {
                            setEnabled = setEnabled ||
                                YAxisSettingsEnum.MAXIMIZED == sl.Value.YAxisSetting ||
                                YAxisSettingsEnum.MAXIMIZED_ALIGNED == sl.Value.YAxisSetting;
                        }
                    }
                    #endregion

                    adaptAxisButton.Enabled = setEnabled;
                    // A null _curveCount entry for the diagram's row hides and disables both axis
                    // buttons; the close button stays.
                    if (null == this._curveCount[row - rowOffset + i])
                    {
                        setAxisButton.Enabled = setAxisButton.Visible = false;
                        adaptAxisButton.Enabled = adaptAxisButton.Visible = false;
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            Control tlayoutControl = null;
            #region Set row of controls depending of shifting up or down the diagramPanel in the TableLayoutPanel
            // Each pass reads row i + 1 and moves its content to row i, so everything from row + 1
            // down to the last table row moves up one row.
            for (int i = row; i < this._detailedChartTableLayoutPanel.RowCount - 1; i++)
            {
                foreach (KeyValuePair<int, LimitInfoViewData> workspacePair in workspaceList)
                {
                    // Workspace keys are one greater than their table row, as the key - 1
                    // comparisons show. Example: an editor in row 6 has key 7; at i = 5 it is
                    // re-added with key 6.
                    if (workspacePair.Key == (i + 2))
                    {
                        workspaceList.Add(new KeyValuePair<int, LimitInfoViewData>(i + 1, workspacePair.Value));
                        workspaceList.Remove(workspacePair);
                        // The loop stops right after workspaceList changes, so enumeration does
                        // not go on over the modified collection.
                        break;
                    }
                }

                // Column 1 holds limit editor containers; only containers with that exact name are
                // handled.
                tlayoutControl = this._detailedChartTableLayoutPanel.GetControlFromPosition(1, i + 1);
                if (null != tlayoutControl && "LimitEditorContainer" == tlayoutControl.Name)
                {
                    bool isWorkspace = false;
                    foreach (Control c in tlayoutControl.Controls)
                    {
                        // A container that holds a DeckWorkspace is kept and moved up to row i;
                        // its other children are dropped.
                        if (c is Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace)
                        {
                            isWorkspace = true;
                            this._detailedChartTableLayoutPanel.SetRow(tlayoutControl, i);
                            rowWorkspace = i;
                        }
                        else
                            tlayoutControl.Controls.Remove(c);
                    }
                    // A container without a workspace is emptied and taken out of the table.
                    if (!isWorkspace)
                    {
                        tlayoutControl.Controls.Clear();
                        this._detailedChartTableLayoutPanel.Controls.Remove(tlayoutControl);
                    }
                }

                #region Insert panels with grey line in the gaps of limiteditor of lower diagrams
                // Marks the last diagram row of each chart with a gray separator in column 1.
                this.searchRow = i;
                KeyValuePair<long, SignalTable> findSignal = signalList.Find(this.FindRow);
                // Applies only when row i has a signal whose chart still has a _diagCount slot and
                // whose DiagramInChart equals that chart's diagram count, i.e. the chart's last
                // diagram.
                if (findSignal.Value != null && _diagCount.Count > findSignal.Value.ChartInTable - 1 && (int)_diagCount[findSignal.Value.ChartInTable - 1] == findSignal.Value.DiagramInChart)
                {
                    Control cntrl = this._detailedChartTableLayoutPanel.GetControlFromPosition(1, i);
                    // An existing limit editor container just gets a gray line added at its
                    // bottom.
                    if (null != cntrl && "LimitEditorContainer" == cntrl.Name)
                    {
                        Panel ln = new Panel();
                        ln.Height = 1;
                        ln.Margin = new Padding(0);
                        ln.BackColor = (Color.Gray);
                        ln.Dock = DockStyle.Bottom;
                        cntrl.Controls.Add(ln);
                    }
                    else if (null == cntrl)
                    {
                        foreach (KeyValuePair<int, LimitInfoViewData> limitPair in workspaceList)
                        {
                            // Looks for a workspace in one of the chart's earlier rows. Example: i
                            // = 5 and DiagramInChart = 3 accept key - 1 of 3 or 4, strictly
                            // between 2 and 5.
                            if ((limitPair.Key - 1) > (i - findSignal.Value.DiagramInChart) & (limitPair.Key - 1) < i)
                            {
                                Panel ln = new Panel();      // Insert separation grey line at begin of the editor
                                ln.Height = 1;                                        //   panels of below diagrams.
                                ln.Margin = new Padding(0);
                                ln.BackColor = (Color.Gray);
                                ln.Dock = DockStyle.Bottom;

                                // The placeholder gets the LimitEditorContainer name, so later
                                // passes handle it like a real limit editor container.
                                Panel pnl = new Panel();
                                this._detailedChartTableLayoutPanel.Controls.Add(pnl, 1, i);
                                pnl.BackColor = SystemColors.AppWorkspace;
                                pnl.Location = new System.Drawing.Point(0, 0);
                                pnl.Margin = new Padding(0);
                                pnl.Name = "LimitEditorContainer";
                                pnl.Dock = DockStyle.Fill;
                                pnl.Controls.Add(ln);
                                break;
                            }
                        }
                    }
                }
                #endregion
            }
            Control tcontrol = null;
            Control pcontrol = null; ;
            // Moves column-0 chart panels up one row, starting at the last row of the inserted
            // chart; with cntDiagram 1 that is row - rowOffset.
            for (int i = row - rowOffset + cntDiagram - 1; i < this._detailedChartTableLayoutPanel.RowCount - 1; i++)
            {
                tcontrol = this._detailedChartTableLayoutPanel.GetControlFromPosition(0, i + 1);
                // A control met again on the next row, as a panel spanning several rows can be, is
                // not moved a second time.
                if (!(null == tcontrol) & (!(pcontrol == tcontrol)))
                {
                    this._detailedChartTableLayoutPanel.SetRow(tcontrol, i);
                }
                pcontrol = tcontrol;
            #endregion
            }
            #region Redraw limit and cursor lines when diagramPanel was removed
            // Uses the row where a workspace was last moved, or row 0 if none was; limit lines are
            // redrawn only if that row has a signal.
            this.searchRow = rowWorkspace;
            KeyValuePair<long, SignalTable> findSig = signalList.Find(this.FindRow);
            if (findSig.Value != null)
                RedrawAllLimitLines(findSig);
            // ResumeLayout(false) skips the immediate layout; PerformLayout then runs one pass
            // over all the moves.
            this._detailedChartTableLayoutPanel.ResumeLayout(false);
            this._detailedChartTableLayoutPanel.PerformLayout();
            #endregion
        }

        /// <summary>
        /// This method changes the measurement class C to B
        /// </summary>
        /// <param name="fs">FormulaSignalTable with the affected formula signal</param>
        void ChangeClassCintoClassB(FormulaSignalTable fs)
        {
            // The class changes even when the signal has no context menu; in that case nothing
            // else below runs and fs stays in the formula list.
            fs.Signal.MeasurementClass = eChannelDataClass.CLASS_B;
            ContextMenuHandler cmn = fs.Signal.ContextMenu;
            if (null != cmn)
            {
                #region ChangeClass C to B
                // Each menu id is first deleted from the diagram's context menu strings, then
                // released in the handler.
                fs.Signal.Diagram.DeleteContextMenuStrings(fs.SubMenuEditId);
                cmn.RemoveMenuId(fs.SubMenuEditId);

                fs.Signal.Diagram.DeleteContextMenuStrings(fs.SubMenuSaveId);
                cmn.RemoveMenuId(fs.SubMenuSaveId);

                // When fs is the diagram's only formula, the top-level edit and save menus go too;
                // otherwise SwitchMenuIds runs only when both ids are non-zero.
                if (IsOnlyFormulaInDiagram(fs))
                {
                    fs.Signal.Diagram.DeleteContextMenuStrings(fs.MenuEditId);
                    cmn.RemoveMenuId(fs.MenuEditId);

                    fs.Signal.Diagram.DeleteContextMenuStrings(fs.MenuSaveId);
                    cmn.RemoveMenuId(fs.MenuSaveId);
                }
                else if (fs.MenuEditId != 0 && fs.MenuSaveId != 0)
                {
                    SwitchMenuIds(fs);
                }

                if (fs.Signal.CurveType == eChannelDataType.Analog ||
                    fs.Signal.CurveType == eChannelDataType.Digital)
                {
                    // Analog and digital signals get a new averaging sub-menu; an id of 0 is
                    // treated as none, and then no entry is added.
                    short MenuId = cmn.GetMenuId();
                    if (MenuId != 0)
                    {
                        fs.Signal.SubMenuAverageId = MenuId;
                        // The check mark reflects the signal's current IsAveraged state.
                        fs.Signal.Diagram.AddContextSubMenuStrings(MenuId, (short)2, fs.Signal.Signal.Name);
                        fs.Signal.Diagram.SetCheckMarkStatusForContextMenuItem(MenuId, fs.Signal.IsAveraged);
                    }
                }

                // Runs last, after all menu ids have been read from fs.
                RemoveElementsFromFormulaSignalList(fs);
                #endregion
            }
        }

        /// <summary>
        ///  Unsubscribes all measurements in table and in model (used if an import occurred to table row)
        /// </summary>
        /// <param name="row">The changed row in table</param>
        void UnsubscribeMeasurements(int row)
        {
            this.searchRow = row;
            List<KeyValuePair<long, SignalTable>> findSTlist = 
               new List<KeyValuePair<long, SignalTable>>(
                        this.signalList.FindAll(this.FindRow));
            // FindAll returns every entry of the row; entries whose key is -1 never raise the
            // event.
            foreach (KeyValuePair<long, SignalTable> table in findSTlist)
            {
                if (-1 != table.Key)
                {
                    // Nose curves raise the event only for odd CurveInDiagram values. Integer
                    // division drops the remainder: for 3, (3 / 2) * 2 = 2, which differs from 3,
                    // so the event fires; for 2 it gives 2 and the curve is skipped.
                    if (eChannelDataType.Nose != table.Value.CurveType || table.Value.CurveInDiagram != (table.Value.CurveInDiagram/2)*2)
                    {
                        // Without subscribers no removal is reported.
                        if (null != this.OnRemoveCurveEvent)
                        {
                            this.OnRemoveCurveEvent(this, new MeasRegData(table.Key, 
                                     0, table.Value.CurveType));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribe a measurement in table and in model (used if a measurement was deleted of table row)
        /// </summary>
        /// <param name="row">The changed row in table</param>
        /// <param name="measId">The measurement id of the measurement to unsubscribe</param>
        void UnsubscribeMeasurements(int row, long measId)
        {
            this.searchRow = row;
            List<KeyValuePair<long, SignalTable>> findSTlist = 
               new List<KeyValuePair<long, SignalTable>>(
                        this.signalList.FindAll(this.FindRow));
            
            foreach (KeyValuePair<long, SignalTable> table in findSTlist)
            {
                // Only the entry matching measId is reported; unlike the one-argument overload, a
                // Nose curve is skipped only when CurveInDiagram is exactly 2.
                if ((table.Key == measId) & (-1 != table.Key) && (eChannelDataType.Nose != table.Value.CurveType|| 2 != table.Value.CurveInDiagram))
                {
                    if (null != this.OnRemoveCurveEvent)
                    {
                        this.OnRemoveCurveEvent(this, new MeasRegData(table.Key, 
                                 0, table.Value.CurveType));
                    }
                }
            }
        }

        /// <summary>
        /// Deletes all curves of all diagrams of the current chart
        /// </summary>
        /// <param name="pan"> TableLayoutPanel with TableControls</param>
        /// <param name="row">The current row in the TableLayoutPanel</param>
        void DeleteAllCurves(Panel pan, int row)
        {
            this.searchRow = row;
            KeyValuePair<long, SignalTable> findTable = signalList.Find(this.FindRow);
            // If the row has no entry, nothing is deleted.
            if (findTable.Value != null)
            {
                AxCTSCHARTLib_v02_01.AxCTSChart ctSupChartX = findTable.Value.Chart;

                CTSCHARTLib_v02_01.TSDIAGRAM pTSDiagram = null;
                CTSCHARTLib_v02_01.TSSIGNAL pTSSignal = null;
                // First pass: clears the curves and removes their sub-menu entries.
                foreach (KeyValuePair<long, SignalTable> element in signalList)
                {
                    // Covers the diagram at this row and every later diagram of the same chart,
                    // since DiagramInChart is compared with >=.
                    if (element.Value.ChartInTable == findTable.Value.ChartInTable & element.Value.DiagramInChart >= findTable.Value.DiagramInChart)
                    {
                        pTSSignal = element.Value.Signal;

                        pTSDiagram = element.Value.Diagram;
                        if (pTSSignal != null)
                        {
                            // Data is cleared before the signal is taken out of its diagram.
                            pTSSignal.ClearAll();
                            if (pTSDiagram != null)
                            {
                                pTSDiagram.RemoveSignal(pTSSignal);
                            }
                        }

                        if (element.Value.CurveInDiagram > 0)
                        {
                            ContextMenuHandler cmn = element.Value.ContextMenu;
                            if (null != cmn)
                            {
                                // The analog or digital check uses the curve type of the row's
                                // entry, not of each element.
                                if (findTable.Value.CurveType == eChannelDataType.Analog ||
                                    findTable.Value.CurveType == eChannelDataType.Digital)
                                {
                                    pTSDiagram.DeleteContextMenuStrings(element.Value.SubMenuMeasureLineId);
                                    cmn.RemoveMenuId(element.Value.SubMenuMeasureLineId);

                                    if (element.Value.MeasurementClass != eChannelDataClass.CLASS_C)
                                    {
                                        pTSDiagram.DeleteContextMenuStrings(element.Value.SubMenuAverageId);
                                        cmn.RemoveMenuId(element.Value.SubMenuAverageId);
                                    }
                                }

                                pTSDiagram.DeleteContextMenuStrings(element.Value.SubMenuLimitId);
                                cmn.RemoveMenuId(element.Value.SubMenuLimitId);

                                // For class C signals, the edit and save sub-menus of every
                                // formula entry wrapping this signal are removed.
                                if (element.Value.MeasurementClass == eChannelDataClass.CLASS_C)
                                {
                                    foreach (FormulaSignalTable fst in this.formulaSignalList)
                                    {
                                        if (pTSSignal == fst.Signal.Signal)
                                        {
                                            pTSDiagram.DeleteContextMenuStrings(fst.SubMenuEditId);
                                            cmn.RemoveMenuId(fst.SubMenuEditId);

                                            pTSDiagram.DeleteContextMenuStrings(fst.SubMenuSaveId);
                                            cmn.RemoveMenuId(fst.SubMenuSaveId);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                ContextMenuHandler cnmn;
                // Second pass: removes the top-level menus, which are held by the first curve of
                // each diagram.
                foreach (KeyValuePair<long, SignalTable> element in signalList)
                {
                    if (element.Value.ChartInTable == findTable.Value.ChartInTable & element.Value.DiagramInChart >= findTable.Value.DiagramInChart)
                    {
                        pTSSignal = element.Value.Signal;

                        pTSDiagram = element.Value.Diagram;

                        cnmn = element.Value.ContextMenu;
                        if (null != cnmn)
                        {
                            if (1 == element.Value.CurveInDiagram)
                            {
                                if (findTable.Value.CurveType == eChannelDataType.Analog ||
                                    findTable.Value.CurveType == eChannelDataType.Digital)
                                {
                                    pTSDiagram.DeleteContextMenuStrings(element.Value.MenuShowCursorId);
                                    cnmn.RemoveMenuId(element.Value.MenuShowCursorId);

                                    pTSDiagram.DeleteContextMenuStrings(element.Value.MenuMeasureLineId);
                                    cnmn.RemoveMenuId(element.Value.MenuMeasureLineId);

                                    if (element.Value.MeasurementClass != eChannelDataClass.CLASS_C)
                                    {
                                        pTSDiagram.DeleteContextMenuStrings(element.Value.MenuAverageId);
                                        cnmn.RemoveMenuId(element.Value.MenuAverageId);
                                    }
                                }

                                pTSDiagram.DeleteContextMenuStrings(element.Value.MenuLimitId);
                                cnmn.RemoveMenuId(element.Value.MenuLimitId);
                            }

                            if (element.Value.MeasurementClass == eChannelDataClass.CLASS_C)
                            {
                                foreach (FormulaSignalTable fst in this.formulaSignalList)
                                {
                                    if (pTSSignal == fst.Signal.Signal)
                                    {
                                        // Zero ids are skipped, as zero stands for a menu that was
                                        // never created.
                                        if (fst.MenuEditId != 0)
                                        {
                                            pTSDiagram.DeleteContextMenuStrings(fst.MenuEditId);
                                            cnmn.RemoveMenuId(fst.MenuEditId);
                                        }
                                        if (fst.MenuSaveId != 0)
                                        {
                                            pTSDiagram.DeleteContextMenuStrings(fst.MenuSaveId);
                                            cnmn.RemoveMenuId(fst.MenuSaveId);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Delete diagram after deleting all curves in the diagram
                ctSupChartX.NumDiagrams = (short)(findTable.Value.DiagramInChart - 1);
                // NumDiagrams keeps only the diagrams before the deleted one; example:
                // DiagramInChart 3 leaves 2. A chart with a single diagram, per _diagCount, is
                // disposed as a whole.
                if (1 == (int)_diagCount[findTable.Value.ChartInTable - 1] && !ctSupChartX.IsDisposed)
                {
                    try
                    {
                        ctSupChartX.Dispose();
                        ctSupChartX = null;
                        // Entries of this row lose their Chart reference, so they no longer point
                        // to the disposed control.
                        foreach (KeyValuePair<long, SignalTable> element in signalList)
                        {
                            if (element.Value != null && element.Value.Chart != null && element.Value.Row == row)
                            {
                                element.Value.Chart = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Trace.Assert(false, ...) always reports the failure; the exception
                        // thrown then carries the original message and the original's inner
                        // exception.
                        Trace.Assert(false, ex.Message, "CTS Chart object dispose not successful");
                        throw new Exception(ex.Message, ex.InnerException);
                    }
                }
            }
        }

        /// <summary>
        /// Removes elements from signallist
        /// </summary>
        /// <param name="row">The current row in the TableLayoutPanel</param>
        void RemoveElementsFromSignalList(int row)
        {
            // Used to copy Y axis settings of removed curves into yAxisList.
            Views.AxisDialogView.YAxisSettingHandler aseh = new Views.AxisDialogView.YAxisSettingHandler();      // Auxiliary object to copy signal in yAxislist

            int chart = 0;
            int diag = 0;
            // Find element in signallist and remove the found element
            this.searchRow = row;
            // The row must have an entry, since findSignal.Value is read directly; chart and diag
            // record its position before removal.
            KeyValuePair<long, SignalTable> findSignal = signalList.Find(this.FindRow);
            chart = findSignal.Value.ChartInTable;
            diag = findSignal.Value.DiagramInChart;
            // Iterating the separate FindAll result lets entries be removed from signalList inside
            // the loop.
            List<KeyValuePair<long, SignalTable>> findSTlist = 
               new List<KeyValuePair<long, SignalTable>>(
                   this.signalList.FindAll(this.FindRow));
            foreach (KeyValuePair<long, SignalTable> table in findSTlist)
            {
                if (eChannelDataType.Analog == table.Value.CurveType || eChannelDataType.Digital == table.Value.CurveType)
                {
                    // Y axis settings are saved only for analog or digital curves with a key above
                    // -1 that are not class C.
                    if (-1 < table.Key && eChannelDataClass.CLASS_C != table.Value.MeasurementClass)
                    {
                        aseh.WriteDataToYAxisList(yAxisList, table);
                    }
                }
                signalList.Remove(table);
            #region  Set the row of all elements of the signallist equal to row of tableLayoutPanel (_chartTablePanel)
            }
            // Renumbers the remaining entries: rows below move up by one, later diagrams of the
            // same chart drop by one.
            foreach (KeyValuePair<long, SignalTable> table in signalList)
            {
                if (table.Value.Row > row)
                {
                    table.Value.Row -= 1;
                }
                if (table.Value.ChartInTable == chart && diag < table.Value.DiagramInChart)
                {
                    table.Value.DiagramInChart -= 1;
                }
                // Reads _diagCount before it is changed below; a chart that had one diagram
                // vanishes, so later charts drop by one.
                if (1 == (int)_diagCount[chart - 1] && table.Value.ChartInTable > chart)
                {
                    table.Value.ChartInTable -= 1;    // Check if chart is the higest of all charts
                }
            }

            #region remove diagram number and chart number of _diagCount and _chartCount
            // Example: _diagCount [2, 1, 3] with chart 2 removed becomes [2, 3] and _chartCount
            // drops by one; with chart 3 it would become [2, 1, 2].
            if (1 == (int)_diagCount[chart - 1])
            {
                this._diagCount.RemoveAt(chart - 1);
                this._chartCount -= 1;
            }
            else
            {
                this._diagCount[chart - 1] = (int)this._diagCount[chart - 1] - 1;
            }
            #endregion
            #endregion

            // _curveCount is indexed by table row, so its entry for the removed row goes as well.
            this._curveCount.RemoveAt(row);
        }

        /// <summary>
        /// Removes elements from signallist
        /// </summary>
        /// <param name="row">The current row in the TableLayoutPanel</param>
        /// <param name="measId">The measurement id of the measurement to remove</param>
        void RemoveElementsFromSignalList(int row, long measId)
        {
            Views.AxisDialogView.YAxisSettingHandler aseh = new Views.AxisDialogView.YAxisSettingHandler();      // Auxiliary object to copy signal in yAxislist

            int chart = 0;
            int diag = 0;
            // Find element in signallist and remove the found element
            this.searchRow = row;
            // The row must have an entry, as in the other overload.
            KeyValuePair<long, SignalTable> findSignal = signalList.Find(this.FindRow);
            chart = findSignal.Value.ChartInTable;
            diag = findSignal.Value.DiagramInChart;
            List<KeyValuePair<long, SignalTable>> findSTlist = 
               new List<KeyValuePair<long, SignalTable>>(
                    this.signalList.FindAll(this.FindRow));
            foreach (KeyValuePair<long, SignalTable> sigt in findSTlist)
            {
                // Only the first entry with this key is removed.
                if (measId == sigt.Key)
                {
                    if ((eChannelDataType.Analog == sigt.Value.CurveType | eChannelDataType.Digital == sigt.Value.CurveType) && -1 < sigt.Key && eChannelDataClass.CLASS_C != sigt.Value.MeasurementClass)
                    {
                        aseh.WriteDataToYAxisList(yAxisList, sigt);
                    }
                    signalList.Remove(sigt);
                    break;
                }
            }

            #region  Set the row of the elements of the signallist equal to row of tableLayoutPanel (_chartTablePanel)
            foreach (KeyValuePair<long, SignalTable> sigt in signalList)
            {
                // Renumbering happens only when _curveCount[row] is 1; this overload changes
                // neither that count nor _diagCount or _chartCount.
                if (1 == (int)_curveCount[row])
                {
                    #region set row of elements in signallist
                    if (sigt.Value.Row > row)
                    {
                        sigt.Value.Row -= 1;
                    }
                    if (sigt.Value.ChartInTable == chart && diag < sigt.Value.DiagramInChart)
                    {
                        sigt.Value.DiagramInChart -= 1;
                    }
                    #endregion
                }

                #region set number of chart in signallist
                // Later charts move down by one only when the chart had a single diagram and the
                // row a single curve.
                if (1 == (int)_diagCount[chart - 1] & 1 == (int)_curveCount[row])
                {
                    if (sigt.Value.ChartInTable > chart)
                    {
                        sigt.Value.ChartInTable -= 1;    // Check if chart is the higest of all charts
                    }
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Removes elements from chartlist and reorders the rows of the elements of chartlist
        /// </summary>
        /// <param name="row">The row of the element to remove</param>
        /// <param name="removeChart">True if the element of chartlist shuld be removed</param>
        void RemoveElementsFromChartList(int row, bool removeChart)
        {
            if (removeChart)
            {
                foreach (ChartTable element in chartList)
                {
                    if (row == element.Row)
                    {
                        element.Chart = null;
                        // The loop stops right after the removal, so it does not go on over the
                        // changed list.
                        chartList.Remove(element);
                        break;
                    }
                }
            }
            // Runs even when removeChart is false. Example: rows 0, 1, 2, 3 with row 1 removed
            // become 0, 1, 2.
            foreach (ChartTable element in chartList)
            {
                if (row < element.Row)
                {
                    element.Row -= 1;
                }
            }
        }
        #endregion
    }
}
