/*
 * A view implements this contract so callers can show the general settings of an ISD and of its
 * sites.
 */
using System;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    public interface IApplicationDetails4ISDs
    {
        void EggPtr();
        void ResetEggPtr(); 
        void ShowInit(TreeTypes tt);
        void ShowISDName_4_all(string name);
        /// <summary>
        /// Passes all of the ISD's flags and its static and dynamic thresholds and filter values in
        /// one call.
        /// </summary>
        void ShowGeneralInformation4thisISD(UInt32 isdID, string ISDName, bool jobactive, bool dynamicactive, bool staticactive, bool staticerror, bool staticwarning, bool dynamicwarning, Double high1static, Double high2static, Double high1dynamic, Double filterstatic, Double filterdynamic);
        void ShowInformation4thisSite(uint SiteID, bool isactive, UInt32 f, UInt32 dfdt);
        /// <summary>
        /// Differs from ShowInformation4thisSite only in taking f and dfdt as names rather than
        /// numeric IDs.
        /// </summary>
        void ShowInformation4thisSiteusingNames(uint SiteID, bool isactive, string fname, string dfdtname);

    }
}
