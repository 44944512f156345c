/*
 * Builds a three-level tree of the configuration's applications (island detections, voltage
 * stability curves, and PSRs with their jobs) under an unnamed root, and checks each of them for
 * names and measurement references. UpdateApplicationTrees reads the project service's current
 * configuration and replaces the stored tree in one step. Validate rebuilds the tree and then runs
 * Validate_item for every second-level node, which is how the validation service, which this class
 * registers with when injected, gets its messages. The PDC and PMU duplicate checks and the id
 * extractions only pass through to the configuration and the node-tree helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.ApplicationService
{
    /// <summary>
    /// The application tree of the project (roots ISDs, VSCs and PSRs, named as the tree view compares
    /// them; PSRs carry their jobs), the validation of its items and the PDC/PMU checks of the
    /// configuration.
    /// </summary>
    [Service(typeof(IApplicationService))]
    public class ApplicationService : IApplicationService
    {
        /// <summary>
        /// Every id is written and read back with this culture, so the tree's id strings and the
        /// parsing in Validate agree.
        /// </summary>
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
        private IProjectService _ProjectService;
        /// <summary>
        /// Null until UpdateApplicationTrees first runs; GetTree returns it as it stands.
        /// </summary>
        private TreeNode<Leaf> _tree;

        [ServiceDependency]
        public IProjectService ProjectService
        {
            get { return _ProjectService; }
            set { _ProjectService = value; }
        }

        [ServiceDependency]
        public IValidationService ValidationService
        {
            // There is no getter: injection only registers this service, so the validation service
            // can call Validate later.
            set { value.AddValidator(this); }
        }

        #region Interface IApplicationService implementation

        /// <summary>
        /// Rebuilds the tree from the current configuration; second-level ids are the item ids.
        /// </summary>
        public void UpdateApplicationTrees()
        {
            IConfigData config = _ProjectService.ApplicationConfigData;
            // Built in a local and stored only at the end, so if reading the configuration throws,
            // the earlier tree stays in place.
            TreeNode<Leaf> tree = new TreeNode<Leaf>();
            // The top node has type Invalid and no id or text; its children are the three
            // application roots.
            tree.Node = new Leaf(TreeTypes.Invalid, null, null, 0);

            // Root leaves have a null id and the enum name as text, and they are only reached
            // through their children in Validate.
            TreeNode<Leaf> root = tree.Add(new Leaf(TreeTypes.ISDs, null, TreeTypes.ISDs.ToString(), 1));
            // The bound is inclusive, so the loop visits indices 0 through NoISDs; with NoISDs = 2
            // it reads ISDs[0], ISDs[1] and ISDs[2]. The curve loop below uses the same bound.
            for (int i = 0; i <= config.NoISDs; i++)
                root.Add(new Leaf(TreeTypes.ISDs, config.ISDs[i].ID.ToString(m_Ci), config.ISDs[i].Name, 2));

            root = tree.Add(new Leaf(TreeTypes.VSCs, null, TreeTypes.VSCs.ToString(), 1));
            for (int i = 0; i <= config.NoNoseCurves; i++)
                root.Add(new Leaf(TreeTypes.VSCs, config.NCs[i].ID.ToString(m_Ci), config.NCs[i].Name, 2));

            root = tree.Add(new Leaf(TreeTypes.PSRs, null, TreeTypes.PSRs.ToString(), 1));
            foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psr in PSRs(config))
            {
                TreeNode<Leaf> psrNode = root.Add(new Leaf(TreeTypes.PSRs, psr.psrID.ToString(m_Ci), psr.name, 2));
                foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                    psrNode.Add(new Leaf(TreeTypes.PSRJobs, job.psrID.ToString(m_Ci), job.name, 3));
            }
            _tree = tree;
        }

        public TreeNode<Leaf> GetTree()
        {
            return _tree;
        }

        /// <summary>
        /// Errors of one ISD, voltage stability curve or PSR: a missing or duplicate name and
        /// references to no measurement or calculation (ISD sites, curve inputs, job inputs).
        /// </summary>
        public IEnumerable<ValidationInfo> Validate_item(TreeTypes tt, uint ID)
        {
            IConfigData config = _ProjectService.ApplicationConfigData;
            List<ValidationInfo> infos = new List<ValidationInfo>();
            string id = ID.ToString(m_Ci);
            switch (tt)
            {
                case TreeTypes.ISDs:
                    for (int i = 0; i <= config.NoISDs; i++)
                    {
                        ISD isd = config.ISDs[i];
                        // The loop does not stop at the first match, so every item sharing the ID
                        // is checked and reported.
                        if (isd.ID != ID) continue;
                        CheckName(infos, "Island detection", isd.Name, config.ISDNameIsDuplicate(isd.Name, id));
                        for (int k = 0; k <= isd.NoSites; k++)
                        {
                            foreach (ISD.SJob job in isd.Job)
                            {
                                uint refID = 0;
                                foreach (ISD.SInput input in job.Input)
                                {
                                    // The first input of the job that refers to this site gives
                                    // the reference; with none, refID stays 0 and is checked as it
                                    // stands.
                                    if (input.RefSiteID == isd.Site[k].SiteID) { refID = input.RefID; break; }
                                }
                                CheckRef(infos, "Island detection " + isd.Name + ", site " + isd.Site[k].SiteID.ToString(m_Ci)
                                    + (job.Type == ISD.EType.Static ? ", f" : ", df/dt"), config, refID);
                            }
                        }
                    }
                    break;
                case TreeTypes.VSCs:
                    for (int i = 0; i <= config.NoNoseCurves; i++)
                    {
                        NoseCurve nc = config.NCs[i];
                        if (nc.ID != ID) continue;
                        CheckName(infos, "Voltage stability curve", nc.Name, config.NCNameIsDuplicate(nc.Name, id));
                        CheckRef(infos, "Voltage stability curve " + nc.Name + ", input voltage", config, nc.VIRefID);
                        CheckRef(infos, "Voltage stability curve " + nc.Name + ", input current", config, nc.CIRefID);
                        // Output references are required only for the two-PMU type; one-PMU curves
                        // are never checked for them.
                        if (nc.Type == NoseCurve.NCType.Type2PMU)
                        {
                            CheckRef(infos, "Voltage stability curve " + nc.Name + ", output voltage", config, nc.VORefID);
                            CheckRef(infos, "Voltage stability curve " + nc.Name + ", output current", config, nc.CORefID);
                        }
                    }
                    break;
                case TreeTypes.PSRs:
                    foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psr in PSRs(config))
                    {
                        if (psr.psrID != ID) continue;
                        CheckName(infos, "PSR", psr.name, config.PSRNameIsDuplicate(psr.name, id));
                        foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob job in psr.Jobs)
                        {
                            // A job's name is checked against the other jobs, passing both the
                            // job's id and the PSR's id.
                            CheckName(infos, "PSR " + psr.name + ", job", job.name, config.JobNameIsDuplicate(job.name, job.psrID.ToString(m_Ci), id));
                            int missing = 0;
                            foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobInputGroup group in job.InputGroups)
                                foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobInputGroupInput input in group.Input)
                                {
                                    uint refID;
                                    // NumberStyles.None admits digits only, so a null, empty,
                                    // signed or padded refID counts as missing, as does a number
                                    // naming no measurement or calculation.
                                    if (!uint.TryParse(input.refID, NumberStyles.None, m_Ci, out refID) || !IsMeasurement(config, refID)) missing++;
                                }
                            // Inputs are reported as one count per job. Example: of three inputs,
                            // one reading abc and one naming no measurement give "2 input(s)
                            // without a measurement".
                            if (missing > 0)
                                infos.Add(new ValidationInfo(eValidationMsgType.Error, eValidationTopic.eApplication, "PSR " + psr.name + ", job " + job.name + ": "
                                    + missing.ToString(m_Ci) + " input(s) without a measurement"));
                        }
                    }
                    break;
            }
            // Any other tree type, or an ID that matches no item, yields an empty list.
            return infos;
        }

        public bool PDCServerNameIsDuplicate(string name, string internalpdcServerId)
        {
            return _ProjectService.ApplicationConfigData.PDCServerNameIsDuplicate(name, internalpdcServerId);
        }

        public bool PDCInternalNameIsDuplicate(string name, string internalpdcServerId)
        {
            return _ProjectService.ApplicationConfigData.PDCInternalNameIsDuplicate(name, internalpdcServerId);
        }

        public bool PDCServerIDIsDuplicate(string id, string internalpdcServerId)
        {
            return _ProjectService.ApplicationConfigData.PDCServerIDIsDuplicate(id, internalpdcServerId);
        }

        public bool PMUStationNameIsDuplicate(string stationname, string internalpdcServerId, string pmuinarray)
        {
            return _ProjectService.ApplicationConfigData.PMUStationNameIsDuplicate(stationname, internalpdcServerId, pmuinarray);
        }

        public bool PMUServerIDIsDuplicate(string pmuServerId, string internalpdcServerId, string pmuinarray)
        {
            return _ProjectService.ApplicationConfigData.PMUServerIDIsDuplicate(internalpdcServerId, pmuServerId, pmuinarray);
        }

        public int ExtractinternalPDCServerID(string s)
        {
            return NodeTree.ExtractinternalPDCServerID(s);
        }

        public int ExtractIndex4PMUServer(string s)
        {
            return NodeTree.ExtractIndex4PMUServer(s);
        }

        #endregion

        #region IValidator Members

        public IEnumerable<ValidationInfo> Validate()
        {
            List<ValidationInfo> infos = new List<ValidationInfo>();
            // Rebuilt first, so validation follows the configuration as it is now and not the tree
            // from the last refresh.
            UpdateApplicationTrees();
            foreach (TreeNode<Leaf> root in _tree.Children)
                foreach (TreeNode<Leaf> item in root.Children)
                    infos.AddRange(Validate_item(item.Node._etreetype, Convert.ToUInt32(item.Node._id, m_Ci)));
            return infos;
        }

        #endregion

        private static PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR[] PSRs(IConfigData config)
        {
            // A missing PSR section or list gives an empty array, so callers can loop without null
            // checks.
            return (config.psrs == null || config.psrs.PSR == null) ? new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR[0] : config.psrs.PSR;
        }

        private static void CheckName(List<ValidationInfo> infos, string what, string name, bool duplicate)
        {
            // An empty name is reported instead of a duplicate, so one item gets at most one name
            // message.
            if (string.IsNullOrEmpty(name))
                infos.Add(new ValidationInfo(eValidationMsgType.Error, eValidationTopic.eApplication, what + " without a name"));
            else if (duplicate)
                infos.Add(new ValidationInfo(eValidationMsgType.Error, eValidationTopic.eApplication, what + " " + name + ": the name is used twice"));
        }

        /// <summary>
        /// A reference must name a measurement or a calculation of the project.
        /// </summary>
        private static void CheckRef(List<ValidationInfo> infos, string what, IConfigData config, uint refID)
        {
            // IsMeasurement accepts either kind of ID, so a calculation satisfies the reference as
            // well as a measurement does.
            if (!IsMeasurement(config, refID))
                infos.Add(new ValidationInfo(eValidationMsgType.Error, eValidationTopic.eApplication, what + ": no measurement assigned"));
        }

        private static bool IsMeasurement(IConfigData config, uint refID)
        {
            // Measurements are searched before calculations, both with inclusive bounds, and the
            // first equal ID ends the search with true.
            for (int i = 0; i <= config.NoMeasurements; i++)
                if (config.Measurements[i].ID == refID) return true;
            for (int i = 0; i <= config.NoCalculations; i++)
                if (config.Calculations[i].ID == refID) return true;
            return false;
        }
    }
}
