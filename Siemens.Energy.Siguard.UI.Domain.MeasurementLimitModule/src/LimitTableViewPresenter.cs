using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    /// <summary>
    /// The limit table of the limit editor: the configured limits of all measurements with the edits of the curve
    /// limit views. While it is registered, the limit service reads, saves and clears its limit tables here.
    /// </summary>
    public class LimitTableViewPresenter : Presenter<ILimitTableView>
    {
        private ILimitService m_LimitService;
        private List<LimitTable> _tables = new List<LimitTable>();

        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public ILimitService M_LimitService
        {
            set
            {
                m_LimitService = value;
                m_LimitService.SetTableLimitCallback(SetTableLimits);
                m_LimitService.ChangeTableLimitCallback(ChangeTableLimit);
                m_LimitService.GetTableLimitCallback(GetTableLimits);
                m_LimitService.ClearTableLimitCallback(ClearTableLimits);
                m_LimitService.ClearAllTableLimitCallback(ClearTableLimits);
                m_LimitService.UpdateTableLimitCallback(UpdateTableLimits);
                m_LimitService.RemoveTableLimitCallback(RemoveTableLimit);
                m_LimitService.SetLimitChangedCallback(LimitChanged);
            }
        }

        /// <summary>
        /// Loads the configured limits, then the edits the curve limit views made so far.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            m_LimitService.GetLimitData(MeasurementGroup.AllMeasurements);
            UpdateTableLimits(m_LimitService.CurveLimitList);
        }

        /// <summary>
        /// The table is going away: the service takes its limit tables from the curve limit views again.
        /// </summary>
        public override void OnCloseView()
        {
            m_LimitService.SetTableLimitCallback(null);
            m_LimitService.ChangeTableLimitCallback(null);
            m_LimitService.GetTableLimitCallback(null);
            m_LimitService.ClearTableLimitCallback(null);
            m_LimitService.ClearAllTableLimitCallback(null);
            m_LimitService.UpdateTableLimitCallback(null);
            m_LimitService.RemoveTableLimitCallback(null);
            m_LimitService.SetLimitChangedCallback(null);
        }

        private void SetTableLimits(List<LimitTable> limList)
        {
            _tables = limList;
            View.ShowLimits(_tables);
        }

        private List<LimitTable> GetTableLimits()
        {
            return _tables;
        }

        /// <summary>
        /// Takes the new limits of each curve limit table; a measurement not listed yet is added. The new limit
        /// lists are shared, so later edits in a curve limit view show here at the next update.
        /// </summary>
        private void UpdateTableLimits(List<LimitTable> limList)
        {
            foreach (LimitTable curveTable in limList)
            {
                LimitTable table = _tables.Find(t => t.MeasId == curveTable.MeasId);
                if (table == null)
                {
                    _tables.Add(curveTable);
                }
                else
                {
                    table.NewLimits = curveTable.NewLimits;
                }
            }
            View.ShowLimits(_tables);
        }

        /// <summary>
        /// Applies one edited limit and returns the colour to show it in: orange when it differs from the
        /// configured limit.
        /// </summary>
        private Color ChangeTableLimit(NewLimitData newLimData)
        {
            Color color = SystemColors.AppWorkspace;
            LimitTable table = _tables.Find(t => t.MeasId == newLimData.MeasurementID);
            LimitData configLimit = table == null ? null : table.ConfigLimits.Find(l => l.Type == newLimData.LimitType);
            if (configLimit != null)
            {
                LimitData newLimit = table.NewLimits.Find(l => l.Type == newLimData.LimitType);
                if (newLimit == null)
                {
                    newLimit = new LimitData(newLimData.LimitType);
                    table.NewLimits.Add(newLimit);
                }
                newLimit.Enabled = newLimData.NewState;
                newLimit.Value = newLimData.NewValue;
                if (newLimit.Enabled != configLimit.Enabled || newLimit.Value != configLimit.Value)
                {
                    color = Color.Orange;
                }
                View.ShowLimits(_tables);
            }
            return color;
        }

        /// <summary>
        /// After the changed limits are saved: back to the configured limits.
        /// </summary>
        private void ClearTableLimits()
        {
            m_LimitService.GetLimitData(MeasurementGroup.AllMeasurements);
        }

        private void RemoveTableLimit(long measId)
        {
            _tables.RemoveAll(t => t.MeasId == measId);
            View.ShowLimits(_tables);
        }

        private void LimitChanged(bool changed)
        {
            if (changed)
            {
                View.ShowLimits(_tables);
            }
        }
    }
}
