/*
 * Declares what the calculation details part must answer to: resetting, hiding and enabling its
 * controls, showing a calculation's name, factor and id, listing the functions, filling each input
 * entry from an operand, and saving or updating the edited calculation. The Func, Operand and
 * Calculation types come from the common interfaces.
 */
using System;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.CalculationModule
{
    /// <summary>
    /// What the calculation details must show: name, factor, archive flag, formula and its inputs.
    /// </summary>
    public interface ICalculationDetails
    {
        void SetToStandardState();
        void ProofCalcDetailsCursor();
        void ShowCalcnameAndCalcfactor(string sCalcname, string sCalcfactor, uint uiCalcID);
        void SetInputTextboxesBackgroundColor(Int32 iInputCounts);
        void SetControlsOnUnvisible();
        void SetInputControlsOnUnvisible();
        /// <summary>
        /// One call fills a single input entry, chosen by indexInput, with the measurement name,
        /// operand, function and calculation it belongs to.
        /// </summary>
        void SetEntriesInControls(int indexInput, string measurementName, Operand operand, Func currentFunc, Calculation currentCalculation);
        void FillCBFunctionNames(Func[] Funcs, Int32 iNoFuncs);
        void ShowFormulaDetails(Func MyFunction);
        void EnableRequiredControls();
        void EnableArchiveCheckbox();
        void ShowFormulaName(Func currentFunction);
        void SetTreeViewTitleIsChanged();
        void SetCalculatedObjectOnDuplicateState();
        void SetValueOfCalcFunctionIsChanged(bool bState, Func MyFunction, bool bTakeOldParameters);
        void SaveActualCalculation(Calculation MyCalculation);
        void UpdateCalculationArray();
        void SetArchiveState(Calculation calculation);
    }
}
