/*
 * Declares a registry of IValidator objects, with AddValidator and RemoveValidation, a
 * StartValidation call, and ErrorCount and GetValidationInfo queries. The two enums name message
 * types and topics, several names to each value.
 */
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    public enum eValidationMsgType
    {
        Info,
        Warning,
        Error,
        // Other names the callers use for the same types.
        INFORMATION = Info,
        eWARNING = Warning,
        eERROR = Error,
        /// <summary>
        /// ERROR and eERROR both equal Error (2), so comparisons by value treat them alike.
        /// </summary>
        ERROR = Error
    }

    public enum eValidationTopic
    {
        eProject,
        eApplication,
        eCalculation,
        eDataDistribution,
        ePmu,
        eGraphics,
        eInvalid,
        // Other names the callers use for the same topics.
        NOPROJECT = eProject,
        eXMLINPUT = eProject,
        Calculation = eCalculation,
        DataDistribution = eDataDistribution,
        PMU = ePmu,
        Geo = eGraphics,
        Graphic = eGraphics
    }

    public interface IValidationService
    {
        void AddValidator(IValidator Validator);
        void RemoveValidation(IValidator Validator);
        void StartValidation();
        int ErrorCount();
        List<ValidationInfo> GetValidationInfo();
    }
    public interface IValidator
    {
        IEnumerable<ValidationInfo> Validate();
    }
}
