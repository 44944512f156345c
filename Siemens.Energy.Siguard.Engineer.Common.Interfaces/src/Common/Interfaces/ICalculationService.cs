/*
 * Declares the calculation module's service, which holds the calculations tree as Windows Forms
 * TreeNodes and exposes the project's measurements, calculations and functions along with the
 * selected calculation and a saved tree index. Its methods add, duplicate, delete and update
 * calculations, refresh the tree and the details view, and read or set the unit types of a
 * calculation's inputs. Through IValidator it also validates.
 */
using System;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    public interface ICalculationService:IValidator
    {
        string NewCalcName { get; }
        string LastSelectedCalcName { get; }
        TreeNode RootNodeCalculations { get; }
        Measurement[] AllMeasurements { get; }
        Calculation[] AllCalculations { get; }
        Calculation CalculationToBeUpdatedInTreeView { get; }
        Func[] AllFunctions { get; }
        int ActualizeCalculationImageIndex { get; }
        int MaxCalculations { get; }
        int SavedTreeviewIndex { get; set; }

        bool SelectedNodeIsRoot { get; set; }  
        bool TreeviewTitelChanged { get; set; }

        /// <summary>
        /// Returns the tooltip text and hands back the tree image index through the out parameter,
        /// so one call supplies both parts of a tree item.
        /// </summary>
        string GetTooltippAndImageIndex(Calculation MyCalculation, out int iImageIndex);
        bool ValidateCalcName(Calculation MyCalculation);
        string GetItemTooltipStringByCalcID(uint CalcID);
        void UpdateItemInCalculationsTreeView(Calculation MyCalculation);
        int GetMeasurementsCounts();
        int GetCalculationCounts();
        int GetFunctionCounts();
        Func GetFunctionOfSelectedCalculation();
        Func GetFunctionOfACalculation(Calculation MyCalculation);
        Calculation GetSelectedCalculation();
        object GetNodeProperties(TreeNode node);
        void UpdateCalculationsTreeView(uint CalcID);
        void UpdateCalculationDetails(uint iItemTag);
        void ResetCalculationDetails();
        void SetSelectedCalculation(Calculation MyCalculation);
        void GoDuplicateCalculatedMeasurementInCalculationDetails();
        /// <summary>
        /// The eProjectUpdateType names the kind of change, and its aliases collapse to a few
        /// values; for example, eChanged, UPDATE and MODIFICATION all equal eCalculation.
        /// </summary>
        void UpdateActualCalculation(Calculation MyCalculation, eProjectUpdateType KindOfUpdate);
        bool DeleteTheActualCalculation(uint uiCalculationID);
        bool AddNewCalculation(Calculation MyCalculation);
        uint DuplicateCalculation(uint CalcID);
        void OnSetCalcParametersInCalculationDetails();
        void AddNewCalculationToConfigData(Calculation NewCalculation);
        string GetANewCalcName(uint CalcID);
        uint GetNewID();
        uint GetSavedMeasurementID();
        void UpdateAllViews();
        void OnSelectItemInTreeView(Calculation MyCalculation);
        void OnCheckOnCalculationUpdate();
        /// <summary>
        /// Returns a bool and delivers the input types as an out short array, which C# requires the
        /// implementation to assign before any normal return, whatever the bool.
        /// </summary>
        bool GetCalculationInputUnitType(Calculation MyCalc, out short[] iTypes);
        void SetCalculationInputUnitType(Calculation MyCalc);
        void SetCalculationInputUnitTypesToDefinedUnittype(Calculation MyCalc, short shUnittype);
        void SetCalculationInputUnitTypesWithSelectedFunction(Calculation MyCalc);
    }
}
