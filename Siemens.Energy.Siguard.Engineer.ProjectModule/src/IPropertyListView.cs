/*
 * Declares the view contract that receives the whole measurement table as a string grid and
 * reports its workspace name.
 */
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule
{
    public interface IPropertyListView
    {

        void UpdateAllMeasurementList(string[,] arr);
        string WorkspaceName { get; }// getting workspace name property
    }
}
