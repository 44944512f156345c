namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// One row of the time slice list: its name and its borders as local date-time strings.
    /// </summary>
    public class TimeslicepInfo
    {
        public string Name { get; set; }
        public string From { get; set; }
        public string To { get; set; }
    }
}
