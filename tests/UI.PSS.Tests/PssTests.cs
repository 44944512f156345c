/*
 * xUnit tests for the PSS chart control and for the Power System Status presenter. The chart test
 * feeds mocked channel samples into a real chart, then reads back the plotted points and counts
 * red pixels to detect limit-violation drawing. Each presenter test builds its presenter through
 * Ready on a mocked service and a mocked view with auto-properties. It then calls one handler or
 * raises a view event, and checks view properties or service calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AxCTSCHARTLib_v02_01;
using Microsoft.Practices.CompositeUI.Utility;
using Moq;
using Siemens.Energy.Siguard.UI.Domain.PSSModule;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

public class PssTests
{
    /// <summary>
    /// Builds a mocked channel sample whose time, value, min, max and quality getters return the
    /// given arguments.
    /// </summary>
    static IxChannelData Sample(double t, double value, double min, double max, eChannelDataQualityEnum quality)
    {
        Mock<IxChannelData> s = new Mock<IxChannelData>();
        s.Setup(d => d.dTime).Returns(t);
        s.Setup(d => d.Value).Returns(value);
        s.Setup(d => d.MinValue).Returns(min);
        s.Setup(d => d.MaxValue).Returns(max);
        s.Setup(d => d.Quality).Returns(quality);
        return s.Object;
    }

    /// <summary>
    /// Renders the control into a bitmap of its own size and counts the pixels whose ARGB exactly
    /// equals Color.Red.
    /// </summary>
    static int RedPixels(Control chart)
    {
        using (Bitmap bmp = new Bitmap(chart.Width, chart.Height))
        {
            chart.DrawToBitmap(bmp, new Rectangle(Point.Empty, chart.Size));
            int red = 0;
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == Color.Red.ToArgb())
                        red++;
            return red;
        }
    }

    [Fact]
    public void CurveTakesValuesOrMinMaxPairsAndMarksTheLimitViolation()
    {
        PSSChartControl control = new PSSChartControl { Size = new Size(650, 285) };
        control.CreateCTSChart(3);
        control.SetPSSLimit(1.0);
        control.RangeLeft = 1000;
        control.RangeRight = 1010;
        // Searches all nested children for the control named "__Chart"; Single throws unless
        // exactly one is found.
        AxCTSChart chart = (AxCTSChart)control.Controls.Find("__Chart", true).Single();

        // A sample with min 0 and max 0 yields one point, but the 1003 sample with min 0.4 and max
        // 0.8 yields two points at the same x, first 0.8 and then 0.4. That gives five points for
        // four samples.
        control.PSSCurveData(new List<IxChannelData> {
            Sample(1001, 0.5, 0, 0, eChannelDataQualityEnum.SIGUARD_GOOD_DAQ),
            Sample(1003, 0.6, 0.4, 0.8, eChannelDataQualityEnum.SIGUARD_GOOD_DAQ),
            Sample(1005, 0.7, 0, 0, eChannelDataQualityEnum.SIGUARD_SUPPOSED_GOOD_DAQ),
            Sample(1007, 0.9, 0, 0, eChannelDataQualityEnum.PMU_ERROR) });
        var signal = chart.Diagram(0).Signals(0);
        Assert.Equal(new double[] { 1001, 1003, 1003, 1005, 1007 }, Enumerable.Range(0, signal.GetNumData()).Select(signal.GetXData));
        Assert.Equal(new double[] { 0.5, 0.8, 0.4, 0.7, 0.9 }, Enumerable.Range(0, signal.GetNumData()).Select(signal.GetYData));
        // supposed good and bad samples are marked invalid, only the bad one drawn so
        Assert.Equal(2, signal.GetNumInvalidX());
        Assert.Equal(1, signal.GetNumDrawInvalidX());
        // Baseline red count while every value stays at or below the limit of 1.0.
        int marks = RedPixels(chart);

        // a value above the limit is drawn in the violation colour, unless violations are off
        control.PSSCurveData(new List<IxChannelData> { Sample(1009, 1.2, 0, 0, eChannelDataQualityEnum.SIGUARD_GOOD_DAQ) });
        // The value 1.2 exceeds the limit 1.0, so the red count must grow.
        Assert.True(RedPixels(chart) > marks);
        control.SetLimitViolations(false);
        // Once violations are switched off, the count must fall back exactly to the baseline.
        Assert.Equal(marks, RedPixels(chart));
    }

    // A presenter on a view of plain properties, after OnViewReady.
    static PowerSystemStatusViewPresenter Ready(Mock<IPSSService> service, Mock<IPowerSystemStatusView> view)
    {
        // Makes every view property store what the presenter assigns, so tests can read the values
        // back.
        view.SetupAllProperties();
        service.Setup(s => s.RealTime).Returns(1.7e9);
        service.Setup(s => s.LocatorInfo).Returns(new LocatorInformation(0L, 0L, 0L, 0L, 0L));
        PowerSystemStatusViewPresenter presenter = new PowerSystemStatusViewPresenter();
        presenter.M_PSSService = service.Object;
        presenter.View = view.Object;
        presenter.OnViewReady();
        return presenter;
    }

    [Fact]
    public void SelectorIndexGivesTheCalendarPeriodSpan()
    {
        Mock<IPSSService> service = new Mock<IPSSService>();
        Mock<IPowerSystemStatusView> view = new Mock<IPowerSystemStatusView>();
        PowerSystemStatusViewPresenter presenter = Ready(service, view);
        // Expected range widths in seconds, by selector index: 30 days, 7 days, 1 day, 6 hours, 1
        // hour, 10 minutes, 1 minute and 10 seconds.
        int[] spans = { 30 * 86400, 7 * 86400, 86400, 6 * 3600, 3600, 600, 60, 10 };
        for (int index = 0; index < spans.Length; index++)
        {
            // Each iteration sets a new return value, which replaces the previous setup for
            // RangeSelectorIndex.
            service.Setup(s => s.RangeSelectorIndex).Returns(index);
            presenter.OnPSSFavoritesSettings(service.Object, EventArgs.Empty);
            Assert.Equal(index, view.Object.SelectorIndex);
            Assert.Equal(spans[index], view.Object.RangeRight - view.Object.RangeLeft);
        }
    }

    [Fact]
    public void CursorDragPublishesTheLocatorWhileMovingAndOnRelease()
    {
        Mock<IPSSService> service = new Mock<IPSSService>();
        Mock<IPowerSystemStatusView> view = new Mock<IPowerSystemStatusView>();
        Ready(service, view);
        List<LocatorInformation> published = new List<LocatorInformation>();
        // Publications may arrive on another thread, so the list is locked while it is appended
        // to.
        service.Setup(s => s.LocatorChange(It.IsAny<LocatorInformation>())).Callback<LocatorInformation>(l => { lock (published) published.Add(l); });
        IPowerSystemStatusView v = view.Object;
        // The five positions are ordered: range left < selection left < current < selection right
        // < range right.
        v.RangeLeft = 1.7e9;
        v.SelectionLeft = 1.7e9 + 100;
        v.SelectionCurrent = 1.7e9 + 300;
        v.SelectionRight = 1.7e9 + 500;
        v.RangeRight = 1.7e9 + 600;

        // Moq's idiom for raising an event on the mocked view; no handler is attached by the test
        // itself.
        view.Raise(x => x.UI_OnSelectionChanging += null);
        // Polls for up to 50 × 100 ms, stopping as soon as two publications have arrived.
        for (int i = 0; i < 50 && published.Count < 2; i++)
            Thread.Sleep(100);

        long[] expected = new[] { v.RangeLeft, v.SelectionLeft, v.SelectionCurrent, v.SelectionRight, v.RangeRight }.Select(SiguardTimeConverter.UtcTickFromUtcDouble).ToArray();
        // Exactly two publications are expected: first while moving, with MouseUp false, then on
        // release, with MouseUp true.
        Assert.Equal(new[] { false, true }, published.Select(l => l.MouseUp));
        foreach (LocatorInformation l in published)
            Assert.Equal(expected, new[] { l.Left, l.LeftLocator, l.CurrentLocator, l.RightLocator, l.Right });
    }

    [Fact]
    public void ChangedLimitsEnableTheSimulationUntilTheyAreSaved()
    {
        Mock<IPSSService> service = new Mock<IPSSService>();
        Mock<IPowerSystemStatusView> view = new Mock<IPowerSystemStatusView>();
        PowerSystemStatusViewPresenter presenter = Ready(service, view);
        // The server is reported as up, so the limit status alone decides whether simulation is
        // enabled.
        service.Setup(s => s.IsServerUp).Returns(true);
        // An INVALID status (unsaved limits) must enable the simulation; VALID must disable it
        // again.
        presenter.OnLimitChange(null, new DataEventArgs<eLimitStatus>(eLimitStatus.INVALID));
        Assert.True(view.Object.SimulationEnabled);
        presenter.OnLimitChange(null, new DataEventArgs<eLimitStatus>(eLimitStatus.VALID));
        Assert.False(view.Object.SimulationEnabled);
    }

    [Fact]
    public void ArrivingSimulationValuesKeepTheSimulationRunning()
    {
        Mock<IPSSService> service = new Mock<IPSSService>();
        Mock<IPowerSystemStatusView> view = new Mock<IPowerSystemStatusView>();
        PowerSystemStatusViewPresenter presenter = Ready(service, view);
        service.Setup(s => s.IsSimulation).Returns(true);
        presenter.OnUpdateSimulation(null, EventArgs.Empty);
        // While a simulation is running, a new batch of simulation values must never toggle it.
        service.Verify(s => s.TogglePSSSimulation(), Times.Never());
    }
}
