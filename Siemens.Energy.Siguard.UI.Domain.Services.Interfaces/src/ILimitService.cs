/*
 * Limit-editing contract. It builds LimitTable rows for a measurement group, accepts new limit
 * values, and passes them on through UpdateLimitValuesChartService and UpdateLimitValuesDPService.
 * Views hand in delegates through the Set, Change, Get, Clear, Update and Remove callback methods,
 * so the service can reach them. The curve-limit view and the limit editor each have a Launched
 * and Closed pair next to an Enabled flag. CellEdit and LimitChanged pass editing state in as
 * booleans.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public interface ILimitService
    {
        List<LimitTable> GetLimitData(MeasurementGroup selectedMeasurements);

        bool CheckSelectedMeasurementList
        {
            get;
        }

        List<LimitTable> CurveLimitList
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a Color, so applying a limit also gives the caller a colour.
        /// </summary>
        Color SetNewTableLimit(NewLimitData limitData);
        void GetMeasurementLimit(long MeasurementID);
        List<LimitTable> GetChangedLimits();
        /// <summary>
        /// Returns an ILimits for one measurement id, unlike FinishLimitValues, which takes none.
        /// </summary>
        ILimits FinishLimitValuesForClassC(long MeasurementID);
        eChannelDataClass GetMeasurementClass(long MeasurementID);
        void UpdateLimitValuesChartService(List<NewLimitData> limitDataList);
        void UpdateLimitValuesDPService(NewLimitData limitData);
        /// <summary>
        /// Takes a Windows Forms Control, tying this contract to the WinForms UI.
        /// </summary>
        void UpdateLimitTable(Control smartPart);
        void SaveCurveLimitValues();
        void FinishLimitValues();
        void ClearAllTableLimitValues();
        bool CheckTableLimitValues();

        void RemoveTableLimitEntry(long measId);
        /// <summary>
        /// SetCurveLimCallback receives a measurement id plus two LimitData lists: configured
        /// limits and new limits.
        /// </summary>
        void SetCurveLimitCallback(SetCurveLimCallback fn);
        void ChangeCurveLimitCallback(ChangeCurveLimCallback fn);

        void SetTableLimitCallback(SetTableLimCallback fn);
        void ChangeTableLimitCallback(ChangeTableLimCallback fn);
        void GetTableLimitCallback(GetTableLimCallback fn);
        void ClearTableLimitCallback(ClearTableLimCallback fn);
        void ClearAllTableLimitCallback(ClearAllTableLimCallback fn);
        void UpdateTableLimitCallback(UpdateTableLimCallback fn);
        void RemoveTableLimitCallback(RemoveTableLimCallback fn);

        void SetLimitChangedCallback(SetLimChangedCallback fn);

        void CurveLimitViewLaunched();
        void CurveLimitViewClosed();

        bool CurveLimitViewEnabled
        {
            get;
        }

        void LimitEditorLaunched();
        void LimitEditorClosed();

        bool LimitEditorEnabled
        {
            get;
        }

        void CellEdit(bool state);
        void LimitChanged(bool changed);
    }
}
