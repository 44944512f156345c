using System;
using System.Collections.Generic;

using Siemens.Energy.Siguard.Engineer.Common.Library;

using PDP_CONFIG;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    /// <summary>
    /// Keys naming which field of an ISD entry is meant; the order fixes each member's integer
    /// value.
    /// </summary>
    public enum ISDsTypeOfInfo { ISDsName, Name, active, error_static, warning_static, warning_dynamic, site_f, site_df_dt, site_is_active,
                                    time_dynamic, time_static, high2_static, high1_static, high1_dynamic, job_static_is_active, job_dynamic_is_active }

    /// <summary>
    /// Keys naming which field of a nose curve entry is meant.
    /// </summary>
    public enum NoseCurveTypeOfInfo { Name, CI, CO, VI, VO, Pmax, Umax, ID, Type, X, R, G, B }

    /// <summary>
    /// Builds and validates the analysis application trees and checks PDC and PMU server
    /// identifiers for duplicates.
    /// </summary>
    public interface IApplicationService:IValidator
    {
        void UpdateApplicationTrees();
        TreeNode<Leaf> GetTree();
        IEnumerable<ValidationInfo> Validate_item(TreeTypes tt,uint ID);

        /// <summary>
        /// Each duplicate check takes the internal PDC server id so the server being edited can be
        /// told apart from the others.
        /// </summary>
        bool PDCServerNameIsDuplicate(string name, string internalpdcServerId);
        bool PDCInternalNameIsDuplicate(string name, string internalpdcServerId);
        bool PDCServerIDIsDuplicate(string id, string internalpdcServerId);
        /// <summary>
        /// pmuinarray identifies the PMU server being edited inside its PDC server.
        /// </summary>
        bool PMUStationNameIsDuplicate(string stationname, string internalpdcServerId, string pmuinarray);
        bool PMUServerIDIsDuplicate(string pmuServerId, string internalpdcServerId, string pmuinarray);

        int ExtractinternalPDCServerID(string s);
        int ExtractIndex4PMUServer(string s);
    }
}
