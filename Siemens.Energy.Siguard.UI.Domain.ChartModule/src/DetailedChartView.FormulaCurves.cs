/*
 * Runs the formula entry panel of the detailed chart view. The OK handler checks every parameter
 * text box against its declared parameter type. On success it either rebuilds an existing formula
 * curve or only renames it, while Cancel just strips the entry controls. A rebuild goes through
 * setFormulaCurve, which asks two callbacks for the formula's function data and a channel id,
 * builds a list view item and hands it to addCurve or modifyCurve. addFormulaDiagram stacks one
 * more diagram, with its own toolbar, into a chart cell. Lookups in signalList use the FindRow and
 * FindKey predicates, and searchRow or searchKey is assigned right before each search, so those
 * fields act as shared state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.Utility;

using Siemens.Energy.Siguard.UI.Domain.ChartModule.Properties;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
  #region Class  DetailedChartView
  public partial class DetailedChartView : UserControl, IDetailedChartView
  {
    /// <summary>
    /// Called when the user clicks the okButton.
    /// In this function it is checked if all labels are filled out.
    /// If that is true then a new formula Measurement is inserted,
    /// if all labels are ok.
    /// If there is a label missing or label text
    /// contains the whole prompt text
    /// an error message is shown and the process is canceled.
    /// </summary>
    /// <param name="sender">ButtonObject</param>
    /// <param name="e">EventArgs</param>
    private void okButton_Click(object sender, EventArgs e)
    {
      // The button sits directly on the formula panel, so its parent is taken as that panel. Every
      // text box on it is checked in one pass, so all invalid boxes are marked at once instead of
      // stopping at the first.
      Button button = (Button)sender;
      Panel pan = (Panel)button.Parent;
      FormulaLabelTagData fl = new FormulaLabelTagData();

      bool formConsistent = true;
      foreach (Control control in pan.Controls)
      {
        if (control is TextBox)
        {
          TextBox textBox = (TextBox)control;
          // Each text box Name must parse as an integer under m_CultureInfo, or Convert throws a
          // FormatException. Names above zero mark parameter boxes, zero marks the formula name
          // box, and negative names are skipped.
          if (0 < Convert.ToInt32(textBox.Name, m_CultureInfo))
          {
            // The Tag of a parameter box holds its FormulaLabelTagData, whose ParameterType
            // selects which check below applies.
            fl = (FormulaLabelTagData)textBox.Tag;    
            if (fl.ParameterType == ParamTypeEnum.MEASUREMENT_ID)
            {              
              // Once the formula counts as finished, the Leave handler is detached so leaving the
              // box no longer runs formulaTextBox_Leave. Otherwise the form is marked inconsistent
              // and nothing is saved.
              if(IsFormulaFinished(pan))
              {
                textBox.Leave -= new EventHandler(formulaTextBox_Leave);
              }
              else
              {
                formConsistent = false;
              }
            }

            else if (fl.ParameterType == ParamTypeEnum.DIGITAL_CONSTANT)
            {
              // A digital constant accepts only the exact texts "0" and "1". For example "1.0" or
              // " 1" fail, and the box is reset to its prompt.
              if ("0" == textBox.Text || "1" == textBox.Text)
              {
                fl.ParameterType = ParamTypeEnum.DIGITAL_CONSTANT;
                // A constant refers to no measurement, so the measurement and unit ids are cleared
                // and the data is stored back in the Tag.
                fl.MeasurementId = 0;
                fl.UnitId = 0;
                textBox.Tag = fl;

                if(IsFormulaFinished(pan))
                {
                  textBox.Leave -= new EventHandler(formulaTextBox_Leave);
                }
                else
                {
                  formConsistent = false;
                }
              }
              else
              { 
                formConsistent = false;
                // Invalid input is replaced by an italic prompt. Boxes that allow drops add that a
                // measurement can also be dragged in.
                textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                if (true == textBox.AllowDrop)
                {
                  textBox.Text = "Enter value or drag & drop measurement";
                }
                else
                {
                  textBox.Text = "Enter value"; 
                }
              }             
            }
            else if (fl.ParameterType == ParamTypeEnum.ANALOG_CONSTANT)
            {
              // Analog constants are accepted when IsTextRegular approves the text, and then get
              // the same handling as digital constants.
              if (IsTextRegular(textBox.Text))
              {
                fl.ParameterType = ParamTypeEnum.ANALOG_CONSTANT;
                fl.MeasurementId = 0;
                fl.UnitId = 0;
                textBox.Tag = fl;

                if(IsFormulaFinished(pan))
                {
                  textBox.Leave -= new EventHandler(formulaTextBox_Leave);
                }
                else
                {
                  formConsistent = false;
                }
              }
              else
              {
                formConsistent = false;
                textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                if (true == textBox.AllowDrop)
                {
                  textBox.Text = "Enter value or drag & drop measurement";
                }
                else
                {
                  textBox.Text = "Enter value";
                }
              }
            }
            else if (fl.ParameterType == ParamTypeEnum.FACTOR)
            {
              // Factors are checked exactly like analog constants.
              if (IsTextRegular(textBox.Text))
              {
                fl.ParameterType = ParamTypeEnum.FACTOR;
                fl.MeasurementId = 0;
                fl.UnitId = 0;
                textBox.Tag = fl;

                if(IsFormulaFinished(pan))
                {
                  textBox.Leave -= new EventHandler(formulaTextBox_Leave);
                }
                else
                {
                  formConsistent = false;
                }
              }
              else
              {
                formConsistent = false;
                textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                if (true == textBox.AllowDrop)
                {
                  textBox.Text = "Enter value or drag & drop measurement";
                }
                else
                {
                  textBox.Text = "Enter value";
                }
              }
            }
          }        
          else if (Convert.ToInt32(textBox.Name, m_CultureInfo) == 0)
          {
            // The name box only needs some text. An empty name is replaced by the m_PromptName
            // prompt in italics.
            if (textBox.Text.Length != 0)
            {
              if (IsFormulaFinished(pan))
              {
                textBox.Leave -= new EventHandler(formulaTextBox_Leave);
              }
              else
              {
                formConsistent = false;
              }
            }
            else
            {
              formConsistent = false;
              textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
              textBox.Text = m_PromptName;
            }
          }
        }
      }

      // Units are checked only after every box has passed. A unit mismatch shows an error and
      // leaves the panel open for correction.
      if (formConsistent)
      {
        if (IsFormulaParamUnitAllowed(pan))
        {
          // The button Tag carries the formula signal being edited. A null Tag leads only to
          // removal of the entry controls.
          FormulaSignalTable fs = (FormulaSignalTable)button.Tag;
          if (fs != null)
          {
            // FinishFormulaModify removes the entry controls on every one of its paths, whether it
            // rebuilds, renames or changes nothing.
            FinishFormulaModify(fs, pan);
          }
          else
          {
            removeFormulaUserControls(pan);
          }         
        }
        else
        {
          String outMessage = "This combination of measurement types is not allowed.\nPlease select measurements with matching units!";
          sendErrorMessage(outMessage);
        }
      }
    }

    /// <summary>
    /// Closes all user controls, e.g textbox, labels or buttons of the given panels.
    /// Changes also Tag of calculation panel so that no actions of the formula panel are executed anymore
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cancelButton_Click(object sender, EventArgs e)
    {
      // Cancelling discards the entered values without touching any curve.
      // removeFormulaUserControls also maps the panel Name from its formula variant back to the
      // plain chart type.
      Button button = (Button)sender;
      Panel pan = (Panel)button.Parent;
      removeFormulaUserControls(pan);      
    }

    #region Private Methods
    /// <summary>
    /// This function modifies a formula signal if 
    /// parameters have changed. Otherwise only a new formula name is given.
    /// </summary>
    /// <param name="fs">FormulaSignalTable</param>
    /// <param name="pan">Panel of formula diagram</param>
    private void FinishFormulaModify(FormulaSignalTable fs, Panel pan)
    {
      // Changed parameters mean the curve is rebuilt from scratch. The old formula's subscriptions
      // and signal-list entry are dropped before setFormulaCurve runs, and setFormulaCurve then
      // searches that same list by row and by channel id.
      if (FormulaParamChanged(pan, fs))
      {
        //unsubscribe measurements of formula
        UnsubscribeMeasurements(fs.Signal.Row, fs.FormulaMeasurementId);

        //remove only formula measurement from signalList
        RemoveElementsFromSignalList(fs.Signal.Row, fs.FormulaMeasurementId);

        //self implemented copy constructor
        FormulaSignalTable newFs = setFormulaSignal(pan, fs);

        //measurement for formula is calculated and curve is set
        KeyValuePair<long, SignalTable> sigtab = setFormulaCurve(pan, newFs, true);
        // A null Value is the default pair setFormulaCurve returns when the function data, a
        // positive channel id or the chart row could not be obtained. In that case only the entry
        // controls are removed, and the earlier unsubscribe and removal stay in effect.
        if (sigtab.Value != null)
        {
          // The rebuilt signal reuses the old context menu and its item ids, so the menu entries
          // keep addressing the same menu items.
          sigtab.Value.ContextMenu = fs.Signal.ContextMenu;

          //keep the context menu stuff of the old signal
          sigtab.Value.MenuShowCursorId = fs.Signal.MenuShowCursorId;
          sigtab.Value.MenuMeasureLineId = fs.Signal.MenuMeasureLineId;
          sigtab.Value.MenuLimitId = fs.Signal.MenuLimitId;
          sigtab.Value.SubMenuMeasureLineId = fs.Signal.SubMenuMeasureLineId;
          sigtab.Value.SubMenuLimitId = fs.Signal.SubMenuLimitId;

          // newFs takes over the new channel id and signal before it is passed to
          // modifyContextMenuEntry.
          newFs.FormulaMeasurementId = sigtab.Key;
          newFs.Signal = sigtab.Value;
          modifyContextMenuEntry(newFs);       
        }
        else
        {
          removeFormulaUserControls(pan);
        }
      }
      else
      {
        // With unchanged parameters no recalculation is requested. Only a differing name is
        // written to the formula record and to the chart signal, and the chart is then refreshed
        // to show it.
        if (FormulaName(pan) != fs.MeasurementName)
        {
          fs.MeasurementName = FormulaName(pan);
          fs.Signal.Signal.Name = fs.MeasurementName;
          modifyContextMenuEntry(fs);
          removeFormulaUserControls(pan); 
          fs.Signal.Chart.Refresh();
        }
        else
        {
          removeFormulaUserControls(pan); 
        }
      }
    }

    #region Methods for Diagram Creation
    /// <summary>
    /// Set a formula diagram to one selected cell (row and column) of the tableLayout.
    /// chart creator is called locally. For more details please have a look
    /// at the chart creator function.
    /// </summary>
    /// <param name="item"></param>
    /// <param name="row"></param>
    /// <param name="pan"></param>
    /// <param name="chartrow"> in which the diagram panel resides</param>
    private void addFormulaDiagram(ListViewItem item, Int32 row, Panel pan, int chartrow)
    {
      AxCTSCHARTLib_v02_01.AxCTSChart axChartCtrl = null;
      searchRow = chartrow;  //# set row index for searching in Chart Table
      int chartInTable = 0; //# needed for scrollbar function 
      // The chart already in chartrow supplies the chart control, its position in the table and
      // the diagram counter slot. Later lines use sigTable.Value without a check, so an entry for
      // chartrow must exist.
      KeyValuePair<long, SignalTable> sigTable = signalList.Find(FindRow);
      if (sigTable.Value != null)
      {
        axChartCtrl = sigTable.Value.Chart; //get chart
        chartInTable = sigTable.Value.ChartInTable; //# get position of chart in table
        //# Increment number of charts to be shown in each tableLayout panel 
        _diagCount[sigTable.Value.ChartInTable - 1] = Convert.ToInt32(_diagCount[sigTable.Value.ChartInTable - 1], m_CultureInfo) + 1;
      }

      // _diagCount keeps, per chart position (slot ChartInTable - 1), the number of stacked
      // diagrams. After the increment above, it equals the number of the diagram being added.
      freeDiagramRow(row);

      _detailedChartTableLayoutPanel.RowStyles[chartrow].Height = _rowHeight;

      // The chart panel spans as many table rows as it holds diagrams. For example, a count raised
      // from 2 to 3 makes the panel span 3 rows of _rowHeight each.
      _detailedChartTableLayoutPanel.SetRowSpan(pan, (int)_diagCount[sigTable.Value.ChartInTable - 1]);

      ToolStripButton closeButton = new ToolStripButton();

      closeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      closeButton.Image = Resources.WindowClose_br;
      closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      closeButton.Margin = new Padding(2, 3, 1, 3);
      closeButton.Padding = new Padding(2, 2, 2, 2);
      closeButton.Name = "closeDiagramButton";
      closeButton.Size = new System.Drawing.Size(23, 22);
      closeButton.Text = "closeDiagram";      
      closeButton.ToolTipText = "Close diagram";
      // Each toolbar button, and the toolbar panel, stores the diagram number as Tag.
      // setFormulaCurve later matches the panel Tag against DiagramInChart to find the toolbar of
      // the diagram that received a curve.
      closeButton.Tag = _diagCount[sigTable.Value.ChartInTable-1];
      closeButton.Click += new EventHandler(closeButton_Click);

      ToolStripButton adaptAxisButton = new ToolStripButton();
      adaptAxisButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      adaptAxisButton.Image = Resources.MinimizeScale;
      adaptAxisButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      adaptAxisButton.Margin = new Padding(2, 3, 1, 3);
      adaptAxisButton.Padding = new Padding(2, 2, 2, 2);
      adaptAxisButton.Name = "adaptAxisButton";
      adaptAxisButton.Size = new System.Drawing.Size(23, 22);
      adaptAxisButton.Text = "adaptAxis";
      adaptAxisButton.ToolTipText = "Adapt axis to signals";
      adaptAxisButton.Tag = _diagCount[sigTable.Value.ChartInTable - 1];
      adaptAxisButton.Click += new EventHandler(adaptAxisButton_Click);

      ToolStripButton set_axis = new ToolStripButton();
      set_axis.DisplayStyle = ToolStripItemDisplayStyle.Image;
      set_axis.Image = Resources.AdjustAxis;
      set_axis.ImageTransparentColor = System.Drawing.Color.Magenta;
      set_axis.Margin = new Padding(2, 3, 1, 3);
      set_axis.Padding = new Padding(2, 2, 2, 2);
      set_axis.Name = "setYaxisButton";
      set_axis.Size = new System.Drawing.Size(23, 22);
      set_axis.Text = "setYaxis";
      set_axis.ToolTipText = "Set axis";
      set_axis.Tag = _diagCount[sigTable.Value.ChartInTable - 1];
      set_axis.Click += new EventHandler(setYaxisButton_Click);

      Panel diagramToolBarPanel = new Panel();
      pan.Controls.Add(diagramToolBarPanel);

      // The toolbar sits in the top right corner of the newest diagram. With a count of 3 it is
      // placed 84 pixels from the right edge at y = 2 * _rowHeight, the top of the third stacked
      // diagram.
      diagramToolBarPanel.Location = new System.Drawing.Point(pan.Width - 84, (_rowHeight * ((int)_diagCount[sigTable.Value.ChartInTable - 1] - 1)));
      diagramToolBarPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      diagramToolBarPanel.Name = "diagramToolBarPanel";
      diagramToolBarPanel.Size = new System.Drawing.Size(84, 28);
      diagramToolBarPanel.BorderStyle = BorderStyle.None;
      diagramToolBarPanel.Tag = _diagCount[sigTable.Value.ChartInTable - 1];
      diagramToolBarPanel.BringToFront();
      diagramToolBarPanel.Visible = true; 

      ToolStrip diagramToolBar = new ToolStrip();
      diagramToolBarPanel.Controls.Add(diagramToolBar);

      // Right-to-left layout puts the close button at the far right, followed by the adapt and
      // set-axis buttons.
      diagramToolBar.RightToLeft = RightToLeft.Yes;
      diagramToolBar.BackColor = SystemColors.AppWorkspace;
      diagramToolBar.BackgroundImageLayout = ImageLayout.Center;
      diagramToolBar.Dock = DockStyle.Fill;
      diagramToolBar.GripStyle = ToolStripGripStyle.Hidden;
      diagramToolBar.Items.AddRange(new ToolStripItem[] { closeButton, adaptAxisButton, set_axis });
      diagramToolBar.Name = "diagramToolBar";
      diagramToolBar.RenderMode = ToolStripRenderMode.Professional;
      diagramToolBar.TabIndex = 1;
      diagramToolBar.Text = "";
      diagramToolBar.MouseEnter  += new EventHandler(diagramToolBar_MouseEnter);

      // The axis buttons stay hidden and disabled until a curve is added, when setFormulaCurve
      // shows them for line and phasor panels.
      adaptAxisButton.Enabled = adaptAxisButton.Visible = false;
      set_axis.Enabled = set_axis.Visible = false;
      int numberOfRows = (int)_diagCount[sigTable.Value.ChartInTable - 1];

      initializeAnalogDiagram(item, row, axChartCtrl, chartInTable, numberOfRows);

      // The control in the first column of the last table row is scrolled into view when it is a
      // panel, so the enlarged table shows its bottom.
      Control ctrl = _detailedChartTableLayoutPanel.GetControlFromPosition(0, (_detailedChartTableLayoutPanel.RowCount - 1));
      if (ctrl is Panel)
      {
        _detailedChartTableLayoutPanel.ScrollControlIntoView(ctrl);
      }

    }
    /// <summary>
    /// Removes user controls.
    /// That means: OkButton, cancelButton and all Texboxes and Labels.
    /// </summary>
    /// <param name="pan">formula panel</param>

    private void removeFormulaUserControls(Panel pan)
    {   
      //remove all user controls
      bool removed = false;
      // Removing from pan.Controls inside foreach would invalidate the enumerator. So each pass
      // removes one Label, TextBox or Button, breaks out and starts a new pass. removed is reset
      // for every visited control, so a pass over a non-empty panel that finds nothing to remove
      // ends the loop. Other controls, such as the chart and the toolbar panel, stay.
      do
      {
        foreach(Control ctrl in pan.Controls)
        {
          removed = false;
          if(ctrl is Label || ctrl is TextBox || ctrl is Button)
          {
            pan.Controls.Remove(ctrl);
            removed = true;
            break;
          }
        }
      }
      while(true == removed);

      // The formula variant of the panel Name is mapped back to the plain chart type, and any
      // other name becomes LineChart. setFormulaCurve compares pan.Name with LineChart and
      // PhasorChart right after calling this method, so the renaming must come first.
      if (ChartPanelType.FormulaLineChart.ToString() == pan.Name)
      {
        pan.Name = ChartPanelType.LineChart.ToString(); 
      }
      else if (ChartPanelType.FormulaPhasorChart.ToString() == pan.Name)
      {
        pan.Name = ChartPanelType.PhasorChart.ToString();  
      }
      else
      {
        pan.Name = ChartPanelType.LineChart.ToString(); 
      }
    }


    /// <summary>
    /// Before Diagram is created a cssl data request is made.
    /// If Calculation is possible diagram is created and KeyValuePair is returned,
    /// otherwise default KeyValuePair is returned.
    /// </summary>
    /// <param name="pan">panel in which formula textboxes are located</param>
    /// <param name="fs">formula signal table of the formula measurement</param>
    /// <param name="modify">true if an existing formula curve is modified</param>
    /// <returns>KeyValuePair of signal list</returns>
    private KeyValuePair<long, SignalTable> setFormulaCurve(Panel pan, FormulaSignalTable fs, bool modify)
    {
      // The four strings become the list view item's columns: formula name, result type, unit and
      // an empty last column.
      string[] items = new string[4];
      items[0] = fs.MeasurementName;

      //request cal id from eCalCalc Module
      IxFunctionData aIxOutFunctionData = _formulaDataCallback.Invoke(fs.FuncId);

      // Without function data nothing more is requested, and the default pair with a null Value is
      // returned.
      if (aIxOutFunctionData != null)
      {
        //request calid from DPProvider for formula fs
        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
        // The wait cursor is shown only for the call to _formulaMeasurementDataCallback; if that call throws, the cursor is
        // not reset.
        long calId = _formulaMeasurementDataCallback.Invoke(fs);
        System.Windows.Forms.Cursor.Current = Cursors.Default;

        // Only a positive channel id is usable; zero and negative ids go to the error branch
        // below.
        if(0 < calId)
        {
          //calid is valid 
          items[1] = aIxOutFunctionData.TypeInfos[0].Type.ToString();

          //special handling for shift phase function
          if ("?" != aIxOutFunctionData.TypeInfos[0].Unit)
          {
            items[2] = aIxOutFunctionData.TypeInfos[0].Unit;
          }
          else
          {
            items[2] = fs.UnitName;
          }
          items[3] = "";


          ListViewItem item = new ListViewItem(items);
          // The tag pairs the channel id with the formula's unit id. LoadedFromFavorites is set
          // false here, so the favorites branch further down never raises numOfItems above 1 on
          // this path.
          item.Tag = new ListViewItemTagData(calId, fs.UnitId);
          ListViewItemTagData fdlTag = (ListViewItemTagData)item.Tag;
          fdlTag.LoadedFromFavorites = false;
          fdlTag.FavMeasIdCount = 1;
          item.Name = eChannelDataClass.CLASS_C.ToString();


          // The entry controls are removed and the panel name reset before the name checks below,
          // which expect the plain chart type.
          removeFormulaUserControls(pan);

          //get the row out of the panel
          int row = _detailedChartTableLayoutPanel.GetRow(pan); 

          searchRow = row; //# set row index for searching in Chart Table
          KeyValuePair<long, SignalTable> sigTable = signalList.Find(FindRow);
          if (sigTable.Value != null)
          {
            // pan.Tag holds an integer offset that is added to the panel's table row. For example,
            // a panel at row 4 with Tag 2 makes the curve target row 6.
            int adder = Convert.ToInt32(pan.Tag, m_CultureInfo);

            if (modify)
            {
              //numOfItems = 1 because no frequency diagram can be created
              //with this function yet. Only needed if shift into favorites is enabled
              int numOfItems = 1;
              // Modification replaces the curve in place at the signal's existing CurveInDiagram
              // slot instead of adding a new one.
              modifyCurve(item, row+adder, (short)fs.Signal.CurveInDiagram, numOfItems);
            }
            else
            {
              //normally numOfItems is always 1 (for formula diagram),
              //but if fav diagram ic called this is needed
              int numOfItems = 1;
              if (fdlTag.LoadedFromFavorites)
              {
                numOfItems = fdlTag.FavMeasIdCount;
              }

              addCurve(item, row + adder, numOfItems);
            }
            
            searchKey = calId; //# set calID value for searching in Chart Table
            // The last list entry with the new channel id is taken as the created or modified
            // signal and becomes the return value.
            KeyValuePair<long, SignalTable> lastSignal = signalList.FindLast(FindKey);

              bool autoAdapt = false;
              if (ChartPanelType.LineChart.ToString() == pan.Name)
              {
                searchRow = row+adder; //set row for next selection

                // First time visible YAxis
                List<KeyValuePair<long, SignalTable>> analogDiagramList = signalList.FindAll(FindRow);

                // The adapt button is enabled when at least one entry on the row with a key above
                // -1 has its Y axis set to MAXIMIZED or MAXIMIZED_ALIGNED; entries keyed -1 are
                // ignored.
                foreach (KeyValuePair<long, SignalTable> st in analogDiagramList)
                {
                  if (-1 < st.Key)
                  {
                    if(!autoAdapt)
                    {
                      if (YAxisSettingsEnum.MAXIMIZED == st.Value.YAxisSetting || 
                        YAxisSettingsEnum.MAXIMIZED_ALIGNED == st.Value.YAxisSetting)
                      {
                        autoAdapt = true;
                      }
                    }
                  }
                }

                foreach(Control toolbarCtrl in pan.Controls)
                {
                  if("diagramToolBarPanel" == toolbarCtrl.Name)
                  {
                    // The first entry found for the row decides which toolbar is updated: only the
                    // toolbar panel whose Tag equals its DiagramInChart gets its buttons shown.
                    // When such a panel exists, the list must not be empty, or indexing [0]
                    // throws.
                    KeyValuePair<long, SignalTable> fatherSignal = analogDiagramList[0];
                    if(fatherSignal.Value.DiagramInChart == (Int32)toolbarCtrl.Tag)
                    {
                      Panel toolBarPanel = (Panel)toolbarCtrl;
                      ToolStrip toolBar = (ToolStrip)toolBarPanel.Controls[0];
                      ToolStripButton vAxisButton = (ToolStripButton)toolBar.Items["setYaxisButton"];
                      ToolStripButton adaptAxisButton = (ToolStripButton)toolBar.Items["adaptAxisButton"];
                      vAxisButton.Visible = vAxisButton.Enabled = true;
                      adaptAxisButton.Visible = true;
                      adaptAxisButton.Enabled = autoAdapt;
                      break;
                    }
                  }
                }
              }
              else if (ChartPanelType.PhasorChart.ToString() == pan.Name)
              {
                searchRow = row+adder; //set row for next selection

                List<KeyValuePair<long, SignalTable>> phasorDiagramList = signalList.FindAll(FindRow);

                // Phasor panels get no set-axis action here; only the adapt button is shown and
                // enabled.
                foreach (Control toolbarCtrl in pan.Controls)
                {
                  if ("diagramToolBarPanel" == toolbarCtrl.Name)
                  {
                    KeyValuePair<long, SignalTable> fatherSignal = phasorDiagramList[0];
                    if (fatherSignal.Value.DiagramInChart == (Int32)toolbarCtrl.Tag)
                    {
                      Panel toolBarPanel = (Panel)toolbarCtrl;
                      ToolStrip toolBar = (ToolStrip)toolBarPanel.Controls[0];
                      ToolStripButton adaptAxisButton = (ToolStripButton)toolBar.Items["adaptAxisButton"];
                      adaptAxisButton.Visible = adaptAxisButton.Enabled = true;
                      break;
                    }
                  }
                }
              }
            return lastSignal;
          }
        }//# end if (CalID > 0)
        else
        {
          string s;
          // Zero and -1 are reported as a connection problem, and any other non-positive id, such
          // as -2, as an ambiguous channel. Both are traced and shown to the user, and the default
          // pair is returned.
          if (-1 == calId || 0 == calId)
          {
            s = "DP Provider returned invalid channel Id " + calId.ToString();
            Trace.WriteLine(s);
            String outMessage = "Calculation of formula not possible.\nPlease check connection to PDP server!";
            sendErrorMessage(outMessage);
          }
          else
          {
            s = "DP Provider returned ambiguous channel Id " + calId.ToString();
            Trace.WriteLine(s);
            String outMessage = "Calculation of formula not possible.\nPlease close chart views or restart application!";
            sendErrorMessage(outMessage);
          }
        }//# end else of if (CalID > 0)
      }//# end if (aIxOutFunctionData != null)
      // Reached whenever no curve was set up, including when no signal exists for the panel's row.
      // FinishFormulaModify tests Value for null to detect this.
      KeyValuePair<long, SignalTable> sigTab = new KeyValuePair<long, SignalTable>();
      return sigTab;
    }

    /// <summary>
    /// Re-initializes an existing curve of the diagram at row in place, moves the diagram toolbar
    /// to fit, and then announces the measurement through AddCurveEvent. The signal at row must
    /// exist, because its CurveType is read for the event outside the null check.
    /// </summary>
    private void modifyCurve(ListViewItem item, int row, Int16 sigIdx, int numOfItems)
    {
      ListViewItemTagData fdlTag = (ListViewItemTagData)item.Tag;

      // Any modified curve makes a report possible, so the report button is enabled first.
      createReportButton.Enabled = true;

      searchRow = row; //# set row index for searching in Chart Table
      KeyValuePair<long, SignalTable> sigTable = signalList.Find(FindRow);
      if (sigTable.Value != null)
      {
        // Phasor curves get phasor re-initialization; digital curves use the analog
        // re-initialization, just like analog ones.
        if (eChannelDataType.Phasor == sigTable.Value.CurveType)
        {
          reinitializePhasorSignal(item, row, sigTable.Value.Chart, sigTable.Value.Diagram, sigIdx);
        }
        else if (eChannelDataType.Analog == sigTable.Value.CurveType)
        {
          reinitializeAnalogSignal(item, row, sigTable.Value.Chart, sigTable.Value.Diagram, sigIdx);
        }
        else if (eChannelDataType.Digital == sigTable.Value.CurveType)
        {
          reinitializeAnalogSignal(item, row, sigTable.Value.Chart, sigTable.Value.Diagram, sigIdx);
        }

        AxCTSCHARTLib_v02_01.AxCTSChart axChartCtrl = sigTable.Value.Chart;
        // The chart control's parent panel serves as the toolbar panel, and the toolbar is
        // repositioned for this chart's current diagram count.
        Panel toolBarPanel = (Panel)axChartCtrl.Parent;
        Int32 numberOfRows = (int)_diagCount[sigTable.Value.ChartInTable - 1];
        setDiagramToolStripLocation(axChartCtrl, toolBarPanel, numberOfRows);
      }

      if (AddCurveEvent != null)
      {
        try
        {
          // Subscribers receive the measurement id from the item tag, numOfItems and the curve
          // type of the signal at row.
          AddCurveEvent(this, new DataEventArgs<MeasRegData>(new MeasRegData(fdlTag.MeasurementId, numOfItems, sigTable.Value.CurveType)));
        }
        catch (Microsoft.Practices.CompositeUI.EventBroker.EventBrokerException ex)
        {
          // Event broker exceptions are traced and reported as a failed assertion but not
          // rethrown, so modifyCurve returns normally.
          SiguardExceptionTraceHelper.TraceEx("AddCurveEvent", ex);
          Trace.Assert(false, ex.Message);
        }
        catch (Microsoft.Practices.CompositeUI.EventBroker.EventTopicException ex)
        {
          SiguardExceptionTraceHelper.TraceEx("AddCurveEvent", ex);
          Trace.Assert(false, ex.Message);
        }
        catch (Exception ex)
        {
          // Any other exception is asserted and rethrown as a new Exception carrying the message
          // and the caught exception's InnerException, rather than the caught exception itself.
          Trace.Assert(false, ex.Message);
          throw new Exception(ex.Message, ex.InnerException);
        }
      }
    }

    #endregion //# Methods for region diagram creation
    #endregion
  }
  #endregion
}
