using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// The dialog that lists the stored time slices and deletes the selected one.
    /// </summary>
    public interface IDeleteSnapShotDialog
    {
        void SetTimeSlices(List<TimeslicepInfo> timeSlices);

        /// <summary>
        /// Name of the selected time slice.
        /// </summary>
        string TimeSlice { get; }

        void Close();
    }
}
