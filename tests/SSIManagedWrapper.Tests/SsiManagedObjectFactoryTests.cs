using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.SSIManagedWrapper;
using Xunit;

// The SSI wrapper against the PDP stand-in serving its sample data file (PdpStandInData.txt: 12 channels, a 20 s cycle of
// samples one second apart).
public class SsiManagedObjectFactoryTests
{
    /// <summary>
    /// Ticks per second in 100 ns units, used with both ServerTime and DateTime.Ticks.
    /// </summary>
    const long Second = 10000000;
    static readonly SsiManagedObjectFactory Factory = new SsiManagedObjectFactory("127.0.0.1", 4711);

    class Client : IxChannelDataCallback, IxSsiCommandClient
    {
        public readonly List<string> Messages = new List<string>();
        public readonly ChannelDataContainer Data = new ChannelDataContainer();

        public void OnReceive(IxChannelDataContainer container) { lock (Messages) { Data.addContainer(container); Messages.Add("data"); } }
        public void OnRequestMessage(long type, long message) { lock (Messages) Messages.Add(type + "/" + message); }
        public void OnPdpMessage(ePdpState state) { lock (Messages) Messages.Add("pdp " + (int)state); }
        public void OnCommandSent(CommandInfo cinfo) { }
        public void OnCommandFinished(CommandInfo cinfo) { }
        public bool Has(string message) { lock (Messages) return Messages.Contains(message); }
    }

    static void WaitFor(Func<bool> condition)
    {
        // Polls up to 100 times, 50 ms apart, for about 5 s in all. It then asserts once more, so
        // a timeout fails the test.
        for (int i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(50);
        Assert.True(condition());
    }

    static Client Range(long from, long to, long resolution, params long[] ids)
    {
        Client client = new Client();
        IxChannelDataRequester requester = Factory.CreateChannelRequester(client);
        // Every channel ID is paired with the value 7, as the first test passes to Add(3, 7).
        requester.Add(ids.ToList(), ids.Select(id => 7).ToList());
        long handle = requester.Start(from, to, resolution);
        // The message "5/" followed by the handle marks this request as finished.
        WaitFor(() => client.Has("5/" + handle));
        return client;
    }

    // the values of a channel column of the data file's samples (magnitudes for phasors)
    static double[] Column(int channel)
    {
        // Sample lines are split on ";" with a leading field, so channel n is field n + 1. Phasors
        // are written as magnitude@angle, and only the magnitude is kept.
        return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PdpStandInData.txt")).Where(l => l.StartsWith("SAMPLE"))
            .Select(l => double.Parse(l.Split(';')[channel + 1].Split('@')[0], CultureInfo.InvariantCulture)).ToArray();
    }

    static bool FollowsColumn(IEnumerable<double> values, double[] column)
    {
        double[] got = values.ToArray();
        // Tries every start offset k into the column, wrapping by its length. It accepts when all
        // received values match within 1e-3; values starting at the file's fourth sample match at
        // k = 3. An empty result never matches.
        return got.Length > 0 && Enumerable.Range(0, column.Length).Any(k => got.Select((v, i) => Math.Abs(v - column[(k + i) % column.Length]) < 1e-3).All(b => b));
    }

    [Fact]
    public void ClientsAreToldConnectedThenLicenceInvalidAndRequestsFinishWithTheirHandle()
    {
        Client client = new Client();
        IxChannelDataRequester requester = Factory.CreateChannelRequester(client);
        requester.Add(3, 7);
        // Asks for the last five seconds of server time with resolution 0.
        long handle = requester.Start(requester.ServerTime() - 5 * Second, requester.ServerTime(), 0);
        WaitFor(() => client.Has("5/" + handle));
        // Exact order: 1/0 and 6/0 first, then the data, then the finish message with the handle.
        Assert.Equal(new[] { "1/0", "6/0", "data", "5/" + handle }, client.Messages);

        Client commands = new Client();
        Factory.GetCommandFacade(commands);
        WaitFor(() => commands.Messages.Count == 2);
        // A command client is told the PDP is up and then that it has no licence.
        Assert.Equal(new[] { "pdp " + (int)ePdpState.Up, "pdp " + (int)ePdpState.NoLicense }, commands.Messages);
    }

    [Fact]
    public void ArchivedRangeDeliversTheFileSamplesOfEachChannelType()
    {
        long now = DateTime.UtcNow.Ticks;
        ChannelDataContainer data = Range(now - 60 * Second, now, 0, 1, 3, 6).Data;

        Assert.Equal(new long[] { 1, 3, 6 }, data.ChannelIds().OrderBy(id => id));
        // One sample a second over 60 s gives 60 or 61 samples, depending on whether both ends
        // fall on a sample.
        Assert.InRange(data.TimeSlice(3).Count, 60, 61);
        Assert.True(data.TimeStamps().All(t => t <= now && t >= now - 60 * Second));
        // Values may start anywhere in the 20 s cycle, so they are matched against the column with
        // wrap-around.
        Assert.True(FollowsColumn(data.TimeSlice(3).Values.Select(v => v.Value), Column(3)));
        Assert.True(FollowsColumn(data.TimeSlice(1).Values.Select(v => v.Value), Column(1)));
        // Channel 1 returns phasor values, 3 analog values and 6 digital values.
        Assert.IsType<PhasorChannelData>(data.TimeSlice(1).Values.First());
        Assert.IsType<AnalogChannelData>(data.TimeSlice(3).Values.First());
        Assert.IsType<DigitalChannelData>(data.TimeSlice(6).Values.First());
    }
}
