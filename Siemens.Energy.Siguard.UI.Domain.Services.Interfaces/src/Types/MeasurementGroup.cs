namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types
{
    /// <summary>
    /// enum to define the type of the selected measurements
    /// </summary>
    public enum MeasurementGroup
    {
        /// <summary>
        /// Selects which measurements an action applies to.
        /// </summary>
        SelectedMeasurements, AllMeasurements, ApplicationData, Statistics,
        Selected = SelectedMeasurements, Power = SelectedMeasurements, Results = ApplicationData
    }
}
