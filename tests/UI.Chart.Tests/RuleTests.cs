/*
 * Checks two rule sets of the chart module. FormulaUnitCalc decides which unit ids a formula
 * function accepts for its two parameters and which unit id its result gets. YAxisSettingHandler
 * sets a y axis's begin and end for each scaling mode. The formula tests pass the units as a
 * two-item list in E, F order. The axis test builds one chart, diagram and signal, then passes a
 * curve entry and a settings entry that share the key 3 and the signal.
 */
using System.Collections;
using System.Collections.Generic;
using AxCTSCHARTLib_v02_01;
using CTSCHARTLib_v02_01;
using Siemens.Energy.Siguard.UI.Domain.ChartModule;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using Siemens.Energy.Siguard.UI.Domain.ChartModule.Views.AxisDialogView;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Unit ids used by the formula rows; the only other id below is the result id 9.
    /// </summary>
    const int NoUnit = 0, Current = 1, Voltage = 2, ReactivePower = 4;

    /// <summary>
    /// Each row gives a function id, the units of E and F, and whether the pair is accepted. One
    /// pair can pass under one function and fail under another: Voltage with Current fails for 20
    /// and 1 but passes for 3.
    /// </summary>
    [Theory]
    [InlineData(20, Voltage, Voltage, true)]
    [InlineData(20, Voltage, Current, false)]
    [InlineData(20, NoUnit, Current, true)]        // a unitless E takes any F
    [InlineData(20, ReactivePower, ReactivePower, false)]
    [InlineData(20, ReactivePower, NoUnit, true)]
    [InlineData(18, NoUnit, Voltage, true)]        // a unitless E hands on F's unit, as for DIV
    [InlineData(1, Voltage, Current, false)]       // sums only of phasors of one unit
    [InlineData(3, Voltage, Current, true)]        // functions without a rule take any units
    public void FormulaParametersMustHaveFittingUnits(int function, int e, int f, bool allowed)
    {
        Assert.Equal(allowed, FormulaUnitCalc.CheckParameterUnits(function, new List<int> { e, f }));
    }

    /// <summary>
    /// Each row gives a function id, the two parameter units and the expected result id. For
    /// function 1, Voltage with Current yields NoUnit rather than a failure.
    /// </summary>
    [Theory]
    [InlineData(20, Voltage, NoUnit, Voltage)]
    [InlineData(20, Voltage, Voltage, Voltage)]    // the sum of two voltages is a voltage
    [InlineData(21, Voltage, Voltage, 9)]          // equal units give the dimensionless id 9
    [InlineData(1, Voltage, Voltage, Voltage)]
    [InlineData(1, Voltage, Current, NoUnit)]
    public void TheFormulaResultTakesTheUnitOfItsParameters(int function, int e, int f, int result)
    {
        Assert.Equal(result, FormulaUnitCalc.GetResultUnitId(function, new List<int> { e, f }));
    }

    // One analog curve with values 3 to 8 in the visible window.
    [Theory]
    [InlineData(YAxisSettingsEnum.DYNAMIC, 2.4, 9.6)]
    [InlineData(YAxisSettingsEnum.DYNAMIC_ALIGNED, 0, 9.6)]
    [InlineData(YAxisSettingsEnum.MANUAL, -1, 20)]
    public void TheYAxisFollowsItsScalingMode(YAxisSettingsEnum mode, double begin, double end)
    {
        // The window spans x 0 to 10, so both samples, at x 1 and 2, lie inside it.
        AxCTSChart chart = new AxCTSChart { XBegin = 0, XEnd = 10 };
        TSDIAGRAM diagram = chart.Diagram(0);
        TSSIGNAL signal = diagram.Signals(0);
        signal.SetValue(1, 3);
        signal.SetValue(2, 8);
        SignalTable curve = new SignalTable { Chart = chart, Diagram = diagram, Signal = signal, YAxis = diagram.YAxis(0),
            CurveType = eChannelDataType.Analog, NumberOfReceivedDataPoints = 2, LastTimestampDraw = 2 };
        // This entry carries only the signal, the mode and the manual limits. The limits -1 and 20
        // appear in the result only in the MANUAL row.
        SignalTable setting = new SignalTable { Signal = signal, YAxisSetting = mode, YAxisMin = -1, YAxisMax = 20 };
        List<KeyValuePair<long, SignalTable>> curves = new List<KeyValuePair<long, SignalTable>> { new KeyValuePair<long, SignalTable>(3, curve) };

        new YAxisSettingHandler().SetYAxis(curves, new List<KeyValuePair<long, SignalTable>> { new KeyValuePair<long, SignalTable>(3, setting) }, new ArrayList { 1 }, false, "");

        // The expected dynamic range is 0.8 times the lowest value and 1.2 times the highest: 3 ×
        // 0.8 = 2.4 and 8 × 1.2 = 9.6. The aligned mode starts at 0 instead. Both values are
        // compared to six decimal places.
        Assert.Equal(begin, curve.YAxis.Begin, 6);
        Assert.Equal(end, curve.YAxis.End, 6);
    }
}
