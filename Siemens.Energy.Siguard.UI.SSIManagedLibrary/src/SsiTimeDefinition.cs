namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Class that contains all time related value definitions and helper functions for data ranges
    // all values here are mapped to long types (without factor 10)
    public static class SsiTimeDefinition
    {
        /// <summary>
        /// Small sentinels that cannot be real dates, since tick 0 to 2 is in year 0001; TimeRange
        /// treats eNow and eFuture as the latest possible times.
        /// </summary>
        public const long eNotDefined = 0;
        public const long eNow = 1;
        public const long eFuture = 2;
    }
}
