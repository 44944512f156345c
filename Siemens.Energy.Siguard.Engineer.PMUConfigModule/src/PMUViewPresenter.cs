/*
 * Presents and edits a configuration of PMU devices, their PMUs and the measurements they
 * reference, through a tree of devices and PMUs, a pane of device and PMU fields, and a
 * measurement grid. Project events reload the shared config data cd and clear the selection. A
 * tree selection sets idxPMUDev, idxPMU and the current objects, and these decide which
 * measurements UpdateMeasurementGrid lists and whether rows may be added or deleted. Edits from
 * the field pane and the grid are written into cd, validated into bit-coded status values and
 * saved through cd.SaveChanges; the tree is then refreshed and the edited node reselected by its
 * tag. Grid writes made by this class are fenced by skipMGridCellValueChangedEvent so they do not
 * come back as user edits, and a paste batches its cell edits into a single save.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.SmartParts;

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Net;
using System.Xml.Serialization;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Runtime.InteropServices;

using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Common.Constants;

using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Siemens.Energy.Siguard.Engineer.PMUConfigModule
{
	/// <summary>
	/// Keeps the selection in two forms that must agree: the indices idxPMUDev and idxPMU into
	/// cd.PMUDevs, and the object references currentPMUDev and currentPMU, with -1 and null meaning
	/// nothing is selected at that level. OnTreeNodeSelect, MeasurementGrid_CurrentCellChanged and
	/// both project handlers set both forms and copy the indices into View.IdxPMUDev and
	/// View.IdxPMU.
	/// </summary>
	public class PMUViewPresenter : Presenter<IPMUView>
	{
        /// <summary>
        /// Index value meaning that no device or no PMU is selected. It is compared against the
        /// saved positions after a field edit, and it sets the grid loop bounds when nothing is
        /// selected.
        /// </summary>
        private const int magicNoPMUDevPMU = -1;

        private IPMUConfigService _pmuConfigService;
        private IProjectService _projectService;

        /// <summary>
        /// Bit-coded result of ValidatePMUDev, handed to UpdatePMUDevsPMUsInfo for display: the
        /// device's own check plus 1024 for a duplicate ID, 128 for a duplicate name and 2048 for a
        /// clashing address/port combination.
        /// </summary>
        private short pmuDevErrorStatus = 0;
        /// <summary>
        /// Bit-coded result of ValidatePMU: the PMU's own check plus 1 for a duplicate PMU ID and 2
        /// for a duplicate name.
        /// </summary>
        private short pmuErrorStatus = 0;

        /// <summary>
        /// Config data being edited, taken from the project service on every project event. The
        /// grid's last column stores positions into cd.Measurements, so rows only match the cd they
        /// were built from.
        /// </summary>
        private IConfigData cd;
		private PMUDev currentPMUDev = null;
		private PMU currentPMU = null;
		/// <summary>
		/// Tag of the selected tree node. Its runtime type chooses the mode: PMUDev[] for the root
		/// (all devices), PMUDev for one device, PMU for one PMU, and anything else or null for no
		/// selection.
		/// </summary>
		private Object selectedTreeNodeTag = null;
        /// <summary>
        /// Positions of the selected device in cd.PMUDevs and of the selected PMU in that device's
        /// PMUs; -1 means none. idxPMU is only meaningful together with a valid idxPMUDev.
        /// </summary>
        int idxPMU = -1;
		int idxPMUDev = -1;
        /// <summary>
        /// Invariant culture for converting IDs, ports and positions, so the text in the grid and
        /// the fields does not depend on the user's locale.
        /// </summary>
        static CultureInfo m_CI = System.Globalization.CultureInfo.InvariantCulture;
        /// <summary>
        /// Set while this class writes grid cells itself. MeasurementGrid_CellValueChanged returns
        /// at once while it is true, so filling or correcting a row is not taken as a user edit and
        /// saved again. Each place that sets it clears it when done.
        /// </summary>
        private bool skipMGridCellValueChangedEvent = false;
        /// <summary>
        /// During a paste, suppressSaveChanges makes each cell edit only record in
        /// suppressedSaveChanges that something changed, so the whole paste ends in one SaveChanges
        /// instead of one per cell.
        /// </summary>
        private bool suppressSaveChanges = false;
        private bool suppressedSaveChanges = false;
        /// <summary>
        /// Set by grid edits to the name, device name, index, type and unit. It is read and cleared
        /// after the next save in MeasurementGrid_CellValueChanged or PasteFromClipboard, which
        /// then refill the tree.
        /// </summary>
        private bool forceTreeViewUpdate = false;    // Required something was entered that should be presented in the TreeView

        /// <summary>
        /// Read by UpdateMeasurementGrid: when true, the first displayed row is noted before the
        /// rows are rebuilt and scrolled back to afterwards. It is set only around SaveChanges
        /// calls, so a grid rebuild during the save keeps the scroll position.
        /// </summary>
        private bool keepScollingRowColumnPosition = false;  // Do not go up-top of datagridview when editing a cell

		#region Event Handling Methods
		// Event handler for event raised on page "Open"
		// We (re)set the data for this page (all!) here
        public override void OnViewReady()
		{
            // The base class runs first, then every flag is reset, so a reopened page does not
            // inherit a half-finished paste or a pending tree refresh.
            base.OnViewReady();
            suppressSaveChanges = false;
            suppressedSaveChanges = false;
            forceTreeViewUpdate = false;
            keepScollingRowColumnPosition = false;
            // Replays a NewProject/Forced project update. The NewProject branch reloads cd and
            // clears the selection; because the reason is not UndoRedo, the Forced branch then
            // also refreshes the detail pane and the grid.
            sProjectUpdateData updateData = new sProjectUpdateData();
            updateData.Reason = eProjectUpdateReason.NewProject;
            updateData.UpdateType = eProjectUpdateType.Forced;
            this.OnUpdateProjectData(this, new DataEventArgs<sProjectUpdateData>(updateData));
            // With no project open yet, New and the grids stay off until ProjectEventDataReady.
            base.View.ViewEnabled = _projectService.ProjectName.Length > 0;
			//  add the PMUDevs/PMUs/Measurements namespace in the tree view at appropriate position 
            base.View.PmuTreeView.ShowRootLines = true;
            // The tree gets exactly one top node, the service's root, which is expanded and
            // selected so the page opens showing all devices.
            base.View.PmuTreeView.Nodes.Clear();
            base.View.PmuTreeView.Nodes.Add(_pmuConfigService.RootNode);
            
            base.View.PmuTreeView.Nodes[0].Expand();
            base.View.PmuTreeView.SelectedNode = base.View.PmuTreeView.Nodes[0];

            // The grid handlers read cd and the selection indices loaded above.
            base.View.MeasurementGrid.CurrentCellChanged += new System.EventHandler(MeasurementGrid_CurrentCellChanged);
            base.View.MeasurementGrid.CellValueChanged += new DataGridViewCellEventHandler(MeasurementGrid_CellValueChanged);
            base.View.MeasurementGrid.DefaultValuesNeeded += new DataGridViewRowEventHandler(MeasurementGrid_DefaultValuesNeeded);
            base.View.MeasurementGrid.UserDeletedRow += new DataGridViewRowEventHandler(MeasurementGrid_UserDeletedRow);
            Common.Helper.MonoGridDelete.PassOnUserDeletedRow(base.View.MeasurementGrid, MeasurementGrid_UserDeletedRow);
            base.View.MeasurementGrid.UserAddedRow += new DataGridViewRowEventHandler(MeasurementGrid_UserAddedRow);
            base.View.MeasurementGrid.DataError += new DataGridViewDataErrorEventHandler(MeasurementGrid_DataError);
            base.View.MeasurementGrid.KeyDown += new KeyEventHandler(MeasurementGrid_KeyDown);
            base.View.MeasurementGrid.Scroll +=new ScrollEventHandler(MeasurementGrid_Scroll);
		}

        /// <summary>
        /// Grid data errors, such as a combo box cell value missing from its item list, are logged
        /// under the PMUConfigModule category. Setting ThrowException to false keeps the grid from
        /// throwing the exception.
        /// </summary>
        void MeasurementGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            LogEntry log = new LogEntry();
            log.Message = e.Exception.Message;
            log.Categories.Add("PMUConfigModule");
            Logger.Write(log);
            e.ThrowException = false;
        }

        /// <summary>
        /// Left empty; a new row becomes a measurement in MeasurementGrid_CellValueChanged when its
        /// first value is entered.
        /// </summary>
        void MeasurementGrid_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {

        }
		
		// Event handler for "Close" event
        public override void OnCloseView()
		{
			// Closing is passed straight to the base presenter.
			base.CloseView();
		}

		/// <summary>
		/// Used by the CAB framework to inject IPMUConfigService dependency on view opening
		/// </summary>
		[ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
		public IPMUConfigService PmuConfigService
		{
			// Set by the Composite UI container when the presenter is built. OnViewReady already
			// uses it for the tree root, so it must be in place before the view is ready.
			set { _pmuConfigService = value; }
		}

        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public IProjectService ProjectService
        {
            // Injected the same way. It supplies the current project's name and its PMU config
            // data, which the project handlers copy into cd.
            set { _projectService = value; }
        }

        // Event handler for project save: the view is disabled
        [EventSubscription("ProjectSave")]
        public void OnProjectSave(object sender, EventArgs e)
        {
            // A measurement cell still in edit is taken before the file is written and the grid is
            // filled again; the grid hands its value on once the edit has ended.
            if (base.View.MeasurementGrid.IsCurrentCellInEditMode && base.View.MeasurementGrid.EndEdit())
            {
                Application.DoEvents();
            }
            // The view stays disabled after a save until ProjectEventDataReady arrives and
            // OnUpdateProjectData enables it again.
            base.View.ViewEnabled = false;
        }

        // Event handler for switch to PMU Config tab or content on configuration data change ("echo")
        // It should (re)set the data for view as per the latest loaded config data 
        [EventSubscription("ProjectEventDataReady")]
        public void OnUpdateProjectData(object sender, EventArgs e)
		{
            // Enables the view, reloads cd and clears the selection before the view or the grid
            // reads it. The detail pane is cleared with zero status. Because idxPMUDev and idxPMU
            // are both -1, the grid is refilled with every measurement that has a PMU reference.
            base.View.ViewEnabled = true;
            cd = _projectService.PMUConfigData;
            base.View.SetConfigData(cd); 
            //- Reset all Nix
            this.currentPMUDev = null;
            currentPMU = null;
            this.selectedTreeNodeTag = null;
            idxPMUDev = -1;
            idxPMU = -1;
            base.View.IdxPMUDev = idxPMUDev;
            base.View.IdxPMU = idxPMU;
            base.View.UpdatePMUDevsPMUsInfo(currentPMUDev, currentPMU, 0, 0);
            UpdateMeasurementGrid();
		}
        
		[EventSubscription("ProjectUpdate")]
        public void OnUpdateProjectData(object sender, DataEventArgs<sProjectUpdateData> e)
		{
            // NewProject reloads cd and clears the selection but leaves the detail pane to the
            // Forced/SaveData/AddData branch below. A NewProject update of any other type refills
            // only the grid.
            if ( e.Data.Reason == eProjectUpdateReason.NewProject )
            {
                cd = _projectService.PMUConfigData;
                base.View.SetConfigData(cd);
                //- Reset all Nix
                this.currentPMUDev = null;
                currentPMU = null;
                this.selectedTreeNodeTag = null;
                idxPMUDev = -1;
                idxPMU = -1;
                base.View.IdxPMUDev = idxPMUDev;
                base.View.IdxPMU = idxPMU;
                UpdateMeasurementGrid();
            }
            if (e.Data.Reason == eProjectUpdateReason.UndoRedo)
            {
                // Undo and redo change the data under the selection: the tree is refilled and the
                // item at the selected place, else its device, else the root, is selected again, as
                // on a selection by the user.
                int pmuDev = idxPMUDev, pmu = idxPMU;
                // The tree is rebuilt before the lookup, because the node to select must come from
                // the new tree.
                _pmuConfigService.UpdatePMUDevsTreeView();
                // Picks the tag by bounds, with NoPMUDevs and NoPMUs used as highest indices.
                // Example: idxPMUDev 2 with NoPMUDevs 1 falls back to the device array (the root);
                // idxPMUDev 0 and idxPMU 3 with device 0's NoPMUs at 1 falls back to device 0;
                // with both in range, the PMU itself is used.
                object tag = pmuDev < 0 || pmuDev > cd.NoPMUDevs ? cd.PMUDevs
                    : pmu < 0 || pmu > cd.PMUDevs[pmuDev].NoPMUs ? cd.PMUDevs[pmuDev] : cd.PMUDevs[pmuDev].PMUs[pmu];
                TreeNode node = _pmuConfigService.FindTreeNodeByTag(tag);
                // Assigning the node that is already selected raises no selection event in a
                // TreeView, so the handler is called directly to reload the fields and the grid
                // from the undone data.
                if (base.View.PmuTreeView.SelectedNode == node)
                    OnTreeNodeSelect(new TreeViewEventArgs(node));
                else
                    base.View.PmuTreeView.SelectedNode = node;
            }
            else if (e.Data.UpdateType == eProjectUpdateType.Forced ||
                e.Data.UpdateType == eProjectUpdateType.SaveData ||
                e.Data.UpdateType == eProjectUpdateType.AddData)
            {
                // Forced, SaveData and AddData updates keep the selection and only redraw from the
                // current objects; the detail pane receives zero status values.
                base.View.UpdatePMUDevsPMUsInfo(currentPMUDev, currentPMU, 0, 0);
                UpdateMeasurementGrid();
            }
		}

		/// <summary>
		/// Derives the selection from the chosen node's place in the tree. A device node's parent
		/// is tagged with the PMUDev array; a PMU node's parent is tagged with its PMUDev and its
		/// grandparent with the array. Array.IndexOf finds their positions. The method then
		/// revalidates, pushes the indices and status into the view, and rebuilds the grid.
		/// </summary>
		public void OnTreeNodeSelect(TreeViewEventArgs e)
		{
			selectedTreeNodeTag = e.Node.Tag;
			if ( null != selectedTreeNodeTag && selectedTreeNodeTag.GetType() == typeof(PMUDev) )
			{
				//  adjust page if any PMUDev has been selected in TreeView
				idxPMUDev       = Array.IndexOf<PMUDev>((PMUDev[]) (e.Node.Parent.Tag), (PMUDev) (e.Node.Tag));
				idxPMU          = -1;
				currentPMU      = null;
				currentPMUDev   = cd.PMUDevs[idxPMUDev];
				// currentPMUDev was set just above, so ValidatePMUDev recomputes the status here
				// instead of returning its argument.
				pmuDevErrorStatus = ValidatePMUDev(pmuDevErrorStatus);
			}
			else if ( null != selectedTreeNodeTag && selectedTreeNodeTag.GetType() == typeof(PMU) )
			{
				//  adjust page if any PMU has been selected in TreeView
				idxPMUDev       = Array.IndexOf<PMUDev>((PMUDev[]) (e.Node.Parent.Parent.Tag), (PMUDev) (e.Node.Parent.Tag));
				// The PMU's position is looked up in the PMUs of the device found one line above,
				// taken from the tree's own array. The objects kept are then taken from cd at the
				// same positions.
				idxPMU          = Array.IndexOf<PMU>(((PMUDev[]) (e.Node.Parent.Parent.Tag))[idxPMUDev].PMUs, (PMU) (e.Node.Tag));
				currentPMUDev   = cd.PMUDevs[idxPMUDev];
				currentPMU      = cd.PMUDevs[idxPMUDev].PMUs[idxPMU];
				pmuDevErrorStatus = ValidatePMUDev(pmuDevErrorStatus);
				pmuErrorStatus  = ValidatePMU(pmuErrorStatus);
			}
			else 
			{
				// Root or unknown node: both indices go to -1, so UpdateMeasurementGrid shows all
				// measurements with adding and deleting turned off.
				idxPMUDev = -1;
				idxPMU    = -1;
				currentPMUDev     = null;
				currentPMU        = null;
				pmuDevErrorStatus = 0;
			}
            base.View.IdxPMUDev = idxPMUDev;
            base.View.IdxPMU = idxPMU;
			base.View.UpdatePMUDevsPMUsInfo(currentPMUDev, currentPMU, pmuDevErrorStatus, pmuErrorStatus);
            UpdateMeasurementGrid();
		}

		/// <summary>
		/// Applies one changed field from the device/PMU pane. The sending control's Name picks the
		/// property, and T is whatever value that control delivers (text, number or IPAddress).
		/// Nothing happens without a selected device. Each case writes only when the value differs,
		/// and only then is the selection validated and, if the view reports a user change, saved
		/// and reselected.
		/// </summary>
		public void OnPMUDevInfoChanged<T>(object sender, T newValue)
		{
			if ( null != currentPMUDev )
			{
				// Every save gives cd a fresh copy, and a measurement edit reselects no node, so
				// the device and PMU are taken from cd again.
				currentPMUDev = cd.PMUDevs[idxPMUDev];
				currentPMU = null == currentPMU ? null : currentPMUDev.PMUs[idxPMU];
				bool infoChanged    = false;
				String controlName  = ((Control) sender).Name;
				short tmpValueSigned;
				ushort tmpValueUnsigned;
                // Positions are kept in locals so the node lookup after the save uses the device
                // and PMU the edit was made on.
                int oldPMU = idxPMU;
                int oldPMUDev = idxPMUDev;
                bool pmuDevNameChanged = false;
                // The old name is kept for the statistics rename below, which needs both the old
                // and the new name.
                String oldPMUDevName = currentPMUDev.name;
        				
				switch ( controlName )
				{
					case "tbPMUDevName":
						if ( currentPMUDev.name != newValue as String )
						{
							currentPMUDev.name = newValue as String;
							infoChanged = true;
                            pmuDevNameChanged = true;
						}
						break;
					case "tbPMUDevID":
						// Convert.ToInt16 uses the invariant culture. Text that is not a number,
						// or lies outside -32768..32767, throws FormatException or
						// OverflowException, and neither is caught in this method.
						tmpValueSigned = Convert.ToInt16(newValue, m_CI);
						if ( currentPMUDev.PMUDevID != tmpValueSigned )
						{
							currentPMUDev.PMUDevID = tmpValueSigned;
							infoChanged = true;
						}
						break;
					case "tbIPAddr":
						// Addresses are compared by their text form, so two IPAddress objects
						// holding the same address count as equal.
						if ( currentPMUDev.IPAddr.ToString() != (newValue as IPAddress).ToString() )
						{
							currentPMUDev.IPAddr = newValue as IPAddress;
							infoChanged = true;
						}
						break;
					case "tbPort":
						// Ports are unsigned 16-bit values, 0..65535; for example "70000" makes
						// Convert.ToUInt16 throw OverflowException.
						tmpValueUnsigned = Convert.ToUInt16(newValue, m_CI);
						if ( currentPMUDev.IPPort != tmpValueUnsigned )
						{
							currentPMUDev.IPPort = tmpValueUnsigned;
							infoChanged = true;
						}
						break;
					case "tbTimeout":
						tmpValueSigned = Convert.ToInt16(newValue, m_CI);
						if ( currentPMUDev.Timeout != tmpValueSigned )
						{
							currentPMUDev.Timeout = tmpValueSigned;
							infoChanged = true;
						}
						break;
					case "tbUDPPort":
						tmpValueUnsigned = Convert.ToUInt16(newValue, m_CI);
						if ( currentPMUDev.UDPPort != tmpValueUnsigned )
						{
							currentPMUDev.UDPPort = tmpValueUnsigned;
							infoChanged = true;
						}
						break;
					case "cbRepRate":
						tmpValueSigned = Convert.ToInt16(newValue, m_CI);
						if ( currentPMUDev.RepRate != tmpValueSigned )
						{
							currentPMUDev.RepRate = tmpValueSigned;
							infoChanged = true;
						}
						break;
					case "cbComType":
						if ( currentPMUDev.CommType != newValue as String )
						{
							currentPMUDev.CommType = newValue as String;
							infoChanged = true;
						}
						break;
                    // PMU fields are ignored while only a device is selected, since currentPMU is
                    // then null.
                    case "tbPMUName":
                        if ( null != currentPMU) {
    						if ( currentPMU.name != newValue as String )
    						{
    							currentPMU.name = newValue as String;
    							infoChanged = true;
    						}
                        }
						break;
					case "tbPMUID":
						tmpValueSigned = Convert.ToInt16(newValue, m_CI);
						if ( null != currentPMU && currentPMU.PMUID != tmpValueSigned )
						{
							currentPMU.PMUID = tmpValueSigned;
							infoChanged = true;
						}
						break;
				}
				
				// Both statuses are refreshed, so the pane can show clashes that the edit created
				// or removed at either level.
				if ( infoChanged )
				{
					pmuDevErrorStatus = ValidatePMUDev(pmuDevErrorStatus);
					pmuErrorStatus  = ValidatePMU(pmuErrorStatus);
					//  update the UI
					if ( base.View.UserChangedPMUDevInfo )
					{
                        // Only a change the view marks as made by the user is saved. Otherwise the
                        // model object has been changed, but no save or reselection follows here.
                        if ( pmuDevNameChanged)
						{
                            // Statistics are renamed before SaveChanges, using the name captured
                            // before the switch, so the saved data carries the new name in both
                            // places.
                            cd.statistics_helper.UpdateStatisticPmuDevName( idxPMUDev, oldPMUDevName, currentPMUDev.name, cd );
						}
                        cd.SaveChanges(eProjectUpdateType.Forced);
                        TreeNode tmpNode = null;
                        // A PMU node is reselected only if a PMU was selected in the tree;
                        // otherwise, or if that PMU's node is not found, the device node is used.
                        // Example: editing tbPort with a PMU node selected reselects PMU oldPMU of
                        // device oldPMUDev from the refreshed cd.
                        if ( magicNoPMUDevPMU != oldPMU 
                            && null != selectedTreeNodeTag 
                            && selectedTreeNodeTag.GetType() == typeof(PMU) )
                        {
                            tmpNode = _pmuConfigService.FindTreeNodeByTag(cd.PMUDevs[oldPMUDev].PMUs[oldPMU]);    
                        }
                        if ( null == tmpNode && magicNoPMUDevPMU != oldPMUDev )
                        {
                            tmpNode = _pmuConfigService.FindTreeNodeByTag(cd.PMUDevs[oldPMUDev]);
                        }
                        if ( null != tmpNode ) {
                            base.View.PmuTreeView.SelectedNode = tmpNode;
                        }
					}
				}
			}
		}

		/// <summary>
		/// Starts from the PMU's own check and adds 1 for an ID and 2 for a name that the service
		/// reports as not unique. With no PMU selected, the incoming status is returned as it was.
		/// Example: own status 0 plus a duplicate ID and a duplicate name gives 3.
		/// </summary>
		public short ValidatePMU(short errorStatus){
			if ( null != currentPMU )
			{
				errorStatus = currentPMU.ValidatePMU();
				if ( !_pmuConfigService.IsPMUIDUnique(currentPMU.PMUID) )
				{
					errorStatus += 1;   // PMU ID not unique
				}
				if ( !_pmuConfigService.IsPMUNameUnique(currentPMU.name) )
				{
					errorStatus += 2;   // PMU name not unique
				}
			}
			return errorStatus;
		}
		
		/// <summary>
		/// Same scheme for the device: its own check, plus 1024 for a duplicate ID, 128 for a
		/// duplicate name, and 2048 for a clashing combination of communication type, IP address,
		/// port and UDP port.
		/// </summary>
		public short ValidatePMUDev(short errorStatus)
		{
			if ( null != currentPMUDev )
			{
				errorStatus = currentPMUDev.ValidatePMUDev();
				if ( !_pmuConfigService.IsPMUDevIDUnique(currentPMUDev.PMUDevID) )
				{
					errorStatus += 1024;    // PMUDev ID not unique
				}
				if ( !_pmuConfigService.IsPMUDevNameUnique(currentPMUDev.name) )
				{
					// The name and address bits are added only when the device's own check has not
					// already set them, so neither is added twice and carried into the next bit.
					// Example: own status 128 plus a duplicate name stays 128 instead of becoming
					// 256.
					if ( (errorStatus & 128) == 0 )
                    {
                        errorStatus += 128; // PMUDev name not unique
                    }   
				}
				if ( !_pmuConfigService.IsIPAddrPortCombinationUnique(currentPMUDev.CommType, currentPMUDev.IPAddr, currentPMUDev.IPPort , currentPMUDev.UDPPort) )
                {
					if ( (errorStatus & 2048) == 0 ) {
                        errorStatus += 2048;    // IP address / port combination not unique
					}						
				}
			}
			return errorStatus;
		}

		/// <summary>
		/// Chooses what to create from the selection. With a device or PMU selected, a PMU is added
		/// to the selected device (idxPMUDev); with the root, another node or nothing selected, a
		/// device is added. The view is disabled and re-enabled before the change, so it ends up
		/// enabled.
		/// </summary>
		public void OnCreateNew()
		{
			// disable UI elements	
            base.View.ViewEnabled = false;

			// re-enable all UI elements.
			// the pages should be now updated with all new data
            base.View.ViewEnabled = true;

            if ( null != selectedTreeNodeTag)
            {
    			if ( selectedTreeNodeTag.GetType() == typeof(PMUDev) )
    			{
                    OnCreateNewPMU();
   				}
                else if (selectedTreeNodeTag.GetType() == typeof(PMU))
                {
                    OnCreateNewPMU();
                }
                else
                {
                    OnCreateNewPMUDev();
                }
            }
            else 
            {
                OnCreateNewPMUDev();
            }
		}
        
        public void OnCreateNewPMUDev()
		{
			// The service creates the device. After the save, the device at the highest index
			// NoPMUDevs is found in the tree and selected.
			_pmuConfigService.CreateNewPMUDev();

			cd.SaveChanges(eProjectUpdateType.Forced);
            base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(cd.PMUDevs[cd.NoPMUDevs]);
        }

        public void OnCreateNewPMU()
        {
        	// The device position is kept before the save, and the new PMU is taken as the one at
        	// index NoPMUs of that device.
        	int oldPMUDev = idxPMUDev;
			_pmuConfigService.CreateNewPMU(idxPMUDev);
			cd.SaveChanges(eProjectUpdateType.Forced);
            PMUDev tmpPMUDev = cd.PMUDevs[oldPMUDev];
            base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(tmpPMUDev.PMUs[tmpPMUDev.NoPMUs]);
        }

		/// <summary>
		/// Deletes the selected device or PMU and moves the selection to a neighbour: after a
		/// device, the previous device; after a PMU, its own device. With the root or nothing
		/// selected, nothing is deleted.
		/// </summary>
		public void OnDeleteSelectedTreeViewItem()
		{
			// disable UI elements
            base.View.ViewEnabled = false;

			// re-enable all UI elements.
			// the pages should be now updated with all new data
            base.View.ViewEnabled = true;

			if ( null != selectedTreeNodeTag && selectedTreeNodeTag.GetType() == typeof(PMUDev) )
			{
				// Example: deleting device 3 selects device 2, while deleting device 0 gives -1,
				// so nothing is selected and the tag is cleared. The upper check keeps idxTmp
				// within the devices left after the delete.
				int idxTmp = idxPMUDev - 1;
				_pmuConfigService.DeletePMUDev(idxPMUDev, true);
				currentPMUDev   = null;
				currentPMU      = null;
                base.View.IdxPMUDev = -1;
                base.View.IdxPMU = -1;
				cd.SaveChanges(eProjectUpdateType.Forced);
                if ( idxTmp > -1 && idxTmp <= cd.NoPMUDevs ) {
                    PMUDev tmpPMUDev = cd.PMUDevs[idxTmp];
                    base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(tmpPMUDev);
                }
                else 
                {   
                    selectedTreeNodeTag = null;
                }
			}
			else if ( null != selectedTreeNodeTag && selectedTreeNodeTag.GetType() == typeof(PMU) )
			{
                int oldPMUDev = idxPMUDev;
				_pmuConfigService.DeletePMU(idxPMUDev, idxPMU, true);
				currentPMU    = null;
                base.View.IdxPMU = -1;
				cd.SaveChanges(eProjectUpdateType.Forced);
                base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(cd.PMUDevs[oldPMUDev]);
			}
		}
		
		/// <summary>
		/// Duplicates the selected device or PMU through the service and selects the copy, taken as
		/// the element at the highest index after the save: NoPMUDevs for devices, and NoPMUs of
		/// the same device for PMUs.
		/// </summary>
		public void OnDuplicateSelectedTreeViewItem()
		{
			// disable UI elements
            base.View.ViewEnabled = false;
			// re-enable all UI elements.
			// the pages should be now updated with all new data
            base.View.ViewEnabled = true;
			
			if ( null != selectedTreeNodeTag && selectedTreeNodeTag.GetType() == typeof(PMUDev) )
			{
				_pmuConfigService.DuplicatePMUDev(idxPMUDev);
				cd.SaveChanges(eProjectUpdateType.Forced);
                base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(cd.PMUDevs[cd.NoPMUDevs ]);
			}
			else if ( null != selectedTreeNodeTag && selectedTreeNodeTag.GetType() == typeof(PMU) )
			{
                int oldPMUDev = idxPMUDev;
				_pmuConfigService.DuplicatePMU(idxPMUDev, idxPMU);
				cd.SaveChanges(eProjectUpdateType.Forced);
                PMUDev tmpPMUDev = cd.PMUDevs[oldPMUDev];
                base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(tmpPMUDev.PMUs[tmpPMUDev.NoPMUs]);
			}
		}
		
		/// <summary>
		/// Pastes tab-separated lines from the clipboard into the grid, starting at the current
		/// cell, one row per line, with each line filling cells to the right. Every cell write runs
		/// MeasurementGrid_CellValueChanged, but with suppressSaveChanges set those edits are only
		/// flagged. A single save, tree refresh and cursor restore follow the loop.
		/// </summary>
		public void PasteFromClipboard() {
	        try
	        {
                suppressSaveChanges = true;
				string clip = Clipboard.GetText();
				// Any line-break style is accepted and blank lines are dropped, so a trailing
				// newline adds no empty row.
				string[] lines = clip.Split(new[] { "\r\n", "\r", "\n" },StringSplitOptions.RemoveEmptyEntries);
                
				if(base.View.MeasurementGrid.CurrentCell != null) {
					int selectedRowIndex    = base.View.MeasurementGrid.CurrentCell.RowIndex;
					int selectedColumnIndex = base.View.MeasurementGrid.CurrentCell.ColumnIndex;
                    if ( -1 < selectedColumnIndex && -1 < selectedRowIndex ) {
                        // Using a smarter iterator e.g. foreach to reduce complexity is a bit tricky (to say the least)
                        // foreach does not work due to a threading issue
                        int currentRow = selectedRowIndex;
                        for (int lineIdx = 0; lineIdx < lines.Length; lineIdx++) {
                            string dataLine = lines[lineIdx];
                            int skippedColumns = 0;
                            // Clipboard content has a leading blank column
                            if (dataLine.StartsWith("\t"))
                            {
                                // Example: with 24 visible columns, a copied line carrying a
                                // leading empty row-header field splits into 25 parts, so its
                                // leading tab is removed. A line that merely starts with an empty
                                // value keeps its tab.
                                string[] dataLineCount = dataLine.Split(new char[] {'\t'});
                                if (dataLineCount.Length == base.View.MeasurementGrid.Columns.GetColumnCount(DataGridViewElementStates.Visible) + 1) {
                                    dataLine = dataLine.Remove(0, 1);
                                }
                            }
                            // The paste stops at the bottom of the grid or at an empty line.
                            if ( currentRow >= base.View.MeasurementGrid.RowCount || dataLine.Length <= 0) break;  // No more rows below
                            string[] dataCell = dataLine.Split(new char[] {'\t'});
                            for(int cellIndex = 0; cellIndex < dataCell.Length; cellIndex++) {
                                // Do not paste sensitive data into non-visible columns
                                if (selectedColumnIndex + cellIndex >= base.View.MeasurementGrid.ColumnCount-1 ) break; //Row ID col
                                // A hidden column met on the way is stepped over: each one counted
                                // in skippedColumns shifts this value and all later values of the
                                // line one more column to the right.
                                if ( !base.View.MeasurementGrid[selectedColumnIndex + cellIndex, currentRow].Visible )  {
                                    skippedColumns += 1;
                                }
                                // Read-only cells keep their value; the pasted value for them is
                                // dropped, not shifted.
                                if ( !base.View.MeasurementGrid[selectedColumnIndex + cellIndex + skippedColumns, currentRow].ReadOnly )
                                {

                                    if (base.View.MeasurementGrid[selectedColumnIndex + cellIndex + skippedColumns, currentRow] is DataGridViewCheckBoxCell) {
                                        // check if entry is valid. if yes set it to the respective state - it will not set
                                        // check box state to invalid value
                                        if ( "True" == dataCell[cellIndex] | "False" == dataCell[cellIndex] ) {
                                            CheckCellPasted(selectedColumnIndex + cellIndex + skippedColumns, currentRow, ("True" == dataCell[cellIndex])?true:false);
                                        }
                                    }
                                    else if (base.View.MeasurementGrid[selectedColumnIndex + cellIndex + skippedColumns, currentRow] is DataGridViewTextBoxCell) {
                                        // Text and combo box cells receive the raw text. Parsing
                                        // and validation happen in the CellValueChanged handler
                                        // that this write triggers.
                                        base.View.MeasurementGrid[selectedColumnIndex + cellIndex + skippedColumns, currentRow].Value = dataCell[cellIndex];
                                    }
                                    else if (base.View.MeasurementGrid[selectedColumnIndex + cellIndex + skippedColumns, currentRow] is DataGridViewComboBoxCell) {
                                        base.View.MeasurementGrid[selectedColumnIndex + cellIndex + skippedColumns, currentRow].Value = dataCell[cellIndex];
                                    }
                                }
                            }
                            currentRow++;
                        }
                                    
                        // Saves only if at least one cell changed the model.
                        // keepScollingRowColumnPosition holds the scroll position through the grid
                        // rebuild, and afterwards the current cell is put back on the paste
                        // origin.
                        if ( suppressedSaveChanges )
                        {
                            keepScollingRowColumnPosition = true;
                            cd.SaveChanges( eProjectUpdateType.SaveData );								
                            suppressedSaveChanges = false;
                            if ( forceTreeViewUpdate)     // update treeview, if any change concerned GUI relevant stuff 
                            {
                                _pmuConfigService.UpdatePMUDevsTreeView();
                                // The node reselected matches the tree selection before the paste:
                                // the PMU for a PMU node, or the device for a device node.
                                if ( -1 != idxPMUDev && -1 != idxPMU && null != selectedTreeNodeTag && selectedTreeNodeTag.GetType() == typeof(PMU) ) {
                                    base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(cd.PMUDevs[idxPMUDev].PMUs[idxPMU]);  //update pmu node
                                }
                                else if ( -1 != idxPMUDev && null != selectedTreeNodeTag && selectedTreeNodeTag.GetType() == typeof(PMUDev) ) {
                                    base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(cd.PMUDevs[idxPMUDev]);  //update pmu node
                                }
                                forceTreeViewUpdate = false;
                            }
                            base.View.MeasurementGrid.CurrentCell = base.View.MeasurementGrid[selectedColumnIndex, selectedRowIndex];
                            keepScollingRowColumnPosition = false;
                        }
                    }
                }
                suppressSaveChanges = false;
            } catch ( ExternalException ) {
                suppressSaveChanges = false;
                String messageBoxText   = "The Clipboard could not be accessed. Please try again.";
                String caption          = "No Access to Clipboard";
                MessageBoxButtons button    = MessageBoxButtons.OK;
                MessageBoxIcon icon         = MessageBoxIcon.Hand;
                System.Windows.Forms.MessageBox.Show(messageBoxText, caption, button, icon);
            }
		}

		/// <summary>
		/// Refills the tree from cd through the service without changing the selection fields.
		/// </summary>
		public void UpdateTreeView() {
			_pmuConfigService.UpdatePMUDevsTreeView();
		}

        /// <summary>
        /// Column positions of the measurement grid, in the order UpdateMeasurementGrid adds row
        /// values; the case numbers in MeasurementGrid_CellValueChanged follow the same positions.
        /// The row's position in cd.Measurements goes into the column after PSSFactor.
        /// </summary>
        enum dgvPMUsColIdx {
            MmID = 0,
            MmName = 1,
            PMUDevName = 2,
            PMUID = 3,
            Index = 4,
            MmType = 5,
            MmUnit = 6,
            MmArchive = 7,
            MmNominalAct = 8,
            MmNominalVal = 9,
            MmLow3Act = 10,
            MmLow3Val = 11,
            MmLow2Act = 12,
            MmLow2Val = 13,
            MmLow1Act = 14,
            MmLow1Val = 15,
            MmHigh1Act = 16,
            MmHigh1Val = 17,
            MmHigh2Act = 18,
            MmHigh2Val = 19,
            MmHigh3Act = 20,
            MmHigh3Val = 21,
            HasPSSFactor = 22,
            PSSFactor = 23,
        }
		
		/// <summary>
		/// Rebuilds all rows from cd for the current selection. With no device or the root
		/// selected, every measurement is listed and adding or deleting rows is off. With a device
		/// selected, or a PMU index of -1, only that device's measurements are listed, and adding
		/// and deleting stay off. With a PMU selected, only that PMU's measurements are listed, and
		/// adding and deleting are allowed.
		/// </summary>
		private void UpdateMeasurementGrid()
		{
            short tmpPMUDevIdx      = 0;
            short tmpPMUIdx         = 0;
            short tmpRefIdx         = 0;
            bool findResult         = false;
            bool hasPSSFactor       = false;
            double tmpPSSFactor     = 0;
            int firstDisplayedRow   = -1;
             
            // The scroll position is noted before the rows are cleared.
            if ( keepScollingRowColumnPosition ) {
                firstDisplayedRow = base.View.MeasurementGrid.FirstDisplayedScrollingRowIndex;
            }
                
            // The clear runs with the guard set, so removing rows is not seen as an edit.
            skipMGridCellValueChangedEvent = true;
            base.View.MeasurementGrid.Rows.Clear();                                
            skipMGridCellValueChangedEvent = false;
            base.View.MeasurementGrid.AutoResizeColumns();
            base.View.MeasurementGrid.AllowUserToAddRows = true;
            base.View.MeasurementGrid.AllowUserToDeleteRows = true;
            int idxPmudevMin = idxPMUDev;
            int idxPmudevMaxPlus = idxPmudevMin + 1;
            // Example bounds: with nothing selected, idxPmudevMin becomes -1 + 2 - 1 = 0 and
            // idxPmudevMaxPlus becomes 1; with device 4 selected they are 4 and 5. Either way the
            // outer loop runs once, and findResult decides for each measurement whether its row
            // appears.
            if ( magicNoPMUDevPMU == idxPmudevMin || (null != selectedTreeNodeTag && selectedTreeNodeTag.GetType() == typeof( PMUDev[]))) {
                idxPmudevMaxPlus = magicNoPMUDevPMU + 2;
                idxPmudevMin = idxPmudevMaxPlus - 1;
                base.View.MeasurementGrid.AllowUserToAddRows = false;
                base.View.MeasurementGrid.AllowUserToDeleteRows = false;
            }
            else if ( -1 == idxPMU || (null != selectedTreeNodeTag && (selectedTreeNodeTag.GetType() == typeof(PMUDev))) ) {
                base.View.MeasurementGrid.AllowUserToAddRows = false;
                base.View.MeasurementGrid.AllowUserToDeleteRows = false;
            }
            
            for ( int idxPMUDevOuter = idxPmudevMin; idxPMUDevOuter < idxPmudevMaxPlus; idxPMUDevOuter++ )
            {
                for ( short iM = 0; iM <= cd.NoMeasurements; iM++ )
                {
                    // GetAllIndices turns a measurement ID into the device, PMU and reference slot
                    // that refer to it. Measurements it cannot place are not listed, so every row
                    // has a device and a PMU to show.
                    if ( cd.GetAllIndices(cd.Measurements[iM].ID, ref tmpPMUDevIdx, ref tmpPMUIdx, ref tmpRefIdx) )
                    {
                        findResult = false;
                        if ( -1 == idxPMU && -1 == idxPMUDev || (null != selectedTreeNodeTag && (selectedTreeNodeTag.GetType() == typeof(PMUDev[]))) )
                        {
                            findResult = true;
                        }
                        else if ( -1 == idxPMU || (null != selectedTreeNodeTag && (selectedTreeNodeTag.GetType() == typeof(PMUDev))) )
                        {
                            if ( tmpPMUDevIdx == idxPMUDev )
                            {
                                findResult = true;
                            }
                        }
                        else if ( tmpPMUDevIdx == idxPMUDev && tmpPMUIdx == idxPMU )
                        {
                            findResult = true;
                        }
                        if ( findResult )
                        {
                            hasPSSFactor = cd.PSS.GetFactor(cd.Measurements[iM].ID, out tmpPSSFactor);
                            // The values must stay in the column order of dgvPMUsColIdx. The last
                            // one, iM, is the position in cd.Measurements that the edit and delete
                            // handlers parse back from the last column.
                            int newRowIdx = base.View.MeasurementGrid.Rows.Add(
							        cd.Measurements[iM].ID.ToString(CultureInfo.InvariantCulture),
							        cd.Measurements[iM].Name.ToString(CultureInfo.InvariantCulture),					
							        cd.PMUDevs[tmpPMUDevIdx].name,
							        cd.PMUDevs[tmpPMUDevIdx].PMUs[tmpPMUIdx].PMUID.ToString(CultureInfo.InvariantCulture),
							        cd.PMUDevs[tmpPMUDevIdx].PMUs[tmpPMUIdx].Ref[tmpRefIdx].Index.ToString(CultureInfo.InvariantCulture),
							        cd.Measurements[iM].Type.ToString(),
							        cd.UT.GetUnit(cd.Measurements[iM].RefUnitTypeId).ToString(),
							        cd.Measurements[iM].Archive,
							        cd.Measurements[iM].Nominal.isActive,
							        cd.Measurements[iM].Nominal.Value.ToString(CultureInfo.InvariantCulture),
							        cd.Measurements[iM].Limit[0].isActive,
							        cd.Measurements[iM].Limit[0].Value.ToString(CultureInfo.InvariantCulture),
							        cd.Measurements[iM].Limit[1].isActive,
							        cd.Measurements[iM].Limit[1].Value.ToString(CultureInfo.InvariantCulture),
							        cd.Measurements[iM].Limit[2].isActive,
							        cd.Measurements[iM].Limit[2].Value.ToString(CultureInfo.InvariantCulture),
							        cd.Measurements[iM].Limit[3].isActive,
							        cd.Measurements[iM].Limit[3].Value.ToString(CultureInfo.InvariantCulture),
							        cd.Measurements[iM].Limit[4].isActive,
							        cd.Measurements[iM].Limit[4].Value.ToString(CultureInfo.InvariantCulture),
							        cd.Measurements[iM].Limit[5].isActive,
							        cd.Measurements[iM].Limit[5].Value.ToString(CultureInfo.InvariantCulture),
									hasPSSFactor,
									tmpPSSFactor.ToString(CultureInfo.InvariantCulture),
							        iM.ToString(CultureInfo.InvariantCulture));
                            // The unit cell's item list is rebuilt for the row's type, and its
                            // value is put back.
                            UpdateMmUnitComboBoxEntries(base.View.MeasurementGrid["MmUnit", newRowIdx], cd.Measurements[iM].Type, false);

                            // Name status: bit 2 comes from the measurement's own check or, when
                            // that bit is clear, from the service's uniqueness check, so it is set
                            // at most once.
                            short errorStatus = cd.Measurements[iM].ValidateMeasurement();
                            if ( (errorStatus & 2) == 0 )
                            {
                                string equalName;
                                bool isUnique;
                                isUnique = _pmuConfigService.IsMeasurementNameUnique(cd.Measurements[iM].ID, out equalName);
                                if ( !isUnique )
                                {
                                    errorStatus += 2;   // name not unique
                                }
                            }
                            // Each SetPMUsGridCellBgColor call receives the whole status and the
                            // bit that concerns its column: 2 for the name, 16 for the reference
                            // index, 32 for the unit.
                            base.View.SetPMUsGridCellBgColor(newRowIdx, base.View.MeasurementGrid.Columns["MmName"].Index, false, errorStatus, 2);

                            short tmpRefNo; 
                            // Bit 16 is added for a reference index that the service reports as
                            // not unique.
                            if ( !_pmuConfigService.IsPMUMeasurementRefIndexUnique(cd.Measurements[iM].ID, out tmpRefNo) )
                            {
                                errorStatus += 16;  // reference index not unique
                            }
                            base.View.SetPMUsGridCellBgColor(newRowIdx, base.View.MeasurementGrid.Columns["Index"].Index, false, errorStatus, 16);
                            base.View.SetPMUsGridCellBgColor(newRowIdx, base.View.MeasurementGrid.Columns["MmUnit"].Index, false, errorStatus, 32);

                            // Indicator measurements get their nominal cells disabled;
                            // MmTypeChanged also turns their nominal off and sets it to zero.
                            Boolean indicatorsEnabled = true;
                            if (cd.Measurements[iM].Type == Measurement.MTypes.Indicator) {
                                indicatorsEnabled = false;
                            }
                            base.View.SetPMUsGridCellEnabled(newRowIdx, base.View.MeasurementGrid.Columns["MmNominalAct"].Index, indicatorsEnabled);
                            base.View.SetPMUsGridCellEnabled(newRowIdx, base.View.MeasurementGrid.Columns["MmNominalVal"].Index, indicatorsEnabled);
                        }
                    }
                }
            }
            base.View.MeasurementGrid.AutoResizeColumns();
            // The grid is disabled only when no device is selected and it has fewer than two rows,
            // for example with an empty configuration; otherwise it stays usable.
            if ( -1 == idxPMUDev && base.View.MeasurementGrid.RowCount < 2 ) {
                base.View.MeasurementGrid.Enabled = false;
            }
            else {
	            base.View.MeasurementGrid.Enabled = true;
            }
            // Scrolling back can fail when the rebuilt grid has fewer rows than the noted
            // position, or cannot scroll at all; both exceptions are only traced.
            if ( keepScollingRowColumnPosition )
            {
                try {
                    base.View.MeasurementGrid.FirstDisplayedScrollingRowIndex = firstDisplayedRow;
                } catch ( System.ArgumentOutOfRangeException ) {
                    // Sometimes if records are added or deleted and the number of rows in the grid view becomes
                    // smaller than what was previously displayed, an exception is thrown.
                    System.Diagnostics.Trace.WriteLine("ArgumentOutOfRangeException in UpdateMeasurementGrid. Not critical." );
                } catch ( System.InvalidOperationException ) {
                    // ignore this
                    System.Diagnostics.Trace.WriteLine("InvalidOperationException in UpdateMeasurementGrid. Not critical." );
                }
            }
        }

        /// <summary>
        /// Rewrites every cell of one existing row from cd by column name, with the guard set so
        /// the writes are not taken as edits. It is used after MmTypeChanged resets a measurement.
        /// If the measurement has no PMU reference, the row is left as it was.
        /// </summary>
        private void UpdateMeasurementGridRow(int rowIndex, int iM)
        {
            short tmpPMUDevIdx      = 0;
            short tmpPMUIdx         = 0;
            short tmpRefIdx         = 0;
            bool hasPSSFactor       = false;
            double tmpPSSFactor     = 0;

            DataGridViewRow tmpRow = base.View.MeasurementGrid.Rows[rowIndex];
            Measurement tmpMeasurement = cd.Measurements[iM];

            if (! cd.GetAllIndices(tmpMeasurement.ID, ref tmpPMUDevIdx, ref tmpPMUIdx, ref tmpRefIdx) )
            {
                return;
            }

            hasPSSFactor = cd.PSS.GetFactor(tmpMeasurement.ID, out tmpPSSFactor);
            skipMGridCellValueChangedEvent = true;
            tmpRow.Cells["MmID"].Value = tmpMeasurement.ID.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["MmName"].Value = tmpMeasurement.Name;
            tmpRow.Cells["PMUDevName"].Value = cd.PMUDevs[tmpPMUDevIdx].name;
            tmpRow.Cells["PMUID"].Value = cd.PMUDevs[tmpPMUDevIdx].PMUs[tmpPMUIdx].PMUID.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["Index"].Value = cd.PMUDevs[tmpPMUDevIdx].PMUs[tmpPMUIdx].Ref[tmpRefIdx].Index.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["MmType"].Value = tmpMeasurement.Type.ToString();
            tmpRow.Cells["MmUnit"].Value = cd.UT.GetUnit(tmpMeasurement.RefUnitTypeId).ToString();
            tmpRow.Cells["MmArchive"].Value = tmpMeasurement.Archive;
            tmpRow.Cells["MmNominalAct"].Value = tmpMeasurement.Nominal.isActive;
            tmpRow.Cells["MmNominalVal"].Value = tmpMeasurement.Nominal.Value.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["MmLow3Act"].Value = tmpMeasurement.Limit[0].isActive;
            tmpRow.Cells["MmLow3Val"].Value = tmpMeasurement.Limit[0].Value.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["MmLow2Act"].Value = tmpMeasurement.Limit[1].isActive;
            tmpRow.Cells["MmLow2Val"].Value = tmpMeasurement.Limit[1].Value.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["MmLow1Act"].Value = tmpMeasurement.Limit[2].isActive;
            tmpRow.Cells["MmLow1Val"].Value = tmpMeasurement.Limit[2].Value.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["MmHigh1Act"].Value = tmpMeasurement.Limit[3].isActive;
            tmpRow.Cells["MmHigh1Val"].Value = tmpMeasurement.Limit[3].Value.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["MmHigh2Act"].Value = tmpMeasurement.Limit[4].isActive;
            tmpRow.Cells["MmHigh2Val"].Value = tmpMeasurement.Limit[4].Value.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["MmHigh3Act"].Value = tmpMeasurement.Limit[5].isActive;
            tmpRow.Cells["MmHigh3Val"].Value = tmpMeasurement.Limit[5].Value.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["HasPSSFactor"].Value = hasPSSFactor;
            tmpRow.Cells["PSSFactor"].Value = tmpPSSFactor.ToString(CultureInfo.InvariantCulture);
            tmpRow.Cells["iM"].Value = iM.ToString(CultureInfo.InvariantCulture);
            skipMGridCellValueChangedEvent = false;
        }
		
        /// <summary>
        /// When the current cell moves to another measurement row, the ID in column 0 is resolved
        /// to its device and PMU. If they differ from the selection, the selection indices and the
        /// detail pane follow the row. selectedTreeNodeTag is not touched, so the tree and the
        /// grid's scope stay as they were, and the stored status values are shown without
        /// recomputing them.
        /// </summary>
        private void MeasurementGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Row -1 and the last row are left out. When adding is allowed, the last row is the
            // empty new row, whose column 0 has no ID to parse.
            if ( base.View.MeasurementGrid.CurrentCell != null && base.View.MeasurementGrid.CurrentCell.RowIndex != -1 && base.View.MeasurementGrid.CurrentCell.RowIndex != base.View.MeasurementGrid.RowCount - 1)
            {
                uint iD = uint.Parse(base.View.MeasurementGrid[0, base.View.MeasurementGrid.CurrentCell.RowIndex].Value.ToString(), m_CI);
                short tmpPMUDevIdx = -1;
                short tmpPMUIdx = -1;
                short tmpRefIdx = 0;
                bool result = cd.GetAllIndices(iD, ref tmpPMUDevIdx, ref tmpPMUIdx, ref tmpRefIdx);
                if (result)
                {
                    if (idxPMUDev != tmpPMUDevIdx || idxPMU != tmpPMUIdx)
                    {
                        idxPMUDev = tmpPMUDevIdx;
                        idxPMU = tmpPMUIdx;
                        currentPMUDev = cd.PMUDevs[idxPMUDev];
                        currentPMU = currentPMUDev.PMUs[idxPMU];
                        base.View.IdxPMUDev = idxPMUDev;
                        base.View.IdxPMU = idxPMU;
                        base.View.UpdatePMUDevsPMUsInfo(currentPMUDev, currentPMU, pmuDevErrorStatus, pmuErrorStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Applies one user edit of a grid cell to cd. A row whose last column is still empty is a
        /// new row: a measurement is created under the selected PMU and tied to it by a new
        /// reference before the edited value is applied. The column index then picks the property,
        /// and each case writes only on a real change, validating and colouring the cell. At the
        /// end, the change is saved (or only flagged during a paste) and the tree is refreshed when
        /// needed.
        /// </summary>
        private void MeasurementGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
	        string newValue;
            bool hasChanged         = false;
            int iM;
            short tmpErrorStatus    = 0;
            bool isNewRowValue      = false;
            bool infoChanged        = false;
            if ( true == skipMGridCellValueChangedEvent ) {
                return;
            }
            // Adding a new row - short circuit all other events
            
            if (base.View.MeasurementGrid[base.View.MeasurementGrid.ColumnCount - 1, e.RowIndex].Value == null)
            {
                // Adding rows is enabled only with a PMU selected, which is what provides valid
                // idxPMUDev and idxPMU here.
                _pmuConfigService.CreateNewMeasurement(idxPMUDev, idxPMU);
                infoChanged = true;
                // The new measurement is taken as the one at the highest index NoMeasurements.
                // That position and the measurement's ID are written into the row with the guard
                // set.
                iM = cd.NoMeasurements;
                skipMGridCellValueChangedEvent = true;
                base.View.MeasurementGrid[base.View.MeasurementGrid.ColumnCount - 1, e.RowIndex].Value = iM.ToString(CultureInfo.InvariantCulture);
                base.View.MeasurementGrid[0, e.RowIndex].Value = cd.Measurements[iM].ID;

                // NoRef is raised by one, and the new reference goes into slot NoRef, the highest
                // index after the raise.
                short noRefTmp = (short) (cd.PMUDevs[idxPMUDev].PMUs[idxPMU].NoRef + 1);
                cd.PMUDevs[idxPMUDev].PMUs[idxPMU].NoRef = noRefTmp;
                short refIdxTmp; 
                // Example: if other rows of the same type have indices 1 and 3, AdaptRefIndex
                // returns 3 and the new reference gets index 4; with no such rows it returns 0 and
                // the index is 1. The reference and the measurement receive the same index.
                refIdxTmp = AdaptRefIndex(iM, e.RowIndex);
                cd.PMUDevs[idxPMUDev].PMUs[idxPMU].Ref[noRefTmp].Index = ++refIdxTmp;
                cd.Measurements[iM].RefIndex                            = refIdxTmp;

                cd.PMUDevs[idxPMUDev].PMUs[idxPMU].Ref[noRefTmp].RefID = cd.Measurements[iM].ID;
                base.View.MeasurementGrid["Index", e.RowIndex].Value = refIdxTmp;
                base.View.MeasurementGrid["MmType", e.RowIndex].Value = cd.Measurements[iM].Type.ToString();
                skipMGridCellValueChangedEvent = false;

                // NoRef reads 0 after the raise only if it was -1 before, which under the
                // highest-index convention means this is the PMU's first reference; that forces a
                // tree refresh below.
                if (cd.PMUDevs[idxPMUDev].PMUs[idxPMU].NoRef == 0)
                {
                    isNewRowValue = true;
                }
            }
            else {
                // valid rowID found - i.e. initial value is valid.
                iM = int.Parse(base.View.MeasurementGrid[base.View.MeasurementGrid.ColumnCount - 1, e.RowIndex].Value.ToString(),m_CI);
            }
	
            bool cellValueValid = false;

            if ( -1 == e.RowIndex )
            {
                return;
            }

            // A null cell is treated as empty text, which fails every number parse below and
            // matches no enum name.
            if (base.View.MeasurementGrid[e.ColumnIndex, e.RowIndex].Value != null) {
                newValue = base.View.MeasurementGrid[e.ColumnIndex, e.RowIndex].Value.ToString();
            }
            else {
                newValue = "";
            }

            double tmpDouble;
            switch ( e.ColumnIndex )
            {
                // Name: bit 2 is set if the service finds the name not unique; otherwise the
                // status comes from the measurement's own check.
                case 1: //Name
                    if ( cd.Measurements[iM].Name != newValue )
                    {
                        cd.Measurements[iM].Name = newValue;
					    infoChanged = true;
                        string equalName;
                        bool isUnique;
                        isUnique = _pmuConfigService.IsMeasurementNameUnique( cd.Measurements[iM].ID, out equalName );
                        if ( !isUnique ) {
                            tmpErrorStatus += 2;    // name not unique
                        }
                        else {
                            tmpErrorStatus = cd.Measurements[iM].ValidateMeasurement();
					    }
                        base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, false, tmpErrorStatus, 2);
                        forceTreeViewUpdate = true;
                    }
                    break;
                // The column shows the device's name, so an edit renames the device (and its
                // statistics, as the device grid does); bit 128 of the device status is the name.
                case 2: // PMUDevName
                    if ( cd.PMUDevs[idxPMUDev].name != newValue )
                    {
                        cd.statistics_helper.UpdateStatisticPmuDevName( idxPMUDev, cd.PMUDevs[idxPMUDev].name, newValue, cd );
                        cd.PMUDevs[idxPMUDev].name = newValue;
					    infoChanged = true;
					    pmuDevErrorStatus = cd.PMUDevs[idxPMUDev].ValidatePMUDev();
                        base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, false, pmuDevErrorStatus, 128);
                        forceTreeViewUpdate = true;
                    }
                    break;
                case 3: // PMUID
                    short tmpShort = 0;
                    // PMU IDs are parsed with the user interface culture, unlike the invariant
                    // parses elsewhere. An unparsable value leaves the model unchanged and marks
                    // the cell invalid.
                    cellValueValid = System.Int16.TryParse( newValue, NumberStyles.Integer, CultureInfo.CurrentUICulture, out tmpShort);
                    if ( cellValueValid && cd.PMUDevs[idxPMUDev].PMUs[idxPMU].PMUID != tmpShort)
                    {
                        cd.PMUDevs[idxPMUDev].PMUs[idxPMU].PMUID = tmpShort;
					    infoChanged = true;
                    }
					pmuErrorStatus = cd.PMUDevs[idxPMUDev].PMUs[idxPMU].ValidatePMU();
                    base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, !cellValueValid, pmuErrorStatus, 1);
                    break;
                case 4: // Index
                    short tmpShortIdx = 0;
                    cellValueValid = System.Int16.TryParse( newValue, NumberStyles.Integer, CultureInfo.CurrentUICulture, out tmpShortIdx );
                    // GetPMURefIndex finds the slot in the selected PMU's Ref array that points to
                    // this measurement's ID.
                    short tmpRefIdx = cd.GetPMURefIndex(cd.Measurements[iM].ID, (short) idxPMUDev, (short) idxPMU );
                    if (cellValueValid && cd.PMUDevs[idxPMUDev].PMUs[idxPMU].Ref[tmpRefIdx].Index != tmpShortIdx)
                    {
                        cd.PMUDevs[idxPMUDev].PMUs[idxPMU].Ref[tmpRefIdx].Index = tmpShortIdx;
                        cd.Measurements[iM].RefIndex = tmpShortIdx; // worthless but keep for downward compatibilty
					    infoChanged = true;
					    forceTreeViewUpdate = true;
                    }
                    break;
                case 5: // m_type
                    // Enum.IsDefined needs the exact enum name, case included. Example: typing Foo
                    // writes the current type back into the cell without the guard, so the handler
                    // runs again, finds the type unchanged and saves nothing.
                    cellValueValid = Enum.IsDefined( typeof( Measurement.MTypes), newValue );
                    if (cellValueValid && cd.Measurements[iM].Type != StringToEnum<Measurement.MTypes>(newValue)) {
                        cd.Measurements[iM].Type = StringToEnum< Measurement.MTypes >(newValue);
					    infoChanged = true;
                        MmTypeChanged( iM, base.View.MeasurementGrid["MmUnit", e.RowIndex]); //make unit active, clear contents
                        hasChanged = true;
                    }
                    else if (!cellValueValid) {
                        base.View.MeasurementGrid[e.ColumnIndex, e.RowIndex].Value = cd.Measurements[iM].Type.ToString();
                    }
					pmuErrorStatus = cd.Measurements[iM].ValidateMeasurement();
                    base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, !cellValueValid, pmuErrorStatus, 4);
                    forceTreeViewUpdate = true;
                    break;
                case 6:	// Unit
                    // The unit text is mapped to a unit type ID; when the mapping gives 0, the ID
                    // 0 is kept and the cell is emptied.
                    if (cd.Measurements[iM].RefUnitTypeId != cd.UT.GetUnitTypeId(newValue)) {
                        cd.Measurements[iM].RefUnitTypeId = cd.UT.GetUnitTypeId(newValue);     // Add Validation?
					    infoChanged = true;
					    if (cd.UT.GetUnitTypeId(newValue) == 0) {
						    cd.Measurements[iM].RefUnitTypeId = 0;
						    base.View.MeasurementGrid[e.ColumnIndex, e.RowIndex].Value = string.Empty;
					    }
                        forceTreeViewUpdate = true;
                    }
                    break;
                case 7: // Archive
                    // Check box columns deliver bool values, whose text form is True or False, so
                    // comparing with True gives the new state.
                    if (cd.Measurements[iM].Archive != (newValue == "True")) {
                        cd.Measurements[iM].Archive = newValue == "True";     // Add Validation?
                        infoChanged = true;
                    }
                    break;
                case 8: // Nom act
                    if (cd.Measurements[iM].Nominal.isActive != (newValue == "True")) {
                        cd.Measurements[iM].Nominal.isActive = newValue == "True";     // Add Validation?
                        infoChanged = true;
                        hasChanged = true;
                    }
                    break;
                case 9:
					// Numbers are read with the invariant culture, allowing only a leading sign
					// and a decimal point. -1.5 is accepted; 1,5, 1e3 and text with spaces are
					// not, and only mark the cell invalid.
					cellValueValid = double.TryParse(newValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out tmpDouble);
                    if ( cellValueValid && cd.Measurements[iM].Nominal.Value != tmpDouble)
                    {
                        cd.Measurements[iM].Nominal.Value = tmpDouble;
					    infoChanged = true;
                    }
                    base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, !cellValueValid, pmuErrorStatus, 0);
                    break;
                // Limit slots 0 to 5 are, in column order, Low3, Low2, Low1, High1, High2 and
                // High3, each with an active flag column followed by a value column.
                case 10:
                    if (cd.Measurements[iM].Limit[0].isActive != (newValue == "True")) {
                        cd.Measurements[iM].Limit[0].isActive = newValue == "True";     // Add Validation?
                        infoChanged = true;
                        hasChanged = true;
                    }
                    break;
                case 11:
					cellValueValid = double.TryParse(newValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out tmpDouble);
                    if ( cellValueValid && cd.Measurements[iM].Limit[0].Value != tmpDouble)
                    {
                        cd.Measurements[iM].Limit[0].Value = tmpDouble;
					    infoChanged = true;
                    }
                    base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, !cellValueValid, pmuErrorStatus, 0);
                    break;
                case 12:
                    if (cd.Measurements[iM].Limit[1].isActive != (newValue == "True")) {
                        cd.Measurements[iM].Limit[1].isActive = newValue == "True";     // Add Validation?
                        infoChanged = true;
                        hasChanged = true;
                    }
                    break;
                case 13:
					cellValueValid = double.TryParse(newValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out tmpDouble);
                    if ( cellValueValid && cd.Measurements[iM].Limit[1].Value != tmpDouble)
                    {
                        cd.Measurements[iM].Limit[1].Value = tmpDouble;
					    infoChanged = true;
                    }
                    base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, !cellValueValid, pmuErrorStatus, 0);
                    break;
                case 14:
                    if (cd.Measurements[iM].Limit[2].isActive != (newValue == "True")) {
                        cd.Measurements[iM].Limit[2].isActive = (newValue == "True");     // Add Validation?
                        infoChanged = true;
                        hasChanged = true;
                    }
                    break;
                case 15:
					cellValueValid = double.TryParse(newValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out tmpDouble);
                    if ( cellValueValid && cd.Measurements[iM].Limit[2].Value != tmpDouble)
                    {
                        cd.Measurements[iM].Limit[2].Value = tmpDouble;
					    infoChanged = true;
                    }
                    base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, !cellValueValid, pmuErrorStatus, 0);
                    break;
                case 16:
                    if (cd.Measurements[iM].Limit[3].isActive != (newValue == "True")) {
                        cd.Measurements[iM].Limit[3].isActive = (newValue == "True");     // Add Validation?
                        infoChanged = true;
                        hasChanged = true;
                    }
                    break;
                case 17:
					cellValueValid = double.TryParse(newValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out tmpDouble);
                    if ( cellValueValid && cd.Measurements[iM].Limit[3].Value != tmpDouble)
                    {
                        cd.Measurements[iM].Limit[3].Value = tmpDouble;
					    infoChanged = true;
                    }
                    base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, !cellValueValid, pmuErrorStatus, 0);
                    break;
                case 18:
                    if (cd.Measurements[iM].Limit[4].isActive != (newValue == "True")) {
                        cd.Measurements[iM].Limit[4].isActive = (newValue == "True");     // Add Validation?
                        infoChanged = true;
                        hasChanged = true;
                    }
                    break;
                case 19:
					cellValueValid = double.TryParse(newValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out tmpDouble);
                    if ( cellValueValid && cd.Measurements[iM].Limit[4].Value != tmpDouble)
                    {
                        cd.Measurements[iM].Limit[4].Value = tmpDouble;
					    infoChanged = true;
                    }					
                    base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, !cellValueValid, pmuErrorStatus, 0);
                    break;
                case 20:
                    if (cd.Measurements[iM].Limit[5].isActive != (newValue == "True")) {
                        cd.Measurements[iM].Limit[5].isActive = ( newValue == "True");     // Add Validation?
                        infoChanged = true;
                        hasChanged = true;
                    }
                    break;
                case 21:
					cellValueValid = double.TryParse(newValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out tmpDouble);
                    if ( cellValueValid && cd.Measurements[iM].Limit[5].Value != tmpDouble)
                    {
                        cd.Measurements[iM].Limit[5].Value = tmpDouble;
					    infoChanged = true;
                    }
                    base.View.SetPMUsGridCellBgColor(e.RowIndex, e.ColumnIndex, !cellValueValid, pmuErrorStatus, 0);
                    break;
                // There are issues about the column index. columns hidden somehow change the column index - static
                // index do not work in this case - regex did not work

                // case 22 not changeable
                // HasPSSFactor - dirty hack because of regex issue
                case 23: // PSSFactor         
					// PSS factor: a changed nonzero value registers the measurement's PSS
					// reference and stores the factor, while 0 removes the reference instead. The
					// HasPSSFactor column has no case, so edits to it change nothing.
					cellValueValid = double.TryParse(newValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out tmpDouble);
					if ( cellValueValid )
                    {
                    	double tmpDoubleCurrent;
                		cd.PSS.GetFactor(cd.Measurements[iM].ID, out tmpDoubleCurrent);
						if (tmpDoubleCurrent != tmpDouble)
						{
                            if ( 0 != tmpDouble ) {
                            	_pmuConfigService.UpdateMeasurementPSSRefId(iM);
								cd.PSS.SetFactor(cd.Measurements[iM].ID, tmpDouble);
                            }
                            else {
                                _pmuConfigService.DeleteMeasurementPSSRefId(iM);
                            }
                            infoChanged = true;
						}
                    }                    					
                    break;                    
            }
            // After a type change, or a nominal or limit check box change, the HasPSSFactor cell
            // receives the result of UpdateMeasurementHasLimit for this measurement.
            if (hasChanged)
            {
                base.View.MeasurementGrid["HasPSSFactor", e.RowIndex].Value = _pmuConfigService.UpdateMeasurementHasLimit(iM);
            }
            
            // During a paste the save is only flagged; PasteFromClipboard saves once at the end.
            if ( infoChanged && suppressSaveChanges ) {
                suppressedSaveChanges = true;
            }
            if ( infoChanged && (!suppressSaveChanges) ) {
                // The scroll position is kept through the save. The tree is refreshed for a PMU's
                // first reference or a flagged change, and the PMU node is then reselected so the
                // selection survives the refill.
                keepScollingRowColumnPosition = true;
                cd.SaveChanges( eProjectUpdateType.SaveData );								
                keepScollingRowColumnPosition = false;
                if ( isNewRowValue || forceTreeViewUpdate)     // update treeview, if any change concerned GUI relevant stuff
                {
                    _pmuConfigService.UpdatePMUDevsTreeView();
                    if ( -1 != idxPMUDev && -1 != idxPMU ) {
                        base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(cd.PMUDevs[idxPMUDev].PMUs[idxPMU]);  //update pmu node
                    }
                    forceTreeViewUpdate = false;
                }
            }
        }

        private void MeasurementGrid_Scroll(object sender, ScrollEventArgs e)
        {
        }
		
        /// <summary>
        /// Removes the deleted row's measurement: first the selected PMU's reference to its ID,
        /// then the measurement at the row's stored position; it then saves and reselects the PMU
        /// node in the refreshed tree. Rows never stored to cd (empty last column) are skipped.
        /// Deleting is allowed only with a PMU selected, so both indices are valid.
        /// </summary>
        private void MeasurementGrid_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (e.Row.Cells[base.View.MeasurementGrid.ColumnCount - 1].Value != null)
            {
                int iM = int.Parse(e.Row.Cells[base.View.MeasurementGrid.ColumnCount - 1].Value.ToString(),m_CI);
                uint iD = uint.Parse(e.Row.Cells[0].Value.ToString(),m_CI);
                _pmuConfigService.DeletePMUMeasurementRefID(idxPMUDev, idxPMU, iD);
                _pmuConfigService.DeleteMeasurement(iM);
                cd.SaveChanges( eProjectUpdateType.SaveData );								
                _pmuConfigService.UpdatePMUDevsTreeView();
                base.View.PmuTreeView.SelectedNode = _pmuConfigService.FindTreeNodeByTag(cd.PMUDevs[idxPMUDev].PMUs[idxPMU]);  //update pmu node
            }
        }


        /// <summary>
        /// Returns the highest reference index among the other stored rows whose measurement has
        /// the same type as measurement iM, or 0 if there is none. The current row and the empty
        /// new row are skipped, and rows with an empty Index cell do not count.
        /// </summary>
        private short AdaptRefIndex(int iM, int currentRowIndex)
        {
        	short retVal = 0;
            foreach (DataGridViewRow tmpRow in base.View.MeasurementGrid.Rows)
            {
                if (!tmpRow.IsNewRow && tmpRow.Index != currentRowIndex)
                {
                    // The last column holds a position in cd.Measurements, so it indexes the array
                    // directly.
                    uint tmpId = uint.Parse(tmpRow.Cells[base.View.MeasurementGrid.ColumnCount - 1].Value.ToString(),m_CI);
                    if (cd.Measurements[tmpId].Type == cd.Measurements[iM].Type &&
                        tmpRow.Cells["MmType"].Value != null &&
                        !string.IsNullOrEmpty(tmpRow.Cells["Index"].Value.ToString()))
                        {
                        	short refIdx = Int16.Parse(tmpRow.Cells["Index"].Value.ToString(),m_CI);
                            retVal = Math.Max(refIdx, retVal);
                        }
                }
            }
            return retVal;
        }
		
        /// <summary>
        /// Prefills a new row with the selected device name and PMU ID (columns 2 and 3) and the
        /// unit choices of an Analog measurement. The guard is set so the prefill is not taken as
        /// an edit.
        /// </summary>
        private void MeasurementGrid_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {		
			skipMGridCellValueChangedEvent = true;

			if ( -1 != idxPMUDev ) {
                e.Row.Cells[2].Value = cd.PMUDevs[idxPMUDev].name;
            }
            if ( -1 != idxPMU ) {
                e.Row.Cells[3].Value = cd.PMUDevs[idxPMUDev].PMUs[idxPMU].PMUID;
            }
            UpdateMmUnitComboBoxEntries(e.Row.Cells["MmUnit"], Measurement.MTypes.Analog, false);
            skipMGridCellValueChangedEvent = false;
        }

        /// <summary>
        /// Replaces the unit choices of a combo box cell for a measurement type. The value is
        /// lifted off before the list is cleared, because a combo cell whose value is missing from
        /// its items raises DataError, and it is put back afterwards unless removeValue is set.
        /// </summary>
        private void UpdateMmUnitComboBoxEntries(DataGridViewCell mmUnitCell, Measurement.MTypes mType, Boolean removeValue) {
            DataGridViewComboBoxCell cell = mmUnitCell as DataGridViewComboBoxCell;
            Object tmpVal = cell.Value;
            skipMGridCellValueChangedEvent = true;
            cell.Value = null;
            cell.Items.Clear();
        
            // When the current value is the text ?, Unit[0] is also added as an entry, unless the
            // value is being removed.
            if ( tmpVal != null && tmpVal.ToString() == "?" && !removeValue ) {
                cell.Items.Add(UnitTypes.Unit[0]);
            }
            // Phasor and Analog get Unit[1] and Unit[2]; Digital gets Unit[1] to Unit[8];
            // Indicator gets no entries and loses its value; any type not listed gets an empty
            // list but keeps its value.
            switch (mType)
            {
                // Phasors (the type of every new measurement) take current and voltage like Analog.
                case Measurement.MTypes.Phasor:
                case Measurement.MTypes.Analog:
                    cell.Items.Add(UnitTypes.Unit[1]);
                    cell.Items.Add(UnitTypes.Unit[2]);
                    break;
                case Measurement.MTypes.Digital:
                    cell.Items.Add(UnitTypes.Unit[1]);
                    cell.Items.Add(UnitTypes.Unit[2]);
                    cell.Items.Add(UnitTypes.Unit[3]);
                    cell.Items.Add(UnitTypes.Unit[4]);
                    cell.Items.Add(UnitTypes.Unit[5]);
                    cell.Items.Add(UnitTypes.Unit[6]);
                    cell.Items.Add(UnitTypes.Unit[7]);
                    cell.Items.Add(UnitTypes.Unit[8]);
                    break;
                case Measurement.MTypes.Indicator:
                    tmpVal = null;
                    break;
            }
            if ( !removeValue ) {
                cell.Value = tmpVal;
            }
            skipMGridCellValueChangedEvent = false;
        }

		/// <summary>
		/// Called after a measurement's type has changed in the grid; the unit list is rebuilt for
		/// the new type with the value removed. Switching to Indicator also sets unit type 9, turns
		/// off and zeroes the nominal and all six limits, rewrites the whole row, and writes
		/// Unit[9] into the unit cell.
		/// </summary>
		void MmTypeChanged(int iM, DataGridViewCell mmUnitCell)
		{
		    DataGridViewComboBoxCell cell = mmUnitCell as DataGridViewComboBoxCell;
            Measurement tmpM = cd.Measurements[iM];
            Measurement oldM = (Measurement) tmpM.Clone();
            UpdateMmUnitComboBoxEntries(mmUnitCell, tmpM.Type, true);

			switch ( tmpM.Type )
			{
				case Measurement.MTypes.Analog: //make unit
					break;
				case Measurement.MTypes.Digital: //digital gets value per bit
					break;
				case Measurement.MTypes.Indicator:
					tmpM.RefUnitTypeId = 9;
					tmpM.Nominal.isActive = false;
					tmpM.Nominal.Value = 0;
					tmpM.Limit[0].isActive = false;
					tmpM.Limit[0].Value = 0;
					tmpM.Limit[1].isActive = false;
					tmpM.Limit[1].Value = 0;
					tmpM.Limit[2].isActive = false;
					tmpM.Limit[2].Value = 0;
					tmpM.Limit[3].isActive = false;
					tmpM.Limit[3].Value = 0;
					tmpM.Limit[4].isActive = false;
					tmpM.Limit[4].Value = 0;
					tmpM.Limit[5].isActive = false;
					tmpM.Limit[5].Value = 0;
					UpdateMeasurementGridRow( mmUnitCell.RowIndex, iM);
                    cell.Value = UnitTypes.Unit[9];
					break;
			}
		}

        /// <summary>
        /// Parses an enum name. An undefined name is logged, and default(T), the enum's zero value,
        /// is returned instead of an exception being thrown.
        /// </summary>
        private static T StringToEnum<T>(string name)
        {
            if (Enum.IsDefined(typeof(T), name))
                return (T)Enum.Parse(typeof(T), name);
            LogEntry log = new LogEntry();
            log.Message = string.Format(CultureInfo.InvariantCulture,
                "{0} not valid for enum type {1}", name, typeof(T));
            log.Categories.Add("PMUConfigModule");
            Logger.Write(log);
            return default(T);
        }

        /// <summary>
        /// Copies the selected cells in the grid's own clipboard format and returns true only if
        /// data was placed on the clipboard. No selection or no content gives false; a clipboard
        /// failure shows a message and also gives false.
        /// </summary>
        public bool CopyToClipboard() {
            if (base.View.MeasurementGrid.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                DataObject dataObj;
                try {
                    dataObj = base.View.MeasurementGrid.GetClipboardContent();
                    if(dataObj != null) {
                        Clipboard.SetDataObject(dataObj);
                        return true;
                    }
                    else {
                        return false;
                    }
                } catch ( ExternalException ) {
                    String messageBoxText   = "The Clipboard could not be accessed. Please try again.";
                    String caption          = "No Access to Clipboard";
                    MessageBoxButtons button    = MessageBoxButtons.OK;
                    MessageBoxIcon icon         = MessageBoxIcon.Hand;
                    System.Windows.Forms.MessageBox.Show(messageBoxText, caption, button, icon);
                    return false;
                }
            }
            else {
                return false;
            }
        }

        private void MeasurementGrid_KeyDown(object sender, KeyEventArgs e)
		{
            // Ctrl+C and Ctrl+Insert copy, and Handled follows the result, so a failed copy leaves
            // the key to the grid. Ctrl+V and Shift+Insert paste without marking the key handled.
            if ( (e.Control && e.KeyCode == Keys.C) | (e.Control && e.KeyCode == Keys.Insert) ) {
                e.Handled = this.CopyToClipboard();
                return;
            } 
            if ( (e.Control && e.KeyCode == Keys.V) | (e.Shift && e.KeyCode == Keys.Insert) )  {
                PasteFromClipboard();
            }
		}

        /// <summary>
        /// Sets a pasted check box state only when it differs from the current one, for both value
        /// types: bool cells take the bool, and text cells take the invariant text form of the
        /// bool.
        /// </summary>
        void CheckCellPasted(int col, int row, Boolean checkstate) {
            DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell) base.View.MeasurementGrid[col, row];
            if (cb.ValueType == typeof(Boolean)) {
                if ( cb.Value == null || (Boolean) cb.Value != checkstate ) {
                    cb.Value = checkstate;
                }
            }
            else if (cb.ValueType == typeof(String)) {
                if ( cb.Value == null || String.Equals("false", cb.Value) && checkstate || String.Equals("true", cb.Value )&& !checkstate ) {
                    cb.Value = checkstate.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
		#endregion
	}
}
