/*
 * Declares the application module's service together with the field keys of its ISD and nose-curve
 * editors. Each key enum also gives the view's and the presenter's names for a field, bound to the
 * same value, so a control name and a field name resolve to one integer. The service rebuilds and
 * returns the application tree and validates either everything or one item chosen by tree type and
 * ID. It also checks PDC server and PMU names and IDs for duplicates and reads integer indices out
 * of strings.
 */
using System;
using System.Collections.Generic;

using Siemens.Energy.Siguard.Engineer.Common.Library;

using PDP_CONFIG;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    /// <summary>
    /// Values run from ISDsName 0 to job_dynamic_is_active 15, and every alias shares its target's
    /// value; for example, CB_UP and error_static are both 3.
    /// </summary>
    public enum ISDsTypeOfInfo { ISDsName, Name, active, error_static, warning_static, warning_dynamic, site_f, site_df_dt, site_is_active,
                                    time_dynamic, time_static, high2_static, high1_static, high1_dynamic, job_static_is_active, job_dynamic_is_active,
                                    // Names of the view (left) and of the presenter (right) for the same fields.
                                    ISNsISDsname = ISDsName, TB_ISDname = ISDsName,
                                    ISDname = Name, TB_ISDdisplaynameSD = Name,
                                    ISDactive = active, CB_ISDSP = active,
                                    CB_UP = error_static,
                                    ToStaticWarning = warning_static, CB_AP = warning_static,
                                    CB_TP = warning_dynamic,
                                    ToSitefMeasTag = site_f, TB_siteSDT = site_f,
                                    ToSitedfdtMeasTag = site_df_dt, TB_siteSD = site_df_dt,
                                    ToSitedactive = site_is_active, CB_SITEAP = site_is_active,
                                    ISDtcdynamic = time_dynamic, TB_TPIValue = time_dynamic,
                                    ISDtcstatic = time_static, TB_APIValue = time_static,
                                    ISDHighStatic2 = high2_static, TB_UpValue = high2_static,
                                    ISDHighStatic1 = high1_static, TB_InValue = high1_static,
                                    ISDHighDynamic = high1_dynamic, TB_LImage = high1_dynamic,
                                    ToSiteStaticActive = job_static_is_active, CB_ISDEF = job_static_is_active,
                                    ToSiteDynamicActive = job_dynamic_is_active, CB_ISDEP = job_dynamic_is_active }

    /// <summary>
    /// Name is 0 and DescriptionClassificationCatchedInUserActionClass is 14; each alias equals its
    /// target, so XOhm equals X at 9 and CIRefID equals CI at 1.
    /// </summary>
    public enum NoseCurveTypeOfInfo { Name, CI, CO, VI, VO, Pmax, Umax, ID, Type, X, R, G, B, Rating, DescriptionClassificationCatchedInUserActionClass,
                                      // Names the presenter uses for the same fields.
                                      CIRefID = CI, CORefID = CO, VIRefID = VI, VORefID = VO,
                                      XOhm = X, ROhm = R, GMicroSiemens = G, BMicroSiemens = B }

    /// <summary>
    /// Through IValidator the service also offers a parameterless Validate over all items, beside
    /// Validate_item for a single one.
    /// </summary>
    public interface IApplicationService:IValidator
    {
        void UpdateApplicationTrees();
        TreeNode<Leaf> GetTree();
        /// <summary>
        /// ID is a uint here, while IDataDistributionService.Validate_item takes a long.
        /// </summary>
        IEnumerable<ValidationInfo> Validate_item(TreeTypes tt,uint ID);

        bool PDCServerNameIsDuplicate(string name, string internalpdcServerId);
        bool PDCInternalNameIsDuplicate(string name, string internalpdcServerId);
        bool PDCServerIDIsDuplicate(string id, string internalpdcServerId);
        bool PMUStationNameIsDuplicate(string stationname, string internalpdcServerId, string pmuinarray);
        /// <summary>
        /// Takes pmuServerId before internalpdcServerId, the reverse of
        /// IConfigData.PMUServerIDIsDuplicate, so arguments forwarded by position between the two
        /// land in swapped slots.
        /// </summary>
        bool PMUServerIDIsDuplicate(string pmuServerId, string internalpdcServerId, string pmuinarray);

        int ExtractinternalPDCServerID(string s);
        int ExtractIndex4PMUServer(string s);
    }
}
