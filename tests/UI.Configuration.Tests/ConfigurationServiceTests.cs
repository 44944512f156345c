/*
 * Tests ConfigurationService against the sample PDP_Config.xml beside the test program and against
 * small XML texts written to temporary files. Sample builds the service through a WorkItem, as the
 * services module does, so it reads the sample. FromText constructs the service on a temp file and
 * deletes that file as soon as the constructor returns. The tests cover measurements, units,
 * functions, nose curves, power swing jobs, the power system state, events, name tables, common
 * data, limits and geo files. They also check the empty results when sections are missing, and the
 * re-read of a changed file announced through the event broker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Domain.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Xunit;

public class ConfigurationServiceTests
{
    /// <summary>
    /// Full path of the sample. The changed-file test edits only a copy of it, so the other tests
    /// always read it unaltered.
    /// </summary>
    static readonly string SampleFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PDP_Config.xml");

    // Built as the services module builds it; without -xml: it reads the sample beside the program.
    static IConfigurationService Sample()
    {
        // A new WorkItem per call, so each test gets its own service instance.
        return new WorkItem().Services.AddNew<ConfigurationService, IConfigurationService>();
    }

    static IConfigurationService FromText(string xml)
    {
        // GetTempFileName creates an empty file, which WriteAllText then overwrites with the XML.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, xml);
        try
        {
            return new ConfigurationService(file);
        }
        finally
        {
            // Runs whether the constructor returns or throws, so no temp file is left behind.
            File.Delete(file);
        }
    }

    [Fact]
    public void ValuesComeInTheirListsWithTypeClassUnitAndMultiplier()
    {
        IConfigurationService config = Sample();
        // Sequences are compared in order, so index 0 below is the measurement with id 1. Ids 1 to
        // 8 are chart measurements, 12 is the only statistic object and 9 to 11 are application
        // results.
        Assert.Equal(new long[] { 1, 2, 3, 4, 5, 6, 7, 8 }, config.ChartMeasurementList.Select(m => m.ID));
        Assert.Equal(new long[] { 12 }, config.StatisticObjectList.Select(m => m.ID));
        Assert.Equal(new long[] { 9, 10, 11 }, config.ApplicationResultList.Select(m => m.ID));
        IChartMeasurement u1 = config.ChartMeasurementList[0];
        // Packing the values into object arrays checks all four in one assertion and shows them
        // together on failure.
        Assert.Equal(new object[] { "PMU1_U1", eChannelDataType.Phasor, eChannelDataClass.CLASS_A, "k" }, new object[] { u1.Name, u1.ChannelType, u1.Class, u1.Multiplier });
        // Assert.Same requires the measurement to hold the very UnitList entry for V, not an equal
        // copy.
        Assert.Same(config.UnitList.Single(u => u.Unit == "V"), u1.UnitType);
        // Index 5 is the measurement with id 6, and index 6 below is id 7.
        Assert.Equal(eChannelDataType.Digital, config.ChartMeasurementList[5].ChannelType);
        Assert.Equal(eChannelDataClass.CLASS_B, config.ChartMeasurementList[6].Class);
    }

    // The Engineer writes unitMultiplier="0" for no multiplier.
    [Fact]
    public void AZeroMultiplierShowsTheUnitAlone()
    {
        IChartMeasurement u = Assert.Single(FromText("<PDP_CONFIG><UnitTypes><UnitType unit='V' unitTypeID='2' /></UnitTypes><Measurements><Phasor id='1' refUnitTypeID='2' unitMultiplier='0' /></Measurements></PDP_CONFIG>").ChartMeasurementList);
        // Concatenating a null or empty Multiplier with the unit gives just V. So a zero
        // multiplier must yield no prefix text.
        Assert.Equal("V", u.Multiplier + u.UnitType.Unit);
    }

    [Fact]
    public void FunctionsGiveResultAndInputTypes()
    {
        IFunction power = Sample().FunctionList.Single(f => f.FunctionId == 12);
        // The result is an analog channel in W with six inputs.
        Assert.Equal(new object[] { eFunctionChannelDataType.Analog, "W", 6 }, new object[] { power.ChannelType, power.UnitType.Unit, power.InputCount });
        // After skipping four, the fifth input must be a voltage phasor and the sixth a current
        // phasor.
        Assert.Equal(new[] { eFunctionChannelDataType.VPhasor, eFunctionChannelDataType.CPhasor }, power.FunctionChannelTypes.Skip(4).ToArray());
    }

    [Fact]
    public void OnePmuNoseCurveHasVoltageCurrentAndLine()
    {
        INoseCurve curve = Assert.Single(Sample().NoseCurveList);
        // The L suffixes box the ids as long. A boxed int 13 would not equal a boxed long 13.
        Assert.Equal(new object[] { 13L, eNoseCurveType.NC_1PMU, 1L, 2L, 2000000.0, 250.0 }, new object[] { curve.NoseCurveID, curve.NoseCurveType, curve.VoltageID, curve.CurrentID, curve.MaxPower, curve.MaxVoltage });
        // In this double array the int literals 0 and 150000 are widened to doubles.
        Assert.Equal(new[] { 0.0025, 0.025, 0, 150000 }, new[] { curve.OhmR, curve.OhmX, curve.MicroSiemensG, curve.MicroSiemensB });
    }

    [Fact]
    public void PowerSwingRecognitionGivesJobsModesAndTheirTables()
    {
        IConfigurationService config = Sample();
        // Nested Assert.Single: exactly one PSR application, holding exactly one job.
        IPSRJob job = Assert.Single(Assert.Single(config.PSRApplicationDataList.PSRList).Jobs);
        Assert.Equal(new object[] { "Job1", 9L, PSRJobMode.ActivePower, 20.0, 3.0 }, new object[] { job.JobName, job.SignalRefId, job.JobMode, job.Magnitude.MagnitudeAlarm.Value, job.DampingRatio.DampingRatioAlarm.Value });
        // The job's input groups come as a voltage group, then a current group.
        Assert.Equal(new List<PSRSignalType> { PSRSignalType.Voltage, PSRSignalType.Current }, job.InputGroups.Select(g => g.SignalType).ToList());
        IPSRMode mode = Assert.Single(job.Modes.ModeList);
        Assert.Equal(new List<PSRPhysType> { PSRPhysType.Frequency, PSRPhysType.DampingRatio }, mode.Outputs.Select(o => o.PhysicalType).ToList());
        // The mode's outputs are the application results with ids 10 and 11.
        Assert.Equal(new long[] { 10, 11 }, mode.Outputs.Select(o => o.OutputId));
        // These lookups tie mode 103 to job 102, job 102 to input measurements 1 and 2, and mode
        // 103 to its name.
        Assert.Equal(102, config.PsrModeJobRef[103]);
        Assert.Equal(new long[] { 1, 2 }, config.PsrJobInputMeasurements[102]);
        Assert.Equal("Mode1", config.PsrModeNames[103]);
    }

    [Fact]
    public void PowerSystemStateIsItsCalculatedValue()
    {
        IPSSData pss = Sample().PSSConfig;
        // The power system state is the calculated value with measurement id 8, limit 1.0 and its
        // display name.
        Assert.Equal(new object[] { 8, 1.0, "Power system state" }, new object[] { pss.ID, pss.Limit, pss.Name });
    }

    [Fact]
    public void EventsGetTheConfiguredTextsAndNames()
    {
        IConfigurationService config = Sample();
        EventMessageConfig messages = new EventMessageConfig();
        messages.PmuNames = config.PmuNames;
        messages.EventDict = config.EventDict;
        messages.EventTransition = config.EventTransition;
        // The processor is one shared instance. It gets the configuration's PMU names, event texts
        // and transition names before any events are processed.
        EventMessageProcessor.Instance.SetConfig(messages);
        EventData data = new EventData { Time = 100, Transition = eEventTransition.Appearing, ElementId = 2, ElementType = eEventElement.ePMU, Incidence = eEventIncidence.ePmuNoSync };
        EventDataContainer container = new EventDataContainer();
        container.AddEvents(new[] { data });

        // ProcessEvents fills ElementName and Message on the same EventData object, so data itself
        // is read afterwards.
        EventMessageProcessor.Instance.ProcessEvents(container);
        Assert.Equal(new[] { "PMU2", "PMU has no time sync", "appearing" }, new[] { data.ElementName, data.Message, EventMessageProcessor.Instance.Transition(data.Transition) });
        // EventDict is indexed by element and incidence and gives a list of texts; item 0 is the
        // first.
        Assert.Equal("No link to the PDC", config.EventDict[eEventElement.ePDC, eEventIncidence.eCommFail][0]);
        // The sample file holds 55 event entries.
        Assert.Equal(55, config.EventList.Count);
    }

    [Fact]
    public void NameTablesOfTheEventElements()
    {
        // One element of each kind. The PMU sits inside its device and the job inside its PSR, yet
        // each must land in its own table.
        IConfigurationService config = FromText(@"<PDP_CONFIG>
            <PMUDevices><PMUDevice pmuDeviceID='1' name='Dev'><PMU pmuID='3' name='Pmu' /></PMUDevice></PMUDevices>
            <ICCPServers><ICCPServer iccpID='4' name='Iccp' /></ICCPServers>
            <OPCDAServers><OPCDAServer opcdaID='5' name='Opc' /></OPCDAServers>
            <PDCServers><PDCServer internalPDCServerID='6' name='Pdc' /></PDCServers>
            <Applications><ISDs><ISD isdID='7' name='Isd' /></ISDs><PSRs><PSR psrID='8' name='Psr'><Jobs><Job psrID='9' name='Job' /></Jobs></PSR></PSRs></Applications>
            </PDP_CONFIG>");
        Dictionary<long, string>[] tables = { config.PmuDeviceNames, config.PmuNames, config.IccpServerNames, config.OpcdaServerNames, config.PdcServerNames, config.IsdNames, config.PsrNames, config.PsrJobNames };
        // Each table must hold exactly one pair, rendered as id and name, in the order the tables
        // are listed.
        Assert.Equal(new[] { "1 Dev", "3 Pmu", "4 Iccp", "5 Opc", "6 Pdc", "7 Isd", "8 Psr", "9 Job" }, tables.Select(t => Assert.Single(t)).Select(p => p.Key + " " + p.Value));
    }

    [Fact]
    public void CommonDataPointsAtThisMachine()
    {
        ICommonData common = Sample().GetCommonData;
        // The common section gives the PDP address and port and two cycle times of 1000.
        Assert.Equal(new object[] { "127.0.0.1", 49152, 1000, 1000 }, new object[] { common.PdpIpAddress, common.PdpPort, common.InstantChartCycleTime, common.MinLineChartCycleTime });
    }

    [Fact]
    public void LimitsAreReadFreshForEachRequest()
    {
        IConfigurationService config = Sample();
        // eLimitType has alias names, so the values are compared, not their text
        Assert.Equal(new[] { (eLimitType.HIGH_3, false, 0.0), (eLimitType.HIGH_2, false, 0.0), (eLimitType.HIGH_1, true, 240.0), (eLimitType.LOW_1, true, 220.0), (eLimitType.LOW_2, false, 0.0), (eLimitType.LOW_3, false, 0.0), (eLimitType.NOMINAL, true, 230.0) }, config.GetLimit(1).Limits.Select(l => (l.Type, l.Enabled, l.Value)));
        // Measurement 3 has no NOMINAL entry. LOW_2 carries 49.8 while disabled, so a nonzero
        // value does not mean the limit is enabled.
        Assert.Equal(new[] { (eLimitType.HIGH_3, false, 0.0), (eLimitType.HIGH_2, true, 50.2), (eLimitType.HIGH_1, false, 0.0), (eLimitType.LOW_1, false, 0.0), (eLimitType.LOW_2, false, 49.8), (eLimitType.LOW_3, false, 0.0) }, config.GetLimit(3).Limits.Select(l => (l.Type, l.Enabled, l.Value)));
        // Adding to the list returned once must not show up in the next call for measurement 2,
        // which still comes back empty.
        config.GetLimit(2).Limits.Add(new LimitData(eLimitType.HIGH_3));
        Assert.Empty(config.GetLimit(2).Limits);
    }

    [Fact]
    public void GeoConfigurationHoldsTheApplicationFolders()
    {
        // GetGeoConfigFiles yields paths. The sample has exactly one, which XElement.Load parses.
        XElement geo = XElement.Load(Assert.Single(Sample().GetGeoConfigFiles()));
        Assert.Equal("GeoConfiguration", geo.Name);
        Assert.Equal(new XName[] { "IsdApplication", "PsrApplication" }, geo.Element("ApplicationConfigurations").Elements().Select(e => e.Name));
    }

    [Fact]
    public void MissingSectionsGiveEmptyListsAndTables()
    {
        // Only the common section is present. Every other list, table and lookup must come back
        // empty rather than null, and PSSConfig must default to ID 0.
        IConfigurationService config = FromText("<PDP_CONFIG><Common><PDP ipAddress='127.0.0.1' /></Common></PDP_CONFIG>");
        Assert.Equal("127.0.0.1", config.GetCommonData.PdpIpAddress);
        Assert.Empty(config.ChartMeasurementList.Concat(config.StatisticObjectList).Concat(config.ApplicationResultList));
        Assert.Empty(config.UnitList);
        Assert.Empty(config.FunctionList);
        Assert.Empty(config.NoseCurveList);
        Assert.Empty(config.PSRApplicationDataList.PSRList);
        Assert.Empty(config.EventList);
        Assert.Empty(config.EventTransition);
        Assert.Empty(config.PsrModeJobRef);
        Assert.Empty(config.GetGeoConfigFiles());
        Assert.Empty(config.GetLimit(1).Limits);
        Assert.Equal(0, config.PSSConfig.ID);
    }

    /// <summary>
    /// Takes part in the event broker of the WorkItem it is added to. Check publishes
    /// CheckConfigurationChanged globally. The UpdateAllMeasurements subscription stores the list
    /// it receives, and Measurements stays null if nothing is published.
    /// </summary>
    public class ConfigurationEvents
    {
        public List<IChartMeasurement> Measurements;

        [EventPublication("CheckConfigurationChanged", PublicationScope.Global)]
        public event EventHandler<EventArgs> CheckConfigurationChanged;

        public void Check()
        {
            CheckConfigurationChanged(this, EventArgs.Empty);
        }

        [EventSubscription("UpdateAllMeasurements")]
        public void OnUpdateAllMeasurements(object sender, DataEventArgs<List<IChartMeasurement>> e)
        {
            Measurements = e.Data;
        }
    }

    [Fact]
    public void ChangedFileIsReadAgainAndItsMeasurementsGoToTheCharts()
    {
        string file = Path.GetTempFileName();
        // Works on a copy of the sample, so editing it never touches the file the other tests
        // read.
        XDocument doc = XDocument.Load(SampleFile);
        doc.Save(file);
        WorkItem root = new WorkItem();
        IConfigurationService config = new ConfigurationService(file);
        root.Services.Add<IConfigurationService>(config);
        // Added through Items.AddNew so the broker wires its publication and subscription.
        ConfigurationEvents events = root.Items.AddNew<ConfigurationEvents>();

        // The file is unchanged since construction, so the check publishes nothing.
        events.Check();
        Assert.Null(events.Measurements);

        doc.Root.Element("Measurements").Element("Phasor").SetAttributeValue("name", "PMU1_U1_NEW");
        doc.Save(file);
        // Moving the write time a minute ahead ensures it differs from the time seen when the file
        // was first read.
        File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddMinutes(1));
        events.Check();
        // The published list is the service's own ChartMeasurementList after the re-read, and its
        // first entry carries the new name.
        Assert.Same(config.ChartMeasurementList, events.Measurements);
        Assert.Equal("PMU1_U1_NEW", events.Measurements[0].Name);
        File.Delete(file);
    }
}
