/*
 * Checks that a project file passes intact through the PDP_CONFIG data classes and XmlSerializer,
 * that the schema next to the template accepts the sample project and its round trip but rejects
 * values outside its vocabulary, and that DeepCopy gives a tree that shares nothing with its
 * source. RoundTrip reads a project into the data classes and writes it back. Normalized and
 * Errors turn the XML into something the asserts can compare: a canonical element tree, or a list
 * of schema messages. The template and its schema are read from the test's output folder, so both
 * files must be copied there for any test to run.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using PDP_CONFIG;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Xunit;

public class ProjectFileTests
{
    /// <summary>
    /// Resolves to Engineer/_Template/PDP_Config.xml under the test's base folder; Schema is the
    /// same path ending in .xsd, so the schema must sit beside the template with the same name.
    /// </summary>
    static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Engineer", "_Template", "PDP_Config.xml");
    static readonly string Schema = Path.ChangeExtension(Template, "xsd");

    // One of each element the Engineer writes, in the order of the data classes (also printed by tests/Engineer.Print.Tests).
    public const string Project = """
<PDP_CONFIG productName="PDP" ProjectName="Sample" version="V2.10">
  <PMUDevices>
    <PMUDevice commType="udp" ipAddress="127.0.0.1:4712" pmuDeviceID="1" repRate="50" timeout="5" udpPort="4713" name="Dev1">
      <PMU pmuID="1" name="P1"><RefMObject index="0" refID="1001" /></PMU>
      <Statistic repRate="-60"><RefSObject refID="1100" statisticType="Latency" /></Statistic>
    </PMUDevice>
  </PMUDevices>
  <Measurements>
    <Phasor id="1001" name="U1" archive="true" refUnitTypeID="2" unitMultiplier="">
      <Limits><High3 isActive="false" value="0" /><High2 isActive="false" value="0" /><High1 isActive="true" value="250" />
        <Low1 isActive="true" value="210" /><Low2 isActive="false" value="0" /><Low3 isActive="false" value="0" /></Limits>
      <Nominal isActive="true" value="230" />
    </Phasor>
    <Digital id="1005" name="B1" archive="false" refUnitTypeID="9" unitMultiplier="" />
  </Measurements>
  <CalculatedObjects>
    <CalculatedAnalog id="0" name="PSS" archive="true" refUnitTypeID="9" unitMultiplier="">
      <Function factor="1" refFunctionID="22"><Operand><MeasurementValue factor="0.5" refID="1001" /></Operand></Function>
    </CalculatedAnalog>
    <CalculatedPhasor id="1200" name="C1" archive="false" refUnitTypeID="2" unitMultiplier="">
      <Function factor="1" refFunctionID="1">
        <Operand><MeasurementValue refID="1001" /></Operand><Operand><PhasorConstant angleConstant="30" magnitudeConstant="2" /></Operand>
        <Operand><AnalogConstant analogConstant="3" /></Operand><Operand><DigitalConstant digitalConstant="true" /></Operand>
      </Function>
    </CalculatedPhasor>
  </CalculatedObjects>
  <ApplicationResults>
    <ApplicationAnalog id="1300" name="R1" archive="true" refUnitTypeID="3" unitMultiplier=""><Nominal isActive="false" value="0" /></ApplicationAnalog>
  </ApplicationResults>
  <StatisticObjects><StatisticAnalog id="1100" name="Dev1 latency" archive="true" refUnitTypeID="11" /></StatisticObjects>
  <PowerSystemState refID="0" limit="2"><Factor1 value="1" /><Factor2 value="2" /><Factor3 value="3" /></PowerSystemState>
  <NoseCurves>
    <NoseCurve1PMU id="1400" name="N1" maxP="100" maxV="400"><VoltageIN refID="1001" /><CurrentIN refID="1002" />
      <Line rOhm="1" xOhm="2" bMicroSiemens="3" gMicroSiemens="4" /></NoseCurve1PMU>
    <NoseCurve2PMU id="1401" name="N2" maxP="100" maxV="400"><VoltageIN refID="1001" /><CurrentIN refID="1002" />
      <VoltageOUT refID="1003" /><CurrentOUT refID="1004" /></NoseCurve2PMU>
  </NoseCurves>
  <Applications>
    <ISDs name="ISDs" isdID="1">
      <ISD name="I1" isdID="2" isActive="true" timeout="1">
        <Sites><Site siteID="3" isActive="true" /></Sites>
        <Jobs><Job type="Static" isActive="true"><Inputs><Input refSiteID="3" refID="1001" /></Inputs><Filter timeConstant="0.5" />
          <Limits><High2 isActive="true" value="0.5" /><High1 isActive="true" value="0.05" /></Limits></Job></Jobs>
      </ISD>
    </ISDs>
    <PSRs name="PSR" psrID="0">
      <PSR name="P" psrID="11" timeoutInMs="900" isEnabledISD="true" isActive="true" inputMode="DownSampling">
        <Jobs><Job name="J" psrID="12" isUsingISD="false" isActive="true" jobMode="PhaseAngle">
          <Output refID="1300" />
          <InputGroups><InputGroup signalType="Voltage"><Input phase="L1" refID="1001" /></InputGroup></InputGroups>
          <SpectralDataSets noOfSamples="256"><SpectralDataSet upperCutOffFrequency="4" lowerCutOffFrequency="2" /></SpectralDataSets>
          <PSModes noOfSamples="300" repRate="2"><PSMode name="M" psrID="13" minFrequency="0.7" maxFrequency="1.1">
            <Outputs><Output physType="DampingRatio" refID="1301" /></Outputs></PSMode></PSModes>
          <PSMagnitude nominal="1"><PSMagnitudeAlarm isActive="true" value="0.2" /><PSMagnitudeWarning isActive="false" value="0.1" /></PSMagnitude>
          <PSDampingRatio><PSDampingRatioAlarm isActive="true" value="0.04" /><PSDampingRatioWarning isActive="true" value="0.06" /></PSDampingRatio>
          <PSEvents><PSEvent type="Notified" isActive="true" /></PSEvents>
        </Job></Jobs>
      </PSR>
    </PSRs>
  </Applications>
  <Events><Transition appearing="on" disappearing="off" />
    <IncidentKeys><IncidentKey key="CommFail" text="PDC down" elementType="PDC" addition="" /></IncidentKeys></Events>
  <PDCServers name="PDC" internalPDCServerID="1">
    <PDCServer localPort="4712" remotePort="4713" localAddr="127.0.0.1" pdcServerID="1" name="S1" pdcServerName="S1" internalPDCServerID="0" remoteAddr="127.0.0.1" commType="udp" repRate="50">
      <PMUServer stationName="St" pmuServerID="1" fnom="50">
        <Analog refID="1001" channelName="U1" type="PositiveSequence" /><Other refID="1002" channelName="I1" type="Basic" valueSubstMagn="0" />
        <Freq refID="1003" /><DFreq refID="1004" /><Digital refID="1005" channelName="B1" /><Unknown refID="1006" channelName="X" valueSubst="1" />
      </PMUServer>
    </PDCServer>
  </PDCServers>
  <ICCPServers name="ICCP" iccpID="20">
    <ICCPServer name="C" iccpID="21" iccpVersion="2000" bilateralTableID="B1" initiator="true" linkHeartbeat="false" maximumMMSPDUSize="32000">
      <ICCPServerData>
        <ICCPServerObjects><ICCPServerObject objectName="U1.MAGN" refID="1001" refType="Magnitude" iccpDataType="Data_RealQTimeTag" scope="System" slope="1" offset="0" invert="false" /></ICCPServerObjects>
        <ICCPServerEventObjects><ICCPServerEventObject objectName="E1" iccpDataType="Data_StateQ" scope="Domain">
          <SIGUARDEvent refElementID="1001" refElementType="Channel" refIncidenceKey="PDPLimitHigh1Violated" invert="false" /></ICCPServerEventObject></ICCPServerEventObjects>
      </ICCPServerData>
    </ICCPServer>
  </ICCPServers>
  <OPCDAServers name="OPC" opcdaID="30"><OPCDAServer name="O" port="200" opcdaID="31"><OPCDAItems><OPCDAItem refID="1001" invert="true" /></OPCDAItems></OPCDAServer></OPCDAServers>
</PDP_CONFIG>
""";

    /// <summary>
    /// A single serializer does both directions, so whatever the data classes do not map is dropped
    /// on the way in and shows up as missing in the written text.
    /// </summary>
    static string RoundTrip(string xml)
    {
        // What a new project goes through (ProjectService.CreateProjectFiles): read and written back.
        var serializer = new XmlSerializer(typeof(PDP_CONFIG.PDP_CONFIG));
        // Elements and attributes that no data class member maps are skipped here without an
        // error, which is why the tests compare the whole tree rather than only checking that this
        // succeeds.
        var config = (PDP_CONFIG.PDP_CONFIG)serializer.Deserialize(new StringReader(xml));
        var writer = new StringWriter();
        // StringWriter writes an XML declaration naming UTF-16. Since the text is parsed again
        // from a string, the declared encoding does not matter to Normalized or Errors.
        serializer.Serialize(writer, config);
        return writer.ToString();
    }

    /// <summary>
    /// Makes two documents comparable when they differ only in comments, namespace declarations,
    /// attributes in a namespace, or attribute order. Element order, text and attribute values are
    /// kept, so a difference in any of those still fails the comparison.
    /// </summary>
    static XElement Normalized(string xml)
    {
        XElement root = XElement.Parse(xml);
        // Comments in the template are not kept by XmlSerializer, so they would always differ
        // after a round trip.
        root.DescendantNodesAndSelf().OfType<XComment>().Remove();
        // Each element keeps only attributes without a namespace, sorted by local name. This drops
        // the xmlns:xsi and xmlns:xsd declarations XmlSerializer writes on the root, and any
        // xsi:type or xsi:nil. For example, <Site siteID="3" isActive="true" /> becomes <Site
        // isActive="true" siteID="3" />.
        foreach (XElement e in root.DescendantsAndSelf())
            e.ReplaceAttributes(e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.None)
                .OrderBy(a => a.Name.LocalName).ToList());
        return root;
    }

    /// <summary>
    /// Returns every schema validation message for the document; an empty array means it is valid.
    /// </summary>
    static string[] Errors(string xml)
    {
        var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
        // A null target namespace makes the set use the namespace declared in the schema file
        // itself.
        settings.Schemas.Add(null, Schema);
        var errors = new System.Collections.Generic.List<string>();
        // With a handler attached, validation errors are collected instead of thrown, so one
        // document can report several. XML that is not well formed still throws an XmlException
        // from Read.
        settings.ValidationEventHandler += (s, e) => errors.Add(e.Message);
        // Validation happens only as nodes are read, so the document is read to its end and
        // nothing else is done with it.
        using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            while (reader.Read()) { }
        return errors.ToArray();
    }

    // The project's own round trip is that of its deep copy below.
    [Fact]
    public void Round_trip_of_the_template_through_the_data_classes_keeps_every_element_and_attribute()
    {
        // The template is what a new project starts from, so any element or attribute the data
        // classes lose would be lost from every new project.
        string xml = File.ReadAllText(Template);
        Assert.Equal(Normalized(xml).ToString(), Normalized(RoundTrip(xml)).ToString());
    }

    [Fact]
    public void Project_and_its_round_trip_are_valid_against_the_schema()
    {
        // The sample must already be valid, so that the second check tests only the serializer's
        // output and not the sample.
        Assert.Empty(Errors(Project));
        Assert.Empty(Errors(RoundTrip(Project)));
    }

    [Fact]
    public void Schema_rejects_values_outside_the_vocabulary()
    {
        // Each case changes one thing in an otherwise valid document, so any error must come from
        // that change. The first puts a value outside the enumeration in an attribute. The second
        // puts a Phasor, which the sample has only under Measurements, into StatisticObjects.
        Assert.NotEmpty(Errors(Project.Replace("jobMode=\"PhaseAngle\"", "jobMode=\"PSRMODE_ANGLE\"")));
        Assert.NotEmpty(Errors(Project.Replace("<StatisticObjects>", "<StatisticObjects><Phasor />")));
    }

    [Fact]
    public void Deep_copy_is_independent_of_its_source()
    {
        var serializer = new XmlSerializer(typeof(PDP_CONFIG.PDP_CONFIG));
        var config = (PDP_CONFIG.PDP_CONFIG)serializer.Deserialize(new StringReader(Project));

        // Writing the copy and comparing it with the sample proves the copy has every element and
        // attribute of its source.
        PDP_CONFIG.PDP_CONFIG copy = config.DeepCopy();
        var written = new StringWriter();
        serializer.Serialize(written, copy);
        Assert.Equal(Normalized(Project).ToString(), Normalized(written.ToString()).ToString());

        // The changes reach three depths: an attribute of a list item nested five levels down, a
        // slot in the child array of the first measurement (the Phasor with id 1001), and the name
        // of a statistic object. If the copy shared any of these arrays or objects, the asserts
        // below would see the new values in the source.
        copy.Applications.PSRs.PSR[0].Jobs[0].PSModes.PSMode[0].Outputs[0].refID = "9";
        ((PDP_CONFIGMeasurementsPhasor)copy.Measurements.Items[0]).Items[1] = null;
        copy.StatisticObjects.Items[0].name = "copy";
        Assert.Equal("1301", config.Applications.PSRs.PSR[0].Jobs[0].PSModes.PSMode[0].Outputs[0].refID);
        Assert.NotNull(((PDP_CONFIGMeasurementsPhasor)config.Measurements.Items[0]).Items[1]);
        Assert.Equal("Dev1 latency", config.StatisticObjects.Items[0].name);
    }
}
