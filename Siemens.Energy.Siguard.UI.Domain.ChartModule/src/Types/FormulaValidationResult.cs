namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    /// <summary>
    /// Answers of the server's formula name check: -1 no answer, 0 the name is free (and now
    /// reserved), 1 the name is taken.
    /// </summary>
    public enum FormulaValidationResult
    {
        CommunicationFailure = -1,
        General = 0,
        NameExisting = 1
    };
}
