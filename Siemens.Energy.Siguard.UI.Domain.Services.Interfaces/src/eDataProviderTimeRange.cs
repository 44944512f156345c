namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces
{
    public enum eDataProviderTimeRange
    {
        /// <summary>
        /// The data range is either the full left to right range or the range between the two
        /// locators.
        /// </summary>
        fromLeftToRight,
        fromLeftLocatorToRightLocator,
        // The names the channel data provider (UI.Domain.Services.DataProvider) uses.
        Absolute = fromLeftToRight,
        Relative = fromLeftLocatorToRightLocator
    }
}
