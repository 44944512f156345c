/*
 * Loads project configuration from XML into a ConfigData, writes it back in version 2.10, and
 * checks files against an XSD schema. Read finds the version on the PDP_CONFIG root and passes the
 * same XmlReader to ReadV100, ReadV200 or ReadV210. Each of these walks every node once, matches
 * nodes by name and appends items through counters that start at -1. The MyContext field records
 * the last parent element seen, so shared children such as limits, nominals, operands and jobs
 * reach the right item. That field, version, xr and xw all persist on the instance between calls.
 * The small Read helpers turn missing attributes into defaults, and the limit helpers use the same
 * slot numbering as Write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using System.Net;
using System.Globalization;

using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    /// <summary>
    /// This class provides the functionality to read and create configuration
    /// data files as well as validating these files using the XmlSchema 
    /// Definition file
    /// </summary>
    public class XMLConfigHandler
    {

        /// <summary>
        /// initializes the class with XML reader and writer settings
        /// </summary>
        public XMLConfigHandler()
        {
            // Fragment conformance lets the reader accept input without a single document root.
            // Whitespace and comments are skipped so that xr.Name only ever holds element names or
            // empty text.
            xrs.ConformanceLevel = ConformanceLevel.Fragment;
            xrs.IgnoreWhitespace = true;
            xrs.IgnoreComments = true;

            // Output is a full document in indented UTF-8, which is what Read and the schema
            // validation expect.
            xws.ConformanceLevel = ConformanceLevel.Document;
            xws.Encoding = System.Text.Encoding.UTF8;
            xws.Indent = true;

        } // Constructor


        #region ___Attribute____________________
        /// <summary>
        /// Holds the version string of the last PDP_CONFIG root that had attributes. It starts
        /// empty and is never reset, so Read on a fresh instance with an attribute-less root
        /// switches on the empty string. That case falls to the default branch and shows the
        /// unknown-version message.
        /// </summary>
        private string version = "";
        /// <summary>
        /// The context starts as Calculation and is not reset by Read. On a fresh instance, a
        /// Function or Operand element that appears before any parent has set the context is
        /// therefore taken as belonging to the latest calculation. Write also changes this field
        /// section by section before it calls WriteLimitSet, so a Read that follows a Write starts
        /// from whatever context Write left behind.
        /// </summary>
        private Context MyContext = Context.Calculation;
        /// <summary>
        /// The reader of the Read call in progress. Read assigns it, and the version reader that
        /// runs closes it. The version readers take it as a parameter of the same name, which
        /// shadows this field inside them, so both names refer to the same object.
        /// </summary>
        private XmlReader xr = null;
        /// <summary>
        /// The writer of the Write call in progress. A new writer is created on each call. It lives
        /// in a field so that the catch block at the end of Write can close it after a failure
        /// partway through the document.
        /// </summary>
        private XmlWriter xw = null;
        /// <summary>
        /// The reader settings are shared by every Read call on this instance. The constructor
        /// configures them once, and XmlReader.Create receives them on each call.
        /// </summary>
        private XmlReaderSettings xrs = new XmlReaderSettings();
        /// <summary>
        /// The writer settings are configured once in the constructor and passed to
        /// XmlWriter.Create on each Write call, so every file uses the same encoding and
        /// indentation.
        /// </summary>
        private XmlWriterSettings xws = new XmlWriterSettings();
        /// <summary>
        /// The findings list for InfoValidate. SchemaReadError appends to it, so InfoValidate must
        /// create it before the validating reader starts raising events. InfoValidate then returns
        /// this same list object.
        /// </summary>
        List<ValidationInfo> myInfos = null;


        // PSS does no longer need an ID
        private const int cPSSID = 0;
        /// <summary>
        /// The invariant culture makes numbers use '.' as the decimal separator whatever the
        /// Windows locale is, so that files can be exchanged between machines.
        /// </summary>
        private static System.Globalization.CultureInfo m_Ci =
            System.Globalization.CultureInfo.InvariantCulture;

        // Compatibility Attributes Versions
        public const string versionV100 = "V1.00";
        /// <summary>
        /// Read switches on these exact strings, so a version attribute is loaded only when it
        /// matches one of them character for character, including the leading capital V. Write
        /// always stamps versionV210 on the root element.
        /// </summary>
        public const string versionV200 = "V2.00";
        public const string versionV210 = "V2.10";

        // Schema file
        const string cSchemaFileName = "PDP_Config.xsd";

        // Element Keywords
        const string kePDPCONFIG = "PDP_CONFIG";

        // Attribute Keywords
        const string kaversion = "version";
        /// <summary>
        /// Write puts the product name on the root element as an attribute. None of the version
        /// readers checks it when loading.
        /// </summary>
        const string kaproductName = "productName";
        const string productName = "SIGUARD PDP";

        /// <summary>
        /// These element and attribute names belong to the version 1.00 layout, which uses
        /// capitalised attribute names such as CommType, PDCID and RepRate. Versions 2.00 and 2.10
        /// use the lowercase forms declared further down, so each reader only recognises its own
        /// spelling.
        /// </summary>
        const string kePDCs = "PDCs";
        const string kePMUDevices = "PMUDevices";
        const string kePDC = "PDC";
        const string kePMUDevice = "PMUDevice";
        const string kaCommType = "CommType";
        const string kaIPAddr = "IPAddr";
        const string kaPDCID = "PDCID";
        const string kaRepRate = "RepRate";
        const string kaTimeout = "Timeout";
        const string kaUDPPort = "UDPPort";
        const string kaname = "name";
        const string kePMU = "PMU";
        const string kaPMUID = "PMUID";
        const string keRefMObject = "RefMObject";
        const string keRefSObject = "RefSObject";
        const string kaIndex = "Index";
        const string kaRefID = "RefID";
        /// <summary>
        /// These are two spellings of the reference attribute. RefID is read only from version 1.00
        /// files. refID is read from versions 2.00 and 2.10 and is the spelling Write emits, so a
        /// version 1.00 file saved again changes spelling.
        /// </summary>
        const string karefID = "refID";
        const string kaangleConstant = "angleConstant";
        const string kamagnitudeConstant = "magnitudeConstant";
        const string kadigitalConstant = "digitalConstant";
        const string kaanalogConstant = "analogConstant";
        /// <summary>
        /// The constant's name and its value differ. The attribute that Write puts on each
        /// RefSObject element is statisticType, and it holds a member name of the statistics
        /// reference enum.
        /// </summary>
        const string karefTypeEnum = "statisticType";

        /// <summary>
        /// The readers fill the CommonV20Deprecated block from these elements. Write emits them
        /// itself only when no converted common block is present. Otherwise the common helper
        /// writes the section.
        /// </summary>
        const string keCommon = "Common";
        const string keUIApplication = "UIApplication";
        const string kaIPAddress = "IPAddress";
        const string kaOnlineCycleTime = "OnlineCycleTime";
        const string keArchive = "Archive";
        const string kaArConfigFile = "ArConfigFile";
        const string kaTimeRange = "TimeRange";

        /// <summary>
        /// The Events section: one Transition element with appearing and disappearing texts,
        /// followed by a list of IncidentKey elements, each with key, elementType, text and
        /// addition attributes.
        /// </summary>
        const string keEvents = "Events";
        const string keTransition = "Transition";
        const string kaappearing = "appearing";
        const string kadisappearing = "disappearing";
        const string keIncidentKeys = "IncidentKeys";
        const string keIncidentKey = "IncidentKey";
        const string kakey = "key";
        const string kaelementType = "elementType";
        const string katext = "text";
        const string kaaddition = "addition";

        /// <summary>
        /// UnitType entries are not stored in a member of ConfigData. They are stored through
        /// UnitTypes, and the index is cd.NoUnitTypes, so the counter in ConfigData and those
        /// arrays have to stay in step.
        /// </summary>
        const string keUnitTypes = "UnitTypes";
        const string keUnitType = "UnitType";
        const string kaUnit = "Unit";
        const string kaUnitTypeId = "UnitTypeId";

        /// <summary>
        /// In versions 2.00 and 2.10 the Phasor, Analog and Digital names are also used for PMU
        /// server channels. The readers tell the two uses apart only by MyContext.
        /// </summary>
        const string keMeasurements = "Measurements";
        const string kePhasor = "Phasor";
        const string keAnalog = "Analog";
        const string keDigital = "Digital";
        const string kaArchive = "Archive";
        const string kaID = "ID";
        const string kaName = "Name";
        const string kaRefUnitTypeId = "RefUnitTypeId";
        const string kaUnitMultiplier = "UnitMultiplier";

        /// <summary>
        /// The version 1.00 limit elements use IsActive and Value with capitals, while its Nominal
        /// element already uses isActive and value. Versions 2.00 and 2.10, and Write, use the
        /// lowercase pair for both.
        /// </summary>
        const string keLimits = "Limits";
        const string keHigh3 = "High3";
        const string keHigh2 = "High2";
        const string keHigh1 = "High1";
        const string keLow1 = "Low1";
        const string keLow2 = "Low2";
        const string keLow3 = "Low3";
        const string kaIsActive = "IsActive";
        const string kaValue = "Value";
        const string keNominal = "Nominal";
        const string kaisActive = "isActive";
        const string kavalue = "value";

        /// <summary>
        /// In files written by Write, the CalculatedObjects group also carries the PSS. It is
        /// written as a CalculatedAnalog whose id is the PSS id, and the readers recognise it by an
        /// id of 0.
        /// </summary>
        const string keCalculatedObjects = "CalculatedObjects";
        const string keCalculatedPhasor = "CalculatedPhasor";
        const string keCalculatedAnalog = "CalculatedAnalog";
        const string keCalculatedDigital = "CalculatedDigital";

        /// <summary>
        /// Function has two roles. Inside the Functions list it is a definition. Inside a
        /// calculated object it is a reference with a factor and a refFunctionID. The version 2.00
        /// and 2.10 readers choose between the two by MyContext.
        /// </summary>
        const string keFunction = "Function";
        const string keFunctions = "Functions";
        const string kaFactor = "Factor";
        const string kaFunctionID = "FunctionID";
        const string keOperand = "Operand";
        const string keMeasurementValue = "MeasurementValue";
        const string kePhasorConstant = "PhasorConstant";
        const string keDigitalConstant = "DigitalConstant";
        const string keAnalogConstant = "AnalogConstant";

        /// <summary>
        /// Application results mirror measurements and calculations: each one is a Phasor, Analog
        /// or Digital element with archive, id, name, unit type and multiplier attributes, and may
        /// have optional Limits and Nominal children.
        /// </summary>
        const string keApplicationResults = "ApplicationResults";
        const string keApplicationPhasor = "ApplicationPhasor";
        const string keApplicationAnalog = "ApplicationAnalog";
        const string keApplicationDigital = "ApplicationDigital";

        /// <summary>
        /// The PowerSystemState element holds the PSS limit and its three factors, each factor as a
        /// separate child element with a value attribute.
        /// </summary>
        const string kePowerSystemState = "PowerSystemState";
        const string kaLimit = "Limit";
        const string keFactor1 = "Factor1";
        const string keFactor2 = "Factor2";
        const string keFactor3 = "Factor3";

        const string keNoseCurves = "NoseCurves";
        const string keNoseCurve = "NoseCurve";
        const string keNoseCurve1PMU = "NoseCurve1PMU";
        const string keNoseCurve2PMU = "NoseCurve2PMU";

        const string keCurrentIN = "CurrentIN";
        const string keCurrentOUT = "CurrentOUT";
        const string keVoltageIN = "VoltageIN";
        const string keVoltageOUT = "VoltageOUT";
        const string keP_max = "P_max";
        const string keU_max = "U_max";
        const string kamaxP = "maxP";
        const string kamaxV = "maxV";

        /// <summary>
        /// The Line element of a one-PMU nose curve holds resistance and reactance in ohm and
        /// susceptance and conductance in microsiemens, all read and written as doubles.
        /// </summary>
        const string keLine = "Line";
        const string karOhm = "rOhm";
        const string kaxOhm = "xOhm";
        const string kabMicroSiemens = "bMicroSiemens";
        const string kagMicroSiemens = "gMicroSiemens";

        // new Parameters
        const string kacommType = "commType";
        /// <summary>
        /// These lowercase attribute names are used from version 2.00 onward, by both the readers
        /// and Write, in place of the capitalised version 1.00 names above.
        /// </summary>
        const string kapdcID = "pdcID";
        const string kapmuDeviceID = "pmuDeviceID";
        const string karepRate = "repRate";
        const string kaudpPort = "udpPort";
        const string kapmuID = "pmuID";
        const string kaindex = "index";

        /// <summary>
        /// Versions 2.00 and 2.10 read geConfigFile from UIApplication. Version 1.00 reads
        /// instantChartsCycleTimeInMs from the same element instead.
        /// </summary>
        const string kageConfigFile = "geConfigFile";
        const string kainstantChartsCycleTimeInMs = "instantChartsCycleTimeInMs";
        const string kaonlineCycleTime = "onlineCycleTime";

        const string kaunit = "unit";
        const string kaunitTypeID = "unitTypeID";

        /// <summary>
        /// These are the lowercase object attributes that measurements, calculated objects and
        /// application results share in version 2.00 and later files.
        /// </summary>
        const string kaarchive = "archive";
        const string kaid = "id";
        const string karefUnitTypeID = "refUnitTypeID";
        const string kaunitMultiplier = "unitMultiplier";

        const string kafactor = "factor";
        const string kafunctionID = "functionID";
        const string karefFunctionID = "refFunctionID";

        /// <summary>
        /// The attributes of a function definition. The names in1Type to in7Type hold the input
        /// types, and Write emits only as many of them as the function's InputCount, up to seven.
        /// </summary>
        const string kadescription = "description";
        const string kaformula = "formula";
        const string kaoutType = "outType";
        const string kainputCount = "inputCount";
        const string kain1Type = "in1Type";
        const string kain2Type = "in2Type";
        const string kain3Type = "in3Type";
        const string kain4Type = "in4Type";
        const string kain5Type = "in5Type";
        const string kain6Type = "in6Type";
        const string kain7Type = "in7Type";

        const string kalimit = "limit";


        const string kePDP = "PDP";
        const string kaipAddress = "ipAddress";
        const string kaport = "port";
        const string karetentionPeriod = "retentionPeriod";
        const string karetentionPeriodArchiveMax = "retentionPeriodArchiveMax";

        /// <summary>
        /// ReadV200 reads this spelling only. Write never emits it: it writes the retentionPeriod
        /// pair instead, so a version 2.00 file saved again changes spelling.
        /// </summary>
        const string karetensionPeriod = "retensionPeriod";
        const string karetensionPeriodArchiveMax = "retensionPeriodArchiveMax";

        const string katimeout = "timeout";
        const string kanoDataCycleTimeInMs = "noDataCycleTimeInMs";

        /// <summary>
        /// Write emits both buffer paths in the deprecated Common branch. None of the version
        /// readers reads them. On load they come from the ini file in Read instead.
        /// </summary>
        const string kapathToRingBuffer = "pathToRingBuffer";
        const string kapathToPermanentBuffer = "pathToPermanentBuffer";

        /// <summary>
        /// These Archive attributes are read into the deprecated archive block. For version 2.00
        /// files, Read then converts them to text in the converted common block.
        /// </summary>
        const string kapartDurationInMin = "partDurationInMin";
        const string kapartsInRingBuffer = "partsInRingBuffer";
        const string kabufferExtentsPerPart = "bufferExtentsPerPart";
        const string kapathToCSV = "pathToCSV";
        const string kabufferExtendsEvents = "bufferExtendsEvents";

        /// <summary>
        /// A CacheParameterTable contains Cache rows, each with a repRate and a duration. The rows
        /// are counted per Archive element.
        /// </summary>
        const string keCacheParameterTable = "CacheParameterTable";
        const string keCache = "Cache";
        const string kaduration = "duration";

        /// <summary>
        /// The Protocol element is an empty element that carries its five settings as attributes.
        /// </summary>
        const string keProtocol = "Protocol";
        const string kanoOfThreads = "noOfThreads";
        const string katimeSyncActive = "timeSyncActive";
        const string karecoveryDelay = "recoveryDelay";
        const string kachatterBlockingDuration = "chatterBlockingDuration";
        const string karcvErrToleranceCount = "rcvErrToleranceCount";

        /// <summary>
        /// ISD and PSR data are written inside one Applications element. The readers match ISDs,
        /// ISD, Site, Job, Input and Filter by name, wherever they appear.
        /// </summary>
        const string keApplications = "Applications";
        const string keISDs = "ISDs";
        const string kaisdID = "isdID";
        const string keISD = "ISD";

        /// <summary>
        /// Sites belong to an ISD, and each one has a siteID and an active flag.
        /// </summary>
        const string keSites = "Sites";
        const string keSite = "Site";
        const string kasiteID = "siteID";

        /// <summary>
        /// The type attribute has more than one meaning. On ISD jobs it holds Static or Dynamic. On
        /// PMU server channels it holds the member name of a ChannelType.
        /// </summary>
        const string keJobs = "Jobs";
        const string keJob = "Job";
        const string katype = "type";

        const string keInputs = "Inputs";
        const string keInput = "Input";
        const string karefSiteID = "refSiteID";

        const string keFilter = "Filter";
        const string katimeConstant = "timeConstant";

        /// <summary>
        /// Job types are compared exactly, so a lowercase "static" is reported as an illegal type,
        /// and the job keeps its earlier type value.
        /// </summary>
        const string kvStatic = "Static";
        const string kvDynamic = "Dynamic";

        /// <summary>
        /// PDCServers groups the PDC servers. Each PDCServer contains PMUServer elements, and each
        /// of those contains channel elements named after a channel group.
        /// </summary>
        const string kePDCServers = "PDCServers";
        const string kePDCServer = "PDCServer";
        const string kePMUServer = "PMUServer";

        /// <summary>
        /// Freq, DFreq, Other and Unknown only appear as PMU server channel elements. ReadV200
        /// recognises Freq and DFreq. ReadV210 also accepts Other and Unknown.
        /// </summary>
        const string keFreq = "Freq";
        const string keDFreq = "DFreq";
        const string keOther = "Other";
        const string keUnknown = "Unknown";

        const string kaChannelName = "channelName";
        const string kalocalPort = "localPort";
        const string karemotePort = "remotePort";
        const string karemoteAddr = "remoteAddr";
        const string kalocalAddr = "localAddr";
        const string kapdcServerID = "pdcServerID";
        const string kapdcServerName = "pdcServerName";
        /// <summary>
        /// The constant is lowercase, but its value is internalPDCServerID with capitals. It is
        /// used both on the PDCServers group element and on each PDCServer.
        /// </summary>
        const string kainternalpdcServerID = "internalPDCServerID";
        const string kastationName = "stationName";
        const string kapmuServerID = "pmuServerID";
        const string kafnom = "fnom";
        /// <summary>
        /// The three substitution attributes are optional. The readers set the matching IsUsed flag
        /// from whether the attribute is present and non-empty. Write emits each attribute only
        /// when its flag is set, so the flag survives a save and a reload.
        /// </summary>
        const string kaValueSubstMagn = "valueSubstMagn";
        const string kaValueSubstAngle = "valueSubstAngle";
        const string kaValueSubst = "valueSubst";

        /// <summary>
        /// In version 2.00 files, PSRs carries a name, an id and the minimum and maximum PSM
        /// response times as attributes. ReadV210 reads none of them and only switches the context.
        /// </summary>
        const string kePSRs = "PSRs";
        const string kapsrID = "psrID";
        const string kaminResTimePSM = "minResTimePSM";
        const string kamaxResTimePSM = "maxResTimePSM";

        const string katimeoutInMs = "timeoutInMs";
        const string kaisEnabledISD = "isEnabledISD";
        const string kaisUsingISD = "isUsingISD";
        const string kajobMode = "jobMode";

        const string kvActivePower = "ActivePower";
        const string kvPhaseAngle = "PhaseAngle";

        const string kanoOfSamples = "noOfSamples";


        const string keInput1 = "Input1";
        const string keInput2 = "Input2";

        const string kasignalType = "signalType";
        const string kvVoltage = "Voltage";
        const string kvCurrent = "Current";

        const string kaphase = "phase";
        const string kvL1 = "L1";
        const string kvL2 = "L2";
        const string kvL3 = "L3";

        const string kePSModes = "PSModes";
        const string kePSMode = "PSMode";

        const string keOutputs = "Outputs";
        const string keOutput = "Output";

        const string kaphysType = "physType";
        const string kvFrequency = "Frequency";
        const string kvMagnitude = "Magnitude";
        const string kvDamping = "Damping";

        /// <summary>
        /// Unlike the other element names, this one is a public instance field and not a constant.
        /// Write uses it as the element that wraps each device's statistics references.
        /// </summary>
        public string keStatistic = "Statistic";

        /// <summary>
        /// These three element names come from the keTag values of the helper types, so the helpers
        /// define the tag names for the sections they serialise.
        /// </summary>
        public string keStatistics = STATISTICS_HELPER.keTag;
        public string keICCPServers = ICCP_HELPER.keTag;
        public string kePSR = PSR_HELPER.keTag;

        /// <summary>
        /// The function id that is always written for the PSS calculated object.
        /// </summary>
        public static int cPSSFunctionID = 22;

        /// <summary>
        /// Tracks which kind of parent element was seen most recently. Shared child elements such
        /// as Limits, Nominal, Operand, Function and Job are assigned by it. The value persists
        /// across elements, and across Read/Write calls on the same instance.
        /// </summary>
        private enum Context : int
        {
            Measurement = 0,
            Calculation = 1,
            PSS = 2,
            ISD = 3,
            PSR = 4,
            Functions = 5,
            ApplicationResults = 6,
            /// <summary>
            /// PDCServer and PMUServer are used as a pair. A PMUServer element is accepted only
            /// while the context is PDCServer or PMUServer, and channel elements count as channels
            /// only while it is PMUServer.
            /// </summary>
            PDCServer = 7,
            PMUServer = 8,
        }

        #endregion
        #region ___Properties___________________
        /// <summary>
        /// This is a static property rather than a constant. Write uses it as the root attribute
        /// that holds cd.ProjectName. None of the version readers reads it back into the
        /// ConfigData.
        /// </summary>
        public static string kaProjectName
        {
            get { return "ProjectName"; }
        }
        #endregion

        /// <summary>
        /// This function reads in the config data from a project file and sets
        /// all values in a new ConfigData instance
        /// </summary>
        /// <param name="XmlConfigPath">the path of the xml config data file (project file)</param>
        /// <param name="myTemplate">the template used to initialize the helpers of version 2.00 files</param>
        /// <returns>the read configuration data or null if the file could not be opened</returns>
        public IConfigData Read(string XmlConfigPath, string myTemplate)
        {
            // initialize all 
            ConfigData cd = new ConfigData();
            // The archive paths come from the ini file. Version 2.00 and 1.00 files do not carry
            // them, so these defaults are what gets written back.
            cd.CommonV20Deprecated.Archive.PathToRingBuffer = IniFileHandler.getPath(IniFileHandler.KeySelector.RingArchivePath);
            cd.CommonV20Deprecated.Archive.PathToPermanentBuffer = IniFileHandler.getPath(IniFileHandler.KeySelector.PermanentArchivePath);
            cd.CommonV20Deprecated.Archive.PathToCSV = IniFileHandler.getPath(IniFileHandler.KeySelector.ExportPath);

            // open the XML config file
            try
            {
                // XmlReader.Create fails with FileNotFoundException or IOException for a missing
                // or locked file, not with XmlException, so those errors are not caught here and
                // reach the caller.
                xr = XmlReader.Create(XmlConfigPath, xrs);
            }
            catch (XmlException)
            {
                // A null return means the file could not be opened as XML. Callers must test for
                // it.
                return null;
            }

            // read XML config file line by line
            while (xr.Read())
            {
                // Nodes are matched by name alone, so end tags are seen as well. The XML
                // declaration arrives as a node named xml and falls to the default branch. Only
                // PDP_CONFIG does any work here.
                switch (xr.Name)
                {
                    // version
                    case kePDPCONFIG:
                        // If PDP_CONFIG has no attributes at all, the version kept from an earlier
                        // Read on this instance is used, because the field is not reset between
                        // calls.
                        if (xr.HasAttributes)
                        {
                            // An empty version attribute on PDP_CONFIG is treated as version 1.00.
                            version = ReadString(xr, kePDPCONFIG, kaversion);
                            if (version.Length == 0)
                                version = versionV100;
                        }
                        // Each version reader consumes the rest of the stream and closes the
                        // reader, so this outer loop ends after the root element has been handled.
                        switch (version)
                        {
                            case versionV100:
                                cd.Version = versionV100;
                                // Each version reader fills and then returns the same object it
                                // was given. Reassigning cd therefore keeps the reference
                                // unchanged. Unlike the version 2.00 branch, no template helpers
                                // are created before a version 1.00 read.
                                cd = ReadV100(xr, cd);
                                break;
                            // Version 2.00 files are converted to the current model. The template
                            // helpers are initialised before ReadV200 so that events, functions,
                            // unit types and common settings exist. After reading, the common
                            // section is rebuilt from the deprecated values.
                            case versionV200:

                                cd.Version = versionV200;

                                cd.template_events_helper = new TEMPLATE_EVENTS_HELPER();
                                cd.template_events_helper.InitTemplateInformation(cd, myTemplate);

                                cd.template_functions_helper = new TEMPLATE_FUNCTIONS_HELPER();
                                cd.template_functions_helper.InitTemplateInformation(cd, myTemplate);

                                cd.template_unittypes_helper = new TEMPLATE_UNITTYPES_HELPER();
                                cd.template_unittypes_helper.InitTemplateInformation(cd, myTemplate);

                                cd.commonV21_helper = new COMMON_HELPER();
                                cd.commonV21_helper.InitTemplateInformation(cd, myTemplate);

                                cd = ReadV200(xr, cd);
                                // The converted common block comes from the template. The values
                                // that were actually read from the file are copied over it below,
                                // which is why this assignment has to come after ReadV200.
                                cd.commonV21 = cd.commonV20_2_V21_conversion_from_template;

                                // The converted block holds these numbers as strings. The
                                // invariant culture keeps the digits free of any locale-specific
                                // formatting, whatever the regional settings of the machine are.
                                cd.commonV21.Archive.bufferExtendsEvents = cd.CommonV20Deprecated.Archive.BufferExtendsEvents.ToString(m_Ci);
                                cd.commonV21.Archive.bufferExtentsPerPart = cd.CommonV20Deprecated.Archive.BufferExtendsPerPart.ToString(m_Ci);
                                cd.commonV21.Archive.pathToCSV = cd.CommonV20Deprecated.Archive.PathToCSV;
                                cd.commonV21.Archive.pathToPermanentBuffer = cd.CommonV20Deprecated.Archive.PathToPermanentBuffer;
                                cd.commonV21.Archive.pathToRingBuffer = cd.CommonV20Deprecated.Archive.PathToRingBuffer;
                                cd.commonV21.Archive.partDurationInMin = cd.CommonV20Deprecated.Archive.PartDurationInMin.ToString(m_Ci);
                                cd.commonV21.Archive.partsInRingBuffer = cd.CommonV20Deprecated.Archive.PartsInRingBuffer.ToString(m_Ci);

                                // convert the attributes of the archive element
                                cd.commonV21.Archive.bufferExtendsEvents = cd.CommonV20Deprecated.Archive.BufferExtendsEvents.ToString(m_Ci);
                                cd.commonV21.Archive.bufferExtentsPerPart = cd.CommonV20Deprecated.Archive.BufferExtendsPerPart.ToString(m_Ci);


                                // NoOfMapRows is the last cache row index, with -1 for "no rows",
                                // so NoOfMapRows + 1 cache entries are allocated. For example, 2
                                // gives three entries.
                                if (cd.CommonV20Deprecated.Archive.NoOfMapRows >= 0)
                                {
                                    cd.commonV21.Archive.CacheParameterTable.Cache = new PDP_CONFIG.PDP_CONFIGCommonArchiveCacheParameterTableCache[cd.CommonV20Deprecated.Archive.NoOfMapRows + 1];
                                    // The short loop index limits the table to 32767 rows.
                                    for (short i = 0; i <= cd.CommonV20Deprecated.Archive.NoOfMapRows; i++)
                                    {
                                        // convert the attributes of the cache element: duration and repRate
                                        cd.commonV21.Archive.CacheParameterTable.Cache[i] = new PDP_CONFIG.PDP_CONFIGCommonArchiveCacheParameterTableCache();
                                        // Row i of the deprecated cache table maps one to one onto
                                        // Cache entry i. The short values are turned into
                                        // invariant-culture text.
                                        cd.commonV21.Archive.CacheParameterTable.Cache[i].repRate = cd.CommonV20Deprecated.Archive.CacheParameterTable[i].RepRate.ToString(m_Ci);
                                        cd.commonV21.Archive.CacheParameterTable.Cache[i].duration = cd.CommonV20Deprecated.Archive.CacheParameterTable[i].Duration.ToString(m_Ci);
                                    }
                                }
                                else
                                {
                                    // When no Cache row was read, the table is set to null rather
                                    // than to an empty array.
                                    cd.commonV21.Archive.CacheParameterTable.Cache = null;
                                }

                                // convert the attributes of the PDP element
                                cd.commonV21.PDP.ipAddress = cd.CommonV20Deprecated.PDP.IPAddress;
                                cd.commonV21.PDP.noDataCycleTimeInMs = cd.CommonV20Deprecated.PDP.NoDataCycleTimeInMs.ToString(m_Ci);
                                cd.commonV21.PDP.timeout = cd.CommonV20Deprecated.PDP.Timeout.ToString(m_Ci);
                                cd.commonV21.PDP.retentionPeriodArchiveMax = cd.CommonV20Deprecated.PDP.RetentionPeriodArchiveMax.ToString(m_Ci);
                                cd.commonV21.PDP.retentionPeriod = cd.CommonV20Deprecated.PDP.RetentionPeriod.ToString(m_Ci);
                                cd.commonV21.PDP.port = cd.CommonV20Deprecated.PDP.Port.ToString(m_Ci);

                                // convert the attributes of the protocol element
                                cd.commonV21.Protocol.timeSyncActive = cd.CommonV20Deprecated.Protocol.TimeSyncActive;
                                cd.commonV21.Protocol.recoveryDelay = cd.CommonV20Deprecated.Protocol.RecoveryDelay.ToString(m_Ci);
                                cd.commonV21.Protocol.rcvErrToleranceCount = cd.CommonV20Deprecated.Protocol.RcvErrToleranceCount.ToString(m_Ci);
                                cd.commonV21.Protocol.noOfThreads = cd.CommonV20Deprecated.Protocol.NoOfThreads.ToString(m_Ci);
                                cd.commonV21.Protocol.chatterBlockingDuration = cd.CommonV20Deprecated.Protocol.ChatterBlockingDuration.ToString(m_Ci);

                                // convert the attributes of the UIApplication element
                                cd.commonV21.UIApplication.instantChartsCycleTimeInMs = cd.CommonV20Deprecated.UIApplication.instantChartsCycleTimeInMs.ToString(m_Ci);

                                // Converted version 2.00 projects always have the archive enabled,
                                // whatever the file says.
                                cd.commonV21.Archive.isActive = true;
                            
                                break;
                            case versionV210:
                                cd.Version = versionV210;
                                // The path is passed on because ReadV210 creates helpers after it
                                // closes the reader, and those helpers open the project file again
                                // by its path.
                                cd = ReadV210(xr, cd, XmlConfigPath);
                                break;
                            // An unknown version is only reported. The method still returns a
                            // ConfigData that holds nothing beyond the initial archive paths.
                            default:
                                MessageBox.Show("Error: unknown version string " + version + " found in configuration file. ", "Error");
                                break;
                        }
                        break;
                    default:
                        break;
                }   // end switch xr.name
            }   // end while
            // cd is returned even when no PDP_CONFIG element was found. In that case it holds only
            // the archive paths from the ini file and no version.
            return cd;
        } // end Read


        /// <summary>
        /// This function reads the configuration data of version 1.00 from a project file and 
        /// sets all values in the given ConfigData
        /// </summary>
        /// <param name="xr">the open xml config data file (project file) </param>
        /// <param name="cd">global ConfigData reference</param>
        /// <returns>the filled ConfigData</returns>
        private ConfigData ReadV100(XmlReader xr, ConfigData cd)
        {
            // These remember the device, PMU and reference slot being filled. RefMObject elements
            // are placed through dev and pmu, which keep their values until the next PMU element
            // appears.
            int dev = 0;
            int pmu = 0;
            int pointer = 0;
            // parent holds the name of the element being read, so that the attribute helpers look
            // up attributes on that element and do not skip forward in the stream.
            string parent = "";
            // The shared reader continues from just after the PDP_CONFIG start tag, and this loop
            // consumes the rest of the document.
            while (xr.Read())
            {
                switch (xr.Name)
                {
                    // PDCs
                    case kePDCs:
                        // The PDCs wrapper carries nothing to read. Both its start tag and its end
                        // tag end up here.
                        break;
                    case kePDC:
                        // The end tags of PDC have the same name. This check keeps an end tag from
                        // creating a second, empty device.
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        string connStr = "";

                        // All counters start at -1, meaning empty, and are incremented before use,
                        // so the first item lands at index 0. Writers iterate up to and including
                        // the counter.
                        cd.NoPMUDevs++;
                        // A new device starts with no PMUs, so that the following PMU elements
                        // number from 0.
                        cd.PMUDevs[cd.NoPMUDevs].NoPMUs = -1;
                        // Version 1.00 PDC elements become PMU devices, and the PDCID attribute is
                        // stored as the device id.
                        cd.PMUDevs[cd.NoPMUDevs].CommType = ReadString(xr, kePDC, kaCommType);
                        connStr = ReadString(xr, kePDC, kaIPAddr);

                        // below is new version parsing
                        if (!IPAddress.TryParse(cd.PMUDevs[cd.NoPMUDevs].getIPAddress(connStr), out cd.PMUDevs[cd.NoPMUDevs].IPAddr))
                            MessageBox.Show("ERROR: cannot parse IP Address from " + connStr, "Error in XMLConfigHandler.Read");
                        // getIPAddress and getPort split the combined connection string. The port
                        // is taken even when the address part did not parse. In that case only a
                        // message box is shown, and reading continues.
                        cd.PMUDevs[cd.NoPMUDevs].IPPort = cd.PMUDevs[cd.NoPMUDevs].getPort(connStr);
                        ReadString(xr, kePDC, kaIPAddr);
                        cd.PMUDevs[cd.NoPMUDevs].PMUDevID = ReadInt16(xr, kePDC, kaPDCID);
                        cd.PMUDevs[cd.NoPMUDevs].RepRate = ReadInt16(xr, kePDC, kaRepRate);
                        cd.PMUDevs[cd.NoPMUDevs].Timeout = ReadInt16(xr, kePDC, kaTimeout);
                        // The UDP port is read through ReadInt16, so the attribute must lie within
                        // -32768 to 32767. The cast then maps negative values onto the upper
                        // ushort range; for example -1 becomes 65535 in an unchecked context.
                        cd.PMUDevs[cd.NoPMUDevs].UDPPort = (ushort)ReadInt16(xr, kePDC, kaUDPPort);

                        cd.PMUDevs[cd.NoPMUDevs].name = ReadString(xr, kePDC, kaname);
                        break;

                    // PMUs
                    case kePMU:
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        // PMUs attach to the device that was read last, so a PMU element must
                        // follow its device in the file.
                        cd.PMUDevs[cd.NoPMUDevs].NoPMUs++;
                        dev = cd.NoPMUDevs;
                        pmu = cd.PMUDevs[cd.NoPMUDevs].NoPMUs;
                        // A new PMU starts with no references, so the following RefMObject
                        // elements are numbered from 0.
                        cd.PMUDevs[dev].PMUs[pmu].NoRef = -1;
                        cd.PMUDevs[dev].PMUs[pmu].PMUID = ReadInt16(xr, kePMU, kaPMUID);
                        cd.PMUDevs[dev].PMUs[pmu].name = ReadString(xr, kePMU, kaname);
                        break;

                    // Measurement Objects
                    case keRefMObject:
                        // Measurement references attach to the last PMU seen. dev and pmu keep
                        // their values until the next PMU element appears.
                        cd.PMUDevs[dev].PMUs[pmu].NoRef++;
                        pointer = cd.PMUDevs[dev].PMUs[pmu].NoRef;
                        cd.PMUDevs[dev].PMUs[pmu].Ref[pointer].Index = ReadInt16(xr, keRefMObject, kaIndex);
                        cd.PMUDevs[dev].PMUs[pmu].Ref[pointer].RefID = ReadUInt32(xr, keRefMObject, kaRefID);
                        break;

                    // UIApplication
                    case keUIApplication:
                        // Version 1.00 stores the chart cycle time on UIApplication. It lands in
                        // the deprecated common block, the same place the version 2.00 conversion
                        // reads it from.
                        cd.CommonV20Deprecated.UIApplication.instantChartsCycleTimeInMs = ReadInt16(xr, keUIApplication, kainstantChartsCycleTimeInMs);
                        break;


                    case kePhasor:
                    case keAnalog:
                    case keDigital:
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        // parent is cleared and then set by the inner switch. The inner switch can
                        // only see the three names of the enclosing case.
                        parent = "";
                        // NoMeasurements is the index of the last measurement, so after the
                        // increment it addresses the new slot. Starting from -1, the first
                        // measurement lands at 0.
                        cd.NoMeasurements++;
                        switch (xr.Name)
                        {
                            case kePhasor:
                                cd.Measurements[cd.NoMeasurements].Type = Measurement.MTypes.Phasor;
                                parent = kePhasor;
                                break;
                            case keAnalog:
                                cd.Measurements[cd.NoMeasurements].Type = Measurement.MTypes.Analog;
                                parent = keAnalog;
                                break;
                            case keDigital:
                                cd.Measurements[cd.NoMeasurements].Type = Measurement.MTypes.Digital;
                                parent = keDigital;
                                break;
                        }
                        // Version 1.00 uses capitalised attribute names here: Archive, ID, Name,
                        // RefUnitTypeId and UnitMultiplier.
                        cd.Measurements[cd.NoMeasurements].Archive = ReadBoolean(xr, parent, kaArchive);
                        cd.Measurements[cd.NoMeasurements].ID = ReadUInt32(xr, parent, kaID);
                        cd.Measurements[cd.NoMeasurements].Name = ReadString(xr, parent, kaName);
                        cd.Measurements[cd.NoMeasurements].RefUnitTypeId = ReadInt16(xr, parent, kaRefUnitTypeId);
                        // An empty UnitMultiplier attribute, which is what Write produces for 0,
                        // reads back as 0 through ReadInt16.
                        cd.Measurements[cd.NoMeasurements].UnitMultiplier = ReadInt16(xr, parent, kaUnitMultiplier);
                        break;
                    // Limits and the High/Low elements refer to the measurement added most
                    // recently.
                    case keLimits:
                        // The end tag of Limits runs this case again. That is harmless, because it
                        // only sets the flag to true a second time.
                        cd.Measurements[cd.NoMeasurements].hasLimit = true;
                        break;
                    case keHigh3:
                        // Version 1.00 stores limits directly: High3 goes to slot 5 and Low3 to
                        // slot 0. These are the same slots that GetLimitPosition uses for newer
                        // files.
                        cd.Measurements[cd.NoMeasurements].Limit[5].isActive = ReadBoolean(xr, keHigh3, kaIsActive);
                        cd.Measurements[cd.NoMeasurements].Limit[5].Value = ReadDouble(xr, keHigh3, kaValue);
                        break;
                    case keHigh2:
                        cd.Measurements[cd.NoMeasurements].Limit[4].isActive = ReadBoolean(xr, keHigh2, kaIsActive);
                        cd.Measurements[cd.NoMeasurements].Limit[4].Value = ReadDouble(xr, keHigh2, kaValue);
                        break;
                    case keHigh1:
                        cd.Measurements[cd.NoMeasurements].Limit[3].isActive = ReadBoolean(xr, keHigh1, kaIsActive);
                        cd.Measurements[cd.NoMeasurements].Limit[3].Value = ReadDouble(xr, keHigh1, kaValue);
                        break;
                    case keLow1:
                        cd.Measurements[cd.NoMeasurements].Limit[2].isActive = ReadBoolean(xr, keLow1, kaIsActive);
                        cd.Measurements[cd.NoMeasurements].Limit[2].Value = ReadDouble(xr, keLow1, kaValue);
                        break;
                    case keLow2:
                        cd.Measurements[cd.NoMeasurements].Limit[1].isActive = ReadBoolean(xr, keLow2, kaIsActive);
                        cd.Measurements[cd.NoMeasurements].Limit[1].Value = ReadDouble(xr, keLow2, kaValue);
                        break;
                    case keLow3:
                        cd.Measurements[cd.NoMeasurements].Limit[0].isActive = ReadBoolean(xr, keLow3, kaIsActive);
                        cd.Measurements[cd.NoMeasurements].Limit[0].Value = ReadDouble(xr, keLow3, kaValue);
                        break;
                    // Nominal is an empty element, so no end tag runs this case again. In version
                    // 1.00 it always belongs to the latest measurement.
                    case keNominal:
                        cd.Measurements[cd.NoMeasurements].hasNominal = true;
                        cd.Measurements[cd.NoMeasurements].Nominal.isActive = ReadBoolean(xr, keNominal, kaisActive);
                        cd.Measurements[cd.NoMeasurements].Nominal.Value = ReadDouble(xr, keNominal, kavalue);
                        break;

                    case keCalculatedPhasor:
                    case keCalculatedAnalog:
                    case keCalculatedDigital:
                        // The context is set even for end tags, so that Operand elements after a
                        // calculation are not taken as PSS operands.
                        MyContext = Context.Calculation;
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        MyContext = Context.Calculation;
                        cd.NoCalculations++;
                        // NoRefIDs = -1 means the calculation has no operands yet. Each Operand
                        // element below increments it before storing, so the first operand goes to
                        // index 0.
                        cd.Calculations[cd.NoCalculations].NoRefIDs = -1;
                        switch (xr.Name)
                        {
                            case keCalculatedPhasor:
                                parent = keCalculatedPhasor;
                                cd.Calculations[cd.NoCalculations].Type = Calculation.CTypes.Phasor;
                                break;
                            case keCalculatedAnalog:
                                parent = keCalculatedAnalog;
                                cd.Calculations[cd.NoCalculations].Type = Calculation.CTypes.Analog;
                                break;
                            case keCalculatedDigital:
                                parent = keCalculatedDigital;
                                cd.Calculations[cd.NoCalculations].Type = Calculation.CTypes.Digital;
                                break;
                        }
                        cd.Calculations[cd.NoCalculations].Archive = ReadBoolean(xr, parent, kaArchive);
                        cd.Calculations[cd.NoCalculations].ID = ReadUInt32(xr, parent, kaID);
                        cd.Calculations[cd.NoCalculations].Name = ReadString(xr, parent, kaName);
                        cd.Calculations[cd.NoCalculations].RefUnitTypeId = ReadInt16(xr, parent, kaRefUnitTypeId);
                        cd.Calculations[cd.NoCalculations].UnitMultiplier = ReadInt16(xr, parent, kaUnitMultiplier);
                        break;
                    // Function referenced by Calculations
                    case keFunction:
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        // Function is matched here without checking MyContext. In version 1.00,
                        // every Function start tag therefore sets the factor and function id of
                        // the latest calculation.
                        cd.Calculations[cd.NoCalculations].Factor = ReadDouble(xr, keFunction, kaFactor);
                        cd.Calculations[cd.NoCalculations].RefFunctionID = ReadInt16(xr, keFunction, kaFunctionID);
                        break;
                    // Operand referenced by Calculations
                    case keOperand:
                        // Operands belong to the latest calculation or to the PSS, depending on
                        // which element came last.
                        if (Context.Calculation == MyContext)
                        {
                            cd.Calculations[cd.NoCalculations].NoRefIDs++;
                            cd.Calculations[cd.NoCalculations].Operands[cd.Calculations[cd.NoCalculations].NoRefIDs] = (Operand)ReadUInt32(xr, keOperand, kaRefID);
                        }
                        else if (Context.PSS == MyContext)
                        {
                            cd.PSS.NoOperands++;
                            // PSS operands keep the factor and the reference id in two parallel
                            // arrays, both indexed by NoOperands.
                            cd.PSS.Factor[cd.PSS.NoOperands] = ReadDouble(xr, keOperand, kaFactor);
                            cd.PSS.RefID[cd.PSS.NoOperands] = ReadUInt32(xr, keOperand, kaRefID);
                        }
                        break;
                        // PSS
                    case kePowerSystemState:
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        MyContext = Context.PSS;
                        // In version 1.00, PowerSystemState carries the PSS ID and Name itself.
                        // The later readers take the id from a refID attribute and the name from
                        // the calculated object with id 0.
                        cd.PSS.ID = ReadUInt32(xr, kePowerSystemState, kaID);
                        cd.PSS.Limit = ReadDouble(xr, kePowerSystemState, kaLimit);
                        cd.PSS.Name = ReadString(xr, kePowerSystemState, kaName);
                        break;
                    case keFactor1:
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        cd.PSS.Factor1 = ReadDouble(xr, keFactor1, kavalue);
                        break;
                    case keFactor2:
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        cd.PSS.Factor2 = ReadDouble(xr, keFactor2, kavalue);
                        break;
                    case keFactor3:
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        cd.PSS.Factor3 = ReadDouble(xr, keFactor3, kavalue);
                        break;
                    // nose Curves
                    case keNoseCurve:
                        if (xr.NodeType != XmlNodeType.Element)
                            break;
                        // Version 1.00 only knew two-PMU nose curves. The line parameters are
                        // zeroed because this format does not contain them.
                        cd.NoNoseCurves++;
                        cd.NCs[cd.NoNoseCurves].Type = NoseCurve.NCType.TwoPMU;
                        cd.NCs[cd.NoNoseCurves].Line.ROhm = 0.0;
                        cd.NCs[cd.NoNoseCurves].Line.XOhm = 0.0;
                        cd.NCs[cd.NoNoseCurves].Line.BMicroSiemens = 0.0;
                        cd.NCs[cd.NoNoseCurves].Line.GMicroSiemens = 0.0;
                        cd.NCs[cd.NoNoseCurves].ID = ReadUInt32(xr, keNoseCurve, kaID);
                        cd.NCs[cd.NoNoseCurves].Name = ReadString(xr, keNoseCurve, kaName);
                        break;
                    // Currents Voltages
                    case keCurrentIN:
                        // The current and voltage references have no node-type check. They attach
                        // to the nose curve read last and rely on being empty elements.
                        cd.NCs[cd.NoNoseCurves].CIRefID = ReadUInt32(xr, keCurrentIN, kaRefID);
                        break;
                    case keCurrentOUT:
                        cd.NCs[cd.NoNoseCurves].CORefID = ReadUInt32(xr, keCurrentOUT, kaRefID);
                        break;
                    case keVoltageIN:
                        cd.NCs[cd.NoNoseCurves].VIRefID = ReadUInt32(xr, keVoltageIN, kaRefID);
                        break;
                    case keVoltageOUT:
                        cd.NCs[cd.NoNoseCurves].VORefID = ReadUInt32(xr, keVoltageOUT, kaRefID);
                        break;
                    case keP_max:
                        // P_max and U_max are separate child elements in version 1.00. The later
                        // versions carry maxP and maxV as attributes on the nose curve element
                        // itself.
                        cd.NCs[cd.NoNoseCurves].Pmax = ReadDouble(xr, keP_max, kavalue);
                        break;
                    case keU_max:
                        cd.NCs[cd.NoNoseCurves].Umax = ReadDouble(xr, keU_max, kavalue);
                        break;
                    default:
                        break;
                } // end switch xr.name
            } // end while
            // Closing the reader here also ends the loop in Read, because Read on a closed reader
            // returns false.
            xr.Close();
            // Cross references are rebuilt only after all measurements and calculations exist,
            // because references can point forward in the file.
            cd.UpdateMeasurementCrossReferences();
            return cd;
        } // end ReadV100


        /// <summary>
        /// This function reads the configuration data of version 2.00 from a project file and
        /// sets all values in the given ConfigData.
        /// </summary>
        /// <param name="xr">the open xml config data file (project file)</param>
        /// <param name="cd">the global ConfigData reference</param>
        /// <returns>the filled ConfigData</returns>
        private ConfigData ReadV200(XmlReader xr, ConfigData cd)
        {
            // The current device, PMU and reference slot stay in these locals between elements.
            // Child elements arrive after their parent's counters have already moved on.
            int PMUDev = 0;
            int PMU = 0;
            int RefMObject = 0;

            // array index for Limits
            int job = -1;

            string parent = "";

            // Each limit element is read into these two values first. StoreLimitSet then decides,
            // by context, where they are stored.
            bool limAct = false;
            double limVal = 0.0;

            // The try block covers the whole walk. Any exception from a helper, such as a number
            // out of range or a bad boolean, reaches the catch below.
            try
            {
                while (xr.Read())
                {
                    switch (xr.Name)
                    {
                        #region PMU primary
                        // UnitTypesList
                        case keUnitTypes:
                            break;
                        case keUnitType:
                            // NoUnitTypes is not reset before reading, so entries from the file
                            // are appended after whatever index it already holds.
                            cd.NoUnitTypes++;
                            UnitTypes.Name[cd.NoUnitTypes] = ReadString(xr, keUnitType, kaname);
                            UnitTypes.Unit[cd.NoUnitTypes] = ReadString(xr, keUnitType, kaunit);
                            UnitTypes.UnitTypeId[cd.NoUnitTypes] = ReadInt16(xr, keUnitType, kaunitTypeID);
                            break;

                        // PMUDevs
                        case kePMUDevices:
                            break;
                        // PMUDevice is the version 2.00 name for what version 1.00 called PDC. The
                        // same fields are filled, but from lowercase attributes such as
                        // pmuDeviceID and repRate.
                        case kePMUDevice:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            string connStr = "";
                            cd.NoPMUDevs++;
                            cd.PMUDevs[cd.NoPMUDevs].NoPMUs = -1;
                            cd.PMUDevs[cd.NoPMUDevs].CommType = ReadString(xr, kePMUDevice, kacommType);
                            connStr = ReadString(xr, kePMUDevice, kaipAddress);
                            // below is new version parsing
                            if (!IPAddress.TryParse(cd.PMUDevs[cd.NoPMUDevs].getIPAddress(connStr), out cd.PMUDevs[cd.NoPMUDevs].IPAddr))
                                MessageBox.Show("ERROR: cannot parse IP Address from " + connStr, "Error in XMLConfigHandler.Read");
                            cd.PMUDevs[cd.NoPMUDevs].IPPort = cd.PMUDevs[cd.NoPMUDevs].getPort(connStr);
                            ReadString(xr, kePMUDevice, kaipAddress);
                            cd.PMUDevs[cd.NoPMUDevs].PMUDevID = ReadInt16(xr, kePMUDevice, kapmuDeviceID);
                            cd.PMUDevs[cd.NoPMUDevs].RepRate = ReadInt16(xr, kePMUDevice, karepRate);
                            cd.PMUDevs[cd.NoPMUDevs].Timeout = ReadInt16(xr, kePMUDevice, katimeout);
                            // Here the UDP port is read as UInt16, so the full range 0 to 65535 is
                            // accepted, and a negative value makes the cast throw.
                            cd.PMUDevs[cd.NoPMUDevs].UDPPort = ReadUInt16(xr, kePMUDevice, kaudpPort);
                            cd.PMUDevs[cd.NoPMUDevs].name = ReadString(xr, kePMUDevice, kaname);
                            break;
                        // PMUs
                        case kePMU:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.PMUDevs[cd.NoPMUDevs].NoPMUs++;
                            PMUDev = cd.NoPMUDevs;
                            PMU = cd.PMUDevs[cd.NoPMUDevs].NoPMUs;
                            cd.PMUDevs[PMUDev].PMUs[PMU].NoRef = -1;
                            cd.PMUDevs[PMUDev].PMUs[PMU].PMUID = ReadInt16(xr, kePMU, kapmuID);
                            cd.PMUDevs[PMUDev].PMUs[PMU].name = ReadString(xr, kePMU, kaname);
                            break;
                        // Measurement Objects
                        case keRefMObject:
                            // RefMObject must follow its PMU, because it uses the device and PMU
                            // indexes that the PMU case remembered. It has no end-tag check, so it
                            // relies on the element being empty, as Write produces it.
                            cd.PMUDevs[PMUDev].PMUs[PMU].NoRef++;
                            RefMObject = cd.PMUDevs[PMUDev].PMUs[PMU].NoRef;
                            cd.PMUDevs[PMUDev].PMUs[PMU].Ref[RefMObject].Index = ReadInt16(xr, keRefMObject, kaindex);
                            cd.PMUDevs[PMUDev].PMUs[PMU].Ref[RefMObject].RefID = ReadUInt32(xr, keRefMObject, karefID);
                            break;
                        #endregion

                        #region Common
                        // Common
                        case keCommon:
                            // The Common wrapper has no attributes of its own. Its children are
                            // handled by their own cases.
                            break;
                        // UIApplication
                        case keUIApplication:
                            cd.CommonV20Deprecated.UIApplication.GEConfigFile = ReadString(xr, keUIApplication, kageConfigFile);
                            break;
                        #endregion
                        #region Archive
                        // Archive
                        case keArchive:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;

                            // Cache rows are counted from -1 again for each Archive element, so
                            // the Cache elements that follow land at index 0 onward.
                            cd.CommonV20Deprecated.Archive.NoOfMapRows = -1;
                            // read the element isActive from the xml file
                            cd.CommonV20Deprecated.Archive.IsActive = ReadBoolean(xr, keArchive, kaisActive);

                            // These archive values are held in the deprecated block. Read converts
                            // them into the version 2.10 block after this method returns.
                            cd.CommonV20Deprecated.Archive.PartDurationInMin = ReadInt16(xr, keArchive, kapartDurationInMin);
                            cd.CommonV20Deprecated.Archive.PartsInRingBuffer = ReadInt16(xr, keArchive, kapartsInRingBuffer);
                            cd.CommonV20Deprecated.Archive.BufferExtendsPerPart = ReadInt16(xr, keArchive, kabufferExtentsPerPart);
                            cd.CommonV20Deprecated.Archive.PathToCSV = ReadString(xr, keArchive, kapathToCSV);
                            cd.CommonV20Deprecated.Archive.BufferExtendsEvents = ReadUInt32(xr, keArchive, kabufferExtendsEvents);
                            break;
                        case keCache:
                            // Cache rows attach to the latest Archive element.
                            cd.CommonV20Deprecated.Archive.NoOfMapRows++;
                            // Cache has no end-tag check, so each Cache element must be empty, as
                            // Write produces it. An explicit end tag would add a second row.
                            cd.CommonV20Deprecated.Archive.CacheParameterTable[cd.CommonV20Deprecated.Archive.NoOfMapRows].RepRate = ReadInt16(xr, keCache, karepRate);
                            cd.CommonV20Deprecated.Archive.CacheParameterTable[cd.CommonV20Deprecated.Archive.NoOfMapRows].Duration = ReadInt16(xr, keCache, kaduration);
                            break;
                        #endregion
                        #region Protocol
                        // Protocol
                        case keProtocol:
                            // Protocol has no end-tag check. As an empty element it is seen once,
                            // and all five attributes are read from that one node.
                            cd.CommonV20Deprecated.Protocol.NoOfThreads = ReadInt16(xr, keProtocol, kanoOfThreads);
                            cd.CommonV20Deprecated.Protocol.ChatterBlockingDuration = ReadInt16(xr, keProtocol, kachatterBlockingDuration);
                            cd.CommonV20Deprecated.Protocol.RcvErrToleranceCount = ReadInt16(xr, keProtocol, karcvErrToleranceCount);
                            cd.CommonV20Deprecated.Protocol.RecoveryDelay = ReadInt16(xr, keProtocol, karecoveryDelay);
                            cd.CommonV20Deprecated.Protocol.TimeSyncActive = ReadBoolean(xr, keProtocol, katimeSyncActive);
                            break;
                        #endregion
                        #region PDP
                        // PDP
                        case kePDP:
                            // The PDP address is kept as text, unlike the device addresses, which
                            // are parsed into IPAddress values.
                            cd.CommonV20Deprecated.PDP.IPAddress = ReadString(xr, kePDP, kaipAddress);
                            cd.CommonV20Deprecated.PDP.Port = ReadUInt16(xr, kePDP, kaport);
                            // Version 2.00 files use the attribute spelling "retensionPeriod".
                            // Version 2.10 is read and written with "retentionPeriod".
                            cd.CommonV20Deprecated.PDP.RetentionPeriod = ReadInt16(xr, kePDP, karetensionPeriod);
                            cd.CommonV20Deprecated.PDP.RetentionPeriodArchiveMax = ReadInt16(xr, kePDP, karetensionPeriodArchiveMax);
                            cd.CommonV20Deprecated.PDP.Timeout = ReadInt16(xr, kePDP, katimeout);
                            cd.CommonV20Deprecated.PDP.NoDataCycleTimeInMs = ReadInt16(xr, kePDP, kanoDataCycleTimeInMs);
                            break;
                        #endregion

                        #region Events
                        // Transition
                        case keTransition:
                            cd.Evnts.TransitionAppearing = ReadString(xr, keTransition, kaappearing);
                            cd.Evnts.TransitionDisappearing = ReadString(xr, keTransition, kadisappearing);
                            break;
                        // IncidentKeys
                        case keIncidentKey:
                            // Incident keys are appended after the index that
                            // Evnts.NoIncidenceKeys already holds. The IncidentKeys wrapper has no
                            // case of its own and is ignored.
                            cd.Evnts.NoIncidenceKeys++;
                            cd.Evnts.Incidence[cd.Evnts.NoIncidenceKeys].Key = ReadString(xr, keIncidentKey, kakey);
                            cd.Evnts.Incidence[cd.Evnts.NoIncidenceKeys].ElementType = ReadString(xr, keIncidentKey, kaelementType);
                            cd.Evnts.Incidence[cd.Evnts.NoIncidenceKeys].Text = ReadString(xr, keIncidentKey, katext);
                            cd.Evnts.Incidence[cd.Evnts.NoIncidenceKeys].Addition = ReadString(xr, keIncidentKey, kaaddition);
                            break;
                        #endregion
                        #region Functions
                        // Functions
                        case keFunctions:
                            // Functions sets the context on its start tag and on its end tag.
                            // Function elements therefore count as definitions until a later
                            // parent element changes the context.
                            MyContext = Context.Functions;
                            break;
                        // Function elements are either definitions inside the Functions list or
                        // references inside a calculation. The context decides which; a reference
                        // element without attributes is skipped.
                        case keFunction:
                            switch (MyContext)
                            {
                                case Context.Calculation:
                                    // A Function element without attributes is skipped in the
                                    // calculation context.
                                    if (xr.HasAttributes == false)
                                        break;
                                    // Function referenced by Calculations
                                    cd.Calculations[cd.NoCalculations].Factor = ReadDouble(xr, keFunction, kafactor);
                                    cd.Calculations[cd.NoCalculations].RefFunctionID = ReadInt16(xr, keFunction, karefFunctionID);
                                    break;
                                case Context.Functions:
                                    // Function definitions are appended in file order. FunctionID
                                    // is taken from the attribute, not from the position in the
                                    // list.
                                    cd.NoFunctions++;
                                    cd.Functions[cd.NoFunctions].FunctionID = ReadInt16(xr, keFunction, kafunctionID);
                                    cd.Functions[cd.NoFunctions].Description = ReadString(xr, keFunction, kadescription);
                                    cd.Functions[cd.NoFunctions].Formula = ReadString(xr, keFunction, kaformula);
                                    cd.Functions[cd.NoFunctions].OutType = ToType(ReadString(xr, keFunction, kaoutType));
                                    cd.Functions[cd.NoFunctions].RefUnitTypeID = ReadInt16(xr, keFunction, karefUnitTypeID);
                                    // InputCount is read independently of how many inN attributes
                                    // exist. A missing input type reads as an empty string, which
                                    // ToType turns into NULL.
                                    cd.Functions[cd.NoFunctions].InputCount = ReadUInt16(xr, keFunction, kainputCount);
                                    cd.Functions[cd.NoFunctions].InType[0] = ToType(ReadString(xr, keFunction, kain1Type));
                                    cd.Functions[cd.NoFunctions].InType[1] = ToType(ReadString(xr, keFunction, kain2Type));
                                    cd.Functions[cd.NoFunctions].InType[2] = ToType(ReadString(xr, keFunction, kain3Type));
                                    cd.Functions[cd.NoFunctions].InType[3] = ToType(ReadString(xr, keFunction, kain4Type));
                                    cd.Functions[cd.NoFunctions].InType[4] = ToType(ReadString(xr, keFunction, kain5Type));
                                    cd.Functions[cd.NoFunctions].InType[5] = ToType(ReadString(xr, keFunction, kain6Type));
                                    break;
                            }
                            break;
                        #endregion
                        #region PDCServer
                        // PDCServer
                        case kePDCServer:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;

                            // From here on, PMUServer elements are accepted. A Phasor, Analog,
                            // Digital, Freq or DFreq that follows a PMUServer is taken as a
                            // channel, not as a measurement.
                            MyContext = Context.PDCServer;

                            string addrStr = "";

                            // NoPDCServers is the last used index, so the new server goes to the
                            // next slot.
                            cd.NoPDCServers++;
                            // CommType is read first, because the remote port is read only for the
                            // udp comm type.
                            cd.PDCServers[cd.NoPDCServers].CommType = ReadString(xr, kePDCServer, kacommType);
                            // A remote port is only present for UDP servers. For other comm types
                            // it keeps its previous value.
                            if (cd.PDCServers[cd.NoPDCServers].CommType == Siguard.Engineer.Common.Interfaces.PMUDev.eCommTypes.udp.ToString())
                            {
                                cd.PDCServers[cd.NoPDCServers].remotePort = ReadUInt16(xr, kePDCServer, karemotePort);
                            }
                            cd.PDCServers[cd.NoPDCServers].localPort = ReadUInt16(xr, kePDCServer, kalocalPort);
                            // Unlike PMU devices, PDC server addresses are parsed as plain
                            // addresses, without the combined address-and-port form. When the
                            // parse fails, IPAddress.TryParse sets the out field to null, and only
                            // a message is shown.
                            addrStr = ReadString(xr, kePDCServer, kalocalAddr);
                            // below is new version parsing
                            if (!IPAddress.TryParse(addrStr, out cd.PDCServers[cd.NoPDCServers].localAddr))
                                MessageBox.Show("ERROR: cannot parse IP Address from " + addrStr, "Error in XMLConfigHandler.Read");

                            addrStr = ReadString(xr, kePDCServer, karemoteAddr);
                            // below is new version parsing
                            if (!IPAddress.TryParse(addrStr, out cd.PDCServers[cd.NoPDCServers].remoteAddr))
                                MessageBox.Show("ERROR: cannot parse IP Address from " + addrStr, "Error in XMLConfigHandler.Read");

                            cd.PDCServers[cd.NoPDCServers].RepRate = ReadInt16(xr, kePDCServer, karepRate);
                            cd.PDCServers[cd.NoPDCServers].PDCServerName = ReadString(xr, kePDCServer, kapdcServerName);
                            cd.PDCServers[cd.NoPDCServers].internalPDCServerID = ReadUInt16(xr, kePDCServer, kainternalpdcServerID);
                            cd.PDCServers[cd.NoPDCServers].name = ReadString(xr, kePDCServer, kaname);
                            cd.PDCServers[cd.NoPDCServers].PDCServerID = ReadUInt16(xr, kePDCServer, kapdcServerID);
                            break;

                        case kePMUServer:
                            if (xr.NodeType != XmlNodeType.Element)
                            {
                                break;
                            }
                            // a PMUServer child-element could also be found directly under KEY PDP_CONFIG
                            // in that case the MyContext would just be set to PMUServer while the above 
                            // switch-statement would never hit PDCServer
                            if (!(MyContext == Context.PMUServer || MyContext == Context.PDCServer)) {
                                break;
                            }

                            MyContext = Context.PMUServer;

                            // The counter is incremented before it is used, so a PDC server whose
                            // count starts at -1 gets its first PMU server at index 0. The
                            // increment and the index are taken in one expression.
                            int myCurPMUServer = cd.PDCServers[cd.NoPDCServers].NoPMUServers += 1;
                            // The server id, station name and fnom are read now. Channel elements
                            // that follow are then added to this server until another PMUServer or
                            // PDCServer element appears.
                            cd.PDCServers[cd.NoPDCServers].PMUServers[myCurPMUServer].PMUServerID = ReadUInt16(xr, kePMUServer, kapmuServerID);
                            cd.PDCServers[cd.NoPDCServers].PMUServers[myCurPMUServer].stationName = ReadString(xr, kePMUServer, kastationName);
                            cd.PDCServers[cd.NoPDCServers].PMUServers[myCurPMUServer].fnom = ReadUInt32(xr, kePMUServer, kafnom);
                            break;
                        #endregion
                        #region PMUServerMeasurements - definitions before inclusion of nominals
                        // to be compatible
                        case kePhasor:
                        case keAnalog:
                        case keFreq:
                        case keDFreq:
                        case keDigital:
                            if (xr.NodeType != XmlNodeType.Element)
                            {
                                break;
                            }

                            // Phasor, Analog and Digital are used both for PMU server channels and
                            // for measurements. The current context decides which of the two is
                            // meant. Freq and DFreq are only meaningful as channels.
                            if (MyContext == Context.PMUServer)
                            {
                                // this is a pmuserver channel
                                string myName = xr.Name;

                                // The channel goes to the latest PMU server of the latest PDC
                                // server. The counter is incremented and used in one expression,
                                // so the first channel lands at index 0 when the count starts at
                                // -1.
                                int myCurrentPMUserver = cd.PDCServers[cd.NoPDCServers].NoPMUServers;
                                int myCurrentMC = cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].NoMeasurementChannels += 1;

                                // freq and dfreq do not have a name value in config file
                                if ((myName != keFreq)&&(myName != keDFreq))
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ChannelName = ReadString(xr, myName, kaChannelName);

                                cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].refID = ReadUInt32(xr, myName, karefID);

                                // Type keeps the raw element name, separately from channelType,
                                // which is derived from that name or from the type attribute.
                                cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].Type = myName;
                                switch (myName)
                                {
                                    case keDigital:
                                        cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].channelType = ChannelType.DigitalStatus;
                                        break;
                                    case keFreq:
                                        cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].channelType = ChannelType.Frequency;
                                        break;
                                    case keDFreq:
                                        cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].channelType = ChannelType.Df_dt;
                                        break;
                                    case keAnalog:
                                    case kePhasor:
                                    {
                                        string myBasicOrRmsOrLow = ReadString(xr, myName, katype);
                                        if (!string.IsNullOrEmpty(myBasicOrRmsOrLow))
                                        {
                                            // Enum.Parse is case sensitive and throws on a type
                                            // string that is not a ChannelType member. Such an
                                            // exception escapes to the outer catch, which rethrows
                                            // and aborts the load. An empty type attribute leaves
                                            // the channel type at its prior value.
                                            cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].channelType = (ChannelType)Enum.Parse(typeof(ChannelType), myBasicOrRmsOrLow);
                                        }
                                        break;
                                    }
                                }
                                // fillup the substitution values
                                if (!string.IsNullOrEmpty(xr.GetAttribute(kaValueSubstAngle)))
                                {
                                    // ReadDouble is reached only after GetAttribute has found a
                                    // non-empty value. An empty substitution attribute therefore
                                    // only clears the flag and does not make ReadDouble throw.
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstAngle = ReadDouble(xr, myName, kaValueSubstAngle);
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstAngleIsUsed = true;
                                }
                                else
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstAngleIsUsed = false;
                                }
                                // fillup the substitution values
                                if (!string.IsNullOrEmpty(xr.GetAttribute(kaValueSubstMagn)))
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstMagn = ReadDouble(xr, myName, kaValueSubstMagn);
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstMagnIsUsed = true;
                                }
                                else
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstMagnIsUsed = false;
                                }
                                // fillup the substitution values
                                if (!string.IsNullOrEmpty(xr.GetAttribute(kaValueSubst)))
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubst = ReadDouble(xr, myName, kaValueSubst);
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstIsUsed = true;
                                }
                                else
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstIsUsed = false;
                                }

                                // This break leaves the case, so a PMU server channel never
                                // reaches the measurement code below.
                                break;
                            }
                            #endregion
                            
                            #region Measurements
                            // Outside a PMU server context these names are measurements. Setting
                            // the context here routes the Limits and Nominal children that follow
                            // to this measurement.
                            MyContext = Context.Measurement;
                            parent = "";
                            cd.NoMeasurements++;
                            switch (xr.Name)
                            {
                                case kePhasor:
                                    cd.Measurements[cd.NoMeasurements].Type = Measurement.MTypes.Phasor;
                                    parent = kePhasor;
                                    break;
                                case keAnalog:
                                    cd.Measurements[cd.NoMeasurements].Type = Measurement.MTypes.Analog;
                                    parent = keAnalog;
                                    break;
                                case keDigital:
                                    cd.Measurements[cd.NoMeasurements].Type = Measurement.MTypes.Digital;
                                    parent = keDigital;
                                    break;
                            }
                            // Version 2.00 measurement attributes are lowercase: archive, id,
                            // name, refUnitTypeID and unitMultiplier.
                            cd.Measurements[cd.NoMeasurements].Archive = ReadBoolean(xr, parent, kaarchive);
                            cd.Measurements[cd.NoMeasurements].ID = ReadUInt32(xr, parent, kaid);
                            cd.Measurements[cd.NoMeasurements].Name = ReadString(xr, parent, kaname);
                            // Version 2.00 digital measurements carry no unit type attribute. They
                            // are all assigned unit type id 9.
                            if (parent == keDigital)
                                cd.Measurements[cd.NoMeasurements].RefUnitTypeId = 9;
                            else
                                cd.Measurements[cd.NoMeasurements].RefUnitTypeId = ReadInt16(xr, parent, karefUnitTypeID);
                            cd.Measurements[cd.NoMeasurements].UnitMultiplier = ReadInt16(xr, parent, kaunitMultiplier);
                            break;
                        #endregion
                        #region common limit and nominal value reading
                        // Limits apply to whatever item the current context points at. In other
                        // contexts the element is ignored.
                        case keLimits:
                            // The three checks are independent, and only the one that matches
                            // MyContext sets a flag. The end tag of Limits runs this case again,
                            // which is harmless because it only sets a flag again.
                            if (Context.Measurement == MyContext)
                                cd.Measurements[cd.NoMeasurements].hasLimit = true;
                            if (Context.Calculation == MyContext)
                                cd.Calculations[cd.NoCalculations].hasLimit = true;
                            if (Context.ApplicationResults == MyContext)
                                cd.ApplicationResults[cd.NoApplicationResults].hasLimit = true;
                            break;
                        case keHigh3:
                        case keHigh2:
                        case keHigh1:
                        case keLow1:
                        case keLow2:
                        case keLow3:
                            // The element name is saved before the reads, because Move can leave
                            // the reader on an attribute.
                            string myElemName = xr.Name;

                            // isActive and value must be lowercase here. The version 1.00
                            // spellings IsActive and Value would read as false and 0.
                            limAct = ReadBoolean(xr, myElemName, kaisActive);
                            limVal = ReadDouble(xr, myElemName, kavalue);

                            // job is passed so that ISD limits land in the current job. It is -1
                            // until the first job has been read.
                            StoreLimitSet(cd, MyContext, myElemName, limAct, limVal, job);
                            break;

                        case keNominal:
                            // In the PSS, ISD, Functions and server contexts, a Nominal element
                            // matches none of the cases below and is ignored.
                            switch (MyContext)
                            {
                                case Context.Measurement:
                                    cd.Measurements[cd.NoMeasurements].hasNominal = true;
                                    cd.Measurements[cd.NoMeasurements].Nominal.isActive = ReadBoolean(xr, keNominal, kaisActive);
                                    cd.Measurements[cd.NoMeasurements].Nominal.Value = ReadDouble(xr, keNominal, kavalue);
                                    break;
                                case Context.Calculation:
                                    cd.Calculations[cd.NoCalculations].hasNominal = true;
                                    cd.Calculations[cd.NoCalculations].Nominal.isActive = ReadBoolean(xr, keNominal, kaisActive);
                                    cd.Calculations[cd.NoCalculations].Nominal.Value = ReadDouble(xr, keNominal, kavalue);
                                    break;
                                case Context.ApplicationResults:
                                    cd.ApplicationResults[cd.NoApplicationResults].hasNominal = true;
                                    cd.ApplicationResults[cd.NoApplicationResults].Nominal.isActive = ReadBoolean(xr, keNominal, kaisActive);
                                    cd.ApplicationResults[cd.NoApplicationResults].Nominal.Value = ReadDouble(xr, keNominal, kavalue);
                                    break;
                            }
                            break;
                        #endregion
                        #region Calculation
                        case keCalculatedPhasor:
                        case keCalculatedAnalog:
                        case keCalculatedDigital:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            // The name is saved in parent before the id is read, because the
                            // attribute helpers leave the reader on an attribute, and xr.Name then
                            // returns the attribute's name.
                            parent = xr.Name;

                            // A missing id also reads as 0, so a calculated object without an id
                            // attribute is taken for the PSS and does not open a calculation slot.
                            uint ID = ReadUInt32(xr, xr.Name, kaid);

                            // Calculations and PSS both have element id
                            // use that element id to identify PSS and leave it PSS
                            if (ID == 0)
                            {
                                // In the PSS case no calculation slot is used, so NoCalculations
                                // stays unchanged, and the Limits, Nominal and Function children
                                // that follow are not stored for a calculation.
                                MyContext = Context.PSS;
                            }
                            else
                            {
                                MyContext = Context.Calculation;
                                cd.NoCalculations++;
                                cd.Calculations[cd.NoCalculations].NoRefIDs = -1;
                            }

                            // The inner switch sets a type only when a calculation slot was
                            // opened. The PSS keeps no calculation type.
                            switch (parent)
                            {
                                case keCalculatedPhasor:
                                    parent = keCalculatedPhasor;
                                    if (MyContext == Context.Calculation)
                                        cd.Calculations[cd.NoCalculations].Type = Calculation.CTypes.Phasor;
                                    break;
                                case keCalculatedAnalog:
                                    parent = keCalculatedAnalog;
                                    if (MyContext == Context.Calculation)
                                        cd.Calculations[cd.NoCalculations].Type = Calculation.CTypes.Analog;
                                    break;
                                case keCalculatedDigital:
                                    parent = keCalculatedDigital;
                                    if (MyContext == Context.Calculation)
                                        cd.Calculations[cd.NoCalculations].Type = Calculation.CTypes.Digital;
                                    break;
                            }
                            switch (MyContext)
                            {
                                case Context.PSS:
                                    cd.PSS.ID = ID;
                                    // For the PSS the unit type id is read as UInt32, while
                                    // calculations read it as Int16, so the PSS accepts a wider
                                    // range of values.
                                    cd.PSS.Archive = ReadBoolean(xr, parent, kaarchive);
                                    cd.PSS.Name = ReadString(xr, parent, kaname);
                                    cd.PSS.RefUnitTypeID = ReadUInt32(xr, parent, karefUnitTypeID);
                                    break;
                                case Context.Calculation:
                                    cd.Calculations[cd.NoCalculations].Archive = ReadBoolean(xr, parent, kaarchive);
                                    cd.Calculations[cd.NoCalculations].ID = ID;
                                    cd.Calculations[cd.NoCalculations].Name = ReadString(xr, parent, kaname);
                                    cd.Calculations[cd.NoCalculations].RefUnitTypeId = ReadInt16(xr, parent, karefUnitTypeID);
                                    cd.Calculations[cd.NoCalculations].UnitMultiplier = ReadInt16(xr, parent, kaunitMultiplier);
                                    break;
                            }
                            break;
                        // Function referenced by Calculations
                        // has been handled above
                        // Operand referenced by Calculations and PSS
                        case keOperand:
                            // In version 2.00, Operand elements are empty and carry refID
                            // directly. The PSS form carries a factor as well.
                            switch (MyContext)
                            {
                                case Context.Calculation:
                                    cd.Calculations[cd.NoCalculations].NoRefIDs++;
                                    // The uint reference id becomes an Operand through the
                                    // explicit conversion that Operand defines.
                                    cd.Calculations[cd.NoCalculations].Operands[cd.Calculations[cd.NoCalculations].NoRefIDs] = (Operand)ReadUInt32(xr, keOperand, karefID);
                                    break;
                                case Context.PSS:
                                    cd.PSS.NoOperands++;
                                    cd.PSS.Factor[cd.PSS.NoOperands] = ReadDouble(xr, keOperand, kafactor);
                                    cd.PSS.RefID[cd.PSS.NoOperands] = ReadUInt32(xr, keOperand, karefID);
                                    break;
                            }
                            break;
                        #endregion
                        #region PSS
                        // PSS
                        case kePowerSystemState:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            MyContext = Context.PSS;
                            // The id comes from refID here. When the file also has a calculated
                            // object with id 0, whichever of the two elements comes later sets
                            // cd.PSS.ID.
                            cd.PSS.ID = ReadUInt32(xr, kePowerSystemState, karefID);
                            cd.PSS.Limit = ReadDouble(xr, kePowerSystemState, kalimit);
                            break;
                        case keFactor1:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.PSS.Factor1 = ReadDouble(xr, keFactor1, kavalue);
                            break;
                        case keFactor2:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.PSS.Factor2 = ReadDouble(xr, keFactor2, kavalue);
                            break;
                        case keFactor3:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.PSS.Factor3 = ReadDouble(xr, keFactor3, kavalue);
                            break;
                        #endregion

                        #region Nose Curves
                        // nose Curves
                        case keNoseCurve1PMU:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.NoNoseCurves++;
                            // A one-PMU nose curve carries its maxima as attributes and has a Line
                            // child instead of the outgoing voltage and current.
                            cd.NCs[cd.NoNoseCurves].Type = NoseCurve.NCType.OnePMU;
                            cd.NCs[cd.NoNoseCurves].ID = ReadUInt32(xr, keNoseCurve1PMU, kaid);
                            cd.NCs[cd.NoNoseCurves].Name = ReadString(xr, keNoseCurve1PMU, kaname);
                            cd.NCs[cd.NoNoseCurves].Umax = ReadDouble(xr, keNoseCurve1PMU, kamaxV);
                            cd.NCs[cd.NoNoseCurves].Pmax = ReadDouble(xr, keNoseCurve1PMU, kamaxP);
                            break;
                        case keNoseCurve2PMU:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.NoNoseCurves++;
                            cd.NCs[cd.NoNoseCurves].Type = NoseCurve.NCType.TwoPMU;
                            cd.NCs[cd.NoNoseCurves].ID = ReadUInt32(xr, keNoseCurve2PMU, kaid);
                            cd.NCs[cd.NoNoseCurves].Name = ReadString(xr, keNoseCurve2PMU, kaname);
                            cd.NCs[cd.NoNoseCurves].Umax = ReadDouble(xr, keNoseCurve2PMU, kamaxV);
                            cd.NCs[cd.NoNoseCurves].Pmax = ReadDouble(xr, keNoseCurve2PMU, kamaxP);
                            break;
                        // Currents Voltages
                        case keCurrentIN:
                            // These four cases have no context or node-type check. They always
                            // write to the nose curve read last, which must already exist.
                            cd.NCs[cd.NoNoseCurves].CIRefID = ReadUInt32(xr, keCurrentIN, karefID);
                            break;
                        case keCurrentOUT:
                            cd.NCs[cd.NoNoseCurves].CORefID = ReadUInt32(xr, keCurrentOUT, karefID);
                            break;
                        case keVoltageIN:
                            cd.NCs[cd.NoNoseCurves].VIRefID = ReadUInt32(xr, keVoltageIN, karefID);
                            break;
                        case keVoltageOUT:
                            cd.NCs[cd.NoNoseCurves].VORefID = ReadUInt32(xr, keVoltageOUT, karefID);
                            break;
                        case keLine:
                            // Unlike in the version 1.00 reader, the line values come from the
                            // file here and are not zeroed.
                            cd.NCs[cd.NoNoseCurves].Line.ROhm = ReadDouble(xr, keLine, karOhm);
                            cd.NCs[cd.NoNoseCurves].Line.XOhm = ReadDouble(xr, keLine, kaxOhm);
                            cd.NCs[cd.NoNoseCurves].Line.BMicroSiemens = ReadDouble(xr, keLine, kabMicroSiemens);
                            cd.NCs[cd.NoNoseCurves].Line.GMicroSiemens = ReadDouble(xr, keLine, kagMicroSiemens);
                            break;
                        #endregion

                        #region Application Results
                        // Application Results
                        case keApplicationPhasor:
                        case keApplicationAnalog:
                        case keApplicationDigital:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            parent = xr.Name;
                            // Application results set their own context so that the Limits and
                            // Nominal children that follow attach to them.
                            MyContext = Context.ApplicationResults;
                            cd.NoApplicationResults++;
                            switch (parent)
                            {
                                case keApplicationPhasor:
                                    parent = keApplicationPhasor;
                                    cd.ApplicationResults[cd.NoApplicationResults].AType = ApplicationResult.ATypes.Phasor;
                                    break;
                                case keApplicationAnalog:
                                    parent = keApplicationAnalog;
                                    cd.ApplicationResults[cd.NoApplicationResults].AType = ApplicationResult.ATypes.Analog;
                                    break;
                                case keApplicationDigital:
                                    parent = keApplicationDigital;
                                    cd.ApplicationResults[cd.NoApplicationResults].AType = ApplicationResult.ATypes.Digital;
                                    break;
                            }
                            cd.ApplicationResults[cd.NoApplicationResults].Archive = ReadBoolean(xr, parent, kaarchive);
                            cd.ApplicationResults[cd.NoApplicationResults].ID = ReadUInt32(xr, parent, kaid);
                            cd.ApplicationResults[cd.NoApplicationResults].Name = ReadString(xr, parent, kaname);
                            cd.ApplicationResults[cd.NoApplicationResults].RefUnitTypeId = ReadInt16(xr, parent, karefUnitTypeID);
                            cd.ApplicationResults[cd.NoApplicationResults].UnitMultiplier = ReadInt16(xr, parent, kaunitMultiplier);
                            break;
                        #endregion

                        #region ISD
                        // ISD
                        case keISDs:
                            // The ISD context is set even for an ISDs element without attributes,
                            // so that the Job and Input elements that follow are assigned to ISDs.
                            MyContext = Context.ISD;
                            if (xr.HasAttributes == false)
                                break;
                            cd.ISDsName = ReadString(xr, keISDs, kaname);
                            cd.ISDsID = ReadInt16(xr, keISDs, kaisdID);
                            break;
                        case keISD:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            // Each ISD element also sets the context, so the Site, Job and Input
                            // elements that follow go to this ISD.
                            MyContext = Context.ISD;
                            cd.NoISDs++;
                            cd.ISDs[cd.NoISDs].Name = ReadString(xr, keISD, kaname);
                            cd.ISDs[cd.NoISDs].ID = ReadInt16(xr, keISD, kaisdID);
                            // The ISD timeout is read as a double, unlike the 16-bit timeouts of
                            // PMU devices.
                            cd.ISDs[cd.NoISDs].IsActive = ReadBoolean(xr, keISD, kaisActive);
                            cd.ISDs[cd.NoISDs].Timeout = ReadDouble(xr, keISD, katimeout);
                            break;
                        // Sites
                        case keSite:
                            // Sites attach to the ISD read last.
                            cd.ISDs[cd.NoISDs].NoSites++;
                            // NoSites continues from the ISD's current count. Each Site is an
                            // empty element, so it is counted once.
                            int mySite = cd.ISDs[cd.NoISDs].NoSites;
                            cd.ISDs[cd.NoISDs].Site[mySite].SiteID = ReadUInt32(xr, keSite, kasiteID);
                            cd.ISDs[cd.NoISDs].Site[mySite].IsActive = ReadBoolean(xr, keSite, kaisActive);
                            break;
                        // Jobs
                        case keJob:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            // Jobs under PSR are not read. Only ISD jobs are stored.
                            switch (MyContext)
                            {
                                case Context.PSR:
                                    break;
                                case Context.ISD:
                                    cd.ISDs[cd.NoISDs].NoJobs++;
                                    // job keeps pointing at this job so that the Input, Filter and
                                    // limit elements that follow attach to it.
                                    job = cd.ISDs[cd.NoISDs].NoJobs;
                                    // tyx holds the raw job type text. Only Static and Dynamic are
                                    // accepted, and both must match exactly.
                                    string tyx = ReadString(xr, keJob, katype);
                                    switch (tyx)
                                    {
                                        case kvStatic:
                                            cd.ISDs[cd.NoISDs].Job[job].Type = ISD.EType.Static;
                                            break;
                                        case kvDynamic:
                                            cd.ISDs[cd.NoISDs].Job[job].Type = ISD.EType.Dynamic;
                                            break;
                                        default:
                                            // An unknown job type is reported, and the job keeps
                                            // its previous type value.
                                            ErrorInfoHandler.Show("Found illegal ISD job type " + tyx, "XMLConfigHandler.ReadV200");
                                            break;
                                    }
                                    cd.ISDs[cd.NoISDs].Job[job].IsActive = ReadBoolean(xr, keJob, kaisActive);
                                    break;
                            }
                            break;
                        // Inputs
                        case keInput:
                            switch (MyContext)
                            {
                                case Context.PSR:
                                    break;
                                case Context.ISD:
                                    // Inputs attach to the last job of the last ISD.
                                    cd.ISDs[cd.NoISDs].Job[job].NoInputs += 1;
                                    // job is -1 until the first Job element has been read, so an
                                    // Input that comes before any Job uses a negative index. That
                                    // failure reaches the outer catch and aborts the read.
                                    int input = cd.ISDs[cd.NoISDs].Job[job].NoInputs;
                                    cd.ISDs[cd.NoISDs].Job[job].Input[input].RefSiteID = ReadUInt32(xr, keInput, karefSiteID);
                                    cd.ISDs[cd.NoISDs].Job[job].Input[input].RefID = ReadUInt32(xr, keInput, karefID);
                                    break;
                            }
                            break;
                        // Filter
                        case keFilter:
                            // Filter also uses job, so it must come after the Job it belongs to,
                            // and it overwrites the filter time constant of that job.
                            cd.ISDs[cd.NoISDs].Job[job].FilterTimeConstant = ReadDouble(xr, keFilter, katimeConstant);
                            break;
                        #endregion

                        #region PSR
                        // PSR
                        case kePSRs:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            // Once the PSR context is set, Job and Input elements are ignored
                            // until another parent element sets a different context.
                            MyContext = Context.PSR;
                            cd.PSRsName = ReadString(xr, kePSRs, kaname);
                            cd.PSRsID = ReadUInt16(xr, kePSRs, kapsrID);
                            cd.PSRsMinTime = ReadUInt16(xr, kePSRs, kaminResTimePSM);
                            cd.PSRsMaxTime = ReadUInt16(xr, kePSRs, kamaxResTimePSM);
                            break;

                        // PSModes and Outputs are not used in V2

                        // InputI and Voltages
                        case keInput1:
                        case keInput2:
                            // PSR inputs, modes and outputs are not stored from version 2.00
                            // files.
                            if ((xr.NodeType != XmlNodeType.Element) || (Context.PSR != MyContext))
                                break;
                            break;
                        // PSMode
                        case kePSMode:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            break;
                        #endregion

                        default:
                            break;
                    } // end switch xr.name
                } // end while

                // Version 2.00 files can lack the unit types with ids 10 to 13, so they are
                // appended here. NoUnitTypes is the index of the last entry, not a count: a value
                // of 11 means 12 entries are stored.
                if (cd.NoUnitTypes < 12)
                {
                    // For example, if the counter started at -1 and the file has ten UnitType
                    // elements, NoUnitTypes ends at 9. Four entries with ids 10 to 13 then go to
                    // indexes 10 to 13.
                    cd.NoUnitTypes++;
                    UnitTypes.Name[cd.NoUnitTypes] = "Deprecated";
                    UnitTypes.Unit[cd.NoUnitTypes] = " "; 
                    UnitTypes.UnitTypeId[cd.NoUnitTypes] = 10;

                    cd.NoUnitTypes++;
                    UnitTypes.Name[cd.NoUnitTypes] = "Time";
                    UnitTypes.Unit[cd.NoUnitTypes] = "s";
                    UnitTypes.UnitTypeId[cd.NoUnitTypes] = 11;

                    cd.NoUnitTypes++;
                    UnitTypes.Name[cd.NoUnitTypes] = "Impedance";
                    UnitTypes.Unit[cd.NoUnitTypes] = "Ohm";
                    UnitTypes.UnitTypeId[cd.NoUnitTypes] = 12;

                    cd.NoUnitTypes++;
                    UnitTypes.Name[cd.NoUnitTypes] = "Admittance";
                    UnitTypes.Unit[cd.NoUnitTypes] = "S";
                    UnitTypes.UnitTypeId[cd.NoUnitTypes] = 13;
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and rethrown, so the caller never receives a
                // partly filled ConfigData from this method.
                ErrorInfoHandler.Show("Exception! " + ex.ToString(), "XMLConfigHandler.ReadV200");
                throw;
            }
            xr.Close();
            cd.UpdateMeasurementCrossReferences();
            return cd;
        } // end ReadV200
        
        /// <summary>
        /// This function reads the configuration data of version 2.10 from a project file and
        /// sets all values in the given ConfigData.
        /// </summary>
        /// <param name="xr">the open xml config data file (project file)</param>
        /// <param name="cd">the global ConfigData reference</param>
        /// <param name="XmlConfigPath">the path of the project file, used by the helpers</param>
        /// <returns>the filled ConfigData</returns>
        private ConfigData ReadV210(XmlReader xr, ConfigData cd, string XmlConfigPath)
        {
            // The same local trackers as in ReadV200. This method differs mainly in the PDCServers
            // attributes, the constant operands, the nested Operand and MeasurementValue elements,
            // and the helpers created at the end.
            int PMUDev=0;
            int PMU=0;
            int RefMObject=0;

            // array index for Limits
            int job = -1;

            string parent = "";

            bool limAct = false;
            double limVal = 0.0;

            try
            {
                while (xr.Read())
                {
                    switch (xr.Name)
                    {
                        #region PMU primary
                        case keUnitTypes:
                            break;
                        case keUnitType:
                            cd.NoUnitTypes++;
                            UnitTypes.Name[cd.NoUnitTypes] = ReadString(xr, keUnitType, kaname);
                            UnitTypes.Unit[cd.NoUnitTypes] = ReadString(xr, keUnitType, kaunit);
                            UnitTypes.UnitTypeId[cd.NoUnitTypes] = ReadInt16(xr, keUnitType, kaunitTypeID);
                            break;

                        // PMUDevs
                        case kePMUDevices:
                            break;
                        case kePMUDevice:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            string connStr = "";
                            cd.NoPMUDevs++;
                            cd.PMUDevs[cd.NoPMUDevs].NoPMUs = -1;
                            cd.PMUDevs[cd.NoPMUDevs].CommType = ReadString(xr, kePMUDevice, kacommType);
                            connStr = ReadString(xr, kePMUDevice, kaipAddress);
                            // below is new version parsing
                            if (!IPAddress.TryParse(cd.PMUDevs[cd.NoPMUDevs].getIPAddress(connStr), out cd.PMUDevs[cd.NoPMUDevs].IPAddr))
                                MessageBox.Show("ERROR: cannot parse IP Address from " + connStr, "Error in XMLConfigHandler.Read");
                            cd.PMUDevs[cd.NoPMUDevs].IPPort = cd.PMUDevs[cd.NoPMUDevs].getPort(connStr);
                            ReadString(xr, kePMUDevice, kaipAddress);
                            cd.PMUDevs[cd.NoPMUDevs].PMUDevID = ReadInt16(xr, kePMUDevice, kapmuDeviceID);
                            cd.PMUDevs[cd.NoPMUDevs].RepRate = ReadInt16(xr, kePMUDevice, karepRate);
                            cd.PMUDevs[cd.NoPMUDevs].Timeout = ReadInt16(xr, kePMUDevice, katimeout);
                            cd.PMUDevs[cd.NoPMUDevs].UDPPort = ReadUInt16(xr, kePMUDevice, kaudpPort);
                            cd.PMUDevs[cd.NoPMUDevs].name = ReadString(xr, kePMUDevice, kaname);
                            break;
                        // PMUs
                        case kePMU:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.PMUDevs[cd.NoPMUDevs].NoPMUs++;
                            PMUDev = cd.NoPMUDevs;
                            PMU = cd.PMUDevs[cd.NoPMUDevs].NoPMUs;
                            cd.PMUDevs[PMUDev].PMUs[PMU].NoRef = -1;
                            cd.PMUDevs[PMUDev].PMUs[PMU].PMUID = ReadInt16(xr, kePMU, kapmuID);
                            cd.PMUDevs[PMUDev].PMUs[PMU].name = ReadString(xr, kePMU, kaname);
                            break;
                        // Measurement Objects
                        case keRefMObject:
                            cd.PMUDevs[PMUDev].PMUs[PMU].NoRef++;
                            RefMObject = cd.PMUDevs[PMUDev].PMUs[PMU].NoRef;
                            cd.PMUDevs[PMUDev].PMUs[PMU].Ref[RefMObject].Index = ReadInt16(xr, keRefMObject, kaindex);
                            cd.PMUDevs[PMUDev].PMUs[PMU].Ref[RefMObject].RefID = ReadUInt32(xr, keRefMObject, karefID);
                            break;
                        #endregion

                        #region Common
                        // Common
                        // (nothing to read)
                        // UIApplication
                        case keUIApplication:
                            cd.CommonV20Deprecated.UIApplication.GEConfigFile = ReadString(xr, keUIApplication, kageConfigFile);
                            break;

                        #endregion

                        #region Archive
                        // Archive
                        case keArchive:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.CommonV20Deprecated.Archive.NoOfMapRows = -1;
                            cd.CommonV20Deprecated.Archive.IsActive = ReadBoolean(xr, keArchive, kaisActive);
                            cd.CommonV20Deprecated.Archive.PartDurationInMin = ReadInt16(xr, keArchive, kapartDurationInMin);
                            cd.CommonV20Deprecated.Archive.PartsInRingBuffer = ReadInt16(xr, keArchive, kapartsInRingBuffer);
                            cd.CommonV20Deprecated.Archive.BufferExtendsPerPart = ReadInt16(xr, keArchive, kabufferExtentsPerPart);
                            cd.CommonV20Deprecated.Archive.PathToCSV = ReadString(xr, keArchive, kapathToCSV);
                            cd.CommonV20Deprecated.Archive.BufferExtendsEvents = ReadUInt32(xr, keArchive, kabufferExtendsEvents);
                            break;
                        case keCache:
                            cd.CommonV20Deprecated.Archive.NoOfMapRows++;
                            cd.CommonV20Deprecated.Archive.CacheParameterTable[cd.CommonV20Deprecated.Archive.NoOfMapRows].RepRate = ReadInt16(xr, keCache, karepRate);
                            cd.CommonV20Deprecated.Archive.CacheParameterTable[cd.CommonV20Deprecated.Archive.NoOfMapRows].Duration = ReadInt16(xr, keCache, kaduration);
                            break;
                        #endregion

                        #region Protocol
                        // Protocol
                        case keProtocol:
                            cd.CommonV20Deprecated.Protocol.NoOfThreads = ReadInt16(xr, keProtocol, kanoOfThreads);
                            cd.CommonV20Deprecated.Protocol.ChatterBlockingDuration = ReadInt16(xr, keProtocol, kachatterBlockingDuration);
                            cd.CommonV20Deprecated.Protocol.RcvErrToleranceCount = ReadInt16(xr, keProtocol, karcvErrToleranceCount);
                            cd.CommonV20Deprecated.Protocol.RecoveryDelay = ReadInt16(xr, keProtocol, karecoveryDelay);
                            cd.CommonV20Deprecated.Protocol.TimeSyncActive = ReadBoolean(xr, keProtocol, katimeSyncActive);
                            break;
                        #endregion
                        #region PDP
                        // PDP
                        case kePDP:
                            cd.CommonV20Deprecated.PDP.IPAddress = ReadString(xr, kePDP, kaipAddress);
                            cd.CommonV20Deprecated.PDP.Port = ReadUInt16(xr, kePDP, kaport);
                            // Version 2.10 uses the retentionPeriod spelling, which is the one the
                            // deprecated Common branch of Write emits.
                            cd.CommonV20Deprecated.PDP.RetentionPeriod = ReadInt16(xr, kePDP, karetentionPeriod);
                            cd.CommonV20Deprecated.PDP.RetentionPeriodArchiveMax = ReadInt16(xr, kePDP, karetentionPeriodArchiveMax);
                            cd.CommonV20Deprecated.PDP.Timeout = ReadInt16(xr, kePDP, katimeout);
                            cd.CommonV20Deprecated.PDP.NoDataCycleTimeInMs = ReadInt16(xr, kePDP, kanoDataCycleTimeInMs);
                            break;
                        #endregion

                        #region Events
                        // Transition
                        case keTransition:
                            cd.Evnts.TransitionAppearing = ReadString(xr, keTransition, kaappearing);
                            cd.Evnts.TransitionDisappearing = ReadString(xr, keTransition, kadisappearing);
                            break;
                        // IncidentKeys
                        case keIncidentKey:
                            cd.Evnts.NoIncidenceKeys++;
                            cd.Evnts.Incidence[cd.Evnts.NoIncidenceKeys].Key = ReadString(xr, keIncidentKey, kakey);
                            cd.Evnts.Incidence[cd.Evnts.NoIncidenceKeys].ElementType = ReadString(xr, keIncidentKey, kaelementType);
                            cd.Evnts.Incidence[cd.Evnts.NoIncidenceKeys].Text = ReadString(xr, keIncidentKey, katext);
                            cd.Evnts.Incidence[cd.Evnts.NoIncidenceKeys].Addition = ReadString(xr, keIncidentKey, kaaddition);
                            break;
                        #endregion
                        #region Functions
                        // Functions
                        case keFunctions:
                            MyContext = Context.Functions;
                            break;
                        case keFunction:
                            switch (MyContext)
                            {
                                case Context.Calculation:
                                    // End tags have no attributes. This check therefore also keeps
                                    // the Function end tag, which follows the operands, from
                                    // overwriting the factor and function id with zeros.
                                    if (xr.HasAttributes == false)
                                        break;
                                    // Function referenced by Calculations
                                    cd.Calculations[cd.NoCalculations].Factor = ReadDouble(xr, keFunction, kafactor);
                                    cd.Calculations[cd.NoCalculations].RefFunctionID = ReadInt16(xr, keFunction, karefFunctionID);
                                    break;
                                case Context.Functions:
                                    cd.NoFunctions++;
                                    cd.Functions[cd.NoFunctions].FunctionID = ReadInt16(xr, keFunction, kafunctionID);
                                    cd.Functions[cd.NoFunctions].Description = ReadString(xr, keFunction, kadescription);
                                    cd.Functions[cd.NoFunctions].Formula = ReadString(xr, keFunction, kaformula);
                                    cd.Functions[cd.NoFunctions].OutType = ToType(ReadString(xr, keFunction, kaoutType));
                                    cd.Functions[cd.NoFunctions].RefUnitTypeID = ReadInt16(xr, keFunction, karefUnitTypeID);
                                    cd.Functions[cd.NoFunctions].InputCount = ReadUInt16(xr, keFunction, kainputCount);
                                    cd.Functions[cd.NoFunctions].InType[0] = ToType(ReadString(xr, keFunction, kain1Type));
                                    cd.Functions[cd.NoFunctions].InType[1] = ToType(ReadString(xr, keFunction, kain2Type));
                                    cd.Functions[cd.NoFunctions].InType[2] = ToType(ReadString(xr, keFunction, kain3Type));
                                    cd.Functions[cd.NoFunctions].InType[3] = ToType(ReadString(xr, keFunction, kain4Type));
                                    cd.Functions[cd.NoFunctions].InType[4] = ToType(ReadString(xr, keFunction, kain5Type));
                                    cd.Functions[cd.NoFunctions].InType[5] = ToType(ReadString(xr, keFunction, kain6Type));
                                    // Version 2.10 allows a seventh input type, which version 2.00
                                    // reads do not set.
                                    cd.Functions[cd.NoFunctions].InType[6] = ToType(ReadString(xr, keFunction, kain7Type));
                                    break;
                            }
                            break;
                        #endregion
                        #region PDCServer
                        // PDCServer
                        case kePDCServers:
                            // From version 2.10 on, PDCServers carries the group name and internal
                            // id. ReadV200 has no case for this element.
                            if (xr.NodeType != XmlNodeType.Element)
                                break;

                            // Version 2.10 stores the name and internal id of the PDC server group
                            // on the PDCServers element itself.
                            cd.PDCServers_name = ReadString(xr, kePDCServers, kaname);
                            // The group id is read as Int16 here, while each server's internal id
                            // below is read as UInt16.
                            cd.internalPDCServerID = ReadInt16(xr, kePDCServers, kainternalpdcServerID);
                            break;
                        case kePDCServer:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;

                            MyContext = Context.PDCServer;

                            string addrStr = "";

                            cd.NoPDCServers++;
                            cd.PDCServers[cd.NoPDCServers].CommType = ReadString(xr, kePDCServer, kacommType);
                            // The remote port is read only for udp. The comparison is against the
                            // enum member's name, so the file must use exactly that spelling.
                            if (cd.PDCServers[cd.NoPDCServers].CommType == Siguard.Engineer.Common.Interfaces.PMUDev.eCommTypes.udp.ToString())
                            {
                                cd.PDCServers[cd.NoPDCServers].remotePort = ReadUInt16(xr, kePDCServer, karemotePort);
                            }
                            cd.PDCServers[cd.NoPDCServers].localPort = ReadUInt16(xr, kePDCServer, kalocalPort);
                            addrStr = ReadString(xr, kePDCServer, kalocalAddr);
                            // below is new version parsing
                            if (!IPAddress.TryParse(addrStr, out cd.PDCServers[cd.NoPDCServers].localAddr))
                                MessageBox.Show("ERROR: cannot parse IP Address from " + addrStr, "Error in XMLConfigHandler.Read");
                              
                            addrStr = ReadString(xr, kePDCServer, karemoteAddr);
                            // below is new version parsing
                            if (!IPAddress.TryParse(addrStr, out cd.PDCServers[cd.NoPDCServers].remoteAddr))
                                MessageBox.Show("ERROR: cannot parse IP Address from " + addrStr, "Error in XMLConfigHandler.Read");

                            cd.PDCServers[cd.NoPDCServers].RepRate = ReadInt16(xr, kePDCServer, karepRate);
                            cd.PDCServers[cd.NoPDCServers].PDCServerName = ReadString(xr, kePDCServer, kapdcServerName);
                            cd.PDCServers[cd.NoPDCServers].internalPDCServerID = ReadUInt16(xr, kePDCServer, kainternalpdcServerID);
                            cd.PDCServers[cd.NoPDCServers].name = ReadString(xr, kePDCServer, kaname);
                            cd.PDCServers[cd.NoPDCServers].PDCServerID = ReadUInt16(xr, kePDCServer, kapdcServerID);
                            break;

                        case kePMUServer:
                            if (xr.NodeType != XmlNodeType.Element)
                            {
                                break;
                            }
                            // a PMUServer child-element could also be found directly under KEY PDP_CONFIG
                            // in that case the MyContext would just be set to PMUServer while the above 
                            // switch-statement would never hit PDCServer
                            if (!(MyContext == Context.PMUServer || MyContext == Context.PDCServer))
                            {
                                break;
                            }

                            MyContext = Context.PMUServer;

                            int myCurPMUServer = cd.PDCServers[cd.NoPDCServers].NoPMUServers += 1;
                            cd.PDCServers[cd.NoPDCServers].PMUServers[myCurPMUServer].PMUServerID = ReadUInt16(xr, kePMUServer, kapmuServerID);
                            cd.PDCServers[cd.NoPDCServers].PMUServers[myCurPMUServer].stationName = ReadString(xr, kePMUServer, kastationName);
                            cd.PDCServers[cd.NoPDCServers].PMUServers[myCurPMUServer].fnom = ReadUInt32(xr, kePMUServer, kafnom);
                            break;
                        #endregion
                        #region PMUServerMeasurements - definitions after fnom
                        // V2 conform
                        case kePhasor:
                        case keAnalog:
                        case keFreq:
                        case keDFreq:
                        case keDigital:
                        // Other and Unknown also appear in files written by Write, which uses them
                        // for channel types that have no group element of their own.
                        case keOther:
                        case keUnknown:
                            if (xr.NodeType != XmlNodeType.Element)
                            {
                                break;
                            }

                            // While the context is PMUServer, each
                            // Phasor/Analog/Freq/DFreq/Digital element is a channel of the latest
                            // PMU server. The early break below keeps it from also being counted
                            // as a measurement.
                            if (MyContext == Context.PMUServer)
                            {
                                // this is a pmuserver channel
                                string myName = xr.Name;

                                int myCurrentPMUserver = cd.PDCServers[cd.NoPDCServers].NoPMUServers;
                                int myCurrentMC = cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].NoMeasurementChannels += 1;

                                // freq and dfreq do not have a name value in config file
                                if ((myName != keFreq)&&(myName != keDFreq))
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ChannelName = ReadString(xr, myName, kaChannelName);

                                cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].refID = ReadUInt32(xr, myName, karefID);

                                cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].Type = myName;
                                switch (myName)
                                {
                                    case keDigital:
                                        cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].channelType = ChannelType.DigitalStatus;
                                        break;
                                    case keFreq:
                                        cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].channelType = ChannelType.Frequency;
                                        break;
                                    case keDFreq:
                                        cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].channelType = ChannelType.Df_dt;
                                        break;
                                    case keUnknown:
                                        // Unknown channels carry no type attribute. The element
                                        // name alone sets the channel type.
                                        cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].channelType = ChannelType.Unknown;
                                        break;
                                    case keAnalog:
                                    case kePhasor:
                                    case keOther:
                                    {
                                        string myBasicOrRmsOrLow = ReadString(xr, myName, katype);
                                        if (!String.IsNullOrEmpty(myBasicOrRmsOrLow))
                                        {
                                            // As in ReadV200, an unknown type string throws here
                                            // and aborts the read.
                                            cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].channelType = (ChannelType)Enum.Parse(typeof(ChannelType), myBasicOrRmsOrLow);
                                        }
                                        break;
                                    }
                                }
                                // fillup the substitution values
                                if (!String.IsNullOrEmpty(xr.GetAttribute(kaValueSubstAngle)))
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstAngle = ReadDouble(xr, myName, kaValueSubstAngle);
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstAngleIsUsed = true;
                                }
                                else
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstAngleIsUsed = false;
                                }
                                // fillup the substitution values
                                if (!String.IsNullOrEmpty(xr.GetAttribute(kaValueSubstMagn)))
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstMagn = ReadDouble(xr, myName, kaValueSubstMagn);
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstMagnIsUsed = true;
                                }
                                else
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstMagnIsUsed = false;
                                }
                                // fillup the substitution values
                                if (!String.IsNullOrEmpty(xr.GetAttribute(kaValueSubst)))
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubst = ReadDouble(xr, myName, kaValueSubst);
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstIsUsed = true;
                                }
                                else
                                {
                                    cd.PDCServers[cd.NoPDCServers].PMUServers[myCurrentPMUserver].PMUServerMCs[myCurrentMC].ValueSubstIsUsed = false;
                                }

                                break;
                            }
                            #endregion
                            
                            #region Measurements
                            MyContext = Context.Measurement;
                            parent = "";
                            cd.NoMeasurements++;
                            switch (xr.Name)
                            {
                                case kePhasor:
                                    cd.Measurements[cd.NoMeasurements].Type = Measurement.MTypes.Phasor;
                                    parent = kePhasor;
                                    break;
                                case keAnalog:
                                    cd.Measurements[cd.NoMeasurements].Type = Measurement.MTypes.Analog;
                                    parent = keAnalog;
                                    break;
                                case keDigital:
                                    cd.Measurements[cd.NoMeasurements].Type = Measurement.MTypes.Digital;
                                    parent = keDigital;
                                    break;
                            }
                            cd.Measurements[cd.NoMeasurements].Archive = ReadBoolean(xr, parent, kaarchive);
                            cd.Measurements[cd.NoMeasurements].ID = ReadUInt32(xr, parent, kaid);
                            cd.Measurements[cd.NoMeasurements].Name = ReadString(xr, parent, kaname);
                            // Unlike version 2.00, digital measurements here read refUnitTypeID
                            // from the file and do not get a fixed id.
                            cd.Measurements[cd.NoMeasurements].RefUnitTypeId = ReadInt16(xr, parent, karefUnitTypeID);
                            cd.Measurements[cd.NoMeasurements].UnitMultiplier = ReadInt16(xr, parent, kaunitMultiplier);
                            break;
                        #endregion
                        #region common limit and nominal value reading
                        case keLimits:
                            if (Context.Measurement == MyContext)
                                cd.Measurements[cd.NoMeasurements].hasLimit = true;
                            if (Context.Calculation == MyContext)
                                cd.Calculations[cd.NoCalculations].hasLimit = true;
                            if (Context.ApplicationResults == MyContext)
                                cd.ApplicationResults[cd.NoApplicationResults].hasLimit = true;
                            break;
                        case keHigh3:
                        case keHigh2:
                        case keHigh1:
                        case keLow1:
                        case keLow2:
                        case keLow3:
                            string myElemName = xr.Name;

                            limAct = ReadBoolean(xr, myElemName, kaisActive);
                            limVal = ReadDouble(xr, myElemName, kavalue);

                            StoreLimitSet(cd, MyContext, myElemName, limAct, limVal, job);
                            break;

                        case keNominal:
                            switch (MyContext)
                            {
                                case Context.Measurement:
                                    cd.Measurements[cd.NoMeasurements].hasNominal = true;
                                    cd.Measurements[cd.NoMeasurements].Nominal.isActive = ReadBoolean(xr, keNominal, kaisActive);
                                    cd.Measurements[cd.NoMeasurements].Nominal.Value = ReadDouble(xr, keNominal, kavalue);
                                    break;
                                case Context.Calculation:
                                    cd.Calculations[cd.NoCalculations].hasNominal = true;
                                    cd.Calculations[cd.NoCalculations].Nominal.isActive = ReadBoolean(xr, keNominal, kaisActive);
                                    cd.Calculations[cd.NoCalculations].Nominal.Value = ReadDouble(xr, keNominal, kavalue);
                                    break;
                                case Context.ApplicationResults:
                                    cd.ApplicationResults[cd.NoApplicationResults].hasNominal = true;
                                    cd.ApplicationResults[cd.NoApplicationResults].Nominal.isActive = ReadBoolean(xr, keNominal, kaisActive);
                                    cd.ApplicationResults[cd.NoApplicationResults].Nominal.Value = ReadDouble(xr, keNominal, kavalue);
                                    break;
                            }
                            break;
                        #endregion
                        #region Calculation
                        case keCalculatedPhasor:
                        case keCalculatedAnalog:
                        case keCalculatedDigital:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            parent = xr.Name;

                            // An id of 0, and also a missing id, marks the PSS. This matches the
                            // CalculatedAnalog that Write emits first for the PSS.
                            uint ID = ReadUInt32(xr, xr.Name, kaid);

                            // Calculations and PSS both have element keCalculatedPhasor 
                            // use the id of calculation or PSS to identify
                            if (ID == 0)
                            {
                                MyContext = Context.PSS;
                            }
                            else
                            {
                                MyContext = Context.Calculation;
                                cd.NoCalculations++;
                                cd.Calculations[cd.NoCalculations].NoRefIDs = -1;
                            }

                            switch (parent)
                            {
                                case keCalculatedPhasor:
                                    parent = keCalculatedPhasor;
                                    if (MyContext==Context.Calculation)
                                        cd.Calculations[cd.NoCalculations].Type = Calculation.CTypes.Phasor;
                                    break;
                                case keCalculatedAnalog:
                                    parent = keCalculatedAnalog;
                                    if (MyContext==Context.Calculation)
                                    cd.Calculations[cd.NoCalculations].Type = Calculation.CTypes.Analog;
                                    break;
                                case keCalculatedDigital:
                                    parent = keCalculatedDigital;
                                    if (MyContext==Context.Calculation)
                                    cd.Calculations[cd.NoCalculations].Type = Calculation.CTypes.Digital;
                                    break;
                            }
                            switch (MyContext)
                            {
                                case Context.PSS:
                                    cd.PSS.ID = ID;
                                    cd.PSS.Archive = ReadBoolean(xr, parent, kaarchive);
                                    cd.PSS.Name = ReadString(xr, parent, kaname);
                                    cd.PSS.RefUnitTypeID = ReadUInt32(xr, parent, karefUnitTypeID);
                                    break;
                                case Context.Calculation:
                                    cd.Calculations[cd.NoCalculations].Archive = ReadBoolean(xr, parent, kaarchive);
                                    cd.Calculations[cd.NoCalculations].ID = ID;
                                    cd.Calculations[cd.NoCalculations].Name = ReadString(xr, parent, kaname);
                                    cd.Calculations[cd.NoCalculations].RefUnitTypeId = ReadInt16(xr, parent, karefUnitTypeID);
                                    cd.Calculations[cd.NoCalculations].UnitMultiplier = ReadInt16(xr, parent, kaunitMultiplier);
                                    break;
                            }
                            break;
                        // Function referenced by Calculations
                        // has been handled above
                        // Operand referenced by Calculations
                        // Phasor
                        case kePhasorConstant:
                            // Constant operands fill the slot that the enclosing Operand element
                            // opened, after its NoRefIDs increment. Under the PSS they are
                            // ignored.
                            switch (MyContext)
                            {
                                case Context.PSS:
                                    break;
                                case Context.Calculation:
                                    // The constant's attributes are looked up by name, so their
                                    // order in the file does not matter.
                                    double mag = ReadDouble(xr, kePhasorConstant, kamagnitudeConstant);
                                    double ang = ReadDouble(xr, kePhasorConstant, kaangleConstant);
                                    // The Operand constructor is given the angle first and then
                                    // the magnitude, which is the reverse of the order the
                                    // attributes are read in.
                                    cd.Calculations[cd.NoCalculations].Operands[cd.Calculations[cd.NoCalculations].NoRefIDs] = new Operand(ang, mag);
                                    break;
                            }
                            break;
                        case keDigitalConstant:
                            switch (MyContext)
                            {
                                case Context.PSS:
                                    break;
                                case Context.Calculation:
                                    bool digVal = ReadBoolean(xr, keDigitalConstant, kadigitalConstant);
                                    cd.Calculations[cd.NoCalculations].Operands[cd.Calculations[cd.NoCalculations].NoRefIDs] = new Operand(digVal);
                                    break;
                            }
                            break;
                        case keAnalogConstant:
                            switch (MyContext)
                            {
                                case Context.PSS:
                                    break;
                                case Context.Calculation:
                                    double anaVal = ReadDouble(xr, keAnalogConstant, kaanalogConstant);
                                    // The OperandType passed in marks the operand as an analog
                                    // constant. Write checks that type to choose the
                                    // AnalogConstant element when the project is saved.
                                    cd.Calculations[cd.NoCalculations].Operands[cd.Calculations[cd.NoCalculations].NoRefIDs] = new Operand(anaVal, Operand.OperandType.eANALOGCONSTANT);
                                    break;
                            }
                            break;
                        // Fills the operand slot that the enclosing Operand element opened. For
                        // the PSS it overwrites the factor and refID at the current NoOperands,
                        // which the Operand case has just incremented.
                        case keMeasurementValue:
                            try
                            {
                                switch (MyContext)
                                {
                                    case Context.Calculation:
                                        ReadUInt32(xr, keMeasurementValue, karefID);
                                        cd.Calculations[cd.NoCalculations].Operands[cd.Calculations[cd.NoCalculations].NoRefIDs] = (Operand)ReadUInt32(xr, keMeasurementValue, karefID);
                                        break;
                                    case Context.PSS:
                                        // For the PSS, the MeasurementValue element carries the
                                        // factor and the refID. Write nests it inside each
                                        // Operand.
                                        double factor = ReadDouble(xr, keMeasurementValue, kafactor);
                                        UInt32 myrefId = ReadUInt32(xr, keMeasurementValue, karefID);
                                        cd.PSS.Factor[cd.PSS.NoOperands] = factor;
                                        cd.PSS.RefID[cd.PSS.NoOperands] = myrefId;
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure is reported with the current operand count to help
                                // locate the faulty entry, then rethrown so that the whole read is
                                // aborted.
                                ErrorInfoHandler.Show(ex.Message + ex.StackTrace + cd.Calculations[cd.NoCalculations].NoRefIDs.ToString(m_Ci), "ERROR ");
                                throw;
                            }
                            break;
                        case keOperand:
                            // The end tag of Operand has the same name as the start tag. It must
                            // not advance the operand counter a second time.
                            if (xr.NodeType == XmlNodeType.EndElement)
                                break;

                            try
                            {
                            switch (MyContext)
                            {
                                case Context.Calculation:
                                    // In files written by Write, the Operand element has no refID
                                    // attribute. The slot first holds the conversion of 0 and is
                                    // then overwritten by the child element that follows.
                                    cd.Calculations[cd.NoCalculations].NoRefIDs++;
                                        UInt32 myCalID = ReadUInt32(xr, keOperand, karefID);
                                        cd.Calculations[cd.NoCalculations].Operands[cd.Calculations[cd.NoCalculations].NoRefIDs] = (Operand)myCalID;
                                    break;
                                case Context.PSS:
                                    cd.PSS.NoOperands++;
                                    // A factor or refID missing on the Operand element itself
                                    // reads as 0. The MeasurementValue child then puts the real
                                    // values at the same NoOperands index.
                                    double myfactor = ReadDouble(xr, keOperand, kafactor);
                                    UInt32 psstId = ReadUInt32(xr, keOperand, karefID);
                                    cd.PSS.Factor[cd.PSS.NoOperands] = myfactor;
                                    cd.PSS.RefID[cd.PSS.NoOperands] = psstId;
                                    break;
                            }
                            }
                            catch (Exception ex)
                            {
                                // The report is shown and the exception rethrown, as in the
                                // MeasurementValue case.
                                ErrorInfoHandler.Show(ex.Message + ex.StackTrace + cd.Calculations[cd.NoCalculations].NoRefIDs.ToString(m_Ci), "ERROR ");
                                throw;
                            }
                            break;
                        #endregion
                        #region PSS
                            // PSS
                        case kePowerSystemState:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            MyContext = Context.PSS;
                            cd.PSS.ID = ReadUInt32(xr, kePowerSystemState, karefID);
                            cd.PSS.Limit = ReadDouble(xr, kePowerSystemState, kalimit);
                            break;
                        case keFactor1:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.PSS.Factor1 = ReadDouble(xr, keFactor1, kavalue);
                            break;
                        case keFactor2:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.PSS.Factor2 = ReadDouble(xr, keFactor2, kavalue);
                            break;
                        case keFactor3:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.PSS.Factor3 = ReadDouble(xr, keFactor3, kavalue);
                            break;
                        #endregion
                            
                        #region Nose Curves
                            // nose Curves
                        case keNoseCurve1PMU:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.NoNoseCurves++;
                            cd.NCs[cd.NoNoseCurves].Type = NoseCurve.NCType.OnePMU;
                            cd.NCs[cd.NoNoseCurves].ID = ReadUInt32(xr, keNoseCurve1PMU, kaid);
                            cd.NCs[cd.NoNoseCurves].Name = ReadString(xr, keNoseCurve1PMU, kaname);
                            cd.NCs[cd.NoNoseCurves].Umax = ReadDouble(xr, keNoseCurve1PMU, kamaxV);
                            cd.NCs[cd.NoNoseCurves].Pmax = ReadDouble(xr, keNoseCurve1PMU, kamaxP);
                            break;
                        case keNoseCurve2PMU:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            cd.NoNoseCurves++;
                            cd.NCs[cd.NoNoseCurves].Type = NoseCurve.NCType.TwoPMU;
                            cd.NCs[cd.NoNoseCurves].ID = ReadUInt32(xr, keNoseCurve2PMU, kaid);
                            cd.NCs[cd.NoNoseCurves].Name = ReadString(xr, keNoseCurve2PMU, kaname);
                            cd.NCs[cd.NoNoseCurves].Umax = ReadDouble(xr, keNoseCurve2PMU, kamaxV);
                            cd.NCs[cd.NoNoseCurves].Pmax = ReadDouble(xr, keNoseCurve2PMU, kamaxP);
                            break;
                            // Currents Voltages
                        case keCurrentIN:
                            cd.NCs[cd.NoNoseCurves].CIRefID = ReadUInt32(xr, keCurrentIN, karefID);
                            break;
                        case keCurrentOUT:
                            cd.NCs[cd.NoNoseCurves].CORefID = ReadUInt32(xr, keCurrentOUT, karefID);
                            break;
                        case keVoltageIN:
                            cd.NCs[cd.NoNoseCurves].VIRefID = ReadUInt32(xr, keVoltageIN, karefID);
                            break;
                        case keVoltageOUT:
                            cd.NCs[cd.NoNoseCurves].VORefID = ReadUInt32(xr, keVoltageOUT, karefID);
                            break;
                        case keLine:
                            cd.NCs[cd.NoNoseCurves].Line.ROhm = ReadDouble(xr, keLine, karOhm);
                            cd.NCs[cd.NoNoseCurves].Line.XOhm = ReadDouble(xr, keLine, kaxOhm);
                            cd.NCs[cd.NoNoseCurves].Line.BMicroSiemens = ReadDouble(xr, keLine, kabMicroSiemens);
                            cd.NCs[cd.NoNoseCurves].Line.GMicroSiemens = ReadDouble(xr, keLine, kagMicroSiemens);
                            break;
                        #endregion

                        #region Application Results
                            // Application Results
                        case keApplicationPhasor:
                        case keApplicationAnalog:
                        case keApplicationDigital:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            parent = xr.Name;
                            MyContext = Context.ApplicationResults;
                            cd.NoApplicationResults++;
                            switch (parent)
                            {
                                case keApplicationPhasor:
                                    parent = keApplicationPhasor;
                                    cd.ApplicationResults[cd.NoApplicationResults].AType = ApplicationResult.ATypes.Phasor;
                                    break;
                                case keApplicationAnalog:
                                    parent = keApplicationAnalog;
                                    cd.ApplicationResults[cd.NoApplicationResults].AType = ApplicationResult.ATypes.Analog;
                                    break;
                                case keApplicationDigital:
                                    parent = keApplicationDigital;
                                    cd.ApplicationResults[cd.NoApplicationResults].AType = ApplicationResult.ATypes.Digital;
                                    break;
                            }
                            cd.ApplicationResults[cd.NoApplicationResults].Archive = ReadBoolean(xr, parent, kaarchive);
                            cd.ApplicationResults[cd.NoApplicationResults].ID = ReadUInt32(xr, parent, kaid);
                            cd.ApplicationResults[cd.NoApplicationResults].Name = ReadString(xr, parent, kaname);
                            cd.ApplicationResults[cd.NoApplicationResults].RefUnitTypeId = ReadInt16(xr, parent, karefUnitTypeID);
                            cd.ApplicationResults[cd.NoApplicationResults].UnitMultiplier = ReadInt16(xr, parent, kaunitMultiplier);
                            break;
                        #endregion

                        #region ISD
                            // ISD
                        case keISDs:
                            MyContext = Context.ISD;
                            if (xr.HasAttributes == false)
                                break;
                            cd.ISDsName = ReadString(xr, keISDs, kaname);
                            cd.ISDsID = ReadInt16(xr, keISDs, kaisdID);
                            break;
                        case keISD:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            MyContext = Context.ISD;
                            cd.NoISDs++;
                            cd.ISDs[cd.NoISDs].Name = ReadString(xr, keISD, kaname);
                            cd.ISDs[cd.NoISDs].ID = ReadInt16(xr, keISD, kaisdID);
                            cd.ISDs[cd.NoISDs].IsActive = ReadBoolean(xr, keISD, kaisActive);
                            cd.ISDs[cd.NoISDs].Timeout = ReadDouble(xr, keISD, katimeout);
                            break;
                        // Sites
                        case keSite:
                            cd.ISDs[cd.NoISDs].NoSites++;
                            int mySite = cd.ISDs[cd.NoISDs].NoSites;
                            cd.ISDs[cd.NoISDs].Site[mySite].SiteID = ReadUInt32(xr, keSite, kasiteID);
                            cd.ISDs[cd.NoISDs].Site[mySite].IsActive = ReadBoolean(xr, keSite, kaisActive);
                            break;
                        // Jobs
                        case keJob:
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            switch (MyContext)
                            {
                                case Context.PSR:
                                    break;
                                case Context.ISD:
                                    cd.ISDs[cd.NoISDs].NoJobs++;
                                    job = cd.ISDs[cd.NoISDs].NoJobs;
                                    string tyx=ReadString(xr, keJob,katype);
                                    switch (tyx)
                                    {
                                        case kvStatic:
                                            cd.ISDs[cd.NoISDs].Job[job].Type = ISD.EType.Static;
                                            break;
                                        case kvDynamic:
                                            cd.ISDs[cd.NoISDs].Job[job].Type = ISD.EType.Dynamic;
                                            break;
                                        default:
                                            ErrorInfoHandler.Show("Found illegal ISD job type " + tyx, "XMLConfigHandler.ReadV210");
                                            break;
                                    }
                                    cd.ISDs[cd.NoISDs].Job[job].IsActive = ReadBoolean(xr, keJob, kaisActive);
                                    break;
                            }
                            break;
                        // Inputs
                        case keInput:
                            switch (MyContext)
                            {
                                case Context.PSR:
                                    break;
                                case Context.ISD:
                                    cd.ISDs[cd.NoISDs].Job[job].NoInputs += 1;
                                    int input = cd.ISDs[cd.NoISDs].Job[job].NoInputs;
                                    cd.ISDs[cd.NoISDs].Job[job].Input[input].RefSiteID = ReadUInt32(xr, keInput, karefSiteID);
                                    cd.ISDs[cd.NoISDs].Job[job].Input[input].RefID = ReadUInt32(xr, keInput, karefID);
                                    break;
                            }
                            break;
                        // Filter
                        case keFilter:
                            cd.ISDs[cd.NoISDs].Job[job].FilterTimeConstant = ReadDouble(xr, keFilter, katimeConstant);
                            break;
                        #endregion

                        #region PSR
                            // PSR
                        case kePSRs:
                            // In version 2.10 the PSR data is loaded by PSR_HELPER from the file
                            // path, not from this reader.
                            if (xr.NodeType != XmlNodeType.Element)
                                break;
                            MyContext = Context.PSR;
                            break;

                        // PSModes and Outputs are not used in V2

                            // InputI and Voltages
                        case keInput1:
                        case keInput2:
                            if ((xr.NodeType != XmlNodeType.Element) || (Context.PSR != MyContext))
                                break;
                            break;
                            // PSMode
                        case kePSMode:
                            // Unlike in ReadV200, PSMode is not even filtered by node type here,
                            // since nothing is read from it.
                            break;
                        #endregion

                        default:
                            break;
                    } // end switch xr.name
                } // end while
                
            }
            catch (Exception ex)
            {
                // Failures are reported and rethrown, as in ReadV200.
                ErrorInfoHandler.Show("Exception! " + ex.ToString(), "XMLConfigHandler.ReadV200");
                throw;
            }
            // The reader is closed before the helpers are created, because the helpers read the
            // project file again through its path.
            xr.Close();
            cd.UpdateMeasurementCrossReferences();

            #region ICCP
            // These helpers load the ICCP, PSR, statistics, OPC and common sections themselves,
            // using the file path.
            cd.iccp_helper = new ICCP_HELPER(cd, XmlConfigPath);
            #endregion

            #region PSR
            // The PSR helper is created whether or not a PSRs element was seen. The PSRs case
            // above only switches the context.
            cd.psr_helper = new PSR_HELPER(cd, XmlConfigPath);
            #endregion

            #region Statistics
            cd.statistics_helper = new STATISTICS_HELPER(cd, XmlConfigPath);
            #endregion
            #region OPC_SERVER
            cd.opc_helper = new OPC_HELPER(cd, XmlConfigPath);
            #endregion
            #region COMMON
            // commonV21_helper is replaced by an instance built from the path, whereas the version
            // 2.00 branch of Read builds it from the template.
            cd.commonV21_helper = new COMMON_HELPER(cd, XmlConfigPath);
            #endregion

            return cd;
        } // end ReadV210


        /// <summary>
        /// This function writes the configuration data to an XML config data file (project file).
        /// The project file is always written in version 2.10.
        /// </summary>
        /// <param name="cd">the global ConfigData reference</param>
        /// <param name="XmlConfigPath">the file path for the xml config data file</param>
        /// <returns>bool indicating whether the write operation has been successful</returns>
        public bool Write(IConfigData cd, string XmlConfigPath)
        {
            try
            {
                // ifp and m_Ci are the same invariant culture. Both are used for the numbers
                // below, so '.' is always the decimal separator.
                System.Globalization.CultureInfo ifp = System.Globalization.CultureInfo.InvariantCulture;
                // The assembly version and the local save time go into a header comment. They are
                // not read back.
                string s_version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                DateTime dtOut = System.DateTime.Now;

                // create a writer
                try
                {
                    // Only XmlException is caught here. Other errors from creating the file fall
                    // into the outer catch and are rethrown.
                    xw = XmlWriter.Create(XmlConfigPath, xws);
                }
                catch (XmlException xmlex)
                {
                    ErrorInfoHandler.Show("XMLConfigHandler: Unable to create XML Writer instance for file " + XmlConfigPath + Environment.NewLine
                        + "XmlException description: " + xmlex.ToString(), "Error");
                    // false is returned without throwing. At this point nothing has been written
                    // into the file.
                    return false;
                }

                // WriteStartDocument(false) writes standalone="no" into the XML declaration, with
                // the UTF-8 encoding set in the constructor.
                xw.WriteStartDocument(false);
                string comment = "Created by SIGUARD-PDP Engineer Version ";
                // The save time is formatted with the invariant culture, so the text of the header
                // comment does not depend on the Windows locale.
                comment += s_version + " at " + dtOut.ToString(ifp);
                xw.WriteComment(comment);

                // The root element stays open until the end of the method. Every section below is
                // written as its child, in the order of the code.
                xw.WriteStartElement(kePDPCONFIG);
                // The schema location attribute points at the schema file name, so tools can
                // validate the project file relative to its own folder.
                xw.WriteAttributeString("xmlns", "xsi", "http://www.w3.org/2000/xmlns/", "http://www.w3.org/2001/XMLSchema-instance");
                xw.WriteAttributeString("xsi", "noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance", cSchemaFileName);

                xw.WriteAttributeString(kaproductName, productName);
                // ProjectName is written as given. WriteAttributeString escapes characters such as
                // & and quotes, so any text round-trips.
                xw.WriteAttributeString(kaProjectName, cd.ProjectName);

                // the file is always saved in version 2.10
                xw.WriteAttributeString(kaversion, versionV210);

                #region PMU primary

                // PMUDEVs
                if (cd.NoPMUDevs >= 0)
                {
                    // The whole PMUDevices block is left out when NoPMUDevs is -1.
                    xw.WriteStartElement(kePMUDevices);
                    // The loops run from 0 up to and including the counter, because the counters
                    // hold last indexes, not counts. A counter of 2 writes three devices.
                    for (short i = 0; i <= cd.NoPMUDevs; i++)
                    {
                        string connStr = "";
                        xw.WriteStartElement(kePMUDevice);
                        xw.WriteAttributeString(kacommType, cd.PMUDevs[i].CommType);
                        // The address and port are written back as one combined string, which is
                        // the form the readers split apart.
                        connStr = cd.PMUDevs[i].setIPAddrPort(cd.PMUDevs[i].IPAddr.ToString(), cd.PMUDevs[i].IPPort);
                        xw.WriteAttributeString(kaipAddress, connStr);
                        xw.WriteAttributeString(kapmuDeviceID, cd.PMUDevs[i].PMUDevID.ToString(ifp));
                        xw.WriteAttributeString(karepRate, cd.PMUDevs[i].RepRate.ToString(ifp));
                        xw.WriteAttributeString(katimeout, cd.PMUDevs[i].Timeout.ToString(ifp));
                        xw.WriteAttributeString(kaudpPort, cd.PMUDevs[i].UDPPort.ToString(ifp));
                        xw.WriteAttributeString(kaname, cd.PMUDevs[i].name);
                        for (short k = 0; k <= cd.PMUDevs[i].NoPMUs; k++)
                        {
                            xw.WriteStartElement(kePMU);
                            xw.WriteAttributeString(kapmuID, cd.PMUDevs[i].PMUs[k].PMUID.ToString(ifp));
                            xw.WriteAttributeString(kaname, cd.PMUDevs[i].PMUs[k].name);
                            for (short j = 0; j <= cd.PMUDevs[i].PMUs[k].NoRef; j++)
                            {
                                xw.WriteStartElement(keRefMObject);
                                xw.WriteAttributeString(kaindex, cd.PMUDevs[i].PMUs[k].Ref[j].Index.ToString(ifp));
                                xw.WriteAttributeString(karefID, cd.PMUDevs[i].PMUs[k].Ref[j].RefID.ToString(ifp));
                                xw.WriteEndElement();
                            }
                            xw.WriteEndElement();
                        }
                        // Statistics
                        if (cd.statistics_helper.checkStatisticsBlock(i, cd.PMUDevs[i].name, false, cd) == false)
                        {
                            cd.statistics_helper.checkStatisticsBlock(i, cd.PMUDevs[i].name, true, cd);
                        }
                        // The block is tested again after the call with true above. The Statistic
                        // element is written only when this second test succeeds. Otherwise an
                        // error is shown, and the device element is closed without it.
                        if (cd.statistics_helper.checkStatisticsBlock(i, cd.PMUDevs[i].name, false, cd) == true)
                        {
                            xw.WriteStartElement(keStatistic);
                            xw.WriteAttributeString(karepRate, cd.statistics_helper.getStatisticsBlockRepRate(i, cd));
                            // One reference is written for each statistics type that the device
                            // actually has.
                            foreach (PDP_CONFIG.tRefTypeStatistics rts in Enum.GetValues(typeof(PDP_CONFIG.tRefTypeStatistics)))
                            {
                                // Enum.GetValues returns the values in ascending numeric order, so
                                // the RefSObject elements follow that order, and the statistics
                                // helper decides which of them exist for this device.
                                if (cd.statistics_helper.checkStatisticsObject(i, rts, cd))
                                {
                                    xw.WriteStartElement(keRefSObject);
                                    xw.WriteAttributeString(karefID, cd.statistics_helper.getStatisticsBlockrefID(i, rts, cd));
                                    xw.WriteAttributeString(karefTypeEnum, rts.ToString());
                                    xw.WriteEndElement();
                                }
                            }
                            // the statistics counter is not incremented: all statistics signals are kept separately
                            xw.WriteEndElement();
                        }
                        else
                        {
                            // The device element is still closed below, so a missing statistics
                            // block only costs the Statistic element and does not end the write.
                            ErrorInfoHandler.Show("  Error. No Statistics information available for " + cd.PMUDevs[i].PMUDevID.ToString(m_Ci), " Error ");
                        }
                        // end of Statistics
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                }
                #endregion
                #region Common

                // When a converted common section exists, it is serialized by its helper.
                // Otherwise the deprecated layout is written.
                if (cd.commonV21 != null) // this watches the template-CommonV20-conversion-is-not-yet-done case
                {
                    // The helper writes into the open writer at this point, between PMUDevices and
                    // Events, so its place in the file follows from this call order.
                    cd.common_helper.serialize(xw, cd, null);
                }
                else
                {

                    xw.WriteStartElement(keCommon);

                    // UIApplication
                    xw.WriteStartElement(keUIApplication);
                    xw.WriteAttributeString(kainstantChartsCycleTimeInMs, cd.CommonV20Deprecated.UIApplication.instantChartsCycleTimeInMs.ToString(ifp));
                    xw.WriteEndElement();


                    // PDP
                    xw.WriteStartElement(kePDP);
                    xw.WriteAttributeString(kaipAddress, cd.CommonV20Deprecated.PDP.IPAddress);
                    xw.WriteAttributeString(kaport, cd.CommonV20Deprecated.PDP.Port.ToString(ifp));
                    // The deprecated branch writes the retentionPeriod spelling, so a file saved
                    // here is read back by ReadV210 with the same attribute names.
                    xw.WriteAttributeString(karetentionPeriod, cd.CommonV20Deprecated.PDP.RetentionPeriod.ToString(ifp));
                    xw.WriteAttributeString(karetentionPeriodArchiveMax, cd.CommonV20Deprecated.PDP.RetentionPeriodArchiveMax.ToString(ifp));
                    xw.WriteAttributeString(katimeout, cd.CommonV20Deprecated.PDP.Timeout.ToString(ifp));
                    xw.WriteAttributeString(kanoDataCycleTimeInMs, cd.CommonV20Deprecated.PDP.NoDataCycleTimeInMs.ToString(ifp));
                    xw.WriteEndElement();


                    // Protocol
                    xw.WriteStartElement(keProtocol);
                    xw.WriteAttributeString(kanoOfThreads, cd.CommonV20Deprecated.Protocol.NoOfThreads.ToString(ifp));
                    xw.WriteAttributeString(kachatterBlockingDuration, cd.CommonV20Deprecated.Protocol.ChatterBlockingDuration.ToString(ifp));
                    xw.WriteAttributeString(karcvErrToleranceCount, cd.CommonV20Deprecated.Protocol.RcvErrToleranceCount.ToString(ifp));
                    xw.WriteAttributeString(karecoveryDelay, cd.CommonV20Deprecated.Protocol.RecoveryDelay.ToString(ifp));
                    xw.WriteAttributeString(katimeSyncActive, HandleBoolean(cd.CommonV20Deprecated.Protocol.TimeSyncActive));
                    xw.WriteEndElement();

                    // Archive

                    xw.WriteStartElement(keArchive);
                    // write the element isActive to the output file
                    xw.WriteAttributeString(kaisActive, HandleBoolean(cd.CommonV20Deprecated.Archive.IsActive));
                    // The ring and permanent buffer paths are written here, but no version reader
                    // reads them. On load they come from the ini file.
                    xw.WriteAttributeString(kapathToRingBuffer, cd.CommonV20Deprecated.Archive.PathToRingBuffer);
                    xw.WriteAttributeString(kapathToPermanentBuffer, cd.CommonV20Deprecated.Archive.PathToPermanentBuffer);
                    xw.WriteAttributeString(kapartDurationInMin, cd.CommonV20Deprecated.Archive.PartDurationInMin.ToString(ifp));
                    xw.WriteAttributeString(kapartsInRingBuffer, cd.CommonV20Deprecated.Archive.PartsInRingBuffer.ToString(ifp));
                    xw.WriteAttributeString(kabufferExtentsPerPart, cd.CommonV20Deprecated.Archive.BufferExtendsPerPart.ToString(ifp));
                    xw.WriteAttributeString(kapathToCSV, cd.CommonV20Deprecated.Archive.PathToCSV);
                    xw.WriteAttributeString(kabufferExtendsEvents, cd.CommonV20Deprecated.Archive.BufferExtendsEvents.ToString(ifp));
                    // The cache table is written only when at least one row exists, that is when
                    // NoOfMapRows is 0 or more.
                    if (cd.CommonV20Deprecated.Archive.NoOfMapRows >= 0)
                    {
                        xw.WriteStartElement(keCacheParameterTable);
                        for (short i = 0; i <= cd.CommonV20Deprecated.Archive.NoOfMapRows; i++)
                        {
                            xw.WriteStartElement(keCache);
                            xw.WriteAttributeString(karepRate, cd.CommonV20Deprecated.Archive.CacheParameterTable[i].RepRate.ToString(ifp));
                            xw.WriteAttributeString(kaduration, cd.CommonV20Deprecated.Archive.CacheParameterTable[i].Duration.ToString(ifp));
                            xw.WriteEndElement();
                        }
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();


                    // This closes the Common element opened above. UIApplication, PDP, Protocol
                    // and Archive have each been closed already.
                    xw.WriteEndElement();
                }
                #endregion
                #region Event
                // The template-based sections (events, unit types, functions) are written by their
                // helpers when they are present. Otherwise they fall back to the fields read from
                // older files.
                if (cd.template_events != null) // this watches the template-event-conversion-is-not-yet-done case
                {
                    cd.template_events_helper.serialize(xw, cd, null);
                }
                else
                {
                    xw.WriteStartElement(keEvents);
                    // Transition
                    xw.WriteStartElement(keTransition);
                    xw.WriteAttributeString(kaappearing, cd.Evnts.TransitionAppearing);
                    xw.WriteAttributeString(kadisappearing, cd.Evnts.TransitionDisappearing);
                    xw.WriteEndElement();
                    // IncidentKeys
                    xw.WriteStartElement(keIncidentKeys);
                    // The IncidentKeys wrapper is written even when there are no keys. With
                    // NoIncidenceKeys at -1 the loop writes nothing and the wrapper stays empty.
                    for (short i = 0; i <= cd.Evnts.NoIncidenceKeys; i++)
                    {
                        xw.WriteStartElement(keIncidentKey);
                        xw.WriteAttributeString(kakey, cd.Evnts.Incidence[i].Key);
                        xw.WriteAttributeString(katext, cd.Evnts.Incidence[i].Text);
                        xw.WriteAttributeString(kaelementType, cd.Evnts.Incidence[i].ElementType);
                        xw.WriteAttributeString(kaaddition, cd.Evnts.Incidence[i].Addition);
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                    xw.WriteEndElement();
                }
                #endregion
                #region UnitTypesList
                if (cd.template_unittypes != null) // this watches the template-unit_types-conversion-is-not-yet-done case
                {
                    cd.template_unittypes_helper.serialize(xw, cd, null);
                }
                else
                {

                    xw.WriteStartElement(keUnitTypes);
                    for (short i = 0; i <= cd.NoUnitTypes; i++)
                    {
                        xw.WriteStartElement(keUnitType);
                        xw.WriteAttributeString(kaname, UnitTypes.Name[i]);
                        xw.WriteAttributeString(kaunit, UnitTypes.Unit[i]);
                        xw.WriteAttributeString(kaunitTypeID, UnitTypes.UnitTypeId[i].ToString(ifp));
                        xw.WriteEndElement();
                    }
                    // NoUnitTypes is a last index, so values below 13 mean fewer than 14 entries.
                    // In that case the four fixed unit types 10 to 13 are appended after the
                    // stored ones.
                    if (cd.NoUnitTypes < 13)
                    {
                        // For example, with NoUnitTypes at 9, ten stored entries are written and
                        // then ids 10 to 13. At 13 or more, nothing is appended.
                        xw.WriteStartElement(keUnitType);
                        xw.WriteAttributeString(kaname, "Deprecated");
                        xw.WriteAttributeString(kaunit, " ");
                        xw.WriteAttributeString(kaunitTypeID, "10");
                        xw.WriteEndElement();
                        xw.WriteStartElement(keUnitType);
                        xw.WriteAttributeString(kaname, "Time");
                        xw.WriteAttributeString(kaunit, "s");
                        xw.WriteAttributeString(kaunitTypeID, "11");
                        xw.WriteEndElement();
                        xw.WriteStartElement(keUnitType);
                        xw.WriteAttributeString(kaname, "Impedance");
                        xw.WriteAttributeString(kaunit, "Ohm");
                        xw.WriteAttributeString(kaunitTypeID, "12");
                        xw.WriteEndElement();
                        xw.WriteStartElement(keUnitType);
                        xw.WriteAttributeString(kaname, "Admittance");
                        xw.WriteAttributeString(kaunit, "S");
                        xw.WriteAttributeString(kaunitTypeID, "13");
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                }
                #endregion

                #region Functions
                if (cd.template_functions != null) // this watches the template-function-conversion-is-not-yet-done case
                {
                    cd.template_functions_helper.serialize(xw, cd, null);
                }
                else
                {
                    xw.WriteStartElement(keFunctions);
                    for (short i = 0; i <= cd.NoFunctions; i++)
                    {
                        xw.WriteStartElement(keFunction);
                        xw.WriteAttributeString(kafunctionID, cd.Functions[i].FunctionID.ToString(ifp));
                        xw.WriteAttributeString(kadescription, cd.Functions[i].Description);
                        xw.WriteAttributeString(kaformula, cd.Functions[i].Formula);
                        xw.WriteAttributeString(kaoutType, cd.Functions[i].OutType.ToString());
                        xw.WriteAttributeString(karefUnitTypeID, cd.Functions[i].RefUnitTypeID.ToString(ifp));
                        xw.WriteAttributeString(kainputCount, cd.Functions[i].InputCount.ToString(ifp));
                        // Only as many input type attributes as InputCount are written, up to a
                        // maximum of seven.
                        ushort c = cd.Functions[i].InputCount;
                        // For example, an InputCount of 2 writes in1Type and in2Type only. A count
                        // above 7 still stops at in7Type, and a count of 0 writes none.
                        if (c > 0)
                            xw.WriteAttributeString(kain1Type, cd.Functions[i].InType[0].ToString());
                        if (c > 1)
                            xw.WriteAttributeString(kain2Type, cd.Functions[i].InType[1].ToString());
                        if (c > 2)
                            xw.WriteAttributeString(kain3Type, cd.Functions[i].InType[2].ToString());
                        if (c > 3)
                            xw.WriteAttributeString(kain4Type, cd.Functions[i].InType[3].ToString());
                        if (c > 4)
                            xw.WriteAttributeString(kain5Type, cd.Functions[i].InType[4].ToString());
                        if (c > 5)
                            xw.WriteAttributeString(kain6Type, cd.Functions[i].InType[5].ToString());
                        if (c > 6)
                            xw.WriteAttributeString(kain7Type, cd.Functions[i].InType[6].ToString());
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                }
                #endregion

                // Measurements
                if (cd.NoMeasurements >= 0)
                {
                    // The context selects which collection WriteLimitSet reads from.
                    MyContext = Context.Measurement;
                    xw.WriteStartElement(keMeasurements);
                    string myName = "";
                    for (short m = 0; m <= cd.NoMeasurements; m++)
                    {
                        // If the type matches none of the three cases, myName keeps the previous
                        // measurement's element name, or the empty string for the first
                        // measurement.
                        switch (cd.Measurements[m].Type)
                        {
                            case Measurement.MTypes.Phasor:
                                myName = kePhasor;
                                break;
                            case Measurement.MTypes.Analog:
                                myName = keAnalog;
                                break;
                            case Measurement.MTypes.Digital:
                                myName = keDigital;
                                break;
                        }
                        xw.WriteStartElement(myName);

                        xw.WriteAttributeString(kaarchive, HandleBoolean(cd.Measurements[m].Archive));
                        xw.WriteAttributeString(kaid, cd.Measurements[m].ID.ToString(ifp));
                        xw.WriteAttributeString(kaname, cd.Measurements[m].Name);
                        xw.WriteAttributeString(karefUnitTypeID, cd.Measurements[m].RefUnitTypeId.ToString(ifp));
                        xw.WriteAttributeString(kaunitMultiplier, HandleNullValue(cd.Measurements[m].UnitMultiplier));

                        if (cd.Measurements[m].hasLimit)
                        {
                            xw.WriteStartElement(keLimits);
                            // The slot numbers passed here, 5 down to 0, match GetLimitPosition,
                            // so High3 is always written first and Low3 last.
                            WriteLimitSet(xw, cd, MyContext, keHigh3, m, 5);
                            WriteLimitSet(xw, cd, MyContext, keHigh2, m, 4);
                            WriteLimitSet(xw, cd, MyContext, keHigh1, m, 3);
                            WriteLimitSet(xw, cd, MyContext, keLow1, m, 2);
                            WriteLimitSet(xw, cd, MyContext, keLow2, m, 1);
                            WriteLimitSet(xw, cd, MyContext, keLow3, m, 0);
                            xw.WriteEndElement();
                        }

                        // UpdateHasNominal decides whether a Nominal element is written for
                        // measurements. Calculations and application results use their stored
                        // hasNominal flag.
                        if (cd.Measurements[m].UpdateHasNominal())
                        {
                            xw.WriteStartElement(keNominal);
                            xw.WriteAttributeString(kaisActive, HandleBoolean(cd.Measurements[m].Nominal.isActive));
                            xw.WriteAttributeString(kavalue, cd.Measurements[m].Nominal.Value.ToString(ifp));
                            xw.WriteEndElement();
                        }
                        xw.WriteEndElement();   // for Measurement[m].Type
                    }
                    xw.WriteEndElement();
                }

                #region Calculated Objects including PSS
                // Calculated Objects
                MyContext = Context.Calculation;
                // The PSS is always written first as a CalculatedAnalog with unit multiplier 0.
                // Its id must stay 0 so that the readers recognise it as the PSS again.
                xw.WriteStartElement(keCalculatedObjects);

                xw.WriteStartElement(keCalculatedAnalog);
                xw.WriteAttributeString(kaarchive, HandleBoolean(cd.PSS.Archive));
                xw.WriteAttributeString(kaid, cd.PSS.ID.ToString(ifp));
                xw.WriteAttributeString(kaname, cd.PSS.Name);
                xw.WriteAttributeString(karefUnitTypeID, cd.PSS.RefUnitTypeID.ToString(ifp));
                // HandleNullValue(0) returns the empty string, so the PSS always has an empty
                // unitMultiplier attribute, which reads back as 0.
                xw.WriteAttributeString(kaunitMultiplier, HandleNullValue(0));
                xw.WriteStartElement(keFunction);
                // The function reference carries FunctionFactor and the fixed cPSSFunctionID. On
                // reload, the Function case handles only the Calculation and Functions contexts,
                // so neither value is read back while the context is PSS.
                xw.WriteAttributeString(kafactor, cd.PSS.FunctionFactor.ToString(ifp));
                xw.WriteAttributeString(karefFunctionID, cPSSFunctionID.ToString(ifp));
                // NoOperands is a last index, so a value of -1 writes no Operand elements, and the
                // Function element stays empty.
                for (int i = 0; i <= cd.PSS.NoOperands; i++)
                {
                    // Each PSS operand is nested as Operand then MeasurementValue, which is the
                    // layout the 2.10 reader expects for PSS operands.
                    xw.WriteStartElement(keOperand);
                    xw.WriteStartElement(keMeasurementValue);
                    xw.WriteAttributeString(kafactor, cd.PSS.Factor[i].ToString(ifp));
                    xw.WriteAttributeString(karefID, cd.PSS.RefID[i].ToString(ifp));
                    xw.WriteEndElement();
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
                // This closes the PSS CalculatedAnalog. CalculatedObjects stays open for the
                // normal calculations and is closed after them.
                xw.WriteEndElement();
                #endregion
                #region Normal Calculations
                if (cd.NoCalculations >= 0)
                {
                    string myName="";
                    for (short nc = 0; nc <= cd.NoCalculations; nc++)
                    {
                        switch (cd.Calculations[nc].Type)
                        {
                            case Calculation.CTypes.Phasor:
                                myName = keCalculatedPhasor;
                                break;
                            case Calculation.CTypes.Analog:
                            // A calculation without a formula yet is kept as an analog one.
                            case Calculation.CTypes.Undefined:
                                myName = keCalculatedAnalog;
                                break;
                            case Calculation.CTypes.Digital:
                                myName = keCalculatedDigital;
                                break;
                        }
                        xw.WriteStartElement(myName);
                        xw.WriteAttributeString(kaarchive, HandleBoolean(cd.Calculations[nc].Archive));
                        xw.WriteAttributeString(kaid, cd.Calculations[nc].ID.ToString(ifp));
                        xw.WriteAttributeString(kaname, cd.Calculations[nc].Name);
                        xw.WriteAttributeString(karefUnitTypeID, cd.Calculations[nc].RefUnitTypeId.ToString(ifp));
                        xw.WriteAttributeString(kaunitMultiplier, HandleNullValue(cd.Calculations[nc].UnitMultiplier));

                        if (cd.Calculations[nc].hasLimit)
                        {
                            xw.WriteStartElement(keLimits);
                            WriteLimitSet(xw, cd, MyContext, keHigh3, nc, 5);
                            WriteLimitSet(xw, cd, MyContext, keHigh2, nc, 4);
                            WriteLimitSet(xw, cd, MyContext, keHigh1, nc, 3);
                            WriteLimitSet(xw, cd, MyContext, keLow1, nc, 2);
                            WriteLimitSet(xw, cd, MyContext, keLow2, nc, 1);
                            WriteLimitSet(xw, cd, MyContext, keLow3, nc, 0);
                            xw.WriteEndElement();
                        }
                        if (cd.Calculations[nc].hasNominal)
                        {
                            xw.WriteStartElement(keNominal);
                            xw.WriteAttributeString(kaisActive, HandleBoolean(cd.Calculations[nc].Nominal.isActive));
                            xw.WriteAttributeString(kavalue, cd.Calculations[nc].Nominal.Value.ToString(ifp));
                            xw.WriteEndElement();
                        }


                        xw.WriteStartElement(keFunction);
                        xw.WriteAttributeString(kafactor, cd.Calculations[nc].Factor.ToString(ifp));
                        xw.WriteAttributeString(karefFunctionID, cd.Calculations[nc].RefFunctionID.ToString(ifp));
                        // Each operand becomes one Operand element with exactly one child, chosen
                        // by the operand's own type. An operand of any other type produces an
                        // empty Operand element.
                        for (short k = 0; k <= cd.Calculations[nc].NoRefIDs; k++)
                        {
                            xw.WriteStartElement(keOperand);
                            // Operator
                            switch (cd.Calculations[nc].Operands[k].GetType(cd.Calculations[nc].Operands[k]))
                            {
                                case Operand.OperandType.eDIGITALCONSTANT:
                                    xw.WriteStartElement(keDigitalConstant);
                                    // For digital and analog constants and for object references,
                                    // the value text comes from Operand.ToString with the
                                    // invariant culture.
                                    xw.WriteAttributeString(kadigitalConstant, cd.Calculations[nc].Operands[k].ToString(ifp));
                                    xw.WriteEndElement();
                                    break;
                                case Operand.OperandType.eANALOGCONSTANT:
                                    xw.WriteStartElement(keAnalogConstant);
                                    xw.WriteAttributeString(kaanalogConstant, cd.Calculations[nc].Operands[k].ToString(ifp));
                                    xw.WriteEndElement();
                                    break;
                                case Operand.OperandType.eCONSTANT:
                                    xw.WriteStartElement(kePhasorConstant);
                                    // A phasor constant is written as angle and magnitude
                                    // attributes. ReadV210 reads them by name and passes the angle
                                    // first to the Operand constructor.
                                    xw.WriteAttributeString(kaangleConstant, cd.Calculations[nc].Operands[k].GetAngle().ToString(ifp));
                                    xw.WriteAttributeString(kamagnitudeConstant, cd.Calculations[nc].Operands[k].GetMagnitude().ToString(ifp));
                                    xw.WriteEndElement();
                                    break;
                                case Operand.OperandType.eOBJECT:
                                    xw.WriteStartElement(keMeasurementValue);
                                    xw.WriteAttributeString(karefID, cd.Calculations[nc].Operands[k].ToString(ifp));
                                    xw.WriteEndElement();
                                    break;
                            }
                            xw.WriteEndElement();
                        }
                        xw.WriteEndElement();
                        xw.WriteEndElement();
                    }
                }
                // This closes CalculatedObjects. It is written even when there are no normal
                // calculations, because it always holds the PSS.
                xw.WriteEndElement();
                #endregion

                #region ApplicationResults
                // Application Results
                if (cd.NoApplicationResults >= 0)
                {
                    // For application results only the Nominal child is written. No Limits element
                    // is emitted here, even when hasLimit is set.
                    MyContext = Context.ApplicationResults;
                    xw.WriteStartElement(keApplicationResults);
                    for (short ap = 0; ap <= cd.NoApplicationResults; ap++)
                    {
                        string myName="";
                        switch (cd.ApplicationResults[ap].AType)
                        {
                            case ApplicationResult.ATypes.Phasor:
                                myName = keApplicationPhasor;
                                break;
                            case ApplicationResult.ATypes.Analog:
                                myName = keApplicationAnalog;
                                break;
                            case ApplicationResult.ATypes.Digital:
                                myName = keApplicationDigital;
                                break;
                        }
                        xw.WriteStartElement(myName);
                        xw.WriteAttributeString(kaarchive, HandleBoolean(cd.ApplicationResults[ap].Archive));
                        xw.WriteAttributeString(kaid, cd.ApplicationResults[ap].ID.ToString(ifp));
                        xw.WriteAttributeString(kaname, cd.ApplicationResults[ap].Name);
                        xw.WriteAttributeString(karefUnitTypeID, cd.ApplicationResults[ap].RefUnitTypeId.ToString(ifp));
                        xw.WriteAttributeString(kaunitMultiplier, HandleNullValue(cd.ApplicationResults[ap].UnitMultiplier));

                        if (cd.ApplicationResults[ap].hasNominal)
                        {
                            xw.WriteStartElement(keNominal);
                            xw.WriteAttributeString(kaisActive, HandleBoolean(cd.ApplicationResults[ap].Nominal.isActive));
                            xw.WriteAttributeString(kavalue, cd.ApplicationResults[ap].Nominal.Value.ToString(ifp));
                            xw.WriteEndElement();
                        }
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                }
                
                #endregion
                
                #region Statistics
                
                // Statistics are serialised only when the converted statistics data exists.
                if (cd.statistics != null)
                {
                    cd.statistics_helper.serialize(xw, cd, null);
                }

                #endregion

                #region PSS

                // PSS
                MyContext = Context.PSS;
                // The PowerSystemState element is written in addition to the calculated analog
                // above. It carries the limit and the three factors.
                xw.WriteStartElement(kePowerSystemState);
                xw.WriteAttributeString(karefID, cd.PSS.ID.ToString(ifp));
                xw.WriteAttributeString(kalimit, cd.PSS.Limit.ToString(ifp));
                xw.WriteStartElement(keFactor1);
                xw.WriteAttributeString(kavalue, cd.PSS.Factor1.ToString(ifp));
                xw.WriteEndElement();
                xw.WriteStartElement(keFactor2);
                xw.WriteAttributeString(kavalue, cd.PSS.Factor2.ToString(ifp));
                xw.WriteEndElement();
                xw.WriteStartElement(keFactor3);
                xw.WriteAttributeString(kavalue, cd.PSS.Factor3.ToString(ifp));
                xw.WriteEndElement();
                xw.WriteEndElement();
                #endregion

                // Nose Curves
                if (cd.NoNoseCurves >= 0)
                {
                    xw.WriteStartElement(keNoseCurves);

                    for (short i = 0; i <= cd.NoNoseCurves; i++)
                    {
                        string myName = "";
                        switch (cd.NCs[i].Type)
                        {
                            case NoseCurve.NCType.OnePMU:
                                myName = keNoseCurve1PMU;
                                break;
                            case NoseCurve.NCType.TwoPMU:
                                myName = keNoseCurve2PMU;
                                break;
                            default:
                                ErrorInfoHandler.Show("unknown nose curve type"+cd.NCs[i].Type.ToString(), "XMLConfigHandler.Write");
                                break;
                        }
                        // An unknown nose curve type is only reported. Writing then continues with
                        // the element name left empty.
                        xw.WriteStartElement(myName);
                        xw.WriteAttributeString(kaid, cd.NCs[i].ID.ToString(ifp));
                        // String.ToString with a format provider returns the string itself, so the
                        // culture has no effect on the name.
                        xw.WriteAttributeString(kaname, cd.NCs[i].Name.ToString(ifp));
                        xw.WriteAttributeString(kamaxP, cd.NCs[i].Pmax.ToString(ifp));
                        xw.WriteAttributeString(kamaxV, cd.NCs[i].Umax.ToString(ifp));
                        // VoltageIN and CurrentIN are written for both nose curve types. The
                        // remaining children depend on the type.
                        xw.WriteStartElement(keVoltageIN);
                        xw.WriteAttributeString(karefID, cd.NCs[i].VIRefID.ToString(ifp));
                        xw.WriteEndElement();
                        xw.WriteStartElement(keCurrentIN);
                        xw.WriteAttributeString(karefID, cd.NCs[i].CIRefID.ToString(ifp));
                        xw.WriteEndElement();
                        switch (cd.NCs[i].Type)
                        {
                            case NoseCurve.NCType.OnePMU:
                                xw.WriteStartElement(keLine);
                                xw.WriteAttributeString(karOhm, cd.NCs[i].Line.ROhm.ToString(ifp));
                                xw.WriteAttributeString(kaxOhm, cd.NCs[i].Line.XOhm.ToString(ifp));
                                xw.WriteAttributeString(kabMicroSiemens, cd.NCs[i].Line.BMicroSiemens.ToString(ifp));
                                xw.WriteAttributeString(kagMicroSiemens, cd.NCs[i].Line.GMicroSiemens.ToString(ifp));
                                xw.WriteEndElement();
                                break;
                            case NoseCurve.NCType.TwoPMU:
                                xw.WriteStartElement(keVoltageOUT);
                                xw.WriteAttributeString(karefID, cd.NCs[i].VORefID.ToString(ifp));
                                xw.WriteEndElement();
                                xw.WriteStartElement(keCurrentOUT);
                                xw.WriteAttributeString(karefID, cd.NCs[i].CORefID.ToString(ifp));
                                xw.WriteEndElement();
                                break;
                        }
                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                }
                #region ISD and PSR
                // ISD and PSR
                if ((cd.NoISDs>=0)||(cd.NoPSRs>=0) || (cd.psrs!=null))
                {
                    // The Applications wrapper is written when there are ISDs, a PSR count of 0 or
                    // more, or converted PSR data. With only NoPSRs set, the wrapper can be
                    // written empty.
                    xw.WriteStartElement(keApplications);
                    // ISD
                    if (cd.NoISDs >= 0)
                    {
                        xw.WriteStartElement(keISDs);
                        xw.WriteAttributeString(kaname, cd.ISDsName);
                        xw.WriteAttributeString(kaisdID, cd.ISDsID.ToString(ifp));

                        for (short isd = 0; isd <= cd.NoISDs; isd++)
                        {
                            xw.WriteStartElement(keISD);
                            xw.WriteAttributeString(kaname, cd.ISDs[isd].Name);
                            xw.WriteAttributeString(kaisdID, cd.ISDs[isd].ID.ToString(ifp));
                            xw.WriteAttributeString(kaisActive, HandleBoolean(cd.ISDs[isd].IsActive));
                            xw.WriteAttributeString(katimeout, cd.ISDs[isd].Timeout.ToString(ifp));

                            // The Sites and Jobs wrappers are written for every ISD, even when
                            // they are empty. An Inputs wrapper is written for every job.
                            xw.WriteStartElement(keSites);
                            for (short s = 0; s <= cd.ISDs[isd].NoSites; s++)
                            {
                                xw.WriteStartElement(keSite);
                                xw.WriteAttributeString(kasiteID, cd.ISDs[isd].Site[s].SiteID.ToString(ifp));
                                xw.WriteAttributeString(kaisActive, HandleBoolean(cd.ISDs[isd].Site[s].IsActive));
                                xw.WriteEndElement();
                            }
                            xw.WriteEndElement();


                            xw.WriteStartElement(keJobs);
                            for (short j = 0; j <= cd.ISDs[isd].NoJobs; j++)
                            {
                                xw.WriteStartElement(keJob);
                                xw.WriteAttributeString(katype, cd.ISDs[isd].Job[j].Type.ToString());
                                xw.WriteAttributeString(kaisActive, HandleBoolean(cd.ISDs[isd].Job[j].IsActive));

                                xw.WriteStartElement(keInputs);
                                for (short m = 0; m <= cd.ISDs[isd].Job[j].NoInputs; m++)
                                {
                                    xw.WriteStartElement(keInput);
                                    xw.WriteAttributeString(karefSiteID, cd.ISDs[isd].Job[j].Input[m].RefSiteID.ToString(ifp));
                                    xw.WriteAttributeString(karefID, cd.ISDs[isd].Job[j].Input[m].RefID.ToString(ifp));
                                    xw.WriteEndElement();
                                }
                                xw.WriteEndElement();
                                // Each job gets a Filter element with its time constant, whether
                                // or not a Filter was read.
                                xw.WriteStartElement(keFilter);
                                xw.WriteAttributeString(katimeConstant, cd.ISDs[isd].Job[j].FilterTimeConstant.ToString(ifp));
                                xw.WriteEndElement();

                                xw.WriteStartElement(keLimits);
                                // Static jobs write High2 from slot 1 and High1 from slot 0;
                                // dynamic jobs write only High1. These are the slots the ISD
                                // branch of GetLimitPosition uses.
                                switch (cd.ISDs[isd].Job[j].Type)
                                {
                                    case ISD.EType.Static:
                                        xw.WriteStartElement(keHigh2);
                                        xw.WriteAttributeString(kaisActive, HandleBoolean(cd.ISDs[isd].Job[j].Limits[1].IsActive));
                                        xw.WriteAttributeString(kavalue, cd.ISDs[isd].Job[j].Limits[1].Value.ToString(ifp));
                                        xw.WriteEndElement();
                                        xw.WriteStartElement(keHigh1);
                                        xw.WriteAttributeString(kaisActive, HandleBoolean(cd.ISDs[isd].Job[j].Limits[0].IsActive));
                                        xw.WriteAttributeString(kavalue, cd.ISDs[isd].Job[j].Limits[0].Value.ToString(ifp));
                                        xw.WriteEndElement();
                                        break;
                                    case ISD.EType.Dynamic:
                                        xw.WriteStartElement(keHigh1);
                                        xw.WriteAttributeString(kaisActive, HandleBoolean(cd.ISDs[isd].Job[j].Limits[0].IsActive));
                                        xw.WriteAttributeString(kavalue, cd.ISDs[isd].Job[j].Limits[0].Value.ToString(ifp));
                                        xw.WriteEndElement();
                                        break;
                                    default:
                                        // After the message for an unknown job type, an empty
                                        // Limits element is still written.
                                        ErrorInfoHandler.Show("Unknown type "+ cd.ISDs[isd].Job[j].Type.ToString(),"XMLConfigHandler.XMLWriter");
                                        break;
                                }
                                xw.WriteEndElement();
                                xw.WriteEndElement();
                            }
                            xw.WriteEndElement();
                            xw.WriteEndElement();
                        }
                        xw.WriteEndElement();
                    }
                    // PSR
                    if (cd.psrs != null)
                    {
                        cd.psr_helper.serialize(xw, cd, null);
                    }

                    xw.WriteEndElement();
                }
                #endregion
                #region PDCServers

                // PDC Server
                if (cd.NoPDCServers >= 0)
                {
                    xw.WriteStartElement(kePDCServers);
                    xw.WriteAttributeString(kaname, cd.PDCServers_name);
                    xw.WriteAttributeString(kainternalpdcServerID, cd.internalPDCServerID.ToString(m_Ci));
                    for (short j = 0; j <= cd.NoPDCServers; j++)
                    {
                        xw.WriteStartElement(kePDCServer);
                        xw.WriteAttributeString(kalocalPort, cd.PDCServers[j].localPort.ToString(ifp));
                        if (cd.PDCServers[j].CommType == Siguard.Engineer.Common.Interfaces.PMUDev.eCommTypes.udp.ToString())
                        {
                            xw.WriteAttributeString(karemotePort, cd.PDCServers[j].remotePort.ToString(ifp));
                        }
                        xw.WriteAttributeString(kalocalAddr, cd.PDCServers[j].localAddr.ToString());
                        xw.WriteAttributeString(kapdcServerID, cd.PDCServers[j].PDCServerID.ToString(ifp));
                        xw.WriteAttributeString(kaname, cd.PDCServers[j].name);
                        xw.WriteAttributeString(kapdcServerName, cd.PDCServers[j].PDCServerName);
                        xw.WriteAttributeString(kainternalpdcServerID, cd.PDCServers[j].internalPDCServerID.ToString(m_Ci));
                        // remoteAddr is written for every comm type, while remotePort is written
                        // only for udp. The readers apply the same rule.
                        xw.WriteAttributeString(karemoteAddr, cd.PDCServers[j].remoteAddr.ToString());
                        xw.WriteAttributeString(kacommType, cd.PDCServers[j].CommType);
                        xw.WriteAttributeString(karepRate, cd.PDCServers[j].RepRate.ToString(m_Ci));

                        // The same inclusive last-index rule applies here. A PDC server whose
                        // NoPMUServers is -1 writes no PMUServer elements.
                        for (short i = 0; i <= cd.PDCServers[j].NoPMUServers; i++)
                        {
                            xw.WriteStartElement(kePMUServer);
                            xw.WriteAttributeString(kastationName, cd.PDCServers[j].PMUServers[i].stationName);
                            xw.WriteAttributeString(kapmuServerID, cd.PDCServers[j].PMUServers[i].PMUServerID.ToString(ifp));
                            xw.WriteAttributeString(kafnom, cd.PDCServers[j].PMUServers[i].fnom.ToString(ifp));
                            for (short k = 0; k <= cd.PDCServers[j].PMUServers[i].NoMeasurementChannels; k++)
                            {
                                // The element name of a channel is derived from its channel type
                                // group. Frequency and Df_dt are written as Freq and DFreq, DigitalStatus
                                // as Digital, magnitude and angle types as Phasor, and the derived,
                                // sequence, RMS, basic and other types under their group names.
                                switch (cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].channelType)
                                {
                                    case ChannelType.Magnitude:
                                    case ChannelType.Angle:
                                    case ChannelType.AngleDerived:
                                        xw.WriteStartElement(ChannelGroup.Phasor.ToString());
                                        break;
                                    case ChannelType.MagnitudeDerived:
                                    case ChannelType.AnalogDerived:
                                    case ChannelType.UserDefinedMagnitudeDerived:
                                    case ChannelType.PositiveSequence:
                                    case ChannelType.RMS:
                                    case ChannelType.LowSequence:
                                        xw.WriteStartElement(ChannelGroup.Analog.ToString());
                                        break;
                                    case ChannelType.Other:
                                    case ChannelType.Basic:
                                        xw.WriteStartElement(ChannelGroup.Other.ToString());
                                        break;
                                    case ChannelType.Frequency:
                                        xw.WriteStartElement(ChannelGroup.Freq.ToString());
                                        break;
                                    case ChannelType.Df_dt:
                                        xw.WriteStartElement(ChannelGroup.DFreq.ToString());
                                        break;
                                    case ChannelType.DigitalStatus:
                                        xw.WriteStartElement(ChannelGroup.Digital.ToString());
                                        break;
                                    default:
                                        // The default branch names the element after
                                        // ChannelType.Unknown. ReadV210 maps that name back to
                                        // ChannelType.Unknown.
                                        xw.WriteStartElement(ChannelType.Unknown.ToString());
                                        break;
                                }
                                // write the reference ID of each PMU channel
                                xw.WriteAttributeString(karefID, cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].refID.ToString(ifp));
                                // Freq and DFreq channels are written without a name, which
                                // matches the reader skipping the name for those elements.
                                if ((cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].channelType != ChannelType.Df_dt) &&
                                    (cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].channelType != ChannelType.Frequency))
                                    xw.WriteAttributeString(kaChannelName, cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].ChannelName);

                                // The type attribute is written only for types that share a group
                                // element, so that the reader can recover the exact ChannelType
                                // from it.
                                switch (cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].channelType)
                                {
                                    case ChannelType.Magnitude:
                                    case ChannelType.Angle:
                                    case ChannelType.AngleDerived:
                                    case ChannelType.MagnitudeDerived:
                                    case ChannelType.AnalogDerived:
                                    case ChannelType.UserDefinedMagnitudeDerived:
                                    case ChannelType.PositiveSequence:
                                    case ChannelType.RMS:
                                    case ChannelType.LowSequence:
                                    case ChannelType.Other:
                                    case ChannelType.Basic:
                                        // The ChannelType member name is written exactly as
                                        // declared, which is the spelling Enum.Parse needs on
                                        // reload.
                                        xw.WriteAttributeString(katype, cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].channelType.ToString());
                                        break;
                                }

                                if (cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].ValueSubstAngleIsUsed)
                                    xw.WriteAttributeString(kaValueSubstAngle, cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].ValueSubstAngle.ToString(ifp));
                                if (cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].ValueSubstMagnIsUsed)
                                    xw.WriteAttributeString(kaValueSubstMagn, cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].ValueSubstMagn.ToString(ifp));
                                if (cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].ValueSubstIsUsed)
                                    xw.WriteAttributeString(kaValueSubst, cd.PDCServers[j].PMUServers[i].PMUServerMCs[k].ValueSubst.ToString(ifp));

                                xw.WriteEndElement();
                            }

                            xw.WriteEndElement();
                        }

                        xw.WriteEndElement();
                    }
                    xw.WriteEndElement();
                }
                #endregion

                #region ICCP Client Server
                // The ICCP section is written only when at least one ICCP server is configured.
                if (cd.iccp != null)
                {
                    if (cd.iccp.ICCPServer != null)
                    {
                        // Count<T>() is the LINQ extension on the ICCPServer collection. With zero
                        // servers, the ICCP helper is not called at all.
                        if (cd.iccp.ICCPServer.Count<PDP_CONFIG.PDP_CONFIGICCPServersICCPServer>() > 0)
                        {
                            // write the ICCP configuration following the XML schema definition
                            cd.iccp_helper.serialize(xw, cd, null);
                        }
                    }
                }
                #endregion
                // OPC data is serialised by its helper whenever it exists.
                if (cd.opc != null)
                {
                    cd.opc_helper.serialize(xw, cd, null);
                }

                // This closes PDP_CONFIG.
                xw.WriteEndElement();

                // WriteEndDocument closes any element that is still open before the document ends.
                xw.WriteEndDocument();
                xw.Flush();
                xw.Close();
            }
            catch (Exception ex)
            {
                if (xw != null)
                    xw.Close();
                ErrorInfoHandler.Show(" Severe Error in Write " + ex.Message + ex.StackTrace.ToString(), " XMLConfigHandler ");
                throw;
            }
            // false is returned only when the writer could not be created. All other failures
            // throw.
            return true;
        } // end Write

#region ___Validation____________________
        /// <summary>
        /// This function validates the XML document in the speicified path
        /// against the XmlSchema Definition File (XSD) in the specified path
        /// </summary>
        /// <param name="xmlPath">the path of the xml config data file (project file)</param>
        /// <param name="xsdPath">the path of the Xml Schema Definition File (*.xsd)</param>
        /// <returns>the list of validation infos, or null if the schema could not be processed</returns>
        public List<ValidationInfo> InfoValidate(string xmlPath, string xsdPath)
        {
            ValidationInfo vi = null;
            XmlReader r = null;
            try
            {
                // open the XSD file
                // open the document under validation
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // Validation problems are collected by the event handler instead of being thrown,
                // so the whole document is checked in one pass.
                readerSettings.ValidationType = ValidationType.Schema;

                // A null namespace makes the schema set use the target namespace declared in the
                // xsd itself. The schema is loaded here, so an unreadable or invalid xsd raises
                // XmlSchemaException before the document is opened.
                readerSettings.Schemas.Add(null, xsdPath);
                // A fresh list is created for each call. The handler appends to whatever list is
                // current.
                myInfos = new List<ValidationInfo>();
                readerSettings.ValidationEventHandler += new ValidationEventHandler(this.SchemaReadError);

                // The default validation flags do not include ProcessSchemaLocation, so the
                // noNamespaceSchemaLocation hint that Write puts in the file is not followed. Only
                // the xsd at xsdPath is used.
                r = XmlReader.Create(xmlPath, readerSettings);

                // while validating - catch errors
                while (r.Read())
                {
                }
                r.Close();
                vi = null;
                // An empty list means no findings. null is returned only when a schema exception
                // occurred.
                return myInfos;
            }
            catch (XmlSchemaException ex)
            {
                if (r != null)
                    r.Close();
                vi = new ValidationInfo(eValidationMsgType.eERROR, eValidationTopic.eXMLINPUT,
                    "Validation of " + xmlPath + " with Schema " + xsdPath + " causes exception by reading line "
                    + ex.LineNumber + " position " + ex.LinePosition + " : " + ex.Message, ex);
                // Schema exceptions, for example from an unreadable xsd, are shown to the user.
                // Other exceptions, such as a missing file, propagate to the caller.
                System.Windows.Forms.MessageBox.Show(vi.Message, "InfoValidate");
            }
            return null;

        }

        /// <summary>
        /// Eventhandler for schema validation errors occuring within XMLReader
        /// </summary>
        /// <param name="sender">The sender reference</param>
        /// <param name="e">The XML schema validation event</param>
        private void SchemaReadError(Object sender, ValidationEventArgs e)
        {
            // Error severity maps to eERROR; everything else, which means warnings, maps to
            // eWARNING.
            ValidationInfo vi = new ValidationInfo((e.Severity == XmlSeverityType.Error) ? eValidationMsgType.eERROR : eValidationMsgType.eWARNING,
                eValidationTopic.eXMLINPUT, e.Message, e.Exception);
            // myInfos is set by InfoValidate before this handler is attached, and each
            // InfoValidate call replaces it, so findings always go to the list of the current
            // call.
            myInfos.Add(vi);
        }

        /// <summary>
        /// This function validates the XML document in the speicified path
        /// against the XmlSchema Definition File (XSD) in the specified path
        /// </summary>
        /// <param name="xmlPath">the path of the xml config data file (project file)</param>
        /// <param name="xsdPath">the path of the Xml Schema Definition File (*.xsd)</param>
        /// <returns>bool indicating whether the validation has been successful</returns>
        public bool Validate(string xmlPath, string xsdPath)
        {
            // open the XSD file
            bool flag = false;
            XmlReader r = null;
            try
            {
                // open the document under validation
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.ValidationType = ValidationType.Schema;
                // No handler is attached here, so the first validation error throws and ends the
                // read.
                readerSettings.Schemas.Add(null, xsdPath);

                // The same default flags apply as in InfoValidate, so only the xsd at xsdPath is
                // used, not the schema location stored in the file.
                r = XmlReader.Create(xmlPath, readerSettings);

                // while validating - catch errors
                while (r.Read())
                {
                }
                // true is set only after the reader has reached the end without any exception.
                flag = true;
                r.Close();
            }
            catch
            {
                if (r != null)
                    r.Close();
                // Every exception ends up as false here, including a missing file or an invalid
                // schema, and the cause is not passed on.
                flag = false;

            }
            return flag;
        }
#endregion
#region ___Reader Helper Functions________
        /// <summary>
        /// A missing attribute yields the empty string, never null, so callers can compare or
        /// concatenate the result without a null check.
        /// </summary>
        private string ReadString(XmlReader xr, string Element, string Attribute)
        {
            string valueAsString = "";
            if (Move(xr, Element, Attribute) == true)
            {
                valueAsString = xr.ReadContentAsString();
            }
            return valueAsString;
        }
        /// <summary>
        /// Returns 0 when the attribute is missing or empty. An empty value never reaches the
        /// decimal parse, so it cannot throw a format error. The value is parsed as decimal and
        /// then cast, so a fraction is truncated toward zero: "12.7" becomes 12. An out-of-range
        /// value such as "70000" makes the cast throw OverflowException.
        /// </summary>
        private Int16 ReadInt16(XmlReader xr, string Element, string Attribute)
        {
            Int16 valueAsInt = 0;
            if (Move(xr, Element, Attribute) == true)
            {
                // protect from an empty string to be parsed
                if (xr.ReadContentAsString().Length != 0)
                    valueAsInt = (Int16)xr.ReadContentAsDecimal();
            }
            return valueAsInt;
        }
        /// <summary>
        /// Same contract as ReadInt16, but the target range is 0..65535. A negative value such as
        /// "-1" makes the decimal cast throw OverflowException.
        /// </summary>
        private UInt16 ReadUInt16(XmlReader xr, string Element, string Attribute)
        {
            UInt16 valueAsInt = 0;
            if (Move(xr, Element, Attribute) == true)
            {
                if (xr.ReadContentAsString().Length != 0)
                    valueAsInt = (UInt16)xr.ReadContentAsDecimal();
            }
            return valueAsInt;
        }
        /// <summary>
        /// Same contract as ReadInt16, but the target range is 0..4294967295. Ids read through here
        /// use 0 as "absent", which is also the value that marks the PSS among calculated objects.
        /// </summary>
        private UInt32 ReadUInt32(XmlReader xr, string Element, string Attribute)
        {
            UInt32 valueAsInt = 0;
            if (Move(xr, Element, Attribute) == true)
            {
                if (xr.ReadContentAsString().Length != 0)
                    valueAsInt = (UInt32)xr.ReadContentAsDecimal();
            }
            return valueAsInt;
        }
        /// <summary>
        /// Unlike the integer readers, there is no guard against an empty value here. A missing
        /// attribute gives 0.0, but an attribute that is present and empty throws a format
        /// exception from ReadContentAsDouble.
        /// </summary>
        private double ReadDouble(XmlReader xr, string Element, string Attribute)
        {
            double valueAsDouble = 0.0;
            if (Move(xr, Element, Attribute) == true)
            {
                valueAsDouble = (double)xr.ReadContentAsDouble();
            }
            return valueAsDouble;
        }
        /// <summary>
        /// A missing attribute reads as false. Only the XML boolean forms "true", "false", "1" and
        /// "0" are accepted; any other text throws.
        /// </summary>
        private Boolean ReadBoolean(XmlReader xr, string Element, string Attribute)
        {
            Boolean valueAsBool = false;
            if (Move(xr, Element, Attribute) == true)
            {
                valueAsBool = xr.ReadContentAsBoolean();
            }
            return valueAsBool;
        }
        /// <summary>
        /// Positions the reader on an attribute. If the reader is already on an element with the
        /// requested name, only the attribute is looked up. Otherwise the reader skips forward to
        /// the next element of that name, which consumes every node in between. A mismatched
        /// element name therefore advances the stream and can skip data that the main loop has not
        /// seen yet.
        /// </summary>
        private static Boolean Move(XmlReader xr, string Element, string Attribute)
        {
            Boolean retVal = false;
            // check first for the proper element
            xr.MoveToElement();
            // MoveToElement comes first so that a reader left on an attribute by an earlier helper
            // call reports the owning element's name here, not the attribute's name.
            if (xr.Name == Element)
            {
                // When the attribute is missing, MoveToAttribute leaves the reader on the element,
                // so the next helper call starts from the same element.
                if (xr.MoveToAttribute(Attribute))
                {
                    retVal = true;
                }
            }
            else
            {
                // ReadToFollowing returns false at end of input. In that case the reader stays at
                // the end, the caller gets its default value (0, "" or false) and the outer Read
                // loop finishes.
                if (xr.ReadToFollowing(Element))
                {
                    if (xr.MoveToAttribute(Attribute))
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

#endregion
#region ___Writer Helper ___________
        /// <summary>
        /// Writes one limit element from slot idx of item i. The caller passes the slot that
        /// matches the element name (High3=5 down to Low3=0), which mirrors GetLimitPosition so
        /// that a reload puts each value back in the same slot. In a context without limits, such
        /// as PSS, an empty element is written.
        /// </summary>
        private static void WriteLimitSet(XmlWriter xw, IConfigData cd, Context MyContext, string Element, Int16 i, Int16 idx)
        {
            System.Globalization.CultureInfo ifp = System.Globalization.CultureInfo.InvariantCulture;

            xw.WriteStartElement(Element);
            switch (MyContext)
            {
                case Context.Measurement:
                    xw.WriteAttributeString(kaisActive, HandleBoolean(cd.Measurements[i].Limit[idx].isActive));
                    xw.WriteAttributeString(kavalue, cd.Measurements[i].Limit[idx].Value.ToString(ifp));
                    break;
                case Context.Calculation:
                    xw.WriteAttributeString(kaisActive, HandleBoolean(cd.Calculations[i].Limit[idx].isActive));
                    xw.WriteAttributeString(kavalue, cd.Calculations[i].Limit[idx].Value.ToString(ifp));
                    break;
                case Context.ApplicationResults:
                    xw.WriteAttributeString(kaisActive, HandleBoolean(cd.ApplicationResults[i].Limit[idx].isActive));
                    xw.WriteAttributeString(kavalue, cd.ApplicationResults[i].Limit[idx].Value.ToString(ifp));
                    break;
            }
            xw.WriteEndElement();
        }
        /// <summary>
        /// Writes 0 as an empty attribute. ReadInt16 turns an empty attribute back into 0, so a
        /// unit multiplier of 0 survives a save and reload unchanged.
        /// </summary>
        private static string HandleNullValue(int value)
        {
            if (value == 0)
                return "";
            else
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Always emits lowercase "true" or "false", which are the XML schema boolean forms that
        /// ReadBoolean accepts. Boolean.ToString would produce "True" and "False" instead.
        /// </summary>
        private static string HandleBoolean(bool boo)
        {
            if (boo)
                return "true";
            else
                return "false";
        }
        /// <summary>
        /// Maps the type names used in function attributes to the enum. Any unknown or empty string
        /// falls back to eNULL without raising an error, so a misspelled type is silently lost on
        /// load.
        /// </summary>
        private static Func.EInOutType ToType(string tstr)
        {
            Func.EInOutType t = Func.EInOutType.NULL;
            switch (tstr)
            {
                case "NULL":
                    t = Func.EInOutType.NULL;
                    break;
                case kePhasor:
                    t = Func.EInOutType.Phasor;
                    break;
                // CPhasor, VPhasor and AnalogOrConstant are matched as literal strings, and the
                // others through the element name constants. The text must equal them exactly,
                // including case.
                case "CPhasor":
                    t = Func.EInOutType.CPhasor;
                    break;
                case "VPhasor":
                    t = Func.EInOutType.VPhasor;
                    break;
                case keAnalog:
                    t = Func.EInOutType.Analog;
                    break;
                case keDigital:
                    t = Func.EInOutType.Digital;
                    break;
                case "AnalogOrConstant":
                    t = Func.EInOutType.AnalogOrConstant;
                    break;
                case keAnalogConstant:
                    t = Func.EInOutType.AnalogConstant;
                    break;
            }
            return t;
        }
#endregion
#region ___ helper_func ___________
        /// <summary>
        /// Stores one limit for the item that was added most recently in the current context. The
        /// counters (NoMeasurements, NoCalculations, NoApplicationResults, NoISDs) must therefore
        /// already point at that item. In any other context, such as PSS or Functions, the limit is
        /// dropped.
        /// </summary>
        private static void StoreLimitSet(IConfigData cd, Context MyContext, string elemName, bool isAct, double value, int job)
        {
            // For contexts that GetLimitPosition does not handle, pos is 0. Those contexts also
            // match no case of the switch below, so nothing is stored.
            short pos = GetLimitPosition(MyContext, elemName);

            switch (MyContext)
            {
                case Context.Measurement:
                    // For example, a High1 element for the latest measurement gives pos 3, so
                    // Limit[3] receives the flag and the value.
                    cd.Measurements[cd.NoMeasurements].Limit[pos].isActive = isAct;
                    cd.Measurements[cd.NoMeasurements].Limit[pos].Value = value;
                    break;
                case Context.Calculation:
                    cd.Calculations[cd.NoCalculations].Limit[pos].isActive = isAct;
                    cd.Calculations[cd.NoCalculations].Limit[pos].Value = value;
                    break;
                case Context.ApplicationResults:
                    cd.ApplicationResults[cd.NoApplicationResults].Limit[pos].isActive = isAct;
                    cd.ApplicationResults[cd.NoApplicationResults].Limit[pos].Value = value;
                    break;
                // ISD jobs keep their own limit array. Every limit that appears in the file is
                // marked Used.
                case Context.ISD:
                    // job must be 0 or more here. Before the first Job element it is -1, and
                    // indexing with it would fail.
                    cd.ISDs[cd.NoISDs].Job[job].Limits[pos].Used = true;
                    // For dynamic jobs each stored limit is forced active, whatever the file says.
                    if (cd.ISDs[cd.NoISDs].Job[job].Type == ISD.EType.Dynamic)
                    {
                        // For example, a dynamic job's High1 with isActive false is still stored
                        // with IsActive true at slot 0.
                        cd.ISDs[cd.NoISDs].Job[job].Limits[pos].IsActive = true;
                    }
                    else
                    {
                        // For static jobs only position 0 (High1) takes its activity flag from the
                        // file. Position 1 (High2) is always stored as active.
                        cd.ISDs[cd.NoISDs].Job[job].Limits[pos].IsActive = pos > 0 ? true : isAct;
                    }
                    // For example, a static job whose High2 has isActive false is stored as active
                    // at slot 1, while a High1 with isActive false stays inactive at slot 0.
                    cd.ISDs[cd.NoISDs].Job[job].Limits[pos].Value = value;
                    break;
            }
        }

        /// <summary>
        /// Maps a limit element name to its array slot. For measurements, calculations and
        /// application results the slots run from Low3=0 up to High3=5. For ISD jobs only High1=0
        /// and High2=1 exist; every other name falls to 0 and would overwrite High1.
        /// </summary>
        private static short GetLimitPosition(Context MyContext, string elemName)
        {
            // pos starts at 0, so an unrecognised name, or any context other than the four listed,
            // resolves to slot 0.
            short pos = 0;
            switch (MyContext)
            {
                case Context.Measurement:
                case Context.Calculation:
                case Context.ApplicationResults:
                    if (elemName == keHigh3)
                        pos = 5;
                    if (elemName == keHigh2)
                        pos = 4;
                    if (elemName == keHigh1)
                        pos = 3;
                    if (elemName == keLow1)
                        pos = 2;
                    if (elemName == keLow2)
                        pos = 1;
                    if (elemName == keLow3)
                        pos = 0;
                    break;
                case Context.ISD:
                    if ( elemName == keHigh2)
                        pos = 1;
                    if ( elemName == keHigh1)
                        pos = 0;
                    break;
            }
            return pos;
        }

#endregion
    }   // XMLConfigHandler

}
