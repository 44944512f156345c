/*
 * Keeps a cached copy of the project's measurements, calculations and functions, read from the
 * project service's calculation configuration, and uses it to check calculated measurements and
 * show them in a tree. A fixed table of up to 1000 rows holds, for each calculation, the unit type
 * that each input position is expected to have. The table is rebuilt from the functions' input
 * kinds and the operands' unit types, and the Set… methods rewrite single rows as the user edits.
 * Validation compares each operand's actual unit type with that table and also looks for undefined
 * inputs, placeholder or duplicate names, and direct circular references. Its result becomes the
 * tooltip and image index of each tree node. Edits go through a selected calculation, are written
 * back to the configuration and saved, and are followed by InitializeImportantVariables so that
 * the cached arrays and counts match the saved data.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.Engineer.CalculationService
{
    using System;
    using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
    using Siemens.Energy.Siguard.Engineer.ProjectService;
    using System.Windows.Forms;
    using Siemens.Energy.Siguard.Engineer.Common.Library;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Collections.Generic;

    /// <summary>
    /// Service, which provides data and functionality when user want to open the CalculationView.
    /// </summary>
    public partial class CalculationService : ICalculationService
    {
        /// <summary>
        /// One row of the expected-input-unit table: the calculation it belongs to, that
        /// calculation's function and own unit type, and one expected unit type per input position.
        /// Rows are structs stored in an array, so the code updates them in place through the array
        /// index rather than through a local copy.
        /// </summary>
        private struct CalculationInputUnitType
        {
            /// <summary>
            /// A value of 0 marks an unused row. Every row starts at 0, and
            /// FillCalculationInputUnitType resets all rows to 0 before refilling them. A lookup
            /// for a calculation whose ID is 0 therefore matches the first unused row.
            /// </summary>
            public uint CalcID;
            public short CalcFunctionID;
            public short CalcUnitTypeID;
            /// <summary>
            /// Expected unit type per operand position, cMaxIntype (7) entries long once allocated.
            /// A value raised by 100 marks an input that takes part in a direct circular reference,
            /// so it no longer equals the operand's own unit type in the comparison made by
            /// GetCalculationErrorsBack.
            /// </summary>
            public short[] ParameterUnitTypeID;
        }
        /// <summary>
        /// Ordinal words used in messages, indexed by input position; its seven entries match
        /// cMaxIntype.
        /// </summary>
        private string[] m_SmallNumbers = { "first", "second", "third", "fourth", "fifth", "sixth", "seventh" };

        /// <summary>
        /// Sized to m_cMaxCalculations rows. FillCalculationInputUnitType puts calculation i into
        /// row i, so the cached calculation count must not exceed 1000.
        /// </summary>
        private CalculationInputUnitType[] m_CalculationInputUnitType = new CalculationInputUnitType[m_cMaxCalculations];
        private List<string> m_TreeNodesCalculations = new List<string>();
        /// <summary>
        /// Replaced by a new node each time UpdateCalculationsTreeView rebuilds the tree, so
        /// callers must read RootNodeCalculations again after a rebuild instead of keeping the old
        /// reference.
        /// </summary>
        private TreeNode m_rootNodeCalculations = new TreeNode(m_RootNodeText);
        
        /// <summary>
        /// Invariant culture for number-to-text conversions, so names such as "[3]" are built and
        /// compared the same way under every user locale.
        /// </summary>
        private static System.Globalization.CultureInfo m_CI = System.Globalization.CultureInfo.InvariantCulture; //one instance for the CalculationService
        private const int cMaxIntype = 7;
        /// <summary>
        /// UpdateItemInCalculationsTreeView ignores any calculation whose name equals this text.
        /// </summary>
        private const string m_RootNodeText = "All calculated objects";

        private bool m_bSelectedNodeIsRoot = true;
        private string m_sNewCalcName = "";
        private string m_LastSelectedCalcName = "";

        //variables to save and restore data
        private Calculation m_SelectedCalculation;
        private Func m_FunctionOfSelectedCalculation;
        /// <summary>
        /// These three arrays and the three counts below are re-read together by
        /// InitializeImportantVariables. The loops here walk these arrays only up to the matching
        /// count, not up to the array length.
        /// </summary>
        private Measurement[] m_AllMeasurements;
        private Calculation[] m_AllCalculations;
        private Calculation m_CalculationToBeUpdated;
        private Func[] m_AllFunctions;
        private bool m_bProjectLoaded;
        private bool m_bTreeviewTitelChanged = false;
        /// <summary>
        /// Each count is the configuration's No… value plus one, so that value is read as the last
        /// valid index and -1 gives an empty list.
        /// </summary>
        private int m_MeasurementsCounts;
        private int m_CalculationCounts;
        private int m_FunctionCounts;
        /// <summary>
        /// Image index left by UpdateItemInCalculationsTreeView for the view to read: 1 analog, 2
        /// digital, 3 phasor, 4 for a finding or no formula.
        /// </summary>
        private int m_ActualizeCalculationImageIndex = 0;
        /// <summary>
        /// Also sets the range of the "[n]" placeholder names that ValidateCalcName and the name
        /// check in GetCalculationErrorsBack reject: n runs from 0 to 999.
        /// </summary>
        private const int m_cMaxCalculations = 1000;

        /// <summary>
        /// Maps a calculation ID to the unit type chosen by
        /// SetCalculationInputUnitTypesToDefinedUnittype for functions whose inputs and output
        /// differ in kind. FillCalculationInputUnitType reads it as the fallback for PowerIn and
        /// CurrentIn slots when no operand supplies a unit.
        /// SetCalculationInputUnitTypesWithSelectedFunction clears it, and
        /// DeleteTheActualCalculation removes the entry of the deleted ID.
        /// </summary>
        private Dictionary<uint, short> m_MyCalcDictionary = new Dictionary<uint, short>();

        public bool SelectedNodeIsRoot
        {
            get { return this.m_bSelectedNodeIsRoot; }
            set { this.m_bSelectedNodeIsRoot = value; }
        }

        public bool TreeviewTitelChanged
        {
            get { return this.m_bTreeviewTitelChanged; }
            set { this.m_bTreeviewTitelChanged = value; }
        }

        /// <summary>
        /// Saves the selected index of the treeview to restore it in CalculationView.cs
        /// </summary>
        public int SavedTreeviewIndex
        {
            get { return _ProjectService.CalcTreeviewIndex; }
            set { _ProjectService.CalcTreeviewIndex = value; }
        }

        public int MaxCalculations
        {
            get { return m_cMaxCalculations; }
        }

        public int ActualizeCalculationImageIndex
        {
            get { return this.m_ActualizeCalculationImageIndex; }
        }

        /// <summary>
        /// Set by UpdateItemInCalculationsTreeView, together with ActualizeCalculationImageIndex,
        /// before it raises ActualizeCalculationInTreeView.
        /// </summary>
        public Calculation CalculationToBeUpdatedInTreeView
        {
            get { return this.m_CalculationToBeUpdated; }
        }

        public string NewCalcName
        {
            get { return this.m_sNewCalcName; }
        }

        public string LastSelectedCalcName
        {
            // Set by UpdateCalculationsTreeView only when it is called with a non-zero calculation
            // ID that it finds.
            get { return this.m_LastSelectedCalcName; }
        }

        public TreeNode RootNodeCalculations
        {
            get { return this.m_rootNodeCalculations; }
        }

        public Measurement[] AllMeasurements
        {
            get { return this.m_AllMeasurements; }
        }

        public Calculation[] AllCalculations
        {
            get { return this.m_AllCalculations; }
        }

        public Func[] AllFunctions
        {
            get { return this.m_AllFunctions; }
        }

        //constructor
        public CalculationService()
        {
            // The table rows must have their input arrays before any lookup, so the constructor
            // allocates them. The counts stay 0 until InitializeImportantVariables runs, so
            // lookups that loop over the cached arrays find nothing before then.
            m_bProjectLoaded = false;
            m_MyCalcDictionary.Clear();
            InitCalculationInputUnitType();
        }

        public object GetNodeProperties(TreeNode node)
        {
            return null;
        }
        
        /// <summary>
        /// Allocates the seven-slot input array of every row. FillCalculationInputUnitType and the
        /// Set… methods only overwrite these arrays and never allocate them, so this must run once
        /// before them.
        /// </summary>
        private void InitCalculationInputUnitType()
        {
            int i = 0;
            int j = 0;
            for (i = 0; i < m_cMaxCalculations; i++)
            {
                this.m_CalculationInputUnitType[i].CalcFunctionID = 0;
                this.m_CalculationInputUnitType[i].CalcID = 0;
                this.m_CalculationInputUnitType[i].CalcUnitTypeID = 0;
                m_CalculationInputUnitType[i].ParameterUnitTypeID = new short[cMaxIntype];
                for (j = 0; j < cMaxIntype; j++)
                {
                    m_CalculationInputUnitType[i].ParameterUnitTypeID[j] = 0;
                }
            }
        }

        /// <summary>
        /// Searches the table linearly for the row of MyCalc.ID. On a hit, iTypes receives the
        /// row's seven expected unit types element by element and the result is true. On a miss,
        /// iTypes stays all zeros and the result is false. The array is new on every call, so a
        /// caller changing it does not touch the table.
        /// </summary>
        public bool GetCalculationInputUnitType(Calculation MyCalc, out short[] iTypes)
        {
            bool bCalColConstant = false;
            iTypes = new short[cMaxIntype];
            for (int i = 0; i < m_cMaxCalculations; i++)
            {
                if (this.m_CalculationInputUnitType[i].CalcID == MyCalc.ID)
                {
                    for (int j = 0; j < cMaxIntype; j++)
                    {
                        iTypes[j] = this.m_CalculationInputUnitType[i].ParameterUnitTypeID[j];
                    }
                    bCalColConstant = true;
                    break;
                }
            }
            return bCalColConstant;
        }
        /// <summary>
        /// Set Unit of all inputs to Unit of calculation
        /// </summary>
        /// <param name="MyCalc"></param>
        public void SetCalculationInputUnitType(Calculation MyCalc)
        {
            // Refreshes the row of MyCalc from its current function, unit type and operands.
            // Position i gets the unit type of operand i as found by
            // GetUnitTypeByMeasOrCalIDAsString, which is 0 when that ID is 0 or unknown. NoRefIDs
            // + 1 operands are read, and this count must fit the seven slots. A calculation
            // without a row is ignored.
            int ix = 0;
            int iy = 0;
            short shUnittype = 0;
            for ( ix = 0; ix < m_cMaxCalculations; ix++)
            {
                if (this.m_CalculationInputUnitType[ix].CalcID == MyCalc.ID)
                {
                    this.m_CalculationInputUnitType[ix].CalcFunctionID = MyCalc.RefFunctionID;
                    this.m_CalculationInputUnitType[ix].CalcUnitTypeID = MyCalc.RefUnitTypeId;
                    for (iy = 0; iy < MyCalc.NoRefIDs+1; iy++)
                    {
                        GetUnitTypeByMeasOrCalIDAsString((uint)MyCalc.Operands[iy], out shUnittype);
                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy] = shUnittype;
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Looks up the first function with FuncID and counts its CurrentIn and PowerIn inputs. It
        /// returns true when every input is CurrentIn but the output is not, or when every input is
        /// PowerIn but the output is not; otherwise, or when no function has that ID, it returns
        /// false. Example: two PowerIn inputs with a CurrentIn output give true, and one CurrentIn
        /// plus one PowerIn input give false. A function with no inputs passes one of the two tests
        /// whatever its output, so it gives true.
        /// </summary>
        private bool TestIfInputAndOutputUnitTypesAreDifferent(short FuncID)
        {
            int ix = 0;
            int iy = 0;
            int iThermalInputCount = 0;
            int iElectricInputCount = 0;
            bool bResult = false;
            for (ix = 0; ix < m_FunctionCounts; ix++)
            {
                if (m_AllFunctions[ix].FunctionID == FuncID)
                {
                    for (iy = 0; iy < m_AllFunctions[ix].InputCount; iy++)
                    {
                        if (m_AllFunctions[ix].InType[iy] == Func.EInOutType.CurrentIn)
                        {
                            iThermalInputCount++;
                        }
                        else if (m_AllFunctions[ix].InType[iy] == Func.EInOutType.PowerIn)
                        {
                            iElectricInputCount++;
                        }
                    }
                    if (m_AllFunctions[ix].InputCount == iThermalInputCount
                        && m_AllFunctions[ix].OutType != Func.EInOutType.CurrentIn)
                    {
                        bResult = true;
                        break;
                    }
                    else if (m_AllFunctions[ix].InputCount == iElectricInputCount
                        && m_AllFunctions[ix].OutType != Func.EInOutType.PowerIn)
                    {
                        bResult = true;
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return bResult;
        }
        /// <summary>
        /// Set all inputs to same Unittype.
        /// </summary>
        /// <param name="currentCalc"></param>
        /// <param name="shUnittype"></param>
        public void SetCalculationInputUnitTypesToDefinedUnittype(Calculation currentCalc, short shUnittype)
        {
            // Writes shUnittype into every operand slot from 0 to NoRefIDs of the calculation's
            // row and refreshes its function and unit type. When the function's inputs and output
            // differ in kind, the value is also stored in m_MyCalcDictionary so that a later
            // FillCalculationInputUnitType can use it as a fallback. An existing entry for the ID
            // is kept, not replaced.
            int ix = 0;
            int iy = 0;
            for (ix = 0; ix < m_cMaxCalculations; ix++)
            {
                if (this.m_CalculationInputUnitType[ix].CalcID == currentCalc.ID)
                {
                    this.m_CalculationInputUnitType[ix].CalcFunctionID = currentCalc.RefFunctionID;
                    this.m_CalculationInputUnitType[ix].CalcUnitTypeID = currentCalc.RefUnitTypeId;
                    for (iy = 0; iy < currentCalc.NoRefIDs + 1; iy++)
                    {
                        if (this.TestIfInputAndOutputUnitTypesAreDifferent(currentCalc.RefFunctionID) == true)
                        {
                            if (!this.m_MyCalcDictionary.ContainsKey(currentCalc.ID))
                            {
                                this.m_MyCalcDictionary.Add(currentCalc.ID, shUnittype);
                            }
                        }

                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy] = shUnittype;
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Does input of calculation depend on selected Func
        /// </summary>
        /// <param name="currentCalc"></param>
        public void SetCalculationInputUnitTypesWithSelectedFunction(Calculation currentCalc)
        {
            // Recomputes the row of currentCalc from the input kinds of its function, one slot per
            // function input. Electric kinds take the calculation's own type when it lies in 3–8,
            // otherwise the first operand type in that range, otherwise UndefinedElectric.
            // CurrentIn takes the calculation's type when it is 1 or 2, otherwise the first
            // operand typed Hertz or Degree, otherwise UndefinedThermal. Fixed kinds get
            // constants, other kinds copy the first operand of the same kind, and inputs in a
            // direct circular reference are then raised by 100.
            int ix = 0;
            int iy = 0;
            int iz = 0;
            int ix1 = 0;
            short shUnittype = 0;
            short shUnittypeHelp = 0;
            List<string> errorMessage;
            List<bool> inputArray;
            Func MyFunc = this.GetFunctionOfACalculation(currentCalc);

            for (ix = 0; ix < m_cMaxCalculations; ix++)
            {
                if (this.m_CalculationInputUnitType[ix].CalcID == currentCalc.ID)
                {
                    shUnittype = 0;
                    this.m_CalculationInputUnitType[ix].CalcFunctionID = currentCalc.RefFunctionID;
                    this.m_CalculationInputUnitType[ix].CalcUnitTypeID = currentCalc.RefUnitTypeId;
                    
                    //clear Dictionary: Calculation, which Unittype of measurements and calculations 
                    //is equal to target type and in which the input and output is different
                    m_MyCalcDictionary.Clear();

                    // The whole dictionary is cleared above, not only this calculation's entry, so
                    // fallbacks recorded for other calculations are removed as well. Without a
                    // function, every slot is set to 0 and the circular-reference marking is
                    // skipped.
                    if (MyFunc == null)
                    {
                        for (int i = 0; i < cMaxIntype; i++)
                        {
                            this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[i] = shUnittype;
                        }
                        break;
                    }
                    else
                    {
                        for (iy = 0; iy < MyFunc.InputCount; iy++)
                        {
                            switch (MyFunc.InType[iy])
                            {
                                case Func.EInOutType.CurrentPower:
                                case Func.EInOutType.PowerIn:
                                    // When the calculation's own type is outside 3–8, operands are
                                    // scanned in order and the first one with a type in 3–8 wins;
                                    // if none qualifies, UndefinedElectric stays. Example: operand
                                    // types 1 and 6 give 6.
                                    if (this.m_CalculationInputUnitType[ix].CalcUnitTypeID >= 3 && this.m_CalculationInputUnitType[ix].CalcUnitTypeID <= 8)
                                    {
                                        shUnittype = this.m_CalculationInputUnitType[ix].CalcUnitTypeID;
                                    }
                                    else
                                    {
                                        shUnittype = (short)EUnitTypeAlias.UndefinedElectric;
                                        for (iz = 0; iz < currentCalc.NoRefIDs + 1; iz++)
                                        {
                                            if (currentCalc.Operands[iz] != null)
                                            {
                                                GetUnitTypeByMeasOrCalIDAsString((uint)currentCalc.Operands[iz], out shUnittypeHelp);
                                            }
                                            if (shUnittypeHelp == 0)
                                            {
                                                shUnittypeHelp = this.m_CalculationInputUnitType[ix].CalcUnitTypeID;
                                            }
                                            if (shUnittypeHelp >= 3 && shUnittypeHelp <= 8)
                                            {
                                                shUnittype = shUnittypeHelp;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                case Func.EInOutType.CurrentIn:
                                    // CurrentIn accepts the calculation's own type only when it is
                                    // 1 or 2. Otherwise the first operand typed Hertz or Degree is
                                    // used, and operands with an unspecified unit are passed over.
                                    if (this.m_CalculationInputUnitType[ix].CalcUnitTypeID == 1
                                        || this.m_CalculationInputUnitType[ix].CalcUnitTypeID == 2)
                                    {
                                        shUnittype = this.m_CalculationInputUnitType[ix].CalcUnitTypeID;
                                    }
                                    else
                                    {
                                        shUnittype = (short)EUnitTypeAlias.UndefinedThermal;
                                        for (iz = 0; iz < currentCalc.NoRefIDs + 1; iz++)
                                        {
                                            GetUnitTypeByMeasOrCalIDAsString((uint)currentCalc.Operands[iz], out shUnittypeHelp);
                                            if (shUnittypeHelp == (short)EUnitTypeAlias.UnitUnspecified)
                                            {
                                                continue;
                                            }
                                            else if (shUnittypeHelp == (short)EUnitTypeAlias.Hertz
                                                || shUnittypeHelp == (short)EUnitTypeAlias.Degree)
                                            {
                                                shUnittype = shUnittypeHelp;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                                // Fixed kinds get constant unit types without looking at operands:
                                // Frequency 1, Angle 2, Unspecified 0, BinaryStatus 9.
                                case Func.EInOutType.Frequency:
                                    shUnittype = 1;
                                    break;
                                case Func.EInOutType.Angle:
                                    shUnittype = 2;
                                    break;
                                case Func.EInOutType.Unspecified:
                                    shUnittype = 0;
                                    break;
                                case Func.EInOutType.BinaryStatus:
                                    shUnittype = 9;
                                    break;
                                // The input kinds of the project file, as in FillCalculationInputUnitType.
                                default:
                                    shUnittype = 0;
                                    // Scans operands by function input position and takes the unit
                                    // of the first one whose input kind equals this slot's kind
                                    // and whose unit is specified; if there is none, the slot gets
                                    // 0. Operands must have at least InputCount entries. Example:
                                    // two VPhasor inputs, the first operand unspecified and the
                                    // second of type 4, give 4 in both slots.
                                    for (iz = 0; iz < MyFunc.InputCount; iz++)
                                    {
                                        GetUnitTypeByMeasOrCalIDAsString((uint)currentCalc.Operands[iz], out shUnittypeHelp);
                                        if (MyFunc.InType[iz] == MyFunc.InType[iy] && shUnittypeHelp != (short)EUnitTypeAlias.UnitUnspecified)
                                        {
                                            shUnittype = shUnittypeHelp;
                                            break;
                                        }
                                    }
                                    break;
                            }
                            // Slot iy is written once for each function input, so InputCount must
                            // not exceed the seven slots.
                            this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy] = shUnittype;
                        }
                    }
                    
                    #region Curcular References
                    // Adds 100 to the slots of inputs involved in a direct circular reference,
                    // which makes the operand comparison in GetCalculationErrorsBack report them.
                    // Example: an expected 5 becomes 105.
                    if (MyFunc != null && this.ProveOnCircularReferences(currentCalc, out errorMessage, out inputArray, false) == true)
                    {
                        //inputArray[] informs about input parameter which is involved in circular reference.
                        for (ix1 = 0; ix1 < inputArray.Count; ix1++)
                        {
                            if (inputArray[ix1] == true)
                            {
                                // inputArray has one entry per operand, NoRefIDs + 1 in all, so
                                // this relies on that count fitting the seven slots.
                                this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[ix1] = this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[ix1] += 100;
                            }
                        }
                        break;
                    }
                    #endregion ==============================================
                    break;
                }
            }
        }
        /// <summary>
        /// Rebuilds the whole table from the cached calculations and functions. Row i is
        /// calculation i. Each function input slot gets an expected unit type according to its
        /// kind, falling back on m_MyCalcDictionary and then on the Undefined… aliases. Inputs in a
        /// direct circular reference are raised by 100. This must run after
        /// InitializeImportantVariables, so that arrays and counts are current, and before anything
        /// reads the table, such as the tooltips built with the tree.
        /// </summary>
        private void FillCalculationInputUnitType()
        {
            int ix = 0;
            int iy = 0;
            int iy1 = 0;
            int jx = 0;
            uint uiMeasOrCalcID = 0;
            short shUnitType = 0;

            // ==========================================
            // Fill unused values with zero
            // ==========================================
            for (ix = 0; ix < m_cMaxCalculations; ix++)
            {
                // Clears every row, not only the rows of current calculations, so rows left over
                // from a longer earlier list cannot match a calculation ID later. The seven-slot
                // arrays from InitCalculationInputUnitType are reused.
                m_CalculationInputUnitType[ix].CalcID = 0;
                m_CalculationInputUnitType[ix].CalcUnitTypeID = 0;
                m_CalculationInputUnitType[ix].CalcFunctionID = 0;
                for (iy = 0; iy < cMaxIntype; iy++)
                {
                    m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy] = 0;
                }
            }
            
            ix = 0;
            // Row index equals calculation index, so the first m_CalculationCounts rows have no
            // gaps; a null calculation leaves its row at 0.
            for (ix = 0; ix < m_CalculationCounts; ix++)
            {
                if (m_AllCalculations[ix] != null)
                {
                    m_CalculationInputUnitType[ix].CalcID = m_AllCalculations[ix].ID;
                    m_CalculationInputUnitType[ix].CalcUnitTypeID = m_AllCalculations[ix].RefUnitTypeId;
                    m_CalculationInputUnitType[ix].CalcFunctionID = m_AllCalculations[ix].RefFunctionID;
                    // ==========================================
                    // Read Unit Type of every entry!!!
                    // ==========================================
                    for (iy = 0; iy < m_FunctionCounts; iy++)
                    {
                        // Only the first function with the calculation's RefFunctionID is used,
                        // because of the break below. If no function matches, all slots of the row
                        // stay 0.
                        if (m_AllFunctions[iy].FunctionID == m_AllCalculations[ix].RefFunctionID)
                        {
                            for (iy1 = 0; iy1 < m_AllFunctions[iy].InputCount; iy1++)
                            {
                                switch (m_AllFunctions[iy].InType[iy1])
                                {
                                    // Fixed kinds: BinaryStatus gets 9, Frequency gets Hertz and
                                    // Angle gets Degree, without looking at operands.
                                    case Func.EInOutType.BinaryStatus:
                                        m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy1] = 9;
                                        break;
                                    case Func.EInOutType.Frequency:
                                        m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy1] = (short)EUnitTypeAlias.Hertz;
                                        break;
                                    case Func.EInOutType.Angle:
                                        m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy1] = (short)EUnitTypeAlias.Degree;
                                        break;
                                    case Func.EInOutType.CurrentPower:
                                    case Func.EInOutType.PowerIn:
                                    case Func.EInOutType.ParameterCurrent:
                                        // An unspecified calculation type leaves the slot at 0 and
                                        // moves on to the next input, because continue applies to
                                        // the enclosing for loop, not to the switch. A type in 3–8
                                        // is copied into this slot only.
                                        if (m_AllCalculations[ix].RefUnitTypeId == (short)EUnitTypeAlias.UnitUnspecified)
                                        {
                                            continue;
                                        }
                                        else if (m_AllCalculations[ix].RefUnitTypeId >= 3
                                            && m_AllCalculations[ix].RefUnitTypeId <= 8)
                                        {
                                            m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy1] =
                                                m_AllCalculations[ix].RefUnitTypeId;
                                            continue;
                                        }
                                        else
                                        {
                                            uiMeasOrCalcID = 0; //Init!!!
                                            for (jx = 0; jx < m_AllFunctions[iy].InputCount; jx++)
                                            {
                                                GetUnitTypeByMeasOrCalIDAsString((uint)m_AllCalculations[ix].Operands[jx],
                                                    out shUnitType);

                                                if (shUnitType == (short) EUnitTypeAlias.Hertz ||
                                                    (shUnitType == (short) EUnitTypeAlias.Degree &&
                                                     m_AllCalculations[ix].Type != Calculation.CTypes.Phasor))
                                                {
                                                    uiMeasOrCalcID = (uint) shUnitType;
                                                    break;
                                                }
                                            }
                                            uiMeasOrCalcID = 0; //Init!!!
                                            // Finds the first operand, in function input order,
                                            // whose unit type lies in 3–8.
                                            for (jx = 0; jx < m_AllFunctions[iy].InputCount; jx++)
                                            {
                                                GetUnitTypeByMeasOrCalIDAsString((uint)m_AllCalculations[ix].Operands[jx],
                                                    out shUnitType);
                                                if (shUnitType >= 3 && shUnitType <= 8)
                                                {
                                                    uiMeasOrCalcID = (uint) shUnitType;
                                                    break;
                                                }
                                            }
                                            // Every PowerIn slot of the function, not only slot
                                            // iy1, gets that type. If no operand had one, it gets
                                            // the dictionary value recorded for this calculation,
                                            // and failing that UndefinedElectric. Example:
                                            // operands typed 0 and 4 make every PowerIn slot 4.
                                            // Slots of kind CurrentPower or ParameterCurrent are
                                            // not written here.
                                            for (jx = 0; jx < m_AllFunctions[iy].InputCount; jx++)
                                            {
                                                if (m_AllFunctions[iy].InType[jx] == Func.EInOutType.PowerIn)
                                                {
                                                    if (uiMeasOrCalcID != 0)
                                                    {
                                                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[jx] =
                                                            (short) uiMeasOrCalcID;
                                                    }
                                                    else if (
                                                        this.m_MyCalcDictionary.ContainsKey(m_AllCalculations[ix].ID))
                                                    {
                                                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[jx] =
                                                            this.m_MyCalcDictionary[m_AllCalculations[ix].ID];
                                                    }
                                                    else
                                                    {
                                                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[jx] =
                                                            (short) EUnitTypeAlias.UndefinedElectric;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    case Func.EInOutType.CurrentIn:
                                        // For CurrentIn, an unspecified calculation type leaves
                                        // the slot at 0, and Hertz or Degree is copied into this
                                        // slot. Any other type fills all CurrentIn slots from the
                                        // first Hertz or Degree operand and then also fills all
                                        // PowerIn slots, as the electric branch does.
                                        if (m_AllCalculations[ix].RefUnitTypeId == (short)EUnitTypeAlias.UnitUnspecified)
                                        {
                                            continue;
                                        }
                                        else if (m_AllCalculations[ix].RefUnitTypeId == (short)EUnitTypeAlias.Hertz
                                            || m_AllCalculations[ix].RefUnitTypeId == (short)EUnitTypeAlias.Degree)
                                        {
                                            m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy1] =
                                                m_AllCalculations[ix].RefUnitTypeId;
                                            continue;
                                        }
                                        else
                                        {
                                            uiMeasOrCalcID = 0; //Init!!!
                                            for (jx = 0; jx < m_AllFunctions[iy].InputCount; jx++)
                                            {
                                                GetUnitTypeByMeasOrCalIDAsString((uint)m_AllCalculations[ix].Operands[jx],
                                                    out shUnitType);
                                                if (shUnitType == (short)EUnitTypeAlias.Hertz
                                                    || shUnitType == (short)EUnitTypeAlias.Degree)
                                                {
                                                    uiMeasOrCalcID = (uint)shUnitType;
                                                    break;
                                                }
                                            }
                                            // The fallback order matches the electric case:
                                            // operand type first, then the dictionary entry, then
                                            // UndefinedThermal.
                                            for (jx = 0; jx < m_AllFunctions[iy].InputCount; jx++)
                                            {
                                                if (m_AllFunctions[iy].InType[jx] == Func.EInOutType.CurrentIn)
                                                {
                                                    if (uiMeasOrCalcID != 0)
                                                    {
                                                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[jx] =
                                                            (short)uiMeasOrCalcID;
                                                    }
                                                    else if (this.m_MyCalcDictionary.ContainsKey(m_AllCalculations[ix].ID))
                                                    {
                                                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[jx] =
                                                            this.m_MyCalcDictionary[m_AllCalculations[ix].ID];
                                                    }
                                                    else
                                                    {
                                                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[jx] =
                                                            (short)EUnitTypeAlias.UndefinedThermal;
                                                    }
                                                }
                                            }
                                            // Because the CurrentIn branch also settles the
                                            // PowerIn slots, a function that mixes CurrentIn and
                                            // PowerIn inputs gets both kinds filled even when its
                                            // first input is CurrentIn.
                                            uiMeasOrCalcID = 0; //Init!!!
                                            for (jx = 0; jx < m_AllFunctions[iy].InputCount; jx++)
                                            {
                                                GetUnitTypeByMeasOrCalIDAsString((uint)m_AllCalculations[ix].Operands[jx],
                                                    out shUnitType);
                                                if (shUnitType >= 3 && shUnitType <= 8)
                                                {
                                                    uiMeasOrCalcID = (uint)shUnitType;
                                                    break;
                                                }
                                            }
                                            for (jx = 0; jx < m_AllFunctions[iy].InputCount; jx++)
                                            {
                                                if (m_AllFunctions[iy].InType[jx] == Func.EInOutType.PowerIn)
                                                {
                                                    if (uiMeasOrCalcID != 0)
                                                    {
                                                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[jx] =
                                                            (short)uiMeasOrCalcID;
                                                    }
                                                    else if (
                                                        this.m_MyCalcDictionary.ContainsKey(m_AllCalculations[ix].ID))
                                                    {
                                                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[jx] =
                                                            this.m_MyCalcDictionary[m_AllCalculations[ix].ID];
                                                    }
                                                    else
                                                    {
                                                        this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[jx] =
                                                            (short)EUnitTypeAlias.UndefinedElectric;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    // The input kinds of the project file (Phasor, VPhasor, CPhasor,
                                    // Analog, Digital, ...): the first operand of the same kind
                                    // gives the unit of every input of that kind, as the details
                                    // set it when a measurement is dropped.
                                    default:
                                        for (jx = 0; jx < m_AllFunctions[iy].InputCount; jx++)
                                        {
                                            GetUnitTypeByMeasOrCalIDAsString((uint)m_AllCalculations[ix].Operands[jx],
                                                out shUnitType);
                                            if (m_AllFunctions[iy].InType[jx] == m_AllFunctions[iy].InType[iy1]
                                                && shUnitType != (short)EUnitTypeAlias.UnitUnspecified)
                                            {
                                                m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy1] = shUnitType;
                                                break;
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        }
                    }
                    List<string> errorMessage;
                    List<bool> inputArray;
                    // Runs for every non-null calculation even when no function matched. The loop
                    // reads inputArray over the same NoRefIDs + 1 positions it was built with.
                    if (ProveOnCircularReferences(m_AllCalculations[ix], out errorMessage, out inputArray, false) == true)
                    {
                        for (iy1 = 0; iy1 < m_AllCalculations[ix].NoRefIDs + 1; iy1++)
                        {
                            if (inputArray[iy1] == true)
                            {
                                this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy1] =
                                    this.m_CalculationInputUnitType[ix].ParameterUnitTypeID[iy1] += 100;
                            }
                        }
                    }
                }
                else
                {
                    // A null entry is reported and its row stays 0; the loop then goes on with the
                    // next calculation.
                    ErrorInfoHandler.Show("Calculation is null!", "Error");
                }
            }
        }
        /// <summary>
        /// Reloads all cached data from the project, then re-points the selected calculation at the
        /// new copy with the same ID. SaveCalculations holds the previous array and is indexed with
        /// the new count, so the old array must be at least as long; its empty slots (an undone delete
        /// makes the new count larger) are skipped. Order matters: the unit table
        /// must be filled before the tree is built, because the tooltips read it.
        /// </summary>
        private void UpdateAllCalculationModules()
        {
            IConfigData conf = _ProjectService.CalculationConfigData;

            Calculation[] SaveCalculations;
            // Keeps the array reference from before the reload for the selection lookup below.
            SaveCalculations = m_AllCalculations;

            InitializeImportantVariables();

            #region Handling SelectedIndex
            // We must be sure, that m_SelectedCalculation will have 
            // the same calc.ID than before!!!
            // We overwrite m_SelectedCalculation with the calc.ID, if 
            // c.ID = m_SelectedCalculation.ID
            if (this.m_SelectedCalculation != null)
            {
                for (int x = 0; x < m_CalculationCounts; x++)
                {
                    if (SaveCalculations[x] != null && m_SelectedCalculation.ID == SaveCalculations[x].ID)
                    {
                        // The replacement is taken from the array held before
                        // InitializeImportantVariables, not from the reloaded one. If no entry has
                        // the selected ID, the earlier selection is kept.
                        this.m_SelectedCalculation = HCloner.DeepCopy(SaveCalculations[x]);
                        break;
                    }
                }
            }
            #endregion Handling SelectedIndex ======
            // Fill array before proving measurements...
            for (int MycntCheck = 0; MycntCheck < m_CalculationCounts; MycntCheck++ )
            {
                // Null entries are only reported here; FillCalculationInputUnitType and
                // ProveCalculationsOfValidParameters skip them and report them again.
                if (m_AllCalculations[MycntCheck] == null)
                {
                    ErrorInfoHandler.Show("Calculation is null !", "Error");
                }
            }
            FillCalculationInputUnitType();

            ProveCalculationsOfValidParameters();

            // Passing 0 rebuilds the tree without changing LastSelectedCalcName.
            UpdateCalculationsTreeView(0);
        }
        /// <summary>
        /// These counts are the cached ones from the last InitializeImportantVariables, not live
        /// configuration values.
        /// </summary>
        public int GetMeasurementsCounts()
        {
            return this.m_MeasurementsCounts;
        }
        public int GetCalculationCounts()
        {
            return this.m_CalculationCounts;
        }
        public int GetFunctionCounts()
        {
            return this.m_FunctionCounts;
        }

        /// <summary>
        /// Resolves an operand ID to its unit type and unit name, searching measurements first and
        /// calculations second, so a measurement wins when both share an ID. ID 0 returns an empty
        /// string and type 0. An unknown ID returns "IDNOTDEFINED" and type 0, the marker that
        /// GetCalculationErrorsBack tests for. Unit names come from UnitTypes.GetUnit applied to
        /// the found unit type.
        /// </summary>
        public string GetUnitTypeByMeasOrCalIDAsString(uint measOrCalID, out short shUnitTypeId)
        {
            UnitTypes UnitTypeClass = new UnitTypes();
            string strUnitName = "";
            bool bFound = false;
            int ix = 0;
            shUnitTypeId = 0;
            if (measOrCalID == 0)
            {
                return strUnitName;
            }
            else
            {
                #region looking for in m_listMeasurements
                // Uses the cached arrays and counts, so IDs added since the last
                // InitializeImportantVariables are reported as not defined.
                for (ix = 0; ix < GetMeasurementsCounts(); ix++)
                {
                    if (this.AllMeasurements[ix].ID == measOrCalID)
                    {
                        shUnitTypeId = this.AllMeasurements[ix].RefUnitTypeId;
                        strUnitName = UnitTypeClass.GetUnit(this.AllMeasurements[ix].RefUnitTypeId).ToString();
                        bFound = true;
                        break;
                    }
                }
                #endregion
                #region looking for in m_listCalculations
                if (bFound == false)
                {
                    for (ix = 0; ix < GetCalculationCounts(); ix++)
                    {
                        if (this.AllCalculations[ix].ID == measOrCalID)
                        {
                            shUnitTypeId = this.AllCalculations[ix].RefUnitTypeId;
                            strUnitName = UnitTypeClass.GetUnit(this.AllCalculations[ix].RefUnitTypeId).ToString();
                            bFound = true;
                            break;
                        }
                    }
                }
                #endregion
                if (bFound == false)
                {
                    shUnitTypeId = 0;
                    return "IDNOTDEFINED";
                }
                else
                {
                    return strUnitName;
                }
            }
        }

        /// <summary>
        /// Gets the unique ID from Projectservice to restore the selected measurement in calculationview
        /// </summary>
        public uint GetSavedMeasurementID()
        {
            return _ProjectService.SavedMeasurementID;
        }

        /// <summary>
        /// Proof of double names of calculations
        /// </summary>
        /// <param name="MyCalculation"></param>
        /// <returns></returns>
        private bool ProofOfDoubleNames(Calculation MyCalculation)
        {
            // Returns true when another calculation (one with a different ID) has exactly the same
            // name. String == is ordinal and case-sensitive, so "Calc" and "calc" differ. The
            // entry with the same ID is skipped, so an edited copy is not matched against its own
            // old entry. Two unnamed calculations count as duplicates. Null entries are reported
            // and passed over.
            for (int ix = 0; ix < m_CalculationCounts; ix++)
            {
                if (m_AllCalculations[ix] != null)
                {
                    if (MyCalculation.Name == m_AllCalculations[ix].Name
                        && MyCalculation.ID != m_AllCalculations[ix].ID)
                    {
                        return true;
                    }
                }
                else
                {
                    ErrorInfoHandler.Show("Calculation is null!", "Error");
                }
            }
            return false;
        }
        /// <summary>
        /// Test different description
        /// </summary>
        /// <param name="MyCalculation"></param>
        /// <returns></returns>
        public bool ValidateCalcName(Calculation MyCalculation)
        {
            // True means the name is not acceptable: it is one of the placeholders "[0]" to
            // "[999]", or another calculation already uses it. Only the exact digits that ToString
            // produces match, so "[07]" or "[1000]" pass the placeholder test. GetANewCalcName
            // produces such placeholders, so a new calculation stays invalid until it is renamed.
            // An empty name skips the placeholder test but can still be a duplicate.
            bool bInvalidDescription = false;
            if (MyCalculation.Name != "" && MyCalculation.Name[0] == '[')
            {
                for (int ix = 0; ix < m_cMaxCalculations; ix++)
                {
                    if (MyCalculation.Name == "[" + ix.ToString(m_CI) + "]")
                    {
                        bInvalidDescription = true;
                        break;
                    }
                }
            }
            bInvalidDescription = bInvalidDescription || ProofOfDoubleNames(MyCalculation);
            return bInvalidDescription;
        }
        /// <summary>
        /// Needed to get the FunctionObject belonging to the selected Calculation for the Dialogbox
        /// wich Input Buttons should be deactivated related to the Function for the selected Calculation.
        /// </summary>
        /// <returns></returns>
        public Func GetFunctionOfSelectedCalculation()
        {
            // Resets the cache first so that a selection whose function is missing yields null
            // rather than an earlier function. The result is also cached in
            // m_FunctionOfSelectedCalculation.
            m_FunctionOfSelectedCalculation = null;
            if (m_SelectedCalculation != null)
            {
                for (int ix = 0; ix < m_FunctionCounts; ix++)
                {
                    if (m_AllFunctions[ix].FunctionID == m_SelectedCalculation.RefFunctionID)
                    {
                        m_FunctionOfSelectedCalculation = m_AllFunctions[ix];
                        break;
                    }
                }
            }
            return m_FunctionOfSelectedCalculation;
        }
        /// <summary>
        /// For Calculation the function was selected, which function does the belonging to?
        /// </summary>
        /// <param name="MyCalculation"></param>
        public Func GetFunctionOfACalculation(Calculation MyCalculation)
        {
            // Performs the same lookup for any calculation without touching the cached function.
            // It returns null for a null calculation or an unknown RefFunctionID.
            Func MyFuncOfCalculation = null;
            if (MyCalculation != null)
            {
                for (int ix = 0; ix < m_FunctionCounts; ix++)
                {
                    if (m_AllFunctions[ix].FunctionID == MyCalculation.RefFunctionID)
                    {
                        MyFuncOfCalculation = m_AllFunctions[ix];
                        break;
                    }
                }
            }
            return MyFuncOfCalculation;
        }
        public Calculation GetSelectedCalculation()
        {
            return m_SelectedCalculation;
        }
        private void ProveNoFunctions()
        {
            // NoFunctions holds the last index, so -1 means the configuration lists no functions;
            // this method only reports that case.
            if ((_ProjectService.CalculationConfigData.NoFunctions == -1))
            {
                ErrorInfoHandler.Show("Number of the Functions is not valid !", "Error");
            }
        }
        private void ProveCalculationsOfValidParameters()
        {
            // Reads the configuration directly rather than the cached arrays. The local counts
            // hide the fields of the same names, so the fields are not changed here.
            Func[] myFunction = _ProjectService.CalculationConfigData.Functions;
            Calculation[] myCalculation = _ProjectService.CalculationConfigData.Calculations;
            int m_CalculationCounts = _ProjectService.CalculationConfigData.NoCalculations + 1;
            int m_FunctionCounts = _ProjectService.CalculationConfigData.NoFunctions + 1;
            bool bRefExist = false;
            ProveNoFunctions();
            for (int ix = 0; ix < m_CalculationCounts; ix++)
            {
                bRefExist = false;
                if (myCalculation[ix] != null)
                {
                    // A RefFunctionID of 0 means no formula has been chosen yet. It is not flagged
                    // here; GetCalculationErrorsBack reports it as "Formula is undefined."
                    if (myCalculation[ix].RefFunctionID != 0)
                    {
                        for (int iy = 0; iy < m_FunctionCounts; iy++)
                        {
                            if (myFunction[iy].FunctionID == myCalculation[ix].RefFunctionID)
                            {
                                bRefExist = true;
                                break;
                            }
                        }
                        if (bRefExist == false)
                        {
                            ErrorInfoHandler.Show("The RefFunctionID of the calculation "
                                + myCalculation[ix].Name + " is not valid !", "Error !");
                        }
                    }
                }
                else
                {
                    ErrorInfoHandler.Show("Calculation is null!", "Error");
                }
            }
        }
        /// <summary>
        /// NEEDED IN CURRENT DATA CONTROLLER
        /// </summary>
        /// <param name="CalcID"></param>
        /// <returns></returns>
        public string GetItemTooltipStringByCalcID(uint CalcID)
        {
            // Reads the calculations from the configuration, not from the cache. It returns the
            // single-calculation tooltip text of the first calculation with CalcID, or an empty
            // string when none matches.
            Calculation[] myCalculation = _ProjectService.CalculationConfigData.Calculations;
            string TooltipString = "";
            bool bErrorIsFound = false;
            for (int ix = 0; ix < _ProjectService.CalculationConfigData.NoCalculations + 1; ix++)
            {
                if (myCalculation[ix].ID == CalcID)
                {
                    TooltipString = GetItemTooltipTextOfCalculation(myCalculation[ix], out bErrorIsFound);
                    break;
                }
            }
            return TooltipString;
        }
        /// <summary>
        /// Finds direct two-way references only. For each operand i that points to another
        /// calculation j, it checks whether any operand of j points back to this calculation.
        /// Longer cycles such as A→B→C→A are not found, and a self reference is excluded here.
        /// inputArray gets one flag per operand (NoRefIDs + 1 in all) and errorMessage one line per
        /// flagged operand; the result is true when any operand was flagged.
        /// </summary>
        private bool ProveOnCircularReferences(Calculation currentCalculation, out List<string> errorMessage, out List<bool> inputArray, bool validate)
        {
            string helpString = "";
            bool referenceFound = false;
            errorMessage = new List<string>();
            inputArray = new List<bool>();

            for (int i = 0; i < currentCalculation.NoRefIDs + 1; i++)
            {
                referenceFound = false;
                for (int j = 0; j < m_CalculationCounts; j++)
                {
                    if (currentCalculation.Operands[i] != null &&
                        m_AllCalculations[j].ID == currentCalculation.Operands[i].RefID && m_AllCalculations[j].ID != currentCalculation.ID)
                    {
                        // Example: A (ID 10) has operand 0 pointing to B (ID 20), and B has an
                        // operand equal to 10. Flag 0 becomes true, and the message reads "In
                        // first input parameter is found a circular reference with calculation
                        // 'B'". With validate true, the text also names A.
                        for (int k = 0; k < m_AllCalculations[j].NoRefIDs + 1; k++)
                        {
                            if ((uint)m_AllCalculations[j].Operands[k] == currentCalculation.ID)
                            {
                                helpString = "is found a circular reference with calculation '" + m_AllCalculations[j].Name + "'";
                                referenceFound = true;
                                break;
                            }
                        }
                    }
                }
                // The k loop stops at the first match but the j loop goes on, so when several
                // calculations refer back, the message names the last one found.
                if (referenceFound == true)
                {
                    if (validate == true)
                    {
                        errorMessage.Add("In " + m_SmallNumbers[i] + " input parameter of calculation '" + currentCalculation.Name + "' " + helpString);
                    }
                    else
                    {
                        errorMessage.Add("In " + m_SmallNumbers[i] + " input parameter " + helpString);
                    }
                }
                inputArray.Add(referenceFound);
            }

            if (errorMessage.Count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validates one calculation (TestAllCalculations false) or every cached one (true). In
        /// single mode, findings are numbered into a text that starts with the type label, which
        /// becomes the tree tooltip. In all mode, each finding becomes a line in lsErrors naming
        /// the calculation, and the returned string is only the last type label. Checks cover unit
        /// type, factor, formula, inputs, self and direct circular references, placeholder or
        /// duplicate names, and operand unit types.
        /// </summary>
        private string GetCalculationErrorsBack(Calculation MyCalculation1, out bool bErrorIsFound, bool TestAllCalculations, out List<string> lsErrors)
        {
            int ix = 0;
            int iy = 0;
            int ix1 = 0;
            int iz = 0;
            int iErrorCount = 0;
            string strOutput = "";
            string strHelp = "";
            string strTemp = @"";
            string[] strValidate = new string[100];
            string strValidate1 = "";
            bool bExisting = false;
            bool bIsInputOk = false;
            Func MyFunction = null;
            short OpUnitType = 0;
            short UnitType = 0;
            short[] OpElecThermalUnitType = new short[7];
            bool bErrorFoundInFunction = false;
            Calculation MyCalc = null;
            List<string> lsOutput = new List<string>();
            bErrorIsFound = false;

            // In single mode, ix is pushed to the count, so the loop body runs once. With a count
            // of 0 it does not run at all, and the result is an empty string with no finding.
            for (ix = 0; ix < m_CalculationCounts; ix++)
            {
                if (TestAllCalculations == false)
                {
                    MyCalc = HCloner.DeepCopy(MyCalculation1);
                    ix = m_CalculationCounts;
                }
                else
                {
                    MyCalc = HCloner.DeepCopy(m_AllCalculations[ix]);
                }

                bErrorFoundInFunction = false;

                // The type label starts the output, for example "Calculated analog"; in single
                // mode, any other type leaves the output empty.
                switch (MyCalc.Type)
                {
                    case Calculation.CTypes.Analog:
                        strOutput = "Calculated analog";
                        break;
                    case Calculation.CTypes.Digital:
                        strOutput = "Calculated digital";
                        break;
                    case Calculation.CTypes.Phasor:
                        strOutput = "Calculated phasor";
                        break;
                    case Calculation.CTypes.Undefined:
                        strOutput = "Undefined";
                        break;
                }

                // In single mode, a check adds a short numbered finding and sets the ":" that
                // joins the label to the list. In all mode, it adds a full sentence naming the
                // calculation and sets bErrorIsFound at once. The checks below follow the same
                // pattern.
                if (MyCalc.RefUnitTypeId == (short)EUnitTypeAlias.UnitUnspecified)
                {
                    if (TestAllCalculations == false)
                    {
                        strHelp = ":";
                        strValidate[iErrorCount++] = "Calculation type is undefined.";
                    }
                    else
                    {
                        lsOutput.Add("Type of the calculation '" + MyCalc.Name + "' is undefined.");
                        bErrorIsFound = true;
                    }
                }
                // Equals is used because NaN == NaN is false, while Double.NaN.Equals(Double.NaN)
                // is true.
                if (MyCalc.Factor.Equals(Double.NaN))
                {
                    if (TestAllCalculations == false)
                    {
                        strHelp = ":";
                        strValidate[iErrorCount++] = "Factor value is undefined.";
                    }
                    else
                    {
                        lsOutput.Add("Factor value of calculation '" + MyCalc.Name + "' is undefined.");
                        bErrorIsFound = true;
                    }
                }
                if (MyCalc.RefFunctionID == 0)
                {
                    if (TestAllCalculations == false)
                    {
                        strHelp = ":";
                        strValidate[iErrorCount++] = "Formula is undefined.";
                    }
                    else
                    {
                        lsOutput.Add("Formula of the calculation '" + MyCalc.Name + "' is undefined.");
                        bErrorIsFound = true;
                    }
                }
                // Operands are checked in order, and a constant operand (ConstValue not NaN) ends
                // the scan as valid, so operands after it are not checked here. Example: a
                // constant 5.0 as operand 0 passes even if operand 1 points nowhere.
                bIsInputOk = false;
                #region get Input

                for (iy = 0; iy < MyCalc.NoRefIDs + 1; iy++)
                {
                    if (!Double.IsNaN(MyCalc.Operands[iy].ConstValue))
                    {
                        bIsInputOk = true;
                        break;
                    }

                    strValidate1 = GetUnitTypeByMeasOrCalIDAsString(MyCalc.Operands[iy].RefID, out UnitType);
                    // An ID of 0, or one that resolves to nothing, gives one finding and ends the
                    // scan, so this check produces at most one such message per calculation.
                    if (MyCalc.Operands[iy].RefID == 0 || strValidate1 == "IDNOTDEFINED")
                    {
                        if (TestAllCalculations == false)
                        {
                            strHelp = ":";
                            strValidate[iErrorCount++] = "At least one input measurement is undefined.";
                        }
                        else
                        {
                            lsOutput.Add("At least one input measurement of calculation '" + MyCalc.Name + "' is undefined.");
                            bErrorIsFound = true;
                        }
                        bIsInputOk = true;
                        break;
                    }
                    // The search below runs only while no earlier operand has been accepted; later
                    // operands are still caught by the undefined-ID test above.
                    if (bIsInputOk == false)
                    {
                        for (ix1 = 0; ix1 < m_MeasurementsCounts; ix1++)
                        {
                            if (m_AllMeasurements[ix1].ID == MyCalc.Operands[iy].RefID)
                            {
                                bIsInputOk = true;
                                break;
                            }
                        }
                        if (bIsInputOk == false)
                        {
                            for (ix1 = 0; ix1 < m_CalculationCounts; ix1++)
                            {
                                if (m_AllCalculations[ix1].ID == (uint)MyCalc.Operands[iy])
                                {
                                    bIsInputOk = true;
                                    break;
                                }
                            }
                        }
                        if (bIsInputOk == false)
                        {
                            if (TestAllCalculations == false)
                            {
                                strHelp = ":";
                                strValidate[iErrorCount++] = "At least one input measurement is undefined.";
                            }
                            else
                            {
                                lsOutput.Add("At least one input measurement of calculation '" + MyCalc.Name + "' is undefined.");
                                bErrorIsFound = true;
                            }
                        }
                    }
                    if (!bIsInputOk)
                    {
                        break;
                    }
                }
                #endregion

                //get Circular References

                for (iy = 0; iy < MyCalc.NoRefIDs + 1; iy++)
                {
                    // An operand equal to the calculation's own ID gives one self-reference
                    // finding, and the loop then stops.
                    if ((uint)MyCalc.Operands[iy] == MyCalc.ID)
                    {
                        if (TestAllCalculations == false)
                        {
                            strHelp = ":";
                            strValidate[iErrorCount++] = "Calculation is used in itself (circular reference)."; //circular reference
                            break;
                        }
                        else
                        {
                            lsOutput.Add("Calculation '" + MyCalc.Name + "' is used in itself (circular reference).");
                            bErrorIsFound = true;
                            break;
                        }
                    }
                }
                List<string> errorMessage;
                List<bool> inputArray;
                // In all mode, the check is run again with validate true so that the messages name
                // the calculation; single mode uses the shorter texts. Every message counts as one
                // finding.
                if (bErrorFoundInFunction == false
                    && ProveOnCircularReferences(MyCalc, out errorMessage, out inputArray, false) == true)
                {
                    bErrorFoundInFunction = true;

                    if (TestAllCalculations == false)
                    {
                        strHelp = ":";
                        for (int jx = 0; jx < errorMessage.Count; jx++)
                        {
                            strValidate[iErrorCount++] = errorMessage[jx];
                            if (iErrorCount > 99)
                            {
                                ErrorInfoHandler.Show("Maximum error message count is exceeded.", "Calculation errors");
                            }
                        }
                    }
                    else
                    {
                        this.ProveOnCircularReferences(MyCalc, out errorMessage, out inputArray, true);
                        for (int jx = 0; jx < errorMessage.Count; jx++)
                        {
                            lsOutput.Add(errorMessage[jx]);
                            bErrorIsFound = true;
                        }
                    }
                }
                #region get Name
                // A placeholder name from "[0]" to "[999]" gives "Calculation name must be
                // changed." In single mode, bExisting then keeps the duplicate test below from
                // adding the same text again.
                if (MyCalc.Name != "")
                {
                    if (MyCalc.Name[0] == '[')
                    {
                        for (iy = 0; iy < m_cMaxCalculations; iy++)
                        {
                            if (MyCalc.Name == "[" + iy.ToString(m_CI) + "]")
                            {
                                if (TestAllCalculations == false)
                                {
                                    strHelp = ":";
                                    strValidate[iErrorCount++] = "Calculation name must be changed.";
                                    bExisting = true;
                                    break;
                                }
                                else
                                {
                                    lsOutput.Add("Name of the calculation '" + MyCalc.Name + "' must be changed.");
                                    bErrorIsFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!bExisting && ProofOfDoubleNames(MyCalc) == true)
                    {
                        if (TestAllCalculations == false)
                        {
                            strHelp = ":";
                            strValidate[iErrorCount++] = "Calculation name must be changed.";
                        }
                        else
                        {
                            lsOutput.Add("Name of the calculation '" + MyCalc.Name + "' must be changed.");
                            bErrorIsFound = true;
                        }
                    }
                }
                #endregion
                #region Unittype
                // Compares the unit type of each resolvable operand with what its input position
                // accepts, but only when the calculation's own type is specified. Operands with ID
                // 0 are skipped, and every operand is skipped when the calculation has no
                // function.
                if (MyCalc.RefUnitTypeId != (short)EUnitTypeAlias.UnitUnspecified)
                {
                    for (iy = 0; iy < MyCalc.NoRefIDs + 1; iy++)
                    {
                        if ((uint)MyCalc.Operands[iy] != 0)
                        {
                            strValidate1 = GetUnitTypeByMeasOrCalIDAsString((uint)MyCalc.Operands[iy], out OpUnitType);
                            if (strValidate1 == "IDNOTDEFINED")
                            {
                                MyCalc.Operands[iz] = (Operand)0u;
                            }
                            else
                            {
                                MyFunction = GetFunctionOfACalculation(MyCalc);
                                if (MyFunction == null)
                                {
                                    continue;
                                }
                                bool bUnitTypeMismatch = false;

                                // InType is indexed by operand position, so the function's input
                                // list must be at least NoRefIDs + 1 long. Frequency and Angle
                                // slots accept only Hertz and Degree. The electric, thermal and
                                // binary slots, and those of the kinds of the project file, are
                                // compared with the expected types that
                                // FillCalculationInputUnitType or the Set… methods worked out
                                // earlier.
                                switch (MyFunction.InType[iy])
                                {
                                    // Inside this switch, continue accepts the operand and moves
                                    // on to the next one, while break leaves the switch and falls
                                    // through to the report below.
                                    case Func.EInOutType.Frequency:
                                        if (OpUnitType == (short)EUnitTypeAlias.Hertz)// frequency
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    case Func.EInOutType.Angle:
                                        if (OpUnitType == (short)EUnitTypeAlias.Degree) // angle
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    case Func.EInOutType.CurrentPower:
                                    case Func.EInOutType.ParameterCurrent:
                                    case Func.EInOutType.CurrentIn:
                                    case Func.EInOutType.PowerIn:
                                    case Func.EInOutType.BinaryStatus:
                                    case Func.EInOutType.Phasor:
                                    case Func.EInOutType.VPhasor:
                                    case Func.EInOutType.CPhasor:
                                    case Func.EInOutType.Analog:
                                    case Func.EInOutType.AnalogOrConstant:
                                    case Func.EInOutType.Digital:
                                        // Reads the expected types of the whole row on each pass.
                                        // A missing row gives all zeros, so any operand with a
                                        // non-zero type is then reported. Example: a slot marked
                                        // 105 for a circular reference and an operand of type 5
                                        // are reported as not valid.
                                        GetCalculationInputUnitType(MyCalc, out OpElecThermalUnitType);

                                        if (OpUnitType != OpElecThermalUnitType[iy])
                                        {
                                            bUnitTypeMismatch = true;
                                            break;
                                        }
                                        continue;
                                }

                                // Input kinds not listed in the switch, and Frequency or Angle
                                // slots with the wrong unit, arrive here. They are still accepted
                                // when the calculation's own type is 7 and the operand is Hertz or
                                // Degree.
                                if (bUnitTypeMismatch == false
                                    && MyCalc.RefUnitTypeId == 7
                                    && (OpUnitType == (short)EUnitTypeAlias.Degree
                                    || OpUnitType == (short)EUnitTypeAlias.Hertz))
                                {
                                    continue;
                                }
                                // Turns the position into the ordinal word for the message; for
                                // example, iy 2 gives "third".
                                switch (iy + 1)
                                {
                                    case 1:
                                        strTemp = m_SmallNumbers[0];
                                        break;
                                    case 2:
                                        strTemp = m_SmallNumbers[1];
                                        break;
                                    case 3:
                                        strTemp = m_SmallNumbers[2];
                                        break;
                                    case 4:
                                        strTemp = m_SmallNumbers[3];
                                        break;
                                    case 5:
                                        strTemp = m_SmallNumbers[4];
                                        break;
                                    case 6:
                                        strTemp = m_SmallNumbers[5];
                                        break;
                                }
                                if (TestAllCalculations == false)
                                {
                                    strValidate[iErrorCount++] = "Unit type of the " + strTemp + " input measurement is not valid.";
                                }
                                else
                                {
                                    lsOutput.Add("Unit type of the " + strTemp + " input measurement of calculation '"
                                        + MyCalc.Name + "' is not valid.");
                                    bErrorIsFound = true;
                                }
                            }
                        }
                    }
                }
                #endregion
                // Example: an analog calculation whose only finding is a missing formula returns
                // "Calculated analog:\nError:\n1) Formula is undefined." Two findings use
                // "Errors:" and are numbered 1) and 2). Without findings, the label stands alone,
                // for example "Calculated phasor".
                if (TestAllCalculations == false && iErrorCount != 0)
                {
                    strOutput += strHelp;
                    switch (iErrorCount)
                    {
                        case 0:
                            break;
                        case 1:
                            strOutput += "\nError:";
                            bErrorIsFound = true;
                            break;
                        default:
                            strOutput += "\nErrors:";
                            bErrorIsFound = true;
                            break;
                    }
                    for (iy = 0; iy < iErrorCount; iy++)
                    {
                        strOutput += "\n" + (iy + 1).ToString(m_CI) + ") " + strValidate[iy];
                    }
                }
            }
            // lsErrors is filled only in all mode; single mode returns it empty.
            lsErrors = lsOutput;
            return strOutput;
        }
        /// <summary>
        /// Runs the single-calculation validation. Its text serves as a tree tooltip, and its
        /// finding flag chooses the image.
        /// </summary>
        private string GetItemTooltipTextOfCalculation(Calculation MyCalculation, out bool bErrorIsFound)
        {
            string strOutput = "";
            bool BerrorIsFound = false;
            List<string> lsErrors;
            strOutput = GetCalculationErrorsBack(MyCalculation, out BerrorIsFound, false, out lsErrors);
            bErrorIsFound = BerrorIsFound;
            return strOutput;
        }
        /// <summary>
        /// Chooses the image index by state: 4 when validation finds anything or the type is
        /// Undefined, otherwise 1 for analog, 2 for digital and 3 for phasor. Any other type gets
        /// index 0 and an empty tooltip.
        /// </summary>
        public string GetTooltippAndImageIndex(Calculation MyCalculation, out int iImageIndex)
        {
            string strHelp = "";
            bool bHaveError = false;
            iImageIndex = 0;

            strHelp = GetItemTooltipTextOfCalculation(MyCalculation, out bHaveError);
            if (bHaveError)
            {
                iImageIndex = 4;
            }
            else
            {
                switch (MyCalculation.Type)
                {
                    case Calculation.CTypes.Analog:
                        iImageIndex = 1;
                        break;
                    case Calculation.CTypes.Digital:
                        iImageIndex = 2;
                        break;
                    case Calculation.CTypes.Phasor:
                        iImageIndex = 3;
                        break;
                    case Calculation.CTypes.Undefined:
                        iImageIndex = 4;
                        break;
                    default:
                        strHelp = "";
                        break;
                }
            }
            return strHelp;
        }
        public void UpdateCalculationsTreeView(uint CalcID)
        {
            int iImageIndex1 = 0;
            string strTooltipp = "";
            string NodeComment = string.Empty;

            // Detaches the old root from whatever tree holds it and builds a fresh one, so the
            // view must take the new root from RootNodeCalculations when
            // SetItemsInCalculationsTreeview is raised.
            this.m_rootNodeCalculations.Remove();
            this.m_rootNodeCalculations = null;
            this.m_rootNodeCalculations = new TreeNode(m_RootNodeText);        
            this.m_rootNodeCalculations.ImageIndex = 0;        
            this.m_rootNodeCalculations.SelectedImageIndex = 0;
            this.m_rootNodeCalculations.StateImageIndex = 0;

            for (int ix = 0; ix < GetCalculationCounts(); ix++)
            {
                // Calculations using the function cPSSFunctionID are left out of the tree.
                if(this.m_AllCalculations[ix].RefFunctionID!=XMLConfigHandler.cPSSFunctionID)
                {
                    NodeComment = this.m_AllCalculations[ix].Name;
                    // An unnamed calculation is shown by its ID with spaces, for example "[ 42 ]",
                    // which differs from the "[42]" placeholder form. The node's Tag holds the
                    // calculation ID.
                    if (NodeComment.Length==0)
                        NodeComment = "[ " + this.m_AllCalculations[ix].ID.ToString(m_CI) + " ]";
                    TreeNode Node = new TreeNode(NodeComment);
                    Node.Tag = this.m_AllCalculations[ix].ID;
                    // Each node runs a full single-calculation validation, which reads the unit
                    // table, so the table must be filled before the tree is built.
                    strTooltipp = GetTooltippAndImageIndex(m_AllCalculations[ix], out iImageIndex1);
                    Node.ToolTipText = strTooltipp;
                    Node.ImageIndex = iImageIndex1;
                    Node.StateImageIndex = iImageIndex1;
                    Node.SelectedImageIndex = iImageIndex1;
                    this.m_rootNodeCalculations.Nodes.Add(Node);
                }
            }

            // Only a non-zero ID updates LastSelectedCalcName; an ID that is not found leaves it
            // unchanged.
            if (CalcID != 0)
            {
                for (int y = 0; y < GetCalculationCounts(); y++)
                {
                    if (this.AllCalculations[y].ID == CalcID)
                    {
                        m_LastSelectedCalcName = this.AllCalculations[y].Name;
                        break;
                    }
                }
            }

            SetItemsInCalculationsTreeview(this, new EventArgs());
        }
        /// <summary>
        /// Synchonization before writing
        /// </summary>
        public void InitializeImportantVariables()
        {
            // Re-reads the arrays and counts from the configuration. The add and update methods
            // call it after saving, so the cache matches the saved project. The unit table and the
            // tree are not rebuilt here.
            m_bProjectLoaded = true ;
            m_AllMeasurements = _ProjectService.CalculationConfigData.Measurements;
            m_AllCalculations = _ProjectService.CalculationConfigData.Calculations;
            m_AllFunctions = _ProjectService.CalculationConfigData.Functions;
            m_MeasurementsCounts = _ProjectService.CalculationConfigData.NoMeasurements + 1;
            m_CalculationCounts = _ProjectService.CalculationConfigData.NoCalculations + 1;
            m_FunctionCounts = _ProjectService.CalculationConfigData.NoFunctions + 1;
        }
        public void UpdateCalculationDetails(uint iItemTag)
        {
            // Reloads the cache, makes the calculation with ID iItemTag the selection and caches
            // its function, then raises the event for the details view. If no calculation has that
            // ID, the previous selection stays, and its function is the one looked up.
            InitializeImportantVariables();
            for (int ix = 0; ix < m_CalculationCounts; ix++)
            {
                if (this.m_AllCalculations[ix].ID == iItemTag)
                {
                    m_SelectedCalculation = HCloner.DeepCopy(m_AllCalculations[ix]);
                    break;
                }
            }
            for (int i = 0; i < m_FunctionCounts; i++)
            {
                if (this.m_SelectedCalculation.RefFunctionID == this.m_AllFunctions[i].FunctionID)
                {
                    this.m_FunctionOfSelectedCalculation = this.m_AllFunctions[i];
                    break;
                }
            }
            SetCalcParametersInCalculationDetails(this, new EventArgs());
        }
        /// <summary>
        /// Fire event
        /// </summary>
        public void OnSetCalcParametersInCalculationDetails()
        {
            SetCalcParametersInCalculationDetails(this, new EventArgs());
        }
        public void SetSelectedCalculation(Calculation MyCalculation)
        {
            // A null argument changes nothing. If no function matches, the previously cached
            // function stays in place.
            if (MyCalculation != null)
            {
                for (int ix = 0; ix < m_FunctionCounts; ix++)
                {
                    if (m_AllFunctions[ix].FunctionID == MyCalculation.RefFunctionID)
                    {
                        m_FunctionOfSelectedCalculation = m_AllFunctions[ix];
                        break;
                    }
                }
                m_SelectedCalculation = HCloner.DeepCopy(MyCalculation);
            }
        }
        
        public void ResetCalculationDetails()
        {
            SetCalculationDetailsToDefaultState(this, new EventArgs());
        }
        public void GoDuplicateCalculatedMeasurementInCalculationDetails()
        {
            DuplicateCalculatedMeasurementInCalculationDetails(this, new EventArgs());
        }
        Calculation UpdateACalcuation(Calculation SourceCalculation, Calculation DestCalculation)
        {
            // Returns the snapshot of SourceCalculation taken on entry. The loop then copies each
            // non-zero operand of DestCalculation into an empty (0) slot of SourceCalculation,
            // which changes the passed object, not the returned snapshot.
            Calculation SaveSourceCalculation = HCloner.DeepCopy(SourceCalculation);
            for (int ix = 0; ix < SourceCalculation.NoRefIDs + 1; ix++)
            {
                if ((uint)SourceCalculation.Operands[ix] == 0
                    && DestCalculation.Operands[ix] != null && (uint)DestCalculation.Operands[ix] != 0)
                {
                    SourceCalculation.Operands[ix] = DestCalculation.Operands[ix];
                }
            }
            return SaveSourceCalculation;
        }
        public void UpdateActualCalculation(Calculation MyCalculation, eProjectUpdateType KindOfUpdate)
        {
            IConfigData iConfigData = _ProjectService.CalculationConfigData;

            Calculation[] myCalculation;
            // Assigning an array copies the reference, so writing myCalculation[ix] replaces the
            // entry in m_AllCalculations itself.
            myCalculation = m_AllCalculations;

            IConfigData iCommonData = _ProjectService.ApplicationConfigData;

            bool bCalcExist = false;
            if (MyCalculation != null)
            {
                if (this.m_SelectedCalculation != null)
                {
                    // The tree item is refreshed from the incoming values first, then the
                    // selection is set, and only then is the entry replaced, saved and the cache
                    // reloaded. Without a selection, an error is reported and nothing is saved. An
                    // unknown ID is reported only after the tree item and selection have already
                    // been changed.
                    UpdateItemInCalculationsTreeView(MyCalculation);
                    SetSelectedCalculation(MyCalculation);                    
                    for (int ix = 0; ix < m_CalculationCounts; ix++)
                    {
                        if (m_AllCalculations[ix].ID == MyCalculation.ID)
                        {
                            myCalculation[ix] = HCloner.DeepCopy(UpdateACalcuation(MyCalculation, myCalculation[ix]));
                            m_SelectedCalculation = HCloner.DeepCopy(myCalculation[ix]);
                            iCommonData.SaveChanges(KindOfUpdate);
                            InitializeImportantVariables();
                            bCalcExist = true;
                            break;
                        }
                    }
                    if (bCalcExist == false)
                    {
                        ErrorInfoHandler.Show("The Calculation-ID " + MyCalculation.ID.ToString(m_CI) + " doesn't exist.", "Error !");
                        return;
                    }
                }
                else
                {
                    ErrorInfoHandler.Show("m_SelectedCalculation is not initialized!", "Error !");
                }
            }
        }
        /// <summary>
        /// Add new measurement to _ProjectService.CalculationConfigData
        /// </summary>
        /// <param name="MyCalculation"></param>
        /// <returns></returns>
        public bool AddNewCalculation(Calculation MyCalculation)
        {
            // Needs an existing selection: a null argument or a missing selection is reported and
            // false is returned. On success, the new calculation becomes the selection, is added
            // to the configuration and saved as eChanged, and the cache is reloaded.
            IConfigData conf = _ProjectService.CalculationConfigData;

            IConfigData commonConf = _ProjectService.ApplicationConfigData;
            bool MyReturn = false;
            if (MyCalculation != null)
            {
                if (this.m_SelectedCalculation != null)
                {
                    this.SetSelectedCalculation(MyCalculation);
                    conf.AddNewCalculation(MyCalculation);
                    commonConf.SaveChanges(eProjectUpdateType.eChanged);
                    InitializeImportantVariables();
                    MyReturn = true;
                }
                else
                {
                    ErrorInfoHandler.Show("m_SelectedCalculation is not initialized!", "AddNewCalculation");
                    MyReturn = false;
                }
            }
            else
            {
                ErrorInfoHandler.Show("MyCalculation is not initialized!", "AddNewCalculation!");
                MyReturn = false;
            }
            return MyReturn;
        }
        public uint DuplicateCalculation(uint CalcID)
        {
            IConfigData iConfigData = _ProjectService.CalculationConfigData;
            IConfigData iCommonData = _ProjectService.ApplicationConfigData;
            Calculation MyCalculation = null;
            uint newId = 0;
            // The copy keeps every value of the source except its ID, including its name, so
            // ValidateCalcName flags it as a duplicate until it is renamed.
            newId = _ProjectService.GetUniqueId();
            if (newId == 1)
            {
                ErrorInfoHandler.Show("New ID is invalid", "GetUniqueId");
            }
            for (int ix = 0; ix < m_CalculationCounts; ix++)
            {
                if (m_AllCalculations[ix].ID == CalcID)
                {
                    MyCalculation = HCloner.DeepCopy(m_AllCalculations[ix]);
                    MyCalculation.ID = newId;
                    break;
                }
            }
            if (MyCalculation != null)
            {
                if (this.m_SelectedCalculation != null)
                {
                    this.SetSelectedCalculation(MyCalculation);
                    iConfigData.AddNewCalculation(MyCalculation);
                    iCommonData.SaveChanges(eProjectUpdateType.eChanged);
                    InitializeImportantVariables();
                }
                else
                {
                    ErrorInfoHandler.Show("m_SelectedCalculation is not initialized!", "AddNewCalculation");
                }
            }
            else
            {
                ErrorInfoHandler.Show("MyCalculation is not initialized!", "AddNewCalculation!");
            }
            // Returns the selection's ID: the new copy's ID on success, otherwise the ID of
            // whatever was selected before, or 0 when nothing is selected.
            return this.m_SelectedCalculation != null ? this.m_SelectedCalculation.ID : 0;
        }
        /// <summary>
        /// Handles the deletion of calculations when the action is made by the user.
        /// Needs to use a special DeleteCalculation function that notations
        /// which Calculations are deleted so that there is need to react to the mentionned
        /// calculations 
        /// </summary>
        /// <param name="uiCalculationID"></param>
        /// <returns></returns>
        public bool DeleteTheActualCalculation(uint uiCalculationID)
        {
            IConfigData iCommonData = _ProjectService.ApplicationConfigData;

            // The calculation's fallback unit in m_MyCalcDictionary is dropped before the delete,
            // whatever the delete returns. The -1 is passed to DeleteCalculation as given, and the
            // cache is not reloaded here.
            if (m_MyCalcDictionary.ContainsKey(uiCalculationID))
            {
                m_MyCalcDictionary.Remove(uiCalculationID);
            }
            
            bool success =  iCommonData.DeleteCalculation(uiCalculationID, -1);

            return success;
        }
        /// <summary>
        /// Public: Fire the event to update the Item in the treeview in the GUI
        /// </summary>
        /// <param name="MyCalculation"></param>
        public void UpdateItemInCalculationsTreeView(Calculation MyCalculation)
        {
            bool bErrorIsFound = false;
            // A calculation named like the root node text is ignored. For calculations with a
            // function, a finding gives image 4 and otherwise 1–3 by type. No function gives 4,
            // while calculations of cPSSFunctionID and types other than analog, digital and phasor
            // keep the previous index. The event then tells the view to read
            // CalculationToBeUpdatedInTreeView and ActualizeCalculationImageIndex.
            if (MyCalculation.Name != m_rootNodeCalculations.Text)
            {
                this.m_CalculationToBeUpdated = HCloner.DeepCopy(MyCalculation);
                if (m_CalculationToBeUpdated.RefFunctionID != 0 && m_CalculationToBeUpdated.RefFunctionID != XMLConfigHandler.cPSSFunctionID)
                {
                    GetItemTooltipTextOfCalculation(m_CalculationToBeUpdated, out bErrorIsFound);
                    if (bErrorIsFound)
                    {
                        this.m_ActualizeCalculationImageIndex = 4;
                    }
                    else
                    {
                        switch (m_CalculationToBeUpdated.Type)
                        {
                            case Calculation.CTypes.Analog:
                                this.m_ActualizeCalculationImageIndex = 1;
                                break;
                            case Calculation.CTypes.Digital:
                                this.m_ActualizeCalculationImageIndex = 2;
                                break;
                            case Calculation.CTypes.Phasor:
                                this.m_ActualizeCalculationImageIndex = 3;
                                break;
                        }
                    }
                }
                else if (m_CalculationToBeUpdated.RefFunctionID == 0)
                {
                    this.m_ActualizeCalculationImageIndex = 4;
                }
                this.ActualizeCalculationInTreeView(this, new EventArgs());
            }
        }
        /// <summary>
        /// Gets a calculation name of the form [n] that no other calculation uses.
        /// </summary>
        public string GetANewCalcName(uint CalcID)
        {
            // Returns the lowest "[n]", with n starting at 1, that no calculation other than
            // CalcID uses; each increment rescans the whole list. Example: other calculations
            // named "[1]" and "[2]" give "[3]"; if CalcID itself is named "[1]", the result is
            // "[1]".
            int ix = 0;
            int Pos = 1;
            string newCalcName = "";
            if (m_CalculationCounts == 0)
            {
                newCalcName = "[" + Pos.ToString(m_CI) + "]";
            }
            else
            {
                bool bNameExists = true;
                while (bNameExists)
                {
                    bNameExists = false;
                    newCalcName = "[" + Pos.ToString(m_CI) + "]";
                    for (ix = 0; ix < m_CalculationCounts; ix++)
                    {
                        if (m_AllCalculations[ix].Name == newCalcName
                            && m_AllCalculations[ix].ID != CalcID)
                        {
                            Pos++;
                            bNameExists = true;
                            break;
                        }
                    }
                }
            }
            return newCalcName;
        }
        public void AddNewCalculationToConfigData(Calculation NewCalculation)
        {
            IConfigData iConfigData = _ProjectService.CalculationConfigData;

            IConfigData iCommonData = _ProjectService.ApplicationConfigData;
            if (NewCalculation != null)
            {
                // Unlike AddNewCalculation, this needs no existing selection.
                // NewCalculationIsCreated is raised after the add but before the save and reload,
                // so handlers still see the old cached counts.
                this.SetSelectedCalculation(NewCalculation);
                iConfigData.AddNewCalculation(NewCalculation);
                NewCalculationIsCreated(this, new EventArgs());
                iCommonData.SaveChanges(eProjectUpdateType.eChanged);
                InitializeImportantVariables();
            }
            else
            {
                ErrorInfoHandler.Show("NewCalculation is not initialized!", "AddNewCalculation!");
            }
        }
        public uint GetNewID()
        {
            // Checks one ID from GetUniqueId for the value 1 and reports it; the ID returned comes
            // from a second call.
            uint save = _ProjectService.GetUniqueId();
            if (save == 1)
            {
                ErrorInfoHandler.Show("New ID is invalid", "GetNewID");
            }
            return _ProjectService.GetUniqueId();
        }
        /// <summary>
        /// Now it updates the data in the CommonData-Interface
        /// </summary>
        public void UpdateAllViews()
        {
            // Only saves the project as eChanged; the cached arrays are not reloaded here.
            IConfigData conf = _ProjectService.CalculationConfigData;

            IConfigData commonConf = _ProjectService.ApplicationConfigData;
            commonConf.SaveChanges(eProjectUpdateType.eChanged);
        }
        /// <summary>
        /// Select calculation in treeview
        /// </summary>
        /// <param name="MyCalculation"></param>
        public void OnSelectItemInTreeView(Calculation MyCalculation)
        {
            // The selection is replaced before the event is raised, so handlers read the new
            // selection through GetSelectedCalculation.
            this.m_SelectedCalculation = HCloner.DeepCopy(MyCalculation);
            SelectItemInCalculationInTreeView(this, new EventArgs());
        }
        public void OnCheckOnCalculationUpdate()
        {
            CheckOnCalculationUpdate(this, new EventArgs());
        }
    }
}
#pragma warning restore 1591
