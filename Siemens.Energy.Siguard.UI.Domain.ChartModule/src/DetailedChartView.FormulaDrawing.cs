/*
 * Builds, inside a panel, the editing rows for one formula in the vertical band of a diagram: a
 * description line, a measurement-name box, one labelled row per parameter, and a final factor
 * row. DrawFormula creates these rows with prompt text for a new formula and picks each input's
 * kind from the parameter's FormulaTypeEnum. RedrawFormula rebuilds the same layout from a stored
 * FormulaSignalTable, fills in its saved values, and adds OK and Cancel buttons. Both get the
 * formula's metadata through _formulaDataCallback and add nothing when it returns null. Each
 * control's Name gives its row, and its Tag carries the function id, a FormulaLabelTagData or the
 * table, which the attached focus, key, drag-and-drop and button handlers can read from the
 * sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;


namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public partial class DetailedChartView : UserControl, IDetailedChartView
    {

        /// <summary>
        /// Builds the input rows for one formula inside panel p, in the band of rows belonging to
        /// diagramNumber. Nothing is drawn when _formulaDataCallback returns null for funcId.
        /// </summary>
        private void DrawFormula(Panel p, int diagramNumber, int funcId)
        {
            // The callback supplies the description and TypeInfos. TypeInfos.Count sets how many
            // parameter rows are built, and the last of those rows is always the factor.
            IxFunctionData fnd = _formulaDataCallback(funcId);

            if (fnd != null)
            {
                // Every control below is placed relative to diagramNumber * _rowHeight +
                // drawTopPos, so formulas in different diagrams fall into separate bands. For
                // example, with _rowHeight 200, diagramNumber 2 and drawTopPos 10, the description
                // is at y 410, the name row at 440, and parameter row i at 410 + 30 * (i + 2).
                int drawTopPos = CalculateDrawTopPosition(fnd.TypeInfos.Count);

                //add the function description
                p.Tag = diagramNumber.ToString(m_CultureInfo);
                // The panel's Tag was just set to the diagram index as culture-formatted text, so
                // the panel records which band it is drawing into.
                Label fnL = new Label();
                p.Controls.Add(fnL);
                // Name "-1" marks the description row. The name row uses "0", parameter rows use
                // "1" to "n", and each parameter's label and input share the same Name.
                fnL.Name = "-1";
                fnL.Tag = funcId;
                // A single tag value is filled per call and assigned to every parameter input; it is
                // a struct, so each input keeps its own copy as it was at that assignment.
                FormulaLabelTagData fnTagInfo = new FormulaLabelTagData();
                // The description spans x 60 to 430, which is the same width as a parameter label
                // (170) plus its input (200) starting at x 230.
                fnL.Location = new Point(60, ((diagramNumber * _rowHeight) + drawTopPos));
                fnL.Size = new Size(370, 20);
                fnL.TabIndex = 0;
                fnL.UseMnemonic = false;
                fnL.Text = "  Formula : " + fnd.Description;
                fnL.TextAlign = ContentAlignment.MiddleLeft;
                fnL.BringToFront();

                //add the default name for the function
                Label mL = new Label();
                p.Controls.Add(mL);
                mL.Name = "0";
                mL.Tag = funcId;
                // The name row is 30 pixels below the description, and every later row adds
                // another 30.
                mL.Location = new Point(60, ((diagramNumber * _rowHeight) + (drawTopPos + 30)));
                mL.Size = new Size(120, 20);
                mL.TabIndex = 1;
                mL.UseMnemonic = false;
                mL.Text = "  Measurement name : ";
                mL.TextAlign = ContentAlignment.MiddleLeft;
                mL.BringToFront();

                TextBox mT = new TextBox();
                p.Controls.Add(mT);
                mT.Name = "0";
                mT.Tag = funcId;
                // The box starts at x 180, where the 120-pixel label ends, and runs to x 430 like
                // the rows below it.
                mT.Location = new Point(180, ((diagramNumber * _rowHeight) + (drawTopPos + 30)));
                mT.Size = new Size(250, 20);
                mT.TabIndex = 1;
                mT.TextAlign = HorizontalAlignment.Left;
                // The italic font marks prompt text; RedrawFormula leaves it out when filling real
                // values. Each control gets its own Font instance.
                mT.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
                // The box starts with m_PromptName as its prompt rather than an actual name.
                mT.Text = m_PromptName;
                mT.BringToFront();
                // This box uses the same Enter, Leave and KeyPress handlers as the constant and
                // factor boxes built further down.
                mT.Enter += (formulaTextBox_Enter);
                mT.Leave += (formulaTextBox_Leave);
                mT.KeyPress += (formulaTextBox_KeyDown);

                //add labels for the formula parameters - text Parameter i [Type, Unit]
                Label[] pnLists = new Label[fnd.TypeInfos.Count];
                //first label is for formula operand
                string[] commas = new string[7];
                // First pass: one caption label per TypeInfos entry, in the left column at x 60.
                for (int i = 0; i < fnd.TypeInfos.Count; i++)
                {
                    pnLists[i] = new Label();
                    p.Controls.Add(pnLists[i]);
                    // A label's Name is its 1-based row number, which matches the Name of the
                    // input control created for the same row in the second loop.
                    pnLists[i].Name = (i + 1).ToString(m_CultureInfo);
                    // Caption labels carry no tag; the per-parameter data is kept only on the
                    // input controls.
                    pnLists[i].Tag = null;
                    pnLists[i].Location = new Point(60, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (i + 2)))));
                    pnLists[i].Size = new Size(170, 20);
                    pnLists[i].TabIndex = i + 2;
                    pnLists[i].UseMnemonic = false;
                    // Every row but the last is a measurement parameter. With Count 3, rows 0 and
                    // 1 become "Measurement 1" and "Measurement 2" and row 2 becomes the factor.
                    if (fnd.TypeInfos.Count - 1 > i)
                    {
                        commas[0] = "  Measurement ";
                        commas[1] = (i + 1).ToString(m_CultureInfo);
                        commas[2] = "  [ ";
                        // The caption for row i reads TypeInfos[i + 1], so entry 0 is never
                        // captioned. Because i stays below Count - 1, the index i + 1 stays in
                        // range.
                        switch (fnd.TypeInfos[i + 1].Type)
                        {
                            case FormulaTypeEnum.Analog:
                                // The Value and OrValue variants collapse to their base kind, so
                                // the caption shows only Analog, Digital, Phasor or Any. Enum
                                // ToString yields the member name.
                                commas[3] = FormulaTypeEnum.Analog.ToString();
                                break;
                            case FormulaTypeEnum.AnalogOrValue:
                                commas[3] = FormulaTypeEnum.Analog.ToString();
                                break;
                            case FormulaTypeEnum.AnalogValue:
                                commas[3] = FormulaTypeEnum.Analog.ToString();
                                break;
                            case FormulaTypeEnum.Digital:
                                commas[3] = FormulaTypeEnum.Digital.ToString();
                                break;
                            case FormulaTypeEnum.DigitalOrValue:
                                commas[3] = FormulaTypeEnum.Digital.ToString();
                                break;
                            case FormulaTypeEnum.DigitalValue:
                                commas[3] = FormulaTypeEnum.Digital.ToString();
                                break;
                            case FormulaTypeEnum.Phasor:
                                commas[3] = FormulaTypeEnum.Phasor.ToString();
                                break;
                            case FormulaTypeEnum.PhasorOrValue:
                                commas[3] = FormulaTypeEnum.Phasor.ToString();
                                break;
                            case FormulaTypeEnum.PhasorValue:
                                commas[3] = FormulaTypeEnum.Phasor.ToString();
                                break;
                            case FormulaTypeEnum.Any:
                                commas[3] = FormulaTypeEnum.Any.ToString();
                                break;

                        }
                        commas[4] = ", ";
                        // commas is reused across iterations, and each measurement row overwrites
                        // its slots before the array is joined.
                        commas[5] = fnd.TypeInfos[i + 1].Unit;
                        commas[6] = " ] : ";
                        // As an example, row 0 with an Analog entry whose unit is "V" produces "
                        // Measurement 1  [ Analog, V ] : ".
                        pnLists[i].Text = string.Concat(commas);
                    }
                    else
                    {
                        // The last row has no type caption; it holds the factor that goes with the
                        // formula.
                        pnLists[i].Text = "  Factor : ";
                    }
                    pnLists[i].TextAlign = ContentAlignment.MiddleLeft;
                    pnLists[i].BringToFront();
                }

                //add textboxes for entering constant values or drop boxes for measurements for the formula parameters
                for (int i = 0; i < fnd.TypeInfos.Count; i++)
                {
                    // Second pass: one input per row in the right column at x 230. The branches
                    // are tested in order: factor row first, then the parameter type of
                    // TypeInfos[i + 1].
                    if ((fnd.TypeInfos.Count - 1) == i)
                    {
                        //1st add a textbox for entering the factor value
                        TextBox fT = new TextBox();
                        fT.Text = "Enter value";
                        fT.Name = (i + 1).ToString(m_CultureInfo);

                        // Only FunctionId is filled here; ParameterType, MeasurementId and UnitId
                        // are left as they were when fnTagInfo was created.
                        fnTagInfo.FunctionId = funcId;
                        fT.Tag = fnTagInfo;

                        fT.Location = new Point(230, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (i + 2)))));
                        fT.Size = new Size(200, 20);
                        fT.TabIndex = i + 2;
                        fT.TextAlign = HorizontalAlignment.Left;
                        fT.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));

                        // The factor accepts typed input only, so dropping onto it is switched
                        // off.
                        fT.AllowDrop = false;

                        fT.Enter += new EventHandler(formulaTextBox_Enter);
                        fT.Leave += new EventHandler(formulaTextBox_Leave);
                        fT.KeyPress += (formulaTextBox_KeyDown);

                        p.Controls.Add(fT);
                        fT.BringToFront();
                    }
                    else if (fnd.TypeInfos[i + 1].Type == FormulaTypeEnum.AnalogValue ||
                        fnd.TypeInfos[i + 1].Type == FormulaTypeEnum.DigitalValue ||
                        fnd.TypeInfos[i + 1].Type == FormulaTypeEnum.PhasorValue)
                    {
                        //2nd, For Analog sequence negated and magnitude sequence negated and Digital sign add a textbox for entering constants

                        TextBox fT = new TextBox();
                        // AnalogValue, DigitalValue and PhasorValue parameters take only a typed
                        // constant, so they get the same plain box as the factor.
                        fT.Text = "Enter value";
                        fT.Name = (i + 1).ToString(m_CultureInfo);

                        fnTagInfo.FunctionId = funcId;
                        fT.Tag = fnTagInfo;
                        
                        fT.Location = new Point(230, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (i + 2)))));
                        fT.Size = new Size(200, 20);
                        fT.TabIndex = i + 2;
                        fT.TextAlign = HorizontalAlignment.Left;
                        fT.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
                        fT.AllowDrop = false;
                        fT.Enter += new EventHandler(formulaTextBox_Enter);
                        fT.Leave += new EventHandler(formulaTextBox_Leave);
                        fT.KeyPress += (formulaTextBox_KeyDown);

                        p.Controls.Add(fT);
                        fT.BringToFront();
                    }
                    else if (fnd.TypeInfos[i + 1].Type == FormulaTypeEnum.AnalogOrValue ||
                        fnd.TypeInfos[i + 1].Type == FormulaTypeEnum.PhasorOrValue ||
                        fnd.TypeInfos[i + 1].Type == FormulaTypeEnum.DigitalOrValue ||
                        fnd.TypeInfos[i + 1].Type == FormulaTypeEnum.Any)
                    {
                        //3rd, For Analog sequence and magnitude sequence and Digital sequence and generic type(FormulaTypeEnum.IX_FORMULA_NONE)
                        //add a textbox for entering constants or dropping measurements.

                        TextBox fT = new TextBox();
                        // The OrValue kinds and Any accept either a typed constant or a dropped
                        // measurement, so the prompt names both options.
                        fT.Text = "Enter value or drag & drop measurement";
                        fT.Name = (i + 1).ToString(m_CultureInfo);

                        fnTagInfo.FunctionId = funcId;
                        fT.Tag = fnTagInfo;

                        fT.Location = new Point(230, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (i + 2)))));
                        fT.Size = new Size(200, 20);
                        fT.TabIndex = i + 2;
                        fT.TextAlign = HorizontalAlignment.Left;
                        fT.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
                        // Windows Forms raises DragEnter and DragDrop on a control only when
                        // AllowDrop is true, so the drop handlers attached below depend on this
                        // line.
                        fT.AllowDrop = true;
                        fT.Enter += new EventHandler(formulaTextBox_Enter);
                        fT.Leave += new EventHandler(formulaTextBox_Leave);
                        fT.KeyPress += (formulaTextBox_KeyDown);

                        fT.DragEnter += new DragEventHandler(formulaDropBox_DragEnter);
                        fT.DragDrop += new DragEventHandler(formulaDropBox_DragDrop);

                        p.Controls.Add(fT);
                        fT.BringToFront();
                    }
                    else
                    {
                        //4th, For Analog and magnitude and Digital measurement types
                        // add a label for dropping measurements.

                        Label fL = new Label();
                        // Every other type, such as Analog, Digital or Phasor, gets a label
                        // instead of a box. A measurement can only be dropped onto it, never
                        // typed.
                        fL.Text = "drag & drop measurement";
                        fL.Name = (i + 1).ToString(m_CultureInfo);

                        fnTagInfo.FunctionId = funcId;
                        fL.Tag = fnTagInfo;

                        fL.Location = new Point(230, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (i + 2)))));
                        fL.Size = new Size(200, 20);
                        fL.TabIndex = i + 2;
                        fL.UseMnemonic = false;
                        fL.TextAlign = ContentAlignment.MiddleLeft;
                        fL.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
                        // As with the text box above, AllowDrop has to be set for the two drag
                        // handlers to fire on this label.
                        fL.AllowDrop = true;

                        fL.DragEnter += new DragEventHandler(formulaDropBox_DragEnter);
                        fL.DragDrop += new DragEventHandler(formulaDropBox_DragDrop);

                        p.Controls.Add(fL);
                        fL.BringToFront();
                    }
                }

                //Bring all panel controls to front
                foreach (Control c in p.Controls)
                {
                    // Each new control was brought to front when it was created. This final pass
                    // raises any child Panel above all of them again, so existing panels stay on
                    // top of the formula rows.
                    if (c is Panel)
                    {
                        Panel pl = (Panel)c;
                        pl.BringToFront();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the editor for a formula that already exists, reading panel, band, function id
        /// and all values from fs. Its inputs report to the AfterModify handlers, and it ends with
        /// OK and Cancel buttons. Nothing is drawn when the callback returns null for fs.FuncId.
        /// </summary>
        private void RedrawFormula(FormulaSignalTable fs)
        {
            // The controls go onto the container of the signal's chart. The direct cast throws
            // InvalidCastException if that parent is not a Panel.
            Panel fp = (Panel)(fs.Signal.Chart.Parent);
            // DiagramInChart is 1-based, while DrawFormula takes a 0-based index. Diagram 1
            // therefore maps to band 0, at y drawTopPos.
            int diagramNumber = fs.Signal.DiagramInChart - 1;
            int funcId = fs.FuncId;

            IxFunctionData fnd = _formulaDataCallback(funcId);

            if (fnd != null)
            {
                // The same offset calculation as in DrawFormula is used, so a redrawn formula
                // lines up with the rows the first draw produced.
                int drawTopPos = CalculateDrawTopPosition(fnd.TypeInfos.Count);

                //add the function description
                fp.Tag = diagramNumber.ToString(m_CultureInfo);
                Label fnL = new Label();
                fp.Controls.Add(fnL);
                fnL.Name = "-1";
                fnL.Tag = funcId;
                FormulaLabelTagData fnTagInfo = new FormulaLabelTagData();
                fnL.Location = new Point(60, ((diagramNumber * _rowHeight) + drawTopPos));
                fnL.Size = new Size(370, 20);
                fnL.TabIndex = 0;
                fnL.UseMnemonic = false;
                fnL.Text = "  Formula : " + fnd.Description;
                fnL.TextAlign = ContentAlignment.MiddleLeft;
                fnL.BringToFront();

                //add the default name for the function
                Label mL = new Label();
                fp.Controls.Add(mL);
                mL.Name = "0";
                mL.Tag = funcId;
                mL.Location = new Point(60, ((diagramNumber * _rowHeight) + (drawTopPos + 30)));
                mL.Size = new Size(120, 20);
                mL.TabIndex = 1;
                mL.UseMnemonic = false;
                mL.Text = "  Measurement name : ";
                mL.TextAlign = ContentAlignment.MiddleLeft;
                mL.BringToFront();

                TextBox mT = new TextBox();
                fp.Controls.Add(mT);
                mT.Name = "0";
                mT.Tag = funcId;
                mT.Location = new Point(180, ((diagramNumber * _rowHeight) + (drawTopPos + 30)));
                mT.Size = new Size(250, 20);
                mT.TabIndex = 1;
                mT.TextAlign = HorizontalAlignment.Left;
                // The box shows the stored measurement name in the default font, not the italic
                // prompt style, because it holds a real value.
                mT.Text = fs.MeasurementName;
                mT.BringToFront();
                mT.Enter += formulaTextBox_Enter;
                // Leaving this box goes to formulaTextBox_LeaveAfterModify instead of
                // formulaTextBox_Leave, and every input in this method does the same.
                mT.Leave += formulaTextBox_LeaveAfterModify;
                mT.KeyPress += (formulaTextBox_KeyDown);

                //add labels for the formula parameters - text Parameter i [Type, Unit]
                Label[] pnLists = new Label[fnd.TypeInfos.Count];
                //first label is for formula operand
                string[] commas = new string[7];
                // Captions are built exactly as in DrawFormula, so row i still describes
                // TypeInfos[i + 1] and the last row is "Factor".
                for (int i = 0; i < fnd.TypeInfos.Count; i++)
                {
                    pnLists[i] = new Label();
                    fp.Controls.Add(pnLists[i]);
                    pnLists[i].Name = (i + 1).ToString(m_CultureInfo);
                    pnLists[i].Tag = null;
                    pnLists[i].Location = new Point(60, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (i + 2)))));
                    pnLists[i].Size = new Size(170, 20);
                    pnLists[i].TabIndex = i + 2;
                    pnLists[i].UseMnemonic = false;
                    if (fnd.TypeInfos.Count - 1 > i)
                    {
                        commas[0] = "  Measurement ";
                        commas[1] = (i + 1).ToString(m_CultureInfo);
                        commas[2] = "  [ ";
                        switch (fnd.TypeInfos[i + 1].Type)
                        {
                            case FormulaTypeEnum.Analog:
                                commas[3] = FormulaTypeEnum.Analog.ToString();
                                break;
                            case FormulaTypeEnum.AnalogOrValue:
                                commas[3] = FormulaTypeEnum.Analog.ToString();
                                break;
                            case FormulaTypeEnum.AnalogValue:
                                commas[3] = FormulaTypeEnum.Analog.ToString();
                                break;
                            case FormulaTypeEnum.Digital:
                                commas[3] = FormulaTypeEnum.Digital.ToString();
                                break;
                            case FormulaTypeEnum.DigitalOrValue:
                                commas[3] = FormulaTypeEnum.Digital.ToString();
                                break;
                            case FormulaTypeEnum.DigitalValue:
                                commas[3] = FormulaTypeEnum.Digital.ToString();
                                break;
                            case FormulaTypeEnum.Phasor:
                                commas[3] = FormulaTypeEnum.Phasor.ToString();
                                break;
                            case FormulaTypeEnum.PhasorOrValue:
                                commas[3] = FormulaTypeEnum.Phasor.ToString();
                                break;
                            case FormulaTypeEnum.PhasorValue:
                                commas[3] = FormulaTypeEnum.Phasor.ToString();
                                break;
                            case FormulaTypeEnum.Any:
                                commas[3] = FormulaTypeEnum.Any.ToString();
                                break;

                        }
                        commas[4] = ", ";
                        commas[5] = fnd.TypeInfos[i + 1].Unit;
                        commas[6] = " ] : ";
                        pnLists[i].Text = string.Concat(commas);
                    }
                    else
                    {
                        pnLists[i].Text = "  Factor : ";
                    }
                    pnLists[i].TextAlign = ContentAlignment.MiddleLeft;
                    pnLists[i].BringToFront();
                }

                //add textboxes for entering constant values or drop boxes for measurements for the formula parameters
                for (int i = 0; i < fnd.TypeInfos.Count; i++)
                {
                    // fs.ParameterList is read at the same index i as the row. It needs at least
                    // TypeInfos.Count entries, and the last entry holds the factor.
                    if ((fnd.TypeInfos.Count - 1) == i)
                    {
                        //1st add a textbox for entering the factor value
                        TextBox fT = new TextBox();
                        // The factor is shown using m_CultureInfo, the same culture used for the
                        // control Names.
                        fT.Text = fs.ParameterList[i].ParamFactor.ToString(m_CultureInfo);
                        fT.Name = (i + 1).ToString(m_CultureInfo);

                        fnTagInfo.FunctionId = funcId;
                        // All four tag fields are set here. A factor has no measurement or unit,
                        // so both are 0.
                        fnTagInfo.ParameterType = ParamTypeEnum.FACTOR;
                        fnTagInfo.MeasurementId = 0;
                        fnTagInfo.UnitId = 0;
                        fT.Tag = fnTagInfo;

                        fT.Location = new Point(230, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (i + 2)))));
                        fT.Size = new Size(200, 20);
                        fT.TabIndex = i + 2;

                        fT.AllowDrop = false;

                        fT.Enter += new EventHandler(formulaTextBox_Enter);
                        fT.Leave += new EventHandler(formulaTextBox_LeaveAfterModify);
                        fT.KeyPress += (formulaTextBox_KeyDown);

                        fp.Controls.Add(fT);
                        fT.BringToFront();
                    }
                    else if (fs.ParameterList[i].ParamType != ParamTypeEnum.MEASUREMENT_ID)
                    {
                        // From here on, the kind of input follows the stored ParamType of each
                        // parameter rather than its TypeInfos type. A parameter saved as a
                        // constant reopens as a text box even if its type would also accept a
                        // measurement.
                        TextBox fT = new TextBox();
                        fT.Name = (i + 1).ToString(m_CultureInfo);

                        fnTagInfo.FunctionId = funcId;
                        fnTagInfo.ParameterType = fs.ParameterList[i].ParamType;
                        // Each constant kind shows its own stored field. For phasors only
                        // ParamMagnitudeConstant is displayed.
                        switch (fs.ParameterList[i].ParamType)
                        {
                            case ParamTypeEnum.ANALOG_CONSTANT:
                                fT.Text = fs.ParameterList[i].ParamAnalogConstant.ToString(m_CultureInfo);
                                fnTagInfo.MeasurementId = 0;
                                fnTagInfo.UnitId = 0;
                                break;
                            case ParamTypeEnum.DIGITAL_CONSTANT:
                                fT.Text = fs.ParameterList[i].ParamDigitalConstant.ToString(m_CultureInfo);
                                fnTagInfo.MeasurementId = 0;
                                fnTagInfo.UnitId = 0;
                                break;
                            case ParamTypeEnum.PHASOR_CONSTANT:
                                fT.Text = fs.ParameterList[i].ParamMagnitudeConstant.ToString(m_CultureInfo);
                                fnTagInfo.MeasurementId = 0;
                                fnTagInfo.UnitId = 0;
                                break;
                        }
                        fT.Tag = fnTagInfo;

                        fT.Location = new Point(230, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (i + 2)))));
                        fT.Size = new Size(200, 20);
                        fT.TabIndex = i + 2;
                        fT.TextAlign = HorizontalAlignment.Left;

                        // Stored constants are edited by typing only; dropping is switched off
                        // even for types that would allow a measurement.
                        fT.AllowDrop = false;
                        fT.Enter += new EventHandler(formulaTextBox_Enter);
                        fT.Leave += new EventHandler(formulaTextBox_LeaveAfterModify);
                        fT.KeyPress += (formulaTextBox_KeyDown);
                        fp.Controls.Add(fT);
                        fT.BringToFront();
                    }
                    else
                    {
                        //for measurement type parameters
                        Label fL = new Label();
                        // A measurement parameter is shown by its stored ParamName on a drop
                        // label, the same way DrawFormula shows an empty measurement slot.
                        fL.Text = fs.ParameterList[i].ParamName;
                        fL.Name = (i + 1).ToString(m_CultureInfo);

                        fnTagInfo.FunctionId = funcId;
                        fnTagInfo.ParameterType = ParamTypeEnum.MEASUREMENT_ID;
                        // The tag holds the saved measurement id and the unit from fs.UnitList at
                        // the same index. UnitList therefore needs an entry for every measurement
                        // row.
                        fnTagInfo.MeasurementId = fs.ParameterList[i].ParamMeasID;
                        fnTagInfo.UnitId = fs.UnitList[i];
                        fL.Tag = fnTagInfo;

                        fL.Location = new Point(230, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (i + 2)))));
                        fL.Size = new Size(200, 20);
                        fL.TabIndex = i + 2;
                        fL.UseMnemonic = false;
                        fL.TextAlign = ContentAlignment.MiddleLeft;
                        fL.AllowDrop = true;

                        fL.DragEnter += new DragEventHandler(formulaDropBox_DragEnter);
                        // Dropping onto this label goes to formulaDropBox_DragDropAfterModify
                        // rather than the handler used for a new formula.
                        fL.DragDrop += new DragEventHandler(formulaDropBox_DragDropAfterModify);

                        fp.Controls.Add(fL);
                        fL.BringToFront();
                    }
                }

                //add ok button
                Button okB = new Button();
                fp.Controls.Add(okB);
                // The OK and Cancel buttons both take the Name Count + 1, one past the last
                // parameter row, so a lookup by that Name finds both of them.
                okB.Name = (fnd.TypeInfos.Count + 1).ToString(m_CultureInfo);
                // The button's Tag holds the whole FormulaSignalTable, which makes it reachable
                // from okButton_Click through the sender.
                okB.Tag = fs;
                // The buttons sit one row below the factor. With Count 3, the factor is at
                // drawTopPos + 120 and the buttons at drawTopPos + 150 within the band.
                okB.Location = new Point(280, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (fnd.TypeInfos.Count + 2)))));
                okB.Size = new Size(60, 20);
                okB.TabIndex = fnd.TypeInfos.Count + 2;
                okB.UseMnemonic = false;
                okB.Text = "OK";
                okB.TextAlign = ContentAlignment.MiddleCenter;
                okB.FlatStyle = FlatStyle.System;
                okB.BringToFront();
                okB.Click += new EventHandler(okButton_Click);



                //add cancel button
                Button cnclB = new Button();
                fp.Controls.Add(cnclB);
                cnclB.Name = (fnd.TypeInfos.Count + 1).ToString(m_CultureInfo);
                // Cancel carries the integer 0 as its Tag, not a table.
                cnclB.Tag = 0;
                cnclB.Location = new Point(370, ((diagramNumber * _rowHeight) + (drawTopPos + (30 * (fnd.TypeInfos.Count + 2)))));
                cnclB.Size = new Size(60, 20);
                // TabIndex Count + 3 puts Cancel right after OK, which follows the last parameter
                // input at Count + 1.
                cnclB.TabIndex = fnd.TypeInfos.Count + 3;
                cnclB.UseMnemonic = false;
                cnclB.Text = "Cancel";
                cnclB.TextAlign = ContentAlignment.MiddleCenter;
                cnclB.FlatStyle = FlatStyle.System;
                cnclB.BringToFront();
                cnclB.Click += new EventHandler(cancelButton_Click);

                //Bring all panel controls to front
                foreach (Control c in fp.Controls)
                {
                    // As in DrawFormula, any child Panel is raised above the rows just added, so
                    // existing panels stay on top.
                    if (c is Panel)
                    {
                        Panel pl = (Panel)c;
                        pl.BringToFront();
                    }
                }
            }
        }
        
    }
}
