/*
 * Keeps one project's configuration and provides the editing operations on it: lookups by name, ID
 * or text, adding, duplicating, deleting and reordering entries, generating free IDs and names,
 * duplicate checks and a synthetic test setup. Most collections are fixed-size arrays that the
 * constructor fills with default objects. Each is paired with a No* counter that holds the index
 * of the last used slot, so -1 means empty and loops run up to and including the counter.
 * Deletions shift later entries down and then lower the counter. PDP_CONFIG sections and helper
 * objects are assigned from outside, and the ICCP and OPC methods forward to those helpers.
 */
using System;
using S = System.String;
using I = System.Int32;
using D = System.Double;
using B = System.Boolean;
using BI = System.Int64;
using BU = System.UInt64;
using W = System.UInt16;
using Siemens.Energy.Siguard.Engineer.Common;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    /// <summary>
    /// Implements ICloneable through HCloner.TurboCopy in Clone. The IConfigData copy constructor
    /// is a second copying path: it copies member by member and gives the copy a fresh
    /// IDConfigData.
    /// </summary>
    public class ConfigData : IConfigData, System.ICloneable
    {
        /// <summary>
        /// Invariant culture shared by all instances and used for every number-to-string
        /// conversion, so the many ID comparisons done on strings produce the same digits whatever
        /// the user's regional settings are.
        /// </summary>
        private static System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;
        public object Clone()
        {
            // TurboCopy is applied to the whole object, including the preallocated arrays;
            // DeepCopyTest runs the same call and reports fields that still compare equal after
            // being changed in the copy.
            ConfigData p_ic = (ConfigData)HCloner.TurboCopy(this);
            return p_ic;
        }
        /// <summary>
        /// Aligns each application result's unit type with the PSR job that produces it. For every
        /// job of every PSR it walks the whole ApplicationResults array, not just up to
        /// NoApplicationResults. A result whose ID equals the job's own output refID gets unit type
        /// 3 for an ActivePower job and 6 for a PhaseAngle job. A result referenced by an output of
        /// one of the job's power-system modes is switched between 3 and 6 only when its current
        /// value disagrees with the job mode. Returns true only when a job has a PSModes container
        /// without PSMode entries, otherwise false.
        /// </summary>
        public bool Check_AR_Consistency()
        {
            foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR o_PSR in this.psrs.PSR)
            {
                foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob o_job in o_PSR.Jobs)
                {
                    foreach (ApplicationResult o_AR in this.ApplicationResults)
                    {
                        // A null slot ends the scan of results for the current job only; the outer
                        // loops go on with the next job.
                        if (o_AR == null)
                        {
                            break;
                        }
                        // refID and ID may have different numeric types, so both are compared as
                        // invariant-culture strings, e.g. 1234 and 1234 both become "1234".
                        if (o_job.Output.refID.ToString(m_Ci) == o_AR.ID.ToString(m_Ci))
                        {
                            if (o_job.jobMode == PDP_CONFIG.tPSRJobMode.ActivePower)
                            {
                                o_AR.RefUnitTypeId = 3;
                            }
                            else if (o_job.jobMode == PDP_CONFIG.tPSRJobMode.PhaseAngle)
                            {
                                o_AR.RefUnitTypeId = 6;
                            }

                        }
                        else
                            if (o_job.PSModes != null)
                        {
                            // Returning true here leaves the method at once, so later jobs, PSRs
                            // and results keep their unit types unchanged.
                            if (o_job.PSModes.PSMode == null)
                            {
                                return true; // something is wrong (no data)
                            }
                            foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode o_PSM in o_job.PSModes.PSMode)
                            {
                                foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput o_Out in o_PSM.Outputs)
                                {
                                    if (o_Out.refID == o_AR.ID.ToString(m_Ci))
                                    {
                                        // A unit type other than 3 or 6 is left as it is; only a
                                        // mismatch between those two values and the job mode is
                                        // corrected, e.g. 6 under an ActivePower job becomes 3.
                                        if (o_AR.RefUnitTypeId == 6 &&
                                            o_job.jobMode == PDP_CONFIG.tPSRJobMode.ActivePower)
                                        {
                                            o_AR.RefUnitTypeId = 3;
                                        }
                                        else if (o_AR.RefUnitTypeId == 3 &&
                                       o_job.jobMode == PDP_CONFIG.tPSRJobMode.PhaseAngle)
                                        {
                                            o_AR.RefUnitTypeId = 6;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the element type of the first incidence whose Text equals text, or null when
        /// none matches. Enum.IsDefined checks names case-sensitively. If the stored type is not a
        /// tElementType name and has more than one character, the first character is dropped and
        /// the rest is tried. For instance a stored "xICCP" yields "ICCP" because ICCP is a member,
        /// while a value whose remainder names no member is returned unchanged. A one-character
        /// value is always returned as stored.
        /// </summary>
        public string GetElementType4Text(string text)
        {
            foreach (Common.Interfaces.Events.SIncidence o_incidence in this.Evnts.Incidence)
            {
                if (o_incidence.Text == text)
                {
                    if (!Enum.IsDefined(typeof(PDP_CONFIG.tElementType), o_incidence.ElementType) && (o_incidence.ElementType.Length > 1))
                    {
                        if (Enum.IsDefined(typeof(PDP_CONFIG.tElementType), o_incidence.ElementType.Substring(1)))  // skip the first char
                        {
                            return o_incidence.ElementType.Substring(1);
                        }
                    }
                    return o_incidence.ElementType;
                }
            }
            return null;
        }
        /// <summary>
        /// Enum-typed counterpart of GetElementType4Text, without the first-character fallback:
        /// Enum.Parse throws ArgumentException when the stored text is neither a member name nor a
        /// number. When no incidence has the given text, the result is default(tElementType), the
        /// enum value 0, which a caller cannot tell apart from a real match on that value.
        /// </summary>
        public PDP_CONFIG.tElementType GettElementType4Text(string text)
        {
            foreach (Common.Interfaces.Events.SIncidence o_incidence in this.Evnts.Incidence)
            {
                if (o_incidence.Text == text)
                {
                    return ((PDP_CONFIG.tElementType)Enum.Parse(typeof(PDP_CONFIG.tElementType), o_incidence.ElementType));
                }
            }
            return default(PDP_CONFIG.tElementType);
        }
        /// <summary>
        /// Returns the Key of the first incidence whose Text equals text, as a string, or null when
        /// no text matches; GettIncidenceKey4Text returns the parsed form.
        /// </summary>
        public string GetIncidenceKey4Text(string text)
        {
            foreach (Common.Interfaces.Events.SIncidence o_incidence in this.Evnts.Incidence)
            {
                if (o_incidence.Text == text)
                {
                    return o_incidence.Key.ToString();
                }
            }
            return null;
        }
        /// <summary>
        /// Parses the Key of the first incidence with matching text into tIncidenceKey; Enum.Parse
        /// throws ArgumentException for a key that is no member name. With no matching text it
        /// returns State_1, so a missing text and a real State_1 key look the same to the caller.
        /// </summary>
        public PDP_CONFIG.tIncidenceKey GettIncidenceKey4Text(string text)
        {
            foreach (Common.Interfaces.Events.SIncidence o_incidence in this.Evnts.Incidence)
            {
                if (o_incidence.Text == text)
                {
                    return ((PDP_CONFIG.tIncidenceKey)Enum.Parse(typeof(PDP_CONFIG.tIncidenceKey), o_incidence.Key));
                }
            }
            return PDP_CONFIG.tIncidenceKey.State_1;
        }
        /// <summary>
        /// Looks up a name by ID, searching measurements, then calculations, then application
        /// results, and returns the first name found, or an empty string. Each search stops after
        /// slot No*, so the default objects the constructor put beyond the counter are never
        /// matched. Because of this order, an ID used by both a measurement and a calculation
        /// resolves to the measurement's name.
        /// </summary>
        public string GetNameOfMeasurement(long measurementid)
        {
            int i = -1;
            foreach (Measurement o_Measurement in this.Measurements)
            {
                i++;
                // i is the position of the slot just taken from the array: with NoMeasurements 2,
                // slots 0, 1 and 2 are checked and slot 3 ends the loop. With an empty list (-1)
                // the first slot already ends it.
                if (i > this.NoMeasurements)
                {
                    break;
                }
                if (o_Measurement.ID == measurementid)
                {
                    return o_Measurement.Name;
                }
            }
            i = -1;
            foreach (Calculation o_Calc in this.Calculations)
            {
                i++;
                if (i > this.NoCalculations)
                {
                    break;
                }
                if (o_Calc.ID == measurementid)
                {
                    return o_Calc.Name;
                }
            }
            i = -1;
            foreach (ApplicationResult o_AR in this.ApplicationResults)
            {
                i++;
                if (i > this.NoApplicationResults)
                {
                    break;
                }
                if (o_AR.ID == measurementid)
                {
                    return o_AR.Name;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Reverse of GetNameOfMeasurement: exact, case-sensitive name match in the same order,
        /// measurements first. Returns 0 when no name matches, so callers cannot tell a missing
        /// name from an entry whose ID is 0.
        /// </summary>
        public long GetIdOfMeasurement(string name)
        {
            int i = -1;
            foreach (Measurement o_Measurement in this.Measurements)
            {
                i++;
                if (i > this.NoMeasurements)
                {
                    break;
                }
                if (o_Measurement.Name == name)
                {
                    return o_Measurement.ID;
                }
            }
            i = -1;
            foreach (Calculation o_Calc in this.Calculations)
            {
                i++;
                if (i > this.NoCalculations)
                {
                    break;
                }
                if (o_Calc.Name == name)
                {
                    return o_Calc.ID;
                }
            }
            i = -1;
            foreach (ApplicationResult o_AR in this.ApplicationResults)
            {
                i++;
                if (i > this.NoApplicationResults)
                {
                    break;
                }
                if (o_AR.Name == name)
                {
                    return o_AR.ID;
                }
            }
            return 0;
        }
        public void SaveChanges()
        {
        }
        public void SaveChanges(eProjectUpdateType module)
        {
        }
        /// <summary>
        /// These four objects exist from construction on; the copy constructor replaces them with
        /// the HCloner.DeepCopy results of the source's objects.
        /// </summary>
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.PowerSystemState _PSS = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.PowerSystemState();
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.SystemConfig _CommonV20Deprecated = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.SystemConfig();
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.UnitTypes _UT = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.UnitTypes();
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.Events _Evnts = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.Events();
        /// <summary>
        /// Capacities of the preallocated arrays. A counter holds the index of the last used slot,
        /// so it may reach cMax - 1 at most, and the add and duplicate methods refuse once it is
        /// there. cMaxPMUDevs also caps the PMU servers of one PDC server and the channels of one
        /// PMU server.
        /// </summary>
        const int cMaxPMUDevs = 100; // ab 23.nov.2005 - QAD Fix has to be 100, since 100 is allowed
        const int cMaxPMUs = 100;
        const int cMaxMeasurements = 4000;
        const int cMaxCalculations = 1000;
        const int cMaxApplicationResults = 1000;
        const int cMaxNoseCurves = 1000;
        const int cMaxPDCServers = 10;
        const int cMaxISD = 100;
        const int cMaxPSR = 100;
        const int cMaxFunctions = 100;
        /// <summary>
        /// Fixed-size arrays whose every slot holds an object after construction; the live part
        /// runs from slot 0 to the matching No* counter.
        /// </summary>
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.PMUDev[] _PMUDevs;
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.Measurement[] _Measurements;
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.Calculation[] _Calculations;
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult[] _ApplicationResults;
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.NoseCurve[] _NCs;
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.PDCServer[] _PDCServers;
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.ISD[] _ISDs;
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.PSR[] _PSRs;
        /// <summary>
        /// Sections in PDP_CONFIG form, null until assigned through their properties. IsIdUsed
        /// skips null statistics, psrs, iccp and opc, while Check_AR_Consistency and the PSR name
        /// checks read psrs.PSR directly and need psrs to be set.
        /// </summary>
        private PDP_CONFIG.PDP_CONFIGFunction[] _functions;
        private PDP_CONFIG.PDP_CONFIGUnitType[] _unittypes;
        private PDP_CONFIG.PDP_CONFIGEvents _events;
        private PDP_CONFIG.PDP_CONFIGCommon _commonV21;
        private PDP_CONFIG.PDP_CONFIGCommon _commonV20_2_V21_conversion_from_template = null;
        private PDP_CONFIG.PDP_CONFIGApplicationsPSRs _psrs;
        private PDP_CONFIG.PDP_CONFIGICCPServers _iccp;
        private PDP_CONFIG.PDP_CONFIGStatisticObjects _statistics;
        private PDP_CONFIG.PDP_CONFIGOPCDAServers _opc;
        private PDP_CONFIG.PDP_CONFIGCalculatedObjects _calcobjects;
        private PDP_CONFIG.PDP_CONFIGPMUDevice[] _PMUDevices;
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.Func[] _Functions;
        /// <summary>
        /// Helpers that the ICCP and OPC methods forward to. They start null and must be assigned
        /// before any forwarding method is called, or the call throws NullReferenceException.
        /// </summary>
        private ICCP_HELPER _iccp_helper;
        private PSR_HELPER _psr_helper;
        private STATISTICS_HELPER _statistics_helper;
        private OPC_HELPER _opc_helper;
        private TEMPLATE_EVENTS_HELPER _template_events_helper;
        private TEMPLATE_FUNCTIONS_HELPER _template_functions_helper;
        private TEMPLATE_UNITTYPES_HELPER _template_unittypes_helper;
        private COMMON_HELPER _common_helper = null;
        private PDP_CONFIG.PDP_CONFIGApplications _template_applications;
        private PDP_CONFIG.PDP_CONFIGICCPServers _template_iccp;
        private string _PDCServers_name = null;
        private string _Version = null;
        private int _internalPDCServerID = -1;
        private int _ISDsID = -1;
        private string _ProjectName = "";
        private uint _PSRsID = 0;
        private uint _PSRsMinTime = 0;
        private uint _PSRsMaxTime = 0;
        /// <summary>
        /// Counters start at -1, meaning the list is empty; a counter of n means n + 1 entries in
        /// slots 0 to n.
        /// </summary>
        private int _NoPMUDevs = -1;
        private int _NoMeasurements = -1;
        private int _NoCalculations = -1;
        private int _NoApplicationResults = -1;
        private int _NoNoseCurves = -1;
        private int _IDConfigData = -1;
        private int _NoPDCServers = -1;
        private int _NoISDs = -1;
        private int _NoUnitTypes = -1;
        private string _ISDsName = "";
        private int _NoPSRs = -1;
        private string _PSRsName = "";
        private int _NoFunctions = -1;
        /// <summary>
        /// Shared by all instances: each constructor raises it by one and hands the new value to
        /// IDConfigData, so the first instance in a process gets 0, the second 1, and so on.
        /// </summary>
        private static int NoConfigData = -1;
        /// <summary>
        /// Fills every slot of each fixed array with a new default object, so indexing up to cMax -
        /// 1 never meets null and counters can grow without allocating. Nine arrays are filled: 100
        /// PMU devices, 4000 measurements, 1000 calculations, 1000 application results, 100
        /// functions, 10 PDC servers, 1000 nose curves, 100 ISDs and 100 PSRs. The PDP_CONFIG
        /// sections and helpers stay null.
        /// </summary>
        public ConfigData()
        {
            NoConfigData = NoConfigData + 1;
            this.IDConfigData = ConfigData.NoConfigData;
            // A short index suffices because the largest capacity, 4000 measurements, is far below
            // 32767.
            short i = 0;
            this._PMUDevs = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.PMUDev[cMaxPMUDevs];
            i = 0;
            while (i < cMaxPMUDevs)
            {
                this._PMUDevs[i] = new PMUDev();
                i = (short)(i + 1);
            }

            this._Measurements  = new Measurement[cMaxMeasurements];
            i = 0;
            while(i<cMaxMeasurements)
            {
                this._Measurements[i] = new Measurement();
                i = (short)(i + 1);
            }

            this._Calculations = new Calculation[cMaxCalculations];
            i = 0;
            while (i < cMaxCalculations)
            {
                this._Calculations[i] = new Calculation();
                i = (short)(i + 1);
            }

            this._ApplicationResults  = new ApplicationResult[cMaxApplicationResults];
            i = 0;
            while (i < cMaxApplicationResults)
            {
                this._ApplicationResults[i] = new ApplicationResult();
                i = (short)(i + 1);
            }

            this._Functions = new Func[cMaxFunctions];
            i = 0;
            while (i < cMaxFunctions)
            {
                this._Functions[i] = new Func();
                i = (short)(i + 1);
            }

            this._PDCServers = new PDCServer[cMaxPDCServers];
            i = 0;
            while (i < cMaxPDCServers)
            {
                this._PDCServers[i] = new PDCServer();
                i = (short)(i + 1);
            }

            this._NCs= new NoseCurve[cMaxNoseCurves];
            i = 0;
            while (i < cMaxNoseCurves)
            {
                this._NCs[i] = new NoseCurve();
                i = (short)(i + 1);
            }

            this._ISDs = new ISD[cMaxISD];
            i = 0;
            while (i < cMaxISD)
            {
                this._ISDs[i] = new ISD();
                i = (short)(i + 1);
            }

            this._PSRs = new PSR[cMaxPSR];
            i = 0;
            while (i < cMaxPSR)
            {
                this._PSRs[i] = new PSR();
                i = (short)(i + 1);
            }
            // _Evnts already holds an instance from its field initializer; this replaces it with
            // another new Events object.
            this._Evnts = new Events();
        }
        /// <summary>
        /// Copies the counters and deep-copies the arrays from another configuration. The template,
        /// ICCP, PSR and helper references are not taken over and stay null. The project name stays
        /// at its default.
        /// </summary>
        public ConfigData(IConfigData original)
        {
            // The copy draws its own IDConfigData from the shared counter, so it never carries the
            // source's ID.
            NoConfigData = NoConfigData + 1;
            this.IDConfigData = ConfigData.NoConfigData;
            this._NoPMUDevs = original.NoPMUDevs;
            this._NoNoseCurves = original.NoNoseCurves;
            this._NoMeasurements = original.NoMeasurements;
            this._NoCalculations = original.NoCalculations;
            this._NoApplicationResults = original.NoApplicationResults;
            this._NoFunctions = original.NoFunctions;
            this._NoISDs = original.NoISDs;
            this._NoPSRs = original.NoPSRs;
            this._NoPDCServers = original.NoPDCServers;
            this._NoUnitTypes = original.NoUnitTypes;
            this._PDCServers_name = original.PDCServers_name;
            this._internalPDCServerID = original.internalPDCServerID;
            // DeepCopy copies a counted array only up to the count HCloner holds for its type.
            HCloner.LoadCounts(original);
            this._ISDsID = original.ISDsID;
            this._ISDsName = original.ISDsName;

            // The copy's arrays are the HCloner.DeepCopy results of the source's arrays. Version
            // is not taken over and stays null.
            this._Measurements = HCloner.DeepCopy<Measurement[]>(original.Measurements);
            this._Calculations = HCloner.DeepCopy<Calculation[]>(original.Calculations);
            this._CommonV20Deprecated = HCloner.DeepCopy<SystemConfig>(original.CommonV20Deprecated);
            this._NCs = HCloner.DeepCopy<NoseCurve[]>(original.NCs);
            this._PDCServers  = HCloner.DeepCopy<PDCServer[]>(original.PDCServers);
            this._ISDs = HCloner.DeepCopy<ISD[]>(original.ISDs);
            this._PSRsName = original.PSRsName;
            this._PSRsID = original.PSRsID;
            this._PSRsMaxTime = original.PSRsMaxTime;
            this._PSRsMinTime = original.PSRsMinTime;
            this._UT = HCloner.DeepCopy<UnitTypes>(original.UT);
            this._PSS = HCloner.DeepCopy<PowerSystemState>(original.PSS);
            this._PMUDevs = HCloner.DeepCopy<PMUDev[]>(original.PMUDevs);
            this._Evnts = HCloner.DeepCopy<Events>(original.Evnts);
            this._Functions = HCloner.DeepCopy<Func[]>(original.Functions);
            this._ApplicationResults = HCloner.DeepCopy<ApplicationResult[]>(original.ApplicationResults);
        }
        /// <summary>
        /// Finds the PMU device, PMU and reference slot whose RefID equals RefID, scanning devices
        /// 0 to NoPMUDevs, their PMUs 0 to NoPMUs and references 0 to NoRef, in that order. On true
        /// the three ref arguments hold the indices of the first match. On false they keep the loop
        /// exit values, e.g. iPMUDev ends at NoPMUDevs + 1, so callers must check the return value
        /// before using them.
        /// </summary>
        public bool GetAllIndices(uint RefID,
                                  ref short iPMUDev,
                                  ref short iPMU,
                                  ref short iRef)
        {
            for (iPMUDev = 0; iPMUDev <= this._NoPMUDevs; iPMUDev++)
            {
                for (iPMU = 0; iPMU <= this._PMUDevs[iPMUDev].NoPMUs; iPMU++)
                {
                    for (iRef = 0; iRef <= this._PMUDevs[iPMUDev].PMUs[iPMU].NoRef; iRef++)
                    {
                        if (this._PMUDevs[iPMUDev].PMUs[iPMU].Ref[iRef].RefID == RefID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the position of refID among one PMU's references 0 to NoRef, or -1. Unlike
        /// GetAllIndices, the device and PMU positions must already be known and must be valid
        /// indices.
        /// </summary>
        public short GetPMURefIndex(uint refID, short iPMUDev, short iPMU)
        {
            short ret = 0;
            while (ret <= this._PMUDevs[iPMUDev].PMUs[iPMU].NoRef)
            {
                if (this._PMUDevs[iPMUDev].PMUs[iPMU].Ref[ret].RefID == refID)
                {
                    return ret;
                }
                ret++;
            }
            return -1;
        }
        /// <summary>
        /// Deletes a calculation by ID and clears references to it in the remaining calculations.
        /// An ID of 0 instead removes refid from the power-system-state operand list, and that path
        /// returns false even after a removal. For a real ID the matching slot is overwritten with
        /// HCloner.DeepCopy results of its successors and NoCalculations drops by one; false means
        /// the ID was not found. Example: IDs 10, 20 and 30 in slots 0 to 2, delete 20: slot 1
        /// receives a copy of 30, the counter becomes 1, and slot 2 still holds the old 30 object
        /// outside the live range.
        /// </summary>
        public bool DeleteCalculation(uint uiCalcID, long refid)
        {
            int i = 0;
            int iCalcPos = -1;
            uint ui = 0u;
            if (uiCalcID == 0)
            {
                // A negative refid is refused before the operand list is searched.
                if (refid < 0)
                {
                    return false;
                }
                i = -1;
                foreach (long l in this.PSS.RefID)
                {
                    i++;
                    if (l == refid)
                    {
                        // RefID and Factor shift together, so each factor stays with its
                        // reference: with NoOperands 3 and a hit at 1, entries 2 and 3 move to 1
                        // and 2 and the counter becomes 2.
                        for (ui = (uint)i; ui < this.PSS.NoOperands; ui++)
                        {
                            this.PSS.RefID[ui] = this.PSS.RefID[ui + 1];
                            this.PSS.Factor[ui] = this.PSS.Factor[ui + 1];
                        }
                        this.PSS.NoOperands--;
                        break;
                    }
                }
                return false;
            }
            for (i = 0; i < this.NoCalculations + 1; i++)
            {
                if (this.Calculations[i].ID == uiCalcID)
                {
                    iCalcPos = i;
                    break;
                }
            }
            if (0 > iCalcPos)
            {
                return false;
            }
            for (i = iCalcPos; i < this.NoCalculations; i++)
            {
                this.Calculations[i] = HCloner.DeepCopy<Calculation>(this.Calculations[i + 1]);
            }
            this.NoCalculations -= 1;
            // now check whether one calc is using this calc as an operand
            for (i = 0; i < this.NoCalculations + 1; i++)
            {
                // Operands that pointed at the deleted calculation are set to 0 rather than
                // removed, so each calculation keeps its NoRefIDs and operand positions. Only
                // slots 0 to NoRefIDs are checked.
                for (ui = 0; ui < this.Calculations[i].NoRefIDs + 1; ui++)
                {
                    if ((uint)this.Calculations[i].Operands[(int)ui] == uiCalcID)
                    {
                        this.Calculations[i].Operands[(int)ui] = (Operand)0;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Appends MyCalculation, through HCloner.DeepCopy, after the last live calculation. It is
        /// refused if it is null or its ID already appears in slots 0 to NoCalculations; both
        /// refusals are reported through ErrorInfoHandler and return false.
        /// </summary>
        public bool AddNewCalculation(Calculation MyCalculation)
        {
            bool bRet = true;
            if (MyCalculation != null)
            {
                for (var i = 0; i < this.NoCalculations + 1; i++)
                {
                    if (this.Calculations[i].ID == MyCalculation.ID)
                    {
                        ErrorInfoHandler.Show(" ID of the new calculation already exists. ", "DuplicateCalculation");
                        bRet = false;
                        break;
                    }
                }
            }
            else
            {
                ErrorInfoHandler.Show(" The new calculation is not initialized. ", "DuplicateCalculation");
                bRet = false;
            }
            if (bRet)
            {
                this.NoCalculations += 1;
                // The counter rises first: with NoCalculations -1 the new calculation lands in
                // slot 0 and the counter becomes 0.
                this.Calculations[this.NoCalculations] = HCloner.DeepCopy<Calculation>(MyCalculation);
            }
            return bRet;
        }
        /// <summary>
        /// Accepts a name only if its first run of letters, digits, underscores and dollar signs is
        /// the whole name and at most 32 characters long. Examples: "Line_1$" passes; "Line-1"
        /// fails because the first run is "Line"; a 40-character name of allowed characters fails
        /// because the first match stops after 32 characters. Null or empty names fail at once.
        /// </summary>
        public Boolean Check4ValidICCPName(
            string name
            )
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            Boolean bVal = true;
            string pattern = @"([a-zA-Z0-9_$]{1,32})";     // NAME_PATTERN= [a-zA-Z0-9_$]{1,32}
            System.Text.RegularExpressions.RegexOptions options = RegexOptions.IgnoreCase;
            // IgnoreCase changes nothing here, because the character class already lists both
            // letter cases.
            MatchCollection matches = Regex.Matches(name, pattern, options);
            if (matches.Count < 1)
                bVal = false;
            else
            {
                foreach (Match match in matches)
                {
                    // Only the first match is inspected: if it equals the whole name the result
                    // stays true, otherwise it becomes false. The loop never reaches a second
                    // match.
                    if (! (match.Value != name))
                        break;
                    bVal = false;
                    break;
                }
            }
            return bVal;
        }

        /// <summary>
        /// Passes the call straight through to iccp_helper with its arguments unchanged, so
        /// iccp_helper must be assigned first.
        /// </summary>
        public bool UpdateICCPServerEventObject_4_2ndPage_after_DROP(IConfigData iconfigdata,
                                                     String FullPath,     // source
                                                     string current_seleciton_in_lefthand_tree, // destination
                                                     string into_objectname
                                                         )
        {
            return this._iccp_helper.UpdateICCPServerEventObject_4_2ndPage_after_DROP(iconfigdata,
                                                              FullPath,     // source
                                                              current_seleciton_in_lefthand_tree, // destination
                                                              into_objectname);
        }
        /// <summary>
        /// Forwards to the helper's UpdateSIGUARDEvents_4_2ndPage, whose name differs from this
        /// wrapper's; the arguments go through unchanged.
        /// </summary>
        public bool UpdateICCPServerEventObject_4_2ndPage(IConfigData iconfigdata,
                                                         string father, // like icc_p@subscribe
                                                         string object_name, // position
                                                         Boolean global,
                                                         string current_selection_in_lefthand_tree,
                                                         Boolean delete_me
                                                         )
        {
            return this._iccp_helper.UpdateSIGUARDEvents_4_2ndPage(iconfigdata,
                                                        father, // like icc_p@subscribe
                                                        object_name, // position
                                                        global,
                                                        current_selection_in_lefthand_tree,
                                                        delete_me
                                                        );
        }
        /// <summary>
        /// Thin wrapper over iccp_helper.UpdateSIGUARDEvent_4_2ndPage. The configuration acted on
        /// is the iconfigdata argument, which need not be this instance.
        /// </summary>
        public Boolean UpdateSIGUARDEvent_4_2ndPage(IConfigData iconfigdata,
                                                    string father,  // like the text from ekey
                                                    Boolean invert,
                                                    string current_selection_in_lefthand_tree,
                                                    PDP_CONFIG.tIncidenceKey ekey,
                                                    PDP_CONFIG.tElementType etype,
                                                    string refName,
                                                    Boolean delete_me)
        {
            return this._iccp_helper.UpdateSIGUARDEvent_4_2ndPage(iconfigdata,
                                                   father,  // like the text from ekey
                                                   invert,
                                                   current_selection_in_lefthand_tree,
                                                   ekey,
                                                   etype,
                                                   refName,
                                                   delete_me);
        }
        /// <summary>
        /// Overload taking only the page flags, an ID and a server name; like the other ICCP
        /// wrappers, it acts on the configuration passed in.
        /// </summary>
        public Boolean UpdateICCPServerObject(IConfigData iconfigdata,
                                              ICCP_1stPage_FLAGS flags,
                                              Int64 id,
                                              String Server)
        {
            return this._iccp_helper.UpdateICCPServerObject(iconfigdata,
                                             flags,
                                             id,
                                             Server);
        }
        /// <summary>
        /// The OPC wrappers, unlike the ICCP ones, always hand this instance to opc_helper.
        /// </summary>
        public Boolean UpdateOPCServerData(
            String name,
            String port
            )
        {
            return _opc_helper.UpdateOPCServerData(this, name, port);
        }
        /// <summary>
        /// Looks only at whether the iccp section is set; whether iccp_helper is assigned is a
        /// separate condition for the forwarding methods.
        /// </summary>
        public Boolean ICCPIsInitialized()
        {
            return (this._iccp != null);
        }
        /// <summary>
        /// Unlike ICCPIsInitialized, OPC readiness is decided by opc_helper itself, so opc_helper
        /// must already be assigned when this is asked.
        /// </summary>
        public Boolean OPCIsInitialized()
        {
            return _opc_helper.IsInitialized(this);
        }
        public Boolean UpdateOPCMeasurement(long id,
                                            Boolean invert)
        {
            return _opc_helper.UpdateOPCMeasurement(this, id, invert);
        }
        public Boolean DeleteOPCMeasurement(long id)
        {
            return _opc_helper.DeleteOPCMeasurement(this, id);
        }
        /// <summary>
        /// Full overload of UpdateICCPServerObject with offset, slope, invert and global settings;
        /// all nine values are forwarded unchanged.
        /// </summary>
        public Boolean UpdateICCPServerObject(
            IConfigData iconfigdata,
            Int64 id,
            String name,
            float offset,
            float slope,
            Boolean invert,
            Boolean global,
            ICCP_1stPage_FLAGS flags,
            String id_center
            )
        {
            return this._iccp_helper.UpdateICCPServerObject(iconfigdata, id, name, offset, slope, invert, global, flags, id_center);
        }
        /// <summary>
        /// Deletes the ICCP server data of this instance through iccp_helper.
        /// </summary>
        public Boolean DeleteICCPServer()
        {
            return this._iccp_helper.DeleteICCPServer(this);
        }
        /// <summary>
        /// Forwards the external association, the object path and the page flags unchanged to
        /// iccp_helper.
        /// </summary>
        public bool DeleteICCPServerObject(
                                            IConfigData iconfigdata,
                                            string id_center,    // external association 
                                            string id_object,     // like Station-Name/hwsswm1ctl00000101/LOC32RFL
                                            ICCP_1stPage_FLAGS flags
                                            )
        {
            return this._iccp_helper.DeleteICCPServerObject(iconfigdata, id_center, id_object, flags);
        }
        /// <summary>
        /// Maps the first-page flag to the incidence key of the matching event and deletes that
        /// event through iccp_helper, always with element type ICCP. Example: PROTECTION_TRIP
        /// selects ip_sgrd_protection_tripped. A flag without its own case falls back to
        /// State_not_used, which is still passed on to the helper.
        /// </summary>
        public bool DeleteICCPServerEventObject_4_1st_Page(
                                                           IConfigData iconfigdata,
                                                           string id_center,    // external association 
                                                           string id_object,     // like Station-Name/hwsswm1ctl00000101/LOC32RFL
                                                           ICCP_1stPage_FLAGS flags
                                                           )
        {
            PDP_CONFIG.tIncidenceKey keytype;
            switch (flags) // site switch //ip@sgrd:local or wide area "U31"
            {
                case ICCP_1stPage_FLAGS.SITE_SWITCH:                    
                    keytype = PDP_CONFIG.tIncidenceKey.ip_sgrd_site_switch_0_to_1;
                    break;
                case ICCP_1stPage_FLAGS.PROTECTION_PICKUP:
                    keytype = PDP_CONFIG.tIncidenceKey.ip_sgrd_protection_picked_up;
                    break;
                case ICCP_1stPage_FLAGS.PROTECTION_TRIP:
                    keytype = PDP_CONFIG.tIncidenceKey.ip_sgrd_protection_tripped;
                    break;
                case ICCP_1stPage_FLAGS.ISD_JOB_LOCAL:
                    keytype = PDP_CONFIG.tIncidenceKey.ip_sgrd_job_x_result_0_to_1_local;
                    break;
                case ICCP_1stPage_FLAGS.ISD_JOB_WIDE:
                    keytype = PDP_CONFIG.tIncidenceKey.ip_sgrd_job_x_result_0_to_1_wide_area;
                    break;
                case ICCP_1stPage_FLAGS.NOSE_CURVE:
                    keytype = PDP_CONFIG.tIncidenceKey.ip_sgrd_nosecurve_1_to_0;
                    break;
                case ICCP_1stPage_FLAGS.SITE_SWITCH_3P:
                    keytype = PDP_CONFIG.tIncidenceKey.ip_sgrd_three_site_phases_open;
                    break;
                default:
                    keytype = PDP_CONFIG.tIncidenceKey.State_not_used;
                    break;
            }
            return
                this._iccp_helper.DeleteSIGUARDEvent_4_1stPage(
                                                  iconfigdata,
                                                  id_center,
                                                  id_object,
                                                  keytype,
                                                  PDP_CONFIG.tElementType.ICCP
                                                  );
        }
        /// <summary>
        /// Finds the PDC server by internal ID in slots 0 to NoPDCServers, overwrites it with
        /// HCloner.DeepCopy results of each successor and lowers the counter. Returns false when no
        /// server has that ID. The former last slot keeps its object, now outside the live range.
        /// </summary>
        public Boolean DeletePDCServer(int internalID)
        {
            Int32 PDCServerPosition = -1;

            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID == internalID)
                {
                    PDCServerPosition = i;
                    break;
                }
            }

            var hasBeenDeleted = false;

            if (0 > PDCServerPosition)
            {
                return hasBeenDeleted;
            }
            for (var i = PDCServerPosition; i < this.NoPDCServers; i++)
            {
                this.PDCServers[i] = HCloner.DeepCopy<PDCServer>(this.PDCServers[i + 1]);
            }
            this.NoPDCServers -= 1;
            hasBeenDeleted = true;
            return hasBeenDeleted;
        }
        /// <summary>
        /// Regroups the channels of pmuserver by ChannelGroup. It first takes a copy, then walks
        /// the groups in the order Enum.GetValues returns them, which is by underlying value. For
        /// each group it writes every matching channel from the copy into the original array, from
        /// index 0 upwards. Channels keep their relative order within a group, null slots are
        /// skipped, and slots after the last one written keep their old contents. Always returns
        /// true; NoMeasurementChannels is not touched.
        /// </summary>
        public bool SortChannels(PMUServer pmuserver)
        {
            // Reading from the copy is needed because mcs is overwritten while the loops run;
            // reading from mcs itself would see channels that were already moved.
            var copiedpMUServer = HCloner.DeepCopy<PMUServer>(pmuserver);

            var mcs = pmuserver.PMUServerMCs;
            var mcscopied = copiedpMUServer.PMUServerMCs;
            var i = -1;
            foreach (ChannelGroup channelGr in Enum.GetValues(typeof(ChannelGroup)))
            {
                foreach (var pmuServerMС in mcscopied)
                {
                    if (pmuServerMС != null)
                    {
                        ChannelGroup type = ChannelGroup.Misc;
                        ChannelType ctype = ChannelType.MISC;
                        // A Type string that names a ChannelGroup is used directly; one naming
                        // only a ChannelType is mapped to its group below; anything else counts as
                        // Misc. Example: "PHASOR_VOLTAGE_MAGNITUDE" ends up in Voltage and
                        // "FREQUENCY_DEVIATION" in Digital.
                        if (Enum.IsDefined(typeof(ChannelGroup), pmuServerMС.Type))
                        {
                            type = (ChannelGroup)Enum.Parse(typeof(ChannelGroup), pmuServerMС.Type);
                        }
                        else
                        {
                            if (Enum.IsDefined(typeof(ChannelType), pmuServerMС.Type))
                            {
                                ctype = (ChannelType)Enum.Parse(typeof(ChannelType), pmuServerMС.Type);

                                switch (ctype)
                                {
                                    case ChannelType.PHASOR_VOLTAGE:
                                    case ChannelType.PHASOR_VOLTAGE_MAGNITUDE:
                                        type = ChannelGroup.Voltage;
                                        break;
                                    case ChannelType.PHASOR_POWER:
                                        type = ChannelGroup.Power;
                                        break;
                                    case ChannelType.ANALOG:
                                        type = ChannelGroup.Analog;
                                        break;
                                    case ChannelType.PHASOR_CURRENT:
                                        type = ChannelGroup.Current;
                                        break;
                                    case ChannelType.STATUS:
                                    case ChannelType.DIGITAL_WORD:
                                    case ChannelType.FREQUENCY_DEVIATION:
                                    case ChannelType.ANALOG_VALUE:
                                        type = ChannelGroup.Digital;
                                        break;
                                    default:
                                        type = ChannelGroup.Misc;
                                        break;
                                }
                            }
                        }
                        // Each channel falls into exactly one group, so across all group passes
                        // every non-null channel is written once, and i ends at the number of
                        // non-null channels minus one.
                        if (channelGr == type)
                        {
                            i = i + 1;
                            mcs[i] = HCloner.DeepCopy<PMUServerMC>(pmuServerMС);
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Deletes the PMU server at position pmu of the PDC server with the given internal ID,
        /// shifting later servers down with HCloner.DeepCopy and lowering NoPMUServers. A negative
        /// position or an unknown server returns false. pmu is an array position, not a PMU server
        /// ID.
        /// </summary>
        public Boolean DeletePMUServer(Int32 internalPDCServerId, Int32 pmu)
        {
            Int32 PDCServerPos = -1;
            Int32 PMUPos = -1;
            var found = false;

            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID == internalPDCServerId)
                {
                    PDCServerPos = i;
                    PMUPos = pmu;
                    if (PDCServerPos >= 0 && PMUPos >= 0)
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
                return false;
            for (var i = PMUPos; i < this.PDCServers[PDCServerPos].NoPMUServers; i++)
            {
                this.PDCServers[PDCServerPos].PMUServers[i] = HCloner.DeepCopy<PMUServer>(this.PDCServers[PDCServerPos].PMUServers[i + 1]);
            }
            this.PDCServers[PDCServerPos].NoPMUServers--;
            return found;
        }
        /// <summary>
        /// this.DeleteMC
        /// </summary>
        /// <param name="internalPDCServerID"></param>
        /// <param name="pmu_position"></param>
        /// <param name="mc_position"></param>
        /// <returns></returns>
        public Boolean DeleteMC(Int32 internalPDCServerID, Int32 pmu_position, Int32 mc_position)
        {
            Int32 PDCServerPosition = -1;
            Boolean found = false;

            // found needs both a server match and pmu_position >= 0, so a negative pmu_position
            // reports the server as not found; upMC and downMC use the same search.
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID == internalPDCServerID)
                {
                    PDCServerPosition = i;

                    if (PDCServerPosition >= 0 && pmu_position >= 0)
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
                return false;
            if (mc_position < 0)
                return false;
            // The counter drops before the shift, so the loop bound i <= new counter equals i <
            // old counter. With channels 0 to 3 and mc_position 1, the counter becomes 2 and slots
            // 1 and 2 receive copies of 2 and 3.
            this.PDCServers[PDCServerPosition].PMUServers[pmu_position].NoMeasurementChannels--;
            for (var i = mc_position; i <= this.PDCServers[PDCServerPosition].PMUServers[pmu_position].NoMeasurementChannels; i++)
            {
                this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[i] = HCloner.DeepCopy<PMUServerMC>(this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[i + 1]);
            }
            return found;
        }
        /// <summary>
        /// Moves the channel at mc_position one place towards the front by swapping it with its
        /// predecessor; position 0 cannot move and returns false. Slot mc_position - 1 receives the
        /// moved object itself, and slot mc_position receives a DeepCopy of the one it displaced.
        /// </summary>
        public Boolean upMC(Int32 internalPDCServerID, Int32 pmu_position, Int32 mc_position)
        {
            Int32 PDCServerPosition = -1;
            Boolean found = false;

            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID == internalPDCServerID)
                {
                    PDCServerPosition = i;

                    if (PDCServerPosition >= 0 && pmu_position >= 0)
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
                return false;
            if (mc_position < 1)
                return false;
            var temp = HCloner.DeepCopy<PMUServerMC>(this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[mc_position - 1]);
            this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[mc_position - 1] = this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[mc_position];
            this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[mc_position] = HCloner.DeepCopy<PMUServerMC>(temp);
            return found;
        }
        /// <summary>
        /// Mirror of upMC towards the end: swaps mc_position with mc_position + 1 and refuses the
        /// last live channel (mc_position &gt;= NoMeasurementChannels). Both slots here receive
        /// DeepCopy results.
        /// </summary>
        public Boolean downMC(Int32 internalPDCServerID, Int32 pmu_position, Int32 mc_position)
        {
            Int32 PDCServerPosition = -1;
            Boolean found = false;

            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID == internalPDCServerID)
                {
                    PDCServerPosition = i;

                    if (PDCServerPosition >= 0 && pmu_position >= 0)
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
                return false;
            if (mc_position >= this.PDCServers[PDCServerPosition].PMUServers[pmu_position].NoMeasurementChannels)
                return false;
            var temp = HCloner.DeepCopy<PMUServerMC>(this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[mc_position + 1]);
            this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[mc_position + 1] = HCloner.DeepCopy<PMUServerMC>(this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[mc_position]);
            this.PDCServers[PDCServerPosition].PMUServers[pmu_position].PMUServerMCs[mc_position] = HCloner.DeepCopy<PMUServerMC>(temp);
            return found;
        }
        /// <summary>
        /// Creates an empty PDC server with a fresh internal ID, no PMU servers (-1) and empty
        /// names, then appends it. With cMaxPDCServers 10 the counter can reach 9, so a tenth
        /// server is accepted and an eleventh is refused with a message.
        /// </summary>
        public Boolean NewPDCServer()
        {
            var newPDCServer = new PDCServer {internalPDCServerID = GenerateID4PDCServer()};
            newPDCServer.NoPMUServers = -1;
            newPDCServer.name = string.Empty;
            newPDCServer.PDCServerName = string.Empty;

            if (this.NoPDCServers >= cMaxPDCServers - 1)
            {
                ErrorInfoHandler.Show(
                    " You are not allowed to have more than " + cMaxPDCServers.ToString(m_Ci) + " PDCServers ",
                    "ConfigData.NewPDCServer");
                return false;
            }
            this.NoPDCServers += 1;
            this.PDCServers[this.NoPDCServers] = HCloner.DeepCopy<PDCServer>(newPDCServer);
            return true;
        }
        /// <summary>
        /// Appends an empty PMU server, with an empty station name, to the PDC server whose
        /// internal ID is pdc. The search has no break, so if two servers shared an internal ID the
        /// later one would be used. The list is refused past 100 PMU servers, the cMaxPMUDevs
        /// limit.
        /// </summary>
        public Boolean NewPMUServer(int pdc)
        {
            var newPMUServer = new PMUServer();
            Int32 i = -1;
            for (var j = 0; j <= this.NoPDCServers; j++)
            {
                if (this.PDCServers[j].internalPDCServerID == pdc)
                {
                    i = j;
                }
            }
            if (i < 0)
            {
                return false;
            }

            if (this.PDCServers[i].NoPMUServers >= cMaxPMUDevs - 1)
            {
                ErrorInfoHandler.Show(
                    " You are not allowed to have more than " + cMaxPMUDevs.ToString(m_Ci) + " PMUServers ",
                    "ConfigData.NewPMUServer");
                return false;
            }
            newPMUServer.stationName = string.Empty;
            this.PDCServers[i].NoPMUServers++;
            this.PDCServers[i].PMUServers[this.PDCServers[i].NoPMUServers] = HCloner.DeepCopy<PMUServer>(newPMUServer);
            return true;
        }
        /// <summary>
        /// this.NewMC
        /// </summary>
        /// <param name="pdc"></param>
        /// <param name="pmu"></param>
        /// <returns></returns>
        public Int32 NewMC(
                  Int32 pdc,
                  Int32 pmu
                  )
        {
            Int32 iPDC = -1;
            Int32 iPMU = -1;
            Boolean bFound = false;

            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID == pdc)
                {
                    iPDC = i;
                    iPMU = pmu;
                    if (iPDC >= 0 && iPMU >= 0)
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            if (!bFound)
            {
                return -1;
            }
            // Returns the index of the new channel, or -1. pmu is an array position, and the limit
            // reuses cMaxPMUDevs: with the counter at 98 the call succeeds and returns 99; at 99
            // it is refused with a message.
            if (this.PDCServers[iPDC].PMUServers[iPMU].NoMeasurementChannels >= cMaxPMUDevs - 1)
            {
                ErrorInfoHandler.Show("You are not allowed to have more than " + cMaxPMUDevs.ToString(m_Ci) + " Channels ", " ConfigData.NewMC");
                return -1;
            }
            var newMC = new PMUServerMC();
            this.PDCServers[iPDC].PMUServers[pmu].NoMeasurementChannels++;
            this.PDCServers[iPDC].PMUServers[pmu].PMUServerMCs[this.PDCServers[iPDC].PMUServers[pmu].NoMeasurementChannels] = HCloner.DeepCopy<PMUServerMC>(newMC);
            return this.PDCServers[iPDC].PMUServers[pmu].NoMeasurementChannels;
        }
        /// <summary>
        /// Appends a copy of the PDC server with internal ID id. The copy then gets a new internal
        /// ID and an empty internal name; its other fields, PDCServerName among them, are left as
        /// HCloner.DeepCopy produced them.
        /// </summary>
        public Boolean DuplicatePDCServer(int id)
        {
            var position = -1;
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID == id)
                {
                    position = i;
                    break;
                }
            }
            if (position < 0)
            {
                return false;
            }
            if (this.NoPDCServers >= cMaxPDCServers - 1)
            {
                ErrorInfoHandler.Show(
                    " You are not allowed to have more than " + cMaxPDCServers.ToString(m_Ci) +
                    " PDCServers ", "ConfigData.NewPDCServer");
                return false;
            }
            this.NoPDCServers += 1;
            this.PDCServers[this.NoPDCServers] = HCloner.DeepCopy<PDCServer>(this.PDCServers[position]);
            // The ID is generated after the counter rises, so the new slot, still carrying the
            // source's ID, is part of the scan; the result therefore differs from the IDs of both
            // servers.
            this.PDCServers[this.NoPDCServers].internalPDCServerID = this.GenerateID4PDCServer();
            this.PDCServers[this.NoPDCServers].name = string.Empty;
            return true;
        }


        /// <summary>
        /// Appends a copy of the PMU server at position pmu of the given PDC server to the end of
        /// its list. Unlike DuplicatePDCServer, no field of the copy is reset afterwards. The check
        /// No + 1 &gt;= 100 is the same as refusing at counter 99.
        /// </summary>
        public Boolean DuplicatePMUServer(Int32 pdc,
                                          Int32 pmu)
        {
            int ipdc = -1;
            int ipmu = -1;
            var found = false;
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID == pdc)
                {
                    ipdc = i;
                    ipmu = pmu;
                    if (ipdc >= 0 && ipmu >= 0)
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                return false;
            }
            if (this.PDCServers[ipdc].NoPMUServers + 1 >= cMaxPMUDevs)
            {
                ErrorInfoHandler.Show(
                    " You are not allowed to have more than " + cMaxPMUDevs.ToString(m_Ci) + " PMUServers. ", "ConfigData.DuplicatePMUServer");
                return false;
            }
            this.PDCServers[ipdc].NoPMUServers++;
            this.PDCServers[ipdc].PMUServers[this.PDCServers[ipdc].NoPMUServers] = HCloner.DeepCopy<PMUServer>(this.PDCServers[ipdc].PMUServers[ipmu]);
            return true;
        }
        /// <summary>
        /// Removes site site_id from the ISD whose ID prints as isd_id, and removes the job inputs
        /// that refer to it. Both arguments must be non-empty. The site slot is cleared, later
        /// sites shift down and NoSites drops by one; inputs of jobs 0 and 1 that refer to the site
        /// are shifted out the same way. Returns false when the site is not found or the ISD search
        /// runs past NoISDs, true otherwise.
        /// </summary>
        public Boolean DeleteSite(string isd_id, string site_id)
        {
            if (isd_id == null)
            {
                return false;
            }
            if (site_id == null)
            {
                return false;
            }
            if (isd_id == "")
            {
                return false;
            }
            if (site_id == "")
            {
                return false;
            }
            var i = 0;
            int iISD = 0;
            int iSite = 0;
            var pos = -1;
            // Convert.ToInt16 throws FormatException for a non-numeric site_id and
            // OverflowException outside -32768 to 32767; the parsed value is then compared with
            // each site's SiteID.
            short id = Convert.ToInt16(site_id, m_Ci);
            Boolean found = false;

            foreach (ISD o_ISD in this.ISDs)
            {
                // i tracks the array position of o_ISD, so ISDs[i] below is the same ISD as o_ISD.
                // Once i passes NoISDs, the remaining default slots are not searched.
                if (this.NoISDs < i)
                {
                    return found;
                }
                if (o_ISD.ID.ToString(m_Ci) == isd_id)
                {
                    for (iSite = 0; iSite <= o_ISD.NoSites; iSite++)
                    {
                        if (o_ISD.Site[iSite].SiteID == id)
                        {
                            // Clearing ID and active flag before the shift matters when the site
                            // is the last live one: the shift loop then does not run, and the slot
                            // keeps a cleared site outside the new range.
                            pos = iSite;
                            o_ISD.Site[iSite].SiteID = 0;
                            o_ISD.Site[iSite].IsActive = false;
                            break;
                        }
                    }
                    found = false;
                    if (0 > pos)
                    {
                        return found;
                    }
                    for (iSite = pos; iSite < o_ISD.NoSites; iSite++)
                    {
                        o_ISD.Site[iSite] = HCloner.DeepCopy<ISD.SSite>(o_ISD.Site[iSite + 1]);
                    }
                    o_ISD.NoSites--;
                    // Jobs 0 and 1 are handled because GenerateID4Site(string) adds one input per
                    // site to each of these two jobs; each job's NoInputs then drops by one for
                    // the removed site.
                    for (iISD = 0; iISD < 2; iISD++)
                    {
                        for (var i1 = 0; i1 <= this.ISDs[i].Job[iISD].NoInputs; i1++)
                        {
                            if (this.ISDs[i].Job[iISD].Input[i1].RefSiteID == id)
                            {
                                pos = i1;
                                this.ISDs[i].Job[iISD].Input[i1].RefSiteID = 0;
                                this.ISDs[i].Job[iISD].Input[i1].RefID = 0;
                                for (var i2 = pos; i2 < this.ISDs[i].Job[iISD].NoInputs; i2++)
                                {
                                    this.ISDs[i].Job[iISD].Input[i2] = HCloner.DeepCopy<ISD.SInput>(this.ISDs[i].Job[iISD].Input[i2 + 1]);
                                }
                            }
                        }
                        this.ISDs[i].Job[iISD].NoInputs -= 1;
                    }
                    break;
                }
                i++;
            }
            return true;
        }
        /// <summary>
        /// this.DeleteISD
        /// </summary>
        /// <param name="isd"></param>
        /// <returns></returns>
        public Boolean DeleteISD(int isd)
        {
            var iISDPos = -1;

            for (var i = 0; i <= this.NoISDs; i++)
            {
                if (this.ISDs[i].ID == isd)
                {
                    iISDPos = i;
                    break;
                }
            }
            var found = false;
            if (0 > iISDPos)
            {
                return found;
            }
            // Shifts the successors of the ISD with ID isd down with HCloner.DeepCopy and lowers
            // NoISDs, so its sites and jobs go with it; false means no ISD in 0 to NoISDs has that
            // ID.
            for (var i = iISDPos; i < this.NoISDs; i++)
            {
                this.ISDs[i] = HCloner.DeepCopy<ISD>(this.ISDs[i + 1]);
            }
            this.NoISDs -= 1;
            found = true;
            return found;
        }
        /// <summary>
        /// this.DeleteNoseCurve
        /// </summary>
        /// <param name="nc"></param>
        /// <returns></returns>
        public Boolean DeleteNoseCurve(int nc)
        {
            int iNCPos = -1;

            for (int i = 0; i <= this.NoNoseCurves; i++)
            {
                if (this.NCs[i].ID == nc)
                {
                    iNCPos = i;
                    break;
                }
            }
            bool found = false;
            if (0 > iNCPos)
            {
                return found;
            }
            // Same removal pattern for nose curves: shift the successors down, then lower
            // NoNoseCurves by one.
            for (int i = iNCPos; i < this.NoNoseCurves; i++)
            {
                this.NCs[i] = HCloner.DeepCopy<NoseCurve>(this.NCs[i + 1]);
            }
            this.NoNoseCurves -= 1;
            found = true;
            return found;
        }
        /// <summary>
        /// Appends an unnamed nose curve with an ID from GenerateID4NoseCurve. The counter can
        /// reach 999, so up to 1000 curves fit.
        /// </summary>
        public Boolean NewNoseCurve()
        {
            var newNC = new NoseCurve();
            newNC.ID = GenerateID4NoseCurve();
            newNC.Name = string.Empty;
            if (this.NoNoseCurves >= cMaxNoseCurves - 1)
            {
                ErrorInfoHandler.Show(" You are not allowed to have another NoseCurve ", "NewNoseCurve");
                return false;
            }
            this.NoNoseCurves += 1;
            this.NCs[this.NoNoseCurves] = HCloner.DeepCopy<NoseCurve>(newNC);
            return true;
        }
        /// <summary>
        /// this.DuplicateNoseCurve
        /// </summary>
        /// <param name="nc"></param>
        /// <returns></returns>
        public Boolean DuplicateNoseCurve(int nc)
        {
            int iNCPos = -1;

            for (int i = 0; i <= this.NoNoseCurves; i++)
            {
                if (this.NCs[i].ID == nc)
                {
                    iNCPos = i;
                    break;
                }
            }
            bool found = false;
            if (0 > iNCPos)
            {
                return found;
            }
            // The copy gets a new ID before the capacity check, but nothing is stored unless the
            // check passes; the name is not changed here.
            NoseCurve newNC = HCloner.DeepCopy<NoseCurve>(this.NCs[iNCPos]);
            newNC.ID = this.GenerateID4NoseCurve();
            if (this.NoNoseCurves >= cMaxNoseCurves - 1)
            {
                ErrorInfoHandler.Show(
                    " You are not allowed to have another NoseCurve ",
                    "NewNoseCurve");
                return false;
            }
            this.NCs[this.NoNoseCurves + 1] = HCloner.DeepCopy<NoseCurve>(newNC);
            this.NoNoseCurves += 1;
            found = true;
            return found;
        }
        /// <summary>
        /// Appends an unnamed ISD with an ID from GenerateID4ISD; at most 100 ISDs fit.
        /// </summary>
        public Boolean NewISD()
        {
            var newISD = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.ISD();
            newISD.ID = this.GenerateID4ISD();
            newISD.Name = string.Empty;
            if (this.NoISDs >= cMaxISD - 1)
            {
                ErrorInfoHandler.Show(
                    " You are not allowed to have another ISD ", "NewISD");
                return false;
            }
            this.NoISDs += 1;
            this.ISDs[this.NoISDs] = HCloner.DeepCopy<ISD>(newISD);

            // Set on the stored slot after the DeepCopy call. NoJobs 1 follows the last-index
            // convention, meaning jobs 0 and 1, the two jobs that DeleteSite and
            // GenerateID4Site(string) handle; ConfigTestGenerator uses the same NoJobs and
            // timeout.
            this.ISDs[this.NoISDs].NoJobs = 1;
            this.ISDs[this.NoISDs].Timeout = 2000.0;

            return true;
        }
        /// <summary>
        /// Self-test for HCloner.TurboCopy. It changes fields of the copy's first ISD and first
        /// nose curve and reports, through ErrorInfoHandler, each field that still equals the
        /// original, which would mean both share an object. It always returns true, so failures
        /// show only as messages. It also changes this instance: NCs[0] becomes a LINE curve with
        /// line values 5 to 8.
        /// </summary>
        public Boolean DeepCopyTest()
        {
            IConfigData test_ic = HCloner.TurboCopy(this);
            test_ic.ISDs[0].Job[0].IsActive = !this.ISDs[0].Job[0].IsActive;
            test_ic.ISDs[0].Job[0].Type = (this.ISDs[0].Job[0].Type == ISD.EType.Dynamic)
                                   ? ISD.EType.Static
                                   : ISD.EType.Dynamic;
            if (test_ic.ISDs[0].Job[0].IsActive == this.ISDs[0].Job[0].IsActive)
            {
                ErrorInfoHandler.Show(
                    "test_ic.ISDs[0].Job[0].IsActive",
                    " Your Deepcopy does not handle references the way it should.");
            }
            if (test_ic.ISDs[0].Job[0].Type == this.ISDs[0].Job[0].Type)
            {
                ErrorInfoHandler.Show(
                    "test_ic.ISDs[0].Job[0].Type ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            test_ic.ISDs[0].Job[0].Limits[0].IsActive = !this.ISDs[0].Job[0].Limits[0].IsActive;
            if (test_ic.ISDs[0].Job[0].Limits[0].IsActive == this.ISDs[0].Job[0].Limits[0].IsActive)
            {
                ErrorInfoHandler.Show(
                    "test_ic.ISDs[0].Job[0].Limits[0].IsActive ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            test_ic.ISDs[0].Job[0].Limits[0].Used = !this.ISDs[0].Job[0].Limits[0].Used;
            if (test_ic.ISDs[0].Job[0].Limits[0].Used == this.ISDs[0].Job[0].Limits[0].Used)
            {
                ErrorInfoHandler.Show(
                    "test_ic.ISDs[0].Job[0].Limits[0].Used ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            // Doubling detects a change only for a non-zero limit; a value of 0 doubles to 0 and
            // is reported even when the objects are separate.
            test_ic.ISDs[0].Job[0].Limits[0].Value = this.ISDs[0].Job[0].Limits[0].Value * 2;
            if (test_ic.ISDs[0].Job[0].Limits[0].Value == this.ISDs[0].Job[0].Limits[0].Value)
            {
                ErrorInfoHandler.Show(
                    "test_ic.ISDs[0].Job[0].Limits[0].Value ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            test_ic.ISDs[0].Site[0].IsActive = !this.ISDs[0].Site[0].IsActive;
            if (test_ic.ISDs[0].Site[0].IsActive == this.ISDs[0].Site[0].IsActive)
            {
                ErrorInfoHandler.Show(
                    "test_ic.ISDs[0].Site[0].IsActive ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            test_ic.ISDs[0].Site[0].SiteID = this.ISDs[0].Site[0].SiteID + 1u;
            if (test_ic.ISDs[0].Site[0].SiteID == this.ISDs[0].Site[0].SiteID)
            {
                ErrorInfoHandler.Show(
                    "test_ic.ISDs[0].Site[0].SiteID  ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            // The copy gets 1 to 4 and this instance 5 to 8, so a shared Line object shows up as
            // equal values after the second set of writes.
            test_ic.NCs[0].Type = Siemens.Energy.Siguard.Engineer.Common.Interfaces.NoseCurve.NCType.LINE;
            this.NCs[0].Type = Siemens.Energy.Siguard.Engineer.Common.Interfaces.NoseCurve.NCType.LINE;
            test_ic.NCs[0].Line.BMicroSiemens = 1;
            test_ic.NCs[0].Line.GMicroSiemens = 2;
            test_ic.NCs[0].Line.ROhm = 3;
            test_ic.NCs[0].Line.XOhm = 4;
            this.NCs[0].Line.BMicroSiemens = 5;
            this.NCs[0].Line.GMicroSiemens = 6;
            this.NCs[0].Line.ROhm = 7;
            this.NCs[0].Line.XOhm = 8;

            if (test_ic.NCs[0].Line.BMicroSiemens == this.NCs[0].Line.BMicroSiemens)
            {
                ErrorInfoHandler.Show(
                    "test_ic.NCs[0].Line  ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            if (test_ic.NCs[0].Line.GMicroSiemens == this.NCs[0].Line.GMicroSiemens)
            {
                ErrorInfoHandler.Show(
                    "test_ic.NCs[0].Line  ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            if (test_ic.NCs[0].Line.ROhm == this.NCs[0].Line.ROhm)
            {
                ErrorInfoHandler.Show(
                    "test_ic.NCs[0].Line  ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            if (test_ic.NCs[0].Line.XOhm == this.NCs[0].Line.XOhm)
            {
                ErrorInfoHandler.Show(
                    "test_ic.NCs[0].Line  ",
                    " Your Deepcopy does not handle references the way it should.");
            }
            return true;
        }
        /// <summary>
        /// this.DuplicateISD
        /// </summary>
        /// <param name="isd"></param>
        /// <returns></returns>
        public Boolean DuplicateISD(int isd)
        {
            int iISDPos = -1;

            for (int i = 0; i <= this.NoISDs; i++)
            {
                if (this.ISDs[i].ID == isd)
                {
                    iISDPos = i;
                    break;
                }
            }
            bool found = false;
            if (0 > iISDPos)
            {
                return found;
            }
            // As with nose curves, the new ID is generated from the current ISDs before anything
            // is appended, and the copy's name is not changed.
            var newISD = HCloner.DeepCopy<ISD>(this.ISDs[iISDPos]);
            newISD.ID = this.GenerateID4ISD();
            if (this.NoISDs >= cMaxISD - 1)
            {
                ErrorInfoHandler.Show(
                    " You are not allowed to have another ISD ", "NewISD");
                return false;
            }
            this.ISDs[this.NoISDs + 1] = HCloner.DeepCopy<ISD>(newISD);
            this.NoISDs += 1;
            found = true;
            return found;
        }
        /// <summary>
        /// True when another nose curve, identified by its ID printed in invariant culture, already
        /// uses name; the curve whose ID prints as id is ignored, so keeping a curve's own name is
        /// allowed. Slot 0 is compared before the counter check, even when NoNoseCurves is -1.
        /// </summary>
        public Boolean NCNameIsDuplicate(string name, string id)
        {
            var i = 0;
            foreach (var entry in this.NCs)
            {
                if ((entry.Name == name) && (entry.ID.ToString(m_Ci) != id))
                {
                    return true;
                }
                i++;
                if (i > this.NoNoseCurves)
                {
                    break;
                }
            }
            return false;
        }
        /// <summary>
        /// Same test over the whole psrs.PSR array, which needs psrs to be set; the PSR whose psrID
        /// prints as id is skipped.
        /// </summary>
        public Boolean PSRNameIsDuplicate(string name, string id)
        {
            foreach (var entry in this.psrs.PSR)
            {
                if ((entry.psrID.ToString(m_Ci) != id) && (entry.name == name))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks job names only inside the PSR whose psrID prints as psrid, skipping the job whose
        /// psrID prints as id. Returns false both when that PSR has no clash and when no PSR has
        /// that ID.
        /// </summary>
        public Boolean JobNameIsDuplicate(string name, string id, string psrid)
        {
            foreach (var entry in this.psrs.PSR)
            {
                if (entry.psrID.ToString(m_Ci) == psrid)
                {
                    foreach (var job in entry.Jobs)
                    {
                        if ((job.psrID.ToString(m_Ci) != id) && (job.name == name))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Same scheme as NCNameIsDuplicate over the ISDs, with the same slot-0 behaviour on an
        /// empty list.
        /// </summary>
        public Boolean ISDNameIsDuplicate(string name, string id)
        {
            var i = 0;
            foreach (var entry in this.ISDs)
            {
                if ((entry.Name == name) && (entry.ID.ToString(m_Ci) != id))
                {
                    return true;
                }
                i++;
                if (i > this.NoISDs)
                {
                    break;
                }
            }
            return false;
        }
        /// <summary>
        /// Compares PDCServerName across live servers, skipping the server being edited, whose
        /// internal ID is given as a string.
        /// </summary>
        public Boolean PDCServerNameIsDuplicate(string name, string internalpdcServerId)
        {
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].PDCServerName == name && internalpdcServerId != this.PDCServers[i].internalPDCServerID.ToString(m_Ci))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same as PDCServerNameIsDuplicate, but on the internal name field.
        /// </summary>
        public Boolean PDCInternalNameIsDuplicate(string name, string internalpdcServerId)
        {
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].name == name && internalpdcServerId != this.PDCServers[i].internalPDCServerID.ToString(m_Ci))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same scheme on PDCServerID, compared as invariant-culture strings.
        /// </summary>
        public Boolean PDCServerIDIsDuplicate(string id, string internalpdcServerId)
        {
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if ((this.PDCServers[i].PDCServerID.ToString(m_Ci) == id) && (internalpdcServerId != this.PDCServers[i].internalPDCServerID.ToString(m_Ci)))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when the PDC server with the given internal ID shows the same local and remote
        /// address text and either uses udp, where the ports do not matter, or has equal local and
        /// remote ports. An unknown internal ID gives false.
        /// </summary>
        public Boolean Remote_identical_2_LocalAddress(string internalid)
        {
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID.ToString(m_Ci) == internalid)
                {
                    if (this.PDCServers[i].localAddr.ToString() == this.PDCServers[i].remoteAddr.ToString())
                    {
                        if (this.PDCServers[i].CommType == Siemens.Energy.Siguard.Engineer.Common.Interfaces.PMUDev.eCommTypes.udp.ToString())
                        {
                            return true;
                        }
                        else if (this.PDCServers[i].localPort == this.PDCServers[i].remotePort)
                        {
                            return true; // duplicate ports at same ip address: Major problems (real live systems)
                        }
                    }
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// pmuinarray is the array position of the PMU server being edited, given as a string, so
        /// it is compared with j printed in invariant culture. Returns false when the PDC server is
        /// unknown.
        /// </summary>
        public Boolean PMUStationNameIsDuplicate(string stationname, string internalpdcServerId, string pmuinarray)
        {
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID.ToString(m_Ci) == internalpdcServerId)
                {
                    for (var j = 0; j <= this.PDCServers[i].NoPMUServers; j++)
                    {
                        if (this.PDCServers[i].PMUServers[j].stationName == stationname && j.ToString(m_Ci) != pmuinarray)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Same scheme as PMUStationNameIsDuplicate, on the PMUServerID of the PMU servers of one
        /// PDC server.
        /// </summary>
        public Boolean PMUServerIDIsDuplicate(string internalpdcServerId, string pmuServerId, string pmuinarray)
        {
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (this.PDCServers[i].internalPDCServerID.ToString(m_Ci) == internalpdcServerId)
                {
                    for (var j = 0; j <= this.PDCServers[i].NoPMUServers; j++)
                    {
                        if (this.PDCServers[i].PMUServers[j].PMUServerID.ToString(m_Ci)
                            == pmuServerId && j.ToString(m_Ci) != pmuinarray)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Writes into each measurement the position of the PMU reference that carries its ID:
        /// device index, PMU index and the reference's Index. Every reference is compared with
        /// every live measurement without stopping at a hit, so if several references carry the
        /// same ID the last one wins. ConfigTestGenerator_NewMeasurement puts the device ID into
        /// RefPMUDev and RefPMU, and this pass replaces them with array positions.
        /// </summary>
        public void UpdateMeasurementCrossReferences()
        {
            short i = 0;
            short j = 0;
            short k = 0;
            short l = 0;
            for (i = 0; i <= this._NoPMUDevs; i++)
            {
                for (j = 0; j <= this._PMUDevs[i].NoPMUs; j++)
                {
                    for (k = 0; k <= this._PMUDevs[i].PMUs[j].NoRef; k++)
                    {
                        for (l = 0; l <= this._NoMeasurements; l++)
                        {
                            if (this._Measurements[l].ID == this._PMUDevs[i].PMUs[j].Ref[k].RefID)
                            {
                                this._Measurements[l].RefPMUDev = i;
                                this._Measurements[l].RefPMU = j;
                                this._Measurements[l].RefIndex = this._PMUDevs[i].PMUs[j].Ref[k].Index;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks a given ID wether it is used somewhere in the configuration
        /// </summary>
        /// <param name="id"></param>
        /// <returns>true if the id is already used</returns>
        public bool IsIdUsed(uint id)
        {
            // ret never changes, so every early return means the ID is used. The order is PSS,
            // measurements, calculations, nose curves, analog statistics, application results,
            // PSRs with their jobs, modes and outputs, ICCP servers with their objects and events,
            // and finally the OPC server IDs; null optional sections are skipped.
            var ret = true;
            //check PSS
            if (id == this.PSS.ID)
            {
                return ret;
            }
            //check measurements
            for (int i = 0; i <= this.NoMeasurements; i++)
            {
                if (id == this.Measurements[i].ID)
                {
                    return ret;
                }
            }
            //check calculations
            for (int i = 0; i <= this.NoCalculations; i++)
            {
                if (id == this.Calculations[i].ID)
                {
                    return ret;
                }
            }
            //check nosecurve
            for (int i = 0; i <= this.NoNoseCurves; i++)
            {
                if (id == this.NCs[i].ID)
                {
                    return ret;
                }
            }
            //check statistics
            if (this.statistics != null && this.statistics.Items != null)
            {
                // Only analog statistic items count; other item types with the same id do not mark
                // it as used.
                foreach (PDP_CONFIG.tMeasurement meas in this.statistics.Items)
                {
                    PDP_CONFIG.PDP_CONFIGStatisticObjectsStatisticAnalog statmeas = meas as PDP_CONFIG.PDP_CONFIGStatisticObjectsStatisticAnalog;
                    if (statmeas != null && id == (uint)meas.id)
                    {
                        return ret;
                    }
                }
            }
            //check results
            for (int i = 0; i <= this.NoApplicationResults; i++)
            {
                if (id == this.ApplicationResults[i].ID)
                {
                    return ret;
                }
            }
            //check PSRs
            if (this.psrs != null)
            {
                foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR o_PSR in this.psrs.PSR)
                {
                    if (this.psrs.PSR == null)
                    {
                        break;
                    }
                    // PSR and job IDs are compared through an int cast of id, while mode IDs and
                    // output refIDs are strings, so id is printed in invariant culture for those.
                    if ((int)id == o_PSR.psrID)
                    {
                        return ret;
                    }
                    if (o_PSR.Jobs == null)
                    {
                        break;
                    }
                    foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob o_PSRJob in o_PSR.Jobs)
                    {
                        if ((int)id == o_PSRJob.psrID)
                        {
                            return ret;
                        }
                        if (o_PSRJob.PSModes != null && o_PSRJob.PSModes.PSMode != null)
                        {
                            foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode o_PSMode in o_PSRJob.PSModes.PSMode)
                            {
                                if (id.ToString(m_Ci) == o_PSMode.psrID)
                                {
                                    return ret;
                                }
                                foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput o_PSOutput in o_PSMode.Outputs)
                                {
                                    if (o_PSOutput.refID == id.ToString(m_Ci))
                                    {
                                        return ret;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //check iccp obj ids
            if (this.iccp != null && this.iccp.ICCPServer != null)
            {
                foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServer o_ICCP in this.iccp.ICCPServer)
                {
                    if (o_ICCP.iccpID.ToString(m_Ci) == id.ToString(m_Ci))
                    {
                        return ret;
                    }
                    if (o_ICCP.ICCPServerData != null && o_ICCP.ICCPServerData.ICCPServerObjects != null)
                    {
                        foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerObject o_ICCP_OBJ in o_ICCP.ICCPServerData.ICCPServerObjects)
                        {
                            if (o_ICCP_OBJ.refID.ToString(m_Ci) == id.ToString(m_Ci))
                            {
                                return ret;
                            }
                        }
                    }
                    if (o_ICCP.ICCPServerData != null && o_ICCP.ICCPServerData.ICCPServerEventObjects != null)
                    {
                        foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObject o_ICCP_EVN in o_ICCP.ICCPServerData.ICCPServerEventObjects)
                        {
                            foreach (PDP_CONFIG.PDP_CONFIGICCPServersICCPServerICCPServerDataICCPServerEventObjectSIGUARDEvent o_ICCP_SIG in o_ICCP_EVN.SIGUARDEvent)
                            {
                                if (o_ICCP_SIG.refElementID.ToString(m_Ci) == id.ToString(m_Ci))
                                {
                                    return ret;
                                }
                            }
                        }
                    }
                }
            }

            //check opc ids
            if (this.opc != null && (this.opc.opcdaID == id.ToString(m_Ci) || this.opc.OPCDAServer != null && this.opc.OPCDAServer.opcdaID == id.ToString(m_Ci)))
            {
                return ret;
            }

            return false;                    // id not used; create a new one

        }
        public void ConfigTestGenerator(uint NoNewID)
        {
            try
            {
                // no Calculations   Each PMUDevice gets a certain amount of calculations
                uint NoCalcs_PerPMUDev = 10;

                // Calculation IDs start above NoNewID * 1000 and run on across devices: with
                // NoNewID 2, device 1 gets 2001 to 2010 and device 2 gets 2011 to 2020.
                uint NoRefID = NoNewID * 1000;
                uint iRefID = 0;
                uint iRefID_a = 0;
                uint iRefID_b = 0;
                uint iRefID_c = 0;

                var iPort = (ushort)0;
                int iRefIDPosition = -1;
                string ip;
                NoCalculations = -1;
                NoISDs = -1;
                NoMeasurements = -1;
                NoNoseCurves = -1;
                NoPMUDevs = -1;

                for (uint i = 1; i <= NoNewID; i++)
                {
                    ip = "127.0.0.1";
                    iPort = (ushort)(4700 + i);

                    // creation PMUDev
                    NoPMUDevs = NoPMUDevs + 1;
                    this.PMUDevs[NoPMUDevs] = new PMUDev(i * 10);
                    this.PMUDevs[NoPMUDevs].IPAddr = System.Net.IPAddress.Parse(ip);
                    this.PMUDevs[NoPMUDevs].IPPort = iPort;
                    this.PMUDevs[NoPMUDevs].PMUDevID = (short)(i * 10);
                    this.PMUDevs[NoPMUDevs].name = "Perf" + i.ToString("00#", m_Ci);

                    ConfigTestGenerator_NewPMU(this.PMUDevs[NoPMUDevs].NoPMUs, (i * 10) + 1, (uint)this.PMUDevs[NoPMUDevs].PMUDevID, this.PMUDevs[NoPMUDevs].name);

                    // The counter is reset per device but set to iRefIDPosition after each
                    // device's ten calculations, so after the last device it is 10 * NoNewID - 1.
                    this.NoCalculations = -1;
                    for (uint c = 0; c < NoCalcs_PerPMUDev; c++)   // das ganze iteriert 10 mal fuer jeden Perf Pmudevice
                    {
                        iRefIDPosition = iRefIDPosition + 1;
                        iRefID = NoRefID + (uint)iRefIDPosition + 1;

                        // creation Calculations
                        this.Calculations[iRefIDPosition] = new Calculation();
                        this.Calculations[iRefIDPosition].Type = Calculation.CTypes.PHA;
                        this.Calculations[iRefIDPosition].Archive = false;
                        this.Calculations[iRefIDPosition].ID = iRefID;
                        this.Calculations[iRefIDPosition].Factor = 1.0;
                        this.Calculations[iRefIDPosition].Name = "Perf" + i.ToString("00#", m_Ci) + "/";
                        this.Calculations[iRefIDPosition].UnitMultiplier = 0;
                        switch (c)
                        {
                            case 0:
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "Upos";
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 2;
                                this.Calculations[iRefIDPosition].RefFunctionID = 15;
                                this.Calculations[iRefIDPosition].NoRefIDs = 2;
                                for (short j = 0; j < 3; j++)
                                {
                                    // Operand IDs are PMUDevID * cMaxPDCServers plus an offset;
                                    // with cMaxPDCServers 10 this matches the PMUDevID * 10 + n
                                    // numbering ConfigTestGenerator_NewPMU gives the measurements.
                                    // For device 1 (PMUDevID 10) the operands are 101, 102 and
                                    // 103, its first three voltages; NoRefIDs 2 means three
                                    // operands in the last-index convention.
                                    this.Calculations[iRefIDPosition].Operands[j] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + (j + 1)));
                                }
                                break;
                            case 1:
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "Uneg";
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 2;
                                this.Calculations[iRefIDPosition].RefFunctionID = 16;
                                this.Calculations[iRefIDPosition].NoRefIDs = 2;
                                for (short j = 0; j < 3; j++)
                                {
                                    this.Calculations[iRefIDPosition].Operands[j] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + (j + 1)));
                                }
                                break;
                            case 2:
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "Uzero";
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 2;
                                this.Calculations[iRefIDPosition].RefFunctionID = 17;
                                this.Calculations[iRefIDPosition].NoRefIDs = 2;
                                for (short j = 0; j < 3; j++)
                                {
                                    this.Calculations[iRefIDPosition].Operands[j] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + (j + 1)));
                                }
                                break;
                            case 3:
                                this.Calculations[iRefIDPosition].Type = Calculation.CTypes.SUM;
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "P";
                                this.Calculations[iRefIDPosition].Factor = 0.57735;
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 3;
                                this.Calculations[iRefIDPosition].RefFunctionID = 12;
                                this.Calculations[iRefIDPosition].NoRefIDs = 5;
                                for (short j = 0; j < 6; j++)
                                {
                                    // GetRefIDfromCalc interleaves voltage and current offsets, so
                                    // for device 1 the six operands are 101, 121, 102, 122, 103
                                    // and 123, the first three voltages and currents in pairs.
                                    this.Calculations[iRefIDPosition].Operands[j] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + GetRefIDfromCalc(j)));
                                }
                                break;
                            case 4:
                                this.Calculations[iRefIDPosition].Type = Calculation.CTypes.SUM;
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "Q";
                                this.Calculations[iRefIDPosition].Factor = 0.57735;
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 4;
                                this.Calculations[iRefIDPosition].RefFunctionID = 13;
                                this.Calculations[iRefIDPosition].NoRefIDs = 5;
                                for (short j = 0; j < 6; j++)
                                {
                                    this.Calculations[iRefIDPosition].Operands[j] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + GetRefIDfromCalc(j)));
                                }
                                break;
                            case 5:
                                this.Calculations[iRefIDPosition].Type = Calculation.CTypes.SUM;
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "S";
                                this.Calculations[iRefIDPosition].Factor = 0.57735;
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 5;
                                this.Calculations[iRefIDPosition].RefFunctionID = 14;
                                this.Calculations[iRefIDPosition].NoRefIDs = 5;
                                for (short j = 0; j < 6; j++)
                                {
                                    this.Calculations[iRefIDPosition].Operands[j] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + GetRefIDfromCalc(j)));
                                }
                                break;
                            case 6:
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "U12";
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 2;
                                this.Calculations[iRefIDPosition].RefFunctionID = 01;
                                // The line-to-line calculations take two operands (NoRefIDs 1);
                                // their IDs are kept in iRefID_a to iRefID_c for case 9.
                                this.Calculations[iRefIDPosition].NoRefIDs = 1;
                                this.Calculations[iRefIDPosition].Operands[0] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + 1));
                                this.Calculations[iRefIDPosition].Operands[1] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + 2));
                                iRefID_a = iRefID;
                                break;
                            case 7:
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "U23";
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 2;
                                this.Calculations[iRefIDPosition].RefFunctionID = 01;
                                this.Calculations[iRefIDPosition].NoRefIDs = 1;
                                this.Calculations[iRefIDPosition].Operands[0] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + 2));
                                this.Calculations[iRefIDPosition].Operands[1] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + 3));
                                iRefID_b = iRefID;
                                break;
                            case 8:
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "U31";
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 2;
                                this.Calculations[iRefIDPosition].RefFunctionID = 01;
                                this.Calculations[iRefIDPosition].NoRefIDs = 1;
                                this.Calculations[iRefIDPosition].Operands[0] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + 3));
                                this.Calculations[iRefIDPosition].Operands[1] = new Operand((uint)((this.PMUDevs[NoPMUDevs].PMUDevID * cMaxPDCServers) + 1));
                                iRefID_c = iRefID;
                                break;
                            case 9:
                                this.Calculations[iRefIDPosition].Name = this.Calculations[iRefIDPosition].Name + "UposLL";
                                this.Calculations[iRefIDPosition].RefUnitTypeId = 2;
                                this.Calculations[iRefIDPosition].RefFunctionID = 15;
                                this.Calculations[iRefIDPosition].NoRefIDs = 2;
                                // Case 9 runs after cases 6 to 8 of the same device, so its
                                // operands are that device's three line-to-line calculation IDs.
                                this.Calculations[iRefIDPosition].Operands[0] = (Operand)iRefID_a;
                                this.Calculations[iRefIDPosition].Operands[1] = (Operand)iRefID_b;
                                this.Calculations[iRefIDPosition].Operands[2] = (Operand)iRefID_c;
                                break;
                        }
                    }
                    this.NoCalculations = iRefIDPosition;
                }

                // create the PSS
                this.PSS.ID = 0;
                this.PSS.Limit = 1.0;
                this.PSS.Name = "PSS";
                this.PSS.RefUnitTypeID = 9;
                this.PSS.Factor1 = 1.0;
                this.PSS.Factor2 = 1.0;
                this.PSS.Factor3 = 1.0;
                this.PSS.NoOperands = -1;
                // Each measurement with both a limit and a nominal becomes a PSS operand with
                // factor 1. ConfigTestGenerator_NewPMU sets the limit for the first voltage, the
                // first current and the four odd frequency entries, all with nominals, so each
                // device adds six operands.
                for (int i = 0; i <= this.NoMeasurements; i++)
                {
                    if (this.Measurements[i].hasLimit && this.Measurements[i].hasNominal)
                    {
                        this.PSS.NoOperands++;
                        this.PSS.Factor[this.PSS.NoOperands] = 1;
                        this.PSS.RefID[this.PSS.NoOperands] = this.Measurements[i].ID;
                    }
                }
                // One nose curve is created. Its reference IDs 101 and 121 are device 1's first
                // voltage and current; 201 and 221 belong to device 2 and exist only when NoNewID
                // is at least 2.
                this.NoNoseCurves = 0;
                this.NCs[0] = new NoseCurve();
                this.NCs[0].ID = 11111111;
                this.NCs[0].Name = "huebsches Naeschen";
                this.NCs[0].Pmax = System.Math.Pow(10.0, 9.0);
                this.NCs[0].Umax = 5.0 * System.Math.Pow(10.0, 5.0);
                this.NCs[0].VIRefID = 101;
                this.NCs[0].VORefID = 201;
                this.NCs[0].CIRefID = 121;
                this.NCs[0].CORefID = 221;

                this.ISDsID = 0;
                this.ISDsName = "ISDMain";

                this.NoISDs = 0;
                this.ISDs[this.NoISDs] = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.ISD();
                this.ISDs[this.NoISDs].IsActive = true;
                this.ISDs[this.NoISDs].Name = "ISD";
                this.ISDs[NoISDs].ID = (short)(this.NoISDs + 1);
                this.ISDs[NoISDs].Timeout = 2000.0;

                // NoSites 99 means 100 sites, with SiteIDs 1 to 100.
                this.ISDs[NoISDs].NoSites = 99;
                for (W iSite = 0; iSite <= this.ISDs[NoISDs].NoSites; iSite++)
                {
                    this.ISDs[NoISDs].Site[iSite].IsActive = true;
                    this.ISDs[NoISDs].Site[iSite].SiteID = System.Convert.ToUInt16(iSite + 1);
                }
                for (short iJob = 0; iJob <= 1; iJob++)
                {
                    short y = 0;
                    switch (iJob)
                    {
                        case 0:  // ISD
                            this.ISDs[NoISDs].Job[iJob].Type = ISD.EType.Static;

                            this.ISDs[NoISDs].Job[iJob].Limits[0].Used = true;
                            this.ISDs[NoISDs].Job[iJob].Limits[0].IsActive = true;
                            this.ISDs[NoISDs].Job[iJob].Limits[0].Value = 0.05;

                            this.ISDs[NoISDs].Job[iJob].Limits[1].Used = true;
                            this.ISDs[NoISDs].Job[iJob].Limits[1].IsActive = true;
                            this.ISDs[NoISDs].Job[iJob].Limits[1].Value = 0.5;
                            y = 51;
                            break;
                        case 1: //ISS 
                            this.ISDs[NoISDs].Job[iJob].Type = ISD.EType.Dynamic;

                            this.ISDs[NoISDs].Job[iJob].Limits[0].Used = true;
                            this.ISDs[NoISDs].Job[iJob].Limits[0].IsActive = true;
                            this.ISDs[NoISDs].Job[iJob].Limits[0].Value = 0.001;
                            y = 52;
                            break;
                        default:
                            break;
                    }

                    this.ISDs[NoISDs].Job[iJob].IsActive = true;

                    // Each job gets 100 inputs, and the input for site s refers to RefID s * 100 +
                    // y. With y 51 for job 0 and 52 for job 1, site 3 points at 351 and 352,
                    // device 3's first frequency and df/dt measurements (PMUDevID 30, so 300 + 51
                    // and 300 + 52).
                    this.ISDs[NoISDs].Job[iJob].NoInputs = 99;
                    for (W iSite = 1; iSite <= (this.ISDs[NoISDs].Job[iJob].NoInputs + 1); iSite++)
                    {
                        this.ISDs[NoISDs].Job[iJob].Input[iSite - 1].RefSiteID = iSite;
                        this.ISDs[NoISDs].Job[iJob].Input[iSite - 1].RefID = (uint)((iSite * 100) + y);
                    }

                    this.ISDs[NoISDs].Job[iJob].FilterTimeConstant = 2.0;
                }

                // NoJobs 1 marks jobs 0 and 1 as live, the two jobs filled above.
                this.ISDs[NoISDs].NoJobs = 1;

            }
            catch (Exception ee)
            {
                // The exception is reported and then rethrown with throw; so callers still see it
                // with its original stack.
                ErrorInfoHandler.Show(ee.Message + ee.StackTrace, "ConfigTestGenerator");
                throw;
            }
        }
        /// <summary>
        /// Maps operand positions 0 to 5 to measurement offsets 1, 21, 2, 22, 3 and 23, that is
        /// voltage n and current n in turn under ConfigTestGenerator_NewPMU's numbering; any other
        /// position gives 0.
        /// </summary>
        private static uint GetRefIDfromCalc(short r)
        {
            uint ret = 0;
            switch (r)
            {
                case 0: ret = 1;
                    break;
                case 1: ret = 21;
                    break;
                case 2: ret = 2;
                    break;
                case 3: ret = 22;
                    break;
                case 4: ret = 3;
                    break;
                case 5: ret = 23;
                    break;

            }
            return ret;
        }
        /// <summary>
        /// Builds the single PMU of the current device, PMUDevs[NoPMUDevs], with 40 references and
        /// one measurement for each: 16 voltages at PMUDevID * 10 + 1 to 16, 16 currents at + 21 to
        /// 36, and 8 frequency entries at + 51 to 58, the odd ones frequencies and the even ones
        /// df/dt. For PMUDevID 10 that is 101 to 116, 121 to 136 and 151 to 158, with names such as
        /// "Perf001/101-U".
        /// </summary>
        private void ConfigTestGenerator_NewPMU(short NoPMU,
                                                uint newID,
                                                uint PMUDevID,
                                                string PMUName)
        {
            // set up one pmu

            // iterators
            uint iRefID = 0;
            string refName = "";
            bool refLimit = false;

            //new pmu
            var newPMU = new PMU();
            // A blank PMU is first placed at the device's current NoPMUs slot; the counter is then
            // set to 0, and the finished PMU is stored in slot 0 at the end.
            this.PMUDevs[NoPMUDevs].PMUs[this.PMUDevs[NoPMUDevs].NoPMUs] = newPMU;

            this.PMUDevs[NoPMUDevs].NoPMUs = 0; 
            newPMU = new PMU(NoPMU, newID);
            newPMU.PMUID = (short)newID;
            newPMU.NoRef = -1;

            //16 Voltages
            for (W iV = 1; iV <= 16; iV++)
            {
                iRefID = PMUDevID * 10 + iV;
                newPMU.NoRef++;
                newPMU.Ref[newPMU.NoRef].RefID = iRefID;
                // Voltage and current references get Index = position + 1, i.e. 1 to 32.
                newPMU.Ref[newPMU.NoRef].Index = (short)(newPMU.NoRef + 1);

                // The "00#" format pads to at least three digits; the IDs here already have three
                // or more, e.g. 101.
                refName = PMUName + "/" + iRefID.ToString("00#", m_Ci) + "-U";
                if (iV == 1)
                    refLimit = true;
                else
                    refLimit = false;
                this.ConfigTestGenerator_NewMeasurement(PMUDevID,
                                                        iRefID,
                                                        refName,
                                                        (short)(newPMU.NoRef + 1),
                                                        true,
                                                        400000,
                                                        refLimit,
                                                        1); //VOL                           
            }

            //16 Currents
            for (W iC = 1; iC <= 16; iC++)
            {
                iRefID = PMUDevID * 10 + iC + 20;
                newPMU.NoRef++;
                newPMU.Ref[newPMU.NoRef].RefID = iRefID;
                newPMU.Ref[newPMU.NoRef].Index = (short)(newPMU.NoRef + 1);

                refName = PMUName + "/" + iRefID.ToString("00#", m_Ci) + "-I";
                if (iC == 1)
                    refLimit = true;
                else
                    refLimit = false;
                this.ConfigTestGenerator_NewMeasurement(PMUDevID,
                                                       iRefID,
                                                       refName,
                                                       (short)(newPMU.NoRef + 1),
                                                       true,
                                                       1100,
                                                       refLimit,
                                                       0);     //AMP

            }

            //8 Frequencies and df/dts
            for (W iF = 1; iF <= 8; iF++)
            {
                iRefID = PMUDevID * 10 + iF + 50;
                newPMU.NoRef++;
                newPMU.Ref[newPMU.NoRef].RefID = iRefID;
                // Frequency references restart their Index at iF, 1 to 8, while the measurement
                // still receives the running position + 1, 33 to 40.
                newPMU.Ref[newPMU.NoRef].Index = (short)(iF);

                if ((iF % 2) == 1)
                {
                    refName = PMUName + "/" + iRefID.ToString("00#", m_Ci) + "-f";
                    refLimit = true;

                    this.ConfigTestGenerator_NewMeasurement(PMUDevID,
                                                            iRefID,
                                                            refName,
                                                            (short)(newPMU.NoRef + 1),
                                                            true,
                                                            50,
                                                            refLimit,
                                                            6);     //FRE
                }
                else
                {
                    refName = PMUName + "/" + iRefID.ToString("00#", m_Ci) + "-df/dt";
                    refLimit = false;   //don't put df/dt in PSS


                    this.ConfigTestGenerator_NewMeasurement(PMUDevID,
                                                           iRefID,
                                                           refName,
                                                           (short)(newPMU.NoRef + 1),
                                                           false,
                                                           0,
                                                           refLimit,
                                                           7);     //ROCOF

                }
            }

            this.PMUDevs[NoPMUDevs].PMUs[this.PMUDevs[NoPMUDevs].NoPMUs] = newPMU;
        }

        /// <summary>
        /// Picks a free internal PDC server ID. If the smallest ID is above 1, the next lower
        /// number is taken: IDs 3 and 5 give 2. Otherwise NoPDCServers + 1 candidates from min + 1
        /// upwards are probed: IDs 1, 2 and 4 give 3. With no servers, min and max are 0, no
        /// candidate is probed and the result is max + 1 = 1. With distinct, non-zero IDs the
        /// probes outnumber the other IDs, so a free one turns up before the fallback.
        /// </summary>
        public UInt32 GenerateID4PDCServer()
        {
            var min_id = GetMinId4PDCServer();
            var max_id = GetMaxId4PDCServer();

            if (min_id > 1)
            {
                return Convert.ToUInt32(min_id - 1);
            }
            else
            {
                UInt32 i = Convert.ToUInt32(min_id + 1);

                for (int j = 0; j <= NoPDCServers; j++)
                {
                    if (false == this.PDCServers_contains_id(i))
                    {
                        return i;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            return max_id + 1; // we did not find anything so 'end previous'=max_id is okay
        }
        public Boolean PDCServers_contains_id(UInt32 id)
        {
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (id == Convert.ToUInt32(this.PDCServers[i].internalPDCServerID))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Zero serves as the marker for nothing seen yet: the first ID replaces it and later IDs
        /// go through Math.Min. Returns 0 for an empty list; the scheme presumes IDs of at least 1.
        /// </summary>
        public UInt32 GetMinId4PDCServer()
        {
            UInt32 min = 0;
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (min < 1)
                {
                    var id = Convert.ToUInt32(this.PDCServers[i].internalPDCServerID);
                    min = id;
                }
                else
                {
                    var id = Convert.ToUInt32(this.PDCServers[i].internalPDCServerID);
                    min = Math.Min(min, id);
                }
            }
            return min;
        }
        /// <summary>
        /// Same zero-marker scheme as GetMinId4PDCServer, with Math.Max; 0 means there are no
        /// servers.
        /// </summary>
        public UInt32 GetMaxId4PDCServer()
        {
            UInt32 max = 0;
            for (var i = 0; i <= this.NoPDCServers; i++)
            {
                if (max < 1)
                {
                    var id = Convert.ToUInt32(this.PDCServers[i].internalPDCServerID);
                    max = id;
                }
                else
                {
                    var id = Convert.ToUInt32(this.PDCServers[i].internalPDCServerID);
                    max = Math.Max(max, id);
                }
            }
            return max;
        }
        /// <summary>
        /// Same scheme as GenerateID4PDCServer for nose curve IDs: curves 5 and 9 give 4, curves 1
        /// and 2 give 3, and no curves give 1.
        /// </summary>
        public UInt32 GenerateID4NoseCurve()
        {
            var min_id = this.GetMinId4NoseCurve();
            var max_id = this.GetMaxId4NoseCurve();
            UInt32 i;
            if (min_id > 1)
            {
                return Convert.ToUInt32(min_id - 1);
            }
            else
            {
                i = Convert.ToUInt32(min_id + 1);
                for (var j = 0; j <= this.NoNoseCurves; j++)
                {
                    if (this.NoseCurves_contains_id(i) == false)
                    {
                        return i;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            return max_id + 1; // we did not find anything so 'end previous'=max_id is okay
        }
        /// <summary>
        /// Make sure that you got the latest information regarding the nosecurve(s) 
        /// Only call this function when the import has ended
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GenerateName4NoseCurve(string name)
        {
            string generated_name;
            ErrorInfoHandler.Show("It's your error. Don't use this function. Do not assume anything. (Nicht schlau spielen)", "GenerateName4NoseCurve");
            // After showing an error message on every call, it tries name + 2, name + 3 and so on,
            // at most NoNoseCurves + 1 candidates, and returns the first unused one; if all are
            // taken it returns the next, untested name. Example: with "NC2" taken, "NC" yields
            // "NC3".
            var k = 2;
            generated_name = name + k.ToString(m_Ci);
            for (var j = 0; j <= this.NoNoseCurves; j++)
            {
                if (this.NoseCurves_contains_name(generated_name) == false)
                {
                    return generated_name;
                }
                k++;
                generated_name = name + k.ToString(m_Ci);
            }
            return generated_name;
        }
        /// <summary>
        /// Int16 version of the same scheme for ISD IDs: ISDs 4 and 7 give 3, ISDs 1, 2 and 3 give
        /// 4, and no ISDs give 1.
        /// </summary>
        public Int16 GenerateID4ISD()
        {
            var min_id = GetMinId4ISD();
            var max_id = GetMaxId4ISD();

            if (min_id > 1)
            {
                min_id -= 1;
                return min_id;
            }
            else
            {
                min_id += 1;
                Int16 i = min_id;

                for (int j = 0; j <= this.NoISDs; j++)
                {
                    if (false == this.ISDs_contains_id(i))
                    {
                        return i;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            max_id += 1;
            return max_id; // we did not find anything so 'end previous'=max_id is okay
        }
        /// <summary>
        /// Make sure that you got the latest information regarding the ISD(s) 
        /// Only call this function when the import has ended
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GenerateName4ISD(string name)
        {
            string generated_name;
            ErrorInfoHandler.Show("It's your error. Don't use this function. Do not assume anything. (Nicht schlau spielen)", "GenerateName4ISD");
            // Same numbering loop as GenerateName4NoseCurve, checked against ISD names and
            // preceded by the same message.
            var k = 2;
            generated_name = name + k.ToString(m_Ci);
            for (var j = 0; j <= this.NoISDs; j++)
            {
                if (false == this.ISDs_contains_name(generated_name))
                {
                    return generated_name;
                }
                k++;
                generated_name = name + k.ToString(m_Ci);
            }
            return generated_name;
        }
        /// <summary>
        /// Finds a site ID not used by any site of any live ISD. A smallest ID above 1 gives the
        /// next lower one, never below 1: sites 5 and 8 give 4. Otherwise IDs from min + 1 up to
        /// max + 1 are probed: sites 1, 2 and 3 give 4, and sites 1 and 3 give 2. With no sites,
        /// min and max are 0 and the first probe, 1, is returned.
        /// </summary>
        public Int16 GenerateID4Site()
        {
            var min_id = GetMinId4Site();
            var max_id = GetMaxId4Site();
            Int16 i = 0;

            if (min_id > 1)
            {
                return Convert.ToInt16(Math.Max(1, min_id - 1));
            }
            else
            {
                i = Convert.ToInt16(min_id + 1);

                for (int j = min_id; j <= max_id; j++)
                {
                    if (!this.SITEs_contain_id(i))
                    {
                        return i;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            return Convert.ToInt16(i + 1); // we did not find anything so 'end previous'=max_id is okay
        }
        /// <summary>
        /// Generates a site ID and registers it in the ISD whose ID prints as id_4_isd: a new
        /// active site is appended, and jobs 0 and 1 each get a new input referring to it. An ID of
        /// 0 is only reported, not refused. When the appended site is the ISD's first (NoSites now
        /// 0), the method calls itself once more, so a fresh ISD receives two sites; only the first
        /// ID is returned.
        /// </summary>
        public Int16 GenerateID4Site(string id_4_isd)
        {
            var generated_id = GenerateID4Site();
            if (generated_id == 0)
            {
                ErrorInfoHandler.Show(" Site ID must not be 0 ", " GenerateID4Site ");

            }
            var i = 0;
            foreach (var entry in this.ISDs)
            {
                if (id_4_isd == entry.ID.ToString(m_Ci))
                {
                    this.ISDs[i].NoSites++;
                    this.ISDs[i].Site[this.ISDs[i].NoSites].SiteID = (uint)generated_id;
                    this.ISDs[i].Site[this.ISDs[i].NoSites].IsActive = true;

                    for (var j = 0; j < 2; j++)
                    {
                        this.ISDs[i].Job[j].NoInputs++;
                        this.ISDs[i].Job[j].Input[this.ISDs[i].Job[j].NoInputs].RefSiteID = (uint)generated_id;
                    }
                    break;
                }
                i++;
            }
            if (this.ISDs[i].NoSites == 0)
            {
                this.GenerateID4Site(id_4_isd);
            }
            return generated_id;
        }
        /// <summary>
        /// Zero-marker minimum over the IDs of live nose curves; 0 when there are none.
        /// </summary>
        public UInt32 GetMinId4NoseCurve()
        {
            // variable used to find the minmal NC ID
            UInt32 min = 0;
            for (var i = 0; i <= this.NoNoseCurves; i++)
            {
                if (min < 1)
                {
                    var id = Convert.ToUInt32(this.NCs[i].ID);
                    min = id;
                }
                else
                {
                    var id = Convert.ToUInt32(this.NCs[i].ID);
                    min = Math.Min(min, id);
                }
            }
            return min;
        }
        /// <summary>
        /// Zero-marker minimum over live ISD IDs, converted with Convert.ToInt16.
        /// </summary>
        public Int16 GetMinId4ISD()
        {
            Int16 min = 0;
            for (var i = 0; i <= this.NoISDs; i++)
            {
                if (min < 1)
                {
                    var id = Convert.ToInt16(this.ISDs[i].ID);
                    min = id;
                }
                else
                {
                    var id = Convert.ToInt16(this.ISDs[i].ID);
                    min = Math.Min(min, id);
                }
            }
            return min;
        }
        /// <summary>
        /// Zero-marker maximum over live nose curve IDs; 0 when there are none.
        /// </summary>
        public UInt32 GetMaxId4NoseCurve()
        {
            // variable used to find the maximum NC ID
            UInt32 max = 0;
            for (var i = 0; i <= this.NoNoseCurves; i++)
            {
                if (max < 1)
                {
                    var id = Convert.ToUInt32(this.NCs[i].ID);
                    max = id;
                }
                else
                {
                    var id = Convert.ToUInt32(this.NCs[i].ID);
                    max = Math.Max(max, id);
                }
            }
            return max;
        }
        /// <summary>
        /// Zero-marker maximum over live ISD IDs.
        /// </summary>
        public Int16 GetMaxId4ISD()
        {
            Int16 max = 0;
            for (var i = 0; i <= this.NoISDs; i++)
            {
                if (max < 1)
                {
                    var id = Convert.ToInt16(this.ISDs[i].ID);
                    max = id;
                }
                else
                {
                    var id = Convert.ToInt16(this.ISDs[i].ID);
                    max = Math.Max(max, id);
                }
            }
            return max;
        }
        /// <summary>
        /// Scans sites 0 to NoSites of every live ISD with the zero marker. SiteID is converted
        /// with Convert.ToInt16, which throws OverflowException for values above 32767;
        /// GetMinId4Site does the same.
        /// </summary>
        public Int16 GetMaxId4Site()
        {
            Int16 max = 0;
            for (var i = 0; i <= this.NoISDs; i++)
            {
                for (var j = 0; j <= this.ISDs[i].NoSites; j++)
                {
                    if (max < 1)
                    {
                        var id = Convert.ToInt16(this.ISDs[i].Site[j].SiteID);
                        max = id;
                    }
                    else
                    {
                        var id = Convert.ToInt16(this.ISDs[i].Site[j].SiteID);
                        max = Math.Max(max, id);
                    }
                }
            }
            return max;
        }
        public Int16 GetMinId4Site()
        {
            Int16 min = 0;
            for (var i = 0; i <= this.NoISDs; i++)
            {
                for (var j = 0; j <= this.ISDs[i].NoSites; j++)
                {
                    if (min < 1)
                    {
                        var id = Convert.ToInt16(this.ISDs[i].Site[j].SiteID);
                        min = id;
                    }
                    else
                    {
                        var id = Convert.ToInt16(this.ISDs[i].Site[j].SiteID);
                        min = Math.Min(min, id);
                    }
                }
            }
            return min;
        }
        /// <summary>
        /// Compares every live site of every live ISD; GenerateID4Site uses it to probe candidates.
        /// </summary>
        public Boolean SITEs_contain_id(Int16 id)
        {
            for (var i = 0; i <= this.NoISDs; i++)
            {
                for (var j = 0; j <= this.ISDs[i].NoSites; j++)
                {
                    if (id == Convert.ToInt16(this.ISDs[i].Site[j].SiteID))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Linear check over ISD slots 0 to NoISDs; GenerateID4ISD uses it to probe candidates.
        /// </summary>
        public Boolean ISDs_contains_id(Int16 id)
        {
            for (var i = 0; i <= this.NoISDs; i++)
            {
                if (id == Convert.ToInt16(this.ISDs[i].ID))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Exact, case-sensitive name check over the live ISDs, used by GenerateName4ISD.
        /// </summary>
        public Boolean ISDs_contains_name(string name)
        {
            for (var i = 0; i <= this.NoISDs; i++)
            {
                if (name == this.ISDs[i].Name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Linear check over nose curve slots 0 to NoNoseCurves; GenerateID4NoseCurve uses it to
        /// probe candidates.
        /// </summary>
        public Boolean NoseCurves_contains_id(UInt32 id)
        {
            for (var i = 0; i <= this.NoNoseCurves; i++)
            {
                if (id == Convert.ToUInt32(this.NCs[i].ID))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Exact, case-sensitive name check over the live nose curves, used by
        /// GenerateName4NoseCurve.
        /// </summary>
        public Boolean NoseCurves_contains_name(string name)
        {
            for (var i = 0; i <= this.NoNoseCurves; i++)
            {
                if (name == this.NCs[i].Name)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Applies the min-minus-one, then probe-upwards scheme to PMUDevID values, with NoPMUDevs
        /// + 1 probes from min + 1: devices 4 and 6 give 3, and devices 1 and 2 give 3.
        /// </summary>
        public Int16 GenerateID4PMUDev()
        {
            var min_id = this.GetMinId4PMUDev();
            var max_id = this.GetMinId4PMUDev();

            if (min_id > 1)
            {
                min_id -= 1;
                return min_id;
            }
            else
            {
                min_id += 1;
                Int16 i = min_id;

                for (int j = 0; j <= this.NoPMUDevs; j++)
                {
                    if (false == this.PMUDevs_contains_id(i))
                    {
                        return i;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            max_id += 1;
            return max_id; // we did not find anything so 'end previous'=max_id is okay
        }
        /// <summary>
        /// Zero-marker maximum over the PMUDevID of live devices.
        /// </summary>
        public Int16 GetMaxId4PMUDev()
        {
            Int16 max = 0;
            for (var i = 0; i <= this.NoPMUDevs; i++)
            {
                if (max < 1)
                {
                    var id = this.PMUDevs[i].PMUDevID;
                    max = id;
                }
                else
                {
                    var id = this.PMUDevs[i].PMUDevID;
                    max = Math.Max(max, id);
                }
            }
            return max;
        }
        /// <summary>
        /// Zero-marker minimum over the PMUDevID of live devices.
        /// </summary>
        public Int16 GetMinId4PMUDev()
        {
            Int16 min = 0;
            for (var i = 0; i <= this.NoPMUDevs; i++)
            {
                if (min < 1)
                {
                    var id = this.PMUDevs[i].PMUDevID;
                    min = id;
                }
                else
                {
                    var id = this.PMUDevs[i].PMUDevID;
                    min = Math.Min(min, id);
                }
            }
            return min;
        }
        /// <summary>
        /// Linear check over device slots 0 to NoPMUDevs.
        /// </summary>
        public Boolean PMUDevs_contains_id(Int16 id)
        {
            for (var i = 0; i <= this.NoPMUDevs; i++)
            {
                if (id == this.PMUDevs[i].PMUDevID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same scheme as GenerateID4Site over the PMUID of every PMU of every live device: PMUs 1
        /// and 3 give 2, and a single PMU 7 gives 6.
        /// </summary>
        public Int16 GenerateID4PMU()
        {
            var min_id = this.GetMinId4PMU();
            var max_id = this.GetMaxId4PMU();
            Int16 i = 0;

            if (min_id > 1)
            {
                return Convert.ToInt16(Math.Max(1, min_id - 1));
            }
            else
            {
                i = Convert.ToInt16(min_id + 1);

                for (int j = min_id; j <= max_id; j++)
                {
                    if (false == this.PMUs_contains_id(i))
                    {
                        return i;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            return Convert.ToInt16(i + 1); // we did not find anything so 'end previous'=max_id is okay
        }
        /// <summary>
        /// Zero-marker maximum over the PMUID of every live PMU of every live device.
        /// </summary>
        public Int16 GetMaxId4PMU()
        {
            Int16 max = 0;
            for (var i = 0; i <= this.NoPMUDevs; i++)
            {
                for (var j = 0; j <= this.PMUDevs[i].NoPMUs; j++)
                {
                    if (max < 1)
                    {
                        var id = this.PMUDevs[i].PMUs[j].PMUID;
                        max = id;
                    }
                    else
                    {
                        var id = this.PMUDevs[i].PMUs[j].PMUID;
                        max = Math.Max(max, id);
                    }
                }
            }
            return max;
        }
        /// <summary>
        /// Zero-marker minimum over the PMUID of every live PMU of every live device.
        /// </summary>
        public Int16 GetMinId4PMU()
        {
            Int16 min = 0;
            for (var i = 0; i <= this.NoPMUDevs; i++)
            {
                for (var j = 0; j <= this.PMUDevs[i].NoPMUs; j++)
                {
                    if (min < 1)
                    {
                        var id = this.PMUDevs[i].PMUs[j].PMUID;
                        min = id;
                    }
                    else
                    {
                        var id = this.PMUDevs[i].PMUs[j].PMUID;
                        min = Math.Min(min, id);
                    }
                }
            }
            return min;
        }
        /// <summary>
        /// Compares every live PMU of every live device; GenerateID4PMU uses it to probe
        /// candidates.
        /// </summary>
        public Boolean PMUs_contains_id(Int16 id)
        {
            for (var i = 0; i <= this.NoPMUDevs; i++)
            {
                for (var j = 0; j <= this.PMUDevs[i].NoPMUs; j++)
                {
                    if (id == this.PMUDevs[i].PMUs[j].PMUID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Appends one measurement for the test generator at slot NoMeasurements + 1, with nominal
        /// value nominalvalue and, when limit is set, a band of limits around it. uttype selects
        /// the limit width r: 0 for currents (0.1), 1 for voltages (0.05), 6 for frequencies
        /// (0.002), anything else 0.05.
        /// </summary>
        private void ConfigTestGenerator_NewMeasurement(
                                                        UInt32 PMUDevID,
                                                        UInt32 id,
                                                        string name,
                                                        Int16 idx,
                                                        Boolean hasnominal,
                                                        Int32 nominalvalue,
                                                        Boolean limit,
                                                        Int16 uttype
                                                       )
        {
            var limitRange = 0.05;

            var hasRefCurve = false;

            this.NoMeasurements += 1;

            var newMeas = new Measurement((ushort)PMUDevID, (ushort)PMUDevID, id);
            newMeas.Name = name;
            newMeas.RefIndex = idx;
            newMeas.ID = id;
            newMeas.Archive = true;
            newMeas.hasNominal = hasnominal;
            newMeas.Nominal.isActive = true;
            newMeas.Nominal.Value = nominalvalue;
            newMeas.hasLimit = limit;
            // Six limit slots: 0 and 5 stay off; 3 and 4 hold nominal * (1 + r) and (1 + 2r); 1
            // and 2 hold nominal * (1 - 2r) and (1 - r) only for voltages and frequencies. Voltage
            // 400000 with r 0.05 gives 360000, 380000, 420000 and 440000; frequency 50 with r
            // 0.002 gives 49.8, 49.9, 50.1 and 50.2; current 1100 with r 0.1 gives only 1210 and
            // 1320.
            if (limit)
            {
                switch (uttype)
                {
                    //currents
                    case 0: hasRefCurve = false;
                        limitRange = 0.1;
                        break;
                    //voltages
                    case 1: hasRefCurve = true;
                        limitRange = 0.05;
                        break;
                    //frequencies
                    case 6: hasRefCurve = true;
                        limitRange = 0.002;
                        break;
                    //will need other cases in the future
                    default: hasRefCurve = false;
                        limitRange = 0.05;
                        break;

                }
                newMeas.Limit[0].isActive = false;
                newMeas.Limit[0].Value = 0;

                if (hasRefCurve)
                {
                    newMeas.Limit[1].isActive = true;
                    newMeas.Limit[1].Value = nominalvalue * (1 - 2 * limitRange);
                    newMeas.Limit[2].isActive = true;
                    newMeas.Limit[2].Value = nominalvalue * (1 - limitRange);
                }
                else
                {
                    newMeas.Limit[1].isActive = false;
                    newMeas.Limit[1].Value = 0;
                    newMeas.Limit[2].isActive = false;
                    newMeas.Limit[2].Value = 0;
                }
                newMeas.Limit[3].isActive = true;
                newMeas.Limit[3].Value = nominalvalue * (1 + limitRange);
                newMeas.Limit[4].isActive = true;
                newMeas.Limit[4].Value = nominalvalue * (1 + 2 * limitRange);
                newMeas.Limit[5].isActive = false;
                newMeas.Limit[5].Value = 0;
            }
            // Voltages and currents become phasors; frequencies and df/dt become analog values.
            switch (uttype)
            {
                case 0:
                case 1:
                    newMeas.Type = Siemens.Energy.Siguard.Engineer.Common.Interfaces.Measurement.MTypes.Phasor;
                    break;
                default:
                    newMeas.Type = Siemens.Energy.Siguard.Engineer.Common.Interfaces.Measurement.MTypes.Analog;
                    break;
            }
            newMeas.RefPMUDev = (short)PMUDevID; // spaeter wird das aufgrund des Updates korrigiert
            newMeas.RefPMU = (short)PMUDevID; // spaeter wird das aufgrund des Updates korrigiert

            newMeas.UnitMultiplier = 0;
            // uttype + 1 indexes the unit-type table, so IsValidCurrent's UnitTypeId[1] matches
            // uttype 0 and IsValidVoltage's UnitTypeId[2] matches uttype 1.
            newMeas.RefUnitTypeId = Siemens.Energy.Siguard.Engineer.Common.Interfaces.UnitTypes.UnitTypeId[uttype + 1];

            this.Measurements[NoMeasurements] = newMeas;
        }
        /// <summary>
        /// True when a live measurement or calculation with exactly this name carries
        /// UnitTypeId[1], the entry the test generator assigns to currents.
        /// </summary>
        public Boolean IsValidCurrent(string measurementname)
        {
            var i = -1;
            foreach (var entry in this.Measurements)
            {
                i++;
                if (i > this.NoMeasurements)
                {
                    break;
                }
                if ((entry.Name == measurementname) && (entry.RefUnitTypeId == Siemens.Energy.Siguard.Engineer.Common.Interfaces.UnitTypes.UnitTypeId[1]))
                {
                    return true;
                }
            }
            i = -1;
            foreach (var entry in this.Calculations)
            {
                i++;
                if (i > this.NoCalculations)
                {
                    break;
                }
                if ((entry.Name == measurementname) && (entry.RefUnitTypeId == Siemens.Energy.Siguard.Engineer.Common.Interfaces.UnitTypes.UnitTypeId[1]))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same test with UnitTypeId[2], the voltage entry; unlike IsValidCurrent, it rejects null
        /// or empty names before searching.
        /// </summary>
        public Boolean IsValidVoltage(string measurementname)
        {
            if (string.IsNullOrEmpty(measurementname))
            {
                return false;
            }
            var i = -1;
            foreach (var o_entry in this.Measurements)
            {
                i++;
                if (i > this.NoMeasurements)
                {
                    break;
                }
                if ((o_entry.Name == measurementname) && (o_entry.RefUnitTypeId == Siemens.Energy.Siguard.Engineer.Common.Interfaces.UnitTypes.UnitTypeId[2]))
                {
                    return true;
                }
            }
            i = -1;
            foreach (var o_entry in this.Calculations)
            {
                i++;
                if (i > this.NoCalculations)
                {
                    break;
                }
                if ((o_entry.Name == measurementname) && (o_entry.RefUnitTypeId == Siemens.Energy.Siguard.Engineer.Common.Interfaces.UnitTypes.UnitTypeId[2]))
                {
                    return true;
                }
            }
            return false;
        } // end of function IsValidVoltage
        /// <summary>
        /// Plain accessors for the counters. Setting a No* value changes which slots the other
        /// methods treat as live, without touching the arrays.
        /// </summary>
        public int IDConfigData { get { return this._IDConfigData; } set { this._IDConfigData = value; } }
        public int NoNoseCurves { get { return this._NoNoseCurves; } set { this._NoNoseCurves = value; } }
        public int NoPDCServers { get { return this._NoPDCServers; } set { this._NoPDCServers = value; } }
        public int NoISDs { get { return this._NoISDs; } set { this._NoISDs = value; } }
        public int NoUnitTypes { get { return this._NoUnitTypes; } set { this._NoUnitTypes = value; } }
        public string PDCServers_name { get { return _PDCServers_name; } set { _PDCServers_name = value; } }
        public int internalPDCServerID { get { return _internalPDCServerID; } set { _internalPDCServerID = value; } }
        public string ISDsName { get { return this._ISDsName; } set { this._ISDsName = value; } }
        public int ISDsID { get { return this._ISDsID; } set { this._ISDsID = value; } }
        public int NoPSRs { get { return this._NoPSRs; } set { this._NoPSRs = value; } }
        public string PSRsName { get { return this._PSRsName; } set { this._PSRsName = value; } }
        public string ProjectName { get { return this._ProjectName; } set { this._ProjectName = value; } }
        public UInt32 PSRsID { get { return this._PSRsID; } set { this._PSRsID = value; } }
        public UInt32 PSRsMinTime { get { return this._PSRsMinTime; } set { this._PSRsMinTime = value; } }
        public UInt32 PSRsMaxTime { get { return this._PSRsMaxTime; } set { this._PSRsMaxTime = value; } }
        public int NoCalculations { get { return this._NoCalculations; } set { this._NoCalculations = value; } }
        public int NoMeasurements { get { return this._NoMeasurements; } set { this._NoMeasurements = value; } }
        public string Version { get { return this._Version; } set { this._Version = value; } }
        public int NoApplicationResults { get { return this._NoApplicationResults; } set { this._NoApplicationResults = value; } }
        public int NoPMUDevs { get { return this._NoPMUDevs; } set { this._NoPMUDevs = value; } }
        public int NoFunctions { get { return this._NoFunctions; } set { this._NoFunctions = value; } }
        /// <summary>
        /// The collection properties hand out the live arrays and objects themselves, so callers
        /// edit the configuration in place. Only ApplicationResults can be replaced, and a
        /// replacement array may hold nulls, which Check_AR_Consistency treats as the end of the
        /// list.
        /// </summary>
        public UnitTypes UT
        {
            get { return this._UT; }
        }
        public SystemConfig CommonV20Deprecated
        {
            get { return this._CommonV20Deprecated; }
        }
        public NoseCurve[] NCs
        {
            get { return this._NCs; }
        }
        public PDCServer[] PDCServers
        {
            get { return this._PDCServers; }
        }
        public ISD[] ISDs
        {
            get { return this._ISDs; }
        }
        /// <summary>
        /// template_events is backed by _events, a field separate from the Events object behind
        /// Evnts.
        /// </summary>
        public PDP_CONFIG.PDP_CONFIGEvents template_events
        {
            get { return this._events; }
            set
            {
                this._events = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGUnitType[] template_unittypes
        {
            get { return this._unittypes; }
            set
            {
                this._unittypes = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGFunction[] template_functions
        {
            get { return this._functions; }
            set
            {
                this._functions = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGCommon commonV21
        {
            get { return this._commonV21; }
            set
            {
                this._commonV21 = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGCommon commonV20_2_V21_conversion_from_template
        {
            get { return this._commonV20_2_V21_conversion_from_template; }
            set
            {
                this._commonV20_2_V21_conversion_from_template = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGApplicationsPSRs psrs
        {
            get { return this._psrs; }
            set
            {
                this._psrs = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGICCPServers template_iccp
        {
            get { return this._template_iccp; }
            set
            {
                this._template_iccp = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGApplications template_applications
        {
            get { return this._template_applications; }
            set
            {
                this._template_applications = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGICCPServers iccp
        {
            get { return this._iccp; }
            set
            {
                this._iccp = value;
            }
        }
        /// <summary>
        /// this.PMUDevices
        /// </summary>
        public PDP_CONFIG.PDP_CONFIGPMUDevice[] PMUDevices
        {
            get { return this._PMUDevices; }
            set
            {
                this._PMUDevices = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGStatisticObjects statistics
        {
            get { return this._statistics; }
            set
            {
                this._statistics = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGCalculatedObjects calcobjects
        {
            get { return this._calcobjects; }
            set
            {
                this._calcobjects = value;
            }
        }
        public PDP_CONFIG.PDP_CONFIGOPCDAServers opc
        {
            get { return this._opc; }
            set
            {
                this._opc = value;
            }
        }
        /// <summary>
        /// this.Functions
        /// </summary>
        public Func[] Functions
        {
            get { return this._Functions; }
        }
        public PowerSystemState PSS
        {
            get { return this._PSS; }
        }
        public Calculation[] Calculations
        {
            get { return this._Calculations; }
        }
        public ApplicationResult[] ApplicationResults
        {
            get { return this._ApplicationResults; }
            set { this._ApplicationResults = value; }
        }
        public Measurement[] Measurements
        {
            get { return this._Measurements; }
        }
        public PMUDev[] PMUDevs
        {
            get { return this._PMUDevs; }
        }
        public Events Evnts
        {
            get { return this._Evnts; }
        }

        public ICCP_HELPER iccp_helper { get { return _iccp_helper; } set { _iccp_helper = value; } }
        public PSR_HELPER psr_helper { get { return _psr_helper; } set { _psr_helper = value; } }
        public TEMPLATE_UNITTYPES_HELPER template_unittypes_helper { get { return _template_unittypes_helper; } set { _template_unittypes_helper = value; } }
        /// <summary>
        /// common_helper and commonV21_helper read and write the same backing field, so setting
        /// either one replaces the other.
        /// </summary>
        public COMMON_HELPER common_helper { get { return _common_helper; } set { _common_helper = value; } }
        public TEMPLATE_EVENTS_HELPER template_events_helper { get { return _template_events_helper; } set { _template_events_helper = value; } }
        public TEMPLATE_FUNCTIONS_HELPER template_functions_helper { get { return _template_functions_helper; } set { _template_functions_helper = value; } }
        /// <summary>
        /// this.commonV21_helper
        /// </summary>
        public COMMON_HELPER commonV21_helper { get { return _common_helper; } set { _common_helper = value; } }
        /// <summary>
        /// this.statistics_helper
        /// </summary>
        public STATISTICS_HELPER statistics_helper { get { return _statistics_helper; } set { _statistics_helper = value; } }
        /// <summary>
        /// this.opc_helper
        /// </summary>
        public OPC_HELPER opc_helper { get { return _opc_helper; } set { _opc_helper = value; } }

    }
}
