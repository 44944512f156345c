/*
 * A view implements this contract to show nose-curve settings for one PMU or for two PMUs, with
 * referenced inputs given by name.
 */
using Siemens.Energy.Siguard.Engineer.Common.Library;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    public interface IApplicationDetails4NoseCurves
    {
        void EggPtr();
        void ResetEggPtr(); 
        void ShowInit(TreeTypes tt);
        /// <summary>
        /// The one-PMU form also carries B, G, X and R values, in the units their parameter names
        /// state.
        /// </summary>
        void Show1PMUusingNames(uint id, string Name, double Pmax, double Umax, string VIRefIDname, string CIRefIDname, double BMicroSiemens, double GMicroSiemens, double XOhm, double ROhm);
        void Show2PMUusingNames(uint id, string Name, double Pmax, double Umax, string VIRefIDname, string CIRefIDname, string VORefIDname, string CORefIDname);
    }
}
