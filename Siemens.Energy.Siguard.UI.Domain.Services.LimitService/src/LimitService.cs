using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
	/// <summary>
	/// Class responsible for the logic regarding Limits
	/// </summary>
	public class LimitService : ILimitService
	{
		#region Members
		/// <summary>
        /// Handle to the data processing service
        /// </summary>	
        IDPService m_DPService;
        /// <summary>
        /// Injected by the Composite UI container through the ServiceDependency attribute;
        /// write-only, so the service keeps the only reference. SetNewTableLimit,
        /// UpdateLimitValuesDPService and FinishLimitValues dereference it without a null check.
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IDPService M_DPService
        {
            set { m_DPService = value; }
        }

        IChartService m_ChartService;
        /// <summary>
        /// Injected by the container. GetLimitData and CheckSelectedMeasurementList tolerate it
        /// being null, but GetMeasurementClass and CellEdit do not.
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IChartService M_ChartService
        {
            set { m_ChartService = value; }
        }
       
        IConfigurationService m_ConfigService;
        /// <summary>
        /// Injected by the container. GetLimitData calls it without a null check, while
        /// GetMeasurementLimit skips all its work when it is null.
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IConfigurationService M_ConfigService
        {
            set { m_ConfigService = value; }
        }

        /// <summary>
        /// Reference counters, so several open views or editors keep the feature enabled until the
        /// last one closes. An unmatched Closed call can drive them negative, which reads as
        /// disabled.
        /// </summary>
        private int _curveLimitViewRefCounter;        
        private int _limitEditorRefCounter;

        /// <summary>
        /// Delegates registered by the limit views through the Callback methods below. Without a
        /// table view (_getTableLimitCallback) the limit tables are those of the curve limit views
        /// (_curveLimList), which a save clears (_clearTableLimitCallback), and the table view's
        /// other updates (_updateTableLimitCallback, _removeTableLimitCallback) are left out.
        /// </summary>
        private SetCurveLimCallback _setCurveLimitCallback;
        private ChangeCurveLimCallback _changeCurveLimitCallback;
        private SetTableLimCallback _setTableLimitCallback;
        private ChangeTableLimCallback _changeTableLimitCallback;
        private GetTableLimCallback _getTableLimitCallback;
        private ClearTableLimCallback _clearTableLimitCallback;
        private UpdateTableLimCallback _updateTableLimitCallback;
        private ClearAllTableLimCallback _clearAllTableLimitCallback;
        private RemoveTableLimCallback _removeTableLimitCallback;
        private SetLimChangedCallback _setLimitChangedCallback;
        
        /// <summary>
        /// Published with global scope, so every subscriber in the application receives chart limit
        /// updates.
        /// </summary>
        [EventPublication("UpdateChartLimitEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<List<NewLimitData>>> UpdateChartLimitEvent;

        [EventPublication("LimitChangedEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<eLimitStatus>> LimitChangedEvent;

	    #endregion

		/// <summary>
		/// Working copy of the limit tables, replaceable through CurveLimitList.
		/// UpdateCurveLimitList edits it in place, and SaveCurveLimitValues hands it to _updateTableLimitCallback.
		/// </summary>
		private List<LimitTable> _curveLimList = new List<LimitTable>();		

		#region Public Methods

		#region LimitService

		/// <summary>
		///  Get limit data from configuration 
		/// </summary>
		public List<LimitTable> GetLimitData(MeasurementGroup selMeas)
		{
			List<IChartMeasurement> measurements = new List<IChartMeasurement>();
			List<LimitData> limits = new List<LimitData>();
			List<LimitTable> tableData = new List<LimitTable>();

			if (m_ChartService != null)
			{
				measurements = m_ChartService.GetMeasurement(selMeas);
			}

			// The configuration is re-parsed on every call, so limits edited outside this service
			// are picked up before being read.
			m_ConfigService.ParseConfig();

			foreach (IChartMeasurement measurement in measurements)
			{
				LimitTable table = new LimitTable();
				//set the limit datagrid row data
				table.MeasId = measurement.ID;
				table.MeasName = measurement.Name;
				table.MeasType = measurement.ChannelType.ToString();
				if (measurement.UnitType != null)
                {
					//Use unit from Measurement
					table.MeasUnit = measurement.Multiplier + measurement.UnitType.Unit;
				}
				else
                {
					table.MeasUnit = "Binary";
				}

				limits = m_ConfigService.GetLimit(Convert.ToInt64(measurement.ID)).Limits;

				//setup the place holders in the limits, if they don't exist in the config file
				//so be able to configure them later safely
				if (limits.Count == 0)
				{
					LimitData data = new LimitData(eLimitType.HighLimitError);
					limits.Add(data);

					data = new LimitData(eLimitType.HighLimitWarning);
					limits.Add(data);

					data = new LimitData(eLimitType.NominalLimit);
					limits.Add(data);

					data = new LimitData(eLimitType.LOW_1);
					limits.Add(data);

					data = new LimitData(eLimitType.LowLimitError);
					limits.Add(data);

					data = new LimitData(eLimitType.HighAlarm);
					limits.Add(data);

					data = new LimitData(eLimitType.LowAlarm);
					limits.Add(data);
				}

				table.ConfigLimits = limits;

				tableData.Add(table);
			}

			// The table view may be absent; the data is still returned to the caller.
			if (_setTableLimitCallback != null)
			{
				_setTableLimitCallback(tableData);
			}

			return tableData;
		}

		/// <summary>
		/// Called from CurveLAP when a new limit value must be updated and stored into _curveLimList
		/// </summary>
		public Color SetNewTableLimit(NewLimitData newLimitData)
		{
			Color color;
			if (_changeTableLimitCallback != null)
			{
				color = _changeTableLimitCallback(newLimitData);
			}
			else
			{
				// Fallback color when no table view has registered a change callback.
				color = Color.Red;
			}

			LimitData limit = new LimitData(newLimitData.LimitType);
			limit.Enabled = newLimitData.NewState;
			limit.Value = newLimitData.NewValue;

            // The calculation is updated immediately, before the edit is recorded in
            // _curveLimList.
            m_DPService.UpdateDynamicLimit(newLimitData.MeasurementID, limit);
			
			UpdateCurveLimitList(newLimitData);

			return color;
		}

        public eChannelDataClass GetMeasurementClass(long measId)
        {
            return m_ChartService.GetMeasurementClass(measId);
        }

        /// <summary>
        /// Get the limit tables whose limits differ from the configuration
        /// </summary>
        public List<LimitTable> GetChangedLimits()
        {
            List<LimitTable> changedTables = new List<LimitTable>();
            List<LimitTable> limitTables = TableLimits();
            bool changed;
            // A table is added at most once: the inner break stops at the first matching limit
            // type, and the outer break stops after the first difference. Class C measurements
            // are never reported as changed.
            foreach (LimitTable table in limitTables)
            {
                changed = false;
                foreach (LimitData configLimit in table.ConfigLimits)
                {
                    foreach (LimitData newLimit in table.NewLimits)
                    {
                        if (configLimit.Type == newLimit.Type)
                        {
                            if ((configLimit.Enabled != newLimit.Enabled || configLimit.Value != newLimit.Value) &&
                                GetMeasurementClass(table.MeasId) != eChannelDataClass.C)
                            {
                                changedTables.Add(table);
                                changed = true;
                            }
                            break;
                        }
                    }
                    if (changed)
                    {
                        break;
                    }
                }
            }
            return changedTables;
        }

		/// <summary>
		/// Called from CurveLAP when at no given time, the curve limit value should be changed
		/// </summary>
		public void GetMeasurementLimit(long measurementID)
		{
            if (m_ConfigService != null)
            {
                m_ConfigService.ParseConfig();
                List<LimitData> limits = m_ConfigService.GetLimit(Convert.ToInt64(measurementID)).Limits;

                //setup the place holders in the limits, if they don't exist in the config file
                //so be able to configure them later safely
                if (limits.Count == 0)
                {
                    LimitData data = new LimitData(eLimitType.HighLimitError);
                    limits.Add(data);

                    data = new LimitData(eLimitType.HighLimitWarning);
                    limits.Add(data);

                    data = new LimitData(eLimitType.NominalLimit);
                    limits.Add(data);

                    data = new LimitData(eLimitType.LOW_1);
                    limits.Add(data);

                    data = new LimitData(eLimitType.LowLimitError);
                    limits.Add(data);

                    data = new LimitData(eLimitType.HighAlarm);
                    limits.Add(data);

                    data = new LimitData(eLimitType.LowAlarm);
                    limits.Add(data);
                }

                // Copies of the configured limits are made so that overlaying the user's edits
                // does not alter the list passed to _setCurveLimitCallback as the configured state.
                List<LimitData> newLimits = new List<LimitData>();
                LimitData limit;
                foreach (LimitData readLimit in limits)
                {
                    limit = new LimitData(readLimit.Type);
                    limit.Enabled = readLimit.Enabled;
                    limit.Value = readLimit.Value;
                    newLimits.Add(limit);
                }

                List<LimitTable> tables = TableLimits();

                foreach (LimitTable table in tables)
                {
                    if (measurementID == table.MeasId)
                    {
                        // For the matching measurement, each user edit from the table view
                        // overrides the configured enabled state and value of the same limit type.
                        // Types not present in the table keep their configured values.
                        foreach (LimitData newLimit in newLimits)
                        {
                            foreach (LimitData clickedLimit in table.NewLimits)
                            {
                                if (clickedLimit.Type == newLimit.Type)
                                {
                                    if (newLimit.Enabled != clickedLimit.Enabled)
                                    {
                                        newLimit.Enabled = clickedLimit.Enabled;
                                    }
                                    if (newLimit.Value != clickedLimit.Value)
                                    {
                                        newLimit.Value = clickedLimit.Value;
                                    }
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }

                // _setCurveLimitCallback receives the configured limits and the merged limits as two
                // separate lists.
                _setCurveLimitCallback(measurementID, limits, newLimits);

                List<NewLimitData> limitDatas = new List<NewLimitData>();

                int i = 0;
                foreach (LimitData limitValue in newLimits)
                {
                    limitDatas.Add(new NewLimitData());
                    limitDatas[i].MeasurementID = measurementID;
                    limitDatas[i].LimitType = limitValue.Type;
                    // StateChanged carries the enabled flag itself rather than a comparison
                    // result. ValueChanged is always false here.
                    limitDatas[i].StateChanged = limitValue.Enabled;
                    limitDatas[i].NewState = limitValue.Enabled;
                    limitDatas[i].ValueChanged = false;
                    limitDatas[i].NewValue = limitValue.Value;
                    
                    i++;
                }

                UpdateLimitValuesChartService(limitDatas);
            }            
		}

		public void UpdateLimitValuesChartService(List<NewLimitData> limitDataList)
		{
			// Raised only when there are subscribers. The list is passed on as-is, without
			// copying.
			if (UpdateChartLimitEvent != null)
			{
				UpdateChartLimitEvent(this, new DataEventArgs<List<NewLimitData>>(limitDataList));
			}
		}

		/// <summary>
		/// Update the normal limit values in the calculation
		/// </summary>
		public void UpdateLimitValuesDPService(NewLimitData newLimitData)
		{
			LimitData limit = new LimitData(newLimitData.LimitType);
			limit.Enabled = newLimitData.NewState;
			limit.Value = newLimitData.NewValue;

			m_DPService.UpdateDynamicLimit(newLimitData.MeasurementID, limit);
		}

        /// <summary>
        /// Updates the curve limit for the preview mode.
        /// </summary>
        /// <param name="smartPart">The smart part.</param>
		public void UpdateLimitTable(Control smartPart)
		{
			_changeCurveLimitCallback(smartPart);
		}

		/// <summary>
		/// Save limit values from all measurements in _curveLimList to configuration
		/// </summary>
		public void SaveCurveLimitValues()
		{
			if (_updateTableLimitCallback != null)
			{
				_updateTableLimitCallback(_curveLimList);
			}
		}

		/// <summary>
		/// Call to make dynamic limit that has been changed under curve limit to calculation
		/// </summary>
		public void FinishLimitValues()
		{
			List<ILimitData> newLimitList = new List<ILimitData>();
            List<LimitTable> limitTables;
            bool checkLimits = false;
		    
            //read old values from the data model
            limitTables = TableLimits();

			// newLimitList is reused for every table and cleared after each persist, so limits are
			// persisted per measurement. A changed limit on a class C measurement is not
			// persisted; it only triggers the warning.
			foreach (LimitTable table in limitTables)
			{
				foreach (LimitData configLimit in table.ConfigLimits)
				{
					foreach (LimitData newLimit in table.NewLimits)
					{
						if (configLimit.Type == newLimit.Type)
						{
							if (configLimit.Enabled != newLimit.Enabled || configLimit.Value != newLimit.Value)
							{
                                if (GetMeasurementClass(table.MeasId) != eChannelDataClass.C)
                                {
                                    newLimitList.Add(newLimit);
                                }
                                else
                                {
                                    checkLimits = true;
                                }
							}
							break;
						}
					}
				}
				if (newLimitList.Count > 0)
				{
					m_DPService.PersistDynamicLimit(table.MeasId, newLimitList);
					newLimitList.Clear();
				}
			}

			// The table view (without one, the curve limit views' tables) is cleared after
			// persisting, regardless of whether anything was persisted.
			if (_clearTableLimitCallback != null)
			{
				_clearTableLimitCallback();
			}
			else
			{
				_curveLimList.Clear();
			}

            if (checkLimits)
            {                
                SendSaveLimitsWarningMessage();
            }
		}

        /// <summary>
        /// Drops the measurement from _curveLimList and from the table view, then reports Dirty or
        /// Clean according to the remaining tables, and REMOVED when no limit view is open. The
        /// returned list is always empty.
        /// </summary>
        public ILimits FinishLimitValuesForClassC(long measId)
        {
            ILimits list = new LimitList();
            // Removing inside the foreach loop is only valid because the loop breaks immediately
            // afterwards; continuing the iteration would throw.
            foreach (LimitTable item in _curveLimList)
            {
                if (item.MeasId == measId)
                {
                    _curveLimList.Remove(item);
                    break;
                }
            }

            if (_removeTableLimitCallback != null)
            {
                _removeTableLimitCallback(measId);
            }

            if (LimitChangedEvent != null)
            {
                if (CheckTableLimitValues())
                {
                    LimitChangedEvent(this, new DataEventArgs<eLimitStatus>(eLimitStatus.Dirty));
                }
                else
                {
                    LimitChangedEvent(this, new DataEventArgs<eLimitStatus>(eLimitStatus.Clean));
                }
                // Each status ends limit editing in the chart areas, which only REMOVED turns back
                // on; with no limit view open, no closing view will send it.
                if (!CurveLimitViewEnabled && !LimitEditorEnabled)
                {
                    LimitChangedEvent(this, new DataEventArgs<eLimitStatus>(eLimitStatus.REMOVED));
                }
            }

            return list;	
        }

		public void ClearAllTableLimitValues()
		{
			_clearAllTableLimitCallback();
		}

		public bool CheckTableLimitValues()
		{
			List<LimitTable> limitTables = TableLimits();
			foreach (LimitTable table in limitTables)
			{
				foreach (LimitData configLimit in table.ConfigLimits)
				{
					foreach (LimitData newLimit in table.NewLimits)
					{
						// Stops at the first changed limit on any non-class-C measurement. Unlike
						// GetChangedLimits, it does not break after the first matching type.
						if ((configLimit.Type == newLimit.Type) && 
                            (configLimit.Enabled != newLimit.Enabled || configLimit.Value != newLimit.Value) &&
                            GetMeasurementClass( table.MeasId) != eChannelDataClass.C)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

        public void RemoveTableLimitEntry(long measId)
        {
            _removeTableLimitCallback.Invoke(measId);
        }

		#region Callback

		public void SetCurveLimitCallback(SetCurveLimCallback fn)
		{
			_setCurveLimitCallback = fn;
		}
		public void ChangeCurveLimitCallback(ChangeCurveLimCallback fn)
		{
			_changeCurveLimitCallback = fn;
		}
		public void SetTableLimitCallback(SetTableLimCallback fn)
		{
			_setTableLimitCallback = fn;
		}
		public void ChangeTableLimitCallback(ChangeTableLimCallback fn)
		{
			_changeTableLimitCallback = fn;
		}
		public void GetTableLimitCallback(GetTableLimCallback fn)
		{
			_getTableLimitCallback = fn;
		}
		public void ClearTableLimitCallback(ClearTableLimCallback fn)
		{
			_clearTableLimitCallback = fn;
		}
		public void UpdateTableLimitCallback(UpdateTableLimCallback fn)
		{
			_updateTableLimitCallback = fn;
		}
		public void ClearAllTableLimitCallback(ClearAllTableLimCallback fn)
		{
			_clearAllTableLimitCallback = fn;
		}
        public void RemoveTableLimitCallback(RemoveTableLimCallback fn)
        {
            _removeTableLimitCallback = fn;
        }

        public void SetLimitChangedCallback(SetLimChangedCallback fn)
        {
            _setLimitChangedCallback = fn;
        }

		#endregion

		#endregion

		#endregion

		#region Accessors

		public List<LimitTable> CurveLimitList
		{
			get { return _curveLimList; }
			set { _curveLimList = value; }
		}

		/// <summary>
		/// Check if channels have been added to the calculation
		/// </summary>
		public bool CheckSelectedMeasurementList
		{
			get
			{
				List<IChartMeasurement> measurements = new List<IChartMeasurement>();
				// Only the Power measurement group is checked.
				MeasurementGroup selMeas = MeasurementGroup.Power;

                if (m_ChartService != null)
                {
                    measurements = m_ChartService.GetMeasurement(selMeas);
                }

                return measurements.Count > 0;
			}
		}

		public bool CurveLimitViewEnabled    
		{      
			get { return _curveLimitViewRefCounter > 0; }  
		}

        public void CurveLimitViewLaunched()
        {
            _curveLimitViewRefCounter++;
        }

        public void CurveLimitViewClosed()
        {
            _curveLimitViewRefCounter--;
        }

        public bool LimitEditorEnabled
        {
            get { return _limitEditorRefCounter > 0; }
        }

        public void LimitEditorLaunched()
        {
            _limitEditorRefCounter++;
        }

        public void LimitEditorClosed()
        {
            _limitEditorRefCounter--;
        }
      
		public void CellEdit(bool state)
		{
            m_ChartService.CellEditActive(state);
		}

        public void LimitChanged(bool changed)
        {
            _setLimitChangedCallback(changed);
        }

		#endregion

		#region Private Methods

		private List<LimitTable> TableLimits()
		{
			return _getTableLimitCallback != null ? _getTableLimitCallback() : _curveLimList;
		}

		/// <summary>
		/// Update the curve limit member list
		/// </summary>
		private void UpdateCurveLimitList(NewLimitData newLimitData)
		{
			// Only the first table with a matching measurement ID, and only the first limit of the
			// matching type, are updated. If the measurement or type is absent, the edit is
			// silently dropped from _curveLimList.
			foreach (LimitTable table in _curveLimList)
			{
				if (table.MeasId == newLimitData.MeasurementID)
				{
					foreach (LimitData limit in table.NewLimits)
					{
						if (limit.Type == newLimitData.LimitType)
						{
							limit.Enabled = newLimitData.NewState;
							limit.Value = newLimitData.NewValue;
							break;
						}
					}
					break;
				}
			}
		}

        private void SendSaveLimitsWarningMessage()
        {
            // Shown on the UI thread with a modal box. FinishLimitValues shows it at most once per
            // call, however many class C limits changed.
            string text = "Attention:\nYou have entered limits for unsaved calculated signals.\nThese limits are not saved, unless the calculated signals are saved.";
            string caption = "Save limits";
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Exclamation;

            MessageBox.Show(text, caption, buttons, icon);
        }

		#endregion
	}
}
