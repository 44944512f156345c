/*
 * Lets a chart view report its name and favourite measurement list.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
	public interface IxChartViewCallback
	{
		string ChartViewName {get;}
        Types.MeasList ChartViewFavorites { get; }
	}
}
