using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Reads the PDP configuration (PDP_Config.xml as the Engineer writes and activates it, named
    /// on the command line with -xml:) into the configuration model. A missing section gives empty
    /// lists and tables.
    /// </summary>
    public class ConfigurationService : IConfigurationService
    {
        #region Members

        private static readonly CultureInfo m_Ci = CultureInfo.InvariantCulture;

        /// <summary>
        /// The limit elements of a measurement and the limit types they stand for.
        /// </summary>
        private static readonly Dictionary<string, eLimitType> m_LimitTypes = new Dictionary<string, eLimitType>
        {
            { "High3", eLimitType.HIGH_3 }, { "High2", eLimitType.HIGH_2 }, { "High1", eLimitType.HIGH_1 },
            { "Nominal", eLimitType.NOMINAL },
            { "Low1", eLimitType.LOW_1 }, { "Low2", eLimitType.LOW_2 }, { "Low3", eLimitType.LOW_3 }
        };

        private string m_ConfigFile;
        private DateTime m_ConfigFileTime;

        /// <summary>
        /// The element of every measured, calculated, statistic and application value by id; its
        /// limits are read from it on request.
        /// </summary>
        private Dictionary<long, XElement> m_Measurements;

        private List<IUnitType> m_UnitList;
        private List<IChartMeasurement> m_ChartMeasurementList;
        private List<INoseCurve> m_NoseCurveList;
        private List<IFunction> m_FunctionList;
        private List<IChartMeasurement> m_StatisticObjectList;
        private List<IChartMeasurement> m_ApplicationResultList;
        private PSRApplicationData m_PSRApplicationData;
        private PSSData m_PSSConfig;
        private CommonData m_CommonData;
        private List<string> m_GeoConfigFiles;
        private Dictionary<long, string> m_PmuDeviceNames;
        private Dictionary<long, string> m_PmuNames;
        private Dictionary<long, string> m_IccpServerNames;
        private Dictionary<long, string> m_IsdNames;
        private Dictionary<long, string> m_OpcdaServerNames;
        private Dictionary<long, string> m_PdcServerNames;
        private Dictionary<long, string> m_PsrNames;
        private Dictionary<long, string> m_PsrJobNames;
        private Dictionary<long, long> m_PsrModeJobRef;
        private Dictionary<long, string> m_PsrModeNames;
        private Dictionary<long, long[]> m_PsrJobInputMeasurements;
        private List<IEvent> m_EventList;
        private IDoubleKeyDictionary<eEventElement, eEventIncidence, string[]> m_EventDict;
        private Dictionary<eEventTransition, string> m_EventTransition;

        #endregion

        #region Constructors

        /// <summary>
        /// Reads the file given with -xml:, else PDP_Config.xml beside the program.
        /// </summary>
        [InjectionConstructor]
        public ConfigurationService()
            : this(ConfigFileFromCommandLine())
        {
        }

        public ConfigurationService(string configFile)
        {
            m_ConfigFile = configFile;
            ParseConfig();
        }

        #endregion

        #region Events

        [EventPublication("UpdateAllMeasurements", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<List<IChartMeasurement>>> UpdateAllMeasurements;

        /// <summary>
        /// Published by the alarm and event service when the server reports a configuration event.
        /// </summary>
        [EventSubscription("CheckConfigurationChanged")]
        public void OnCheckConfigurationChanged(object sender, EventArgs e)
        {
            CheckConfigChanged();
        }

        #endregion

        #region IConfigurationService Members

        public List<IUnitType> UnitList
        {
            get { return m_UnitList; }
        }

        public List<IChartMeasurement> ChartMeasurementList
        {
            get { return m_ChartMeasurementList; }
        }

        public List<INoseCurve> NoseCurveList
        {
            get { return m_NoseCurveList; }
        }

        public List<IFunction> FunctionList
        {
            get { return m_FunctionList; }
        }

        public List<IChartMeasurement> StatisticObjectList
        {
            get { return m_StatisticObjectList; }
        }

        public List<IChartMeasurement> ApplicationResultList
        {
            get { return m_ApplicationResultList; }
        }

        public IPSRAppData PSRApplicationDataList
        {
            get { return m_PSRApplicationData; }
        }

        public IPSSData PSSConfig
        {
            get { return m_PSSConfig; }
        }

        public ICommonData GetCommonData
        {
            get { return m_CommonData; }
        }

        public Dictionary<long, string> PmuDeviceNames
        {
            get { return m_PmuDeviceNames; }
        }

        public Dictionary<long, string> PmuNames
        {
            get { return m_PmuNames; }
        }

        public Dictionary<long, string> IccpServerNames
        {
            get { return m_IccpServerNames; }
        }

        public Dictionary<long, string> IsdNames
        {
            get { return m_IsdNames; }
        }

        public Dictionary<long, string> OpcdaServerNames
        {
            get { return m_OpcdaServerNames; }
        }

        public Dictionary<long, string> PdcServerNames
        {
            get { return m_PdcServerNames; }
        }

        public Dictionary<long, string> PsrNames
        {
            get { return m_PsrNames; }
        }

        public Dictionary<long, string> PsrJobNames
        {
            get { return m_PsrJobNames; }
        }

        public Dictionary<long, long> PsrModeJobRef
        {
            get { return m_PsrModeJobRef; }
        }

        public Dictionary<long, string> PsrModeNames
        {
            get { return m_PsrModeNames; }
        }

        public Dictionary<long, long[]> PsrJobInputMeasurements
        {
            get { return m_PsrJobInputMeasurements; }
        }

        public List<IEvent> EventList
        {
            get { return m_EventList; }
        }

        public IDoubleKeyDictionary<eEventElement, eEventIncidence, string[]> EventDict
        {
            get { return m_EventDict; }
        }

        public Dictionary<eEventTransition, string> EventTransition
        {
            get { return m_EventTransition; }
        }

        /// <summary>
        /// Reads the whole file again; every list and table is replaced.
        /// </summary>
        public void ParseConfig()
        {
            m_ConfigFileTime = File.GetLastWriteTimeUtc(m_ConfigFile);
            XElement root = File.Exists(m_ConfigFile) ? XElement.Load(m_ConfigFile) : new XElement("PDP_CONFIG");
            XElement common = root.Element("Common");
            XElement uiApplication = common == null ? null : common.Element("UIApplication");
            XElement pdp = common == null ? null : common.Element("PDP");

            m_CommonData = new CommonData();
            m_CommonData._pdpIpAddress = Text(pdp, "ipAddress");
            m_CommonData._pdpPort = (int)Number(pdp, "port");
            m_CommonData._instantChartCycleTime = (int)Number(uiApplication, "instantChartsCycleTimeInMs");
            m_CommonData._minLineChartCycleTime = (int)Number(pdp, "noDataCycleTimeInMs");

            // The geo configuration is named relative to the folder of the PDP configuration.
            m_GeoConfigFiles = new List<string>();
            string geoConfigFile = Text(uiApplication, "geConfigFile");
            if (!string.IsNullOrEmpty(geoConfigFile))
            {
                m_GeoConfigFiles.Add(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(m_ConfigFile)), geoConfigFile));
            }

            m_UnitList = new List<IUnitType>();
            foreach (XElement e in root.Elements("UnitTypes").Elements("UnitType"))
            {
                m_UnitList.Add(new UnitType { Id = (int)Number(e, "unitTypeID"), Name = Text(e, "name"), Unit = Text(e, "unit") });
            }

            m_Measurements = new Dictionary<long, XElement>();
            m_ChartMeasurementList = ReadMeasurements(root, "Measurements", eChannelDataClass.CLASS_A);
            m_ChartMeasurementList.AddRange(ReadMeasurements(root, "CalculatedObjects", eChannelDataClass.CLASS_B));
            m_StatisticObjectList = ReadMeasurements(root, "StatisticObjects", eChannelDataClass.CLASS_A);
            m_ApplicationResultList = ReadMeasurements(root, "ApplicationResults", eChannelDataClass.POWER_SWING_RECOGNITION_APP);

            m_FunctionList = new List<IFunction>();
            foreach (XElement e in root.Elements("Functions").Elements("Function"))
            {
                Function function = new Function();
                function._functionId = (int)Number(e, "functionID");
                function._description = Text(e, "description");
                function._formula = Text(e, "formula");
                function._channelType = ToEnum<eFunctionChannelDataType>(Text(e, "outType"));
                function._unitType = Unit((int)Number(e, "refUnitTypeID"));
                function._inputCount = (int)Number(e, "inputCount");
                for (int i = 1; i <= function._inputCount; i++)
                {
                    function._functionChannelTypes.Add(ToEnum<eFunctionChannelDataType>(Text(e, "in" + i.ToString(m_Ci) + "Type")));
                }
                m_FunctionList.Add(function);
            }

            // A one-PMU curve is calculated from one voltage and one current and the line data; a
            // two-PMU curve from the voltages and currents at both ends.
            m_NoseCurveList = new List<INoseCurve>();
            foreach (XElement e in root.Elements("NoseCurves").Elements())
            {
                NoseCurveConfig noseCurve = new NoseCurveConfig();
                noseCurve._noseCurveId = (long)Number(e, "id");
                noseCurve._noseCurveName = Text(e, "name");
                noseCurve._maxPower = Number(e, "maxP");
                noseCurve._maxVoltage = Number(e, "maxV");
                if (e.Name == "NoseCurve1PMU")
                {
                    noseCurve._noseCurveType = eNoseCurveType.NC_1PMU;
                    noseCurve._voltageId = (long)Number(e.Element("VoltageIN"), "refID");
                    noseCurve._currentId = (long)Number(e.Element("CurrentIN"), "refID");
                }
                else
                {
                    noseCurve._noseCurveType = eNoseCurveType.NC_2PMU;
                    noseCurve._voltage1Id = (long)Number(e.Element("VoltageIN"), "refID");
                    noseCurve._voltage2Id = (long)Number(e.Element("VoltageOUT"), "refID");
                    noseCurve._current1Id = (long)Number(e.Element("CurrentIN"), "refID");
                    noseCurve._current2Id = (long)Number(e.Element("CurrentOUT"), "refID");
                }
                XElement line = e.Element("Line");
                noseCurve._rOhm = Number(line, "rOhm");
                noseCurve._xOhm = Number(line, "xOhm");
                noseCurve._bMicroSiemens = Number(line, "bMicroSiemens");
                noseCurve._gMicroSiemens = Number(line, "gMicroSiemens");
                m_NoseCurveList.Add(noseCurve);
            }

            // The power system state is a calculated value; its name is that of the value.
            XElement pss = root.Element("PowerSystemState");
            m_PSSConfig = new PSSData();
            m_PSSConfig._id = (int)Number(pss, "refID");
            m_PSSConfig._limit = Number(pss, "limit");
            m_PSSConfig._name = m_ChartMeasurementList.Where(m => m.ID == m_PSSConfig._id).Select(m => m.Name).FirstOrDefault();

            IEnumerable<XElement> pmuDevices = root.Elements("PMUDevices").Elements("PMUDevice");
            m_PmuDeviceNames = Names(pmuDevices, "pmuDeviceID");
            m_PmuNames = Names(pmuDevices.Elements("PMU"), "pmuID");
            m_IccpServerNames = Names(root.Elements("ICCPServers").Elements("ICCPServer"), "iccpID");
            m_OpcdaServerNames = Names(root.Elements("OPCDAServers").Elements("OPCDAServer"), "opcdaID");
            m_PdcServerNames = Names(root.Elements("PDCServers").Elements("PDCServer"), "internalPDCServerID");
            m_IsdNames = Names(root.Elements("Applications").Elements("ISDs").Elements("ISD"), "isdID");

            ReadPowerSwingRecognition(root.Elements("Applications").Elements("PSRs"));
            ReadEvents(root.Elements("Events"));
        }

        public List<string> GetGeoConfigFiles()
        {
            return m_GeoConfigFiles;
        }

        /// <summary>
        /// A new list on every call, so a caller may fill it without changing the configuration.
        /// </summary>
        public ILimits GetLimit(long measurementId)
        {
            LimitList limits = new LimitList();
            XElement measurement;
            if (m_Measurements.TryGetValue(measurementId, out measurement))
            {
                foreach (XElement e in measurement.Elements("Limits").Elements().Concat(measurement.Elements("Nominal")))
                {
                    LimitData limit = new LimitData(m_LimitTypes[e.Name.LocalName]);
                    limit.Enabled = Flag(e, "isActive");
                    limit.Value = Number(e, "value");
                    limits.Limits.Add(limit);
                }
            }
            return limits;
        }

        /// <summary>
        /// Reads the file again when it was written since it was read, and hands the new
        /// measurement list to the charts.
        /// </summary>
        public void CheckConfigChanged()
        {
            if (File.GetLastWriteTimeUtc(m_ConfigFile) != m_ConfigFileTime)
            {
                ParseConfig();
                if (UpdateAllMeasurements != null)
                {
                    UpdateAllMeasurements(this, new DataEventArgs<List<IChartMeasurement>>(m_ChartMeasurementList));
                }
            }
        }

        #endregion

        #region Private

        private static string ConfigFileFromCommandLine()
        {
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                if (arg.StartsWith("-xml:", StringComparison.OrdinalIgnoreCase))
                {
                    return arg.Substring(5).Trim('"');
                }
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PDP_Config.xml");
        }

        /// <summary>
        /// The values of one section; the element name ends with the channel type (Phasor, Analog,
        /// CalculatedPhasor, StatisticAnalog, ApplicationDigital...).
        /// </summary>
        private List<IChartMeasurement> ReadMeasurements(XElement root, string section, eChannelDataClass dataClass)
        {
            List<IChartMeasurement> measurements = new List<IChartMeasurement>();
            foreach (XElement e in root.Elements(section).Elements())
            {
                string type = e.Name.LocalName;
                ChartMeasurement measurement = new ChartMeasurement();
                measurement._id = (long)Number(e, "id");
                measurement._name = Text(e, "name");
                measurement._uType = Unit((int)Number(e, "refUnitTypeID"));
                measurement._cType = type.EndsWith("Phasor") ? eChannelDataType.Phasor : type.EndsWith("Digital") ? eChannelDataType.Digital : eChannelDataType.Analog;
                // No multiplier is "0" or "" (the Engineer writes its multiplier as a number).
                string multiplier = Text(e, "unitMultiplier");
                measurement._multiplier = multiplier == null || multiplier == "0" ? string.Empty : multiplier;
                measurement._cClass = dataClass;
                m_Measurements[measurement._id] = e;
                measurements.Add(measurement);
            }
            return measurements;
        }

        /// <summary>
        /// PSR applications with their jobs and modes, and the name tables of the event texts:
        /// PSR events carry the mode id as element id.
        /// </summary>
        private void ReadPowerSwingRecognition(IEnumerable<XElement> psrs)
        {
            m_PSRApplicationData = new PSRApplicationData();
            m_PSRApplicationData._psrList = new List<IPSRApplication>();
            m_PSRApplicationData._id = (long)Number(psrs.FirstOrDefault(), "psrID");
            m_PSRApplicationData._name = Text(psrs.FirstOrDefault(), "name");
            m_PsrNames = new Dictionary<long, string>();
            m_PsrJobNames = new Dictionary<long, string>();
            m_PsrModeJobRef = new Dictionary<long, long>();
            m_PsrModeNames = new Dictionary<long, string>();
            m_PsrJobInputMeasurements = new Dictionary<long, long[]>();

            foreach (XElement p in psrs.Elements("PSR"))
            {
                PSRApplication application = new PSRApplication();
                application._psrName = Text(p, "name");
                application._psrId = (long)Number(p, "psrID");
                application._timeout = (long)Number(p, "timeoutInMs");
                application._isdEnabled = Flag(p, "isEnabledISD");
                application._active = Flag(p, "isActive");
                application._inputMode = ToEnum<PSRInputMode>(Text(p, "inputMode"));
                application._jobs = new List<IPSRJob>();
                m_PsrNames[application._psrId] = application._psrName;

                foreach (XElement j in p.Elements("Jobs").Elements("Job"))
                {
                    PSRJob job = new PSRJob();
                    job._jobName = Text(j, "name");
                    job._jobId = (long)Number(j, "psrID");
                    job._isdUsage = Flag(j, "isUsingISD");
                    job._active = Flag(j, "isActive");
                    job._jobMode = ToEnum<PSRJobMode>(Text(j, "jobMode"));
                    job._signalRefId = (long)Number(j.Element("Output"), "refID");
                    job._inputGroups = j.Elements("InputGroups").Elements("InputGroup").Select(g => (IPSRInputGroup)new PSRInputGroup
                    {
                        _signalType = ToEnum<PSRSignalType>(Text(g, "signalType")),
                        _inputs = g.Elements("Input").Select(i => (IPSRInput)new PSRInput { _phase = ToEnum<PSRPhaseType>(Text(i, "phase")), _inputId = (long)Number(i, "refID") }).ToList()
                    }).ToList();

                    XElement spectralDataSets = j.Element("SpectralDataSets");
                    job._spectralDataSets = new PSRSpectralDataSets
                    {
                        _numberOfSamples = (int)Number(spectralDataSets, "noOfSamples"),
                        _dataSetList = j.Elements("SpectralDataSets").Elements("SpectralDataSet").Select(s => (IPSRSpectralDataSet)new PSRSpectralDataSet
                        {
                            _lowerCutOffFrequency = Number(s, "lowerCutOffFrequency"),
                            _upperCutOffFrequency = Number(s, "upperCutOffFrequency")
                        }).ToList()
                    };

                    XElement modes = j.Element("PSModes");
                    PSRModes psrModes = new PSRModes { _numberOfSamples = (int)Number(modes, "noOfSamples"), _repRate = (int)Number(modes, "repRate"), _modeList = new List<IPSRMode>() };
                    foreach (XElement m in j.Elements("PSModes").Elements("PSMode"))
                    {
                        PSRMode mode = new PSRMode();
                        mode._modeId = (int)Number(m, "psrID");
                        mode._modeName = Text(m, "name") ?? string.Empty;
                        mode._minFrequency = Number(m, "minFrequency");
                        mode._maxFrequency = Number(m, "maxFrequency");
                        mode._outputs = m.Elements("Outputs").Elements("Output").Select(o => (IPSROutput)new PSROutput { _physicalType = ToEnum<PSRPhysType>(Text(o, "physType")), _outputId = (long)Number(o, "refID") }).ToList();
                        psrModes._modeList.Add(mode);
                        m_PsrModeNames[mode._modeId] = mode._modeName;
                        m_PsrModeJobRef[mode._modeId] = job._jobId;
                    }
                    job._modes = psrModes;

                    XElement magnitude = j.Element("PSMagnitude");
                    XElement magnitudeAlarm = magnitude == null ? null : magnitude.Element("PSMagnitudeAlarm");
                    XElement magnitudeWarning = magnitude == null ? null : magnitude.Element("PSMagnitudeWarning");
                    job._magnitude = new PSRMagnitude
                    {
                        _nominal = Number(magnitude, "nominal"),
                        _magnitudeAlarm = new PSRMagnitudeAlarm { _active = Flag(magnitudeAlarm, "isActive"), _value = Number(magnitudeAlarm, "value") },
                        _magnitudeWarning = new PSRMagnitudeWarning { _active = Flag(magnitudeWarning, "isActive"), _value = Number(magnitudeWarning, "value") }
                    };

                    XElement dampingRatio = j.Element("PSDampingRatio");
                    XElement dampingAlarm = dampingRatio == null ? null : dampingRatio.Element("PSDampingRatioAlarm");
                    XElement dampingWarning = dampingRatio == null ? null : dampingRatio.Element("PSDampingRatioWarning");
                    job._dampingRatio = new PSRDampingRatio
                    {
                        _dampingRatioAlarm = new PSRDampingRatioAlarm { _active = Flag(dampingAlarm, "isActive"), _value = Number(dampingAlarm, "value") },
                        _dampingRatioWarning = new PSRDampingRatioWarning { _active = Flag(dampingWarning, "isActive"), _value = Number(dampingWarning, "value") }
                    };

                    job._events = j.Elements("PSEvents").Elements("PSEvent").Select(ev => (IPSREvent)new PSREvent { _active = Flag(ev, "isActive"), _eventType = ToEnum<PSREventType>(Text(ev, "type")) }).ToList();

                    application._jobs.Add(job);
                    m_PsrJobNames[job._jobId] = job._jobName;
                    m_PsrJobInputMeasurements[job._jobId] = job._inputGroups.SelectMany(g => g.Inputs).Select(i => i.InputId).ToArray();
                }
                m_PSRApplicationData._psrList.Add(application);
            }
        }

        /// <summary>
        /// Texts of the incidences per element type ({ text, addition }) and of the transitions.
        /// Keys and element types are the enum names without their leading "e"; others are skipped.
        /// </summary>
        private void ReadEvents(IEnumerable<XElement> events)
        {
            m_EventList = new List<IEvent>();
            m_EventDict = new DoubleKeyDictionary<eEventElement, eEventIncidence, string[]>();
            m_EventTransition = new Dictionary<eEventTransition, string>();
            foreach (XElement e in events.Elements("IncidentKeys").Elements("IncidentKey"))
            {
                eEventIncidence incidence;
                eEventElement element;
                if (Enum.TryParse("e" + Text(e, "key"), out incidence) && Enum.TryParse("e" + Text(e, "elementType"), out element))
                {
                    Event configEvent = new Event();
                    configEvent.IncidentKey = incidence;
                    configEvent.ElementType = element;
                    configEvent.Text = Text(e, "text");
                    configEvent.AddText = Text(e, "addition");
                    m_EventList.Add(configEvent);
                    m_EventDict[element, incidence] = new string[] { configEvent.Text, configEvent.AddText };
                }
            }
            foreach (XElement e in events.Elements("Transition"))
            {
                m_EventTransition[eEventTransition.Appearing] = Text(e, "appearing");
                m_EventTransition[eEventTransition.Disappearing] = Text(e, "disappearing");
            }
        }

        private IUnitType Unit(int unitTypeId)
        {
            return m_UnitList.FirstOrDefault(u => u.Id == unitTypeId);
        }

        private static Dictionary<long, string> Names(IEnumerable<XElement> elements, string idAttribute)
        {
            Dictionary<long, string> names = new Dictionary<long, string>();
            foreach (XElement e in elements)
            {
                names[(long)Number(e, idAttribute)] = Text(e, "name");
            }
            return names;
        }

        private static string Text(XElement e, string attribute)
        {
            return e == null ? null : (string)e.Attribute(attribute);
        }

        /// <summary>
        /// 0 for a missing element, attribute or value.
        /// </summary>
        private static double Number(XElement e, string attribute)
        {
            string text = Text(e, attribute);
            return string.IsNullOrWhiteSpace(text) ? 0 : double.Parse(text, m_Ci);
        }

        private static bool Flag(XElement e, string attribute)
        {
            return e != null && ((bool?)e.Attribute(attribute) ?? false);
        }

        private static T ToEnum<T>(string text) where T : struct
        {
            T value;
            Enum.TryParse(text, out value);
            return value;
        }

        #endregion
    }
}
