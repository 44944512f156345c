/*
 * Wires up the formula editor in the detailed chart view, where each formula is a Panel of labels
 * and text boxes that the user fills by typing values or by dragging measurements from a ListView.
 * Each field's Tag carries a FormulaLabelTagData that records whether it holds a measurement or a
 * constant. Italic font marks a field still showing its prompt, and IsFormulaFinished treats any
 * italic child as unfinished. Once every field is filled and the units match, setFormulaSignal and
 * setFormulaCurve build the curve, which is then registered in formulaSignalList and the context
 * menu. The "AfterModify" handlers only re-validate and re-tag fields, without plotting, and
 * createFormulaChart adds a new chart control for a formula panel.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using AxCTSCHARTLib_v02_01;
using CTSCHARTLib_v02_01;

#endregion

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {
        #region Event Handling

        /// <summary>
        /// Handles a measurement dropped onto a formula field. It writes the measurement into that
        /// field's tag, and if that completes the formula with compatible units, it builds and
        /// plots the formula curve.
        /// </summary>
        private void formulaDropBox_DragDrop(object sender, DragEventArgs e)
        {
            //retrieving data
            ListView.SelectedListViewItemCollection items = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));
            // Only the first selected list item is used, even when several items were dragged
            // together.
            ListViewItem item = items[0];
            // The dragged item's Tag must be a ListViewItemTagData, or the cast throws
            // InvalidCastException. It supplies the measurement and unit ids copied below.
            ListViewItemTagData itemTagData = (ListViewItemTagData)item.Tag;

            Label rsltLabel;
            TextBox rsltTextBox;
            System.Windows.Forms.Panel rsltUserControl = new Panel();
            FormulaLabelTagData rsltLabelTagData = new FormulaLabelTagData();


            //check the drop
            if (ChartPanelType.LineChart == GetItemChartType(item) || ChartPanelType.PhasorChart == GetItemChartType(item))
            {
                // The drop target can be either a Label or a TextBox. Both branches do the same
                // work, and each also finds the formula Panel through the target's Parent, which
                // must be a Panel.
                if (sender is Label)
                {
                    rsltLabel = (Label)sender;

                    //the label dropped into
                    rsltLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    rsltLabel.Text = item.SubItems[0].Text;
                    // The field's Tag must already hold a FormulaLabelTagData. It is updated in
                    // place so that its FunctionId and other settings are kept while the parameter
                    // becomes a measurement reference.
                    rsltLabelTagData = (FormulaLabelTagData)rsltLabel.Tag;
                    rsltLabelTagData.ParameterType = ParamTypeEnum.MEASUREMENT_ID;
                    rsltLabelTagData.MeasurementId = itemTagData.MeasurementId;
                    rsltLabelTagData.UnitId = itemTagData.UnitId;
                    rsltLabel.Tag = rsltLabelTagData;

                    //the Panel of the formula
                    rsltUserControl = (Panel)rsltLabel.Parent;
                }
                else if (sender is TextBox)
                {
                    rsltTextBox = (TextBox)sender;
                    rsltTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                    rsltTextBox.Text = item.SubItems[0].Text;
                    rsltLabelTagData = (FormulaLabelTagData)rsltTextBox.Tag;
                    rsltLabelTagData.ParameterType = ParamTypeEnum.MEASUREMENT_ID;
                    rsltLabelTagData.MeasurementId = itemTagData.MeasurementId;
                    rsltLabelTagData.UnitId = itemTagData.UnitId;
                    rsltTextBox.Tag = rsltLabelTagData;
                    rsltUserControl = (Panel)rsltTextBox.Parent;
                }
                // The formula is only evaluated once no field in the panel is still italic. A
                // partial formula just keeps the dropped value and waits for the remaining fields.
                if (IsFormulaFinished(rsltUserControl))
                {
                    // Checks that the units of the measurements in the panel fit together. On
                    // failure nothing is plotted, and the user is told to choose matching units.
                    if (IsFormulaParamUnitAllowed(rsltUserControl))
                    {
                        // setFormulaSignal reads the panel's fields into a new FormulaSignalTable.
                        // setFormulaCurve then computes the curve and returns its measurement id
                        // as Key and its SignalTable as Value.
                        FormulaSignalTable newFormula = setFormulaSignal(rsltUserControl, null);
                        KeyValuePair<Int64, SignalTable> rsltcurve = setFormulaCurve(rsltUserControl, newFormula, false);
                        // A null Value means no curve could be produced. In that case the
                        // formula's controls are removed instead of leaving an unplottable formula
                        // behind.
                        if (rsltcurve.Value != null)
                        {
                            // The id and signal are copied into the formula before the context
                            // menu entry is created and the formula is listed, so both of those
                            // see the finished data.
                            newFormula.FormulaMeasurementId = rsltcurve.Key;
                            newFormula.Signal = rsltcurve.Value;
                            createContextMenuEntry(newFormula);

                            formulaSignalList.Add(newFormula);
                        }
                        else
                        {
                            removeFormulaUserControls(rsltUserControl);
                        }
                    }
                    else
                    {
                        string message = "This combination of measurement types is not allowed.\n" +
                                         "Please select measurements with matching units!";
                        sendErrorMessage(message);
                    }
                }
            }
        }

        /// <summary>
        /// A variant of the drop handler that updates the target field's text, font and tag with
        /// the dropped measurement. It does not check completeness, check units or build a curve.
        /// </summary>
        private void formulaDropBox_DragDropAfterModify(object sender, DragEventArgs e)
        {
            //retrieving data
            ListView.SelectedListViewItemCollection items = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));
            ListViewItem item = items[0];
            ListViewItemTagData itemTagData = (ListViewItemTagData)item.Tag;
            Label rsltLabel;
            TextBox rsltTextBox;
            FormulaLabelTagData rsltLabelTagData = new FormulaLabelTagData();

            //check the drop
            if ((ChartPanelType.LineChart == GetItemChartType(item) || ChartPanelType.PhasorChart == GetItemChartType(item)) && sender is Label)
            {
                rsltLabel = (Label)sender;
                rsltLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                rsltLabel.Text = item.SubItems[0].Text;
                rsltLabelTagData = (FormulaLabelTagData)rsltLabel.Tag;
                rsltLabelTagData.ParameterType = ParamTypeEnum.MEASUREMENT_ID;
                rsltLabelTagData.MeasurementId = itemTagData.MeasurementId;
                rsltLabelTagData.UnitId = itemTagData.UnitId;
                rsltLabel.Tag = rsltLabelTagData;
            }
            else if ((ChartPanelType.LineChart == GetItemChartType(item) || ChartPanelType.PhasorChart == GetItemChartType(item)) && sender is TextBox)
            {
                rsltTextBox = (TextBox)sender;
                rsltTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                rsltTextBox.Text = item.SubItems[0].Text;
                rsltLabelTagData = (FormulaLabelTagData)rsltTextBox.Tag;
                rsltLabelTagData.ParameterType = ParamTypeEnum.MEASUREMENT_ID;
                rsltLabelTagData.MeasurementId = itemTagData.MeasurementId;
                rsltLabelTagData.UnitId = itemTagData.UnitId;
                rsltTextBox.Tag = rsltLabelTagData;
            }

        }

        /// <summary>
        /// When a field gains focus, its italic prompt text is cleared so the user types into an
        /// empty, regular-font box.
        /// </summary>
        private void formulaTextBox_Enter(object sender, EventArgs e)
        {
            TextBox rsltTextBox = (TextBox)sender;
            if (rsltTextBox.Font.Italic)
            {
                rsltTextBox.Text = "";
                rsltTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            }

            //format value field is allowed to release the name, because it's only in, when name of formula entered before.
            if (Convert.ToInt32(rsltTextBox.Name, m_CultureInfo) == 0 && rsltTextBox.Text.Length != 0)
            {
                // Releasing the name here lets the Leave handler re-check it with CheckFormulaName
                // without the formula clashing with its own previous name.
                ReleaseFormulaName(rsltTextBox.Text);
            }
        }

        /// <summary>
        /// Validates a field when focus leaves it. Name field 0 and parameter fields above 0 are
        /// handled separately, and when the edit completes a valid formula, the curve is built
        /// exactly as in the drop handler.
        /// </summary>
        private void formulaTextBox_Leave(object sender, EventArgs e)
        {
            // The tag and panel created here are placeholders. Both are replaced from the sender
            // before they are used.
            Panel rsltUserControl = new Panel();
            FormulaLabelTagData rsltLabelTagData = new FormulaLabelTagData();

            //check the drop
            if (sender is TextBox)
            {
                TextBox rsltTextBox = (TextBox)sender;
                rsltUserControl = (Panel)rsltTextBox.Parent;

                //User has set a parameter; only consider valid entries if index in range
                if (Convert.ToInt32(rsltTextBox.Name, m_CultureInfo) > 0)
                {
                    rsltLabelTagData = (FormulaLabelTagData)rsltTextBox.Tag;
                    // _formulaDataCallback maps the function id to its IxFunctionData. If it
                    // returns null, the field is left exactly as the user typed it.
                    IxFunctionData function = _formulaDataCallback(rsltLabelTagData.FunctionId);

                    if (function != null)
                    {
                        bool parameterValid = false;
                        //If the index equals the number of parameters, this is the result parameter -> any value allowed
                        if (Convert.ToInt32(rsltTextBox.Name, m_CultureInfo) == function.TypeInfos.Count)
                        {
                            if (IsTextRegular(rsltTextBox.Text))
                            {
                                // Typed constants clear the measurement and unit ids, so a field
                                // that once held a dropped measurement no longer refers to it.
                                rsltLabelTagData.ParameterType = ParamTypeEnum.FACTOR;
                                rsltLabelTagData.MeasurementId = 0;
                                rsltLabelTagData.UnitId = 0;
                                rsltTextBox.Tag = rsltLabelTagData;
                                parameterValid = true;
                            }

                        }
                        else
                        {
                            // Index lies within parameters, so check for the type of parameter at this position

                            if (function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.DigitalValue ||
                                function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.DigitalOrValue)
                            {
                                // Only accept '0' and '1' as valid input
                                if (("0" == rsltTextBox.Text) || ("1" == rsltTextBox.Text))
                                {
                                    rsltLabelTagData.ParameterType = ParamTypeEnum.DIGITAL_CONSTANT;
                                    rsltLabelTagData.MeasurementId = 0;
                                    rsltLabelTagData.UnitId = 0;
                                    rsltTextBox.Tag = rsltLabelTagData;
                                    parameterValid = true;
                                }

                            }
                            else if (function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.AnalogValue ||
                              function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.AnalogOrValue)
                            {
                                // Any content valid, so just check if it contains not only whitespace
                                if (IsTextRegular(rsltTextBox.Text))
                                {
                                    rsltLabelTagData.ParameterType = ParamTypeEnum.ANALOG_CONSTANT;
                                    rsltLabelTagData.MeasurementId = 0;
                                    rsltLabelTagData.UnitId = 0;
                                    rsltTextBox.Tag = rsltLabelTagData;
                                    parameterValid = true;
                                }
                            }
                            else if (function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.PhasorValue ||
                             function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.PhasorOrValue) //For Phase angle settings
                            {
                                if (IsTextRegular(rsltTextBox.Text))
                                {
                                    rsltLabelTagData.ParameterType = ParamTypeEnum.PHASOR_CONSTANT;
                                    rsltLabelTagData.MeasurementId = 0;
                                    rsltLabelTagData.UnitId = 0;
                                    rsltTextBox.Tag = rsltLabelTagData;
                                    parameterValid = true;
                                }
                            }

                        }

                        //If the current parameter could be set as example, try to plot the formula
                        if (parameterValid)
                        {
                            // A valid field triggers plotting only when the whole panel is
                            // finished and the units match. Otherwise the accepted value simply
                            // stays in the field.
                            if (rsltUserControl != null)
                            {
                                if (IsFormulaFinished(rsltUserControl))
                                {
                                    if (IsFormulaParamUnitAllowed(rsltUserControl))
                                    {
                                        //****************************************************************
                                        // Release the current event re-registration because of the in-
                                        // process update of the textbox ansd attaching the new name of
                                        // the function. That will re-register the 'Leave' event and
                                        // we loose that, thats fore we release upfront.
                                        //****************************************************************
                                        rsltTextBox.Leave -= new EventHandler(formulaTextBox_Leave);

                                        // Same build sequence as in the drop handler: the curve's
                                        // Key and Value go into the formula, which is then added
                                        // to the menu and to formulaSignalList. A null curve
                                        // removes the panel's controls.
                                        FormulaSignalTable newFormula = setFormulaSignal(rsltUserControl, null);
                                        KeyValuePair<Int64, SignalTable> rsltcurve = setFormulaCurve(rsltUserControl, newFormula, false);
                                        if (rsltcurve.Value != null)
                                        {
                                            newFormula.FormulaMeasurementId = rsltcurve.Key;
                                            newFormula.Signal = rsltcurve.Value;
                                            createContextMenuEntry(newFormula);

                                            formulaSignalList.Add(newFormula);
                                        }
                                        else
                                        {
                                            removeFormulaUserControls(rsltUserControl);
                                        }

                                    }
                                    else
                                    {
                                        string message = "This combination of measurement types is not allowed.\n" +
                                                         "Please select measurements with matching units!";
                                        sendErrorMessage(message);
                                    }


                                }
                            }
                        }
                        // ******************************************************************
                        // Current parameter content in textbox is null, so setting initial
                        // text again.
                        // ******************************************************************
                        else
                        {
                            // Restoring the italic prompt marks the field unfinished again, so
                            // IsFormulaFinished blocks evaluation until it is refilled. The prompt
                            // text depends on whether the field accepts dropped measurements.
                            rsltTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, 0);
                            if (rsltTextBox.AllowDrop)
                            {
                                rsltTextBox.Text = "Enter value or drag & drop measurement";
                            }
                            else
                            {
                                rsltTextBox.Text = "Enter value";
                            }
                        }
                    }
                }
                //Function name is entered in position 0
                else if (Convert.ToInt32(rsltTextBox.Name, m_CultureInfo) == 0)
                {
                    if (rsltTextBox.Text.Length != 0 && CheckFormulaName(rsltTextBox.Text) == 0)
                    {

                        // If the parameters were already complete, entering a valid name is the
                        // last step, so the formula is plotted from here.
                        if (IsFormulaFinished(rsltUserControl))
                        {
                            if (IsFormulaParamUnitAllowed(rsltUserControl))
                            {
                                //****************************************************************
                                // Release the current event re-registration because of the in-
                                // process update of the textbox ansd attaching the new name of
                                // the function. That will re-register the 'Leave' event and
                                // we loose that, thats fore we release upfront.
                                //****************************************************************
                                rsltTextBox.Leave -= new EventHandler(formulaTextBox_Leave);

                                FormulaSignalTable newFormula = setFormulaSignal(rsltUserControl, null);
                                KeyValuePair<Int64, SignalTable> rsltcurve = setFormulaCurve(rsltUserControl, newFormula, false);
                                if (rsltcurve.Value != null)
                                {
                                    newFormula.FormulaMeasurementId = rsltcurve.Key;
                                    newFormula.Signal = rsltcurve.Value;
                                    createContextMenuEntry(newFormula);

                                    formulaSignalList.Add(newFormula);
                                }
                                else
                                {
                                    removeFormulaUserControls(rsltUserControl);
                                }


                            }
                            else
                            {
                                string message = "This combination of measurement types is not allowed.\n" +
                                                 "Please select measurements with matching units!";
                                sendErrorMessage(message);
                            }
                        }
                    }
                    else
                    {
                        // An empty or rejected name puts back the italic m_PromptName, which keeps
                        // the panel counted as unfinished.
                        rsltTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, 0);
                        rsltTextBox.Text = m_PromptName;
                    }
                }
            }
        }

        /// <summary>
        /// Re-validates a field after a formula has been modified, using the same rules as
        /// formulaTextBox_Leave. Its only effects are the field's tag, text and font; it never
        /// builds a curve.
        /// </summary>
        private void formulaTextBox_LeaveAfterModify(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox rsltTextBox = (TextBox)sender;
                // As in formulaTextBox_Leave, the Name is a position. Positions above 0 are
                // checked against the function's TypeInfos, and the position equal to
                // TypeInfos.Count is the factor field.
                if (Convert.ToInt32(rsltTextBox.Name, m_CultureInfo) > 0)
                {
                    FormulaLabelTagData rsltLabelTagData = (FormulaLabelTagData)rsltTextBox.Tag;
                    IxFunctionData function = _formulaDataCallback(rsltLabelTagData.FunctionId);
                    if (function != null)
                    {
                        bool parameterValue = false;
                        if (Convert.ToInt32(rsltTextBox.Name, m_CultureInfo) == function.TypeInfos.Count)
                        {
                            if (IsTextRegular(rsltTextBox.Text))
                            {
                                rsltLabelTagData.ParameterType = ParamTypeEnum.FACTOR;
                                rsltLabelTagData.MeasurementId = 0;
                                rsltLabelTagData.UnitId = 0;
                                rsltTextBox.Tag = rsltLabelTagData;
                                parameterValue = true;
                            }
                        }
                        else
                        {
                            if (function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.DigitalValue || function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.DigitalOrValue)
                            {
                                if ("0" == rsltTextBox.Text || "1" == rsltTextBox.Text)
                                {
                                    rsltLabelTagData.ParameterType = ParamTypeEnum.DIGITAL_CONSTANT;
                                    rsltLabelTagData.MeasurementId = 0;
                                    rsltLabelTagData.UnitId = 0;
                                    rsltTextBox.Tag = rsltLabelTagData;
                                    parameterValue = true;
                                }
                            }
                            else if (function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.AnalogValue || function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.AnalogOrValue)
                            {
                                if (IsTextRegular(rsltTextBox.Text))
                                {
                                    rsltLabelTagData.ParameterType = ParamTypeEnum.ANALOG_CONSTANT;
                                    rsltLabelTagData.MeasurementId = 0;
                                    rsltLabelTagData.UnitId = 0;
                                    rsltTextBox.Tag = rsltLabelTagData;
                                    parameterValue = true;
                                }
                            }
                            else if (function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.PhasorValue || function.TypeInfos[Convert.ToInt32(rsltTextBox.Name, m_CultureInfo)].Type == FormulaTypeEnum.PhasorOrValue)//For Phase angle settings
                            {
                                if (IsTextRegular(rsltTextBox.Text))
                                {
                                    rsltLabelTagData.ParameterType = ParamTypeEnum.PHASOR_CONSTANT;
                                    rsltLabelTagData.MeasurementId = 0;
                                    rsltLabelTagData.UnitId = 0;
                                    rsltTextBox.Tag = rsltLabelTagData;
                                    parameterValue = true;
                                }
                            }
                        }
                        // An entry that fails its check is replaced by the italic prompt instead
                        // of being kept.
                        if (!parameterValue)
                        {
                            rsltTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, 0);
                            if (rsltTextBox.AllowDrop)
                            {
                                rsltTextBox.Text = "Enter value or drag & drop measurement";
                            }
                            else
                            {
                                rsltTextBox.Text = "Enter value";
                            }
                        }
                    }

                }
                else if (0 == Convert.ToInt32(rsltTextBox.Name, m_CultureInfo))
                {
                    // For the name field, only the failing case acts here: an empty or rejected
                    // name reverts to m_PromptName, and an accepted name is left as typed.
                    if (rsltTextBox.Text.Length == 0 || CheckFormulaName(rsltTextBox.Text) != 0)
                    {
                        rsltTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, 0);
                        rsltTextBox.Text = m_PromptName;
                    }
                }
            }
        }

        //this is used to navigate to the next tab by just striking enter
        private void formulaTextBox_KeyDown(object sender, KeyPressEventArgs e)
        {
            // A carriage return sends a Tab keystroke, so focus moves on and the field's Leave
            // validation runs. Marking the key handled stops the text box from processing the
            // carriage return itself.
            if ('\r' == e.KeyChar)
            {
                SendKeys.Send("{TAB}");
                e.Handled = true;
            }
        }
        #endregion


        #region Change Formula Chart Helpers
        /// <summary>
        /// Returns false as soon as any child control of the panel uses an italic font, which this
        /// code uses to mark a field still showing its prompt. A panel with no controls counts as
        /// finished.
        /// </summary>
        private bool IsFormulaFinished(Panel p)
        {
            foreach (Control c in p.Controls)
            {
                if (c.Font.Italic)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a chart control to a formula panel, records it in chartList, and chooses the
        /// panel's chart kind and the curve type from the item's data type.
        /// </summary>
        private void createFormulaChart(ListViewItem item, int row, Panel p)
        {
            // _chartCount and _diagCount grow together. The new entry sits at index _chartCount -
            // 1 and starts at 1, so after going from 2 to 3 charts, _diagCount[2] holds 1.
            _chartCount++;

            _diagCount.Add(null);
            _diagCount[_chartCount - 1] = 1;
            AxCTSChart chart = new AxCTSChart();
            // The HandleExists handler is attached before the chart is added to the panel, which
            // is the point at which its handle can be created.
            chart.HandleExists += axCTSChart_HandleExists;

            p.Controls.Add(chart);
            // The ChartTable links the chart, its panel, the source list item and the layout row.
            // CurveType is filled in by the type checks below.
            ChartTable chartTable = new ChartTable { Chart = chart, Panel = p, Items = new List<ListViewItem> { item }, Row = row };

            // Column 2 of the list item holds the data type name. Phasor gets a phasor panel.
            // Digital shares the line panel but keeps the Digital curve type. Anything unknown
            // falls back to Analog.
            if (FormulaTypeEnum.Phasor.ToString() == item.SubItems[2].Text)
            {
                p.Name = ChartPanelType.FormulaPhasorChart.ToString();
                chartTable.CurveType = eChannelDataType.Phasor;
            }
            else if (FormulaTypeEnum.Analog.ToString() == item.SubItems[2].Text)
            {
                p.Name = ChartPanelType.FormulaLineChart.ToString();
                chartTable.CurveType = eChannelDataType.Analog;
            }
            else if (FormulaTypeEnum.Digital.ToString() == item.SubItems[2].Text)
            {
                p.Name = ChartPanelType.FormulaLineChart.ToString();
                chartTable.CurveType = eChannelDataType.Digital;
            }
            else
            {
                p.Name = ChartPanelType.FormulaLineChart.ToString();
                chartTable.CurveType = eChannelDataType.Analog;
            }

            // The chart is listed only after its CurveType and the panel name are set.
            chartList.Add(chartTable);

            // The chart's initial control state is loaded from this view's resources under the key
            // "axCTSChart.OcxState".
            var _componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DetailedChartView));
            chart.OcxState = (AxHost.State)(_componentResourceManager.GetObject("axCTSChart.OcxState"));

            // Scrolls the layout so that the panel holding the new chart is visible.
            _detailedChartTableLayoutPanel.ScrollControlIntoView(p);
        }
        #endregion

    }
}
