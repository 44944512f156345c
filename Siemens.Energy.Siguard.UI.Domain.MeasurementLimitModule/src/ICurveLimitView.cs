/*
 * Contract the curve-limit presenter drives. The view raises events for limit changes and cell
 * edits. The presenter loads limits per measurement id, colors single limit controls by
 * eLimitType, and reports the table state.
 */
using System;
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using System.Collections.Generic;
using System.Drawing;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    public interface ICurveLimitView
    {
        /// <summary>
        /// On limit changed event.
        /// </summary>
        event EventHandler<NewLimitData> OnLimitChanged;

        /// <summary>
        /// Cell edit event.
        /// </summary>
        event EventHandler<CellEditEventArgs> OnCellEdit;

        void SetUnitName(string unitName);

        void SetFrameColor(Color frameColor);

        void SetCheckBoxColor(eLimitType limitType, Color boxColor);

        void SetTextBoxColor(eLimitType limitType, Color boxColor);

        void UpdateCurveLimit(long id, List<LimitData> configLimits, List<LimitData> newLimits);

        /// <summary>
        /// Receives the result of the service's CheckTableLimitValues, true meaning the table was
        /// published as INVALID.
        /// </summary>
        void LimitChanged(bool value);
    }
}
