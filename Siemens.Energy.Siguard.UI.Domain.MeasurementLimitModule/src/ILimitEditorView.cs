namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule
{
    /// <summary>
    /// The limit editor host; its presenter needs nothing of it.
    /// </summary>
    public interface ILimitEditorView
    {
    }
}
