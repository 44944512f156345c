using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    #region Input Definitions

    /// <summary>
    /// Class for PSR input definitions
    /// </summary>
    public class PSRInput : IPSRInput
    {
        //Data Member of PSRInput Class
        protected internal PSRPhaseType _phase;
        /// <summary>
        /// The protected internal fields are filled by code in this assembly or by subclasses.
        /// Outside the assembly they are reachable only through the read-only getters.
        /// </summary>
        protected internal long _inputId;

        /// <summary>
        /// Gets the Phase type of IPSRInput
        /// </summary>
        public PSRPhaseType Phase
        {
            get
            {
                return this._phase;
            }
        }

        /// <summary>
        /// Gets the Input Id of IPSRInput
        /// </summary>
        public long InputId
        {
            get
            {
                return this._inputId;
            }
        }
    }

    /// <summary>
    /// Class for PSR input group 
    /// </summary>
    public class PSRInputGroup : IPSRInputGroup
    {
        //Data Member of PSRInputGroup Class
        protected internal PSRSignalType _signalType;
        /// <summary>
        /// The getter hands out this list itself, so changes made by a caller are seen by every
        /// other holder of this group.
        /// </summary>
        protected internal List<IPSRInput> _inputs;

        /// <summary>
        /// Gets the signal type of IPSRInputGroup
        /// </summary>
        public PSRSignalType SignalType
        {
            get
            {
                return this._signalType;
            }
        }

        /// <summary>
        /// Gets the input list of IPSRInputGroup
        /// </summary>
        public List<IPSRInput> Inputs
        {
            get
            {
                return this._inputs;
            }
        }
    }

    /// <summary>
    /// Class for data for the Spectral Analysis mode set
    /// </summary>
    public class PSRSpectralDataSet : IPSRSpectralDataSet
    {
        //Data Member of PSRSpectralDataSet
        protected internal int _samplesMultiplier;
        /// <summary>
        /// The lower and upper cut-off values are stored as given. Nothing here enforces that the
        /// lower value is below the upper one.
        /// </summary>
        protected internal double _lowerCutOffFrequency;
        protected internal double _upperCutOffFrequency;

        /// <summary>
        /// Gets the samples multiplier of IPSRSpectralDataSet
        /// </summary>
        public int SamplesMultiplier 
        {
            get
            {
                return this._samplesMultiplier;
            }
        }

        /// <summary>
        /// Gets the lower cut off frequency of IPSRSpectralDataSet
        /// </summary>
        public double LowerCutOffFrequency 
        {
            get
            {
                return this._lowerCutOffFrequency;
            }
        }

        /// <summary>
        /// Gets the upper cut off frequency of IPSRSpectralDataSet
        /// </summary>
        public double UpperCutOffFrequency 
        {
            get
            {
                return this._upperCutOffFrequency;
            }
        }
    }

    /// <summary>
    /// Class for data for the Spectral Analysis mode sets
    /// </summary>
    public class PSRSpectralDataSets : IPSRSpectralDataSets
    {
        //Data Member of PSRSpectralDataSets
        protected internal int _numberOfSamples;
        /// <summary>
        /// The samples count and the per-set list are stored independently. Nothing here checks
        /// that the list is non-empty or consistent with NumberOfSamples.
        /// </summary>
        protected internal List<IPSRSpectralDataSet> _dataSetList;

        /// <summary>
        /// Gets the number of samples of IPSRSpectralDataSets
        /// </summary>
        public int NumberOfSamples
        {
            get
            {
                return this._numberOfSamples;
            }
        }

        /// <summary>
        /// Gets the data set list of IPSRSpectralDataSets
        /// </summary>
        public List<IPSRSpectralDataSet> DataSetList
        {
            get
            {
                return this._dataSetList;
            }
        }
    }

    #endregion

    #region Output Definitions

    /// <summary>
    /// Class for PSR output definitions
    /// </summary>
    public class PSROutput : IPSROutput 
    {
        //Data Member of PSROutput Class
        protected internal PSRPhysType _physicalType;
        /// <summary>
        /// The protected internal fields are filled by code in this assembly or by subclasses.
        /// Outside the assembly they are reachable only through the read-only getters.
        /// </summary>
        protected internal long _outputId;

        /// <summary>
        /// Gets the physical type of IPSROutput
        /// </summary>
        public PSRPhysType PhysicalType
        {
            get
            {
                 return this._physicalType;
            }
        }

        /// <summary>
        /// Gets the output Id of IPSROutput
        /// </summary>
        public long OutputId
        {
            get
            {
                return this._outputId;
            }
        }
    }
    #endregion

    #region Mode Definitions
    
    /// <summary>
    /// Class for PSR mode definitions.
    /// </summary>
    public class PSRMode : IPSRMode
    {
        protected internal int _modeId;
        protected internal string _modeName;
        /// <summary>
        /// The min and max frequencies are stored as given, with no ordering check in this class.
        /// </summary>
        protected internal double _minFrequency;
        protected internal double _maxFrequency;
        /// <summary>
        /// This list is returned by reference from Outputs, so callers share and can change it.
        /// </summary>
        protected internal List<IPSROutput> _outputs;

        /// <summary>
        /// Gets the mode Id of IPSRMode
        /// </summary>
        public int ModeId
        {
            get
            {
                return this._modeId;
            }
        }

        /// <summary>
        /// Gets the mode name of IPSRMode
        /// </summary>
        public string ModeName
        {
            get
            {
                return this._modeName;
            }
        }

        /// <summary>
        /// Gets the minimal frequency of IPSRMode
        /// </summary>
        public double MinFrequency
        {
            get
            {
                return this._minFrequency;
            }
        }

        /// <summary>
        /// Gets the maximal frequency
        /// </summary>
        public double MaxFrequency
        {
            get
            {
                return this._maxFrequency;
            }
        }

        /// <summary>
        /// Gets the output list of IPSRMode
        /// </summary>
        public List<IPSROutput> Outputs
        {
            get
            {
                return this._outputs;
            }
        }
    }

    /// <summary>
    /// Class for data for the modal analysis
    /// </summary>
    public class PSRModes : IPSRModes
    {
        protected internal int _numberOfSamples;
        protected internal int _repRate;
        /// <summary>
        /// This list is returned by reference from ModeList, so callers share and can change it.
        /// </summary>
        protected internal List<IPSRMode> _modeList;

        /// <summary>
        /// Gets the number of samples
        /// </summary>
        public int NumberOfSamples
        {
            get
            {
                return this._numberOfSamples;
            }
        }

        /// <summary>
        /// Gets the rep rate
        /// </summary>
        public int RepRate
        {
            get
            {
                return this._repRate;
            }
        }

        /// <summary>
        /// Gets the mode list
        /// </summary>
        public List<IPSRMode> ModeList
        {
            get
            {
                return this._modeList;
            }
        }
    }

    #endregion

    #region Magnitude Definitions

    /// <summary>
    /// Class for PSR magnitude alarm definitions
    /// </summary>
    public class PSRMagnitudeAlarm : IPSRMagnitudeAlarm 
    {
        //Data Member of PSRMagnitudeAlarm
        protected internal bool _active;
        protected internal double _value;

        /// <summary>
        /// Gets whether the magnitude alarm of this instance is active
        /// </summary>
        public bool Active
        {
            get
            {
                return this._active;
            }
        }

        /// <summary>
        /// Gets the magnitude alarm
        /// </summary>
        public double Value
        {
            get
            {
                return this._value;
            }
        }
    }

    /// <summary>
    /// Class for PSR magnitude warning definitions
    /// </summary>
    public class PSRMagnitudeWarning : IPSRMagnitudeWarning 
    {
        //Data Member of PSRMagnitudeWarning
        protected internal bool _active;
        protected internal double _value;

        /// <summary>
        /// Gets whether the magnitude warning of this instance is active
        /// </summary>
        public bool Active
        {
            get
            {
                return this._active;
            }
        }

        /// <summary>
        /// Gets the magnitude warning
        /// </summary>
        public double Value
        {
            get
            {
                return this._value;
            }
        }
    }

    /// <summary>
    /// Class for PSR magnitude definitions
    /// </summary>
    public class PSRMagnitude : IPSRMagnitude
    {
        //Data Member of PSRMagnitude
        protected internal double _nominal;
        /// <summary>
        /// These are held as interfaces and may be null if the assembly code that fills them leaves
        /// them unset. Callers should test for null before reading Active or Value.
        /// </summary>
        protected internal IPSRMagnitudeAlarm _magnitudeAlarm;
        protected internal IPSRMagnitudeWarning _magnitudeWarning;

        /// <summary>
        /// Gets the nominal value of this instance
        /// </summary>
        public double Nominal
        {
            get
            {
                return this._nominal;
            }
        }

        /// <summary>
        /// Gets the magnitude alarm of this instance
        /// </summary>
        public IPSRMagnitudeAlarm MagnitudeAlarm
        {
            get
            {
                return this._magnitudeAlarm;
            }
        }

        /// <summary>
        /// Gets the magnitude warning of this instance
        /// </summary>
        public IPSRMagnitudeWarning MagnitudeWarning
        {
            get
            {
                return this._magnitudeWarning;
            }
        }
    }
    
    #endregion

    #region Damping Ratio Definitions

    /// <summary>
    /// Class for PSR damping ratio alarm definitions
    /// </summary>
    public class PSRDampingRatioAlarm : IPSRDampingRatioAlarm 
    {
        //Data Member of PSRDampingRatioAlarm
        protected internal bool _active;
        protected internal double _value;

        /// <summary>
        /// Gets whether the damping ratio alarm of this instance is active
        /// </summary>
        public bool Active
        {
            get
            {
                return this._active;
            }
        }

        /// <summary>
        /// Gets the value of this instance
        /// </summary>
        public double Value
        {
            get
            {
                return this._value;
            }
        }
    }

    /// <summary>
    /// Class for PSR damping ratio warning definitions
    /// </summary>
    public class PSRDampingRatioWarning : IPSRDampingRatioWarning
    {
        //Data Member of PSRDampingRatioWarning
        protected internal bool _active;
        protected internal double _value;

        /// <summary>
        /// Gets whether the damping ratio warning of this instance is active
        /// </summary>
        public bool Active
        {
            get
            {
                return this._active;
            }
        }

        /// <summary>
        /// Gets the value of this instance
        /// </summary>
        public double Value
        {
            get
            {
                return this._value;
            }
        }
    }

    /// <summary>
    /// Class for PSR damping ratio definitions
    /// </summary>
    public class PSRDampingRatio : IPSRDampingRatio
    {
        //Data Member of PSRDampingRatio
        protected internal IPSRDampingRatioAlarm _dampingRatioAlarm;
        protected internal IPSRDampingRatioWarning _dampingRatioWarning;

        /// <summary>
        /// Gets the damping ratio alarm of this instance
        /// </summary>
        public IPSRDampingRatioAlarm DampingRatioAlarm
        {
            get
            {
                return this._dampingRatioAlarm;
            }
        }

        /// <summary>
        /// Gets the damping ratio warning of this instance
        /// </summary>
        public IPSRDampingRatioWarning DampingRatioWarning
        {
            get
            {
                return this._dampingRatioWarning;
            }
        }
    }

    #endregion

    #region Event Definitions

    /// <summary>
    /// Class for PSR event definitions
    /// </summary>
    public class PSREvent : IPSREvent
    {
        //Data Member of PSREvent
        protected internal bool _active;
        /// <summary>
        /// The event type is stored next to the active flag, and the type is kept even when the
        /// event is inactive.
        /// </summary>
        protected internal PSREventType _eventType;

       
        /// <summary>
        /// PSR event active indicator
        /// </summary>
        public bool Active
        {
            get
            {
                return this._active;
            }
        }

        /// <summary>
        /// PSR event type.
        /// </summary>
        public PSREventType EventType
        {
            get
            {
                return this._eventType;
            }
        }

        
    }


    #endregion

    #region Job Definitions 

    /// <summary>
    /// Class for PSR Job definitions
    /// </summary>
    public class PSRJob : IPSRJob 
    {
        protected internal string _jobName;
        protected internal long _jobId;
        protected internal bool _isdUsage;
        protected internal bool _active;
        protected internal PSRJobMode _jobMode;
        protected internal long _signalRefId;
        /// <summary>
        /// These nested parts are plain references, and any of them may be null if it was never
        /// assigned. The lists are returned by reference, so edits made through the getters affect
        /// this job.
        /// </summary>
        protected internal List<IPSRInputGroup> _inputGroups;
        protected internal IPSRSpectralDataSets _spectralDataSets;
        protected internal IPSRModes _modes;
        protected internal IPSRMagnitude _magnitude;
        protected internal IPSRDampingRatio _dampingRatio;
        protected internal List<IPSREvent> _events;

        /// <summary>
        /// Gets the job name.
        /// </summary>
        public string JobName
        {
            get
            {
                return this._jobName;
            }
        }

        /// <summary>
        /// Gets the job Id.
        /// </summary>
        public long JobId
        {
            get
            {
                return this._jobId;
            }
        }

        /// <summary>
        /// Gets whether the ISD of this instance is active
        /// </summary>
        public bool ISDUsage
        {
            get
            {
                return this._isdUsage;
            }
        }

        /// <summary>
        /// Gets whether the job of this instance is active
        /// </summary>
        public bool Active
        {
            get
            {
                return this._active;
            }
        }

        /// <summary>
        /// Gets the job mode of this instance
        /// </summary>
        public PSRJobMode JobMode
        {
            get
            {
                return this._jobMode;
            }
        }

        /// <summary>
        /// Gets the signal reference Id of this instance
        /// </summary>
        public long SignalRefId
        {
            get
            {
                return this._signalRefId;
            }
        }

        /// <summary>
        /// Gets the input group list of this instance
        /// </summary>
        public List<IPSRInputGroup> InputGroups
        {
            get
            {
                return this._inputGroups;
            }
        }

        /// <summary>
        /// Gets the spectral data sets of this instance
        /// </summary>
        public IPSRSpectralDataSets SpectralDataSets
        {
            get
            {
                return this._spectralDataSets;
            }
        }

        /// <summary>
        /// Gets the modes of this instance
        /// </summary>
        public IPSRModes Modes
        {
            get
            {
                return this._modes;
            }
        }

        /// <summary>
        /// Gets the magnitude of this instance
        /// </summary>
        public IPSRMagnitude Magnitude
        {
            get
            {
                return this._magnitude;
            }
        }

        /// <summary>
        /// Gets the damping ratio of this instance
        /// </summary>
        public IPSRDampingRatio DampingRatio
        {
            get
            {
                return this._dampingRatio;
            }
        }

        /// <summary>
        /// Gets the event list of this instance
        /// </summary>
        public List<IPSREvent> Events
        {
            get
            {
                return this._events;
            }
        }
    }

    #endregion

    /// <summary>
    /// Class for PSR data definitions
    /// </summary>
    public class PSRApplication : IPSRApplication 
    {
        protected internal string _psrName;
        protected internal long _psrId;
        /// <summary>
        /// The timeout is stored as a long, with no unit or range check in this class.
        /// </summary>
        protected internal long _timeout;
        protected internal bool _isdEnabled;
        protected internal bool _active;
        protected internal PSRInputMode _inputMode;
        /// <summary>
        /// The job list is returned by reference from Jobs, so callers share and can change it.
        /// </summary>
        protected internal List<IPSRJob> _jobs;

        /// <summary>
        /// Gets the PSR application name.
        /// </summary>
        public string PSRName
        {
            get
            {
                return this._psrName;
            }
        }

        /// <summary>
        /// Gets the PSR application Id.
        /// </summary>
        public long PSRId
        {
            get
            {
                return this._psrId;
            }
        }

        /// <summary>
        /// Gets the time out of this instance
        /// </summary>
        public long TimeOut
        {
            get
            {
                return this._timeout;
            }
        }

        /// <summary>
        /// Gets whether the ISD option is enabled
        /// </summary>
        public bool ISDEnabled
        {
            get
            {
                return this._isdEnabled;
            }
        }

        /// <summary>
        /// Gets whether the PSR application is active
        /// </summary>
        public bool Active
        {
            get
            {
                return this._active;
            }
        }

        /// <summary>
        /// Gets the input mode of this instance
        /// </summary>
        public PSRInputMode InputMode
        {
            get
            {
                return this._inputMode;
            }
        }

        /// <summary>
        /// Gets the job list of this instance
        /// </summary>
        public List<IPSRJob> Jobs
        {
            get
            {
                return this._jobs;
            }
        }
    }

    /// <summary>
    /// Class for data of using for PSR
    /// </summary>
    public class PSRApplicationData : IPSRAppData
    {
        //Data Member of PSRApplicationData
        protected internal long _id;
        /// <summary>
        /// The application list is returned by reference from PSRList, so callers share and can
        /// change it.
        /// </summary>
        protected internal string _name;
        protected internal List<IPSRApplication> _psrList;

        /// <summary>
        /// Gets Id for PSRApplicationData.
        /// </summary>
        public long ID
        {
            get
            {
                return this._id;
            }
        }

        /// <summary>
        /// Gets name for PSRApplicationData.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }
        }

        /// <summary>
        /// Gets the list of PSR applications held by this instance. The getter returns the stored
        /// list itself, so a caller that adds or removes entries changes this instance.
        /// </summary>
        public List<IPSRApplication> PSRList
        {
            get
            {
                return this._psrList;
            }
        }
    }

    /// <summary>
    /// Class for chart measurements
    /// </summary>
    public class ChartMeasurement : IChartMeasurement, IEquatable<ChartMeasurement>
    {
        /// <summary>
        /// These fields are internal, with no setters, so only code in this assembly fills them.
        /// Outside the assembly the measurement is read-only.
        /// </summary>
        internal long _id;
        internal string _name;
        internal IUnitType _uType;
        internal eChannelDataType _cType;
        internal string _multiplier;
        internal eChannelDataClass _cClass;

        public string Name
        {
            get
            {
                return this._name;
            }
        }

        public long ID
        {
            get
            {
                return this._id;
            }
        }

        public IUnitType UnitType
        {
            get
            {
                return this._uType;
            }
        }

        public eChannelDataType ChannelType
        {
            get
            {
                return this._cType;
            }
        }

        public string Multiplier
        {
            get
            {
                return this._multiplier;
            }
        }

        public eChannelDataClass Class
        {
            get
            {
                return this._cClass;
            }
        }

        /// <summary>
        /// Two measurements are equal only when all six exposed values match. Any change to the
        /// fields compared here must be mirrored in GetHashCode, or equal objects could hash apart
        /// and dictionary or set lookups would fail.
        /// </summary>
        public bool Equals(ChartMeasurement other)
        {
            if (other == null)
            {
                return false;
            }
            // The cheap enum and number comparisons run before the string comparisons, so most
            // mismatches are rejected without comparing text.
            if (this.ChannelType != other.ChannelType)
            {
                return false;
            }
            if (this.Class != other.Class)
            {
                return false;
            }
            if (this.ID != other.ID)
            {
                return false;
            }
            // The string operator compares content ordinally, so two distinct string instances
            // with the same characters count as equal.
            if (this.Multiplier != other.Multiplier)
            {
                return false;
            }
            if (this.Name != other.Name)
            {
                return false;
            }
            // IUnitType is an interface, and interfaces cannot overload ==, so this is a reference
            // comparison. Two measurements built with separate but identical unit objects are
            // therefore not equal.
            if (this.UnitType != other.UnitType)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Combines the same six values that Equals compares, so equal measurements always give the
        /// same hash. Name, Multiplier and UnitType are dereferenced here, so all three must be
        /// non-null before hashing. XOR is order-insensitive and can cancel. For example, if two
        /// combined values both hash to 7, then 7 ^ 7 is 0, and their contribution vanishes.
        /// Collisions are acceptable, because Equals decides the final result.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ChannelType.GetHashCode() ^ this.Class.GetHashCode() ^ this.ID.GetHashCode() ^ this.Multiplier.GetHashCode() ^ this.Name.GetHashCode() ^ this.UnitType.GetHashCode();
        }

        /// <summary>
        /// The "as" cast yields null for any object that is not a ChartMeasurement, so comparing
        /// with another type or with null returns false rather than throwing.
        /// </summary>
        public override bool Equals(object obj)
        {
            ChartMeasurement other = obj as ChartMeasurement;
            if (other == null)
            {
                return false;
            }
            return this.Equals(other);
        }

        /// <summary>
        /// ReferenceEquals is used instead of == inside the operator. Using == here would call this
        /// same operator again and recurse without end. The first check also makes two null
        /// operands equal.
        /// </summary>
        public static bool operator ==(ChartMeasurement cm1, ChartMeasurement cm2)
        {
            if (System.Object.ReferenceEquals(cm1, cm2))
            {
                return true;
            }
            // Past the first check, at most one operand is null, and a null never equals a
            // non-null measurement. This also keeps cm1.Equals from being called on null.
            if (System.Object.ReferenceEquals(cm1, null))
            {
                return false;
            }
            if (System.Object.ReferenceEquals(cm2, null))
            {
                return false;
            }
            return cm1.Equals(cm2);
        }

        /// <summary>
        /// Kept as the exact negation of ==, with the same reference and null handling, so that a
        /// != b is always !(a == b).
        /// </summary>
        public static bool operator !=(ChartMeasurement cm1, ChartMeasurement cm2)
        {
            if (System.Object.ReferenceEquals(cm1, cm2))
            {
                return false;
            }
            if (System.Object.ReferenceEquals(cm1, null))
            {
                return true;
            }
            if (System.Object.ReferenceEquals(cm2, null))
            {
                return true;
            }
            return !(cm1.Equals(cm2));
        }
    }

    /// <summary>
    /// Class for common data
    /// </summary>
    public class CommonData : ICommonData
    {
        /// <summary>
        /// These values are filled by code inside the assembly and are exposed only through
        /// getters.
        /// </summary>
        internal string _pdpIpAddress;
        internal int _pdpPort;
        internal int _instantChartCycleTime;
        internal int _minLineChartCycleTime;

        public string PdpIpAddress
        {
            get { return _pdpIpAddress; }
        }

        public int PdpPort
        {
            get { return _pdpPort; }
        }

        /// <summary>
        /// Holds the chart refresh interval as an int. The unit is set by whoever fills the field.
        /// </summary>
        public int InstantChartCycleTime
        {
            get { return _instantChartCycleTime; }
        }

        public int MinLineChartCycleTime
        {
            get { return _minLineChartCycleTime; }
        }
    }
}
