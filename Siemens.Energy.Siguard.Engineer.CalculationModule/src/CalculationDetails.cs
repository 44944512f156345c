/*
 * Edits one calculated measurement: its name, factor, formula, up to seven formula inputs and the
 * archive flag. The injected presenter does all lookups, validation and saving, and the view
 * handles the control events. Most handlers first fetch the current calculation from the presenter
 * into m_NewCalculation, change it, set one of the m_b...IsChanged flags and then call
 * UpdateCalculationArray. UpdateCalculationArray saves only the first pending change in a fixed
 * priority order and clears that flag. If the presenter's tree view title flag is set, every
 * pending flag is dropped and nothing is saved, so callers reset that flag to false before they
 * request a save.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.ProjectModule.Types;
using Siemens.Energy.Siguard.Engineer.ProjectService;
using System.Text.RegularExpressions;

namespace Siemens.Energy.Siguard.Engineer.CalculationModule
{
    [SmartPart]
    public partial class CalculationDetails : UserControl, ICalculationDetails
    {
        /// <summary>
        /// Every number is parsed with the invariant culture, so the decimal separator is always
        /// '.'. For example "1.5" parses in any user locale, while "1,5" fails TryParse under
        /// NumberStyles.Float, because that style does not allow thousands separators, and the
        /// field is flagged as an error.
        /// </summary>
        static System.Globalization.CultureInfo m_Ci
            = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Description of the formula last handled by CalculationFormulaSelectedIndexChanged. It
        /// suppresses repeated processing of the same selection, and
        /// CheckInputParametersOnInsertedMeasurement uses it to look the Func up again.
        /// </summary>
        private string m_DescriptionOfSelectedFunction = string.Empty;
        /// <summary>
        /// One flag per input slot, written by DisableInputFields for each entry that was visible
        /// and therefore disabled, so that EnableInputFields re-enables exactly those entries and
        /// leaves hidden ones alone.
        /// </summary>
        private bool[] m_bInputFiledsEnable = new bool[7];
        private const char DeleteChar = '\x08'; //ASCII code of backspace
        /// <summary>
        /// List view tag data of the measurement last dropped into each of the seven input slots,
        /// indexed like EBCalcFormulaEntrys and filled by SaveInputParameters.
        /// </summary>
        private ListViewItemTagData[] m_ListViewItemTagData = new ListViewItemTagData[7];
        /// <summary>
        /// Set when a drop gives the calculation its first RefUnitTypeId. The next measurement save
        /// in UpdateCalculationArray then uses eProjectUpdateType.UPDATE instead of MODIFICATION
        /// and clears the flag.
        /// </summary>
        private bool m_bRefUnitTypeIdChanged = false;
        /// <summary>
        /// True while the name box holds a name written by ShowCalcnameAndCalcfactor rather than
        /// typed. The next ProveOfDuplicateCalculationName then does not count an invalid name as a
        /// user change, and it always resets this flag when it finishes.
        /// </summary>
        private bool m_bCalcNameIsChangedByNewCalc = false;
        public bool m_bTreeViewTitleIsChanged = false;
        /// <summary>
        /// Pending change of an input operand or of the unit type. It has the lowest priority in
        /// UpdateCalculationArray, which clears it after saving.
        /// </summary>
        private bool m_bMeasurementIsChanged = false;
        /// <summary>
        /// True only for the duration of the ValidateInput call inside EBCalcFormulaEntry_DragDrop.
        /// It lets CheckInputParametersOnInsertedMeasurement rewrite input labels and fix the unit
        /// type, whereas the same check during DragEnter only reports.
        /// </summary>
        private bool m_bMeasurementIsDropped = false;
        /// <summary>
        /// Pending change of the archive flag, saved by UpdateCalculationArray as a MODIFICATION.
        /// </summary>
        private bool m_bArchiveIsChanged = false;
        /// <summary>
        /// Pending change of the name. Handlers set it after validation and UpdateCalculationArray
        /// clears it once the name is saved.
        /// </summary>
        private bool m_bCalcNameIsChanged = false;
        /// <summary>
        /// The calculation being edited. Many handlers reassign it from
        /// m_Presenter.GetActualCalculation before they use it, and SaveActualCalculation or
        /// SetValueOfCalcFunctionIsChanged replace it with the result of HCloner.DeepCopy. Several
        /// methods dereference it without a null check.
        /// </summary>
        private Calculation m_NewCalculation = null;
        /// <summary>
        /// Pending formula change. It has the highest priority in UpdateCalculationArray and causes
        /// an UPDATE plus a reload of the parameters into this view.
        /// </summary>
        private bool m_bFunctionIsChanged = false;
        /// <summary>
        /// Pending factor change, set by EBCalcFactor_Leave and saved by UpdateCalculationArray as
        /// a MODIFICATION.
        /// </summary>
        private bool m_bFactorIsChanged = false;
        /// <summary>
        /// Text an input entry had when it received focus. EBCalcFormulaEntry_Leave puts it back
        /// when the Enter handler cleared the box and the user then typed nothing.
        /// </summary>
        private string m_TextOfLastEnteredEBCalcFormularEntry;
        /// <summary>
        /// Indexed by input slot to rebuild the default tooltip; slot 2, for example, gets "Third
        /// parameter of the formula". Its seven entries match the seven input controls.
        /// </summary>
        private string[] toolTipTextNumbers = new string[] { "First", "Second", "Third", 
"Fourth", "Fifth", "Sixth", "Seventh" };
        /// <summary>
        /// Formula item selected at the moment the drop-down list opened.
        /// CBCalculationFormula_DropDownClosed compares it with the item selected on close.
        /// </summary>
        private string m_SelectedItemOnDropDown;
        
        /// <summary>
        /// Builds the controls only. The presenter arrives later through the Presenter property,
        /// which is marked for ObjectBuilder creation, and it must be set before OnLoad runs.
        /// </summary>
        public CalculationDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the stored drop data of slots 0 through 5. It falls back to the empty standard
        /// layout when no calculation has been set yet, and only then tells the presenter that the
        /// view is ready. OnViewReady may fill the controls, so it comes after the reset.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            for (int i = 0; i < 6; i++)
            {
                m_ListViewItemTagData[i] = null;
            }
            if (m_NewCalculation == null)
            {
                SetToStandardState();
            }
            m_Presenter.OnViewReady();
            base.OnLoad(e);
        }

        #region ICalculationDetails Members

        /// <summary>
        /// Layout with no calculation selected: every editing control is hidden, name, factor and
        /// archive controls are disabled, the name is emptied and the formula list is cleared.
        /// SetControlsOnUnvisible makes the archive checkbox visible, so the lines after it that
        /// hide the checkbox must stay after that call.
        /// </summary>
        public void SetToStandardState()
        {
            SetControlsOnUnvisible();
            LCalcName.Visible = false;
            LEqualSign.Visible = false;
            LCalcFactor.Visible = false;
            LMultipicate.Visible = false;
            LFormula.Visible = false;
            CBCalculationFormula.Visible = false;
            CheckboxCalculationArchive.Visible = false;
            CheckboxCalculationArchive.Enabled = false;
            EBCalcFactor.Visible = false;
            EBCalcName.Visible = false;
            EBCalcFactor.Enabled = false;
            EBCalcName.Enabled = false;
            EBCalcName.Text = "";
            CBCalculationFormula.Items.Clear();
        }

        /// <summary>
        /// Resets the wait cursor that UpdateCalculationArray sets. It is called before each error
        /// dialog so the dialog is not shown with a busy cursor.
        /// </summary>
        public void ProofCalcDetailsCursor()
        {
            if (this.Cursor == Cursors.WaitCursor)
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the name and factor of a calculation. The name is checked on a DeepCopy that
        /// carries the new name and ID, so the check does not change m_NewCalculation's Name or ID.
        /// Code 0 means valid, 1 invalid and 2 duplicate; any other code leaves color and tooltip
        /// as they were. The factor string "NaN" is shown as an empty field marked as an error.
        /// </summary>
        public void ShowCalcnameAndCalcfactor(string sCalcname, string sCalcfactor, uint uiCalcID)
        {
            if (m_NewCalculation != null)
            {
                Calculation tempCalc = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy(m_NewCalculation);
                tempCalc.Name = sCalcname;
                tempCalc.ID = uiCalcID;
                switch (m_Presenter.CheckOnValidName(tempCalc))
                {
                    case 0: //correct name
                        EBCalcName.BackColor = SystemColors.Window;
                        toolTip1.SetToolTip(this.EBCalcName, "Name of the calculation.");
                        break;

                    case 1: //invalid name
                        EBCalcName.BackColor = EColors.error;
                        toolTip1.SetToolTip(this.EBCalcName, "Name is not valid.");
                        break;

                    case 2: //name already exist
                        EBCalcName.BackColor = EColors.error;
                        toolTip1.SetToolTip(this.EBCalcName, "Name already exists.");
                        break;
                }

                if (EBCalcName.Tag == null)
                {
                    EBCalcName.Tag = uiCalcID;
                }

                // Marks the name as written by code before it is assigned, so the next
                // ProveOfDuplicateCalculationName does not treat an invalid name as a user change.
                m_bCalcNameIsChangedByNewCalc = true;
                EBCalcName.Tag = uiCalcID;
                EBCalcName.Text = sCalcname;
                if (sCalcfactor == "NaN")
                {
                    EBCalcFactor.Text = "";
                    EBCalcFactor.BackColor = EColors.error;
                    toolTip1.SetToolTip(this.EBCalcFactor, "There is no factor value here.");
                }
                else
                {
                    EBCalcFactor.Text = sCalcfactor;
                    EBCalcFactor.BackColor = SystemColors.Window;
                    toolTip1.SetToolTip(this.EBCalcFactor, "Factor value of the calculation");
                }
                // Only a successful fill enables name and factor editing; if m_NewCalculation is
                // null they keep their previous state and an error dialog is shown.
                EBCalcName.Enabled = true;
                EBCalcFactor.Enabled = true;
            }
            else
            {
                ProofCalcDetailsCursor();
                ErrorInfoHandler.Show("m_NewCalculation is null", "ShowCalcnameAndCalcfactor");
            }

        }

        /// <summary>
        /// Colors one input entry. Empty text is invalid. A non-measurement operand is valid only
        /// if its text parses as an invariant double, so "2.5" passes and "2,5" fails. A
        /// measurement operand is invalid when it references nothing (RefID 0) or references the
        /// edited calculation itself. The entry's Tag must hold an Operand.
        /// </summary>
        private void TestOfInvalidParameter(TextBox validateTextBox)
        {
            bool bIsValid = true;

            if (validateTextBox.Text == "")
            {
                bIsValid = false;
            }
            else
            {
                Operand operand = (Operand)validateTextBox.Tag;
                if (operand.Type != Operand.OperandType.Measurement)
                {
                    double dValue;
                    bool bIsDouble = double.TryParse(validateTextBox.Text,
                        System.Globalization.NumberStyles.Float,
                        m_Ci, out dValue);
                    if (bIsDouble)
                    {
                        bIsValid = true;
                    }
                    else
                    {
                        bIsValid = false;
                    }
                }
                else
                {
                    if (operand.RefID == 0)
                        bIsValid = false;
                    else
                    {
                        if (operand.RefID == m_NewCalculation.ID)
                            bIsValid = false;
                    }
                }
            }
            if (bIsValid)
            {
                validateTextBox.BackColor = SystemColors.Window;
            }
            else
            {
                validateTextBox.BackColor = EColors.error;
            }
        }

        /// <summary>
        /// Checks only the first iInputCounts entries. Values above 7 would index past the seven
        /// input entries.
        /// </summary>
        public void SetInputTextboxesBackgroundColor(Int32 iInputCounts)
        {
            for (int i = 0; i < iInputCounts; i++)
            {
                TestOfInvalidParameter(EBCalcFormulaEntrys[i]);
            }
        }

        /// <summary>
        /// Hides the input area and description and shows the archive checkbox again. It clears the
        /// presenter's duplicate-measurement flag and removes any error color from the name box.
        /// </summary>
        public void SetControlsOnUnvisible()
        {
            SetInputControlsOnUnvisible();
            LInputMeasurements.Visible = false;
            LFormulaDescription.Visible = false;
            CheckboxCalculationArchive.Visible = true;
            m_Presenter.bDuplicateCalculatedMeasurement = false;
            EBCalcName.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Hides and empties all seven label and entry pairs. Emptying an entry raises
        /// EBCalcFormulaEntry_TextChanged, which also resets its background.
        /// </summary>
        public void SetInputControlsOnUnvisible()
        {
            Int32 iCounter = 0;
            LFormulaDescription.Visible = false;
            LFormulaDescription.Text = "";
            for (iCounter = 0; iCounter < 7; iCounter++)
            {
                LInputs[iCounter].Visible = false;
                LInputs[iCounter].Text = "";
                EBCalcFormulaEntrys[iCounter].Visible = false;
                EBCalcFormulaEntrys[iCounter].Text = "";
            }
        }

        /// <summary>
        /// Locks the factor, the formula list, the archive box and the visible input entries. It
        /// records in m_bInputFiledsEnable which entries it disabled, so it must run before the
        /// matching EnableInputFields call.
        /// </summary>
        private void DisableInputFields()
        {
            EBCalcFactor.Enabled = false;
            CBCalculationFormula.Enabled = false;
            CheckboxCalculationArchive.Enabled = false;
            for (int i = 0; i < 7; i++)
            {
                m_bInputFiledsEnable[i] = false;
                if (EBCalcFormulaEntrys[i].Visible)
                {
                    EBCalcFormulaEntrys[i].Enabled = false;
                    m_bInputFiledsEnable[i] = true;
                }

            }
        }

        /// <summary>
        /// Undoes DisableInputFields using the flags it recorded. Entries that were hidden at that
        /// time stay as they are.
        /// </summary>
        private void EnableInputFields()
        {
            EBCalcFactor.Enabled = true;
            CBCalculationFormula.Enabled = true;
            CheckboxCalculationArchive.Enabled = true;
            for (int i = 0; i < 7; i++)
            {
                if (m_bInputFiledsEnable[i])
                {
                    EBCalcFormulaEntrys[i].Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns the phasor unit of the calculation. Operands 0 through NoRefIDs are scanned, and
        /// the first one with a reference whose unit string is "V" or "A" decides. With NoRefIDs =
        /// -1 the loop does not run. Without such an operand, RefUnitTypeId 1 gives "A" and 2 gives
        /// "V"; any other value returns false and an empty string.
        /// </summary>
        private bool SearchIfCalcualtionHasAnPhasorParameter(Calculation MyCalculation, out string sTypeAsString)
        {
            bool bIsPhasor = false;
            sTypeAsString = "";
            string sTypeAsString1 = "";
            short siSubTypeId = 0;
            Int32 iCounter = 0;

            // NoRefIDs holds the index of the last input, so NoRefIDs + 1 inputs are scanned; for
            // a three-input formula NoRefIDs is 2.
            for (iCounter = 0; iCounter < MyCalculation.NoRefIDs + 1; iCounter++)
            {
                if (MyCalculation.Operands[iCounter].RefID != 0)
                {
                    sTypeAsString1 = m_Presenter.GetUnitTypeByDeviceIDAsString(MyCalculation.Operands[iCounter].RefID, out siSubTypeId);
                    if (sTypeAsString1 == "V" || sTypeAsString1 == "A")
                    {
                        sTypeAsString = sTypeAsString1;
                        bIsPhasor = true;
                        break;
                    }
                }
            }

            if (!bIsPhasor)
            {
                switch (MyCalculation.RefUnitTypeId)
                {
                    case 1:
                        sTypeAsString = "A";
                        bIsPhasor = true;
                        break;

                    case 2:
                        sTypeAsString = "V";
                        bIsPhasor = true;
                        break;
                }
            }

            return bIsPhasor;
        }

        /// <summary>
        /// Same scan as the phasor search, but it accepts the analog units W, VAr, VA, Degree, Hz
        /// and Hz/s. The fallback maps RefUnitTypeId 3 to 8 onto those six units in that order.
        /// </summary>
        private bool SearchIfCalcualtionHasAnAnalogParameter(Calculation MyCalculation, out string sTypeAsString)
        {
            bool bIsAnalog = false;
            sTypeAsString = "";
            string sTypeAsString1 = "";
            short siSubTypeId = 0;
            Int32 iCounter = 0;

            for (iCounter = 0; iCounter < MyCalculation.NoRefIDs + 1; iCounter++)
            {
                if (MyCalculation.Operands[iCounter].RefID != 0)
                {
                    sTypeAsString1 = m_Presenter.GetUnitTypeByDeviceIDAsString(MyCalculation.Operands[iCounter].RefID, out siSubTypeId);
                    if (sTypeAsString1 == "W" || sTypeAsString1 == "VAr" || sTypeAsString1 == "VA" || sTypeAsString1 == "Degree" || sTypeAsString1 == "Hz" || sTypeAsString1 == "Hz/s")
                    {
                        sTypeAsString = sTypeAsString1;
                        bIsAnalog = true;
                        break;
                    }
                }
            }

            if (!bIsAnalog)
            {
                switch (MyCalculation.RefUnitTypeId)
                {
                    case 3:
                        sTypeAsString = "W";
                        bIsAnalog = true;
                        break;

                    case 4:
                        sTypeAsString = "VAr";
                        bIsAnalog = true;
                        break;

                    case 5:
                        sTypeAsString = "VA";
                        bIsAnalog = true;
                        break;

                    case 6:
                        sTypeAsString = "Degree";
                        bIsAnalog = true;
                        break;

                    case 7:
                        sTypeAsString = "Hz";
                        bIsAnalog = true;
                        break;

                    case 8:
                        sTypeAsString = "Hz/s";
                        bIsAnalog = true;
                        break;
                }
            }
            return bIsAnalog;
        }

        /// <summary>
        /// Turns an input unit type code into the text shown in an input label. Codes above 100
        /// lose 100 first, so 102 gives "V" like 2. Code 0 asks the presenter for the function's
        /// own text for parameter Index. Code 9 gives a single space, 20 gives "Analog" and 21
        /// "Phasor"; unknown codes give an empty string. ValidateInput later compares this label
        /// text with the unit of a dropped measurement.
        /// </summary>
        private string GetUnitAsString(Siemens.Energy.Siguard.Engineer.Common.Interfaces.Calculation MyCalculation, Int16 iType1, int Index)
        {
            string arsSensorType = "";
            if (iType1 > 100) iType1 -= 100;

            switch (iType1)
            {
                case 0:
                    arsSensorType = m_Presenter.GetFuncParameterAsString(MyCalculation.RefFunctionID, Index);
                    break;

                case 1:
                    arsSensorType = "A";
                    break;

                case 2:
                    arsSensorType = "V";
                    break;

                case 3:
                    arsSensorType = "W";
                    break;

                case 4:
                    arsSensorType = "VAr";
                    break;

                case 5:
                    arsSensorType = "VA";
                    break;
                 
                case 6:
                    arsSensorType = "Degree";
                    break;

                case 7:
                    arsSensorType = "Hz";
                    break;

                case 8:
                    arsSensorType = "Hz/s";
                    break;

                case 9:
                    arsSensorType = " ";
                    break;

                case 20:
                    arsSensorType = "Analog";
                    break;

                case 21:
                    arsSensorType = "Phasor";
                    break;
            }
            return arsSensorType;
        }

        /// <summary>
        /// Returns the background color for an input entry and sets its tooltip. A type above 100
        /// is reported as a circular reference. Otherwise the entry is an error when the operand is
        /// a reference, NaN or a constant of zero or less, and at the same time the unit is
        /// unknown, different from the expected one, or no reference is set.
        /// </summary>
        public Color ProveEntryOnErrors(TextBox EBCalcFormulaEntry, Int16 shUnitTypeID, Int16 iType0,
            Operand operand)
        {
            Color colorBackground = SystemColors.Window;

            if (iType0 > 100)
            {
                colorBackground = EColors.error;
                toolTip1.SetToolTip(EBCalcFormulaEntry, "This is a circular reference to calculation '" + EBCalcFormulaEntry.Text + "'");
                return colorBackground;
            }

            // Traces: a constant 5 with RefID 0 makes the first group false, so the entry is
            // valid. A constant -1 with RefID 0 makes both groups true, so it is an error. A
            // reference whose unit 2 matches expected type 2 makes the second group false, so it
            // is valid. The same reference with unit 3 against expected 2 is an error with the
            // "not valid" tooltip.
            if ((operand.RefID != 0 || double.IsNaN(operand.ConstValue)
                || !(operand.ConstValue > 0))
                && (shUnitTypeID == 0 || shUnitTypeID != iType0
                || operand.RefID == 0))
            {
                // Unit 0 means the slot has no resolvable unit, which happens when it holds no
                // reference. An empty entry, an entry without a Tag, or a measurement Tag that
                // converts to 0 counts as a missing input. Anything else counts as a wrong unit.
                if (shUnitTypeID == 0)
                {
                    if (EBCalcFormulaEntry.Text == ""
                       || EBCalcFormulaEntry.Tag == null
                       || (EBCalcFormulaEntry.Tag != null
                       && ((Operand)EBCalcFormulaEntry.Tag).Type == Operand.OperandType.Measurement
                       && (uint)((Operand)EBCalcFormulaEntry.Tag) == 0))
                        toolTip1.SetToolTip(EBCalcFormulaEntry, "There is no input parameter here.");
                    else
                        toolTip1.SetToolTip(EBCalcFormulaEntry, "Unit type of input parameter is not valid.");
                }
                else
                {
                    if (shUnitTypeID != iType0)
                    {
                        toolTip1.SetToolTip(EBCalcFormulaEntry, "Unit type of input parameter is not valid.");
                    }
                    else
                    {
                        if (operand.RefID == 0)
                            toolTip1.SetToolTip(EBCalcFormulaEntry, "There is no input parameter here.");
                    }
                }
                colorBackground = EColors.error;
            }
            else
            {//write tooltip for the representing entry
                // The valid branch restores the default tooltip by finding the entry's slot, the
                // same text that the drop handler writes.
                for (int i = 0; i < 7; i++)
                {
                    if (EBCalcFormulaEntry == EBCalcFormulaEntrys[i])
                    {
                        toolTip1.SetToolTip(EBCalcFormulaEntry, toolTipTextNumbers[i] + " parameter of the formula");
                        break;
                    }
                }
                colorBackground = SystemColors.Window;
            }
            return colorBackground;
        }

        /// <summary>
        /// Category of a unit type code, which SetEntriesInControls stores in the label Tag: 1 and
        /// 2 give "Phasor", 3 to 8 give "Analog", and everything else, including codes above 100,
        /// gives an empty string.
        /// </summary>
        private string GetUnitTypeAsString(Int16 MyUnittype)
        {
            string strUnittype = "";

            if (MyUnittype == 1 || MyUnittype == 2)
                strUnittype = "Phasor";
            else if (MyUnittype >= 3 && MyUnittype <= 8)
                strUnittype = "Analog";
            else
                strUnittype = "";
            return strUnittype;
        }

        /// <summary>
        /// Sets the data for the controls required
        /// </summary>
        /// <param name="indexInput">index of control input</param>
        /// <param name="measurementName">Name of the calculatedMeasurement</param>
        /// <param name="operand">operand with Phasorype ,RefID or Constvalue</param>
        /// <param name="currentFunc">current Function or null if there is no selection </param>
        /// <param name="currentCalculation">current Calculation.RefUniitType or null if there is no selection</param>
        public void SetEntriesInControls(int indexInput, string measurementName, Operand operand,
            Func currentFunc, Calculation currentCalculation)
        {
            // Placeholder only; the presenter's out parameter replaces this array with the
            // expected unit code for each input.
            Int16[] iType = new Int16[7];
            Int16 shUnitTypeID = 0;
            Color backgroundColor = SystemColors.Window;
            // With no calculation the call changes nothing at all, not even the headings below.
            if (currentCalculation == null) //there is no calculation selected
            {
                return;
            }
            if (!LFormulaDescription.Visible)
                LFormulaDescription.Visible = true;
            if (!LInputMeasurements.Visible)
                LInputMeasurements.Visible = true;


            // Without a function only the headings become visible; the slot keeps its previous
            // visibility and text.
            if (currentFunc != null)
            {
                m_Presenter.OnGetCalculationInputUnitType(currentCalculation, out iType);

                // shUnitTypeID stays 0 when the slot has no reference, and ProveEntryOnErrors
                // reads 0 as "no unit".
                if (currentCalculation.Operands[indexInput].RefID != 0)
                    m_Presenter.GetUnitTypeByDeviceIDAsString(currentCalculation.Operands[indexInput].RefID, out shUnitTypeID);

                //Set controls visible and filled
                EBCalcFormulaEntrys[indexInput].Visible = true;
                LInputs[indexInput].Visible = true;

                // The Tag keeps the category ("Phasor", "Analog" or empty) while the Text shows
                // the concrete unit or the function's parameter text.
                LInputs[indexInput].Tag = GetUnitTypeAsString(iType[indexInput]);
                LInputs[indexInput].Text = GetUnitAsString(currentCalculation, iType[indexInput], indexInput);

                //set ReadOnly and Drag&Drop
                bool bIsReadOnly = m_Presenter.IsFuncParameterReadOnly(currentCalculation.RefFunctionID, indexInput);
                // ReadOnly and AllowDrop are set before the content, because SetEntryEmptyHelpText
                // chooses its placeholder from these two properties.
                EBCalcFormulaEntrys[indexInput].ReadOnly = bIsReadOnly;
                // Parameters of type UserInput accept no drops and can only be typed.
                if (m_Presenter.GetFuncParameterType(currentCalculation.RefFunctionID, indexInput) == Func.EInOutType.UserInput)
                    EBCalcFormulaEntrys[indexInput].AllowDrop = false;
                else
                    EBCalcFormulaEntrys[indexInput].AllowDrop = true;

                //set content
                if (string.IsNullOrEmpty(measurementName))
                {
                    // An empty name shows an italic placeholder; the italic font is how
                    // EBCalcFormulaEntry_Enter later recognises and clears it.
                    SetEntryEmptyHelpText(EBCalcFormulaEntrys[indexInput]);
                }
                else
                {
                    EBCalcFormulaEntrys[indexInput].Text = measurementName;
                    SetFontStyle(EBCalcFormulaEntrys[indexInput],System.Drawing.FontStyle.Regular);
                }
                // The Tag holds the operand passed in, but validation below reads the operand
                // stored in currentCalculation for the same slot.
                EBCalcFormulaEntrys[indexInput].Tag = operand;

                // The color is applied last, because assigning Text above raises TextChanged,
                // which resets the background to the window color.
                backgroundColor = ProveEntryOnErrors(EBCalcFormulaEntrys[indexInput], shUnitTypeID, iType[indexInput], currentCalculation.Operands[indexInput]);
                EBCalcFormulaEntrys[indexInput].BackColor = backgroundColor;
            }
        }

        /// <summary>
        /// Placeholder text depends on what the slot accepts. Without drop support it shows "Enter
        /// value". With drops it shows both options when editable and only dragging when read-only.
        /// The italic font marks the text as a placeholder for EBCalcFormulaEntry_Enter.
        /// </summary>
        private void SetEntryEmptyHelpText(TextBox entry)
        {
            SetFontStyle(entry, FontStyle.Italic);
            if (!entry.AllowDrop)
            {
                entry.Text = "Enter value";
            }
            else
            {
                if (!entry.ReadOnly)
                {
                    entry.Text = "Enter value or drag & drop measurement";
                }
                else
                {
                    entry.Text = "Drag & drop measurement";
                }
            }
        }

        /// <summary>
        /// Rebuilds the formula list from the first iNoFuncs functions and always adds "
        /// Undefined". The function whose ID equals XMLConfigHandler.cPSSFunctionID is left out of
        /// the list.
        /// </summary>
        public void FillCBFunctionNames(Func[] Funcs, Int32 iNoFuncs)
        {
            Int32 iCounter = 0;
            CBCalculationFormula.Items.Clear();
            // The text " Undefined", leading space included, is compared literally in
            // ShowFormulaDetails and CalculationFormulaSelectedIndexChanged, so all three places
            // must use the same string.
            CBCalculationFormula.Items.Add(" Undefined");
            for (iCounter = 0; iCounter < iNoFuncs; iCounter++)
            {
                if (Funcs[iCounter].FunctionID != XMLConfigHandler.cPSSFunctionID)
                    CBCalculationFormula.Items.Add(Funcs[iCounter].Description);
            }
        }

        /// <summary>
        /// Selects the formula of MyFunction, or " Undefined" for null, and shows its formula text.
        /// The selection changes only when it differs from the current one, and setting
        /// SelectedItem raises SelectedIndexChanged. If the function's unit type has no unit name,
        /// an error is shown and the description is not updated, although the item is already
        /// selected.
        /// </summary>
        public void ShowFormulaDetails(Siemens.Energy.Siguard.Engineer.Common.Interfaces.Func MyFunction)
        {
            UnitTypes MyUnittypes = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.UnitTypes();
            if (MyFunction == null)
            {
                if (CBCalculationFormula.SelectedItem == null ||
                    CBCalculationFormula.SelectedItem.ToString() != " Undefined")
                {
                    CBCalculationFormula.SelectedItem = " Undefined";
                    LFormulaDescription.Text = "";
                }
            }
            else
            {

                if (CBCalculationFormula.SelectedItem == null ||
                    CBCalculationFormula.SelectedItem.ToString() != MyFunction.Description)
                {
                    CBCalculationFormula.SelectedItem = MyFunction.Description;
                    string sUnitType = MyUnittypes.GetUnit(MyFunction.RefUnitTypeID);
                    if (sUnitType == "")
                    {
                        ProofCalcDetailsCursor();
                        ErrorInfoHandler.Show("The RefUnitTypeID of the Function " + MyFunction.Description + " is not valid !", "Unit type doesn't exist");
                        return;
                    }
                    LFormulaDescription.Text = MyFunction.Formula;
                }
            }


        }

        /// <summary>
        /// Shows the editing controls and enables formula and factor. The name box becomes visible
        /// here but is enabled by ShowCalcnameAndCalcfactor, and the archive box by
        /// EnableArchiveCheckbox.
        /// </summary>
        public void EnableRequiredControls()
        {
            LCalcName.Visible = true;
            LEqualSign.Visible = true;
            LCalcFactor.Visible = true;
            LMultipicate.Visible = true;
            LFormula.Visible = true;
            EBCalcName.Visible = true;
            EBCalcFactor.Visible = true;
            CBCalculationFormula.Visible = true;
            LFormulaDescription.Visible = true;
            CBCalculationFormula.Enabled = true;
            EBCalcFactor.Enabled = true;
        }

        public void EnableArchiveCheckbox()
        {
            CheckboxCalculationArchive.Enabled = true;
        }

        /// <summary>
        /// Sets the calculation's type from the function's output type through the presenter, and
        /// shows the formula. m_NewCalculation must not be null.
        /// </summary>
        public void ShowFormulaName(Siemens.Energy.Siguard.Engineer.Common.Interfaces.Func currentFunction)
        {
            m_NewCalculation.Type = m_Presenter.ConvertEInOutTypeToCTypes(currentFunction.OutType);
            LFormulaDescription.Text = currentFunction.Formula;
        }

        public void SetTreeViewTitleIsChanged()
        {
            m_bTreeViewTitleIsChanged = true;
        }

        /// <summary>
        /// Typing clears the error color at once; the value is parsed and checked again only in
        /// EBCalcFactor_Leave.
        /// </summary>
        private void EBCalcFactor_TextChanged(object sender, EventArgs e)
        {
            TextBox textField = (TextBox)sender;
            textField.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Snapshot of the selection at the moment the list opens. While the list is open,
        /// SelectedIndexChanged is ignored.
        /// </summary>
        private void CBCalculationFormula_DropDown(object sender, EventArgs e)
        {
            m_SelectedItemOnDropDown = (string)CBCalculationFormula.SelectedItem;
        }

        /// <summary>
        /// Processes the selection once on close, and only if it differs. Scrolling through three
        /// items in the open list ignores three events and handles just the item selected at the
        /// end.
        /// </summary>
        private void CBCalculationFormula_DropDownClosed(object sender, EventArgs e)
        {
            if (m_SelectedItemOnDropDown != (string)CBCalculationFormula.SelectedItem)
                CalculationFormulaSelectedIndexChanged();
        }

        private void CBCalculationFormula_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalculationFormulaSelectedIndexChanged();
        }

        /// <summary>
        /// Single path for formula changes. It returns while the list is open or when the
        /// description equals the last one handled, which also absorbs a SelectedIndexChanged that
        /// arrives after DropDownClosed has already processed the item.
        /// </summary>
        private void CalculationFormulaSelectedIndexChanged()
        {
            if (CBCalculationFormula.DroppedDown)
            {
                return;
            }
            string sFunctionText = (string)CBCalculationFormula.SelectedItem;
            if (sFunctionText == m_DescriptionOfSelectedFunction)
            {
                return;
            }
            else
            {
                m_DescriptionOfSelectedFunction = sFunctionText;
            }

            // The calculation is fetched after the description is recorded. If it is null, the
            // description still counts as handled and no view update follows.
            m_NewCalculation = m_Presenter.GetActualCalculation();
            //fill parameter dialog of the calculation
            if (m_NewCalculation != null)
            {
                // Locks the calculation instance so that other code locking the same object does
                // not see it half reset.
                lock (m_NewCalculation)
                {
                    // " Undefined" clears the unit type and type, sets NoRefIDs to -1 (no inputs)
                    // and replaces ten operands with Operand(0), so Operands must have at least
                    // ten elements.
                    if (m_DescriptionOfSelectedFunction == " Undefined")
                    {
                        m_NewCalculation.RefUnitTypeId = 0;
                        m_NewCalculation.Type = Calculation.CTypes.Undefined;
                        m_NewCalculation.NoRefIDs = -1;
                        for (int i = 0; i < 10; i++)
                        {
                            m_NewCalculation.Operands[i] = new Operand(0);
                        }
                        CBCalculationFormula.BackColor = EColors.error;
                        toolTip1.SetToolTip(this.CBCalculationFormula, "Formula is not defined.");
                        LInputMeasurements.Visible = false;
                       

                    }
                    else
                    {
                        CBCalculationFormula.BackColor = SystemColors.Window;
                        toolTip1.SetToolTip(this.CBCalculationFormula, "Formula of the calculation.");
                        LInputMeasurements.Visible = true;
                    }

                    // The presenter rebuilds the input area for the chosen formula. The flag set
                    // next is saved by UpdateCalculationArray on its next run.
                    m_Presenter.AdjustViewOnSelectedFormula(sFunctionText,m_NewCalculation);
                    m_bFunctionIsChanged = true;
                }
            }
        }

        /// <summary>
        /// Any typing clears the name's error color; ProveOfDuplicateCalculationName checks the
        /// name again when focus leaves.
        /// </summary>
        private void EBCalcName_TextChanged(object sender, EventArgs e)
        {
            TextBox textField = (TextBox)sender;

            textField.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Checks the name and hides the archive checkbox for a duplicated calculated measurement.
        /// </summary>
        public void SetCalculatedObjectOnDuplicateState()
        {
            ProveOfDuplicateCalculationName();
            CheckboxCalculationArchive.Visible = false;
        }

        /// <summary>
        /// Checks the typed name against the current calculation and writes it into
        /// m_NewCalculation. Nothing happens while the name box is disabled. An empty name clears
        /// Name and always counts as a change. Code 0 stores the name if it differs. Code 1 stores
        /// it too, but counts it as a change only when it was typed by the user. Code 2 stores it
        /// if it differs and marks it in red. Invalid and duplicate names are therefore still
        /// written to the calculation.
        /// </summary>
        private void ProveOfDuplicateCalculationName()
        {
            m_NewCalculation = m_Presenter.GetActualCalculation();

            if (m_NewCalculation != null)
            {
                Calculation tempCalc = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy(m_NewCalculation);
                tempCalc.Name = EBCalcName.Text;

                if (EBCalcName.Enabled == true)
                {
                    if (EBCalcName.Text == "")
                    {
                        m_NewCalculation.Name = "";
                        EBCalcName.BackColor = EColors.error;
                        toolTip1.SetToolTip(this.EBCalcName, "Please enter a name.");
                        m_bCalcNameIsChanged = true;
                    }
                    else
                    {
                        switch (m_Presenter.CheckOnValidName(tempCalc))
                        {

                            case 0: //correct name
                                EBCalcName.BackColor = SystemColors.Window;
                                if (m_NewCalculation.Name != EBCalcName.Text)
                                {
                                    m_NewCalculation.Name = EBCalcName.Text;
                                    m_bCalcNameIsChanged = true;
                                }
                                break;
                            case 1: //invalid string
                                m_NewCalculation.Name = tempCalc.Name;
                                EBCalcName.BackColor = EColors.error;
                                if (!m_bCalcNameIsChangedByNewCalc)
                                {
                                    m_bCalcNameIsChanged = true;
                                }
                                break;

                            case 2: //duplicate name
                                EBCalcName.BackColor = EColors.error;
                                if (m_NewCalculation.Name != EBCalcName.Text)
                                {
                                    m_NewCalculation.Name = EBCalcName.Text;
                                    m_bCalcNameIsChanged = true;
                                }
                                break;
                        }
                    }
                }
            }
            else
            {
                ProofCalcDetailsCursor();
                ErrorInfoHandler.Show("The actual calculation is not initialized.", "ProveOfDuplicateCalculationName");
            }

            // Always resets, so a name filled in by code is exempt from exactly one check.
            m_bCalcNameIsChangedByNewCalc = false;
        }

        /// <summary>
        /// Applies a formula choice to the current calculation, which is replaced by the result of
        /// HCloner.DeepCopy. A null function clears inputs, function and unit type. With
        /// bTakeOldParameters the operands stay and the unit type is taken only if the function
        /// defines one; otherwise the unit type comes from the function and ten operands are reset.
        /// When bState is true the change is saved immediately.
        /// </summary>
        public void SetValueOfCalcFunctionIsChanged(bool bState, Func MyFunction, bool bTakeOldParameters)
        {
            m_NewCalculation = m_Presenter.GetActualCalculation();
            m_NewCalculation = HCloner.DeepCopy(m_NewCalculation);

            if (MyFunction == null)
            {
                m_NewCalculation.NoRefIDs = -1;
                m_NewCalculation.RefFunctionID = 0;
                m_NewCalculation.RefUnitTypeId = 0;

                m_bFunctionIsChanged = bState;
                if (m_bFunctionIsChanged == true)
                {
                    // The title flag is cleared first because UpdateCalculationArray drops every
                    // pending change while that flag is set.
                    m_Presenter.SetTreeviewTitelChanged(false);
                    UpdateCalculationArray();
                }
            }
            else
            {
                if (bTakeOldParameters == true)
                {
                    if (MyFunction.RefUnitTypeID != 0)
                        m_NewCalculation.RefUnitTypeId = MyFunction.RefUnitTypeID;
                }
                else
                {
                    m_NewCalculation.RefUnitTypeId = MyFunction.RefUnitTypeID;
                    for (int i = 0; i < 10; i++)
                    {
                        m_NewCalculation.Operands[i] = new Operand(0);
                    }
                }

                m_NewCalculation.RefFunctionID = MyFunction.FunctionID;

                // NoRefIDs is the index of the last input: three inputs give 2 and zero inputs
                // give -1, which is the same value that the null-function branch sets.
                m_NewCalculation.NoRefIDs = (Int16)MyFunction.InputCount;
                m_NewCalculation.NoRefIDs = (Int16)(m_NewCalculation.NoRefIDs - 1);

                m_bFunctionIsChanged = bState;
                if (m_bFunctionIsChanged == true)
                {
                    m_Presenter.SetTreeviewTitelChanged(false);
                    UpdateCalculationArray();
                }
            }
        }

        /// <summary>
        /// Stores a dropped list view measurement as operand iParameterIndex. Only the first
        /// selected item is used, and m_NewCalculation must be set. The drop is stored only when
        /// the input label's text equals the unit of the dropped measurement. For example, a label
        /// showing "Phasor" that the earlier ValidateInput call has changed to "V" accepts a "V"
        /// measurement. A label still showing "Phasor" accepts nothing, and the drop is then
        /// silently ignored.
        /// </summary>
        private void SaveInputParameters(DragEventArgs e, int iParameterIndex)
        {
            string sUnitTypeOfSelectedDevice = "";
            string sMeasurementOfSelectedItem = "";
            string sUnitType = "";
            short iSubTypeMySelectedItem = 0;
            ListView.SelectedListViewItemCollection SelectedListViewItemCollection = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));
            if (SelectedListViewItemCollection == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            ListViewItemTagData MyListViewItemTagData = (ListViewItemTagData)SelectedListViewItemCollection[0].Tag;

            sUnitTypeOfSelectedDevice = m_Presenter.GetUnitTypeByDeviceIDAsString(MyListViewItemTagData.MeasurementId, out iSubTypeMySelectedItem);
            sUnitType = LInputs[iParameterIndex].Text;
            if (sUnitType == sUnitTypeOfSelectedDevice)
            {
                m_ListViewItemTagData[iParameterIndex] = (ListViewItemTagData)SelectedListViewItemCollection[0].Tag;
                m_NewCalculation.Operands[iParameterIndex].Type = Operand.OperandType.Measurement;
                m_NewCalculation.Operands[iParameterIndex].RefID = (uint)m_ListViewItemTagData[iParameterIndex].MeasurementId;

                // The reference may point to a plain measurement or to another calculation, so
                // both are looked up by name. If neither exists, an error is shown and the entry
                // gets an empty name.
                Measurement MyMeasurement = m_Presenter.GetMeasurementByID(m_NewCalculation.Operands[iParameterIndex].RefID);
                if (MyMeasurement != null)
                {
                    sMeasurementOfSelectedItem = MyMeasurement.Name;
                }
                else
                {
                    Calculation MyCalculation = HCloner.DeepCopy(m_Presenter.GetCalculationByID(m_NewCalculation.Operands[iParameterIndex].RefID));
                    if (MyCalculation != null)
                    {
                        sMeasurementOfSelectedItem = MyCalculation.Name;
                    }
                    else
                    {
                        ProofCalcDetailsCursor();
                        ErrorInfoHandler.Show("It couldn't be found any Measurement or calculation with the ID:" + m_NewCalculation.Operands[iParameterIndex].RefID.ToString(m_Ci), "The ID couldn't be found");
                    }
                }

                EBCalcFormulaEntrys[iParameterIndex].Text = sMeasurementOfSelectedItem;
                EBCalcFormulaEntrys[iParameterIndex].Tag = m_NewCalculation.Operands[iParameterIndex];

                // The tree view is refreshed at once, while saving is left to the caller through
                // m_bMeasurementIsChanged.
                m_Presenter.UpdateCalculationInTreeview(m_NewCalculation);

                m_bMeasurementIsChanged = true;
            }
        }

        /// <summary>
        /// Saves a typed constant into operand iParameterIndex of the current calculation, unless
        /// the tree's root node is selected. Text that does not parse becomes NaN and is marked as
        /// an error.
        /// </summary>
        private void SaveInputParametersConstantValue(TextBox calcFormEntry, int iParameterIndex)
        {
            m_NewCalculation = m_Presenter.GetActualCalculation();
            if (m_NewCalculation != null)
            {
                lock (m_NewCalculation)
                {
                    if (!m_Presenter.IsSelectedNodeRoot())
                    {
                        double dValue = 0;
                        bool bIsDouble = double.TryParse(calcFormEntry.Text,
                            System.Globalization.NumberStyles.Float,
                            m_Ci, out dValue);
                        if (bIsDouble)
                        {
                            calcFormEntry.BackColor = SystemColors.Window;
                            toolTip1.SetToolTip(calcFormEntry, "Value of the calculation");
                        }
                        else
                        {
                            dValue = double.NaN;
                            calcFormEntry.BackColor = EColors.error;
                            toolTip1.SetToolTip(calcFormEntry, "Value is not valid.");
                        }

                        // NaN never equals itself, so both IsNaN tests keep NaN from being saved
                        // over NaN. Traces: old NaN and new NaN do nothing, old 2 and new 2 do
                        // nothing, old 2 and new NaN store NaN, old NaN and new 3 store 3.
                        if ((m_NewCalculation.Operands[iParameterIndex].ConstValue != dValue &&
                            !double.IsNaN(m_NewCalculation.Operands[iParameterIndex].ConstValue))
                            || (m_NewCalculation.Operands[iParameterIndex].ConstValue != dValue &&
                            !double.IsNaN(dValue)))
                        {

                            //save entry
                            m_NewCalculation.Operands[iParameterIndex].RefID = 0;
                            m_NewCalculation.Operands[iParameterIndex].Type = Operand.OperandType.ConstValue;
                            m_NewCalculation.Operands[iParameterIndex].ConstValue = dValue;
                            m_Presenter.SetTreeviewTitelChanged(false);
                            EBCalcFormulaEntrys[iParameterIndex].Tag = m_NewCalculation.Operands[iParameterIndex];
                            m_Presenter.UpdateCalculationInTreeview(m_NewCalculation);
                            m_bMeasurementIsChanged = true;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Proofs if the measurement ist from the right type and yes
        /// whether it is checked already if there are other measurements plugged in
        /// </summary>
        /// <param name="sLInputText">control Lable text to differ analog and Phasor</param>
        /// <param name="e">Releaseargument of Box o drop</param>
        /// <returns>true if Input is valid otherwise false</returns>
        private bool ValidateInput(String sLInputText, DragEventArgs e, int iElementIndex)
        {
            // Rejects a drag that carries no ListView selection, that would reference the edited
            // calculation itself, or that repeats the measurement already in this slot. A category
            // label ("Analog", "Phasor", "Digital") with a unit of that category is passed to
            // CheckInputParametersOnInsertedMeasurement. A label that already shows a concrete
            // unit accepts only that exact unit. For example, a label "Analog" rejects an "A"
            // measurement.
            string sUnitTypeOfSelectedDevice = "";
            Int16 shUnitTypeId = 0;
            bool bReturnValue = false;

            ListView.SelectedListViewItemCollection SelectedListViewItemCollection =
                (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));
            if (SelectedListViewItemCollection == null)
                return false;
            ListViewItemTagData MyListViewItemTagData = (ListViewItemTagData)SelectedListViewItemCollection[0].Tag;

            sUnitTypeOfSelectedDevice = m_Presenter.GetUnitTypeByDeviceIDAsString(MyListViewItemTagData.MeasurementId, out shUnitTypeId);


            // Reads m_NewCalculation without a null check, so a calculation must already be loaded
            // when the drag reaches an entry.
            if (m_NewCalculation.ID == (uint)MyListViewItemTagData.MeasurementId)
                return false;

            if (m_NewCalculation.Operands[iElementIndex].RefID == (uint)MyListViewItemTagData.MeasurementId)
                return false;

            if (sLInputText == "Analog")
            {
                switch (sUnitTypeOfSelectedDevice)
                {
                    case "W":
                        bReturnValue = CheckInputParametersOnInsertedMeasurement(sUnitTypeOfSelectedDevice, shUnitTypeId, "Analog");
                        break;
                    case "VAr":
                        bReturnValue = CheckInputParametersOnInsertedMeasurement(sUnitTypeOfSelectedDevice, shUnitTypeId, "Analog");
                        break;
                    case "VA":
                        bReturnValue = CheckInputParametersOnInsertedMeasurement(sUnitTypeOfSelectedDevice, shUnitTypeId, "Analog");
                        break;
                    case "Degree":
                        bReturnValue = CheckInputParametersOnInsertedMeasurement(sUnitTypeOfSelectedDevice, shUnitTypeId, "Analog");
                        break;
                    case "Hz":
                        bReturnValue = CheckInputParametersOnInsertedMeasurement(sUnitTypeOfSelectedDevice, shUnitTypeId, "Analog");
                        break;
                    case "Hz/s":
                        bReturnValue = CheckInputParametersOnInsertedMeasurement(sUnitTypeOfSelectedDevice, shUnitTypeId, "Analog");
                        break;
                    default:
                        break;
                }
            }
            if (sLInputText == "Phasor")
            {
                switch (sUnitTypeOfSelectedDevice)
                {
                    case "A":
                        bReturnValue = CheckInputParametersOnInsertedMeasurement(sUnitTypeOfSelectedDevice, shUnitTypeId, "Phasor");
                        break;
                    case "V":
                        bReturnValue = CheckInputParametersOnInsertedMeasurement(sUnitTypeOfSelectedDevice, shUnitTypeId, "Phasor");
                        break;
                    default:
                        break;
                }
            }
            if (sLInputText == "Digital")
            {
                switch (sUnitTypeOfSelectedDevice)
                {
                    case " ":
                        bReturnValue = CheckInputParametersOnInsertedMeasurement(sUnitTypeOfSelectedDevice, shUnitTypeId, "Digital");
                        break;
                    default:
                        break;
                }
            }
            // This exact-unit test runs last and can only turn the result into true.
            if (sLInputText == sUnitTypeOfSelectedDevice)
            {
                bReturnValue = true;
            }

            return bReturnValue;
        }

        /// <summary>
        /// Records the unit type chosen by a drop. Only an unset unit type (0) is replaced, and
        /// that also marks the next save as an UPDATE. In both cases the presenter aligns the input
        /// unit types and a measurement change is flagged. The calculation's type is then derived
        /// from the stored unit type.
        /// </summary>
        public void SetUnitTypeIDInActualCalculation(Int16 shUnitTypeId)
        {
            if (m_NewCalculation.RefUnitTypeId == 0)
            {
                m_NewCalculation.RefUnitTypeId = shUnitTypeId;
                m_Presenter.OnSetCalculationInputUnitTypesToDefinedUnittype(m_NewCalculation, shUnitTypeId);
                m_bMeasurementIsChanged = true;
                m_bRefUnitTypeIdChanged = true;
            }
            else
            {
                m_Presenter.OnSetCalculationInputUnitTypesToDefinedUnittype(m_NewCalculation, shUnitTypeId);
                m_bMeasurementIsChanged = true;
            }
            // Mapping from unit type to type: 0 gives Undefined, 1 and 2 Phasor, 3 to 8 Analog and
            // 9 Digital. Any other value leaves the type unchanged.
            switch (m_NewCalculation.RefUnitTypeId)
            {
                case 0:
                    m_NewCalculation.Type = Calculation.CTypes.Undefined;
                    break;
                case 1:
                    m_NewCalculation.Type = Calculation.CTypes.Phasor;
                    break;
                case 2:
                    m_NewCalculation.Type = Calculation.CTypes.Phasor;
                    break;
                case 3:
                    m_NewCalculation.Type = Calculation.CTypes.Analog;
                    break;
                case 4:
                    m_NewCalculation.Type = Calculation.CTypes.Analog;
                    break;
                case 5:
                    m_NewCalculation.Type = Calculation.CTypes.Analog;
                    break;
                case 6:
                    m_NewCalculation.Type = Calculation.CTypes.Analog;
                    break;
                case 7:
                    m_NewCalculation.Type = Calculation.CTypes.Analog;
                    break;
                case 8:
                    m_NewCalculation.Type = Calculation.CTypes.Analog;
                    break;
                case 9:
                    m_NewCalculation.Type = Calculation.CTypes.Digital;
                    break;
            }
        }

        /// <summary>
        /// Counts phasor inputs and inputs that are analog or user input. It shows an error when
        /// the number of labels that read "Phasor" differs from the phasor input count, but
        /// continues anyway. It returns true when every input falls into one of these kinds. For
        /// inputs Phasor, Phasor, UserInput with two "Phasor" labels there is no message and 2 + 1
        /// = 3 returns true.
        /// </summary>
        private bool CheckOnPhasorAndAnalogParameterTypes(Func MyFunc, Int32 iParameterCount)
        {
            bool bSetNewUnittype = false;

            Int32 iPhasorCount = 0;
            Int32 iAllParameterCount = 0;
            Int32 iCounter = 0;

            for (iCounter = 0; iCounter < MyFunc.InputCount; iCounter++)
            {
                if (MyFunc.InType[iCounter] == Func.EInOutType.Phasor)
                    iPhasorCount++;

                if ((MyFunc.InType[iCounter] == Func.EInOutType.Analog) || (MyFunc.InType[iCounter] == Func.EInOutType.UserInput) || (MyFunc.InType[iCounter] == Func.EInOutType.UserInput))
                    iAllParameterCount++;
            }

            if (iParameterCount != iPhasorCount)
            {
                ErrorInfoHandler.Show("All of the input phasor parameters are not set.", "CheckOnPhasorAndAnalogParameterTypes");
            }

            iPhasorCount = iPhasorCount + iAllParameterCount;
            if (iPhasorCount == MyFunc.InputCount)
            {
                bSetNewUnittype = true;
            }

            return bSetNewUnittype;
        }

        /// <summary>
        /// Tests whether any input label still shows the category sMeasurementType; during a drop
        /// it also fixes labels and unit type. The function is looked up from the stored
        /// description, and its InputCount must not exceed the seven labels.
        /// </summary>
        private bool CheckInputParametersOnInsertedMeasurement(string sUnitTypeOfSelectedDevice, Int16 shUnitTypeId, string sMeasurementType)
        {
            Int32 iParameterCount = 0;
            bool bParameterFound = false;
            Func MyFunc = m_Presenter.GetFuncFromDescription(m_DescriptionOfSelectedFunction);

            // Each label is tested before the last-input decision in the same iteration, so the
            // count used for that decision includes the last label.
            for (ushort iCounter = 0; iCounter < MyFunc.InputCount; iCounter++)
            {
                if (this.LInputs[iCounter].Text == sMeasurementType)
                {
                    iParameterCount++;
                    // Every label that still shows the category is replaced by the unit of the
                    // dropped measurement. Later drops into those slots must then match that unit
                    // exactly. Dragging over an entry only checks.
                    if (m_bMeasurementIsDropped)
                        this.LInputs[iCounter].Text = sUnitTypeOfSelectedDevice;
                    bParameterFound = true;
                }

                // The unit type is decided only once, on the last input of a drop. It is decided
                // when every input label held the category, or, for phasors, when every input is a
                // phasor, analog or user input.
                if (m_bMeasurementIsDropped && iCounter + 1 == MyFunc.InputCount)
                {
                    if (iParameterCount == MyFunc.InputCount)
                    {
                        SetUnitTypeIDInActualCalculation(shUnitTypeId);
                    }
                    else if (sMeasurementType == "Phasor")
                    {
                        if (CheckOnPhasorAndAnalogParameterTypes(MyFunc, iParameterCount))
                        {
                            SetUnitTypeIDInActualCalculation(shUnitTypeId);
                        }
                    }
                }
            }
            // DragEnter uses this result to allow or refuse the drop.
            return bParameterFound;
        }

        /// <summary>
        /// Drops a measurement into the entry that raised the event. The slot index is the sender's
        /// position in EBCalcFormulaEntrys.
        /// </summary>
        private void EBCalcFormulaEntry_DragDrop(object sender, DragEventArgs e)
        {
            int iParameterIndex = Array.IndexOf(EBCalcFormulaEntrys, (TextBox)sender);
            // The labels and the unit type take the dropped measurement before it is saved.
            m_bMeasurementIsDropped = true;
            // The return value is not used here; SaveInputParameters decides whether to store the
            // drop by comparing the label, possibly rewritten by this call, with the measurement's
            // unit.
            ValidateInput(this.LInputs[iParameterIndex].Text, e, iParameterIndex);
            // Cleared at once, so later DragEnter checks only test and do not rewrite labels.
            m_bMeasurementIsDropped = false;
            SaveInputParameters(e, iParameterIndex);
            // The entry gets its normal appearance and default tooltip back even when the drop was
            // not stored.
            this.EBCalcFormulaEntrys[iParameterIndex].BackColor = SystemColors.Window;
            SetFontStyle(this.EBCalcFormulaEntrys[iParameterIndex], FontStyle.Regular);
            toolTip1.SetToolTip(this.EBCalcFormulaEntrys[iParameterIndex], toolTipTextNumbers[iParameterIndex] + " parameter of the formula");
            if (m_NewCalculation != null)
            {
                if (m_bMeasurementIsChanged)
                {
                    m_Presenter.SetTreeviewTitelChanged(false);
                    UpdateCalculationArray();
                }
            }
        }

        /// <summary>
        /// Sets Copy when ValidateInput accepts the data and None otherwise, so Windows Forms shows
        /// the no-drop cursor and no DragDrop event follows.
        /// </summary>
        private void EBCalcFormulaEntry_DragEnter(object sender, DragEventArgs e)
        {
            int iIndex = Array.IndexOf(EBCalcFormulaEntrys, (TextBox)sender);
            if (ValidateInput(this.LInputs[iIndex].Text, e, iIndex))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Remembers the text for EBCalcFormulaEntry_Leave. Editable entries are cleared when they
        /// show an italic placeholder or text that is not a number. "Enter value" in italics and a
        /// measurement name are both cleared, while "3.5" stays. Setting Text in code leaves
        /// TextBox.Modified false, which the Leave handler depends on.
        /// </summary>
        private void EBCalcFormulaEntry_Enter(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            m_TextOfLastEnteredEBCalcFormularEntry = textBox.Text;
            //delete default content
            if ((! textBox.ReadOnly))
            {
                double dConstValue;
                bool bIsDouble = Double.TryParse(textBox.Text,
                   System.Globalization.NumberStyles.Float,
                   m_Ci, out dConstValue);
                if ((textBox.Font.Italic == true) || (bIsDouble == false))
                {
                    textBox.Text = "";
                    SetFontStyle(textBox, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Typing or programmatic text changes remove the error color. Validation comes again on
        /// Leave or when the presenter refills the entry.
        /// </summary>
        private void EBCalcFormulaEntry_TextChanged(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Saves only a real difference. SetArchiveState sets Checked from the calculation, which
        /// raises this event, but the values match and nothing is saved.
        /// </summary>
        private void CheckboxCalculationArchive_CheckedChanged(object sender, EventArgs e)
        {
            if (m_NewCalculation != null)
            {
                if (m_NewCalculation.Archive != CheckboxCalculationArchive.Checked)
                {
                    m_NewCalculation.Archive = CheckboxCalculationArchive.Checked;
                    m_bArchiveIsChanged = true;
                    UpdateCalculationArray();
                }
            }
        }

        /// <summary>
        /// Keeps the result of HCloner.DeepCopy of the given calculation as the edited calculation.
        /// A null argument leaves the current one unchanged.
        /// </summary>
        public void SaveActualCalculation(Siemens.Energy.Siguard.Engineer.Common.Interfaces.Calculation MyCalculation)
        {
            if (MyCalculation != null)
            {
                m_NewCalculation = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy(MyCalculation);
            }
        }

        /// <summary>
        /// Saves at most one pending change per call. The order is formula, factor, name, archive,
        /// then measurement, and other flags stay set for a later call. A set title flag discards
        /// every pending change and clears itself. With the tree's root node selected, or with no
        /// calculation, nothing is saved and the flags remain.
        /// </summary>
        public void UpdateCalculationArray()
        {

            if (m_Presenter.GetTreeviewTitelChanged() == true)
            {
                m_bFunctionIsChanged = false;
                m_bFactorIsChanged = false;
                m_bCalcNameIsChanged = false;
                m_bArchiveIsChanged = false;
                m_bMeasurementIsChanged = false;
                m_Presenter.SetTreeviewTitelChanged(false);
            }
            else
            {
                if (m_Presenter.IsSelectedNodeRoot() == false)
                {
                    if (m_NewCalculation != null)
                    {
                        // A formula change is an UPDATE. Afterwards the tree item is refreshed and
                        // the presenter fills the parameters into this view again.
                        if (m_bFunctionIsChanged)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            m_Presenter.UpdateActualCalculation(m_NewCalculation, eProjectUpdateType.UPDATE);

                            m_Presenter.DoUpdateItemInCalculationsTreeView(m_NewCalculation);
                            m_Presenter.OnSetCalcParametersInCalculationDetails(this, new EventArgs());
                            m_bFunctionIsChanged = false;
                            this.Cursor = Cursors.Default;

                        }
                        else if (m_bFactorIsChanged)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            // double.Equals treats two NaNs as equal, unlike ==, so an invalid
                            // factor shows as an empty field before it is saved.
                            if (m_NewCalculation.Factor.Equals(double.NaN))
                            {
                                EBCalcFactor.Text = "";
                            }

                            m_Presenter.UpdateActualCalculation(m_NewCalculation, eProjectUpdateType.MODIFICATION);

                            m_Presenter.DoUpdateItemInCalculationsTreeView(m_NewCalculation);

                            m_bFactorIsChanged = false;
                            this.Cursor = Cursors.Default;

                        }
                        else if (m_bCalcNameIsChanged == true)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            // An empty name is replaced by a name the presenter generates from the
                            // calculation ID.
                            if (m_NewCalculation.Name == "")
                            {
                                m_NewCalculation.Name = m_Presenter.GetNewCalculationName(m_NewCalculation.ID);
                            }

                            // m_NewCalculation is saved from a copy and then set back from that
                            // copy, so it keeps the values it had before UpdateActualCalculation,
                            // whatever that call does to the object passed in.
                            Calculation tempCalc = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy(m_NewCalculation);

                            m_Presenter.UpdateActualCalculation(m_NewCalculation, eProjectUpdateType.UPDATE);
                            m_NewCalculation = Siemens.Energy.Siguard.Engineer.Common.Interfaces.HCloner.DeepCopy(tempCalc);


                            m_Presenter.DoUpdateItemInCalculationsTreeView(m_NewCalculation);
                            // Shows the stored name, which may be the generated one.
                            EBCalcName.Text = m_NewCalculation.Name;
                            m_bCalcNameIsChanged = false;
                            this.Cursor = Cursors.Default;

                        }
                        else if (m_bArchiveIsChanged == true)
                        {
                            this.Cursor = Cursors.WaitCursor;

                            // Archive changes are saved as a MODIFICATION without refreshing the
                            // tree or the parameters.
                            m_Presenter.UpdateActualCalculation(m_NewCalculation, eProjectUpdateType.MODIFICATION);

                            m_bArchiveIsChanged = false;
                            this.Cursor = Cursors.Default;

                        }
                        else if (m_bMeasurementIsChanged)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            // The first unit type set by a drop turns the save into an UPDATE;
                            // other input changes are a MODIFICATION. The parameters are reloaded
                            // before the tree item is refreshed.
                            if (m_bRefUnitTypeIdChanged)
                            {
                                m_Presenter.UpdateActualCalculation(m_NewCalculation, eProjectUpdateType.UPDATE);
                                m_bRefUnitTypeIdChanged = false;
                            }
                            else
                            {
                                m_Presenter.UpdateActualCalculation(m_NewCalculation, eProjectUpdateType.MODIFICATION);
                            }
                            m_Presenter.OnSetCalcParametersInCalculationDetails(this, new EventArgs());
                            m_Presenter.DoUpdateItemInCalculationsTreeView(m_NewCalculation);
                            m_bMeasurementIsChanged = false;

                            this.Cursor = Cursors.Default;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the calculation's archive flag; the resulting CheckedChanged saves nothing because
        /// the values already match.
        /// </summary>
        public void SetArchiveState(Siemens.Energy.Siguard.Engineer.Common.Interfaces.Calculation calculation)
        {
            CheckboxCalculationArchive.Checked = calculation.Archive;
        }

        /// <summary>
        /// Return moves focus forward to the next tab stop and wraps at the end. This makes the
        /// Leave handler run, and that handler saves. The archive checkbox uses this handler as
        /// well.
        /// </summary>
        private void EBCalcName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SelectNextControl((Control)sender, true, false, true, true);
            }
        }

        /// <summary>
        /// The flag is cleared before the check, so only this check's result decides whether
        /// anything is saved.
        /// </summary>
        private void EBCalcName_Leave(object sender, EventArgs e)
        {
            m_bCalcNameIsChanged = false;
            ProveOfDuplicateCalculationName();
            if (m_NewCalculation != null)
            {
                if (m_bCalcNameIsChanged)
                {
                    m_Presenter.SetTreeviewTitelChanged(false);
                    UpdateCalculationArray();
                }
            }
        }

        private void EBCalcFactor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SelectNextControl((Control)sender, true, false, true, true);
            }
        }

        /// <summary>
        /// Lets through digits, backspace (code 8) and Unicode punctuation, which includes '.', ','
        /// and '-'. Letters such as 'e' and the '+' sign, which is a math symbol, are swallowed.
        /// Text that is pasted does not pass through here, so EBCalcFactor_Leave still parses and
        /// checks the value.
        /// </summary>
        private void EBCalcFactor_KeyPress(object sender, KeyPressEventArgs e)
        {


            if ((!char.IsDigit(e.KeyChar)) && e.KeyChar != 8 && !char.IsPunctuation(e.KeyChar))
            {
                e.Handled = true;


            }
        }

        /// <summary>
        /// Parses the factor of the current calculation when focus leaves, unless the root node is
        /// selected. Unparsable text is stored as NaN and marked in red. The NaN-aware comparison
        /// is the same as for constant operands: "abc" over a factor of 2 stores NaN, and an
        /// unchanged 2 stores nothing. The calculation array and the tree are updated every time,
        /// but a save is requested only for a factor change.
        /// </summary>
        private void EBCalcFactor_Leave(object sender, EventArgs e)
        {
            double d = 0;
            m_NewCalculation = m_Presenter.GetActualCalculation();

            if (m_NewCalculation != null)
            {
                lock (m_NewCalculation)
                {
                    if (!m_Presenter.IsSelectedNodeRoot())
                    {

                        bool bIsDouble = false;
                        bIsDouble = double.TryParse(EBCalcFactor.Text,
                                                    System.Globalization.NumberStyles.Float,
                                                    m_Ci, out d);
                        if (bIsDouble == true)
                        {
                            EBCalcFactor.BackColor = SystemColors.Window;
                            toolTip1.SetToolTip(this.EBCalcFactor, "Factor value of the calculation");
                        }
                        else
                        {
                            d = double.NaN;
                            EBCalcFactor.BackColor = EColors.error;
                            toolTip1.SetToolTip(this.EBCalcFactor, "Factor value is not valid.");
                        }

                        if ((m_NewCalculation.Factor != d &&
                            !double.IsNaN(m_NewCalculation.Factor)) ||
                            (m_NewCalculation.Factor != d &&
                            !double.IsNaN(d)))
                        {

                            m_NewCalculation.Factor = d;
                            m_bFactorIsChanged = true;
                            // Clears the title flag before UpdateCalculationArray runs, so the
                            // factor change is not discarded.
                            m_Presenter.SetTreeviewTitelChanged(false);
                        }

                        m_Presenter.UpdateCalculationInCalculationArray(m_NewCalculation);
                        m_Presenter.UpdateCalculationInTreeview(m_NewCalculation);

                        if ((m_NewCalculation != null) && (m_bFactorIsChanged == true))
                        {
                            UpdateCalculationArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Return moves focus on from the formula list, like the other editing controls.
        /// </summary>
        private void CBCalculationFormula_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SelectNextControl((Control)sender, true, false, true, true);
            }
        }

        /// <summary>
        /// Return moves focus on, and the entry's Leave handler then stores the typed value.
        /// </summary>
        private void EBCalcFormulaEntry_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SelectNextControl((Control)sender, true, false, true, true);
            }
        }

        /// <summary>
        /// Modified is true only after user typing, and only then is the text saved as a constant;
        /// an emptied box is saved as NaN. If the Enter handler cleared the box and nothing was
        /// typed, the remembered text comes back in red. Any entry still empty then gets its
        /// placeholder again. A save follows when some input change is pending.
        /// </summary>
        private void EBCalcFormulaEntry_Leave(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            int iParameterIndex = Array.IndexOf(EBCalcFormulaEntrys, (TextBox)sender);
            if (textBox.Modified)
            {
                SaveInputParametersConstantValue(textBox, iParameterIndex);
            }
            else
            {
                if (string.IsNullOrEmpty(textBox.Text))
                {
                    textBox.Text = m_TextOfLastEnteredEBCalcFormularEntry;
                    textBox.BackColor = EColors.error;
                }
            }
            if (string.IsNullOrEmpty(textBox.Text))
            {
                SetEntryEmptyHelpText(textBox);
            }

            
            if (m_NewCalculation != null)
            {
                if (m_bMeasurementIsChanged)
                {
                    UpdateCalculationArray();
                }
            }
        }

        /// <summary>
        /// Matches an optional sign, one or more digits, an optional invariant decimal separator
        /// and more digits. "-12.5" and "12." match, ".5" and "1e3" do not. The separator is
        /// escaped so that it is read literally inside the character class.
        /// </summary>
        private bool IsTextRegular(string text)
        {
            string value = "^[-+]?[0-9]+[\\" + m_Ci.NumberFormat.NumberDecimalSeparator + "]?[0-9]*$";
            Regex rx = new Regex(value);

            return rx.IsMatch(text);
        }

        /// <summary>
        /// Replaces the font only when its style differs, and the new font always uses the fixed
        /// family and size of the designer. An italic style is what marks a placeholder in the
        /// input entries.
        /// </summary>
        private void SetFontStyle(Control ctrl, FontStyle style)
        {
            if (ctrl.Font.Style != style)
            {
                ctrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, style);
            }
        }
        #endregion

        #region IView Members

        /// <summary>
        /// Set the Presenter.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly",
            Justification = "CAB")]
        [CreateNew]
        public CalculationDetailsPresenter Presenter
        {
            // Links presenter and view both ways. It must be set before OnLoad, which calls
            // m_Presenter.OnViewReady.
            set
            {
                m_Presenter = value;
                m_Presenter.View = this;

            }
        }

        #endregion

        #region Private Attributes

        /// <summary>
        /// The presenter, assigned through the Presenter property and disposed together with this
        /// control.
        /// </summary>
        private CalculationDetailsPresenter m_Presenter;

        #endregion

        /// <summary>
        /// Disposes the presenter together with the designer components when disposing is true, so
        /// this control owns its presenter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_Presenter != null)
                {
                    m_Presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
