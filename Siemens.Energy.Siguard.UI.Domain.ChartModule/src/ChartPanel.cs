/*
 * Defines the callback delegates and the contract that a detailed chart view offers to its
 * presenter. The view reports which line, phasor, nose-curve and power-swing ids it shows. It
 * raises events when a curve is removed or a formula measurement is saved. It takes update calls
 * per chart kind, plus time-marker, x-axis and limit-line updates. Data the view needs on demand
 * is not pushed to it: the presenter hands over delegates through the ...Callback registration
 * methods, and the view calls them later to pull measurements, statistics, formulas, units, nose
 * curves and limit tables.
 */
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// These three parameterless delegates have the same shape and differ only in which list the
    /// supplier returns: measurements, statistics or application results.
    /// </summary>
    public delegate List<IChartMeasurement> MeasCallback();
    public delegate List<IChartMeasurement> StatCallback();
    public delegate List<IChartMeasurement> AppResCallback();
    /// <summary>
    /// Lookups keyed by id: a formula by function id, a unit text by unit id, a nose curve by its
    /// id, and a limit table by measurement id.
    /// </summary>
    public delegate IxFunctionData FormDataCallback(int funcId);
    public delegate long FormMeasurementDataCallback(FormulaSignalTable fs);
    public delegate string FormUnitCallback(int unitId);
    public delegate long FormNameValidCallback(string name);
    public delegate void FormNameRemoveCallback(string name);
    public delegate INoseCurve NoseCurveDataCallback(long noseCurveId);
    public delegate LimitTable LimLinesCallback(long measId);
    public delegate void FormulaMeasurementEventHandler(FormulaSignalTable fs);
    public delegate void RemoveCurveEventHandler(object sender, MeasRegData measRegData);

    public interface IDetailedChartView
    {
        /// <summary>
        /// Each list holds the ids of the curves currently shown in one kind of chart.
        /// </summary>
        List<long> LineChannelIds { get; }
        List<long> PhasorChannelIds { get; }
        List<long> NoseCurveIds { get; }
        List<long> PowerSwingIds { get; }
        string WorkspaceName { get; }
        DetChartView FavoriteSettings { get; set; }

        event RemoveCurveEventHandler OnRemoveCurveEvent;
        event FormulaMeasurementEventHandler OnSaveFormulaMeasurementEvent;

        void ClearCurve(long measId);
        bool UpdateLineChart(long measId, List<IxChannelData> measValues);
        /// <summary>
        /// Besides the channel values, the phasor update receives the current time, the phasor rate
        /// and whether the time marker was moved.
        /// </summary>
        bool UpdatePhasorChart(long measId, List<IxChannelData> measValues, double realtime, double phasorrate, bool timemarkerMoved);
        void UpdateNoseCurve(long measId, double[,] noseCurveValues, bool invalid);
        bool UpdatePowerSwing(long measId, List<PowerSwingChartData> powerSwingValues);
        void UpdateOperationPoint(long id, double operationPower, double operationVoltage);
        void UpdateXAxis(double XBegin, double XEnd);
        void SetTimeMarker(bool timeMarkerVisible);
        void UpdateTimeMarker(double currentTime);
        void DrawLimitLine(NewLimitData limitData);
        void EnableContextMenuEntry(bool enabled);
        void MeasurementsCallback(MeasCallback fn);
        void StatisticsCallback(StatCallback fn);
        void AppResultsCallback(AppResCallback fn);
        void FormulaDataCallback(FormDataCallback fn);
        void FormulaMeasurementDataCallback(FormMeasurementDataCallback fn);
        void FormulaUnitCallback(FormUnitCallback fn);
        void FormulaNameValidCallback(FormNameValidCallback fn);
        void FormulaNameRemoveCallback(FormNameRemoveCallback fn);
        void NoseCurvesDataCallback(NoseCurveDataCallback fn);
        void LimitLinesCallback(LimLinesCallback fn);
        void SetPhasorTrailDots(PhasorTrailData trailData);
        void DeleteCurveLimitView(CloseLimitViewData clvData);
        void DeleteAllCharts();
        void EditLimitButtonEnabled(bool enable);
        void ResetPhasorTrail();
        void FinishLimitButtonEnabled(bool enable);
        void RefreshCharts();
        eChannelDataClass GetMeasurementClass(long measId);
    }
}
