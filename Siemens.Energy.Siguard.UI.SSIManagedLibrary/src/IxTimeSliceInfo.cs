namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // interface for the time slice info
    // provides a getter of the begin and end marker  
    // this is designed for using with SSI command interface
    public interface IxTimeSliceInfo
    {
        int Id { get; } // getter for timeslice db index
        string Name { get; } // getter for timeslice name
        /// <summary>
        /// From and To are ticks in the library's time system.
        /// </summary>
        long  From { get; } // getter for timeslice begin marker tick
        long  To { get; } // getter for timeslice end marker tick
    }
}
