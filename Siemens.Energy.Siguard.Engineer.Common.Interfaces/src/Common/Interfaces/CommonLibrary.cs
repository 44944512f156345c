using System;
using System.Globalization;
using System.Linq;
using System.Net;

using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    #region class PDP_CONFIG

    /// <summary>
    /// Device record with a fixed array of 100 PMUs. NoPMUs is the highest used index, -1 meaning
    /// none, and HCloner uses it to trim the copied PMU array.
    /// </summary>
    public class PMUDev : ICloneable
    {
        #region constants
        public const int cMaxPMUDevs = 100;
        private const int cMaxPMUs = 100;
        private const string cIPAddrPortSeparator = ":";
        #endregion
        #region enums
        // commType
        public enum eCommTypes
        {
            tcp, udp, Protocol_Iec61850_6
        };
        // repRate
        public enum eRepRates
        {
            rr10, rr12, rr15, rr20, rr25, rr30, rr50, rr60
        };
        #endregion
        #region fields
        /// <summary>
        /// These are the allowed report rates. ValidateRepRate accepts only a value in this list,
        /// matching the order of eRepRates.
        /// </summary>
        public short[] rr = { 10, 12, 15, 20, 25, 30, 50, 60 };
        public bool IsActive = true;
        public PMU[] PMUs;
        public string CommType;
        public System.Net.IPAddress IPAddr;
        public ushort IPPort;
        public short PMUDevID;
        public short RepRate;
        public short Timeout;
        public ushort UDPPort;
        public string name;
        public short NoPMUs;
        public PDP_CONFIG.PDP_CONFIGPMUDeviceStatistic Statistic;
        private static System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;
        #endregion
      
        #region constructor
        /// <summary>
        /// The new device starts with one PMU at index 0, bound to newID, and NoPMUs is 0.
        /// </summary>
        public PMUDev(uint newID)
        {
            PMUs = new PMU[cMaxPMUs];
            for (short i = 0; i < cMaxPMUs; i++)
            {
                PMUs[i] = new PMU();
            }
            CommType = "tcp";
            IPAddr = System.Net.IPAddress.None;
            IPPort = 4712;
            PMUDevID = 0;
            RepRate = 10;
            Timeout = 2;
            UDPPort = 4713;
            name = "";

            NoPMUs = 0;
            PMUs[NoPMUs] = new Common.Interfaces.PMU(NoPMUs, newID);
        }
        /// <summary>
        /// Used by the reflection copier. NoPMUs of -1 means an empty device, and the zeroed ports
        /// and rate fail validation.
        /// </summary>
        public PMUDev()
        {
            PMUs = new PMU[cMaxPMUs];
            for (short i = 0; i < cMaxPMUs; i++)
            {
                PMUs[i] = new PMU();
            }
            CommType = "tcp";
            IPAddr = System.Net.IPAddress.None;
            IPPort = 0;
            PMUDevID = 0;
            RepRate = 0;
            Timeout = 0;
            UDPPort = 0;
            name = "";
            NoPMUs = -1;

        }
        #endregion
        #region methods

        public object Clone()
        {
            return null;
        }

        public PMUDev init(short idx)
        {
            PMUDev[] dev = new PMUDev[cMaxPMUDevs];
            // The array's slots are empty, so the device at idx is made before it is returned.
            PMUDev retVal = dev[idx] = new PMUDev();

            return retVal;
        }

        /// <summary>
        /// Splits a "host:port" text at the first colon, so an IPv6 address would split wrongly. A
        /// text without a colon throws.
        /// </summary>
        public string getIPAddress(string IPAddrPort)
        {
            return IPAddrPort.Substring(0, IPAddrPort.IndexOf(cIPAddrPortSeparator));
        }
        public ushort getPort(string IPAddrPort)
        {
            // The text after the first colon must parse as 0..65535, or Convert throws.
            return Convert.ToUInt16(IPAddrPort.Substring(IPAddrPort.IndexOf(cIPAddrPortSeparator) + 1), m_Ci);
        }
        public string setIPAddrPort(string IPAddr, uint Port)
        {
            return IPAddr + cIPAddrPortSeparator + Port.ToString(m_Ci);
        }

        // validates the data of the PMUDev instance
        public enum PMUDevErrors
        {
            None = 0x0000,
            CommType = 0x0001,
            IPAddr = 0x0002,
            IPPort = 0x0004,
            PMUDevID = 0x0008,
            RepRate = 0x0010,
            Timeout = 0x0020,
            UDPPort = 0x0040,
            name = 0x0080,
            NoPMUs = 0x0100,
            PMUDevPMUID = 0x0200,
            GlobPMUDevID = 0x0400,
            GlobIPAddrPortCombination = 0x0800
        };
        /// <summary>
        /// Each failed check sets one bit in the result, and 0 means valid. For example, a bad port
        /// together with an empty name gives 0x0004 | 0x0080 = 0x0084.
        /// </summary>
        public short ValidatePMUDev()
        {
            short ret = (short)PMUDevErrors.None;

            if (!ValidateCommType())
            {
                ret |= (short)PMUDevErrors.CommType;
            }
            if (!ValidateIPAddr())
            {
                ret |= (short)PMUDevErrors.IPAddr;
            }
            if (!ValidateIPPort())
            {
                ret |= (short)PMUDevErrors.IPPort;
            }
            if (!ValidatePMUDevID())
            {
                ret |= (short)PMUDevErrors.PMUDevID;
            }
            if (!ValidateRepRate())
            {
                ret |= (short)PMUDevErrors.RepRate;
            }
            if (!ValidateUDPPort())
            {
                ret |= (short)PMUDevErrors.UDPPort;
            }
            if (!ValidateName())
            {
                ret |= (short)PMUDevErrors.name;
            }
            if (!ValidateTimeout())
            {
                ret |= (short)PMUDevErrors.Timeout;
            }
            if (!ValidateNoPMUs())
            {
                ret |= (short)PMUDevErrors.NoPMUs;
            }
            return ret;
        }

        private bool ValidateCommType()
        {
            if (CommType == eCommTypes.tcp.ToString() ||
                CommType == eCommTypes.udp.ToString())
            {
                return true;
            }
            return false;
        }
        private bool ValidateIPAddr()
        {
            // Compared by string form, so any address that prints like IPAddress.None is also
            // rejected.
            if (this.IPAddr.ToString() == IPAddress.None.ToString())
            {
                return false;
            }
            return true;
        }
        private bool ValidateIPPort()
        {
            // Ports 1025..65535 are valid, so ports up to 1024 fail.
            if ((65535 < IPPort) ||
                (1025 > IPPort))
            {
                return false;
            }
            return true;
        }
        private bool ValidatePMUDevID()
        {
            if (this.PMUDevID == 0)
            {
                return false;
            }
            return true;
        }
        private bool ValidateRepRate()
        {
            bool retVal = false;

            foreach (short item in rr)
            {
                if (this.RepRate == item)
                {
                    retVal = true;
                }
            }
            return retVal;


        }
        /// <summary>
        /// The UDP port is only checked when CommType is "udp".
        /// </summary>
        private bool ValidateUDPPort()
        {
            if (this.CommType == eCommTypes.udp.ToString())
            {
                if ((65535 < UDPPort) ||
                    (1025 > UDPPort))
                {
                    return false;
                }
            }
            return true;
        }
        private bool ValidateTimeout()
        {
            // Valid timeouts are 1..99.
            if ((0 >= Timeout) ||
                (100 <= Timeout))
            {
                return false;
            }
            return true;
        }
        private bool ValidateName()
        {
            if ("" == name)
            {
                return false;
            }
            return true;
        }
        private bool ValidateNoPMUs()
        {
            // At least one PMU slot must be used, since index 0 counts.
            if (-1 >= NoPMUs)
            {
                return false;
            }
            return true;
        }
        #endregion
    }


    #region EP

    /// <summary>
    /// Signal collection with a fixed 100-slot Ref array. NoRef is the highest used index, -1
    /// meaning none.
    /// </summary>
    public class PMU : ICloneable
    {
        #region enum
        // validates the data of the PMU instance
        public enum PMUErrors { None = 0x0000, PMUID = 0x0001, name = 0x0002, NoRef = 0x0004, Ref = 0x0008 };
        #endregion
        #region constants
        private const int cMaxsRef = 100;
        #endregion
        #region struct
        // references 
        public struct sRef
        {
            public Int16 Index;
            public UInt32 RefID;
        }
        #endregion
        #region fields
        public Int16 PMUID;				// Supervision: 0 = new PMU; could be a changable field to indicate changes or additional inserted entries
        public string name;			    // Name of the PMU, to be set by GUI for native entry, from importing file for imported entry
        public Int16 NoRef;	            // number of the references of signals of the PMU
        public sRef[] Ref = new sRef[cMaxsRef];
        public bool IsActive = true;
        #endregion
        #region methods

        public object Clone()
        {
            PMU cloned = new PMU();


            // Member names are the same
            cloned.name = this.name;
            cloned.NoRef = this.NoRef;
            cloned.PMUID = this.PMUID;
            // sRef is a struct, so the array clone copies the values.
            cloned.Ref=(PMU.sRef[])this.Ref.Clone();
            cloned.IsActive = this.IsActive;

            return cloned;
        }

        
        # endregion

        #region constructor

        public PMU()
        {
        }
        public PMU(Int16 pmuID, UInt32 newRefID)
        {
            PMUID = pmuID;
            // For example, pmuID 0 and newRefID 7 give "ID7/DAU0".
            name = "ID" + newRefID + "/DAU" + pmuID; ;
            NoRef = 0;
            Ref[NoRef].RefID = newRefID;
            Ref[NoRef].Index = 1;
        }
        public PMU(Int16 pmuID)
        {
            PMUID = pmuID;
            name = "";
            NoRef = -1;
        }

        #endregion

        #region Validate
        // validation of the entered data
        public Int16 ValidatePMU()
        {
            Int16 ret = (Int16)PMUErrors.None;

            if (!ValidatePMUID())
            {
                ret |= (Int16)PMUErrors.PMUID;
            }
            if (!ValidateName())
            {
                ret |= (Int16)PMUErrors.name;
            }
            if (!ValidateNoRef())
            {
                ret |= (Int16)PMUErrors.NoRef;
            }
            if (!ValidateRef())
            {
                ret |= (Int16)PMUErrors.Ref;
            }
            return ret;
        }

        private bool ValidatePMUID()
        {
            if (0 >= PMUID)
            {
                return false;
            }
            return true;
        }
        private bool ValidateName()
        {
            if ("" == name)
            {
                return false;
            }
            return true;
        }
        private bool ValidateNoRef()
        {
            if (0 > NoRef)
            {
                return false;
            }
            return true;
        }
        private bool ValidateRef()
        {
            bool retVal = true;

            // Checks entries 0..NoRef inclusive. NoRef at or above 100 would index past the array.
            for (Int16 i = 0; i <= NoRef; i++)
            {
                // RefID is unsigned, so this only rejects 0.
                if (Ref[i].RefID <= 0)
                {
                    retVal = false;
                }
                if (0 >= Ref[i].Index)
                {
                    retVal = false;
                }
            }
            return retVal;
        }
        #endregion
    }
    #endregion
    #endregion

    /// <summary>
    /// Global settings held in value-type structs.
    /// </summary>
    public class SystemConfig : ICloneable
    {
        #region struct sArchive
        public struct sArchive
        {
            public string PathToRingBuffer;				// path to the ring buffer
            public string PathToPermanentBuffer;		// path to the permanent buffer
            public bool IsActive;							// bool to indicate active or not (which could be a feature to be implemented)
            public short PartDurationInMin;							// Duration of an archive part in minutes
            public short PartsInRingBuffer;						// number of parts per ring
            public short BufferExtendsPerPart;				// number of max. extends for all parts of the ring
            public string PathToCSV;
            public uint BufferExtendsEvents;
            public short NoOfMapRows;
            public sArchiveCacheParameterTableRow[] CacheParameterTable;

        };
        #endregion
        #region struct sArchiveCacheParameterTableRow
        public struct sArchiveCacheParameterTableRow
        {
            public short RepRate;							// rep rate
            public short Duration;							// cache duration
        };
        #endregion
        #region struct sPDP
        public struct sPDP
        {
            public string IPAddress;
            public UInt16 Port;
            public short RetentionPeriod;
            public short RetentionPeriodArchiveMax;
            public short Timeout;
            public short NoDataCycleTimeInMs;

        };
        #endregion
        #region struct sProtokoll
        public struct sProtocol
        {
            public short NoOfThreads;				// number of threads of the protokol object
            public bool TimeSyncActive;			// to activate time sync
            public short RecoveryDelay;
            public short ChatterBlockingDuration;
            public short RcvErrToleranceCount;
        };
        #endregion
        #region struct sUIApplication
        public struct sUIApplication
        {
            public string GEConfigFile;
            public Int16 instantChartsCycleTimeInMs;

        };
        #endregion
        #region fields
        public const short cArchiveCacheParameterTableRows = 10;
        public sUIApplication UIApplication = new sUIApplication();
        public sArchive Archive = new sArchive();
        public sProtocol Protocol = new sProtocol();
        public sPDP PDP = new sPDP();
        public string dummy = "";

        #endregion

        #region methods

        public object Clone()
        {
            SystemConfig cloned = new SystemConfig();

            // Archive is a struct, and its CacheParameterTable array is copied separately.
            cloned.Archive = this.Archive;
            cloned.Archive.CacheParameterTable = (sArchiveCacheParameterTableRow[])this.Archive.CacheParameterTable.Clone();
            cloned.Protocol = this.Protocol;
            cloned.dummy = this.dummy;
            cloned.PDP = this.PDP;
            cloned.UIApplication = this.UIApplication;

            return cloned;
        }

        #endregion

        #region Constructor
        public SystemConfig()
        {
            PDP.IPAddress = "127.0.0.1";
            PDP.Port = 49152;
            PDP.RetentionPeriod = 60;
            PDP.RetentionPeriodArchiveMax = 60;
            PDP.Timeout = 15;
            PDP.NoDataCycleTimeInMs = 1000;

            Protocol.NoOfThreads = 2;
            Protocol.TimeSyncActive = false;
            Protocol.RecoveryDelay = 5;
            Protocol.ChatterBlockingDuration = 2;
            Protocol.RcvErrToleranceCount = 3;

            Archive.IsActive = true;
            Archive.PathToPermanentBuffer = "";
            Archive.PathToRingBuffer = "";
            Archive.PartDurationInMin = 24 * 60;								// 24h
            Archive.PartsInRingBuffer = 30;
            Archive.BufferExtendsPerPart = 6;
            Archive.NoOfMapRows = -1;

            Archive.CacheParameterTable = new sArchiveCacheParameterTableRow[cArchiveCacheParameterTableRows];
            for (short i = 0; i < cArchiveCacheParameterTableRows; i++)
            {
                Archive.CacheParameterTable[i].RepRate = 0;
                Archive.CacheParameterTable[i].Duration = 0;
            }
            // to be set after reading the GUI data file
            Archive.NoOfMapRows = 2;
            Archive.CacheParameterTable[0].RepRate = 10;
            Archive.CacheParameterTable[0].Duration = 5;
            Archive.CacheParameterTable[1].RepRate = 25;
            Archive.CacheParameterTable[1].Duration = 4;
            Archive.CacheParameterTable[2].RepRate = 50;
            Archive.CacheParameterTable[2].Duration = 3;

            UIApplication.instantChartsCycleTimeInMs = 200;
        }
        #endregion
    }

    #region class PDP_CONFIG

    #region Measurement

    /// <summary>
    /// Signal definition. The RefPMUDev, RefPMU and RefIndex fields locate the signal's source in
    /// the device and PMU arrays.
    /// </summary>
    public class Measurement : ICloneable
    {
        #region enums
        public enum MTypes { Phasor, Analog, Digital, Indicator };
        // unitTypeID values of the template's UnitTypes
        public enum EUnitTypeId { A = 1, V = 2, Deg = 6, Ohm = 12 };
        // validates the data of the measurement instance
        public enum MeasurementErrors
        {
            None = 0x0000,
            MeasurementID = 0x0001,
            name = 0x0002,
            Type = 0x0004,
            Limit = 0x0008,
            RefIndex = 0x0010,
            Unit = 0x0020
        };
        #endregion
        #region constants
        public const int cMaxLimits = 6;
        #endregion
        #region fileds

        public MTypes Type;
        public bool Archive;
        public UInt32 ID;
        public string Name;
        public short RefUnitTypeId;
        public short UnitMultiplier;
        public bool hasLimit;
        public LiNo[] Limit;
        public bool hasNominal;
        public LiNo Nominal;
        public short RefPMUDev;							// PMUDev of PMU
        public short RefPMU;							// PMU of the signal
        public short RefIndex;							// Index of Reference in PMU
        #endregion
        #region methods

        public object Clone()
        {
            return HCloner.DeepCopy<Measurement>(this);
        }
        #endregion
        #region constructor

        public Measurement()
        {
            Limit = new LiNo[cMaxLimits];
            for (short i = 0; i < cMaxLimits; i++)
            {
                Limit[i] = new LiNo();
            }
            Nominal = new LiNo();

        }
        /// <summary>
        /// Also updates hasLimit. A limit counts as set when it is active or has a positive value.
        /// </summary>
        public bool UpdateHasLimit()
        {
            for (int i = 0; i < cMaxLimits; i++)
            {
                if (this.Limit[i].isActive || this.Limit[i].Value > 0.0)
                {
                    return hasLimit = true;
                }
            }
            return hasLimit = false;
        }

        public bool UpdateHasNominal()
        {
            if (this.Nominal.isActive || this.Nominal.Value > 0.0)
            {
                return hasNominal = true;
            }
            return hasNominal = false;
        }

        /// <summary>
        /// The indexes are narrowed to short, so values above 32767 wrap around to negative
        /// numbers.
        /// </summary>
        public Measurement(UInt16 idxPMUDev,
            UInt16 idxPMU,
            UInt32 newID)
        {
            Limit = new LiNo[cMaxLimits];
            for (short i = 0; i < cMaxLimits; i++)
            {
                Limit[i] = new LiNo();
            }
            this.Name = "";
            this.RefIndex = 1;

            this.ID = newID;
            this.Archive = false;
            this.hasNominal = false;
            // LiNo's kind is not shown. If it is a class, Nominal is still null here, because only
            // the parameterless constructor creates it.
            this.Nominal.isActive = false;
            this.Nominal.Value = 0.0;
            this.hasLimit = false;
            this.Type = Common.Interfaces.Measurement.MTypes.Phasor;
            this.RefPMUDev = (short)idxPMUDev;
            this.RefPMU = (short)idxPMU;
            this.UnitMultiplier = 0;
            this.RefUnitTypeId = UnitTypes.UnitTypeId[0];
        }

        #endregion

        #region methods
        public void DeleteMeasurement()
        {
        }

        #endregion
        #region Validate  
        // validation of the entered data
        public Int16 ValidateMeasurement()
        {
            Int16 ret = (Int16)MeasurementErrors.None;

            if (!ValidateName())
            {
                ret |= (Int16)MeasurementErrors.name;
            }
            if (!ValidateUnit())
            {
                ret |= (Int16)MeasurementErrors.Unit;
            }
            return ret;
        }
        private bool ValidateName()
        {
            if ("" == this.Name)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A RefUnitTypeId of 0 counts as having no unit.
        /// </summary>
        private bool ValidateUnit()
        {
            if (0 == this.RefUnitTypeId)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
    #endregion
    #region Calculation

    // calculation data
    public class Calculation : ICloneable
    {
        #region enums

        public object Clone()
        {
            Calculation cloned = new Calculation();


            // Member names are the same
            cloned.Type = this.Type;
            cloned.Archive = this.Archive;
            cloned.ID = this.ID;
            cloned.Name = this.Name;
            cloned.RefUnitTypeId = this.RefUnitTypeId;
            cloned.UnitMultiplier = this.UnitMultiplier;
            cloned.Factor = this.Factor;
            cloned.RefFunctionID = this.RefFunctionID;
            cloned.NoRefIDs = this.NoRefIDs;
            // This is a shallow copy of the array, so Operand elements that are reference types
            // are shared. LiNo is a struct, so the Limit array clone and Nominal copy the values.
            cloned.Operands = (Operand[])this.Operands.Clone();
            cloned.hasLimit=this.hasLimit;
            cloned.Limit = (LiNo[])this.Limit.Clone();
            cloned.hasNominal=this.hasNominal;
            cloned.Nominal = this.Nominal;
     
         

            return cloned;
        }

        public enum CTypes { Undefined, CalculatedPhasor, CalculatedAnalog, CalculatedDigital,
            // Other names the callers use for the same types.
            NONE = Undefined,
            Phasor = CalculatedPhasor, PHASOR = CalculatedPhasor, PHA = CalculatedPhasor, DERIVED_COMPLEX = CalculatedPhasor,
            Analog = CalculatedAnalog, MV = CalculatedAnalog, SUM = CalculatedAnalog, DERIVED_REAL = CalculatedAnalog,
            Digital = CalculatedDigital, BOOL = CalculatedDigital, SPC = CalculatedDigital, ifthenelse = CalculatedDigital };

        #endregion
        #region constants
        public const Int16 cMaxRefIDs = 10;
        public const int cMaxLimits = 6;

        #endregion
        #region fields
        public CTypes Type;
        public bool Archive;
        public UInt32 ID;
        public string Name;
        public Int16 RefUnitTypeId;
        public Int16 UnitMultiplier;
        public double Factor;
        public Int16 RefFunctionID;
        public Int16 NoRefIDs;
        public Operand[] Operands;
        public bool hasLimit;
        public LiNo[] Limit;
        public bool hasNominal;
        public LiNo Nominal;
        #endregion
        #region constructor

        public Calculation()
        {
            // The operand slots start as default values. Up to cMaxRefIDs operands are allowed.
            Operands = new Operand[cMaxRefIDs];
            this.Limit = new LiNo[cMaxLimits];
            for (short i = 0; i < cMaxLimits; i++)
            {
                this.Limit[i] = new LiNo();
            }
        }

        #endregion

    }
    #endregion

    #endregion
}
