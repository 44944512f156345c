/*
 * Maps each section of the configuration file to plain classes for XmlSerializer. Fields marked
 * XmlAttribute become attributes, and other public fields become child elements named after the
 * field. Arrays marked XmlElement repeat without a wrapper, while those marked XmlArrayItem get a
 * wrapper named after the field. Where one field lists several tags, the runtime type of an item
 * picks its tag when writing and the tag picks the type when reading; the empty derived classes
 * exist only to carry that choice. The classes hold no logic, so ids, references and numeric text
 * are checked only by the code that uses them.
 */
using System;
using System.Xml.Serialization;

namespace PDP_CONFIG
{
    // The sections of PDP_Config.xml (V2.10) below the root class PDP_CONFIG (Global.cs), in the
    // form xsd.exe /fields gives them: nested types are anonymous and named after their element
    // path, so XmlSerializer names a section serialized on its own after its class (XSD_HELPER
    // renames these names to the tags of the file). They stay in this assembly, beside HCloner,
    // which finds array element types by name.

    #region measurements, calculated objects, application results, statistics
    /// <summary>An object with an id, the base of every measured or calculated value.</summary>
    [Serializable]
    public class tMeasurement
    {
        /// <summary>
        /// id is a long, so its text must parse as an integer or reading the whole file fails; a
        /// missing id attribute leaves 0.
        /// </summary>
        [XmlAttribute] public long id;
        /// <summary>
        /// A null string attribute such as name is left out, while value-type attributes such as id
        /// are always written.
        /// </summary>
        [XmlAttribute] public string name;
    }

    /// <summary>A value with archive flag, unit and optional limits and nominal value.</summary>
    [Serializable]
    public class tTypifiedMeasurement : tMeasurement
    {
        /// <summary>
        /// Holds Limits and Nominal entries in any order and number; a tLimits item is written as
        /// &lt;Limits&gt;, a tLimit as &lt;Nominal&gt;, and an item of any other type cannot be
        /// written.
        /// </summary>
        [XmlElement("Limits", typeof(tLimits))]
        [XmlElement("Nominal", typeof(tLimit))]
        public object[] Items;
        /// <summary>
        /// archive is a value type, so it is always written, false included. refUnitTypeID is text
        /// here, while PDP_CONFIGUnitType.unitTypeID and PDP_CONFIGFunction.refUnitTypeID are
        /// shorts, so matching them needs a conversion.
        /// </summary>
        [XmlAttribute] public bool archive;
        [XmlAttribute] public string refUnitTypeID;
        [XmlAttribute] public string unitMultiplier;
    }

    /// <summary>
    /// Six optional thresholds written as child elements in declaration order, High3 down to Low3.
    /// A null threshold is left out, and one missing from the file reads back as null. The ISD job
    /// limits reuse this class.
    /// </summary>
    [Serializable]
    public class tLimits
    {
        public tLimit High3;
        public tLimit High2;
        public tLimit High1;
        public tLimit Low1;
        public tLimit Low2;
        public tLimit Low3;
    }

    [Serializable]
    public class tLimit
    {
        /// <summary>
        /// isActive is always written; value stays text, so its number format is not checked on
        /// reading.
        /// </summary>
        [XmlAttribute] public bool isActive;
        [XmlAttribute] public string value;
    }

    /// <summary>An element that only refers to another object.</summary>
    [Serializable]
    public class tRef
    {
        /// <summary>
        /// refID is kept as text, while the measurement ids it can point to are long; comparing
        /// them needs a conversion.
        /// </summary>
        [XmlAttribute] public string refID;
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGMeasurements
    {
        /// <summary>
        /// The runtime type of each item picks its tag; for example a PDP_CONFIGMeasurementsAnalog
        /// is written as &lt;Analog&gt;. A plain tMeasurement or tTypifiedMeasurement has no tag
        /// here and cannot be written. On reading, each tag yields its derived type, so code tells
        /// the kinds apart by type checks.
        /// </summary>
        [XmlElement("Phasor", typeof(PDP_CONFIGMeasurementsPhasor))]
        [XmlElement("Analog", typeof(PDP_CONFIGMeasurementsAnalog))]
        [XmlElement("Digital", typeof(PDP_CONFIGMeasurementsDigital))]
        public tMeasurement[] Items;
    }
    /// <summary>
    /// The three derived types add no fields and only carry the measurement kind.
    /// </summary>
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGMeasurementsPhasor : tTypifiedMeasurement { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGMeasurementsAnalog : tTypifiedMeasurement { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGMeasurementsDigital : tTypifiedMeasurement { }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGCalculatedObjects
    {
        /// <summary>
        /// Same tag-by-type scheme for calculated objects: only the three listed derived types can
        /// be written, even though the array is typed tMeasurement.
        /// </summary>
        [XmlElement("CalculatedPhasor", typeof(PDP_CONFIGCalculatedObjectsCalculatedPhasor))]
        [XmlElement("CalculatedAnalog", typeof(PDP_CONFIGCalculatedObjectsCalculatedAnalog))]
        [XmlElement("CalculatedDigital", typeof(PDP_CONFIGCalculatedObjectsCalculatedDigital))]
        public tMeasurement[] Items;
    }

    /// <summary>A calculated value: the function and its operands follow limits and nominal value.</summary>
    [Serializable]
    public class tCalculatedObject : tTypifiedMeasurement
    {
        /// <summary>
        /// A null Function is left out, and a calculated object without a Function element reads
        /// back with it null.
        /// </summary>
        public tFunction Function;
    }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGCalculatedObjectsCalculatedPhasor : tCalculatedObject { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGCalculatedObjectsCalculatedAnalog : tCalculatedObject { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGCalculatedObjectsCalculatedDigital : tCalculatedObject { }

    [Serializable]
    public class tFunction
    {
        /// <summary>
        /// Operands repeat directly under Function in array order. tFunctionOperand has no input
        /// index, so the array order is the only thing in these classes that ties an operand to its
        /// place.
        /// </summary>
        [XmlElement("Operand")] public tFunctionOperand[] Operand;
        /// <summary>
        /// factor and refFunctionID are kept as text and are not checked on reading.
        /// </summary>
        [XmlAttribute] public string factor;
        [XmlAttribute] public string refFunctionID;
    }

    [Serializable]
    public class tFunctionOperand
    {
        /// <summary>
        /// Holds exactly one of the four operand kinds, picked by runtime type. A null Item leaves
        /// the Operand element empty, and an object of any other type cannot be written.
        /// </summary>
        [XmlElement("MeasurementValue", typeof(tFunctionOperandMeasurementValue))]
        [XmlElement("PhasorConstant", typeof(tFunctionOperandPhasorConstant))]
        [XmlElement("AnalogConstant", typeof(tFunctionOperandAnalogConstant))]
        [XmlElement("DigitalConstant", typeof(tFunctionOperandDigitalConstant))]
        public object Item;
    }
    [Serializable]
    public class tFunctionOperandMeasurementValue
    {
        /// <summary>
        /// Each measured operand carries its own factor, separate from the function's factor.
        /// </summary>
        [XmlAttribute] public string factor;
        [XmlAttribute] public string refID;
    }
    [Serializable]
    public class tFunctionOperandPhasorConstant
    {
        /// <summary>
        /// A phasor constant is given as angle and magnitude text; either may be missing, since
        /// null strings are left out.
        /// </summary>
        [XmlAttribute] public string angleConstant;
        [XmlAttribute] public string magnitudeConstant;
    }
    [Serializable] public class tFunctionOperandAnalogConstant { [XmlAttribute] public string analogConstant; }
    [Serializable] public class tFunctionOperandDigitalConstant { [XmlAttribute] public string digitalConstant; }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationResults
    {
        /// <summary>
        /// Same tag-by-type scheme for application results; only the three listed derived types can
        /// be written.
        /// </summary>
        [XmlElement("ApplicationPhasor", typeof(PDP_CONFIGApplicationResultsApplicationPhasor))]
        [XmlElement("ApplicationAnalog", typeof(PDP_CONFIGApplicationResultsApplicationAnalog))]
        [XmlElement("ApplicationDigital", typeof(PDP_CONFIGApplicationResultsApplicationDigital))]
        public tMeasurement[] Items;
    }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGApplicationResultsApplicationPhasor : tTypifiedMeasurement { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGApplicationResultsApplicationAnalog : tTypifiedMeasurement { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGApplicationResultsApplicationDigital : tTypifiedMeasurement { }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGStatisticObjects
    {
        /// <summary>
        /// Only StatisticAnalog is allowed. The array is typed tTypifiedMeasurement, but a plain
        /// instance of that base has no tag and cannot be written.
        /// </summary>
        [XmlElement("StatisticAnalog", typeof(PDP_CONFIGStatisticObjectsStatisticAnalog))]
        public tTypifiedMeasurement[] Items;
    }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGStatisticObjectsStatisticAnalog : tTypifiedMeasurement { }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGPowerSystemState
    {
        /// <summary>
        /// The three factors are separate child elements in the fixed order Factor1 to Factor3; a
        /// null factor is left out.
        /// </summary>
        public PDP_CONFIGPowerSystemStateFactor Factor1;
        public PDP_CONFIGPowerSystemStateFactor Factor2;
        public PDP_CONFIGPowerSystemStateFactor Factor3;
        [XmlAttribute] public string refID;
        [XmlAttribute] public string limit;
    }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGPowerSystemStateFactor { [XmlAttribute] public string value; }
    #endregion

    #region PMU devices
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGPMUDevice
    {
        /// <summary>
        /// PMU entries repeat directly under the device with no wrapper, and Statistic is a single
        /// optional child.
        /// </summary>
        [XmlElement("PMU")] public PDP_CONFIGPMUDevicePMU[] PMU;
        public PDP_CONFIGPMUDeviceStatistic Statistic;
        /// <summary>
        /// The communication settings are all text, so ports, rates and timeouts are not parsed on
        /// reading and must be checked where they are used.
        /// </summary>
        [XmlAttribute] public string commType;
        [XmlAttribute] public string ipAddress;
        [XmlAttribute] public string pmuDeviceID;
        [XmlAttribute] public string repRate;
        [XmlAttribute] public string timeout;
        [XmlAttribute] public string udpPort;
        [XmlAttribute] public string name;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGPMUDevicePMU
    {
        [XmlElement("RefMObject")] public PDP_CONFIGPMUDevicePMURefMObject[] RefMObject;
        [XmlAttribute] public string pmuID;
        [XmlAttribute] public string name;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGPMUDevicePMURefMObject
    {
        [XmlAttribute] public string index;
        /// <summary>
        /// refID is a long measurement id, so non-numeric text fails the whole read; index stays
        /// text.
        /// </summary>
        [XmlAttribute] public long refID;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGPMUDeviceStatistic
    {
        [XmlElement("RefSObject")] public PDP_CONFIGPMUDeviceStatisticRefSObject[] RefSObject;
        [XmlAttribute] public string repRate;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGPMUDeviceStatisticRefSObject
    {
        [XmlAttribute] public long refID;
        /// <summary>
        /// statisticType is an enum attribute with no Specified flag, so it is always written; text
        /// that is not one of its members fails the read.
        /// </summary>
        [XmlAttribute] public tRefTypeStatistics statisticType;
    }
    #endregion

    #region common settings, events, unit types, functions
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGCommon
    {
        /// <summary>
        /// Four optional setting groups, each a child element; a null group is left out.
        /// </summary>
        public PDP_CONFIGCommonUIApplication UIApplication;
        public PDP_CONFIGCommonPDP PDP;
        public PDP_CONFIGCommonProtocol Protocol;
        public PDP_CONFIGCommonArchive Archive;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGCommonUIApplication
    {
        [XmlAttribute] public string instantChartsCycleTimeInMs;
        [XmlAttribute] public string geConfigFile;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGCommonPDP
    {
        [XmlAttribute] public string ipAddress;
        [XmlAttribute] public string port;
        [XmlAttribute] public string retentionPeriod;
        [XmlAttribute] public string retentionPeriodArchiveMax;
        [XmlAttribute] public string timeout;
        [XmlAttribute] public string noDataCycleTimeInMs;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGCommonProtocol
    {
        [XmlAttribute] public string noOfThreads;
        [XmlAttribute] public string chatterBlockingDuration;
        [XmlAttribute] public string rcvErrToleranceCount;
        [XmlAttribute] public string recoveryDelay;
        /// <summary>
        /// timeSyncActive is the only typed protocol setting and is always written, false included.
        /// </summary>
        [XmlAttribute] public bool timeSyncActive;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGCommonArchive
    {
        public PDP_CONFIGCommonArchiveCacheParameterTable CacheParameterTable;
        /// <summary>
        /// isActive is always written; the paths, durations and sizes are text and are not checked
        /// here.
        /// </summary>
        [XmlAttribute] public bool isActive;
        [XmlAttribute] public string pathToRingBuffer;
        [XmlAttribute] public string pathToPermanentBuffer;
        [XmlAttribute] public string partDurationInMin;
        [XmlAttribute] public string partsInRingBuffer;
        [XmlAttribute] public string bufferExtentsPerPart;
        [XmlAttribute] public string pathToCSV;
        [XmlAttribute] public string bufferExtendsEvents;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGCommonArchiveCacheParameterTable
    {
        /// <summary>
        /// Cache entries repeat directly under CacheParameterTable, each pairing a repRate with a
        /// duration, both as text.
        /// </summary>
        [XmlElement("Cache")] public PDP_CONFIGCommonArchiveCacheParameterTableCache[] Cache;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGCommonArchiveCacheParameterTableCache
    {
        [XmlAttribute] public string repRate;
        [XmlAttribute] public string duration;
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGEvents
    {
        public PDP_CONFIGEventsTransition Transition;
        /// <summary>
        /// Written as an IncidentKeys wrapper with one IncidentKey child per item; Transition is a
        /// single optional child before it.
        /// </summary>
        [XmlArrayItem("IncidentKey", IsNullable = false)]
        public PDP_CONFIGEventsIncidentKey[] IncidentKeys;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGEventsTransition
    {
        [XmlAttribute] public string appearing;
        [XmlAttribute] public string disappearing;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGEventsIncidentKey
    {
        /// <summary>
        /// key and elementType are enum attributes that are always written, and reading fails on
        /// text outside their members; text and addition are free text.
        /// </summary>
        [XmlAttribute] public tIncidenceKey key;
        [XmlAttribute] public string text;
        [XmlAttribute] public tElementType elementType;
        [XmlAttribute] public string addition;
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGUnitType
    {
        [XmlAttribute] public string name;
        /// <summary>
        /// unit is an enum attribute. unitTypeID is a short, so text outside −32768 to 32767 fails
        /// the read.
        /// </summary>
        [XmlAttribute] public PDP_CONFIGUnitTypeUnit unit;
        [XmlAttribute] public short unitTypeID;
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGFunction
    {
        [XmlAttribute] public short functionID;
        [XmlAttribute] public string description;
        [XmlAttribute] public string formula;
        [XmlAttribute] public tInOutTypeType outType;
        [XmlAttribute] public short refUnitTypeID;
        /// <summary>
        /// inputCount is an enum attribute that is always written; each of the seven input types
        /// after it is optional.
        /// </summary>
        [XmlAttribute] public PDP_CONFIGFunctionInputCount inputCount;
        [XmlAttribute] public tInOutTypeType in1Type;
        /// <summary>
        /// Each inNTypeSpecified flag decides whether inNType is written, and reading sets it to
        /// true when the attribute is present. Setting inNType alone writes nothing, and without
        /// the flag inNType holds the enum's default, so a reader must test the flag first.
        /// </summary>
        [XmlIgnore] public bool in1TypeSpecified;
        [XmlAttribute] public tInOutTypeType in2Type;
        [XmlIgnore] public bool in2TypeSpecified;
        [XmlAttribute] public tInOutTypeType in3Type;
        [XmlIgnore] public bool in3TypeSpecified;
        [XmlAttribute] public tInOutTypeType in4Type;
        [XmlIgnore] public bool in4TypeSpecified;
        [XmlAttribute] public tInOutTypeType in5Type;
        [XmlIgnore] public bool in5TypeSpecified;
        [XmlAttribute] public tInOutTypeType in6Type;
        [XmlIgnore] public bool in6TypeSpecified;
        [XmlAttribute] public tInOutTypeType in7Type;
        [XmlIgnore] public bool in7TypeSpecified;
    }
    #endregion

    #region nose curves
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGNoseCurves
    {
        [XmlElement("NoseCurve1PMU", typeof(PDP_CONFIGNoseCurvesNoseCurve1PMU))]
        [XmlElement("NoseCurve2PMU", typeof(PDP_CONFIGNoseCurvesNoseCurve2PMU))]
        public tNoseCurve[] Items;
    }

    /// <summary>A nose curve: one PMU with a line model, or two PMUs at both line ends.</summary>
    [Serializable]
    public class tNoseCurve
    {
        /// <summary>
        /// The class does not check which of its five optional children are filled. They are
        /// written in declaration order, VoltageIN, CurrentIN, Line, VoltageOUT, CurrentOUT, and
        /// null ones are left out.
        /// </summary>
        public tRef VoltageIN;
        public tRef CurrentIN;
        public PDP_CONFIGNoseCurvesLine Line;
        public tRef VoltageOUT;
        public tRef CurrentOUT;
        /// <summary>
        /// id is text here, unlike the long tMeasurement.id; maxP and maxV are text as well.
        /// </summary>
        [XmlAttribute] public string id;
        [XmlAttribute] public string name;
        [XmlAttribute] public string maxP;
        [XmlAttribute] public string maxV;
    }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGNoseCurvesNoseCurve1PMU : tNoseCurve { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGNoseCurvesNoseCurve2PMU : tNoseCurve { }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGNoseCurvesLine
    {
        /// <summary>
        /// The line parameters are kept as text, so their number format is checked only where they
        /// are parsed.
        /// </summary>
        [XmlAttribute] public string rOhm;
        [XmlAttribute] public string xOhm;
        [XmlAttribute] public string bMicroSiemens;
        [XmlAttribute] public string gMicroSiemens;
    }
    #endregion

    #region applications: ISDs and PSRs
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplications
    {
        /// <summary>
        /// ISDs and PSRs are single optional children, and each group holds its own array.
        /// </summary>
        public PDP_CONFIGApplicationsISDs ISDs;
        public PDP_CONFIGApplicationsPSRs PSRs;
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsISDs
    {
        /// <summary>
        /// ISD elements repeat directly under ISDs. The group has its own name and isdID besides
        /// those of each ISD.
        /// </summary>
        [XmlElement("ISD")] public PDP_CONFIGApplicationsISDsISD[] ISD;
        [XmlAttribute] public string name;
        [XmlAttribute] public string isdID;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsISDsISD
    {
        /// <summary>
        /// Sites and Jobs are wrapper elements with Site and Job children.
        /// </summary>
        [XmlArrayItem("Site", IsNullable = false)] public PDP_CONFIGApplicationsISDsISDSite[] Sites;
        [XmlArrayItem("Job", IsNullable = false)] public PDP_CONFIGApplicationsISDsISDJob[] Jobs;
        [XmlAttribute] public string name;
        [XmlAttribute] public string isdID;
        [XmlAttribute] public bool isActive;
        [XmlAttribute] public string timeout;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsISDsISDSite
    {
        [XmlAttribute] public string siteID;
        [XmlAttribute] public bool isActive;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsISDsISDJob
    {
        [XmlArrayItem("Input", IsNullable = false)] public PDP_CONFIGApplicationsISDsISDJobInput[] Inputs;
        public PDP_CONFIGApplicationsISDsISDJobFilter Filter;
        public tLimits Limits;
        /// <summary>
        /// type is an enum attribute that is always written. Filter and Limits are optional
        /// children, and Limits reuses the six-threshold tLimits of the measurements.
        /// </summary>
        [XmlAttribute] public tJobType type;
        [XmlAttribute] public bool isActive;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsISDsISDJobInput
    {
        /// <summary>
        /// An input names its site and its value by text references.
        /// </summary>
        [XmlAttribute] public string refSiteID;
        [XmlAttribute] public string refID;
    }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGApplicationsISDsISDJobFilter { [XmlAttribute] public string timeConstant; }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRs
    {
        [XmlElement("PSR")] public PDP_CONFIGApplicationsPSRsPSR[] PSR;
        [XmlAttribute] public string name;
        /// <summary>
        /// psrID is an int on the group, the PSR and each job, but a string on PSMode, so comparing
        /// them needs a conversion.
        /// </summary>
        [XmlAttribute] public int psrID;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSR
    {
        [XmlArrayItem("Job", IsNullable = false)] public PDP_CONFIGApplicationsPSRsPSRJob[] Jobs;
        [XmlAttribute] public string name;
        [XmlAttribute] public int psrID;
        /// <summary>
        /// timeoutInMs is unsigned, so a negative number in the file fails the read.
        /// </summary>
        [XmlAttribute] public uint timeoutInMs;
        [XmlAttribute] public bool isEnabledISD;
        [XmlAttribute] public bool isActive;
        /// <summary>
        /// isEnabledISD, isActive and the inputMode enum are always written.
        /// </summary>
        [XmlAttribute] public tInputMode inputMode;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJob
    {
        /// <summary>
        /// A job's children are written in declaration order, Output first and PSEvents last; each
        /// single child is optional, and null ones are left out.
        /// </summary>
        public PDP_CONFIGApplicationsPSRsPSRJobOutput Output;
        [XmlArrayItem("InputGroup", IsNullable = false)] public PDP_CONFIGApplicationsPSRsPSRJobInputGroup[] InputGroups;
        public PDP_CONFIGApplicationsPSRsPSRJobSpectralDataSets SpectralDataSets;
        public PDP_CONFIGApplicationsPSRsPSRJobPSModes PSModes;
        public PDP_CONFIGApplicationsPSRsPSRJobPSMagnitude PSMagnitude;
        public PDP_CONFIGApplicationsPSRsPSRJobPSDampingRatio PSDampingRatio;
        [XmlArrayItem("PSEvent", IsNullable = false)] public PDP_CONFIGApplicationsPSRsPSRJobPSEvent[] PSEvents;
        [XmlAttribute] public string name;
        [XmlAttribute] public int psrID;
        [XmlAttribute] public bool isUsingISD;
        [XmlAttribute] public bool isActive;
        [XmlAttribute] public tPSRJobMode jobMode;
    }
    /// <summary>
    /// Output carries only the refID it inherits from tRef.
    /// </summary>
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGApplicationsPSRsPSRJobOutput : tRef { }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobInputGroup
    {
        /// <summary>
        /// Input elements repeat directly under their InputGroup, whose signalType applies to all
        /// of them.
        /// </summary>
        [XmlElement("Input")] public PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput[] Input;
        [XmlAttribute] public tSignalType signalType;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput
    {
        [XmlAttribute] public tPhaseType phase;
        [XmlAttribute] public string refID;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobSpectralDataSets
    {
        [XmlElement("SpectralDataSet")] public PDP_CONFIGApplicationsPSRsPSRJobSpectralDataSetsSpectralDataSet[] SpectralDataSet;
        [XmlAttribute] public string noOfSamples;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobSpectralDataSetsSpectralDataSet
    {
        /// <summary>
        /// The cut-off frequencies are floats, written and read through XmlConvert in invariant
        /// format whatever the current culture; a comma decimal separator in the file fails the
        /// read.
        /// </summary>
        [XmlAttribute] public float upperCutOffFrequency;
        [XmlAttribute] public float lowerCutOffFrequency;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobPSModes
    {
        [XmlElement("PSMode")] public PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode[] PSMode;
        [XmlAttribute] public string noOfSamples;
        [XmlAttribute] public string repRate;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode
    {
        [XmlArrayItem("Output", IsNullable = false)] public PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput[] Outputs;
        [XmlAttribute] public string name;
        [XmlAttribute] public string psrID;
        [XmlAttribute] public float minFrequency;
        /// <summary>
        /// minFrequency and maxFrequency are written only when their Specified flag is set, and
        /// reading sets the flag when the attribute is present; without it the value stays 0.
        /// </summary>
        [XmlIgnore] public bool minFrequencySpecified;
        [XmlAttribute] public float maxFrequency;
        [XmlIgnore] public bool maxFrequencySpecified;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput
    {
        [XmlAttribute] public tPSRPhysType physType;
        [XmlAttribute] public string refID;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobPSMagnitude
    {
        public tThreshold PSMagnitudeAlarm;
        public tThreshold PSMagnitudeWarning;
        /// <summary>
        /// The alarm and warning thresholds are optional children; nominal is a float and is always
        /// written.
        /// </summary>
        [XmlAttribute] public float nominal;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobPSDampingRatio
    {
        public tThreshold PSDampingRatioAlarm;
        public tThreshold PSDampingRatioWarning;
    }
    [Serializable]
    public class tThreshold
    {
        [XmlAttribute] public bool isActive;
        /// <summary>
        /// Unlike tLimit, the value here is a float, so it is parsed on reading and written in
        /// invariant format.
        /// </summary>
        [XmlAttribute] public float value;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGApplicationsPSRsPSRJobPSEvent
    {
        /// <summary>
        /// type is an enum attribute; isActive is always written.
        /// </summary>
        [XmlAttribute] public tPSEventType type;
        [XmlAttribute] public bool isActive;
    }
    #endregion

    #region PDC servers
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGPDCServers
    {
        /// <summary>
        /// PDCServer elements repeat directly under PDCServers. internalPDCServerID appears both on
        /// the group and on each server, as separate text attributes.
        /// </summary>
        [XmlElement("PDCServer")] public PDP_CONFIGPDCServersPDCServer[] PDCServer;
        [XmlAttribute] public string name;
        [XmlAttribute] public string internalPDCServerID;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGPDCServersPDCServer
    {
        [XmlElement("PMUServer")] public PDP_CONFIGPDCServersPDCServerPMUServer[] PMUServer;
        /// <summary>
        /// Ports, addresses and the repetition rate are text and are not parsed here.
        /// </summary>
        [XmlAttribute] public string localPort;
        [XmlAttribute] public string remotePort;
        [XmlAttribute] public string localAddr;
        [XmlAttribute] public string pdcServerID;
        [XmlAttribute] public string name;
        [XmlAttribute] public string pdcServerName;
        [XmlAttribute] public string internalPDCServerID;
        [XmlAttribute] public string remoteAddr;
        [XmlAttribute] public string commType;
        [XmlAttribute] public string repRate;
    }
    /// <summary>A PMU of the PDC server; its channels are named after their group.</summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGPDCServersPDCServerPMUServer
    {
        /// <summary>
        /// The runtime type of each channel picks one of seven tags. The derived types add nothing
        /// to tChannel, so the tag is the only record of the channel kind, and a plain tChannel
        /// cannot be written.
        /// </summary>
        [XmlElement("Phasor", typeof(PDP_CONFIGPDCServersPDCServerPMUServerPhasor))]
        [XmlElement("Analog", typeof(PDP_CONFIGPDCServersPDCServerPMUServerAnalog))]
        [XmlElement("Freq", typeof(PDP_CONFIGPDCServersPDCServerPMUServerFreq))]
        [XmlElement("DFreq", typeof(PDP_CONFIGPDCServersPDCServerPMUServerDFreq))]
        [XmlElement("Digital", typeof(PDP_CONFIGPDCServersPDCServerPMUServerDigital))]
        [XmlElement("Other", typeof(PDP_CONFIGPDCServersPDCServerPMUServerOther))]
        [XmlElement("Unknown", typeof(PDP_CONFIGPDCServersPDCServerPMUServerUnknown))]
        public tChannel[] Items;
        [XmlAttribute] public string stationName;
        [XmlAttribute] public string pmuServerID;
        [XmlAttribute] public string fnom;
    }
    [Serializable]
    public class tChannel
    {
        /// <summary>
        /// refID is text here, while measurement ids are long; the three substitute values are text
        /// too.
        /// </summary>
        [XmlAttribute] public string refID;
        [XmlAttribute] public string channelName;
        [XmlAttribute] public string type;
        [XmlAttribute] public string valueSubstAngle;
        [XmlAttribute] public string valueSubstMagn;
        [XmlAttribute] public string valueSubst;
    }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGPDCServersPDCServerPMUServerPhasor : tChannel { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGPDCServersPDCServerPMUServerAnalog : tChannel { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGPDCServersPDCServerPMUServerFreq : tChannel { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGPDCServersPDCServerPMUServerDFreq : tChannel { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGPDCServersPDCServerPMUServerDigital : tChannel { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGPDCServersPDCServerPMUServerOther : tChannel { }
    [Serializable] [XmlType(AnonymousType = true)] public class PDP_CONFIGPDCServersPDCServerPMUServerUnknown : tChannel { }
    #endregion

    #region ICCP servers
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGICCPServers
    {
        /// <summary>
        /// iccpID is a long on the group and on each server.
        /// </summary>
        [XmlElement("ICCPServer")] public PDP_CONFIGICCPServersICCPServer[] ICCPServer;
        [XmlAttribute] public string name;
        [XmlAttribute] public long iccpID;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGICCPServersICCPServer
    {
        public PDP_CONFIGICCPServersICCPServerICCPServerData ICCPServerData;
        [XmlAttribute] public string name;
        [XmlAttribute] public long iccpID;
        [XmlAttribute] public string iccpVersion;
        [XmlAttribute] public string bilateralTableID;
        [XmlAttribute] public string localArName;
        [XmlAttribute] public string localDomainName;
        [XmlAttribute] public string remoteDomainName;
        [XmlAttribute] public string primaryRemoteARName;
        [XmlAttribute] public string alternateRemoteARName;
        [XmlAttribute] public string thirdRemoteARName;
        [XmlAttribute] public string fourthRemoteARName;
        /// <summary>
        /// initiator and linkHeartbeat are always written; the intervals, timeouts, retries and PDU
        /// size are text.
        /// </summary>
        [XmlAttribute] public bool initiator;
        [XmlAttribute] public bool linkHeartbeat;
        [XmlAttribute] public string linkHeartbeatInterval;
        [XmlAttribute] public string associationRequestRetry;
        [XmlAttribute] public string associationRequestTimeout;
        [XmlAttribute] public string clientResponseTimeout;
        [XmlAttribute] public string serverResponseTimeout;
        [XmlAttribute] public string serverReplyTimeout;
        [XmlAttribute] public string shortestPeriodicInterval;
        [XmlAttribute] public string maximumMMSPDUSize;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGICCPServersICCPServerICCPServerData
    {
        /// <summary>
        /// Both object lists are wrappers with one child per item; ICCPServerData itself is a
        /// single optional child of the server.
        /// </summary>
        [XmlArrayItem("ICCPServerObject", IsNullable = false)]
        public PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject[] ICCPServerObjects;
        [XmlArrayItem("ICCPServerEventObject", IsNullable = false)]
        public PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject[] ICCPServerEventObjects;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject
    {
        [XmlAttribute] public string objectName;
        [XmlAttribute] public long refID;
        /// <summary>
        /// refType and iccpDataType are enum attributes that are always written. scope, slope,
        /// offset and invert are written only when their Specified flag is set.
        /// </summary>
        [XmlAttribute] public PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType refType;
        [XmlAttribute] public tICCPDataType iccpDataType;
        [XmlAttribute] public tICCPScopeType scope;
        [XmlIgnore] public bool scopeSpecified;
        /// <summary>
        /// Without their flags, slope and offset are not written and stay 0 after reading; when set
        /// they are floats in invariant format.
        /// </summary>
        [XmlAttribute] public float slope;
        [XmlIgnore] public bool slopeSpecified;
        [XmlAttribute] public float offset;
        [XmlIgnore] public bool offsetSpecified;
        [XmlAttribute] public bool invert;
        [XmlIgnore] public bool invertSpecified;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject
    {
        /// <summary>
        /// Event entries repeat directly under the event object, each naming an element by long id
        /// and type plus an incidence key.
        /// </summary>
        [XmlElement("SIGUARDEvent")]
        public PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent[] SIGUARDEvent;
        [XmlAttribute] public string objectName;
        [XmlAttribute] public tICCPDataType iccpDataType;
        [XmlAttribute] public tICCPScopeType scope;
        [XmlIgnore] public bool scopeSpecified;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent
    {
        [XmlAttribute] public long refElementID;
        [XmlAttribute] public tElementType refElementType;
        [XmlAttribute] public tIncidenceKey refIncidenceKey;
        /// <summary>
        /// invert has no Specified flag here, so it is always written, unlike the optional invert
        /// of data objects and OPC DA items.
        /// </summary>
        [XmlAttribute] public bool invert;
    }
    #endregion

    #region OPC DA servers
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGOPCDAServers
    {
        /// <summary>
        /// OPCDAServer is a single child, not an array, so the group holds at most one server.
        /// </summary>
        public PDP_CONFIGOPCDAServersOPCDAServer OPCDAServer;
        [XmlAttribute] public string name;
        [XmlAttribute] public string opcdaID;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGOPCDAServersOPCDAServer
    {
        [XmlArrayItem("OPCDAItem", IsNullable = false)] public PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem[] OPCDAItems;
        [XmlAttribute] public string name;
        [XmlAttribute] public string port;
        [XmlAttribute] public string opcdaID;
    }
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class PDP_CONFIGOPCDAServersOPCDAServerOPCDAItem
    {
        /// <summary>
        /// refID is a long measurement id; invert is written only when invertSpecified is set.
        /// </summary>
        [XmlAttribute] public long refID;
        [XmlAttribute] public bool invert;
        [XmlIgnore] public bool invertSpecified;
    }
    #endregion
}
