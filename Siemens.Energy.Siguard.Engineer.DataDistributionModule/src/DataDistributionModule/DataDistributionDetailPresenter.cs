/*
 * Turns tree-node selections and edits from the data distribution page into changes to the
 * project's configuration data, and turns that data back into values shown on the page. Node text
 * is matched against DD_LEVEL and TreeTypes texts to pick PDC servers, PMU servers, measurement
 * channels, or ICCP and OPC entries. Most changes call a method on IConfigData and, when it
 * reports success, call View.EggPtr and then SaveChanges with the data distribution update type.
 * UpdateAfterTVSelect fills the view while donotlistentotextchange is true, so the
 * UpdateAfterTextChanged overloads ignore edits made during filling. Numbers are written and read
 * with the invariant culture in m_Ci, so IDs and values compare the same in any user locale.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using System.Windows.Forms;
using System;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;


namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    /// <summary>
    /// Define the presenter class of the Data Distribution module. It implements the <see cref="IPresenter"/> interface as any other presenter class.
    /// </summary>
    public class DataDistributionDetailPresenter : Presenter<IDataDistributionDetail>
    {
        #region Services

        /// <summary>
        /// Filled by the CompositeUI object builder through the ServiceDependency attribute on
        /// ProjectService. Several methods below read this field directly, so it must be set before
        /// any of them runs.
        /// </summary>
        IProjectService _projectService;
        /// <summary>
        /// Service with the aim to handle the project data
        /// </summary>
        [ServiceDependency]
        public IProjectService ProjectService
        {
            get { return _projectService; }
            set { _projectService = value; }
        }



        /// <summary>
        /// Injected the same way as the project service. It is used only by the two helpers that
        /// turn tree node text into an internal PDC server ID and a PMU position.
        /// </summary>
        IApplicationService _applicationService;
        /// <summary>
        /// Service providing the application helper functions
        /// </summary>
        [ServiceDependency]
        public IApplicationService ApplicationService
        {
            get { return _applicationService; }
            set { _applicationService = value; }
        }


        #endregion




        #region Presenter methods

        /// <summary>
        /// While this is true, all three UpdateAfterTextChanged overloads return false at once and
        /// leave the data alone. UpdateAfterTVSelect sets it while it writes values into the view,
        /// so change events raised during that filling are not stored back as user edits.
        /// </summary>
        public bool donotlistentotextchange { get; set; }
        /// <summary>
        /// Called when all the components of the Framework are loaded. Override this method to perform custom actions when
        /// the user control is loaded.
        /// If you add some code that raises events or updates the model, please make sure if <see cref="OnViewReady"/> is not 
        /// called several times during the user's session
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }
        /// <summary>
        /// This method is called when the current workitem of the view is terminated.
        /// </summary>
        public override void OnCloseView()
        {
            CloseView();
        }
        #endregion


        // new button, returns true if node created, otherwise false
        // ***************************************************************************
        #region manipulation based on input string
        public bool New2(string what)
        {
            // New2 handles the ICCP and OPC tree nodes, which are matched by their whole path
            // rather than by a prefix. TreeNodeHelper splits the node text into parent, full path,
            // last tag and tree type. Any error is shown through ErrorInfoHandler with its stack
            // trace and then rethrown unchanged.
            try
            {
                string parent = TreeNodeHelper.ExtractParent(what);
                string ftag = TreeNodeHelper.ExtractFullPath(what);
                IConfigData t;
                if (ftag == TreeTypes.ICCP.ToString())
                {
                    t = ProjectService.DataDistributionData;
                    // add a iccp item to data distribution
                    if (t.iccp_helper.NewICCP(t))
                    {
                        View.EggPtr();
                        t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                        return true;
                    }
                    return true;
                }
                if (ftag == TreeTypes.OPC.ToString())
                {
                    // opc server does not have tag but treetype
                    // add a opc server data to data distribution
                    t = ProjectService.DataDistributionData;
                    t.opc_helper.UpdateOPCServerData(t, null, null);
                }

                string tag = TreeNodeHelper.ExtractLastTag(what, false);
                TreeTypes type = TreeNodeHelper.ExtractTreeType(what);

                return false;
            }
            catch (Exception e)
            {
                ErrorInfoHandler.Show(e.Message + e.StackTrace, " New2 ");
                throw;
            }
        }
        public bool New(string what)
        {
            // Leading and trailing blanks are removed first, because every prefix test below
            // requires the level text at index 0.
            what = what.Trim();
            // PDC and PMU servers are created in ApplicationConfigData, while New2 adds ICCP data
            // to DataDistributionData.
            IConfigData t = ProjectService.ApplicationConfigData;
            // Top-level transport text creates a new PDC server only when the node text also ends
            // with the NAMEPLATE text.
            if (what.IndexOf(DD_LEVEL.SIGUARD_ENGINEE_TRANSPORT_DD.ToString()) == 0)
            {
                // does the string contain DD_LEVEL.SIGUARD_ENGINEE_TRANSPORT_DD
                int ss = what.IndexOf(TreeTypes.ICCPTag.ToString());
                int end = what.Length;
                int l = TreeTypes.ICCPTag.ToString().Length;
                // IndexOf finds the first occurrence, so this holds only when that occurrence sits
                // at the very end. For example, a 30-character string with a 9-character marker
                // needs the match to start at 21. If the marker also appears earlier, IndexOf
                // returns that earlier index and no server is created.
                if (what.IndexOf(TreeTypes.NAMEPLATE.ToString()) == (end - TreeTypes.NAMEPLATE.ToString().Length))
                {
                    if (t.NewPDCServer())
                    {
                        // The view call comes before SaveChanges. Every save in this class keeps
                        // that order, except UpdateName4ALL and the root deletions in Delete2.
                        View.EggPtr();
                        t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                        return true;
                    }
                }
            }
            else if ((what.IndexOf(DD_LEVEL.PMUServer.ToString()) == 0) || what.IndexOf(DD_LEVEL.NAMEPLATE.ToString()) == 0)
            {
                // does the string contain DD_LEVEL.PMUServer
                // - at the first place of the string
                what = what.Substring(
                    DD_LEVEL.PMUServer.ToString().Length, what.Length - DD_LEVEL.PMUServer.ToString().Length -
                                                          1);
                // The Substring above drops the leading level text and the final character before
                // the ID is read. For example, a 9-character prefix in a 20-character string keeps
                // Substring(9, 10), which is characters 9 to 18. Text that is exactly the prefix
                // gives a length argument of -1, and Substring then throws.
                int internalPDCServerID = ExtractinternalPDCServerID(what);
                if (t.NewPMUServer(internalPDCServerID))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
            }
            return false;
        }
        #endregion

        // Duplicate button, returns true if node created, otherwise false
        // ***************************************************************************
        #region manipulation based on input string
        public bool Duplicate2(string what)
        {
            // Duplicate2 uses the same TreeNodeHelper split as New2. Each branch copies through
            // the ICCP helper and saves only when the helper reports a copy.
            string parent = TreeNodeHelper.ExtractParent(what);
            string ftag = TreeNodeHelper.ExtractFullPath(what);
            string tag_0 = TreeNodeHelper.ExtractLastTag(what, false);
            string tag_1 = TreeNodeHelper.ExtractLastTag(what, true);
            TreeTypes type = TreeNodeHelper.ExtractTreeType(what);

            // An ICCP server node sits directly under the ICCP root, so its parent text equals the
            // root text, and tag_0 is passed as the server key.
            if (parent == TreeTypes.ICCP.ToString())
            {
                // duplicate an iccp server data to my compnents (configuration.data)
                IConfigData t = ProjectService.ApplicationConfigData;
                if (t.iccp_helper.DuplicateICCPServer(t, tag_0))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
                return false;
            }
            // Object and event nodes are found when the parent contains the type name, not when it
            // equals it, so deeper paths under those nodes match too. The object test runs first,
            // so a parent containing both names is treated as an object.
            if (parent.IndexOf(TreeTypes.ICCPObject.ToString()) >= 0)
            {
                // duplicate an iccp object data to my compnents (configuration.data)
                IConfigData t = ProjectService.ApplicationConfigData;

                // The last argument is the full path with the parent text removed and every
                // backslash dropped. For example, full path P\ICCPObject\N7 under parent
                // P\ICCPObject becomes N7.
                if (
                    t.iccp_helper.DuplicateICCPServerObject(t, tag_1, tag_0, ftag.Replace(parent, "").Replace("\\", "")))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
                return false;
            }
            if (parent.IndexOf(TreeTypes.ICCPEvent.ToString()) >= 0)
            {
                // duplicate an iccp object data to my compnents (configuration.data)
                IConfigData t = ProjectService.ApplicationConfigData;

                // Events are copied by tag_1 and the stripped path only; tag_0 is not passed here.
                if (t.iccp_helper.DuplicateICCPServerEventObject(t, tag_1, ftag.Replace(parent, "").Replace("\\", "")))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Both the NAMEPLATE and the transport prefixes copy a whole PDC server, whose ID is read
        /// from the full trimmed text. Only the PMU branch cuts the prefix and last character
        /// before reading the server ID and the PMU position.
        /// </summary>
        public bool Duplicate(string what)
        {
            what = what.Trim();
            IConfigData t = ProjectService.ApplicationConfigData;
            if (what.IndexOf(DD_LEVEL.NAMEPLATE.ToString()) == 0 || what.IndexOf(DD_LEVEL.SIGUARD_ENGINEE_TRANSPORT_DD.ToString()) == 0)
            {
                // does the string contain DD_LEVEL.NAMEPLATE or DD_LEVEL.SIGUARD_ENGINEE_TRANSPORT_DD
                // - at the first or second place of the string
                int internalPDCServerID = ExtractinternalPDCServerID(what);
                if (t.DuplicatePDCServer(internalPDCServerID))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
            }
            else if (what.IndexOf(DD_LEVEL.PMUServer.ToString()) == 0)
            {
                // does the string contain DD_LEVEL.PMUServer
                // - at the first place of the string
                what = what.Substring(
                    DD_LEVEL.PMUServer.ToString().Length, what.Length - DD_LEVEL.PMUServer.ToString().Length -
                                                          1);
                int internalPDCServerID = ExtractinternalPDCServerID(what);
                // ExtractIndex4PMUServer gives the PMU's position inside its server.
                // DuplicatePMUServer takes that position together with the server ID.
                int index_pmu = ExtractIndex4PMUServer(what);
                if (t.DuplicatePMUServer(internalPDCServerID, index_pmu))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
            }
            return false;
        }
        #endregion

        // Delete button, returns true if node created, otherwise false
        // ***************************************************************************
        #region manipulation based on input string
        public bool Delete2(string what)
        {
            // The checks run from the ICCP and OPC roots, compared by whole path, down to servers,
            // objects and events, compared by parent. The first match decides, and later checks
            // are not tried.
            string parent = TreeNodeHelper.ExtractParent(what);
            string ftag = TreeNodeHelper.ExtractFullPath(what);
            string tag_0 = TreeNodeHelper.ExtractLastTag(what, false);
            string tag_1 = TreeNodeHelper.ExtractLastTag(what, true);
            TreeTypes type = TreeNodeHelper.ExtractTreeType(what);

            if (ftag == TreeTypes.ICCP.ToString())
            {
                // delete an iccp server data to my compnents (configuration.data)
                IConfigData t = ProjectService.ApplicationConfigData;
                // No result of this call is tested. SaveChanges is called without an update type
                // and without the view call used for the other deletions.
                t.iccp_helper.DeleteICCPServer(t);
                t.SaveChanges();
                return true;
            }
            if (ftag == TreeTypes.OPC.ToString())
            {
                // delete the opc server data of my compnents (configuration.data)
                IConfigData t = ProjectService.ApplicationConfigData;
                t.opc_helper.DeleteOPC(t);
                t.SaveChanges();
                return true;
            }
            if (parent == TreeTypes.ICCP.ToString())
            {
                // delete an iccp server data to my components (configuration.data)
                IConfigData t = ProjectService.ApplicationConfigData;
                // This overload receives tag_0, and its boolean result decides whether the view
                // call and save happen.
                if (t.iccp_helper.DeleteICCPServer(t, tag_0))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
                return false;
            }
            if (parent.IndexOf(TreeTypes.ICCPObject.ToString()) >= 0)
            {
                // delete an iccp object data to my compnents (configuration.data)
                IConfigData t = ProjectService.ApplicationConfigData;

                if (
                    t.iccp_helper.DeleteICCPServerObject(t, tag_1, tag_0, ftag.Replace(parent, "").Replace("\\", "")))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
                return false;
            }
            if (parent.IndexOf(TreeTypes.ICCPEvent.ToString()) >= 0)
            {
                // delete an iccp object data to my compnents (configuration.data)
                IConfigData t = ProjectService.ApplicationConfigData;

                // Events are removed by tag_1 and the stripped path, with IK_None, NoElem and null
                // passed for the remaining arguments.
                if (t.iccp_helper.DeleteSIGUARDEvents_4_2ndPage(t, tag_1, ftag.Replace(parent, "").Replace("\\", ""), PDP_CONFIG.tIncidenceKey.IK_None, PDP_CONFIG.tElementType.NoElem, null))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
                return false;
            }
            return false;
        }


        public bool Delete(string what)
        {
            what = what.Trim();

            IConfigData t = ProjectService.ApplicationConfigData;
            // Both the NAMEPLATE and the transport prefixes remove a whole PDC server, whose ID is
            // read from the full trimmed text. The PMU branch below cuts the prefix first and also
            // reads the PMU position.
            if (what.IndexOf(DD_LEVEL.NAMEPLATE.ToString()) == 0 || what.IndexOf(DD_LEVEL.SIGUARD_ENGINEE_TRANSPORT_DD.ToString()) == 0)
            {
                // does the string contain DD_LEVEL.NAMEPLATE or DD_LEVEL.SIGUARD_ENGINEE_TRANSPORT_DD
                // - at the first or second place of the string
                int internalPDCServerID = ExtractinternalPDCServerID(what);
                if (t.DeletePDCServer(internalPDCServerID))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
            }
            else if (what.IndexOf(DD_LEVEL.PMUServer.ToString()) == 0)
            {
                // does the string contain DD_LEVEL.PMUServer
                // - at the first place of the string
                what = what.Substring(
                    DD_LEVEL.PMUServer.ToString().Length, what.Length - DD_LEVEL.PMUServer.ToString().Length -
                                                          1);
                int internalPDCServerID = ExtractinternalPDCServerID(what);
                int index_pmu = ExtractIndex4PMUServer(what);
                if (t.DeletePMUServer(internalPDCServerID, index_pmu))
                {
                    View.EggPtr();
                    t.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region helper
        /// <summary>
        /// Both helpers pass the text straight to ApplicationService. Callers send the whole
        /// trimmed node text (UpdateAfterTVSelect, and the PDC branches of Duplicate and Delete).
        /// The PMU branches of New, Duplicate and Delete send the text with its prefix and last
        /// character cut off.
        /// </summary>
        private int ExtractinternalPDCServerID(string s)
        {

            return ApplicationService.ExtractinternalPDCServerID(s);
        }
        private int ExtractIndex4PMUServer(string s)
        {
            return ApplicationService.ExtractIndex4PMUServer(s);
        }
        #endregion


        /// <summary>
        /// Looks up an ID among measurements first and then among calculations, and returns the
        /// name of the first match. An ID found in neither gives an empty string. Only positions 0
        /// through NoMeasurements, or 0 through NoCalculations, are examined. For example, ID 12
        /// held only by a calculation named X returns X; if a measurement also had ID 12, its name
        /// would win.
        /// </summary>
        public string GetNameOfMeasurement(long measurementid)
        {
            IConfigData iconfigData = _projectService.ApplicationConfigData;
            int i1 = -1;
            try
            {
                i1 = -1;
                foreach (Measurement m in iconfigData.Measurements)
                {
                    i1++;
                    if (i1 > iconfigData.NoMeasurements)
                        break;
                    if (m.ID == measurementid)
                        return m.Name;
                }
                i1 = -1;
                foreach (Calculation c in iconfigData.Calculations)
                {
                    i1++;
                    if (i1 > iconfigData.NoCalculations)
                        break;
                    if (c.ID == measurementid)
                        return c.Name;
                }
                return string.Empty;

            }
            catch (Exception e)
            {
                ErrorInfoHandler.Show(e.Message.ToString() + e.StackTrace.ToString(), "GetNameOfMeasurement");
                throw;
            }
        }
        /// <summary>
        /// Finds the PDC server whose ID, written with the invariant culture, equals the given
        /// text. It then calls NewMC with that ID and the PMU position converted to a number, and
        /// returns NewMC's result as is. If no server matches, the result is -1. A non-numeric PMU
        /// position makes Convert.ToInt32 throw FormatException, and a null one converts to 0.
        /// </summary>
        public int CreateNewMC(string InternalPDCServerID, string PMUinarray)
        {
            IConfigData iconfigData = _projectService.ApplicationConfigData;
            int i1 = -1;
            foreach (PDCServer pdcserver in iconfigData.PDCServers)
            {
                i1++;
                if (i1 > iconfigData.NoPDCServers)
                    break;
                if (pdcserver.internalPDCServerID.ToString(m_Ci) != InternalPDCServerID)
                    continue;
                return iconfigData.NewMC(Convert.ToInt32(pdcserver.internalPDCServerID, m_Ci),
                    Convert.ToInt32(PMUinarray, m_Ci));
            }
            return -1;
        }
        /// <summary>
        /// Writes one edited channel (measurement channel) field back to the project. The channel
        /// is found by internal PDC server ID, PMU position and channel index mcid. The method
        /// returns false only when listening is off, the server is not found, the PMU position does
        /// not parse, or the MC_VSB value is neither empty nor a number. Otherwise it returns true,
        /// even if nothing was saved. Substitute values are read in the invariant culture in which
        /// the page shows them, and empty text takes the substitute out of use.
        /// </summary>
        public bool UpdateAfterTextChanged(DDTypeOfInfo etype, string internalPDCServerID, string PMUinarray, string value, int mcid)
        {
            if (this.donotlistentotextchange == true)
                return false;
            IConfigData iconfigData = _projectService.ApplicationConfigData;
            int i1 = -1;
            int i2 = -1;
            bool ok = false;
            int i3 = -1;
            // i1 ends as the position of the first matching server and indexes PDCServers below.
            // i3 counts the same positions and limits the search to 0 through NoPDCServers.
            foreach (PDCServer pdcserver in iconfigData.PDCServers)
            {
                i1++;
                i3++;
                if (i3 > iconfigData.NoPDCServers)
                    break;
                if (pdcserver.internalPDCServerID.ToString(m_Ci) != internalPDCServerID)
                    continue;
                ok = true;
                break;
            }

            if (ok == false)
                return false;

            // An empty PMU position is allowed and leaves i2 at -1. A non-numeric one ends the
            // method with false before anything is changed.
            if (string.IsNullOrEmpty(PMUinarray) == false)
            {
                if (int.TryParse(PMUinarray, out i2) == false)
                    return false;
            }

            bool changed = false;
            switch (etype)
            {
                case DDTypeOfInfo.MC_CHANNELNAME:
                    {
                        if (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ChannelName != value)
                        {
                            iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ChannelName = value;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.MC_CIT:
                    {
                        if (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].channelType.ToString() == value)
                            break;
                        // The current type's name is compared first, so selecting the same type
                        // again saves nothing. Enum.Parse accepts only a ChannelType member name
                        // or number and throws ArgumentException for any other text.
                        ChannelType c = (ChannelType)System.Enum.Parse(typeof(ChannelType), value);
                        changed = true;
                        iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].channelType = c;
                        break;
                    }
                case DDTypeOfInfo.MC_VSA:
                    {
                        double d = 0;
                        // The value is applied only if it is empty or parses as a double. Text that
                        // does not parse changes nothing, and the method still returns true.
                        if (string.IsNullOrEmpty(value) == true || double.TryParse(value, System.Globalization.NumberStyles.Float, m_Ci, out d) == true)
                        {
                            // Empty text with the flag on turns the flag off and keeps the stored
                            // angle. Non-empty text writes the angle when it differs or when the
                            // flag is off. For example, a stored 0 with the flag off and the text
                            // 0 still writes 0 and turns the flag on.
                            if (string.IsNullOrEmpty(value) == true && iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstAngleIsUsed == true)
                            {
                                iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstAngleIsUsed = false;
                                changed = true;
                            }
                            else if (string.IsNullOrEmpty(value) == false && (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstAngle != d || (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstAngleIsUsed == false && value != "")))
                            {
                                iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstAngle = d;
                                changed = true;
                                iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstAngleIsUsed = !string.IsNullOrEmpty(value);
                            }
                        }
                        break;
                    }
                case DDTypeOfInfo.MC_VSB:
                    {
                        double d = 0;
                        if (string.IsNullOrEmpty(value) == false && double.TryParse(value, System.Globalization.NumberStyles.Float, m_Ci, out d) == false)
                            return false;

                        // Magnitude and Angle channels keep this substitute in ValueSubstMagn, and
                        // all other types keep it in ValueSubst. Setting one clears the other's
                        // flag, so after a set at most one of ValueSubstMagnIsUsed and
                        // ValueSubstIsUsed is true.
                        switch (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].channelType)
                        {
                            case ChannelType.Magnitude:
                            case ChannelType.Angle:
                                {
                                    if (string.IsNullOrEmpty(value) == true && iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstMagnIsUsed == true)
                                    {
                                        iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstMagnIsUsed = false;
                                        changed = true;
                                    }
                                    else if (string.IsNullOrEmpty(value) == false && (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstMagn != d || (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstMagnIsUsed == false && value != "")))
                                    {
                                        changed = true;
                                        iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstMagn = d;
                                        iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstMagnIsUsed = !string.IsNullOrEmpty(value);
                                        iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstIsUsed = false;
                                    }
                                    break;
                                }
                            default:
                                {
                                    if (string.IsNullOrEmpty(value) == true && iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstIsUsed == true)
                                    {
                                        iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstIsUsed = false;
                                        changed = true;
                                    }
                                    else if (string.IsNullOrEmpty(value) == false && (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubst != d || (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstIsUsed == false && value != "")))
                                    {
                                        changed = true;
                                        iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubst = d;
                                        iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstIsUsed = !string.IsNullOrEmpty(value);
                                        iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].ValueSubstMagnIsUsed = false;
                                    }
                                    break;
                                }
                        }

                        break;
                    }
            }

            // Nothing is saved when every compared value was already equal, so writing back the
            // text that is already shown causes no save.
            if (changed == true)
            {
                View.EggPtr();
                iconfigData.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
            }
            return true;
        }

        /// <summary>
        /// Writes one edited PDC server or PMU field back, finding the server and PMU position as
        /// the channel overload does. Text equal to the stored value, with numbers written in the
        /// invariant culture, changes nothing. Number fields that fail to parse either end with
        /// false (remote port, the IDs, nominal frequency) or are skipped with true (local port,
        /// repetition rate).
        /// </summary>
        public bool UpdateAfterTextChanged(DDTypeOfInfo etype, string internalPDCServerID, string PMUinarray, string value)
        {
            if (this.donotlistentotextchange == true)
                return false;
            IConfigData iconfigData = _projectService.ApplicationConfigData;
            int i1 = -1;
            int i2 = -1;
            bool ok = false;
            int i3 = -1;
            foreach (PDCServer pdcserver in iconfigData.PDCServers)
            {
                i1++;
                i3++;
                if (i3 > iconfigData.NoPDCServers)
                    break;
                if (pdcserver.internalPDCServerID.ToString(m_Ci) != internalPDCServerID)
                    continue;
                ok = true;
                break;
            }

            if (ok == false)
                return false;

            // PDC-level cases below do not index PMUServers, so they work with an empty PMU
            // position. The PMU cases use i2.
            if (string.IsNullOrEmpty(PMUinarray) == false)
            {
                if (int.TryParse(PMUinarray, out i2) == false)
                    return false;
            }


            bool changed = false;
            switch (etype)
            {
                case DDTypeOfInfo.PDC_COMMTYPE:
                    {
                        if (iconfigData.PDCServers[i1].CommType != value)
                        {
                            iconfigData.PDCServers[i1].CommType = value;
                            changed = true;
                            // A server switched to the Protocol_Iec61850_6 communication type gets
                            // remote port 0 in the same save as the type change.
                            if (iconfigData.PDCServers[i1].CommType == PMUDev.eCommTypes.Protocol_Iec61850_6.ToString())
                            {
                                iconfigData.PDCServers[i1].remotePort = 0;
                            }
                        }
                        break;
                    }
                case DDTypeOfInfo.PDC_IP:
                    {
                        // PDC_IP edits are kept in the server's name field.
                        if (iconfigData.PDCServers[i1].name != value)
                        {
                            iconfigData.PDCServers[i1].name = value;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.LOCALADDR:
                    {
                        // Only text that IPAddress.TryParse accepts replaces the stored local
                        // address. The comparison uses the address's own ToString form, not the
                        // invariant culture.
                        if (iconfigData.PDCServers[i1].localAddr.ToString() != value)
                        {
                            System.Net.IPAddress i = System.Net.IPAddress.None;
                            if (System.Net.IPAddress.TryParse(value, out i) == true)
                                iconfigData.PDCServers[i1].localAddr = i;

                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.LOCALPORT:
                    {
                        // The value is parsed into a local first, and only a successful parse
                        // sets the port and marks the entry changed. For example, "4712" sets the
                        // port and saves, while "abc" keeps the old port without a save.
                        ushort port = 0;
                        if (iconfigData.PDCServers[i1].localPort.ToString(m_Ci) != value && ushort.TryParse(value, out port))
                        {
                            iconfigData.PDCServers[i1].localPort = port;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.REMOTEPORT:
                    {
                        if (iconfigData.PDCServers[i1].remotePort.ToString(m_Ci) != value)
                        {
                            // Text that is not a valid port (0 to 65535) ends the method with
                            // false and keeps the old port.
                            ushort port = 0;
                            if (ushort.TryParse(value, out port) == false)
                                return false;
                            iconfigData.PDCServers[i1].remotePort = port;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.DDID:
                    {
                        if (iconfigData.PDCServers[i1].PDCServerID.ToString(m_Ci) != value)
                        {
                            // The ID must parse as an unsigned 32-bit number. Otherwise the method
                            // returns false and keeps the old ID.
                            uint id = 0;
                            if (uint.TryParse(value, out id) == false)
                                return false;
                            iconfigData.PDCServers[i1].PDCServerID = id;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.PSN:
                    {
                        if (iconfigData.PDCServers[i1].PDCServerName != value)
                        {
                            iconfigData.PDCServers[i1].PDCServerName = value;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.PMU_ID:
                    {
                        // PMU fields index PMUServers with i2, the position parsed above. As for
                        // the server ID, text that is not an unsigned 32-bit number returns false.
                        if (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerID.ToString(m_Ci) != value)
                        {
                            uint id = 0;
                            if (uint.TryParse(value, out id) == false)
                                return false;
                            iconfigData.PDCServers[i1].PMUServers[i2].PMUServerID = id;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.REMOTEADDR:
                    {
                        // As for the local address, only text that parses as an IP address
                        // replaces the stored remote address.
                        if (iconfigData.PDCServers[i1].remoteAddr.ToString() != value)
                        {
                            System.Net.IPAddress i = System.Net.IPAddress.None;
                            if (System.Net.IPAddress.TryParse(value, out i) == true)
                                iconfigData.PDCServers[i1].remoteAddr = i;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.REP_RATE:
                    {
                        // The same rule applies as for the local port, with a 16-bit signed rate.
                        short rate = 0;
                        if (iconfigData.PDCServers[i1].RepRate.ToString(m_Ci) != value && short.TryParse(value, out rate))
                        {
                            iconfigData.PDCServers[i1].RepRate = rate;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.PMU_SN:
                    {
                        if (iconfigData.PDCServers[i1].PMUServers[i2].stationName != value)
                        {
                            iconfigData.PDCServers[i1].PMUServers[i2].stationName = value;
                            changed = true;
                        }
                        break;
                    }
                case DDTypeOfInfo.PMU_FN:
                    {
                        // The nominal frequency is stored as an unsigned whole number. Text such
                        // as 50.0 or -50 fails uint.TryParse, and the method returns false.
                        if (iconfigData.PDCServers[i1].PMUServers[i2].fnom.ToString(m_Ci).ToString() != value)
                        {
                            uint ui = 0;
                            if (uint.TryParse(value, out ui) == false)
                                return false;
                            iconfigData.PDCServers[i1].PMUServers[i2].fnom = ui;
                            changed = true;
                        }
                        break;
                    }
            }

            // Any return false above leaves before this point, so a rejected edit is never saved.
            if (changed == true)
            {
                View.EggPtr();
                iconfigData.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
            }

            return true;
        }

        /// <summary>
        /// Links a measurement channel to a measurement, calculation or application result by ID
        /// when etype is MC_NEW. The server search runs over every position without stopping, so if
        /// two servers share the ID text, the later one is used. The channel's type comes from
        /// GetChannelType, its Type text is set to that type's name, and the PMU's channels are
        /// re-sorted before saving.
        /// </summary>
        public bool UpdateAfterTextChanged(DDTypeOfInfo etype, long MeasurementId, string internalPDCServerID, string PMUinarray, int mcid)
        {
            if (this.donotlistentotextchange == true)
                return false;
            IConfigData iconfigData = _projectService.ApplicationConfigData;
            int i1 = -1;
            int i2 = -1;
            int i11 = -1;
            int i3 = -1;
            foreach (PDCServer pdcserver in iconfigData.PDCServers)
            {
                i11++;
                i3++;
                if (i3 > iconfigData.NoPDCServers)
                    break;
                if (pdcserver.internalPDCServerID.ToString(m_Ci) != internalPDCServerID)
                    continue;
                i1 = i11;
            }

            if (i1 < 0)
                return false;

            // Convert.ToInt32 throws FormatException on non-numeric text and gives 0 for null, so
            // only a negative number reaches the check below.
            i2 = Convert.ToInt32(PMUinarray, m_Ci);
            if (i2 < 0)
                return false;

            switch (etype)
            {
                case DDTypeOfInfo.MC_NEW:
                    {
                        // Nothing happens when the channel already refers to this ID. The long ID
                        // is cast to uint both to compare and to store; in the default unchecked
                        // context, values beyond uint range keep only their low 32 bits.
                        if (iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].refID != (uint)MeasurementId)
                        {
                            View.EggPtr();
                            iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].refID = (uint)MeasurementId;
                            iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].channelType = GetChannelType(MeasurementId);
                            iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].Type = iconfigData.PDCServers[i1].PMUServers[i2].PMUServerMCs[mcid].channelType.ToString();
                            iconfigData.SortChannels(iconfigData.PDCServers[i1].PMUServers[i2]);
                            iconfigData.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                        }
                        break;
                    }
            }
            return false;
        }
        /// <summary>
        /// Maps an ID to Analog, Phasor or Digital. Measurements are searched first and keep their
        /// own type when it is one of those three. Calculations map DERIVED_COMPLEX to Phasor,
        /// DERIVED_REAL to Analog, and every other type to Digital. An ID found nowhere also gives
        /// Digital. For example, calculation 40 of type DERIVED_REAL gives Analog, unless a
        /// measurement also has ID 40.
        /// </summary>
        public static Measurement.MTypes GetChannelGroup(long measurementid, IConfigData iconfigData)
        {
            int i1 = -1;
            i1 = -1;

            foreach (Measurement m in iconfigData.Measurements)
            {
                i1++;
                if (i1 > iconfigData.NoMeasurements)
                    break;
                if (m.ID == measurementid)
                {
                    switch (m.Type)
                    {
                        case Measurement.MTypes.Analog:
                        case Measurement.MTypes.Phasor:
                        case Measurement.MTypes.Digital:
                            return m.Type;
                        default:
                            return Measurement.MTypes.Digital;
                    }
                }
            }
            i1 = -1;
            foreach (Calculation c in iconfigData.Calculations)
            {
                i1++;
                if (i1 > iconfigData.NoCalculations)
                    break;
                if (c.ID == measurementid)
                {
                    switch (c.Type)
                    {
                        case Calculation.CTypes.DERIVED_COMPLEX:
                            return Measurement.MTypes.Phasor;
                        case Calculation.CTypes.DERIVED_REAL:
                            return Measurement.MTypes.Analog;
                        case Calculation.CTypes.SPC:
                            return Measurement.MTypes.Digital;
                        default:
                            return Measurement.MTypes.Digital;
                    }
                }
            }
            return Measurement.MTypes.Digital;
        }
        /// <summary>
        /// Derives a channel type from an ID in three passes: measurements, then calculations, then
        /// application results. A digital measurement is DigitalStatus before its unit is looked
        /// at. Other measurements map by unit: DFREQ to Df_dt, FREQ to Frequency, ANGLE to Angle,
        /// VOLT to Magnitude. A match whose type or unit maps to none of these ends its loop, and
        /// the same ID is searched in the next collection. Any application result match gives
        /// UserDefinedMagnitudeDerived, and an ID found nowhere gives Undefined.
        /// </summary>
        public static ChannelType GetChannelType(long measurementid, IConfigData iconfigData)
        {
            int i1 = -1;
            try
            {
                i1 = -1;

                foreach (Measurement m in iconfigData.Measurements)
                {
                    i1++;
                    if (i1 > iconfigData.NoMeasurements)
                        break;
                    if (m.ID == measurementid)
                    {
                        if (m.Type == Measurement.MTypes.Digital)
                        {
                            return ChannelType.DigitalStatus;
                        }
                        if (m.RefUnitTypeId == UnitTypes.eUNITTYPE_DFREQ)
                            return ChannelType.Df_dt;
                        if (m.RefUnitTypeId == UnitTypes.eUNITTYPE_FREQ)
                            return ChannelType.Frequency;
                        if (m.RefUnitTypeId == UnitTypes.eUNITTYPE_ANGLE)
                            return ChannelType.Angle;
                        if (m.RefUnitTypeId == UnitTypes.eUNITTYPE_VOLT)
                            return ChannelType.Magnitude;
                        // A measurement with another unit stops the measurement search here. The
                        // ID is still looked for among calculations and application results.
                        break;
                    }
                }
                i1 = -1;
                foreach (Calculation c in iconfigData.Calculations)
                {
                    i1++;
                    if (i1 > iconfigData.NoCalculations)
                        break;
                    if (c.ID == measurementid)
                    {
                        switch (c.Type)
                        {
                            case Calculation.CTypes.DERIVED_COMPLEX:
                                return ChannelType.AngleDerived;
                            case Calculation.CTypes.DERIVED_REAL:
                                return ChannelType.MagnitudeDerived;
                            case Calculation.CTypes.SPC:
                                return ChannelType.DigitalStatus;
                        }
                        break;
                    }
                }

                i1 = -1;
                foreach (ApplicationResult ar in iconfigData.ApplicationResults)
                {
                    i1++;
                    if (i1 > iconfigData.NoApplicationResults)
                        break;
                    if (ar.ID == measurementid)
                        return ChannelType.UserDefinedMagnitudeDerived;
                }
                return ChannelType.Undefined;

            }
            catch (Exception e)
            {
                ErrorInfoHandler.Show(e.Message + e.StackTrace, "GetChannelType");
                throw e;
            }
        }

        /// <summary>
        /// Instance form that reads the current ApplicationConfigData; the MC_NEW edit uses it to
        /// type a newly linked channel.
        /// </summary>
        public ChannelType GetChannelType(long measurementid)
        {
            IConfigData iconfigData = _projectService.ApplicationConfigData;
           return DataDistributionDetailPresenter.GetChannelType(measurementid,iconfigData);
        }
        /// <summary>
        /// Fills the view for the selected tree node. Top-level transport text shows the initial
        /// page and the name shared by all PDC servers. NAMEPLATE text shows the server's fields
        /// and then calls ShowInitPDC. PMUServer text shows the server's fields, clears the PMU
        /// area, and lists the PMU and each of its channels. An unknown server ID returns false,
        /// and text with none of these prefixes only calls ShowInit(false) and returns true.
        /// </summary>
        public bool UpdateAfterTVSelect(string what)
        {
            // Set first, so every write into the view below is ignored by the
            // UpdateAfterTextChanged overloads. Each return statement in this method resets it to
            // false first.
            this.donotlistentotextchange = true;
            what = what.Trim();
            int internalPDCServerID = -1;
            int i1 = -1;
            // extract internalpdcserverid and pmu index from treeviewnode string
            PDCServer pdcserver = null;
            IConfigData iconfigData = _projectService.ApplicationConfigData;

            // check if string contains DD_LEVEL.SIGUARD_ENGINEE_TRANSPORT_DD - value (thats the highest level)
            this.View.ShowInit(false);

            if (what.IndexOf(DD_LEVEL.SIGUARD_ENGINEE_TRANSPORT_DD.ToString()) == 0)
            {
                // show init values
                this.View.ShowInit(true);
                this.View.ShowName4ALL(iconfigData.PDCServers_name);
                this.donotlistentotextchange = false;
                return true;
            }
            else if (what.IndexOf(DD_LEVEL.NAMEPLATE.ToString()) == 0 || what.IndexOf(DD_LEVEL.PMUServer.ToString()) == 0)
            {
                internalPDCServerID = ExtractinternalPDCServerID(what);
                int i2 = -1;
                foreach (PDCServer p in iconfigData.PDCServers)
                {
                    i2++;
                    if (i2 > iconfigData.NoPDCServers)
                        break;
                    // Both sides are written with the invariant culture, so the ID comparison is
                    // text against text.
                    if (p.internalPDCServerID.ToString(m_Ci) == internalPDCServerID.ToString(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        pdcserver = p;
                        break;
                    }
                }
                if (pdcserver == null)
                {
                    this.donotlistentotextchange = false;
                    return false;
                }

                // Null addresses and a null communication type are shown as empty text instead of
                // throwing.
                string fIP = pdcserver.localAddr == null ? string.Empty : pdcserver.localAddr.ToString();
                string localPort = pdcserver.localPort.ToString(m_Ci);
                string fRemotePort = pdcserver.remotePort.ToString(m_Ci);
                string fPDCServerName = pdcserver.name;
                string PDCServerName = pdcserver.PDCServerName;
                string PDCId = pdcserver.PDCServerID.ToString(m_Ci);
                string RemoteAddr = pdcserver.remoteAddr == null ? string.Empty : pdcserver.remoteAddr.ToString();
                string CommType = pdcserver.CommType==null?string.Empty: pdcserver.CommType.ToString();
                string RepRate = pdcserver.RepRate.ToString(m_Ci);
                string fInternalPDCServerID = pdcserver.internalPDCServerID.ToString(m_Ci);
                View.ShowPDC(fIP, localPort, fRemotePort, fPDCServerName, PDCServerName, PDCId, RemoteAddr, CommType, RepRate, fInternalPDCServerID.ToString());
            }

            if (what.IndexOf(DD_LEVEL.NAMEPLATE.ToString()) == 0)
            {
                // show init values
                View.ShowInitPDC();
                this.donotlistentotextchange = false;
                return true;
            }

            // extract PMU index
            // check if string contains DD_LEVEL.PMUServer - value
            if (what.IndexOf(DD_LEVEL.PMUServer.ToString()) == 0)
            {
                try
                {
                    // extract PMU index
                    i1 = -1;
                    internalPDCServerID = ExtractinternalPDCServerID(what);
                    // The PMU position is read from the whole node text, before the prefix is cut
                    // off below.
                    int index_pmu = ExtractIndex4PMUServer(what);
                    what = what.Substring(
                        DD_LEVEL.PMUServer.ToString().Length, what.Length - DD_LEVEL.PMUServer.ToString().Length -
                                                              1);

                    // clear output data (PMU)
                    View.ShowInitPMU();

                    // Show PMU data
                    View.ShowPMU(pdcserver.PMUServers[index_pmu].stationName, pdcserver.PMUServers[index_pmu].PMUServerID, index_pmu, pdcserver.PMUServers[index_pmu].fnom);
                    i1 = -1;
                    // i1 counts channel rows from 0 and is passed to the view as the row index.
                    // Channels after position NoMeasurementChannels are not shown.
                    foreach (PMUServerMC mc in pdcserver.PMUServers[index_pmu].PMUServerMCs)
                    {
                        i1++;
                        if (i1 > pdcserver.PMUServers[index_pmu].NoMeasurementChannels)
                            break;

                        string fChannelName = mc.ChannelName;
                        string fType = null;
                        string fValueSubst = null;
                        string fValueSubstAngle = null;
                        string fName = null;
                        // Only a positive refID is looked up, so a channel with refID 0 is shown
                        // with a null name.
                        if (mc.refID > 0)
                            fName = this.GetNameOfMeasurement(mc.refID);
                        try
                        {
                            // Each type chooses the label shown and which substitute values apply,
                            // and a substitute whose flag is off is shown as empty text. Derived
                            // types show ValueSubst. Angle and Magnitude show both ValueSubstMagn
                            // and ValueSubstAngle. Df_dt, Frequency and DigitalStatus show
                            // ValueSubst with the labels Hz/s, Hz and Binary. Undefined and other
                            // types are shown with null type and substitute texts.
                            switch (mc.channelType)
                            {
                                case ChannelType.AngleDerived:
                                case ChannelType.AnalogDerived:
                                case ChannelType.MagnitudeDerived:
                                    {
                                        fType = mc.channelType.ToString();
                                        if (mc.ValueSubstIsUsed == true)
                                            fValueSubst = mc.ValueSubst.ToString(m_Ci);
                                        else
                                            fValueSubst = "";
                                        View.ShowInformation4ThisMeasurementUsingNames(fChannelName,
                                             fType, fValueSubst, fValueSubstAngle, fName, i1, mc.refID);
                                        break;
                                    }
                                case ChannelType.Angle:
                                case ChannelType.Magnitude:
                                    {
                                        fType = mc.channelType.ToString();
                                        if (mc.ValueSubstMagnIsUsed == true)
                                            fValueSubst = mc.ValueSubstMagn.ToString(m_Ci);
                                        else
                                            fValueSubst = "";
                                        if (mc.ValueSubstAngleIsUsed == true)
                                            fValueSubstAngle = mc.ValueSubstAngle.ToString(m_Ci);
                                        else
                                            fValueSubstAngle = "";
                                        View.ShowInformation4ThisMeasurementUsingNames(fChannelName,
                                             fType, fValueSubst, fValueSubstAngle, fName, i1, mc.refID);
                                        break;
                                    }
                                case ChannelType.Df_dt:
                                    {
                                        fType = "Hz/s";
                                        if (mc.ValueSubstIsUsed == true)
                                            fValueSubst = mc.ValueSubst.ToString(m_Ci);
                                        else
                                            fValueSubst = "";
                                        View.ShowInformation4ThisMeasurementUsingNames(fChannelName,
                                             fType, fValueSubst, fValueSubstAngle, fName, i1, mc.refID);
                                        break;
                                    }
                                case ChannelType.Frequency:
                                    {
                                        fType = "Hz";
                                        if (mc.ValueSubstIsUsed == true)
                                            fValueSubst = mc.ValueSubst.ToString(m_Ci);
                                        else
                                            fValueSubst = "";
                                        View.ShowInformation4ThisMeasurementUsingNames(fChannelName,
                                             fType, fValueSubst, fValueSubstAngle, fName, i1, mc.refID);
                                        break;
                                    }

                                case ChannelType.DigitalStatus:
                                    {
                                        fType = "Binary";
                                        if (mc.ValueSubstIsUsed == true)
                                            fValueSubst = mc.ValueSubst.ToString(m_Ci);
                                        else
                                            fValueSubst = "";
                                        View.ShowInformation4ThisMeasurementUsingNames(fChannelName,
                                             fType, fValueSubst, fValueSubstAngle, fName, i1, mc.refID);
                                        break;
                                    }
                                case ChannelType.Undefined:
                                    {
                                        View.ShowInformation4ThisMeasurementUsingNames(fChannelName,
                                             fType, fValueSubst, fValueSubstAngle, fName, i1, mc.refID);
                                        fType = "unknown";
                                        break;
                                    }
                                default:
                                    View.ShowInformation4ThisMeasurementUsingNames(fChannelName,
                                   fType, fValueSubst, fValueSubstAngle, fName, i1, mc.refID);
                                    fType = "unknown";
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            // This error is reported twice on its way out: here with the message
                            // only, and then by the outer handler with message and stack trace.
                            ErrorInfoHandler.Show(e.Message, "DataDistributionDetailPresenter.UpdateAfterTVSelect 2");
                            throw;
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorInfoHandler.Show(e.Message + e.StackTrace, "DataDistributionDetailPresenter.UpdateAfterTVSelect");
                    throw;
                }
            }
            this.donotlistentotextchange = false;
            return true;
        }
        /// <summary>
        /// Removes the channel at mc_position of the PMU at pmu_position in the given server. The
        /// view call and save happen only when the data object reports a removal.
        /// </summary>
        public bool DeleteMC(int internalPDCServerID, int pmu_position, int mc_position)
        {
            IConfigData iconfigData = _projectService.ApplicationConfigData;
            if (iconfigData.DeleteMC(internalPDCServerID, pmu_position, mc_position) == true)
            {
                View.EggPtr();
                iconfigData.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the name shared by all PDC servers in DataDistributionData and saves. It returns
        /// true in every case and makes no view call.
        /// </summary>
        public bool UpdateName4ALL(string name)
        {
            IConfigData iconfigData = _projectService.DataDistributionData;
            iconfigData.PDCServers_name = name;
            _projectService.DataDistributionData.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
            return true;
        }
        /// <summary>
        /// Passes the positions to the data object's upMC, and calls the view and saves only when
        /// that reports a change. downMC below works the same way through the data object's downMC.
        /// </summary>
        public bool upMC(int internalPDCServerID, int pmu_position, int mc_position)
        {
            IConfigData iconfigData = _projectService.ApplicationConfigData;
            if (iconfigData.upMC(internalPDCServerID, pmu_position, mc_position) == true)
            {
                View.EggPtr();
                iconfigData.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                return true;
            }
            return false;
        }
        public bool downMC(int internalPDCServerID, int pmu_position, int mc_position)
        {
            IConfigData iconfigData = _projectService.ApplicationConfigData;
            if (iconfigData.downMC(internalPDCServerID, pmu_position, mc_position) == true)
            {
                View.EggPtr();
                iconfigData.SaveChanges(eProjectUpdateType.DATA_DISTRIBUTION);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Invariant culture used for every number-to-text and text-to-number step above, so a
        /// value written as 1.5 reads back as 1.5 whatever the user's locale. Text with a comma
        /// decimal, such as 1,5, does not parse as a double here.
        /// </summary>
        private static System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;
    }
}
