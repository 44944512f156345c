/*
 * Computes a nose curve from one voltage and current phasor at a line end and checks its shape and
 * operating point. The first 99 rows, with power negated, must have voltage falling along the
 * curve and maximum power well inside the range. The last row must be zero. The reported operating
 * voltage must match linear interpolation along the curve at the operating power.
 */
using System;
using System.Linq;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;
using NC = Siemens.Energy.Siguard.UI.Domain.Services.NoseCurve.NoseCurve;

public class NoseCurveTests
{
    [Fact]
    public void CurveFromOneLineEndTurnsAtTheNoseAndHoldsTheOperatingPoint()
    {
        NoseCurveData nc = new NoseCurveData();
        PhasorChannelData v0 = new PhasorChannelData { Value = 132790, Angle = 30, Time = 5000 };
        PhasorChannelData i0 = new PhasorChannelData { Value = 300, Angle = 20, Time = 5000 };

        // The call returns 100, and the curve below is read as 99 data rows plus a final row of
        // zeros.
        Assert.Equal(100, NC.Calc(v0, i0, 1.0, 10.0, 0.0, 100.0, ref nc));
        double[,] curve = nc.CurveValuePairs;
        // power flows into the line at the far end, hence negative
        double[] p = Enumerable.Range(0, 99).Select(n => -curve[n, 0]).ToArray();
        double[] v = Enumerable.Range(0, 99).Select(n => curve[n, 1]).ToArray();
        double pop = -nc.OperationalPower.Value;
        Assert.Equal(new double[] { 0, 0 }, new double[] { curve[99, 0], curve[99, 1] });
        Assert.True(v.Zip(v.Skip(1), (a, b) => a > b).All(falls => falls));
        // The maximum-power index lying between 10 and 90 means the nose is inside the curve, not
        // at either end.
        Assert.InRange(Array.IndexOf(p, p.Max()), 10, 90);

        // k is the first index whose power reaches the operating power. Values k-1 and k bracket
        // it, which needs k of at least 1 and below 99.
        int k = p.TakeWhile(x => x < pop).Count();
        double vAtOp = v[k - 1] + (v[k] - v[k - 1]) * (pop - p[k - 1]) / (p[k] - p[k - 1]);
        // The reported voltage must lie within 0.1% of the interpolated one.
        Assert.InRange(nc.OperationalVoltage.Value, vAtOp * 0.999, vAtOp * 1.001);
        Assert.Equal(5000, nc.OperationalVoltage.Time);
    }
}
