using System;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;


namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    /// <summary>
    /// Service for Charting.It provides retrieval functionialty of 
    /// </summary>
    public interface IChartService
    {
        

        /// <summary>
        /// Gets all measurements.
        /// </summary>
        /// <returns></returns>
        List<IChartMeasurement> GetAllMeasurement();

        /// <summary>
        /// This returns statistic measurements as IChartMeasurement, the same shape as
        /// GetAllMeasurement.
        /// </summary>
        List<IChartMeasurement> GetAllStatistic();


        List<IChartMeasurement> GetAllAppResult();

        List<IChartMeasurement> GetMeasurement(Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types.MeasurementGroup selectedMeasurements);

        /// <summary>
        /// get Measurement Class
        /// </summary>
        /// <returns>IxChannelData Class</returns>        
        eChannelDataClass GetMeasurementClass(long measId);

        /// <summary>
        /// Set Pixel Width Value to the Server for Resolution Calculation
        /// </summary>
        /// <param name="pixel">Value in Pixel</param>
        void SetPixelWidth(int pixel, String workspaceName);


        List<IxFunctionData> GetAllFormula();

        IxFunctionData GetFormulaData(int funcID);

        /// <summary>
        /// This returns the id of a formula measurement for the given name, unit, function and
        /// parameters.
        /// </summary>
        long GetFormulaMeasurementId(string formulaMeasName, int formulaMeasUnit, int funcID, List<ParamData> parList);

        /// <summary>
        /// This returns a long for the given name, and ReleaseFormulaName takes the same name.
        /// </summary>
        long CheckFormulaName(string formulaMeasName);
        void ReleaseFormulaName(string formulaMeasName);

        /// <summary>
        /// gets all nose curves in the database (Calculated Values)
        /// </summary>
        /// <returns>IxNoseCurveData-List</returns>
        List<INoseCurve> GetAllNoseCurve();
        /// <summary>
        ///  gets the signal ids belonging to the nose curve
        /// </summary>
        /// <param name="noseCurveID">noseCurveId of the calculated Signal</param>
        /// <returns> long- list
        ///           signal ids of the signals belonging to the Nose Cure
        /// </returns>
        List<Int64> GetNoseCurveChannelIdList(long noseCurveID);

        /// <summary>
        /// This returns the parameter values of the nose curve, and they can go into the
        /// GetNoseCurveResult overload with two arguments.
        /// </summary>
        List<double> GetNoseCurveParamList(long noseCurveID);
        /// <summary>
        /// gets the nose curve data for one calculated signal id
        /// </summary>
        /// <param name="noseCurveID">calculated signal id</param>
        /// <returns>IxNoseCurveData</returns>
        INoseCurve GetNoseCurveData(long noseCurveID);

        /// <summary>
        /// returns the calculated curvepoints (realtime)
        /// </summary>
        /// <param name="channelValueList">list of all signal relevant  in a nosecurve</param>
        /// <returns>2 dimensional double Array  with [100,2] for 100 power/voltage pairs</returns>
        NoseCurveData GetNoseCurveResult(List<IxChannelData> channelValueList);
        /// <summary>
        /// This overload also takes a parameter list. The other overload takes only the channel
        /// values.
        /// </summary>
        NoseCurveData GetNoseCurveResult(List<IxChannelData> channelValueList, List<double> paramList);
        
        /// <summary>
        /// Gets the channel id list for all generated power swings
        /// </summary>
        PowerSwingChannelData GetPowerSwingChannelIdList();

        /// <summary>
        /// Gets all measurement units.
        /// </summary>
        /// <returns></returns>
        List<IUnitType> GetAllUnit();

        /// <summary>
        /// Line channels and instant channels are added as lists but stopped one id at a time.
        /// </summary>
        void AddLineChannelIds(List<long> ChannelIDs);
        void StopLineChannelId(long ChannelID);
        void AddInstantChannelIds(List<long> ChannelIDs);
        void StopInstantChannelId(long ChannelID);
        void SubscribePSRClient(string Name);
        void UnsubscribePSRClient();
        void SaveFormulaMeasurement(long ChannelId, string Name);

        /// <summary>
        /// Each of these methods hands a delegate to the service, which uses it to call back into
        /// the chart.
        /// </summary>
        void RegisterMeasurementCallback(ChartMeasurementCallback fn);
        void UpdateTimeRangeCallback(ChartTimeRangeCallback fn);
        void SetCurrentTimeCallback(SetCurTimeCallback fn);
        void UpdateCurrentTimeCallback(UpdCurTimeCallback fn);
        void GetSelectedMeasurementCallback(GetSelMeasCallback fn);
        void UpdateChartLimitCallback(ChartLimCallback fn);
        void UpdateUIDataRateCallback(UpdUIDataRateCallback fn);

        /// <summary>
        /// The start and end time of the chart.
        /// </summary>
        KeyValuePair<Double, Double> TimeRange
        {
            get;
        }

        /// <summary>
        /// Timestamp when the duration of the event occured; only relevant for PSR
        /// </summary>
        Double TimemarkerPosition
        {
           get;
        }

        Double LastTimestamp
        {
            get;
        }

        /// <summary>
        /// This is the channel id of the reference phasor, and it is the same type as
        /// RefPhasorData.ChannelId.
        /// </summary>
        Int64 ReferencePhasor
        {
            get;
            set;
        }

        bool Online
        {
            get;
        }

        ChartFavData ChartSettings
        {
            get;
            set;
        }

        void RegisterChartView(IxChartViewCallback callback);
        void RegisterListView(IxListViewCallback callback);
        void RegisterDetailedChartView(IxDetailedChartViewCallback callback);

        /// <summary>
        /// Each favorite accessor takes a string id and returns one part of the saved layout.
        /// </summary>
        MeasList GetChartViewFavorites(string id);
        List<LView> GetPropertyListViewFavorites(string id);
        DetChartView GetDetailedChartViewFavorites(string id);
        void ReferencePhasorChanged();
        void CellEditActive(bool state);
        void CloseView();
        /// <summary>
        /// This overload names the chart view, while the overload without arguments does not.
        /// </summary>
        void CloseView(String chartViewName);
    }
}
