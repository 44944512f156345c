/*
 * Y-axis scaling modes: maximized, dynamic, each optionally aligned, or manual.
 */
namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Types
{
    public enum YAxisSettingsEnum
    {
        MAXIMIZED,
        MAXIMIZED_ALIGNED,
        DYNAMIC,
        DYNAMIC_ALIGNED,
        // User defined, set manually
        MANUAL
    };
}
