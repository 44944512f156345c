using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Interface to full definition of class C function data database record
    /// </summary>
    public interface IxFunctionData
    {
        /// <summary>
        /// Describes a formula function; TypeInfos lists the parameter type rules used when
        /// building a formula.
        /// </summary>
        int FunctionId { get; }
        string Description { get; }
        string Formula { get; }
        List<FunctionTypeInfo> TypeInfos { get; }
    }
}
