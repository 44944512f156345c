/*
 * Tests the channel data classes. ChannelDataContainer caches, merges and trims samples by time
 * and by count. ChannelDataRequestQueue orders and clips main requests and must survive Clear
 * racing a reader thread. ChannelDataProcessor sets limit bits and shifts phasors by a reference.
 * TimeRange finds intersections, and SiguardTimeConverter converts times. Each test builds its own
 * objects; only the local-time check depends on the machine's time zone.
 */
using System;
using System.Linq;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

public class ChannelDataTests
{
    [Fact]
    public void CacheMergesUpdatesAndTrimsToTheWindow()
    {
        ChannelDataContainer cache = new ChannelDataContainer();
        // Stamps 1000 to 5000 for channels 7 and 8, valued t/1000, so channel 7 holds 1 to 5 and
        // channel 8 holds -1 to -5.
        for (long t = 1000; t <= 5000; t += 1000)
        {
            cache.addChannelValue(new AnalogChannelData { Id = 7, Time = t, Value = t / 1000 });
            cache.addChannelValue(new AnalogChannelData { Id = 8, Time = t, Value = -t / 1000 });
        }
        // Flushing first means the checks after the merge see only what the update changed:
        // channel 7 gained 6000, and channel 8 is untouched.
        cache.FlushChanges();
        ChannelDataContainer update = new ChannelDataContainer();
        update.addChannelValue(new AnalogChannelData { Id = 7, Time = 6000, Value = 6 });
        cache.addContainer(update);

        Assert.True(cache.ChannelUpdateRight(7));
        Assert.False(cache.ChannelChanged(8));
        // Trimming to 2500 to 5500 keeps 3000, 4000 and 5000 and drops 6000, so channel 7's last
        // value is 5 again and the lookup at 6000 gives a value of type Any.
        Assert.True(cache.Trim(2500, 5500, 0));
        Assert.Equal(new long[] { 3000, 4000, 5000 }, cache.TimeStamps().OrderBy(t => t));
        Assert.Equal(5, cache.LastValue(7).Value);
        Assert.Equal(eChannelDataType.Any, cache.Value(7, 6000).Type);
    }

    [Fact]
    public void CountTrimDropsTheOldestStampsWhateverTheirArrivalOrder()
    {
        ChannelDataContainer cache = new ChannelDataContainer();
        foreach (long t in new long[] { 3000, 1000, 2000 })
            cache.addChannelValue(new AnalogChannelData { Id = 7, Time = t, Value = t / 1000 });

        // The stamps arrived as 3000, 1000, 2000; TrimLeft(1) removes the oldest, 1000, not the
        // first one added.
        Assert.True(cache.TrimLeft(1));
        Assert.Equal(new long[] { 2000, 3000 }, cache.TimeStamps().OrderBy(t => t));
    }

    [Fact]
    public void QueueRunsMainJobsInTurnAndTrimsOverlaps()
    {
        ChannelDataRequestQueue queue = new ChannelDataRequestQueue();
        // first covers 1000 to 5000 and becomes the running job, which the test gives handle 42.
        ChannelDataRequest first = queue.AddMainRequest(1000, 5000, 10, new long[] { 7 }, 0);
        Assert.Same(first, queue.GetNextMainJob());
        first.Handle = 42;

        // The request for 4000 to 8000 is cut to start at 5000, where the running job ends. It
        // cannot start until handle 42 is reported finished.
        ChannelDataRequest next = queue.AddMainRequest(4000, 8000, 10, new long[] { 7 }, 0);
        Assert.Equal(5000, next.From);
        Assert.False(queue.ReadyForMainRequest());
        queue.SetRequestFinished(42);
        Assert.True(queue.ReadyForMainRequest());
        Assert.Same(next, queue.GetNextMainJob());
    }

    [Fact]
    public void RequestInsideTheRunningJobIsDropped()
    {
        ChannelDataRequestQueue queue = new ChannelDataRequestQueue();
        queue.AddMainRequest(1000, 5000, 10, new long[] { 7 }, 0);
        queue.GetNextMainJob();

        // A request lying wholly inside the running job's range returns null and is not queued, so
        // Count stays 1.
        Assert.Null(queue.AddMainRequest(2000, 3000, 10, new long[] { 7 }, 0));
        Assert.Equal(1, queue.Count);
    }

    [Fact]
    public void QueueWhoseJobIsClearedMeanwhileGivesNoHandleInsteadOfThrowing()
    {
        ChannelDataRequestQueue queue = new ChannelDataRequestQueue();
        Exception error = null;
        bool done = false;
        // The reader keeps querying, finishing and aborting handle 42 while the main thread adds,
        // starts and clears jobs. Any exception it throws is kept and fails the test.
        System.Threading.Thread reader = new System.Threading.Thread(() =>
        {
            try
            {
                // done is read and written with Volatile so the reader sees the stop flag set by
                // the main thread.
                while (!System.Threading.Volatile.Read(ref done))
                {
                    queue.GetCurrentHandle();
                    queue.SetRequestFinished(42);
                    queue.SetRequestAborted(42);
                }
            }
            catch (Exception ex) { error = ex; }
        });
        reader.Start();
        // The loop stops early once the reader has recorded an error.
        for (int i = 0; i < 200000 && error == null; i++)
        {
            queue.AddMainRequest(1000, 5000, 10, new long[] { 7 }, 0);
            queue.GetNextMainJob();
            queue.Clear();
        }
        System.Threading.Volatile.Write(ref done, true);
        reader.Join();
        Assert.Null(error);
    }

    /// <summary>
    /// Each row gives a limit type, a sample value on the side that limit watches, and the two bit
    /// positions expected in State.
    /// </summary>
    [Theory]
    [InlineData(eLimitType.LOW_1, -1.0, eChannelDataBits.LimitLow1Violated, eChannelDataBits.LimitLow1Active)]
    [InlineData(eLimitType.HIGH_1, 1.0, eChannelDataBits.LimitHigh1Violated, eChannelDataBits.LimitHigh1Active)]
    [InlineData(eLimitType.HIGH_3, 1.0, eChannelDataBits.LimitHigh3Violated, eChannelDataBits.LimitHigh3Active)]
    public void DynamicLimitSetsAndClearsItsOwnBits(eLimitType type, double value, eChannelDataBits violated, eChannelDataBits active)
    {
        ChannelDataProcessor processor = new ChannelDataProcessor(null);
        LimitData limit = new LimitData(type) { Enabled = true };
        processor.AddDynamicLimit(7, limit);
        AnalogChannelData sample = new AnalogChannelData { Id = 7, Time = 1000, Value = value };
        ChannelDataContainer container = new ChannelDataContainer();
        container.addChannelValue(sample);

        processor.PreProcessContainer(container);
        // The enabled limit sets its violated and active bits, each as 1L shifted by the enum
        // value.
        Assert.Equal((1L << (int)violated) | (1L << (int)active), sample.State);
        limit.Enabled = false;
        // Reprocessing the same sample with the limit disabled clears State to 0.
        processor.PreProcessContainer(container);
        Assert.Equal(0, sample.State);
    }

    [Fact]
    public void PostProcessingShiftsOnlyTheBufferedPhasorsNotYetShifted()
    {
        ChannelDataProcessor processor = new ChannelDataProcessor(null);
        ChannelDataContainer cache = new ChannelDataContainer();
        cache.addChannelValue(new PhasorChannelData { Id = 1, Time = 1000, Angle = 10 });
        // Phasor 1, at angle 10 in the cache, becomes the reference.
        processor.SetReferencePhasor(1, true, ref cache);
        PhasorChannelData shifted = new PhasorChannelData { Id = 4, Time = 1000, Angle = 20, RefPhasorId = 1 };
        PhasorChannelData unshifted = new PhasorChannelData { Id = 5, Time = 1000, Angle = 30 };
        ChannelDataContainer buffer = new ChannelDataContainer();
        buffer.addChannelValues(new IxChannelData[] { shifted, unshifted });

        // Phasor 4 already carries RefPhasorId 1 and keeps its 20. Phasor 5 is shifted by the
        // reference angle, from 30 to 20.
        processor.PostProcessContainer(buffer, cache);
        Assert.Equal(20, shifted.Angle);
        Assert.Equal(20, unshifted.Angle);
    }

    [Fact]
    public void JoinGivesTheOverlapAndAnEmptyRangeForDisjointRanges()
    {
        // The overlap of 100 to 200 and 150 to 300 is 150 to 200; disjoint ranges give eNotDefined
        // at both ends.
        TimeRange overlap = new TimeRange(100, 200).Join(new TimeRange(150, 300));
        TimeRange none = new TimeRange(100, 200).Join(new TimeRange(300, 400));

        Assert.Equal(new long[] { 150, 200 }, new long[] { overlap.Left, overlap.Right });
        Assert.Equal(new long[] { SsiTimeDefinition.eNotDefined, SsiTimeDefinition.eNotDefined }, new long[] { none.Left, none.Right });
    }

    [Fact]
    public void TimeConverterMapsTicksToSecondsSince1970()
    {
        long ticks = new DateTime(1970, 1, 2, 0, 0, 1, DateTimeKind.Utc).Ticks;

        // One day and one second after the epoch is 86400 + 1 = 86401 seconds. 109999 ticks of 100
        // ns each is 10.9999 ms, truncated to 10.
        Assert.Equal(86401.0, SiguardTimeConverter.UtcDoubleFromUtcTicks(ticks));
        Assert.Equal(ticks, SiguardTimeConverter.UtcTickFromUtcDouble(86401.0));
        Assert.Equal(10, SiguardTimeConverter.TicksToMilliseconds(109999));
        // Local time is shifted by the whole local offset, at each call.
        double local = 86401.0 + TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalSeconds;
        // Repeated so that every call, not just the first, must return the same shifted value.
        for (int i = 0; i < 1000; i++)
        {
            Assert.Equal(local, SiguardTimeConverter.LocalDoubleFromUtcTicks(ticks));
        }
    }
}
