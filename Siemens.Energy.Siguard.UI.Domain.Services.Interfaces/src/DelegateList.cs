using System;
using System.Collections.Generic;
using System.Drawing;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    /// <summary>
    /// Delegate for chart measurement callback
    /// </summary>
    public delegate void ChartMeasurementCallback(IxChannelDataContainer measurementContainer);
    /// <summary>
    /// Delegate for chart time range callback
    /// </summary>
    public delegate void ChartTimeRangeCallback(KeyValuePair<double,double> RangeValues);
    /// <summary>
    /// Delegate for get selected Measurements
    /// </summary>
    public delegate void GetSelMeasCallback(List<IChartMeasurement> Measurements);
    /// <summary>
    /// Deleget for chart Limits
    /// </summary>
    public delegate void ChartLimCallback(List<NewLimitData> limitDataList);
    /// <summary>
    /// Delegate for Nose Curves
    /// </summary>
    public delegate void ChangeCurveLimCallback(Control smartPart);
    /// <summary>
    /// Delegate for dclearing Table Limit
    /// </summary>
    public delegate void ClearTableLimCallback();
    /// <summary>
    /// Delegate for dclearing all table Limit
    /// </summary>
    public delegate void ClearAllTableLimCallback();
    /// <summary>
    /// Delegate for setting figure for table Limits
    /// </summary>
    public delegate Color ChangeTableLimCallback(NewLimitData newLimData);
    /// <summary>
    /// Delegate for getting table Limits
    /// </summary>
    public delegate List<Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types.LimitTable> GetTableLimCallback();
}
