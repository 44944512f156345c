/*
 * Keeps the project's PMU configuration editable and shows it as a tree. PMU devices each hold
 * PMUs, and each PMU lists measurement IDs that point into one flat measurement table; some of
 * those IDs are also PSS operands. Counts such as NoPMUDevs, NoPMUs, NoRef, NoMeasurements and
 * NoOperands are the index of the last used slot, so loops run to them inclusively. Deletes shift
 * later slots down one place before lowering the count. The create, duplicate and delete methods
 * edit these arrays in place and keep measurement IDs, PMU refs and PSS operands in step, but
 * never rebuild the tree themselves. The tree is rebuilt on project events, and Validate walks the
 * same data to turn each problem into a validation message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Text.RegularExpressions;

using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;

using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.PMUService
{
    /// <summary>
    /// Exposed to callers as IPMUConfigService. As an IValidator it is added to the validation
    /// service when that service is injected, and Validate is then run through it.
    /// </summary>
    [Service(typeof(IPMUConfigService))]
    public class PMUConfigService : IPMUConfigService, IValidator
    {
        /// <summary>
        /// Image indexes for tree nodes. Each value is cast to int and used as both ImageIndex and
        /// SelectedImageIndex, so their order must match the image list of the tree view showing
        /// these nodes.
        /// </summary>
        private enum NodeType
        {
            Root = 0,
            PMUDev,
            PMU,
            /// <summary>
            /// Used for a device or PMU that fails its checks, and for a device with any failing
            /// PMU.
            /// </summary>
            Critical
        }
        
        /// <summary>
        /// Every validation message is formatted with the invariant culture, so numbers in them do
        /// not depend on the user's locale.
        /// </summary>
        static CultureInfo m_CI = CultureInfo.InvariantCulture;

        IValidationService _ValidatorService;
        IProjectService _ProjectService;
        
        /// <summary>
        /// The one root node handed out by RootNode. Rebuilds clear and refill its children but
        /// never replace it, so a tree view holding it stays attached. Its Tag becomes the PMUDevs
        /// array on each rebuild.
        /// </summary>
        TreeNode _rootNode = new TreeNode("All PMUs");

        #region IValidator Implementation
        public PMUConfigService()
        {}

        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public IValidationService ValidationService
        {
            // This service registers itself as a validator as soon as the container sets this
            // property.
            set
            {
                _ValidatorService = value;
                _ValidatorService.AddValidator(this);
            }

        }

        [ServiceDependency()]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public IProjectService ProjectService
        {
            // Every method reads PMUConfigData through this reference, so none may run before the
            // container has set it.
            set
            {
                _ProjectService = value;
            }
        }

        /// <summary>
        /// Rebuilds the whole tree after a new validation result, on the UI thread, and also when
        /// project data is ready.
        /// </summary>
        [EventSubscription("OnNewValidationResult", ThreadOption.UserInterface )]
        [EventSubscription(Siemens.Energy.Siguard.Engineer.Common.Interfaces.EventTopicNames.ProjectEventDataReady)]        
        public void OnUpdateProjectData(object sender, EventArgs e)
        {
            UpdatePMUDevsTreeView();
        }

        /// <summary>
        /// Rebuilds the tree when a project is opened or saved, or on a DATA update whose reason is
        /// PROJ_STRUCT. Any other update type or reason leaves the tree as it is.
        /// </summary>
        [EventSubscription(Siemens.Energy.Siguard.Engineer.Common.Interfaces.EventTopicNames.ProjectUpdate)]
        public void OnUpdateProject(object sender, DataEventArgs<sProjectUpdateData> e)
        {
            // Gespeichert!
            if ( ( ( e.Data.UpdateType == Siemens.Energy.Siguard.Engineer.Common.Interfaces.eProjectUpdateType.OPENNED ) ||
                   ( e.Data.UpdateType == Siemens.Energy.Siguard.Engineer.Common.Interfaces.eProjectUpdateType.SAVED ) ) ||
                 ( ( e.Data.Reason == Siemens.Energy.Siguard.Engineer.Common.Interfaces.eProjectUpdateReason.PROJ_STRUCT ) &&
                    ( e.Data.UpdateType == Siemens.Energy.Siguard.Engineer.Common.Interfaces.eProjectUpdateType.DATA ) ) )
            {
                UpdatePMUDevsTreeView();
            }
        }

        /// <summary>
        /// Walks every device, then each of its PMUs, then each measurement ref of that PMU, and
        /// collects one message per failed check. Uniqueness checks run once per entry, so two
        /// devices sharing an ID give two messages, one for each. An empty list means no problem
        /// was found.
        /// </summary>
        public IEnumerable<ValidationInfo> Validate()
        {
            List<ValidationInfo> validation = new List<ValidationInfo>();
            ValidationInfo val = null;
            IConfigData pConfigData = this._ProjectService.PMUConfigData;

            for (int pmuDevI = 0; pmuDevI <= pConfigData.NoPMUDevs; pmuDevI++)
            {
                PMUDev pmuDev = pConfigData.PMUDevs[pmuDevI];
                validation.AddRange(this.ValidatePMUDevGeneral(pmuDev));
                val = this.ValidatePMUDevID(pmuDev);
                if (val != null)
                {
                    validation.Add(val);
                }
                val = this.ValidatePMUDevName(pmuDev);
                if (val != null)
                {
                    validation.Add(val);
                }
                val = this.ValidateIPAddrPortCombination(pmuDev);
                if (val != null)
                {
                    validation.Add(val);
                }

                // Like the outer loop, the inner loops treat the count as the last index and run
                // inclusively.
                for (short pmuI = 0; pmuI <= pmuDev.NoPMUs; pmuI++)
                {
                    PMU pmu = pmuDev.PMUs[pmuI];
                    
                    validation.AddRange(this.ValidatePMUGeneral(pmuDev, pmu));

                    val = this.ValidatePMUID(pmuDev, pmu);
                    if (val != null)
                    {
                        validation.Add(val);
                    }
                    val = this.ValidatePMUName(pmuDev, pmu);
                    if (val != null)
                    {
                        validation.Add(val);
                    }

                    for (short pmuMeasurementI = 0; pmuMeasurementI <= pmu.NoRef; pmuMeasurementI++)
                    {
                        // Each check looks the measurement up by the ID stored in the ref, not by
                        // the ref's position.
                        val = this.ValidateMeasurementName(pmuDev, pmu, pmu.Ref[pmuMeasurementI].RefID);
                        if (val != null)
                        {
                            validation.Add(val);
                        }
                        val = this.ValidatePMUMeasurementRefIndexUnique(pmuDev, pmu, pmu.Ref[pmuMeasurementI].RefID);
                        if (val != null)
                        {
                            validation.Add(val);
                        }
                        validation.AddRange(this.ValidatePMUMeasurementGeneral(pmuDev, pmu, pmu.Ref[pmuMeasurementI].RefID));
                    }
                }
            }
            
            return validation;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Always the same instance. Callers should keep this node rather than its children, which
        /// are recreated on each rebuild.
        /// </summary>
        public TreeNode RootNode
        {
            get
            {
                return _rootNode;
            }
        }

        /// <summary>
        /// Returns the first node, in depth-first order under the root, whose text equals text
        /// exactly, or null. The root itself is not compared, and unnamed items carry texts like "[
        /// 3 ]".
        /// </summary>
        public TreeNode FindTreeNodeByText(string text)
        {
            return FindTreeNodeByTextRecursive(_rootNode, text);
        }

        /// <summary>
        /// Unlike the text search, this also checks the root, whose Tag is the PMUDevs array. Tags
        /// are compared with object.Equals.
        /// </summary>
        public TreeNode FindTreeNodeByTag(object tag)
        {
            return FindTreeNodeByTagNotRecursive(_rootNode, tag);
        }

        /// <summary>
        /// Climbs parents until it reaches a node tagged with a PMUDev: a device node returns its
        /// own tag, and a PMU node returns its parent's. The root gives null, while any non-root
        /// node without a Tag throws.
        /// </summary>
        public PMUDev GetNodePMUDev(TreeNode node)
        {
            // no tag or top level - so the root node
            if (node.Tag == null || node.Level == 0)
            {
                // for a stupid reason I have to test for "this.Level == 0" so that "this.Parent.Parent == null" 
                if (node.Level == 0)
                {
                    return null;
                }
                else
                {
                    throw new Exception("Node without PMUDev root parent");
                }
            }

            // The type test is exact, so a tag whose type derives from PMUDev is treated as a
            // lower node and the climb goes on.
            if (node.Tag.GetType() == typeof(PMUDev))
            {
                return (PMUDev)node.Tag;
            }
            else
            {
                return GetNodePMUDev(node.Parent);
            }
        }

        /// <summary>
        /// Returns the tag unchanged: the PMUDevs array for the root, a PMUDev for a device node, a
        /// PMU for a PMU node.
        /// </summary>
        public object GetNodeProperties(TreeNode node)
        {
            return node.Tag;
        }

        /// <summary>
        /// Clears and refills the root's children from the current configuration. A device node
        /// gets the Critical image when it fails IsPMUDevValid or when any of its PMUs fails
        /// IsPMUValid; in the second case it is also expanded so the bad PMU shows. Each validity
        /// check rescans all devices, PMUs or measurements for uniqueness, so the rebuild grows
        /// roughly with the square of the item count.
        /// </summary>
        public void UpdatePMUDevsTreeView()
        {
            TreeNode node = null;
            PMUDev[] pmuDevs;
            int i;       
            short j;

            _rootNode.Nodes.Clear();
            pmuDevs = _ProjectService.PMUConfigData.PMUDevs;
            _rootNode.Tag = pmuDevs;

            for (i = 0; i <= _ProjectService.PMUConfigData.NoPMUDevs; i++)
            {
                string nodeName = pmuDevs[i].name;
                if (nodeName.Length == 0)
                {
                    // An unnamed device is shown by its ID; for example, ID 3 gives "[ 3 ]".
                    nodeName = "[ " + pmuDevs[i].PMUDevID + " ]";
                }

                node = new TreeNode(nodeName);
                node.Tag = pmuDevs[i];
                if (IsPMUDevValid(pmuDevs[i])) 
                {
                    node.ImageIndex = (int)NodeType.PMUDev;
                    node.SelectedImageIndex = (int)NodeType.PMUDev;
                }
                else
                {
                    node.ImageIndex = (int)NodeType.Critical;
                    node.SelectedImageIndex = (int)NodeType.Critical;
                }
                _rootNode.Nodes.Add(node);
                for (j = 0; j <= pmuDevs[i].NoPMUs; j++)
                {
                    bool inValidFlg = false;
                    nodeName = pmuDevs[i].PMUs[j].name;
                    if (nodeName.Length == 0)
                    {
                        nodeName = "[ " + pmuDevs[i].PMUs[j].PMUID + " ]";
                    }

                    TreeNode treeNode = new TreeNode(nodeName);
                    treeNode.Tag = pmuDevs[i].PMUs[j];
                    if (IsPMUValid(pmuDevs[i].PMUs[j]))
                    {
                        treeNode.ImageIndex = (int)NodeType.PMU;
                        treeNode.SelectedImageIndex = (int)NodeType.PMU;
                    }
                    else
                    {
                        treeNode.ImageIndex = (int)NodeType.Critical;
                        treeNode.SelectedImageIndex = (int)NodeType.Critical;
                        inValidFlg = true;
                    }

                    node.Nodes.Add(treeNode);
                    // A valid PMU never resets the device image, so one invalid PMU keeps the
                    // device Critical however many valid ones follow.
                    if (inValidFlg)
                    {
                        node.ImageIndex = (int)NodeType.Critical;
                        node.SelectedImageIndex = (int)NodeType.Critical;
                        node.Expand();
                    }
                }


            }
            _rootNode.Expand();
            // Sorting needs the root to be placed in a TreeView; until then the children stay in
            // array order.
            if (_rootNode.TreeView != null)
            {
                _rootNode.TreeView.Sort();
            }
        }

        /// <summary>
        /// Appends a default device after the last one. The cap lets NoPMUDevs reach 99 at most,
        /// which is 100 devices in slots 0 to 99; at 99 an error is shown and nothing changes.
        /// </summary>
        public void CreateNewPMUDev()
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            if (pConfigData.NoPMUDevs > 98)
            {
                ErrorInfoHandler.Show(" You are not allowed to create another PMU ", "CreateNewPMU");
                return;
            }

            // The count rises first so the new device goes into the slot just past the old last
            // one; for example, NoPMUDevs 4 becomes 5 and slot 5 is filled.
            pConfigData.NoPMUDevs++;
            // so PMUDev(), um sicher zu gehen, dass die FFlags gesetzt sind!
            pConfigData.PMUDevs[pConfigData.NoPMUDevs] = new PMUDev();
        }


        /// <summary>
        /// Removes the device at idxPMUDev by shifting later devices down one slot with deep
        /// copies, then lowering the count. With deleteCascading it first deletes each of its PMUs
        /// with their measurements, and the statistic objects the device refers to.
        /// </summary>
        public void DeletePMUDev(int idxPMUDev, bool deleteCascading)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            PMUDev pmuDev = pConfigData.PMUDevs[idxPMUDev];
            // Read before the loop because each DeletePMU call lowers NoPMUs. Deleting index 0
            // NoPMUs+1 times removes every PMU, as the rest shift down into it.
            short noPMUs = pmuDev.NoPMUs;

            if (deleteCascading)
            {
                for (int pmuI = 0; pmuI <= noPMUs; pmuI++)
                {
                    DeletePMU(idxPMUDev, 0, deleteCascading);
                }
                DeleteStatisticObjects(idxPMUDev);
            }

            // The old last slot is not cleared here; it falls outside the used range once the
            // count drops.
            for (int i = idxPMUDev; i < pConfigData.NoPMUDevs; i++)
            {
                pConfigData.PMUDevs[i] = HCloner.DeepCopy(pConfigData.PMUDevs[i+1]);
            }

            pConfigData.NoPMUDevs--;
        }


        /// <summary>
        /// Removes from the global statistics list each item whose id matches a statistic reference
        /// of this device. Null refs are skipped, and refID is narrowed to short for the lookup.
        /// </summary>
        public void DeleteStatisticObjects(int idxPMUDev)
        {
            // get reference of ProjectService
            IConfigData pConfigData = _ProjectService.PMUConfigData;

            if ((null != pConfigData.PMUDevs[idxPMUDev].Statistic) && (null != pConfigData.PMUDevs[idxPMUDev].Statistic.RefSObject))
            {
                foreach (PDP_CONFIG.PDP_CONFIGPMUDeviceStatisticRefSObject refSObject in pConfigData.PMUDevs[idxPMUDev].Statistic.RefSObject)
                {
                    if (null != refSObject)
                    {
                        DeleteStatisticObject((short)refSObject.refID);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds statistics.Items without the item whose id is stoId. A missing or empty list is
        /// left alone, which also keeps the new array length from going negative.
        /// </summary>
        private void DeleteStatisticObject(short stoId)
        {
            // get reference of ProjectService
            IConfigData pConfigData = _ProjectService.PMUConfigData;

            if (null != pConfigData.statistics && null != pConfigData.statistics.Items &&
                0 < pConfigData.statistics.Items.Length)
            {
                // The new array is one shorter, for the one item that matches stoId; each kept
                // item is copied across in order. When no item matches, nothing is deleted.
                PDP_CONFIG.tTypifiedMeasurement[] newStatisticalMeasSetPointRangeRMSValues = 
                    new PDP_CONFIG.tTypifiedMeasurement[pConfigData.statistics.Items.Length-1];

                int count = 0;
                // Example: ids {4, 7, 9} with stoId 7 give {4, 9}. With stoId 5, the third kept
                // item would land at index 2 of a two-slot array, so the method returns and Items
                // stays unchanged.
                for (int i = 0; i < pConfigData.statistics.Items.Length; ++i)
                {
                    // if the index is found, i skip the content
                    if (pConfigData.statistics.Items[i].id != stoId)
                    {
                        if (count == newStatisticalMeasSetPointRangeRMSValues.Length)
                        {
                            return;
                        }
                        newStatisticalMeasSetPointRangeRMSValues[count] = 
                            pConfigData.statistics.Items[i];

                        ++count;
                    }
                }

                pConfigData.statistics.Items = newStatisticalMeasSetPointRangeRMSValues;
            }
        }

        /// <summary>
        /// Appends a deep copy of the device at idxPMUDev, under the same cap as CreateNewPMUDev.
        /// Each PMU of the copy gets fresh copies of its measurements, so editing the duplicate
        /// leaves the source's measurements alone. The copy keeps the source's ID, name and
        /// address, so the uniqueness checks flag both devices until one is changed.
        /// </summary>
        public bool DuplicatePMUDev(int idxPMUDev)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            if (pConfigData.NoPMUDevs > 98)
            {
                ErrorInfoHandler.Show(" You are not allowed to have another PMU device ", "CreateNewPMUDev");
                return false;
            }
            // The count rises before measurements are copied, so the copies are tagged with the
            // new device's index.
            Int16 newIdxPMUDev = (Int16)(++pConfigData.NoPMUDevs);
            PMUDev pmuDev = pConfigData.PMUDevs[idxPMUDev];
            PMUDev newPMUDev = HCloner.DeepCopy(pmuDev);
            for (int pmuI = 0; pmuI <= newPMUDev.NoPMUs; pmuI++)
            {
                DuplicatePMUOnSelf(newPMUDev, newIdxPMUDev, pmuI);
            }
            // Statistic references are not carried over; the copy starts with none.
            newPMUDev.Statistic = null;
            pConfigData.PMUDevs[newIdxPMUDev] = newPMUDev;
            return true;
        }

        /// <summary>
        /// Counts devices with this ID, including the one being checked, so unique means exactly
        /// one hit. Example: IDs {5, 5, 7} give false for 5, true for 7, and false for an ID not
        /// present at all.
        /// </summary>
        public bool IsPMUDevIDUnique(short pmuDevID)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            PMUDev[] pmuDevs = pConfigData.PMUDevs;
            short sameID = 0;
            for (int i = 0; i <= pConfigData.NoPMUDevs; i++)
            {
                if (pmuDevID == pmuDevs[i].PMUDevID)
                {
                    sameID++;
                }
            }
            return (sameID == 1);
        }

        public bool IsPMUDevNameUnique(string pmuDevName)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            PMUDev[] pmuDevs = pConfigData.PMUDevs;
            short sameName = 0;
            for (int i = 0; i <= pConfigData.NoPMUDevs; i++)
            {
                if (pmuDevName == pmuDevs[i].name)
                {
                    sameName++;
                }
            }
            return (sameName == 1);
        }

        /// <summary>
        /// Counts devices with equal IP address and IPPort whose transport clashes with commType.
        /// As with the other checks, the device itself is one of the hits, so unique means exactly
        /// one.
        /// </summary>
        public bool IsIPAddrPortCombinationUnique(string commType, IPAddress ipAddr, UInt16 port, UInt16 udpPort)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            PMUDev[] pmuDevs = pConfigData.PMUDevs;
            short sameIPAddrPort = 0;
            for (int i = 0; i <= pConfigData.NoPMUDevs; i++)
            {
                if (ipAddr.Equals(pmuDevs[i].IPAddr))
                {
                    if (port == pmuDevs[i].IPPort)
                    {
                        // && binds tighter than ||, so a hit is counted when the candidate is tcp,
                        // or both are udp with equal UDP ports, or the other device is tcp.
                        // Example: two udp devices on the same address and port but with UDP ports
                        // 100 and 101 do not clash.
                        if ((commType == "tcp") ||
                            ((commType == "udp") &&
                            (pmuDevs[i].CommType == "udp") && (udpPort == pmuDevs[i].UDPPort) ||
                            (pmuDevs[i].CommType == "tcp")))
                        {
                            sameIPAddrPort++;
                        }
                    }
                }
            }
            return (sameIPAddrPort == 1);
        }


        /// <summary>
        /// Appends a PMU built with PMU(0) to the device. The cap lets NoPMUs reach 9 at most,
        /// which is ten PMUs in slots 0 to 9; beyond that an error is shown and false is returned.
        /// </summary>
        public bool CreateNewPMU(int idxPMUDev)
        {
            IConfigData pConfigData = this._ProjectService.PMUConfigData;
            PMUDev pmuDev = pConfigData.PMUDevs[idxPMUDev];
            if (pmuDev.NoPMUs > 8)
            {
                ErrorInfoHandler.Show(" You are not allowed to create another PMU ", "CreateNewPMU");
                return false;
            }
            pmuDev.NoPMUs++;
            Int16 newIdxPMU = pmuDev.NoPMUs;
            // so sind die FFlags gesetzt!
            pmuDev.PMUs[newIdxPMU] = new PMU(0);
            return true;
        }

        /// <summary>
        /// Removes the PMU at idxPMU by shifting later PMUs down with deep copies, then clearing
        /// the freed last slot and lowering the count. With deleteCascading, each of its
        /// measurements is first removed from the measurement table, the PSS operands and the PMU's
        /// ref list.
        /// </summary>
        public void DeletePMU(int idxPMUDev, int idxPMU, bool deleteCascading)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            PMUDev pmuDev = pConfigData.PMUDevs[idxPMUDev];

            // Deleted on PMU level
            if (deleteCascading)
            {
                PMU pmu = pmuDev.PMUs[idxPMU];
                // noRef is read once because each pass shrinks the ref list. Ref 0 is handled on
                // every pass since the remaining refs shift into it.
                short noRef = pmu.NoRef;
                for (int pmuMeasI = 0; pmuMeasI <= noRef; pmuMeasI++)
                {
                    // The measurement is deleted before its ref, because the ref at index 0 is
                    // what supplies the ID.
                    int idxMeasurement = GetMeasurementIndexByID(pmu.Ref[0].RefID);
                    DeleteMeasurement(idxMeasurement);
                    DeletePMUMeasurementRefIndex(idxPMUDev, idxPMU, 0);
                }
            }

            // for PMU under additon of measurements of next PMU's
            for (int i = idxPMU; i < pmuDev.NoPMUs; i++)
            {
                pmuDev.PMUs[i] = HCloner.DeepCopy(pmuDev.PMUs[i+1]);
            }

            pmuDev.PMUs[pmuDev.NoPMUs] = null;
            pmuDev.NoPMUs--;
        }

        /// <summary>
        /// Appends a deep copy of the PMU at idxPMU to the same device, under the same cap as
        /// CreateNewPMU, and gives the copy its own copy of each measurement.
        /// </summary>
        public bool DuplicatePMU(int idxPMUDev, int idxPMU)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            PMUDev pmuDev = pConfigData.PMUDevs[idxPMUDev];
            if (pmuDev.NoPMUs > 8)
            {
                ErrorInfoHandler.Show(" You are not allowed to have another PMU ", "CreateNewPMU");
                return false;
            }
            PMU pmu = pmuDev.PMUs[idxPMU];
            PMU newPMU = HCloner.DeepCopy(pmu);
            // Raised before copying measurements, so each copy records the new PMU's index as
            // RefPMU.
            pmuDev.NoPMUs++;
            for (Int16 i = 0; i <= pmu.NoRef; i++)
            {
                DuplicateMeasurement(idxPMUDev, pmuDev.NoPMUs, pmu.Ref[i].RefID);
                // Each ref must name an existing measurement. The new ref ID is read from the last
                // measurement slot, where DuplicateMeasurement has just put the copy.
                newPMU.Ref[i].RefID = pConfigData.Measurements[pConfigData.NoMeasurements].ID;
            }
            pmuDev.PMUs[pmuDev.NoPMUs] = newPMU;
            return true;
        }

        /// <summary>
        /// Counts across all devices, not just one: every PMU of every device is compared, and
        /// exactly one hit means unique.
        /// </summary>
        public bool IsPMUIDUnique(Int16 pmuID)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            short sameID = 0;
            for (int i = 0; i <= pConfigData.NoPMUDevs; i++)
            {
                for (int j = 0; j <= pConfigData.PMUDevs[i].NoPMUs; j++)
                {
                    if (pmuID == pConfigData.PMUDevs[i].PMUs[j].PMUID)
                    {
                        sameID++;
                    }
                }
            }
            return (sameID == 1);
        }

        public bool IsPMUNameUnique(string pmuName)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            short sameName = 0;
            for (int i = 0; i <= pConfigData.NoPMUDevs; i++)
            {
                for (int j = 0; j <= pConfigData.PMUDevs[i].NoPMUs; j++)
                {
                    if (pmuName == pConfigData.PMUDevs[i].PMUs[j].name)
                    {
                        sameName++;
                    }
                }
            }
            return (sameName == 1);
        }

        /// <summary>
        /// Appends a measurement with a fresh ID from the project service, recording the device and
        /// PMU indexes it belongs to. No entry is added to the PMU's Ref list here.
        /// </summary>
        public void CreateNewMeasurement(int idxPMUDev, int idxPMU)
        {
            UInt32 newID = _ProjectService.GetUniqueId();
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            pConfigData.NoMeasurements++;
            pConfigData.Measurements[pConfigData.NoMeasurements] = new Measurement();
            // Replaces the default object stored on the line before; only this second object
            // stays.
            pConfigData.Measurements[pConfigData.NoMeasurements] = new Measurement((UInt16)idxPMUDev, (UInt16)idxPMU, newID);
        }

        /// <summary>
        /// Removes the first ref with refID from the PMU's list; from the matching slot on, each
        /// slot takes a deep copy of the next. Example: refs {A, B, C} with NoRef 2, deleting B:
        /// slot 1 takes C, slot 2 takes slot 3, and NoRef becomes 1. Reading slot NoRef+1 needs the
        /// Ref array to have room past the last ref.
        /// </summary>
        public void DeletePMUMeasurementRefID(int idxPMUDev, int idxPMU, UInt32 refID)
        {
            bool isInside = false;

            // get reference of ProjectService
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            PMU pmu = pConfigData.PMUDevs[idxPMUDev].PMUs[idxPMU];
            for (int i = 0; i <= pmu.NoRef; i++)
            {
                if (pmu.Ref[i].RefID == refID)
                {
                    isInside = true;
                } // Ende der isInside-Anweisung

                if (isInside)
                {
                    pmu.Ref[i] = HCloner.DeepCopy(pmu.Ref[i + 1]);
                } // Ende der isInside-Anweisung

            }
            pmu.NoRef--;
        }

        /// <summary>
        /// Removes a measurement: drops its PSS operand, returns its ID to the project service,
        /// shifts later measurements down, clears the freed last slot and lowers the count. The PSS
        /// step comes first because it reads the ID from the slot the shift overwrites. PMU refs to
        /// this ID are left for the caller to remove, as DeletePMU does.
        /// </summary>
        public void DeleteMeasurement(int idxMeasurement)
        {
            //Delete PSS Id
            DeleteMeasurementPSSRefId(idxMeasurement);

            // get reference of ProjectService
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            _ProjectService.FreeUniqueId(pConfigData.Measurements[idxMeasurement].ID);
            for (int i = idxMeasurement; i < pConfigData.NoMeasurements; i++)
            {
                pConfigData.Measurements[i] = HCloner.DeepCopy(pConfigData.Measurements[i+1]);
            }

            pConfigData.Measurements[pConfigData.NoMeasurements] = null;
            pConfigData.NoMeasurements--;
        }

        /// <summary>
        /// Finds the measurement by ID and counts measurements with the same Name, itself included;
        /// exactly one means unique. An unknown ID or a null slot gives false with name left empty;
        /// otherwise name is set to the measurement's name.
        /// </summary>
        public bool IsMeasurementNameUnique(UInt32 mID, out string name)
        {
            name = string.Empty;
            IConfigData pConfigData = _ProjectService.PMUConfigData;

            int iMeasurement = GetMeasurementIndexByID(mID);
            if (iMeasurement == -1)
            {
                return false;
            }

            Measurement measurement = pConfigData.Measurements[iMeasurement];
            if (measurement == null)
            {
                return false;
            }

            Int16 sameName = 0;
            for (int i = 0; i <= pConfigData.NoMeasurements; i++)
            {
                if (measurement.Name == pConfigData.Measurements[i].Name)
                {
                    name = measurement.Name;
                    sameName++;
                }
            }
            return (sameName == 1);
        }

        /// <summary>
        /// Two measurements clash when RefIndex, Type, RefPMU and RefPMUDev all match. The
        /// measurement itself is one hit, so unique means exactly one. refIndex returns the checked
        /// RefIndex, or 0 when the ID is unknown.
        /// </summary>
        public bool IsPMUMeasurementRefIndexUnique(UInt32 mID, out Int16 refIndex)
        {
            refIndex = 0;

            IConfigData pConfigData = _ProjectService.PMUConfigData;

            int iMeasurement = GetMeasurementIndexByID(mID);
            if (iMeasurement == -1)
            {
                return false;
            }

            Measurement measurement = pConfigData.Measurements[iMeasurement];
            if (measurement == null)
            {
                return false;
            }

            Int16 sameName = 0;
            for (int i = 0; i <= pConfigData.NoMeasurements; i++)
            {
                if (measurement.RefIndex == pConfigData.Measurements[i].RefIndex &&
                    measurement.Type == pConfigData.Measurements[i].Type &&
                    measurement.RefPMU == pConfigData.Measurements[i].RefPMU &&
                    measurement.RefPMUDev == pConfigData.Measurements[i].RefPMUDev)
                {
                    refIndex = measurement.RefIndex;
                    sameName++;
                }
            }
            return (sameName == 1);
        }

        /// <summary>
        /// Refreshes hasLimit. When a limit is set and Nominal is active, it adds the measurement
        /// ID to the PSS operands unless it is already listed. Returns hasLimit; clearing a limit
        /// does not remove the ID from the PSS here.
        /// </summary>
        public bool UpdateMeasurementHasLimit(int iMeasurement)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            Measurement measurement = pConfigData.Measurements[iMeasurement];
            // als hasLimit setzen (wenn ein Limit gesetzt ist) und auch in PSS-Config einfügen
            measurement.UpdateHasLimit();
            if (measurement.hasLimit == true && measurement.Nominal.isActive)
            {
                bool hasMeasInPSS = false;
                for (int i = 0; i <= pConfigData.PSS.NoOperands; i++)
                {
                    if (pConfigData.PSS.RefID[i] == measurement.ID)
                    {
                        hasMeasInPSS = true;
                    }
                }

                if (hasMeasInPSS == false) // add only if not there
                {
                    // The count rises first, then the slot is filled, so the new ID goes just past
                    // the last operand.
                    pConfigData.PSS.NoOperands++;
                    pConfigData.PSS.RefID[pConfigData.PSS.NoOperands] = measurement.ID;
                }
            }
            return measurement.hasLimit;
        }

        /// <summary>
        /// Adds the measurement's ID to the PSS operands if it is absent, with no limit check.
        /// Returns true only when the ID was added.
        /// </summary>
        public bool UpdateMeasurementPSSRefId(int iMeasurement)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            Measurement measurement = pConfigData.Measurements[iMeasurement];
            bool hasMeasInPSS = false;
            for (int i = 0; i <= pConfigData.PSS.NoOperands; i++)
            {
                if (pConfigData.PSS.RefID[i] == measurement.ID)
                {
                    hasMeasInPSS = true;
                }
            }

            if (hasMeasInPSS == false) // add only if not there
            {
                pConfigData.PSS.NoOperands++;
                pConfigData.PSS.RefID[pConfigData.PSS.NoOperands] = measurement.ID;
            }

            //return true if it was not there
            return (!hasMeasInPSS);
        }

        /// <summary>
        /// Removes the first PSS operand equal to the measurement's ID, together with its factor.
        /// Returns whether one was found.
        /// </summary>
        public bool DeleteMeasurementPSSRefId(int iMeasurement)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            Measurement measurement = pConfigData.Measurements[iMeasurement];

            bool hasMeasInPSS = false;
            int idxMeasurementInPSS = 0;
            for (int i = 0; i <= pConfigData.PSS.NoOperands; i++)
            {
                if (pConfigData.PSS.RefID[i] == measurement.ID)
                {
                    idxMeasurementInPSS = i;
                    hasMeasInPSS = true;
                    break;
                }
            }

            if (hasMeasInPSS)
            {
                // Shifts every later operand and its factor down one place over the removed one
                // before the count drops.
                for (int i = idxMeasurementInPSS; i <= pConfigData.PSS.NoOperands; i++)
                {
                    // The loop reads slot NoOperands+1, so RefID and Factor need a spare slot
                    // beyond the last operand.
                    pConfigData.PSS.RefID[i] = HCloner.DeepCopy(pConfigData.PSS.RefID[i + 1]);
                    pConfigData.PSS.Factor[i] = pConfigData.PSS.Factor[i + 1];
                }
                pConfigData.PSS.NoOperands--;
            }

            //return true if it was there
            return hasMeasInPSS;
        }

        /// <summary>
        /// Removes the ref at position idxRef by shifting later refs down one slot. As in
        /// DeletePMUMeasurementRefID, slot NoRef+1 is read.
        /// </summary>
        private void DeletePMUMeasurementRefIndex(int idxPMUDev, int idxPMU, int idxRef)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            PMU pmu = pConfigData.PMUDevs[idxPMUDev].PMUs[idxPMU];
            for (int i = idxRef; i <= pmu.NoRef; i++)
            {
                pmu.Ref[i] = HCloner.DeepCopy(pmu.Ref[i + 1]);
            }
            pmu.NoRef--;
        }

        /// <summary>
        /// Works on a device copy that is not stored yet. Every measurement that its PMU at
        /// newIdxPMU refers to is duplicated for the new device index, and the copy's refs are
        /// switched to the new IDs. The source device keeps its refs because the PMUs were
        /// deep-copied. Always returns true.
        /// </summary>
        private bool DuplicatePMUOnSelf(PMUDev pmuDev, int newIdxPMUDev, int newIdxPMU)
        {
            // get reference of ProjectService
            IConfigData pConfigData = _ProjectService.PMUConfigData;

            PMU pmu = pmuDev.PMUs[newIdxPMU];
            for (Int16 mI = 0; mI <= pmu.NoRef; mI++)
            {
                DuplicateMeasurement(newIdxPMUDev, newIdxPMU, pmu.Ref[mI].RefID);
                pmu.Ref[mI].RefID = pConfigData.Measurements[pConfigData.NoMeasurements].ID;
            }
            return true;
        }

        /// <summary>
        /// Appends a deep copy of the measurement with measurementID under a new unique ID and the
        /// given device and PMU indexes. When the original has a non-zero PSS factor, the copy
        /// becomes a PSS operand with the same factor. An unknown ID appends nothing.
        /// </summary>
        private void DuplicateMeasurement(int idxPMUDev, int idxPMU, UInt32 measurementID)
        {
            // get reference of ProjectService
            IConfigData pConfigData = _ProjectService.PMUConfigData;

            for (int i = 0; i <= pConfigData.NoMeasurements; i++)
            {
                if (pConfigData.Measurements[i].ID == measurementID)
                {
                    Measurement newMeasurement = HCloner.DeepCopy(pConfigData.Measurements[i]);
                    UInt32 newID = _ProjectService.GetUniqueId();
                    // The loop ends with break right after appending, so the raised count does not
                    // extend this search.
                    pConfigData.NoMeasurements++;
                    pConfigData.Measurements[pConfigData.NoMeasurements] = newMeasurement;
                    pConfigData.Measurements[pConfigData.NoMeasurements].ID = newID;
                    pConfigData.Measurements[pConfigData.NoMeasurements].RefPMUDev = (Int16)idxPMUDev;
                    pConfigData.Measurements[pConfigData.NoMeasurements].RefPMU = (Int16)idxPMU;
                    double calcFactor;
                    // The factor is read by the original's ID, since slot i still holds the
                    // original and the copy sits in the new last slot.
                    pConfigData.PSS.GetFactor(pConfigData.Measurements[i].ID, out calcFactor);
                    if (calcFactor != 0d)
                    {                        
                        UpdateMeasurementPSSRefId(pConfigData.NoMeasurements);
                        pConfigData.PSS.SetFactor(newID, calcFactor);
                    }
                    break;
                }
            }
        }


        //----------

        TreeNode FindTreeNodeByTextRecursive(TreeNode treeNode, string text)
        {
            // Depth-first, pre-order walk that returns the first match. The start node itself is
            // never compared.
            foreach (TreeNode tn in treeNode.Nodes)
            {
                if (tn.Text == text)
                {
                    return tn;
                }
                else
                {
                    TreeNode found = FindTreeNodeByTextRecursive(tn, text);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same depth-first walk as the text search, but matching tags by reference with ==, and
        /// skipping the start node.
        /// </summary>
        TreeNode FindTreeNodeByTagRecursive(TreeNode treeNode, object tag)
        {
            foreach (TreeNode tn in treeNode.Nodes)
            {
                if (tn.Tag == tag)
                {
                    return tn;
                }
                else
                {
                    TreeNode found = FindTreeNodeByTagRecursive(tn, tag);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches with a stack instead of recursion. The start node is checked too, and children
        /// are pushed in order, so among siblings the last is visited first. With equal tags on
        /// several nodes, the node found can differ from the recursive search.
        /// </summary>
        TreeNode FindTreeNodeByTagNotRecursive(TreeNode treeNode, object tag)
        {
            Stack<TreeNode> stack = new Stack<TreeNode>();

            stack.Push(treeNode);

            while (stack.Count > 0)
            {
                TreeNode tn = stack.Pop();
                foreach (TreeNode child in tn.Nodes)
                    stack.Push(child);

                // object.Equals handles null tags and uses the tag type's own Equals, unlike the
                // reference test in the recursive version.
                if (object.Equals(tn.Tag, tag))
                    return tn;
            }
            return null;
        }

        /// <summary>
        /// A device passes only when ValidatePMUDev returns no flags and its ID, name and IP/port
        /// combination are each unique. The checks stop at the first failure.
        /// </summary>
        private bool IsPMUDevValid(PMUDev pmuDev)
        {
            if (pmuDev.ValidatePMUDev() != 0)
            {
                return false;
            }

            if (!IsPMUDevIDUnique(pmuDev.PMUDevID))
            {
                return false;
            }
            if (!IsPMUDevNameUnique(pmuDev.name))
            {
                return false;
            }
            if (!IsIPAddrPortCombinationUnique(pmuDev.CommType, pmuDev.IPAddr, pmuDev.IPPort, pmuDev.UDPPort))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A PMU passes only with no ValidatePMU flags and a unique ID and name. Each ref must also
        /// point to a measurement whose name and reference index are unique and whose
        /// ValidateMeasurement returns 0.
        /// </summary>
        private bool IsPMUValid(PMU pmu)
        {
            if (pmu.ValidatePMU() != 0)
            {
                return false;
            }

            if (!IsPMUIDUnique(pmu.PMUID))
            {
                return false;
            }
            if (!IsPMUNameUnique(pmu.name))
            {
                return false;
            }
            string name;
            Int16 refIndex;
            for (Int16 refI = 0; refI <= pmu.NoRef; refI++)
            {
                if (!IsMeasurementNameUnique(pmu.Ref[refI].RefID, out name))
                {
                    return false;
                }
                if (!IsPMUMeasurementRefIndexUnique(pmu.Ref[refI].RefID, out refIndex))
                {
                    return false;
                }
                else
                {
                    IConfigData pConfigData = _ProjectService.PMUConfigData;
                    // Reached only after the ref-index check succeeded, which means the ID was
                    // found, so the index lookup cannot return -1 here.
                    if (pConfigData.Measurements[GetMeasurementIndexByID(pmu.Ref[refI].RefID)].ValidateMeasurement() != 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Linear search that returns the index of the last measurement with this ID, or -1 when
        /// none matches.
        /// </summary>
        private int GetMeasurementIndexByID(UInt32 mID)
        {
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            int iMeas = -1;
            for (int i = 0; i <= pConfigData.NoMeasurements; i++)
            {
                if (mID == pConfigData.Measurements[i].ID)
                {
                    iMeas = i;
                }
            }
            return iMeas;
        }

        /// <summary>
        /// Keeps the text before the first underscore followed by digits. For example, "Volt_12_a"
        /// and "Volt_12" both give "Volt"; a name without such a part comes back whole.
        /// </summary>
        private string GetNameWithoutNumber(string name)
        {
            String[] substring = Regex.Split(name, "_[0-9]+");
            return substring[0];
        }

        /// <summary>
        /// Turns the flag word from ValidatePMUDev into one error message per known flag, in the
        /// order tested below. Example: 130 is 128 plus 2, so it gives the name and IP address
        /// messages. Flags 1 and 8 give no message here, though any non-zero value still makes
        /// IsPMUDevValid fail.
        /// </summary>
        private Siemens.Energy.Siguard.Engineer.Common.Interfaces.ValidationInfo[] ValidatePMUDevGeneral(PMUDev pmuDev)
        {
            List<ValidationInfo> validations = new List<ValidationInfo>();
            
            short valPMUDev = pmuDev.ValidatePMUDev();
            // 128 = 7
            if ((valPMUDev & 128) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Name of PMU device {0} is not valid!", pmuDev.name)));
            }
            // 256 = 8
            if ((valPMUDev & 256) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " No PMUs for PMU device {0} defined!", pmuDev.name)));
            }
            // 2 = 1
            if ((valPMUDev & 2) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " IP address of PMU device {0} is not valid!", pmuDev.name)));
            }
            // 4 = 2
            if ((valPMUDev & 4) != 0)
            {
                validations.Add( new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Port of PMU device {0} is not valid!", pmuDev.name)));
            }
            // 16 = 4
            if ((valPMUDev & 16) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Reporting rate of PMU device {0} is not valid!", pmuDev.name)));
            }
            // 64 = 6
            if ((valPMUDev & 64) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " UDP Port of PMU device {0} is not valid!", pmuDev.name)));
            }
            // 32 = 5
            if ((valPMUDev & 32) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Timeout of PMU device {0} is not valid!", pmuDev.name)));
            }
            
            return validations.ToArray();
        }

        /// <summary>
        /// Returns an error when another device shares this ID, otherwise null; Validate adds only
        /// non-null results.
        /// </summary>
        private ValidationInfo ValidatePMUDevID(PMUDev pmuDev)
        {
            if (!IsPMUDevIDUnique(pmuDev.PMUDevID))
            {
                return new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " ID {0} of PMU device {1} is not unique!"
                        , pmuDev.PMUDevID
                        , pmuDev.name));
            }
            return null;
        }

        private ValidationInfo ValidatePMUDevName(PMUDev pmuDev)
        {
            if (!IsPMUDevNameUnique(pmuDev.name))
            {
                return new ValidationInfo( eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Name of PMU device {0} is not unique!",pmuDev.name));
            }

            return null;
        }

        /// <summary>
        /// Uses the clash rule of IsIPAddrPortCombinationUnique, so both clashing devices get this
        /// message.
        /// </summary>
        private ValidationInfo ValidateIPAddrPortCombination(PMUDev pmuDev)
        {
            if (!IsIPAddrPortCombinationUnique(pmuDev.CommType, pmuDev.IPAddr, pmuDev.IPPort, pmuDev.UDPPort))
            {
                return new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " IP Address / Port of PMU device {0} is not unique",pmuDev.name));
            }

            return null;
        }

        /// <summary>
        /// Only flags 2 (name) and 4 (no measurements) of ValidatePMU produce messages; other set
        /// bits still make IsPMUValid fail.
        /// </summary>
        private ValidationInfo[] ValidatePMUGeneral(PMUDev pmuDev, PMU pmu)
        {
            List<ValidationInfo> validations = new List<ValidationInfo>();

            short valPMU = pmu.ValidatePMU();
            if ((valPMU & 2) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Name of PMU {0} is not valid! (PMU device {1})"
                                                                                                            , pmu.name
                                                                                                            , pmuDev.name)));
            }
            if ((valPMU & 4) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU,  String.Format(m_CI, " No Measurements for PMU {0} defined! (PMU device {1})"
                                                                                                            , pmu.name
                                                                                                            , pmuDev.name)));
            }
            return validations.ToArray();
        }

        /// <summary>
        /// PMU IDs are compared across all devices; the device name in the message only shows where
        /// this PMU sits.
        /// </summary>
        private ValidationInfo ValidatePMUID(PMUDev pmuDev, PMU pmu)
        {
            if (!IsPMUIDUnique(pmu.PMUID))
            {
                return new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " ID {0} of PMU {1} is not unique! (PMU device {2})"
                                                                                                        , pmu.PMUID
                                                                                                        , pmu.name
                                                                                                        , pmuDev.name));
            }

            return null;
        }

        private ValidationInfo ValidatePMUName(PMUDev pmuDev, PMU pmu)
        {
            if (!IsPMUNameUnique(pmu.name))
            {
                return new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Name of PMU {0} is not unique! (PMU device {1})"
                                                                                                        , pmu.name
                                                                                                        , pmuDev.name));
            }

            return null;
        }

        /// <summary>
        /// name holds the measurement's name when it is found, or stays empty when the ID is
        /// unknown.
        /// </summary>
        private ValidationInfo ValidateMeasurementName(PMUDev pmuDev, PMU pmu, uint measurementID)
        {
            string name;
            if (!IsMeasurementNameUnique(measurementID, out name))
            {
                return new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Measurement name {0} Id {1} with reference to PMU device {2} / PMU {3} is not unique!)"
                                                                                                        , name
                                                                                                        , measurementID
                                                                                                        , pmuDev.name
                                                                                                        , pmu.name));
            }

            return null;
        }

        /// <summary>
        /// The message shows refIndex 0 when the ID is unknown.
        /// </summary>
        private ValidationInfo ValidatePMUMeasurementRefIndexUnique(PMUDev pmuDev, PMU pmu, uint measurementID)
        {
            Int16 refIndex;
            if (!IsPMUMeasurementRefIndexUnique(measurementID, out refIndex))
            {
                return new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Measurement RefIndex {0} Id {1} with reference to PMU device {2} / PMU {3} is not unique!)"
                                                                                                        , refIndex.ToString(m_CI)
                                                                                                        , measurementID
                                                                                                        , pmuDev.name
                                                                                                        , pmu.name));
            }

            return null;
        }

        /// <summary>
        /// Maps flag 2 to a name message and flag 32 to a unit message. The measurement is found by
        /// ID, so the ref must point at an existing one.
        /// </summary>
        private ValidationInfo[] ValidatePMUMeasurementGeneral(PMUDev pmuDev, PMU pmu, uint measurementID)
        {
            List<ValidationInfo> validations = new List<ValidationInfo>();
            IConfigData pConfigData = _ProjectService.PMUConfigData;
            int index = GetMeasurementIndexByID(measurementID);
            short valMeas = pConfigData.Measurements[index].ValidateMeasurement();
            // 2 = 1
            if ((valMeas & 2) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Name of Measurement {0} Id {1} is not valid) (PMU device {2} / PMU {3})"
                                                                                                            , pConfigData.Measurements[index].Name
                                                                                                            , measurementID
                                                                                                            , pmuDev.name
                                                                                                            , pmu.name)));
            }
            if ((valMeas & 32) != 0)
            {
                validations.Add(new ValidationInfo(eValidationMsgType.ERROR, eValidationTopic.PMU, String.Format(m_CI, " Unit of Measurement {0} Id {1} is not valid. (PMU device {2} / PMU {3})"
                                                                                                            , pConfigData.Measurements[index].Name
                                                                                                            , measurementID
                                                                                                            , pmuDev.name
                                                                                                            , pmu.name)));
            }
            return validations.ToArray();
        }


        #endregion
    }
}
