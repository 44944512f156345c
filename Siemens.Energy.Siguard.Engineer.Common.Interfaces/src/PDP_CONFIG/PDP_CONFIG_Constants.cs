using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PDP_CONFIG
{
    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tSignalType
    {

        /// <remarks/>
        Voltage,

        /// <remarks/>
        Current,

        // Other names the callers use for the same values.
        PSSTYPE_VOLTAGE = Voltage,
        PSSTYPE_CURRENT = Current,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tPhaseType
    {

        /// <remarks/>
        L1,

        /// <remarks/>
        L2,

        /// <remarks/>
        L3,

        // Other names the callers use for the same values.
        kPhase_L1 = L1,
        kPhase_L2 = L2,
        kPhase_L3 = L3,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tInOutTypeType
    {

        /// <remarks/>
        Phasor,

        /// <remarks/>
        CPhasor,

        /// <remarks/>
        VPhasor,

        /// <remarks/>
        Analog,

        /// <remarks/>
        AnalogOrConstant,

        /// <remarks/>
        AnalogConstant,

        /// <remarks/>
        Digital,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tICCPDataType
    {

        /// <remarks/>
        Data_Real,

        /// <remarks/>
        Data_RealQ,

        /// <remarks/>
        Data_RealQTimeTag,

        /// <remarks/>
        Data_RealQExtTimeTag,

        /// <remarks/>
        Data_State,

        /// <remarks/>
        Data_StateQ,

        /// <remarks/>
        Data_StateQTimeTag,

        /// <remarks/>
        Data_StateQExtTimeTag,

        /// <remarks/>
        Data_Discrete,

        /// <remarks/>
        Data_DiscreteQ,

        /// <remarks/>
        Data_DiscreteQTimeTag,

        /// <remarks/>
        Data_DiscreteQExtTimeTag,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tElementType
    {

        /// <remarks/>
        NoElem,

        /// <remarks/>
        PDP,

        /// <remarks/>
        ISD,

        /// <remarks/>
        PSR,

        /// <remarks/>
        ICCP,

        /// <remarks/>
        OPC,

        /// <remarks/>
        PMU,

        /// <remarks/>
        PMUdevice,

        /// <remarks/>
        PDC,

        /// <remarks/>
        Channel,

        /// <remarks/>
        Archive,

        /// <remarks/>
        Config,

        /// <summary>
        /// The SIGUARD User Interface
        /// </summary>
        SiguardUI,

        /// <summary>
        /// A test client which may talk towards the backend
        /// </summary>
        TestClient,

        // Element types of the communication views.
        InputCalc,
        Measurement,
        MeasurementValues,
        PMUEntry,
        PMUInputSignal,
        PMUOutputSignal,
        IncidenceSignals,
        IslandDetection,
        GROUP_ELEMENT,
        USER_DEFINED,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tICCPScopeType
    {

        /// <remarks/>
        System,

        /// <remarks/>
        Domain,

        // Other names the callers use: the global scope is System, the non-global (VMD) scope Domain.
        Global = System,
        GLOBAL = System,
        VMD = Domain,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tJobType
    {

        /// <remarks/>
        Static,

        /// <remarks/>
        Dynamic,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tPSRJobMode
    {

        /// <remarks/>
        ActivePower,

        /// <remarks/>
        PhaseAngle,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tPSRPhysType
    {

        /// <remarks/>
        Frequency,

        /// <remarks/>
        Magnitude,

        /// <remarks/>
        DampingRatio,

        /// <remarks/>
        DegreeOfExposure,

        // Other names the callers use for the same values.
        PSRPHYS_MAGNIT = Magnitude,
        kSpeed = Magnitude,
        PSRPHYS_VPHASE = DampingRatio,
        kDampingRatio = DampingRatio,
        PSRPHYS_EXPOSURE = DegreeOfExposure,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tPSEventType
    {

        /// <remarks/>
        Critical,

        /// <remarks/>
        Distinct,

        /// <remarks/>
        Notified,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tFactorType
    {
        /// <remarks/>
        [XmlEnum("")]
        Item,

        /// <remarks/>
        m,

        /// <remarks/>
        k,

        /// <remarks/>
        M,

        /// <remarks/>
        G,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tCommunicationType
    {

        /// <remarks/>
        tcp,

        /// <remarks/>
        udp,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tInputMode
    {

        /// <remarks/>
        UpSampling,

        /// <remarks/>
        DownSampling,

        /// <remarks/>
        ServerDefined,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tRefTypeStatistics
    {

        /// <remarks/> 
        Latency,

        /// <remarks/> 
        CountOfReceivedFrames,

        /// <remarks/> 
        CountOfReceiveErrors,

        /// <remarks/> 
        CountOfTimeStampErrors,

        /// <remarks/> 
        CountOfTimeStampWindowError,

        /// <remarks/> 
        CountOfTelegramErrors,
    }

    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum tIncidenceKey
    {

        /// <remarks/>
        Normal,

        /// <remarks/>
        Failure,

        /// <remarks/>
        LicenseError,

        /// <remarks/>
        CommFail,

        /// <remarks/>
        StopComm,

        /// <remarks/>
        CommStopped,

        /// <remarks/>
        ConfigError,

        /// <remarks/>
        Restart,

        /// <remarks/>
        PDP_Section,

        /// <remarks/>
        PDPLimitLow3Violated,

        /// <remarks/>
        PDPLimitLow2Violated,

        /// <remarks/>
        PDPLimitLow1Violated,

        /// <remarks/>
        PDPLimitHigh1Violated,

        /// <remarks/>
        PDPLimitHigh2Violated,

        /// <remarks/>
        PDPLimitHigh3Violated,

        /// <remarks/>
        PDPOutOfService,

        /// <remarks/>
        PDPSsiWriteTimeout,

        /// <remarks/>
        Prot_Section,

        /// <remarks/>
        ProtTimeStampErr,

        /// <remarks/>
        ProtSyncFail,

        /// <remarks/>
        ProtTimeout,

        /// <remarks/>
        PmuNoSync,

        /// <remarks/>
        PmuErr,

        /// <remarks/>
        PmuDataInvalid,

        /// <remarks/>
        Arch_Section,

        /// <remarks/>
        ArchCreateRingFolderFailed,

        /// <remarks/>
        ArchCreatePermFolderFailed,

        /// <remarks/>
        ArchCreateNewArchiveFailed,

        /// <remarks/>
        ArchBadConfigured,

        /// <remarks/>
        ArchCannotAccessRing,

        /// <remarks/>
        ArchCannotAccessPerm,

        /// <remarks/>
        ArchBadPermArchList,

        /// <remarks/>
        ArchNoMappingFound,

        /// <remarks/>
        ArchCannotWriteMapping,

        /// <remarks/>
        ArchCannotPrepareRing,

        /// <remarks/>
        ArchCannotStartThreadArchiving,

        /// <remarks/>
        ArchCannotStartThreadCheckHDD,

        /// <remarks/>
        ArchDiskFullRing,

        /// <remarks/>
        ArchDiskFullPerm,

        /// <remarks/>
        ArchDiskNearlyFullRing,

        /// <remarks/>
        ArchDiskNearlyFullPerm,

        /// <remarks/>
        ArchNoInfoAboutHDD,

        /// <remarks/>
        ISD_Section,

        /// <remarks/>
        ISDStopOnError,

        /// <remarks/>
        ISDError,

        /// <remarks/>
        ISDActualNetworkSplit,

        /// <remarks/>
        ISDPotentialNetworkSplit,

        /// <remarks/>
        ISDPotentialNetworkSubsplit,

        /// <remarks/>
        ISDPotentialNetworkTransition,

        /// <remarks/>
        PSR_Section,

        /// <remarks/>
        PSRStopOnError,

        /// <remarks/>
        PSRError,

        /// <remarks/>
        PSRUndampedCriticalPowerSwing,

        /// <remarks/>
        PSRCriticalPowerSwing,

        /// <remarks/>
        PSRDistinctPowerSwing,

        /// <remarks/>
        PSRNotifiedPowerSwing,

        /// <remarks/>
        Engineer_Section,

        /// <remarks/>
        UI_Section,

        /// <remarks/>
        Config_Section,

        /// <remarks/>
        ConfigChanged,

        /// <remarks/>
        PDC_Section,

        /// <remarks/>
        OPCDA_Section,

        /// <remarks/>
        ICCP_Section,

        // Keys of the communication views, the data distribution service and the print module.
        State_1,
        State_not_used,
        IK_None,
        ip_sgrd_site_switch_0_to_1,
        ip_sgrd_three_site_phases_open,
        ip_sgrd_protection_picked_up,
        ip_sgrd_protection_tripped,
        ip_sgrd_job_x_result_0_to_1_local,
        ip_sgrd_job_x_result_0_to_1_wide_area,
        ip_sgrd_nosecurve_1_to_0,
        A1SD_alarm,
        A1SD_remove,
        A1SD_reset,
        A1SDC_alarm,
        A1SDC_remove,
        A1SDC_reset,
        A1SDR_alarm,
        A1SDR_remove,
        A1SDR_reset,
        A2SD_alarm,
        A2SD_remove,
        A2SD_reset,
        A2SDC_alarm,
        A2SDC_remove,
        A2SDR_alarm,
        A2SDR_remove,
        BO_alarm,
        BO_remove,
        IEC61850_dFdt,
        IEC61850_fmorethan,
        IEC61850_flessthan,
        IEC61850_F1toF2,
        IEC61850_poweron,
        IEC61850_poweroff,
        IEC61850_PoPowerMore,
        DIGITALINPUT,
        DISTANCE,
        EXCURSION,
        MINOR_ALARM,
        MAJOR_ALARM,
        SEVERE_ALARM,
        SPECTRUM_MONITORING,
        ICCPClient,
        ICCPClientFilter,
        ISD,
        IslandDetection,
        Islands,
        MaxMinOfDelta,
        MaxMinOfMeasDevice,
        MaxOfAbsOnline,
        MaxOfAbsOnlineX,
        MaxOfAbsOnlineY,
        NumOfEntryInEachArchive,
        NumofEntrinEachArchive,
        OPCHost,
        PMUController_V2_5,
        PSRMeasDeviceSysConAbs,
        PSRMeasDeviceSysConRel,
        PSRMeasGridDelta,
        PSRMeasGridDeltaZone,
        PSRMeasPairs,
        PSRMeasSysDeltaZone,
        PSRSpecialDevices,
        StateEstimator,
        Sys,
        SysAndMeasZone,
        SysMitZonen,
        Sys_Extended,
        plotpmu,
        pmu_lst,
        pmu_sig,
        pre_sys,
        pre_sys_extended,
        ptpmu,
        refpmu,
        srpmu,
        stpmu,
        vavgpmu,
        xpmu,
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum PDP_CONFIGFunctionInputCount
    {

        /// <remarks/>
        [XmlEnum("0")]
        Item0,

        /// <remarks/>
        [XmlEnum("1")]
        Item1,

        /// <remarks/>
        [XmlEnum("2")]
        Item2,

        /// <remarks/>
        [XmlEnum("3")]
        Item3,

        /// <remarks/>
        [XmlEnum("4")]
        Item4,

        /// <remarks/>
        [XmlEnum("6")]
        Item6,

        /// <remarks/>
        [XmlEnum("7")]
        Item7,
    }

    // Defines the allowed unit for a given unit type
    [Serializable]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum PDP_CONFIGUnitTypeUnit
    {

        /// <remarks/>
        V,

        /// <remarks/>
        A,

        /// <remarks/>
        W,

        /// <remarks/>
        VA,

        /// <remarks/>
        VAr,

        /// <remarks/>
        Hz,

        /// <remarks/>
        Degree,

        /// <remarks/>
        [XmlEnum("Hz/s")]
        Hzs,

        /// <remarks/>
        [XmlEnum(" ")]
        Item,

        /// <remarks/>
        [XmlEnum("?")]
        Item1,

        /// <remarks/>
        s,

        /// <remarks/>
        Ohm,

        /// <remarks/>
        S, 
    }

    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum PDP_CONFIGPDCServersPDCServerCommType
    {

        /// <remarks/>
        tcp,

        /// <remarks/>
        udp,
    }

    // Defines the analog type for a given analog member
    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum PDP_CONFIGPDCServersPDCServerPMUServerAnalogType
    {

        /// <remarks/>
        S,

        /// <remarks/>
        R,

        /// <remarks/>
        P,
    }

    // Defines the phasor type for a given MC
    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum PDP_CONFIGPDCServersPDCServerPMUServerPhasorType
    {

        /// <remarks/>
        V,

        /// <remarks/>
        C,
    }

    // Defines the the type of object
    [Serializable]
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObjectRefType
    {

        /// <remarks/>
        Analog,

        /// <remarks/>
        Angle,

        /// <remarks/>
        Digital,

        /// <remarks/>
        Magnitude,

        // Object groups of the ICCP views.
        NONE,
        MEASUREMENT_VALUES,
        CALCULATIONS,
        SIGNALS,
        FAULT_LOCATIONS,
    }
}
