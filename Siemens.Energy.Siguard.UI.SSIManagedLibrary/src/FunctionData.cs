/*
 * Plain data holders describing a function: its id, description, formula text and a list of
 * per-type unit details. Each detail pairs a formula type with a unit enum, a unit string and a
 * unit id. All members can be read and written without any checks.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public class FunctionData : IxFunctionData
    {
        private int _functionId;
        private string _description;
        private string _formula;
        /// <summary>
        /// Starts as an empty list, so TypeInfos is non-null until a caller assigns another value.
        /// </summary>
        private List<FunctionTypeInfo> _typeInfos = new List<FunctionTypeInfo>();

        public int FunctionId { get { return _functionId; } set { _functionId = value; } }
        public string Description { get { return _description; } set { _description = value; } }
        public string Formula { get { return _formula; } set { _formula = value; } }
        public List<FunctionTypeInfo> TypeInfos { get { return _typeInfos; } set { _typeInfos = value; } }
    }

    public class FunctionTypeInfo
    {
        private FormulaTypeEnum _type;
        private UnitEnum _unitName;
        private string _unit;
        private int _unitId;

        public FormulaTypeEnum Type { get { return _type; } set { _type = value; } }
        public UnitEnum UnitName { get { return _unitName; } set { _unitName = value; } }
        public string Unit { get { return _unit; } set { _unit = value; } }
        public int UnitId { get { return _unitId; } set { _unitId = value; } }
    }
}
