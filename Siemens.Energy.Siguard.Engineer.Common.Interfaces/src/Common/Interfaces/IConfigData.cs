/*
 * Declares the project's configuration data as one object. It holds arrays of measurements,
 * calculations, functions, PMU devices, PDC servers, ISDs and nose curves, each with its own count
 * property, plus helpers and PDP_CONFIG sections. Its methods create, duplicate, delete, look up
 * and check these items. The project service hands out several IConfigData objects, one per module
 * (graphics, PMU, data distribution, calculation, application), and the type is cloneable.
 */
using System;

using PDP_CONFIG;
using Siemens.Energy.Siguard.Engineer.ProjectService;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    public interface IConfigData : ICloneable
    {

        #region Properties in IConfigData
        SystemConfig CommonV20Deprecated { get; }
        PowerSystemState PSS { get; }
        UnitTypes UT { get; }

        /// <summary>
        /// Arrays such as Measurements are get-only references, while their counts, e.g.
        /// NoMeasurements, are settable separately; nothing in this interface ties a count to its
        /// array's Length.
        /// </summary>
        Measurement[] Measurements { get; }

        int NoMeasurements { get; set; }                  // Number of measurements in Project
        string Version { get; set; }               // Version number of PDP_Config

        /// <summary>
        /// Measurements are looked up here by name and by a long ID, while IsIdUsed and the
        /// calculation methods take uint IDs, so values passing between them need a cast.
        /// </summary>
        string GetNameOfMeasurement(long id);
        long GetIdOfMeasurement(string name);

        /// <summary>
        /// Each text lookup has a string-returning twin and an enum-returning twin, using
        /// tElementType and tIncidenceKey from PDP_CONFIG.
        /// </summary>
        tElementType GettElementType4Text(string text);
        string GetElementType4Text(string text);

        string GetIncidenceKey4Text(string text);
        tIncidenceKey GettIncidenceKey4Text(string text);

        NoseCurve[] NCs { get; }
        int NoNoseCurves { get; set; }
        int IDConfigData { get; set; } //Configdata Specific
        int NoUnitTypes { get; set; }     // Number of Unit Types
        PDCServer[] PDCServers { get; }     // Array of PDC server in Project
        string PDCServers_name { get; set; }
        int internalPDCServerID { get; set; }
        int NoPDCServers { get; set; }      // Number of PDC server in Project
        ICCP_HELPER iccp_helper { get; set; }
        PSR_HELPER psr_helper { get; set; }
        STATISTICS_HELPER statistics_helper { get; set; }
        OPC_HELPER opc_helper { get; set; }
        TEMPLATE_EVENTS_HELPER template_events_helper { get; set; }
        TEMPLATE_FUNCTIONS_HELPER template_functions_helper { get; set; }
        TEMPLATE_UNITTYPES_HELPER template_unittypes_helper { get; set; }
        COMMON_HELPER common_helper { get; set; }
        COMMON_HELPER commonV21_helper { get; set; }


        bool Check_AR_Consistency();


        Calculation[] Calculations { get; }     // Array of Calculated Values in Project
        int NoCalculations { get; set; }      // Number of Calculated Values in Project

        /// <summary>
        /// Unlike the other item arrays, ApplicationResults can be replaced as a whole through its
        /// setter.
        /// </summary>
        ApplicationResult[] ApplicationResults { get; set; }
        int NoApplicationResults { get; set; }

        PMUDev[] PMUDevs { get; }   // Array of PMUDev in Project  Represents a PMU Configuration
        int NoPMUDevs { get; set; }   // Number of PMUDev in Project

        ISD[] ISDs { get; }
        int NoISDs { get; set; }    // Number of ISDs
        string ISDsName { get; set; }
        int ISDsID { get; set; }
        int NoPSRs { get; set; }      // Number of PSRs
        string PSRsName { get; set; } // Name of PSR
        string ProjectName { get; set; }
        /// <summary>
        /// PSR IDs and times are uint, while ISDsID is an int.
        /// </summary>
        uint PSRsID { get; set; }      // PSR ID
        uint PSRsMinTime { get; set; }      // PSR MinTime
        uint PSRsMaxTime { get; set; }      // PSR MaxTime

        Events Evnts { get; }
        Func[] Functions { get; }
        int NoFunctions { get; set; }

        PDP_CONFIGEvents template_events { get; set; }
        PDP_CONFIGFunction[] template_functions { get; set; }
        PDP_CONFIGUnitType[] template_unittypes { get; set; }

        PDP_CONFIGCommon commonV20_2_V21_conversion_from_template { get; set; }

        PDP_CONFIGCommon commonV21 { get; set; }

        PDP_CONFIGApplications template_applications { get; set; }
        PDP_CONFIGICCPServers template_iccp { get; set; }

        #endregion

        #region Properties Changed

        PDP_CONFIGICCPServers iccp { get; set; }
        PDP_CONFIGApplicationsPSRs psrs { get; set; }
        PDP_CONFIGOPCDAServers opc { get; set; }
        PDP_CONFIGStatisticObjects statistics { get; set; }
        PDP_CONFIGCalculatedObjects calcobjects { get; set; }

        #endregion
#region Properties V21
        /// <summary>
        /// PMUDevices holds PDP_CONFIG device elements and can be replaced, while PMUDevs is a
        /// get-only array of PMUDev.
        /// </summary>
        PDP_CONFIGPMUDevice[] PMUDevices { get; set; }
        #endregion

        #region Methods in IConfigData

        bool IsValidCurrent(string measurementname);
        bool IsValidVoltage(string measurementname);

        /// <summary>
        /// Has the same signature as ICloneable.Clone, so a single public Clone in an implementing
        /// class satisfies both declarations.
        /// </summary>
        object Clone();

        void SaveChanges();
        void SaveChanges(eProjectUpdateType module);

        /// <summary>
        /// The three indices are ref shorts, so the caller must assign them before the call and
        /// reads them back afterwards, beside the bool result.
        /// </summary>
        bool GetAllIndices(uint RefID, ref short iPMUDev, ref short iPMU, ref short iRef);
        short GetPMURefIndex(uint refID, short iPMUDev, short iPMU);

        void ConfigTestGenerator(uint NoNewID);

        void UpdateMeasurementCrossReferences();

        bool IsIdUsed(uint id);

        #region ISD & NoseCurve Worker Methods

        /// <summary>
        /// Most delete and duplicate methods take their item as an int, while DeleteSite and the
        /// name checks below take strings.
        /// </summary>
        bool DeleteISD(int isd);
        bool DeleteSite(string isd_id, string site_id);
        bool DuplicateISD(int isd);
        bool NewISD();
        bool DeepCopyTest();
        bool DeleteNoseCurve(int nose_curve);
        bool DuplicateNoseCurve(int nose_curve);
        bool ISDNameIsDuplicate(string name, string id);
        bool NCNameIsDuplicate(string name, string id);
        bool PSRNameIsDuplicate(string name, string id);
        bool JobNameIsDuplicate(string name, string id, string psrid);
        bool PDCServerNameIsDuplicate(string name, string internalpdcServerId);
        bool PDCInternalNameIsDuplicate(string name, string internalpdcServerId);
        bool PDCServerIDIsDuplicate(string id, string internalpdcServerId);
        bool Remote_identical_2_LocalAddress(string internalid);
        bool PMUStationNameIsDuplicate(string stationname, string internalpdcServerId, string pmuinarray);
        /// <summary>
        /// Takes internalpdcServerId first and pmuServerId second, the reverse of
        /// IApplicationService.PMUServerIDIsDuplicate.
        /// </summary>
        bool PMUServerIDIsDuplicate(string internalpdcServerId, string pmuServerId, string pmuinarray);
        bool NewNoseCurve();
        bool DeletePDCServer(int id);
        bool DeletePMUServer(int pmuServerId, int internalPDCServerId);
        bool SortChannels(PMUServer pmuserver);

        #endregion

        #region GRAPHICS 
        bool UpdateOPCMeasurement(long id, bool invert);
        bool OPCIsInitialized();
        bool ICCPIsInitialized();
        bool UpdateOPCServerData(string name,string port);
        bool DeleteOPCMeasurement(long id);
        bool Check4ValidICCPName(string name);
        /// <summary>
        /// The ICCP and SIGUARD event methods receive the IConfigData to work on as a parameter,
        /// even though they are themselves members of IConfigData.
        /// </summary>
        bool UpdateICCPServerEventObject_4_2ndPage_after_DROP(IConfigData iconfigdata, string FullPath, string current_selection_in_lefthand_tree, string into_objectname);
        bool UpdateICCPServerEventObject_4_2ndPage(IConfigData iconfigdata, string father, string object_name, bool global, string current_selection_in_lefthand_tree,bool delete_me);
        
        bool UpdateSIGUARDEvent_4_2ndPage(IConfigData iconfigdata,string father,
                                          bool invert, string current_selection_in_lefthand_tree,
                                          tIncidenceKey ekey, tElementType etype, string refName, bool delete_me);

        /// <summary>
        /// ICCP_1stPage_FLAGS is a [Flags] long enum, so one argument can carry several bits ORed
        /// together; for example, Magnitude | Max1 is 64 | 8 = 72.
        /// </summary>
        bool UpdateICCPServerObject(IConfigData iconfigdata, ICCP_1stPage_FLAGS flags, long id, string idServer);

        /// <summary>
        /// This overload also passes the object's name, offset, slope, invert and global settings
        /// along with the flags.
        /// </summary>
        bool UpdateICCPServerObject(IConfigData iconfigdata, long id, string name, float offset, float slpe, bool invert,
                                   bool global, ICCP_1stPage_FLAGS flags, string id_center);

        bool DeleteICCPServer();

        bool DeleteICCPServerObject(IConfigData iconfigdata, string id_center, string id_object, ICCP_1stPage_FLAGS flags);

        bool DeleteICCPServerEventObject_4_1st_Page(IConfigData iconfigdata,string id_center,string id_object,ICCP_1stPage_FLAGS flags);

    #endregion

        #region PMU Methods

        /// <summary>
        /// upMC and downMC take the same three ints as DeleteMC: the internal PDC server ID and the
        /// PMU and MC positions.
        /// </summary>
        bool DeleteMC(int internalPDCServerID, int pmu_position, int mc_position);
        bool upMC(int internalPDCServerID, int pmu_position, int mc_position);
        bool downMC(int internalPDCServerID, int pmu_position, int mc_position);
        bool NewPDCServer();
        bool NewPMUServer(int pdc);
        /// <summary>
        /// NewMC returns an int, while the other creators here return bool.
        /// </summary>
        int NewMC(int pdc, int pmu);
        bool DuplicatePDCServer(int id);
        bool DuplicatePMUServer(int pdc, int pmu);

        #endregion

        /// <summary>
        /// All ID generators here return short, so generated IDs lie within -32768..32767;
        /// GenerateID4Site also has an overload that takes the ISD as a string.
        /// </summary>
        short GenerateID4Site();
        short GenerateID4Site(string isd);
        /// <summary>
        /// Takes both the uint calculation ID and a long refid, while AddNewCalculation takes the
        /// Calculation object.
        /// </summary>
        bool DeleteCalculation(uint uiCalcID, long refid);
        bool AddNewCalculation(Calculation MyCalculation);

        short GenerateID4PMUDev();
        short GenerateID4PMU();
        #endregion
    }
}
