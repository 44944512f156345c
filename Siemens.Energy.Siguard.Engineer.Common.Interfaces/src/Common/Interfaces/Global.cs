using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    #region Operand Settings

    /// <summary>
    /// Defines an operand which can be either a concrete value or a reference to a refId.
    /// </summary>
    public class RefIDOrConstValue
    {
        #region public members

        /// <summary>
        /// sets the double value this object will store.
        /// </summary>
        protected double m_ConstValue = double.NaN;

        /// <summary>
        /// sets the refid this object will store.
        /// </summary>
        protected uint m_RefID;

        protected bool m_Bool;

        protected bool m_Binary;

        /// <summary>
        /// Creates a new operand out of the uint refId
        /// </summary>
        /// <param name="refID">the uint value defining the new operand.</param>
        /// <returns>the uint value.</returns>
        public static implicit operator RefIDOrConstValue(uint refID)
        {
            RefIDOrConstValue a = new RefIDOrConstValue();
            a.m_RefID = refID;
            return a;
        }

        public static implicit operator RefIDOrConstValue(bool flag)
        {
            RefIDOrConstValue a = new RefIDOrConstValue();
            a.m_Binary = true;
            a.m_Bool = flag;
            return a;
        }

        /// <summary>
        /// Creates a new operand out of the double constant value
        /// </summary>
        /// <param name="constValue">the double value defining the new operand.</param>
        /// <returns>the new operand.</returns>
        public static implicit operator RefIDOrConstValue(double constValue)
        {
            RefIDOrConstValue a = new RefIDOrConstValue();
            a.m_ConstValue = constValue;
            return a;
        }

        /// <summary>
        /// conversion from this object to an uint.
        /// </summary>
        public static implicit operator uint(RefIDOrConstValue refID)
        {
            return refID.m_RefID;
        }

        /// <summary>
        /// conversion from this object to a double.
        /// </summary>
        public static implicit operator double(RefIDOrConstValue constValue)
        {
            return constValue.m_ConstValue;
        }

        /// <summary>
        /// conversion from this object to a boolean.
        /// </summary>
        public static implicit operator bool(RefIDOrConstValue constValue)
        {
            return constValue.m_Bool;
        }

        /// <summary>
        /// the const value
        /// </summary>
        public double ConstValue { get { return m_ConstValue; } set { m_ConstValue = value; } }

        /// <summary>
        /// sets the boolean value for constant operands
        /// </summary>
        public bool ConstBool { get { return m_Bool; } set { m_Binary = true; m_Bool = value; } }

        /// <summary>
        /// the ref id
        /// </summary>
        /// <value>The ref ID.</value>
        public uint RefID { get { return m_RefID; } set { m_RefID = value; } }

        /// <summary>
        /// Culture specific implementation of ToString().
        /// </summary>
        /// <returns>the string representation of this object.</returns>
        public string ToString(System.Globalization.CultureInfo culture)
        {
            string s = m_RefID.ToString(culture);
            if (m_ConstValue != 0.0 && !double.IsNaN(m_ConstValue))
            {
                s = m_ConstValue.ToString(culture);
            }
            else if (m_Binary)
            {
                s = m_Bool.ToString(culture);
            }
            return s;
        }
        #endregion
    }

    public class Operand
    {
        #region public members

        

        /// <summary>
        /// the types
        /// </summary>
        public enum OperandType
        {
            /// <summary>
            /// nothing
            /// </summary>
            None = 0,
            /// <summary>
            /// type uint
            /// </summary>
            MeasurementValue = 1,
            /// <summary>
            /// type double
            /// </summary>
            AnalogConstant = 2,
            /// <summary>
            /// ang in grad, magnitude
            /// </summary>
            PhasorConstant = 3,
            /// <summary>
            /// constant digial value
            /// </summary>
            DigitalConstant = 4,
            // Other names the callers use for the same types.
            eOBJECT = MeasurementValue,
            Measurement = MeasurementValue,
            eANALOGCONSTANT = AnalogConstant,
            ConstValue = AnalogConstant,
            eCONSTANT = PhasorConstant,
            eDIGITALCONSTANT = DigitalConstant
        }

        private List<RefIDOrConstValue> m_Values;

        private OperandType m_Type;

        public Operand()
        {
            m_Type = OperandType.None;
        }

        /// <summary>
        /// Initializes a new instance of Operand class where a refID should be stored.
        /// </summary>
        /// <param name="refID">the RefID to store.</param>
        public Operand(uint refID)
        {
            m_Type = OperandType.MeasurementValue;
            RefIDOrConstValue value = new RefIDOrConstValue();
            value = refID;
            m_Values = new List<RefIDOrConstValue>();
            m_Values.Add(value);
        }

        /// <summary>
        /// Initializes a new instance of Operand class where a boolean value should be stored.
        /// </summary>
        /// <param name="flag">the bool value to store.</param>
        public Operand(bool flag)
        {
            m_Type = OperandType.DigitalConstant;
            RefIDOrConstValue value = new RefIDOrConstValue();
            value.ConstBool = flag;
            m_Values = new List<RefIDOrConstValue>();
            m_Values.Add(value);
        }

        /// <summary>
        /// convert this object to an uint
        /// </summary>
        /// <param name="var">the operand to convert</param>
        /// <returns>the uint value</returns>
        public static implicit operator uint(Operand var)
        {
            if (var == null)
            {
                ErrorInfoLog.LogMessage("var == null in Operand", System.Diagnostics.TraceEventType.Warning);
                return 0;
            }
            if (var.GetType(var) == OperandType.MeasurementValue)
            {
                return var.RefID;
            }
            return 0;
        }

        public static implicit operator Operand(uint refID)
        {
            return new Operand(refID);
        }

        /// <summary>
        /// Initializes a new instance of Operand class where a constant value should be stored.
        /// </summary>
        /// <param name="value">the double value to store.</param>
        /// <param name="Type">the operand type.</param>
        public Operand(double value, OperandType Type)
        {
            m_Values = new List<RefIDOrConstValue>();
            RefIDOrConstValue valuesingular = new RefIDOrConstValue();
            valuesingular.ConstValue = value;
            m_Values = new List<RefIDOrConstValue>();
            m_Values.Add(valuesingular);
            m_Type = Type;
        }

        public Operand(double angle, double magnitude)
        {
            RefIDOrConstValue value1 = new RefIDOrConstValue();
            value1.ConstValue = angle;
            RefIDOrConstValue value2 = new RefIDOrConstValue();
            value2.ConstValue = magnitude;
            m_Values = new List<RefIDOrConstValue>();
            m_Values.Add(value1);
            m_Values.Add(value2);
            m_Type = OperandType.PhasorConstant;
        }
        /// <summary>
        /// Gets the Type.
        /// </summary>
        /// <param name="value">The object to get the type from</param>
        /// <returns>the type.</returns>
        public OperandType GetType(Operand value)
        {
            if (value == null)
            {
                return Operand.OperandType.None;
            }
            return value.m_Type;
        }

        /// <summary>
        /// Gets the value of the operand in case of a double value or an uint refId.
        /// </summary>
        /// <returns>the converted value - depends on the type of the operand.</returns>
        public double GetValue()
        {
            if (m_Values == null)
            {
                return double.NaN;
            }
            switch (m_Type)
            {
                case OperandType.PhasorConstant:
                    {
                        if (m_Values.Count < 2)
                        {
                            return double.NaN;
                        }
                        return m_Values.ElementAt(0).ConstValue;
                    }
                case OperandType.DigitalConstant:
                    if (m_Values.ElementAt(0).ConstBool)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                case OperandType.AnalogConstant:
                    {
                        if (m_Values.Count != 1)
                        {
                            return double.NaN;
                        }
                        return m_Values[0].ConstValue;
                    }
                case OperandType.MeasurementValue:
                    {
                        if (m_Values.Count != 1)
                        {
                            return double.NaN;
                        }
                        return m_Values[0].RefID;
                    }
                default:
                    return double.NaN;
            };
        }

        public double GetAngle()
        {
            if (m_Values == null)
            {
                return double.NaN;
            }
            switch (m_Type)
            {
                case OperandType.PhasorConstant:
                    {
                        if (m_Values.Count < 2)
                        {
                            return double.NaN;
                        }
                        return m_Values.ElementAt(0).ConstValue;
                    }
                default:
                    return double.NaN;
            };
        }

        public double GetMagnitude()
        {
            if (m_Values == null)
            {
                return double.NaN;
            }
            switch (m_Type)
            {
                case OperandType.PhasorConstant:
                    {
                        if (m_Values.Count < 2)
                        {
                            return double.NaN;
                        }
                        return m_Values.ElementAt(1).ConstValue;
                    }
                default:
                    return double.NaN;
            };
        }

        /// <summary>
        /// Culture specific implementation of ToString().
        /// </summary>
        /// <returns>the string representation of this object.</returns>
        public string ToString(System.Globalization.CultureInfo culture)
        {
            string ret;
            switch (GetType(this))
            {
                case OperandType.MeasurementValue:
                    ret = ((uint)GetValue()).ToString(culture);
                    break;
                case OperandType.AnalogConstant:
                    ret = GetValue().ToString(culture);
                    break;
                case OperandType.PhasorConstant:
                    ret = GetAngle().ToString(culture) + " " + GetMagnitude().ToString(culture);
                    break;
                case OperandType.DigitalConstant:
                    ret = GetValue().ToString(culture);
                    if (ret == "1")
                    {
                        return "true";
                    }
                    return "false";
                default:
                    ret = "";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// the constant value - depracted.
        /// </summary>
        public double ConstValue
        {
            get
            {
                switch (GetType(this))
                {
                    case OperandType.None:
                    case OperandType.MeasurementValue:
                    case OperandType.PhasorConstant:
                        return double.NaN;
                    default:
                        return GetValue();
                }
            }
            set
            {
                if (m_Values == null)
                {
                    m_Values = new List<RefIDOrConstValue>();
                }
                if (m_Values.ElementAtOrDefault(0) == null)
                {
                    RefIDOrConstValue val = new RefIDOrConstValue();
                    val.ConstValue = value;
                    m_Values.Add(val);
                    m_Type = OperandType.None;
                }
                else
                {
                    m_Values[0].ConstValue = value;
                }
            }
        }

        /// <summary>
        /// Only use for refid types;
        /// </summary>
        public uint RefID
        {
            get
            {
                return (uint)m_Values[0];
            }
            set
            {
                m_Values[0] = (RefIDOrConstValue)value;
            }
        }

        /// <summary>
        /// the operand type = depracted.
        /// </summary>
        public OperandType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        #endregion
    }
    #endregion

    #region ApplicationResults Settings
    /// <summary>
    /// Application Results Configuration Data
    /// </summary>
    public class ApplicationResult : System.ICloneable
    {

        /// <summary>
        /// The maximum number of ref ids
        /// </summary>
        public const short cMaxRefIDs = 10;
        /// <summary>
        /// The maximum number of limits
        /// </summary>
        public const int cMaxLimits = 6;
        /// <summary>
        /// The different Application data types
        /// </summary>
        public enum ATypes
        {
            /// <summary>
            /// Application Phasor type
            /// </summary>
            ApplicationPhasor = 0,
            /// <summary>
            /// Apllication Analog type
            /// </summary>
            ApplicationAnalog = 1,
            /// <summary>
            /// Application Digital Type
            /// </summary>
            ApplicationDigital = 2,
            // Other names the callers use for the same types.
            Phasor = ApplicationPhasor,
            Analog = ApplicationAnalog,
            Digital = ApplicationDigital,
            Boolean = ApplicationDigital
        };

        ///<value>The Application Result Type</value>
        public ATypes AType;

        ///<value>True when Archiving is enabled</value>
        public bool Archive;

        ///<value>The ID of the AR</value>
        public uint ID;

        ///<value> The Name of the AR</value>
        public string Name;

        ///<value>The Unit Type ID for the Unit of the AR value</value>
        public short RefUnitTypeId;

        ///<value>The Multiplier for the unit</value>
        public short UnitMultiplier;

        ///<value>True if Limits are enabled</value>
        public bool hasLimit;

        ///<value>An array holds all defined limits</value>
        public LiNo[] Limit;

        ///<value>True if nominal is enabled</value>
        public bool hasNominal;

        ///<value>The values for nominal</value>
        public LiNo Nominal;

        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        /// <returns>A deep copy instance.</returns>
        public object Clone()
        {
            ApplicationResult ret = new ApplicationResult();
            ErrorInfoHandler.Show("The clone method is deprecated. You should use DeepCopy instead. ", "Common.Interfaces.AppllicationResult");
            ret.AType = AType;
            ret.Archive = Archive;
            ret.ID = ID;
            ret.Name = Name;
            ret.RefUnitTypeId = RefUnitTypeId;
            ret.UnitMultiplier = UnitMultiplier;
            ret.hasLimit = hasLimit;
            ret.Limit = Limit;
            ret.hasNominal = hasNominal;
            ret.Nominal = Nominal;
            return ret;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ApplicationResult()
        {
            Limit = new LiNo[cMaxLimits];
            for (short i = 0; i < cMaxLimits; i++)
            {
                Limit[i] = new LiNo();
            }
        }
    }

    #endregion

    #region Power System State Settings
    /// <summary>
    /// Represents the Power System State Configuration.
    /// </summary>
    public class PowerSystemState : System.ICloneable
    {
        public const int cMaxOperands = 4000;
        /// <summary>
        /// is archiving set or not.
        /// </summary>
        public bool Archive = true;
        /// <summary>
        /// each instance has an id.
        /// </summary>
        public uint ID = 0;
        /// <summary>
        /// the limit. Default value is 0.6.
        /// </summary>
        public double Limit = 0.6;
        /// <summary>
        /// the name. Default value is "PSS".
        /// </summary>
        public string Name = "PSS";
        public double FunctionFactor = 1.0;
        public double Factor1 = 1.0;
        public double Factor2 = 1.0;
        public double Factor3 = 1.0;
        /// <summary>
        /// defines the number of operands.
        /// </summary>
        public short NoOperands = -1;
        /// <summary>
        /// the ref. unit type id.
        /// </summary>
        public uint RefUnitTypeID = 9;

        /// <summary>
        /// defines the different factors.
        /// </summary>
        public double[] Factor;
        /// <summary>
        /// ontains the refids of all operands.
        /// </summary>
        public uint[] RefID;

        /// <summary>
        /// Default constructor allocates the factor and ref id arrays.
        /// </summary>
        public PowerSystemState()
        {
            Factor = new double[cMaxOperands];
            RefID = new uint[cMaxOperands];
        }

        /// <summary>
        /// Deep copies an instance of this class.
        /// </summary>
        /// <returns>Deep copied instance.</returns>
        public object Clone()
        {
            ErrorInfoHandler.Show("The clone method is deprecated. You should use DeepCopy instead. ", "Common.Interfaces.PowerSystemState");
            PowerSystemState ret = new PowerSystemState();
            ret.Archive = Archive;
            ret.Factor = (double[])Factor.Clone();
            ret.RefID = (uint[])RefID.Clone();
            ret.Factor1 = Factor1;
            ret.Factor2 = Factor2;
            ret.Factor3 = Factor3;
            ret.FunctionFactor = FunctionFactor;
            ret.ID = ID;
            ret.Limit = Limit;
            ret.Name = Name;
            ret.NoOperands = NoOperands;
            ret.RefUnitTypeID = RefUnitTypeID;
            return ret;
        }

        /// <summary>
        /// Gets the factor to its corresponding ref id
        /// </summary>
        /// <param name="ID">the ref id.</param>
        /// <param name="Fact">the factor as out variable.</param>
        /// <returns>true if the factor could be set.</returns>
        public bool GetFactor(uint ID, out double Fact)
        {
            bool ret = false;
            Fact = 0;
            for (int i = 0; i <= NoOperands; i++)
            {
                if (this.RefID[i] == ID)
                {
                    Fact = this.Factor[i];
                    ret = true;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// set the factor for a specified measurement refid
        /// </summary>
        /// <param name="id">the id of the measurement value.</param>
        /// <param name="fact">the factor to set.</param>
        /// <returns>true if set.</returns>
        public bool SetFactor(uint id, double fact)
        {
            bool ret = false;
            for (int i = 0; i <= NoOperands; i++)
            {
                if (RefID[i] == id)
                {
                    Factor[i] = fact;
                    ret = true;
                    break;
                }
            }
            return ret;
        }
    }
    #endregion

    #region Unit Types Settings
    /// <summary>
    /// Represents the unit types currently defined in the system.
    /// </summary>
    public class UnitTypes : System.ICloneable
    {
        /// <summary>
        /// the maximum number of unit types.
        /// </summary>
        public static short cMaxUnitTypes = 20;
        /// <summary>
        /// an array containg the different units.
        /// </summary>
        public static string[] Name = new string[cMaxUnitTypes];
        /// <summary>
        /// an array containg the different units short version.
        /// </summary>
        public static string[] Unit = new string[cMaxUnitTypes];

        /// <summary>
        /// an array containg the unit type ids.
        /// </summary>
        public static short[] UnitTypeId = new short[cMaxUnitTypes];
        /// <summary>
        /// unitTypeID values of the template's UnitTypes.
        /// </summary>
        public const short eUNITTYPE_VOLT = 2;
        public const short eUNITTYPE_ANGLE = 6;
        public const short eUNITTYPE_FREQ = 7;
        public const short eUNITTYPE_DFREQ = 8;
        /// <summary>
        /// Deep copies an instance of this class.
        /// </summary>
        /// <returns>Deep copied instance.</returns>
        public object Clone()
        {
            ErrorInfoHandler.Show("The clone method is deprecated. You should use DeepCopy instead. ", "Common.Interfaces.UnitTypes");
            return new UnitTypes();
        }
        /// <summary>
        /// Get the unit to an unit type id.
        /// </summary>
        /// <param name="UnitTypeID">the unit type id.</param>
        /// <returns>the unit.</returns>
        public string GetUnit(short UnitTypeID)
        {
            if (0 > UnitTypeID) return "";
            return Unit[UnitTypeID];
        }
        /// <summary>
        /// get the full unit name
        /// </summary>
        /// <param name="UnitTypeID">the unit type id.</param>
        /// <returns>the unit name.</returns>
        public string GetName4Unit(short UnitTypeID)
        {
            if (0 > UnitTypeID) return "";
            return Name[UnitTypeID];
        }
        /// <summary>
        /// Get the unit type id for an unit name.
        /// </summary>
        /// <param name="name">the unit name.</param>
        /// <returns>the unit type id.</returns>
        public short GetUnitTypeId4Name(string name)
        {
            foreach (short i in UnitTypeId)
            {
                if (GetName4Unit(i).Equals(name))
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// Get the Unit type id for an unit.
        /// </summary>
        /// <param name="unit">the unit.</param>
        /// <returns>the unit type id.</returns>
        public short GetUnitTypeId(string unit)
        {
            foreach (short i in UnitTypeId)
            {
                if (GetUnit(i).Equals(unit))
                {
                    return i;
                }
            }
            return 0;
        }
    }
    #endregion

    #region Events Setting
    /// <summary>
    /// Represents the different events configuration
    /// </summary>
    public class Events : System.ICloneable
    {

        public object Clone()
        {
            Events ev = new Events();
            ev.NoIncidenceKeys = NoIncidenceKeys;
            ev.TransitionAppearing = TransitionAppearing;
            ev.TransitionDisappearing = TransitionDisappearing;
            ev.Incidence = Incidence;
            return ev;
        }

        public const short cMaxIncidence = 1000;
        public string TransitionAppearing = "";
        public string TransitionDisappearing = "";
        public short NoIncidenceKeys = -1;
        public SIncidence[] Incidence = new SIncidence[cMaxIncidence];

        public Events()
        {
            NoIncidenceKeys = -1;
            Incidence = new SIncidence[cMaxIncidence];
            for (short i = 0; i < cMaxIncidence; i++)
            {
                Incidence[i] = new SIncidence();
            }
            TransitionAppearing = "appearing";
            TransitionDisappearing = "disappearing";
        }
        public struct SIncidence
        {
            public string Key;
            public string ElementType;
            public string Text;
            public string Addition;
        }
    };
    #endregion

    #region Function Settings
    /// <summary>
    /// Represents the different functions available for the application and archiving calculator
    /// </summary>
    public class Func : System.ICloneable
    {
        /// <summary>
        /// The different types for input and output operands
        /// </summary>
        public enum EInOutType
        {
            /// <summary>
            /// The NULL type ( do not use! )
            /// </summary>
            NULL = 0,
            /// <summary>
            /// Phasor
            /// </summary>
            Phasor = 1,
            /// <summary>
            /// CPhasor
            /// </summary>
            CPhasor = 2,
            /// <summary>
            /// VPhasor
            /// </summary>
            VPhasor = 3,
            /// <summary>
            /// Analog
            /// </summary>
            Analog = 4,
            /// <summary>
            /// Digital
            /// </summary>
            Digital = 5,
            /// <summary>
            /// Analog or Constant
            /// </summary>
            AnalogOrConstant = 6,
            /// <summary>
            /// Analog Constant
            /// </summary>
            AnalogConstant=7,
            // Types of the calculation views and service. They are never read from a file.
            MV = 8,
            HealthyPhasor = 9,
            UserInput = 10,
            CurrentIn = 11,
            PowerIn = 12,
            CurrentPower = 13,
            ParameterCurrent = 14,
            Frequency = 15,
            Angle = 16,
            Unspecified = 17,
            BinaryStatus = 18
        };

        ///<value>The maximal number of Inputs</value>
        public const int cMaxIntype = 7;

        ///<value>The function ID</value>
        public short FunctionID;

        ///<value>The Description</value>
        public string Description;

        ///<value>The Formula</value>
        public string Formula;

        ///<value>The OutType</value>
        public EInOutType OutType;

        ///<value>The Ref Unit Type ID</value>
        public short RefUnitTypeID;

        ///<value>The input count</value>
        public ushort InputCount;

        ///<value>The input Types. Array size is cMaxInType </value>
        public EInOutType[] InType = new EInOutType[cMaxIntype];

        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        /// <returns>A deep copy instance.</returns>
        public object Clone()
        {
            Func ret = new Func();
            ret.FunctionID = this.FunctionID;
            ret.Description = this.Description;
            ret.Formula = this.Formula;
            ret.OutType = this.OutType;
            ret.RefUnitTypeID = this.RefUnitTypeID;
            ret.InputCount = this.InputCount;
            ret.InType = (EInOutType[])this.InType.Clone();
            return ret;
        }
    }
    #endregion

    #region NoseCurve Settings
    /// <summary>
    /// Represents the nose curve configuration
    /// </summary>
    public class NoseCurve : System.ICloneable
    {
        /// <summary>
        /// Struct for the line config
        /// </summary>
        public struct sLine
        {
            /// <summary>
            /// The r in Ohm
            /// </summary>
            public double ROhm;
            /// <summary>
            /// The X in Ohm
            /// </summary>
            public double XOhm;
            /// <summary>
            /// The g in Siemens
            /// </summary>
            public double GMicroSiemens;
            /// <summary>
            /// The b in Siemens
            /// </summary>
            public double BMicroSiemens;
        };
        /// <summary>
        /// The different Nose Curve Types:
        /// 0...NC1PMU
        /// 1...NC2PMU
        /// </summary>
        public enum NCType
        {
            ///<value>nc type1</value>
            NC1PMU = 0,
            ///<value>nc type2</value>
            NC2PMU = 1,
            // Other names the callers use for the same types.
            OnePMU = NC1PMU,
            Type1PMU = NC1PMU,
            type1PMU = NC1PMU,
            TwoPMU = NC2PMU,
            Type2PMU = NC2PMU,
            type2PMU = NC2PMU,
            ///<value>a line without PMUs, used only to check deep copies</value>
            LINE = 2
        };

        ///<value>The nc type</value>
        public NCType Type;
        ///<value>The nc ID</value>
        public uint ID;
        ///<value>The name</value>
        public string Name;
        ///<value>The current in refid</value>
        public uint CIRefID;
        ///<value>The current out refid</value>
        public uint CORefID;
        ///<value>The voltage in refid</value>
        public uint VIRefID;
        ///<value>The voltage out refid</value>
        public uint VORefID;
        ///<value>Pmax in MW</value>
        public double Pmax;
        ///<value>Umax in kV</value>
        public double Umax;
        ///<value> The line config</value>
        public sLine Line;

        /// <summary>
        /// Performes a deep copy
        /// </summary>
        /// <returns>a deep copy instance</returns>
        public object Clone()
        {
            NoseCurve ret = new NoseCurve();
            ErrorInfoHandler.Show("The clone method is deprecated. You should use DeepCopy instead. ", "Common.Interfaces.NoseCurve");
            ret.Type = Type;
            ret.CIRefID = CIRefID;
            ret.CORefID = CORefID;
            ret.ID = ID;
            ret.Name = Name;
            ret.Pmax = Pmax;
            ret.Umax = Umax;
            ret.VIRefID = VIRefID;
            ret.VORefID = VORefID;
            ret.Line = Line;
            return ret;
        }
    }
    #endregion

    #region PDCServer Settings

    /// <summary>
    /// Represents a PDC Server Configuration
    /// </summary>
    public class PDCServer : System.ICloneable
    {
        /// <summary>
        /// The maximum of available pmu servers
        /// </summary>
        public const int cMaxPMUServers = 100;
        /// <summary>
        /// The communication type
        /// </summary>
        public string CommType;
        /// <summary>
        /// The local ip address
        /// </summary>
        public IPAddress localAddr;
        /// <summary>
        /// The number of available PMUServers
        /// </summary>
        public int NoPMUServers = -1;
        /// <summary>
        /// The remote ip address
        /// </summary>
        public IPAddress remoteAddr;
        /// <summary>
        /// The local port
        /// </summary>
        public ushort localPort;
        /// <summary>
        /// The remote port
        /// </summary>
        public ushort remotePort;
        /// <summary>
        /// The reporting rate
        /// </summary>
        public short RepRate;
        /// <summary>
        /// The internal database ID
        /// </summary>
        public uint PDCServerID;
        /// <summary>
        /// This id must not be set by software developpers, it will be set by the call to WriteFile
        /// </summary>
        public uint internalPDCServerID;
        /// <summary>
        /// The PDCServer name
        /// </summary>
        public string PDCServerName;
        /// <summary>
        /// The PDCServer name for engineering
        /// </summary>
        public string name;
        /// <summary>
        /// The available pmu servers
        /// </summary>
        private PMUServer[] _PMUServers;

        public PDCServer()
        {
            _PMUServers = new PMUServer[cMaxPMUServers];
            for (int j = 0; j < cMaxPMUServers; j++)
            {
                _PMUServers[j] = new PMUServer();
            }
            localAddr = System.Net.IPAddress.None;
            remoteAddr = System.Net.IPAddress.None;
        }

        public object Clone()
        {
            return HCloner.DeepCopy<PDCServer>(this);
        }

        /// <summary>
        /// An array containing all available PMUServer
        /// </summary>
        public PMUServer[] PMUServers
        {
            get { return _PMUServers; }
        }

        /// <summary>
        /// validates the local port
        /// </summary>
        ///<returns>TRUE if LocalPort value is valid; otherwise FALSE</returns>
        private bool ValidateLocalPort()
        {
            if (65535 < localPort || 1025 > localPort)
                return false;
            else return true;
        }

        /// <summary>
        /// validates the remote port
        /// </summary>
        /// <returns>TRUE if RemotePort value is valid; otherwise FALSE</returns>
        private bool ValidateRemotePort()
        {
            if (CommType == PMUDev.eCommTypes.udp.ToString())
            {
                if (65535 < remotePort || 1025 > remotePort)
                    return false;
                else return true;
            }
            return true;
        }

        /// <summary>
        /// Represents the different errors
        /// </summary>
        public enum PDCServerErrors
        {
            None = 0, // No Error
            LocalPort = 1, // Local Port error
            RemotePort = 2, //Remote Port error
        }

        /// <summary>
        ///<para>Validates the PDCServer.</para>
        /// <para>Checks
        /// <list type="bullet">
        /// <item><description> LocalPort</description></item>
        /// <item><description> RemotePort</description></item>
        /// </list>
        /// </para>
        /// </summary>
        /// <returns>the combined <see cref="PDCServerErrors"/> values.</returns>
        public short ValidatePDCServer()
        {
            short ret = 0;
            if (!ValidateLocalPort())
            {
                ret++;
            }
            if (!ValidateRemotePort())
            {
                ret += 2;
            }
            return ret;
        }
    }
    #endregion

    #region PMUServer Settings
    /// <summary>
    /// Represents a PMUServer
    /// </summary>
    public class PMUServer : System.ICloneable
    {

        /// <summary>
        /// The maximum of available measurement channels
        /// </summary>
        public const int cMaxPMUServersMeasurementChannels = 100;
        /// <summary>
        /// A PMU ID from the PMU device as configured in PMU Manager
        /// </summary>
        public uint fnom;
        /// <summary>
        /// The database id
        /// </summary>
        public uint PMUServerID;
        /// <summary>
        /// The StationName
        /// </summary>
        public string stationName;

        private PMUServerMC[] _PMUServerMCs;

        public PMUServer()
        {
            _PMUServerMCs = new PMUServerMC[cMaxPMUServersMeasurementChannels];
            for (int j = 0; j < cMaxPMUServersMeasurementChannels; j++)
            {
                _PMUServerMCs[j] = new PMUServerMC();
            }
        }
        /// <summary>
        /// An array containing all available measurement channels
        /// </summary>
        public PMUServerMC[] PMUServerMCs
        {
            get { return _PMUServerMCs; }
        }

        /// <summary>
        /// The number of available Measurement channels
        /// </summary>
        public int NoMeasurementChannels = -1;

        public object Clone()
        {
            return HCloner.DeepCopy<PMUServer>(this);
        }
    }
    #endregion

    #region PMUServerMC Settings
    /// <summary>
    /// Represents a PMUServerMeasurement Channel
    /// </summary>
    public class PMUServerMC : System.ICloneable
    {

        /// <summary>
        /// From A(2) to Z(27) possible ASCII ontinued by numbers 
        /// if more than 26 channels are available
        /// </summary>
        public string ChannelName
        {
            get;
            set;
        }

        /// <summary>
        /// Here you must insert a refid which belongs to the measurement
        /// </summary>
        public uint refID
        {
            get;
            set;
        }
        /// <summary>
        /// A character specifiying the channel type: "I" for CURRENT or "V" for VOLTAGE
        /// </summary>
        public string Type
        {
            get;
            set;
        }
        /// <summary>
        /// the channel type as enumerator
        /// </summary>
        public ChannelType channelType
        {
            get;
            set;
        }

        public double ValueSubstMagn
        {
            get;
            set;
        }

        public bool ValueSubstMagnIsUsed
        {
            get;
            set;
        }

        public double ValueSubstAngle
        {
            get;
            set;
        }

        public bool ValueSubstAngleIsUsed
        {
            get;
            set;
        }

        public double ValueSubst
        {
            get;
            set;
        }

        public bool ValueSubstIsUsed
        {
            get;
            set;
        }

        public PMUServerMC()
        {
            Type = "V";
            ChannelName = "";
            ValueSubstAngleIsUsed = false;
            ValueSubstMagnIsUsed = false;
            ValueSubstIsUsed = false;
        }
        public object Clone()
        {
            return HCloner.DeepCopy<PMUServerMC>(this);
        }
    }
    #endregion

    #region ISD Settings
    /// <summary>
    /// Represents the ISD configuration
    /// </summary>
    public class ISD : System.ICloneable
    {
        /// <summary>
        /// The maximum of available jobs
        /// </summary>
        public const short cMaxJobs = 2;
        /// <summary>
        /// The maximum of available inputs per job
        /// </summary>
        public const short cMaxInputs = 1000;
        /// <summary>
        /// The maximum of available limits per job
        /// </summary>
        public const short cMaxLimits = 2;
        /// <summary>
        /// The maximum of available sites
        /// </summary>
        public const short cMaxSites = 1000;

        /// <summary>
        /// The different types
        /// </summary>
        public enum EType
        {
            ///<value> The type is static</value>
            Static = 0,
            ///<value> The type is dynamic</value>
            Dynamic = 1
        }

        /// <summary>
        /// Structure providing information about the inputs associated with a job.
        /// </summary>
        public struct SInput
        {
            /// <summary>
            /// A reference to the assigned PMU site defining the location of the measuring node.
            /// </summary>
            public uint RefSiteID;
            /// <summary>
            /// A reference to the PMU measurement channel defining the measurment itself.
            /// </summary>
            public uint RefID;
        };

        /// <summary>
        /// Structure containing several limits to be applied to a job together with a boolean flag indication, whether the occurance of the corresponding event should cause the initialization of a further action (Il/Iu/up/Pl/Pu).
        /// </summary>
        public struct SLimit
        {
            /// <summary>
            /// A boolean flag indication whether the limit is defined in the configuration or not.
            /// </summary>
            public bool Used;
            /// <summary>
            /// A value not defined yet but with the meaning, that it is always true. (Nothing was happen maybe red LED)
            /// </summary>
            public bool IsActive;
            /// <summary>
            /// Definition of the limit value.
            /// </summary>
            public double Value;
        };

        /// <summary>
        /// Structure providing information about a job which is part of a PMU site
        /// </summary>
        public struct SJob
        {
            /// <summary>
            /// Job Type: Static or Dynamic
            /// </summary>
            public EType Type;
            /// <summary>
            /// Boolean flag indicating whether the job is active or not.
            /// </summary>
            public bool IsActive;
            /// <summary>
            /// Number of inputs actually configured.
            /// </summary>
            public short NoInputs;
            /// <summary>
            /// Array of actual inputs associated with a job, defining which measurements are compared. 
            /// </summary>
            public SInput[] Input;
            /// <summary>
            /// Time constant for a smoothing filter (PT1) applied to the compared deviation, see section 4.6 on page 47.
            /// Range: [min..max]
            /// </summary>
            public double FilterTimeConstant;
            /// <summary>
            /// Array of limits for situation assessment, altogether one lower and one upper limit. Each which may be activated independently.
            /// </summary>
            public SLimit[] Limits;
        };

        /// <summary>
        /// Structure providing information about a site resulting in the association of a PMU with its geographical location.
        /// </summary>
        public struct SSite
        {
            /// <summary>
            /// Ref ID
            /// </summary>
            public uint SiteID;
            /// <summary>
            /// Boolean flag indicating whether the site is active or not.
            /// </summary>
            public bool IsActive;
        };

        /// <summary>
        /// The Name
        /// </summary>
        public string Name;
        /// <summary>
        /// The id
        /// </summary>
        public short ID;
        /// <summary>
        /// Boolean flag indicating whether the isd is active or not
        /// </summary>
        public bool IsActive;
        /// <summary>
        /// Timeout for ISD module in milliseconds
        /// </summary>
        public double Timeout;
        /// <summary>
        /// The number of available sites
        /// </summary>
        public short NoSites;
        /// <summary>
        /// A struct array representing the sites configuration
        /// </summary>
        public SSite[] Site;
        /// <summary>
        /// The number of available jobs
        /// </summary>
        public short NoJobs;
        /// <summary>
        /// A struct array representing the jobs configuration
        /// </summary>
        public SJob[] Job;

        public ISD()
        {
            NoSites = -1;
            NoJobs = -1;
            Site = new SSite[cMaxSites];
            for (short i = 0; i < cMaxSites; i++)
            {
                Site[i] = new SSite();
            }
            Job = new SJob[cMaxJobs];
            for (short k = 0; k < cMaxJobs; k++)
            {
                Job[k] = new SJob();
                Job[k].NoInputs = -1;
                Job[k].Input = new SInput[cMaxInputs];
                Job[k].Limits = new SLimit[cMaxLimits];
                for (short n = 0; n < ISD.cMaxLimits; n++)
                {
                    Job[k].Limits[n].Used = false;
                    Job[k].Limits[n].IsActive = true;
                    if (k == 0)
                    {
                        Job[k].Type = ISD.EType.Static;
                        Job[k].FilterTimeConstant = 1.0;
                    }
                    else if (k == 1)
                    {
                        Job[k].Type = ISD.EType.Dynamic;
                        Job[k].FilterTimeConstant = 0.2;
                    }
                }
            }
            Job[0].Type = ISD.EType.Static;
            Job[1].Type = ISD.EType.Dynamic;
        }

        public object Clone()
        {
            ErrorInfoHandler.Show("The clone method is deprecated. You should use DeepCopy instead. ", "Common.Interfaces.ISD");
            ISD ret = new ISD();
            ret.Name = Name;
            ret.IsActive = IsActive;
            ret.Timeout = Timeout;
            ret.NoJobs = NoJobs;
            ret.NoSites = NoSites;
            ret.ID = ID;
            ret.Site = (SSite[])Site.Clone();
            ret.Job = (SJob[])Job.Clone();
            for (short k = 0; k < ret.Job.Length; k++)
            {
                ret.Job[k].Input = (SInput[])Job[k].Input.Clone();
                ret.Job[k].Limits = (SLimit[])Job[k].Limits.Clone();
            }
            return ret;
        }

        public bool DeleteSite(short site)
        {
            bool ret = false;
            if (0 > site || NoSites < site)
            {
                return ret;
            }
            for (short i = site; i < NoSites; i++)
            {
                Site[i] = HCloner.DeepCopy<SSite>(Site[i + 1]);
            }
            NoSites--;
            ret = true;
            return ret;
        }
    }
    #endregion

    #region PSR Settings
    /// <summary>
    /// Represents the PSR configurations
    /// </summary>
    public class PSR : System.ICloneable
    {
        /// <summary>
        /// The maximum of available jobs in PSR
        /// </summary>
        public const uint cMaxJobs = 100;
        /// <summary>
        /// The maximum amount of inputs per module
        /// </summary>
        public const uint cMaxInputs = 2;
        /// <summary>
        /// The maximum amount of inputs within an input group
        /// </summary>
        public const uint cMaxInp = 3;
        /// <summary>
        /// the maximum of operational modes
        /// </summary>
        public const uint cMaxPSModes = 5;
        /// <summary>
        /// the maximum amount of outputs
        /// </summary>
        public const uint cMaxOutputs = 3;

        /// <summary>
        /// Thejob modes
        /// </summary>
        public enum EJobMode
        {
            ///<value>Active Power Only</value>
            ActivePower = 0,
            ///<value>Phase angle only</value>
            PhaseAngle = 1
        }
        /// <summary>
        /// The phases
        /// </summary>
        public enum EPhase
        {
            ///<value>Phase L1</value>
            L1 = 0,
            ///<value>Phase L2</value>
            L2 = 1,
            ///<value>Phase L3</value>
            L3 = 2
        }
        /// <summary>
        /// The different physical types
        /// </summary>
        public enum EPhysType
        {
            ///<value>Voltage</value>
            Magnitude = 0,
            ///<value>Current</value>
            Damping = 1,
            ///<value>Frequenzy</value>
            Frequency = 2
        }
        /// <summary>
        /// The different signal types
        /// </summary>
        public enum ESignalType
        {
            ///<value>Voltage signal</value>
            Voltage = 0,
            ///<value>Current signal</value>
            Current = 1
        }
        /// <summary>
        /// Structure for defining one input.
        /// </summary>
        public struct SInp
        {
            /// <summary>
            /// Phase of the input.
            /// </summary>
            public EPhase Phase;
            /// <summary>
            /// Ref ID of the input.
            /// </summary>
            public uint RefID;
        };
        /// <summary>
        /// Structure providing information about the input structure associated with a job.
        /// </summary>
        public struct SInput
        {
            /// <summary>
            /// A mask for selecting a certain ignal type Voltage or Current
            /// </summary>
            public ESignalType SignalType;
            /// <summary>
            /// The number of actual inputs associated with a job.
            /// </summary>
            public short NoInp;
            /// <summary>
            /// Array of inputs associated with a job.
            /// </summary>
            public SInp[] Inp;
        };

        /// <summary>
        /// Structure providing information about a job which is part of the PSR module.
        /// </summary>
        public struct SJob
        {
            /// <summary>
            /// A name describing the job.
            /// </summary>
            public string Name;
            /// <summary>
            /// An ID .
            /// </summary>
            public uint PsrID;
            /// <summary>
            /// True if ISD is used by this job.
            /// </summary>
            public bool IsUsingISD;
            /// <summary>
            /// True if a job is active.
            /// </summary>
            public bool IsActive;
            /// <summary>
            /// The job mode.
            /// </summary>
            public EJobMode JobMode;
            /// <summary>
            /// Buffer size.
            /// </summary>
            public uint BufferSamples;
            /// <summary>
            /// Reporting rate.
            /// </summary>
            public short RepRate;
            /// <summary>
            /// Number or inputs actually configured.
            /// </summary>
            public short NoInput;
            /// <summary>
            /// Array of inputs associated with a job.
            /// </summary>
            public SInput[] Input;
            /// <summary>
            /// Number of modes currently configured.
            /// </summary>
            public short NoModes;
            /// <summary>
            /// Array of modes assocatiated with a job.
            /// </summary>
            public SPSMode[] PSModes;
        };

        ///<summary>
        /// Structur describing ouputs:
        ///</summary>
        public struct SOutput
        {
            ///<value> Magnitude: Voltage; Damping: Current; Frequency: Frequenzy </value>
            public EPhysType PhysType;
            ///<value> Refrence ID </value>
            public uint RefID;
        };
        /// <summary>
        /// Structure providing information about the outputs associated with an operational mode of a PSR job.
        /// </summary>
        public struct SPSMode
        {
            /// <summary>
            /// Number of outputs actually configured
            /// </summary>
            public short NoOutput;
            /// <summary>
            /// Array of outputs
            /// </summary>
            public SOutput[] Output;
        };

        /// <summary>
        /// The name
        /// </summary>
        public string Name;
        /// <summary>
        /// The id
        /// </summary>
        public uint PsrID;
        /// <summary>
        /// Timeout for PSR module in milliseconds
        /// </summary>
        public uint Timeout;
        /// <summary>
        /// Boolean flag indicating whether the Isd job is active or not.
        /// </summary>
        public bool IsEnabledISD;
        /// <summary>
        /// Boolean flag indicating whether the PSR job is active or not
        /// </summary>
        public bool IsActive;
        /// <summary>
        /// Number or jobs actually configured
        /// </summary>
        public short NoJob;
        /// <summary>
        /// Array or jobs
        /// </summary>
        public SJob[] Job;

        /// <summary>
        /// Initializes the PSR class.
        /// </summary>
        public PSR()
        {
            NoJob = -1;
            Job = new SJob[cMaxJobs];
            for (short k = 0; k < cMaxJobs; k++)
            {
                Job[k].NoInput = -1;
                Job[k].Input = new SInput[cMaxInputs];
                for (short n = 0; n < cMaxInputs; n++)
                {
                    Job[k].Input[n].NoInp = -1;
                    Job[k].Input[n].Inp = new SInp[cMaxInp];
                }
                Job[k].NoModes = -1;
                Job[k].PSModes = new SPSMode[cMaxPSModes];
                for (short l = 0; l < cMaxPSModes; l++)
                {
                    Job[k].PSModes[l].NoOutput = -1;
                    Job[k].PSModes[l].Output = new SOutput[cMaxOutputs];
                }
            }
        }
        public bool DeleteMode(short job, short mode)
        {
            bool ret = false;
            if (0 > job || NoJob < job)
            {
                return ret;
            }
            if (0 <= mode && Job[job].NoModes >= mode)
            {
                for (short i = mode; i < Job[job].NoModes; i++)
                {
                    Job[job].PSModes[i].NoOutput = Job[job].PSModes[i + 1].NoOutput;
                    Job[job].PSModes[i].Output = Job[job].PSModes[i + 1].Output;
                }
                Job[job].PSModes[Job[job].NoModes].NoOutput = -1;
                Job[job].NoModes--;
                ret = true;
            }
            return ret;
        }

        public object Clone()
        {
            ErrorInfoHandler.Show("The clone method is deprecated. You should use DeepCopy instead. ", "Common.Interfaces.PSR");
            PSR ret = new PSR();
            ret.Name = Name;
            ret.PsrID = PsrID;
            ret.Timeout = Timeout;
            ret.IsEnabledISD = IsEnabledISD;
            ret.IsActive = IsActive;
            ret.NoJob = NoJob;
            ret.Job = Job;
            return ret;
        }
    }
    #endregion
    #region Project Settings
    // Project
    /// <summary>
    /// Represents the Project Update config which transfers informations about configuration updates from core to frontend and vice versa
    /// </summary>
    public class sProjectUpdateData
    {
        /// <summary>
        /// gets or sets the different configuration types which can be updated and are transferred
        /// </summary>
        public eProjectUpdateType UpdateType;

        /// <summary>
        /// gets or sets the different update reasons which can be user edites or something else.
        /// </summary>
        public eProjectUpdateReason Reason = eProjectUpdateReason.UserEdit;
    }
    #endregion

    #region ValidationInfo Settings
    /// <summary>
    /// Represents the Configuartion Validation config for a configuration. Encapsulates all needed information about
    /// </summary>
    public class ValidationInfo
    {
        /// <summary>
        /// gets or sets the eValidationTopic. Defines the exact configuration type
        /// </summary>
        /// <value>The eValidationTopic.</value>
        public eValidationTopic Topic;
        /// <summary>
        /// gets or sets the eValidationMsgType. Defines message type.
        /// </summary>
        /// <value>The eValidationMsgType.</value>
        public eValidationMsgType ValidationType;
        /// <summary>
        /// gets or sets the message of the validation info.
        /// </summary>
        /// <value>The message.</value>
        public string Message;
        /// <summary>
        /// gets ot sets the core exception if any was thrown when the validation was executed.
        /// </summary>
        /// <value>The core exception.</value>
        public Exception CoreException;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationInfo"/> class 
        /// by setting the message type, the config topic and the message
        /// </summary>
        /// <param name="msgType">Type of the MSG.</param>
        /// <param name="topic">The topic.</param>
        /// <param name="message">The message.</param>
        public ValidationInfo(eValidationMsgType msgType, eValidationTopic topic, string message)
        {
            ValidationType = msgType;
            Topic = topic;
            Message = message;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationInfo"/> class 
        /// by setting the message type, the config topic, the message and the core exception
        /// </summary>
        /// <param name="msgType">Type of the MSG.</param>
        /// <param name="topic">The topic.</param>
        /// <param name="message">The message.</param>
        /// <param name="coreException">The core exception.</param>
        public ValidationInfo(eValidationMsgType msgType, eValidationTopic topic, string message, Exception coreException)
        {
            ValidationType = msgType;
            Topic = topic;
            Message = message;
            CoreException = coreException;
        }
        /// <summary>
        /// Gets the tooltip message.
        /// </summary>
        /// <value>The tooltip message.</value>
        public string ToolTipMessage
        {
            get
            {
                return Message;
            }
        }
    }
    #endregion
}

namespace PDP_CONFIG
{
    #region Project Settings
    // Project
    ///<summary>the XML interface definition</summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Serializable]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public class PDP_CONFIG {
        
        private PDP_CONFIGPMUDevice[] pMUDevicesField;
        
        private PDP_CONFIGCommon commonField;
        
        private PDP_CONFIGUnitType[] unitTypesField;
        
        private PDP_CONFIGMeasurements measurementsField;
        
        private PDP_CONFIGCalculatedObjects calculatedObjectsField;
        
        private PDP_CONFIGApplicationResults applicationResultsField;
        
        private PDP_CONFIGStatisticObjects statisticObjectsField;
        
        private PDP_CONFIGPowerSystemState powerSystemStateField;
        
        private PDP_CONFIGNoseCurves noseCurvesField;
        
        private PDP_CONFIGApplications applicationsField;
        
        private PDP_CONFIGEvents eventsField;
        
        private PDP_CONFIGFunction[] functionsField;
        
        private PDP_CONFIGPDCServers pDCServersField;
        
        private PDP_CONFIGICCPServers iCCPServersField;
        
        private PDP_CONFIGOPCDAServers oPCDAServersField;
        
        private string productNameField;
        
        private string projectNameField;
        
        private string versionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PMUDevice", IsNullable=false)]
        public PDP_CONFIGPMUDevice[] PMUDevices {
            get {
                return this.pMUDevicesField;
            }
            set {
                this.pMUDevicesField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGCommon Common {
            get {
                return this.commonField;
            }
            set {
                this.commonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("UnitType", IsNullable=false)]
        public PDP_CONFIGUnitType[] UnitTypes {
            get {
                return this.unitTypesField;
            }
            set {
                this.unitTypesField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGMeasurements Measurements {
            get {
                return this.measurementsField;
            }
            set {
                this.measurementsField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGCalculatedObjects CalculatedObjects {
            get {
                return this.calculatedObjectsField;
            }
            set {
                this.calculatedObjectsField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGApplicationResults ApplicationResults {
            get {
                return this.applicationResultsField;
            }
            set {
                this.applicationResultsField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGStatisticObjects StatisticObjects {
            get {
                return this.statisticObjectsField;
            }
            set {
                this.statisticObjectsField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGPowerSystemState PowerSystemState {
            get {
                return this.powerSystemStateField;
            }
            set {
                this.powerSystemStateField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGNoseCurves NoseCurves {
            get {
                return this.noseCurvesField;
            }
            set {
                this.noseCurvesField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGApplications Applications {
            get {
                return this.applicationsField;
            }
            set {
                this.applicationsField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGEvents Events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Function", IsNullable=false)]
        public PDP_CONFIGFunction[] Functions {
            get {
                return this.functionsField;
            }
            set {
                this.functionsField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGPDCServers PDCServers {
            get {
                return this.pDCServersField;
            }
            set {
                this.pDCServersField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGICCPServers ICCPServers {
            get {
                return this.iCCPServersField;
            }
            set {
                this.iCCPServersField = value;
            }
        }
        
        /// <remarks/>
        public PDP_CONFIGOPCDAServers OPCDAServers {
            get {
                return this.oPCDAServersField;
            }
            set {
                this.oPCDAServersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string productName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProjectName {
            get {
                return this.projectNameField;
            }
            set {
                this.projectNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    #endregion
}
