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
// samples one second apart, 6 events).
public class SsiManagedObjectFactoryTests
{
    const long Second = 10000000;
    static readonly SsiManagedObjectFactory Factory = new SsiManagedObjectFactory("127.0.0.1", 4711);

    class Client : IxChannelDataCallback, IxThickEventDataCallback, IxSsiCommandClient
    {
        public readonly List<string> Messages = new List<string>();
        public readonly ChannelDataContainer Data = new ChannelDataContainer();
        public readonly List<IxEventData> Events = new List<IxEventData>();
        public readonly List<CommandInfo> Finished = new List<CommandInfo>();

        public void OnReceive(IxChannelDataContainer container) { lock (Messages) { Data.addContainer(container); Messages.Add("data"); } }
        public void OnRequestMessage(long type, long message) { lock (Messages) Messages.Add(type + "/" + message); }
        public void OnReceiveEvent(long handle, IxEventDataContainer container) { lock (Messages) Events.AddRange(container.Events().Values.SelectMany(e => e)); }
        public void OnPdpMessage(ePdpState state) { lock (Messages) Messages.Add("pdp " + (int)state); }
        public void OnCommandSent(CommandInfo cinfo) { }
        public void OnCommandFinished(CommandInfo cinfo) { lock (Messages) Finished.Add(cinfo); }
        public bool Has(string message) { lock (Messages) return Messages.Contains(message); }
    }

    static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(50);
        Assert.True(condition());
    }

    static Client Range(long from, long to, long resolution, params long[] ids)
    {
        Client client = new Client();
        IxChannelDataRequester requester = Factory.CreateChannelRequester(client);
        requester.Add(ids.ToList(), ids.Select(id => 7).ToList());
        long handle = requester.Start(from, to, resolution);
        WaitFor(() => client.Has("5/" + handle));
        return client;
    }

    static Client Events(long from, long to)
    {
        Client client = new Client();
        long handle = Factory.CreateEventRequester(client).Start(from, to, 0);
        WaitFor(() => client.Has("5/" + handle));
        return client;
    }

    static Client Command(Func<IxSsiCommandFacade, long> command)
    {
        Client client = new Client();
        long handle = command(Factory.GetCommandFacade(client));
        WaitFor(() => { lock (client.Messages) return client.Finished.Any(c => c.handle == handle); });
        Assert.Equal(5, client.Finished.Single().ErrorCode);
        return client;
    }

    // the values of a channel column of the data file's samples (magnitudes for phasors)
    static double[] Column(int channel)
    {
        return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PdpStandInData.txt")).Where(l => l.StartsWith("SAMPLE"))
            .Select(l => double.Parse(l.Split(';')[channel + 1].Split('@')[0], CultureInfo.InvariantCulture)).ToArray();
    }

    static bool FollowsColumn(IEnumerable<double> values, double[] column)
    {
        double[] got = values.ToArray();
        return got.Length > 0 && Enumerable.Range(0, column.Length).Any(k => got.Select((v, i) => Math.Abs(v - column[(k + i) % column.Length]) < 1e-3).All(b => b));
    }

    [Fact]
    public void ClientsAreToldConnectedThenLicenceInvalidAndRequestsFinishWithTheirHandle()
    {
        Client client = new Client();
        IxChannelDataRequester requester = Factory.CreateChannelRequester(client);
        requester.Add(3, 7);
        long handle = requester.Start(requester.ServerTime() - 5 * Second, requester.ServerTime(), 0);
        WaitFor(() => client.Has("5/" + handle));
        Assert.Equal(new[] { "1/0", "6/0", "data", "5/" + handle }, client.Messages);

        Client commands = new Client();
        Factory.GetCommandFacade(commands);
        WaitFor(() => commands.Messages.Count == 2);
        Assert.Equal(new[] { "pdp " + (int)ePdpState.Up, "pdp " + (int)ePdpState.NoLicense }, commands.Messages);
    }

    [Fact]
    public void ArchivedRangeDeliversTheFileSamplesOfEachChannelType()
    {
        long now = DateTime.UtcNow.Ticks;
        ChannelDataContainer data = Range(now - 60 * Second, now, 0, 1, 3, 6).Data;

        Assert.Equal(new long[] { 1, 3, 6 }, data.ChannelIds().OrderBy(id => id));
        Assert.InRange(data.TimeSlice(3).Count, 60, 61);
        Assert.True(data.TimeStamps().All(t => t <= now && t >= now - 60 * Second));
        Assert.True(FollowsColumn(data.TimeSlice(3).Values.Select(v => v.Value), Column(3)));
        Assert.True(FollowsColumn(data.TimeSlice(1).Values.Select(v => v.Value), Column(1)));
        Assert.IsType<PhasorChannelData>(data.TimeSlice(1).Values.First());
        Assert.IsType<AnalogChannelData>(data.TimeSlice(3).Values.First());
        Assert.IsType<DigitalChannelData>(data.TimeSlice(6).Values.First());
    }

    [Fact]
    public void LiveRequestGoesOnWithNewSamplesAfterTheArchivedPart()
    {
        Client client = new Client();
        IxChannelDataRequester requester = Factory.CreateChannelRequester(client);
        requester.Add(5, 7);
        long start = requester.ServerTime();
        long handle = requester.Start(start - 2 * Second, SsiTimeDefinition.eFuture, 0);
        WaitFor(() => client.Has("5/" + handle) && client.Data.TimeStamps().Count(t => t > start + Second) >= 1);
        requester.Stop();

        Assert.Equal("data", client.Messages.Last());
        Assert.True(FollowsColumn(client.Data.TimeSlice(5).Values.Select(v => v.Value), Column(5)));
    }

    [Fact]
    public void EventRangeAndAlarmListComeFromTheFileEvents()
    {
        long to = DateTime.UtcNow.Ticks - Second;
        List<IxEventData> events = Events(to - 20 * Second + 1, to).Events;
        Assert.Equal(new[] { "Breaker closed", "Breaker opened", "PMU not synchronised", "PMU synchronised", "Swing in Mode1", "Swing in Mode1" }, events.Select(e => e.Message).OrderBy(m => m));
        IxEventData noSync = events.Single(e => e.Message == "PMU not synchronised");
        Assert.Equal(new object[] { eEventElement.ePMU, 1L, eEventIncidence.ePmuNoSync, eEventTransition.Appearing, "PMU1" },
            new object[] { noSync.ElementType, noSync.ElementId, noSync.Incidence, noSync.Transition, noSync.ElementName });

        // at the breaker's opening, the PMU (out of sync from 3 s to 8 s of the cycle) is synchronised again
        Client client = new Client();
        long handle = Factory.CreateEventRequester(client).Read(events.Single(e => e.Message == "Breaker opened").Time, 0);
        WaitFor(() => client.Has("5/" + handle));
        Assert.Contains(client.Events, e => e.Message == "Breaker opened");
        Assert.DoesNotContain(client.Events, e => e.Message.StartsWith("PMU"));
    }

    // function 12 (active power of three phases) on PMU1_U1, PMU1_I1 and two zero phases is channel 7 (PMU1_P) of the sample configuration
    [Fact]
    public void FormulaIsCalculatedFromItsParametersAndFactor()
    {
        long now = DateTime.UtcNow.Ticks;
        ChannelDataContainer data = Range(now - 10 * Second, now, 0, 1, 2, 7).Data;
        ParamData zero = new ParamData { ParamType = ParamTypeEnum.PHASOR_CONSTANT };
        IxFormula formula = Factory.CreateFormula(100, new FunctionData { FunctionId = 12 }, new[] {
            new ParamData { ParamType = ParamTypeEnum.MEASUREMENT_ID, ParamMeasID = 1 },
            new ParamData { ParamType = ParamTypeEnum.MEASUREMENT_ID, ParamMeasID = 2 },
            zero, zero, zero, zero, new ParamData { ParamType = ParamTypeEnum.FACTOR, ParamFactor = 2 } });

        IDictionary<long, IxChannelData> result = formula.Invoke(null, data);
        Assert.Equal(data.TimeStamps().OrderBy(t => t), result.Keys);
        foreach (long t in result.Keys)
            Assert.InRange(result[t].Value - 2 * data.Value(7, t).Value, -2, 2);
        Assert.Equal(100, result.Values.First().Id);
        Assert.Equal(new long[] { 1, 2 }, formula.ParameterChannelIds());
    }

    // the functions of the configuration's <Functions> by id, on constants ("magnitude@angle" phasors, else analog values)
    [Theory]
    [InlineData(2, "1@0 1@90", 1.41421, -45)]
    [InlineData(5, "2@30 60", 2, 90)]
    [InlineData(13, "2@30 1@0 2@-90 1@-120 2@150 1@120", 3, 0)]
    [InlineData(15, "1@10 1@-110 1@130", 1, 10)]
    [InlineData(16, "1@10 1@-110 1@130", 0, 0)]
    [InlineData(19, "3 0.5", 6, 0)]
    [InlineData(22, "1 2 3", 6, 0)]
    public void EachFunctionIdComputesItsFormula(int id, string inputs, double value, double angle)
    {
        ChannelDataContainer one = new ChannelDataContainer();
        one.addChannelValue(new AnalogChannelData { Id = 3, Time = 1 });
        IxChannelData result = Factory.CreateFormula(100, new FunctionData { FunctionId = id }, inputs.Split(' ').Select(i => i.Split('@')).Select(i => i.Length > 1
            ? new ParamData { ParamType = ParamTypeEnum.PHASOR_CONSTANT, ParamMagnitudeConstant = double.Parse(i[0], CultureInfo.InvariantCulture), ParamAngleConstant = double.Parse(i[1], CultureInfo.InvariantCulture) }
            : new ParamData { ParamType = ParamTypeEnum.ANALOG_CONSTANT, ParamAnalogConstant = double.Parse(i[0], CultureInfo.InvariantCulture) })).Invoke(null, one)[1];
        Assert.Equal(value, result.Value, 3);
        if (value > 1e-3)
            Assert.Equal(angle, result.Angle, 3);
    }

    [Fact]
    public void UniqueIdsAndClassCNamesAreKeptUntilFreed()
    {
        IxSsiCommandFacade facade = Factory.GetCommandFacade(new Client());
        long first = facade.GetUniqueId();
        Assert.NotEqual(first, facade.GetUniqueId());
        facade.FreeUniqueId(first);
        Assert.Equal(first, facade.GetUniqueId());

        Assert.Equal(0, facade.CheckClassCName("U_DIFF"));
        Assert.Equal(1, facade.CheckClassCName("U_DIFF"));
        Assert.Equal(1, facade.CheckClassCName("PMU1_F"));
        facade.FreeClassCName("U_DIFF");
        Assert.Equal(0, facade.CheckClassCName("U_DIFF"));
    }

    [Fact]
    public void LimitsMarkTheSamplesThatViolateThem()
    {
        Command(f => f.SetLimit(3, new[] { new LimitData(eLimitType.HIGH_1) { Value = 50.02, Enabled = true } }));
        long now = DateTime.UtcNow.Ticks;
        foreach (IxChannelData value in Range(now - 20 * Second, now, 0, 3).Data.TimeSlice(3).Values)
            Assert.Equal((1L << (int)eChannelDataBits.LimitHigh1Active) | (value.Value > 50.02 ? 1L << (int)eChannelDataBits.LimitHigh1Violated : 0), value.State);
    }

    [Fact]
    public void SaveToCsvWritesTheSamplesOfTheRange()
    {
        string file = Path.GetTempFileName();
        long now = DateTime.UtcNow.Ticks;
        Command(f => f.SaveToCsv(file, now - 10 * Second, now, 0));
        string[] lines = File.ReadAllLines(file);
        File.Delete(file);
        Assert.Equal("Time;Id;Name;Value;Angle;State", lines[0]);
        Assert.InRange(lines.Count(l => l.Contains(";6;CB1_CLOSED;")), 10, 11);
    }

    [Fact]
    public void TimeSlicesAreExportedListedAndDeleted()
    {
        IxSsiCommandFacade facade = Factory.GetCommandFacade(new Client());
        Command(f => f.ExportTimeSlice("Fault 1", 1000, 2000, 0));
        IxTimeSliceInfo slice = facade.GetTimeSliceInfo().Single(t => t.Name == "Fault 1");
        Assert.Equal(new long[] { 1000, 2000 }, new[] { slice.From, slice.To });
        Command(f => f.DeleteTimeSlice("Fault 1"));
        Assert.DoesNotContain(facade.GetTimeSliceInfo(), t => t.Name == "Fault 1");
    }

    [Fact]
    public void StoppingAConnectionRaisesItsEvent()
    {
        long from = DateTime.UtcNow.Ticks;
        Command(f => f.StopConnection(eEventElement.ePMU, 2));
        IxEventData stopped = Events(from, DateTime.UtcNow.Ticks).Events.Single(e => e.ElementId == 2);
        Assert.Equal(new object[] { eEventElement.ePMU, eEventIncidence.eCommStopped, eEventTransition.Appearing },
            new object[] { stopped.ElementType, stopped.Incidence, stopped.Transition });
    }

    [Fact]
    public void ClassBChannelIsServedFromItsFormula()
    {
        ParamData[] sum = { new ParamData { ParamType = ParamTypeEnum.MEASUREMENT_ID, ParamMeasID = 1 }, new ParamData { ParamType = ParamTypeEnum.MEASUREMENT_ID, ParamMeasID = 4 } };
        Command(f => f.CreateClassBChannel(new ChannelInfo { Id = 200, Name = "U_SUM", DataType = eChannelDataType.Phasor }, 1, sum));
        long now = DateTime.UtcNow.Ticks;
        ChannelDataContainer data = Range(now - 5 * Second, now, 0, 1, 4, 200).Data;
        Assert.NotEmpty(data.TimeSlice(200));
        foreach (KeyValuePair<long, IxChannelData> value in data.TimeSlice(200))
        {
            Assert.IsType<PhasorChannelData>(value.Value);
            Assert.Equal(data.Value(1, value.Key).Real + data.Value(4, value.Key).Real, value.Value.Real, 1);
            Assert.Equal(data.Value(1, value.Key).Imag + data.Value(4, value.Key).Imag, value.Value.Imag, 1);
        }
    }
}
