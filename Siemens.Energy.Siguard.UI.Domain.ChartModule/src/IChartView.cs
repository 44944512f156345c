/*
 * Contract for a chart view that reports its width and name, raises a size-changed event, and
 * holds favorite measurement settings.
 */
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    public delegate void SizeChangedEventHandler();

    public interface IChartView
    {
        event SizeChangedEventHandler OnSizeChangedEvent;

        int ChartViewWidth { get; }
        string ChartViewName { get; }
        MeasList FavoriteSettings { get; set; }
    }
}
