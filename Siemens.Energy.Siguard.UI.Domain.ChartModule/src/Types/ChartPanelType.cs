/*
 * Lists the kinds of content a chart panel can hold, including empty.
 */
namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    public enum ChartPanelType
    {
        Empty, LineChart, PhasorChart, FormulaLineChart, FormulaPhasorChart, VoltageStabilityChart, PowerSwingChart
    };
}
