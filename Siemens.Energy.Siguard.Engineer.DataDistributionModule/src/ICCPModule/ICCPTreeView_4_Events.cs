/*
 * A tree panel lists event objects, picks an icon for each node and announces the node the user
 * selects. The presenter arrives through the Presenter setter and is told the view is ready on
 * load; it then feeds trees to FillTreeView2, which rebuilds the control through the recursive
 * AddNodes2. The selected node is kept in treenodecurrent_dd, which also moves the gray highlight.
 * A mouse-up, or a selection not made by the mouse, builds a key for the node and raises
 * DataDistributionTreeNodeSelected. Project save and update notifications restore the selection
 * after a reload and reset the cursor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;

using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;

using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.ProjectService;
using DD_TYPE = PDP_CONFIG.tIncidenceKey;

namespace Siemens.Energy.Siguard.Engineer.ICCPModule
{
    [SmartPart]
    public partial class ICCPTreeView_4_Events : UserControl, IICCPTreeView
    {
      
        #region ctor

        /// <summary>
        /// Only builds the child controls; _presenter stays null until the Presenter setter runs.
        /// </summary>
        public ICCPTreeView_4_Events()
        {
            InitializeComponent();
        }
        #endregion
        /// <summary>
        /// OnViewReady runs before the base Load handlers and uses _presenter without a null check,
        /// so the Presenter setter must have run before the control loads.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Backing field of treenodecurrent_dd; it is the only node this code paints light gray.
        /// </summary>
        private TreeNode tncurrent;
        /// <summary>
        /// Tree type of the last node that MouseUp classified; both handlers send it as the sender
        /// of the selection event.
        /// </summary>
        private TreeTypes ttcurrent;
        /// <summary>
        /// True only while MouseUp assigns SelectedNode, so AfterSelect leaves the announcement to
        /// MouseUp.
        /// </summary>
        private bool m_SelectingFromMouseUp;
        public TreeTypes treetypecurrent
        {set{ttcurrent = value;} 
        get { return ttcurrent;}}
      

        /// <summary>
        /// Moves the highlight: the old node turns white only when a different node (or null) is
        /// assigned, and the new non-null node turns light gray. Assigning null clears the
        /// highlight without setting a new one.
        /// </summary>
        public TreeNode treenodecurrent_dd
        {
            set
            {
                try
                {
                    if (tncurrent != null)
                        if (value != tncurrent)
                        {
                            tncurrent.BackColor = Color.White;
                        }
                    tncurrent = value;
                    if (tncurrent != null)
                    {
                        tncurrent.BackColor = Color.LightGray;
                    }

                }
                catch (Exception e)
                {
                    Siemens.Energy.Siguard.Engineer.Common.Library.ErrorInfoHandler.Show(e.StackTrace + e.Message, " ICCPTreeView ");
                    throw;
                }
            }
            // Each read paints the current node light gray again, so any code that reads the
            // property also restores the highlight.
            get { if (tncurrent != null) { tncurrent.BackColor = Color.LightGray; } return tncurrent; }
        }

        #region Events
        /// <summary>
        /// Raised through the event broker to subscribers in the same WorkItem. The sender is a
        /// TreeTypes value, not this control, and the argument is an EventArgs&lt;string&gt; with
        /// the node's key.
        /// </summary>
        [EventPublication("DataDistributionTreeNodeSelected", PublicationScope.WorkItem)]
        public event EventHandler<System.EventArgs> ICCPTreeNodeSelected;

        /// <summary>
        /// Turns a project save into a DD project update and hands it straight to
        /// OnUpdateProjectData, so a save reselects the node the same way an update does.
        /// </summary>
        [EventSubscription("ProjectSave")]
        public void OnProjectSave(object sender, System.EventArgs e)
        {
            try
            {
                Siemens.Energy.Siguard.Engineer.Common.Interfaces.sProjectUpdateData d = new Engineer.Common.Interfaces.sProjectUpdateData();
                d.Reason = Engineer.Common.Interfaces.eProjectUpdateReason.ProjectSave;
                d.UpdateType = Engineer.Common.Interfaces.eProjectUpdateType.DD;
                OnUpdateProjectData(this, new Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Siemens.Energy.Siguard.Engineer.Common.Interfaces.sProjectUpdateData>(d));
            }
            catch (Exception ex)
            {
                Siemens.Energy.Siguard.Engineer.Common.Library.ErrorInfoHandler.Show(ex.Message + ex.StackTrace, "ICCPTreeView.OnProjectSave");
                throw;
            }
        }
        /// <summary>
        /// Reacts only to DD and Null updates. Other update types return right after the cursor
        /// reset.
        /// </summary>
        [EventSubscription("ProjectUpdate" ), ]
        public void OnUpdateProjectData(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Siemens.Energy.Siguard.Engineer.Common.Interfaces.sProjectUpdateData> e)
        {
            // The reset comes before the type filter, so a wait cursor set by EggPtr is cleared by
            // every update, including ignored ones.
            this.Cursor = Cursors.Default;
            if (e.Data.UpdateType != Siemens.Energy.Siguard.Engineer.Common.Interfaces.eProjectUpdateType.DD
                && e.Data.UpdateType != Siemens.Energy.Siguard.Engineer.Common.Interfaces.eProjectUpdateType.Null) { return; }
            try
            {

                if (treenodecurrent_dd != null)
                {
                    // The helper returns the node in the rebuilt tree that stands for the current
                    // node. When assigning it changes the selection, AfterSelect fires with a
                    // non-mouse action, updates treenodecurrent_dd and publishes the selection
                    // again.
                    iccpTree_2ndPage.SelectedNode = TreeNodeHelper.GetNewTreeNode_AfterUpdateTV(treenodecurrent_dd, iccpTree_2ndPage);
                    string tag;
                    if (treenodecurrent_dd.Parent == null)
                        tag = DD_LEVEL.DD.ToString();
                    else if (treenodecurrent_dd.Parent.Parent == null)
                        tag = " " + DD_LEVEL.OUT.ToString();
                    else
                        tag = " " + DD_LEVEL.IN.ToString() + " @" + treenodecurrent_dd.Parent.Tag.ToString();
                    if (treenodecurrent_dd != null && treenodecurrent_dd.Tag != null)
                        tag = tag + " @" + treenodecurrent_dd.Tag.ToString() + " ";
                }
                // Also reached when nothing is selected, so the cursor is reset in every case that
                // gets past the type filter.
                ResetEggPtr();
            }
            catch (Exception ex)
            {
                Siemens.Energy.Siguard.Engineer.Common.Library.ErrorInfoHandler.Show(ex.Message + ex.StackTrace, "ICCPTreeView.OnUpdateProjectData");
                throw;
            }
        }
        #endregion



        #region IICCPTreeView Members

        /// <summary>
        /// Only the event-object tree (tree4_2nd_page_EventObjects) fills this panel. Any other type is ignored and leaves the
        /// tree as it is.
        /// </summary>
        public void FillTreeView2(TreeNode<Leaf> tree, TreeTypes eTypeOfTree)
        {
            // Any other tree type falls through the switch and leaves the tree unchanged.
            switch (eTypeOfTree)
            {
                case TreeTypes.tree4_2nd_page_EventObjects:
                    FillTreeView2(iccpTree_2ndPage, tree, eTypeOfTree);
                    break;
            }
        }

        #endregion
        /// <summary>
        /// Wraps BeginUpdate/EndUpdate in IDisposable, so a using block suspends repainting and
        /// always resumes it, even on an early return or an exception.
        /// </summary>
        private class TreeViewUpdate : IDisposable
        {
            TreeView TreeView;

            public TreeViewUpdate(TreeView TreeView)
            {
                this.TreeView = TreeView;
                TreeView.BeginUpdate();
            }

            public void Dispose()
            {
                TreeView.EndUpdate();
            }
        }
        /// <summary>
        /// Shows the wait cursor. ResetEggPtr or the next accepted project update puts the default
        /// cursor back.
        /// </summary>
        public void EggPtr()
        {
            this.Cursor = Cursors.WaitCursor;
        }
        public void ResetEggPtr()
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the whole control from the data tree, with repainting suspended for the whole
        /// rebuild.
        /// </summary>
        private void FillTreeView2(TreeView TreeView, TreeNode<Leaf> tree, TreeTypes eTypeOfTree )
        {
            object oSelected = null;
            // The tag is taken before Clear, because Clear discards the selected node.
            if (TreeView.SelectedNode != null) { oSelected = TreeView.SelectedNode.Tag; }
            using (new TreeViewUpdate(TreeView))
            {
                TreeView.Nodes.Clear();
                // A null tree leaves the control empty. The using block still calls EndUpdate on
                // this return.
                if (tree == null) { return; }
                AddNodes2(TreeView.Nodes, tree, oSelected);
                TreeView.ExpandAll();
            }
        }

        /// <summary>
        /// Invariant culture, so the numeric ids below are parsed the same whatever the user's
        /// regional settings are.
        /// </summary>
        private static System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Indices into imageList4Group. For example, 13 is the image keyed "ICCPServer.png" and 0
        /// the one keyed "MeasuringGroup.png". Reordering the image list changes which icon each
        /// constant shows.
        /// </summary>
        private const Int32 INDEX_4_PMUDEVICE = 3;
        private const Int32 INDEX_4_ARCHIVE_100 = 5;
        private const Int32 INDEX_4_ARCHIVE_50 = 6;
        private const Int32 INDEX_4_ARCHIVE_90 = 7;
        private const Int32 INDEX_4_ISD = 9;
        private const Int32 INDEX_4_PSR = 10;
        private const Int32 INDEX_4_ICCP = 13;
        private const Int32 INDEX_4_OPC = 14;
        private const Int32 INDEX_4_PMU = 0;

        /// <summary>
        /// Adds the children of parent under nodes depth-first and recurses before it sets each
        /// node's icon. It returns the node whose data object equals oSelected, with a deeper match
        /// overriding a shallower one, or null.
        /// </summary>
        private TreeNode AddNodes2(TreeNodeCollection nodes, TreeNode<Leaf> parent, object oSelected)
        {
            TreeNode nodecurrent = null;
             List<ValidationInfo> errorList = new List<ValidationInfo>();

            foreach (TreeNode<Leaf> child in parent.Children)
            {
                var childValue = child.Node._name;
                // Add returns a node that is already attached, so Level and Parent below already
                // reflect its place in the control.
                TreeNode node = nodes.Add(childValue);
                Int32 i4_Level = -1;
                // Convert.ToInt32 throws FormatException for a non-integer id. A level-1 id and a
                // level-2 parent's id must therefore be integers, while a non-numeric level-2
                // child id only falls back to -1.
                if (node.Level == 2)
                {
                    i4_Level = Int32.TryParse(child.Node._id, out i4_Level) ? i4_Level : -1; 
                    Int32 i4_Level2 = Convert.ToInt32(parent.Node._id,m_Ci );
                }
                else if (node.Level == 1)
                {
                    Int32 i4_Level1 = Convert.ToInt32(child.Node._id, m_Ci);
                }
                else if (node.Level == 0)
                {
                    node.Tag = node.Name; 
                }

                var childKey = child.Node._id;
               
                node.Name = childValue;
                // The tooltip shows the id unless the id is all digits: for "42" the first digit
                // run equals the whole key and the tooltip is cleared, and for "PMU42" the run
                // "42" differs, so the tooltip stays "PMU42".
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("[0-9]+");
                System.Text.RegularExpressions.MatchCollection mc = r.Matches(childKey);
                node.ToolTipText = childKey;
                foreach (System.Text.RegularExpressions.Match m in mc)
                {
                    if (childKey == m.Value)
                    {
                        node.ToolTipText = "";
                    }
                    break;
                }

                // The id becomes the tag. The selection keys and GetNewTreeNode_AfterUpdateTV
                // later read it from here.
                node.Tag = childKey;
                if (child == oSelected)
                    nodecurrent = node;

                // Children are built first, so a match found deeper replaces one found at this
                // level.
                var n = AddNodes2(node.Nodes, child, oSelected);
                if (n != null)
                    nodecurrent = n;

                // Image 2 ("Folder.ico") is the default; it stays for any name that neither lookup
                // below maps.
                node.SelectedImageIndex = 2;
                node.ImageIndex = 2;

                // "dummy" stands in for a root's missing parent, so the parent lookup can run
                // without a null check.
                string nodeParentName = "dummy";
                if (node.Parent != null)
                    nodeParentName = node.Parent.Name;
                PDP_CONFIG.tElementType type1;
                bool bOk2 = true;

                // The node's own name is tried first, then its parent's name, so a child of a
                // typed node takes the parent's icon. For example, a child under a node named for
                // the ICCP type gets INDEX_4_ICCP.
                if (ICCP_HELPER.etype4text.TryGetValue(node.Name, out type1))
                {
                }
                else if (ICCP_HELPER.etype4text.TryGetValue(nodeParentName, out type1))
                {
                }
                else
                    bOk2 = false;

                // Types not listed in this switch keep the folder icon.
                if (bOk2)
                {
                    switch (type1)
                    {
                        case PDP_CONFIG.tElementType.PSR:
                            node.ImageIndex = INDEX_4_ARCHIVE_50;
                            node.SelectedImageIndex = INDEX_4_ARCHIVE_50;
                            break;
                        case PDP_CONFIG.tElementType.ICCP:

                            node.ImageIndex = INDEX_4_ICCP;
                            node.SelectedImageIndex = INDEX_4_ICCP;
                            break;
                        case PDP_CONFIG.tElementType.IslandDetection:
                            node.ImageIndex = INDEX_4_ISD;
                            node.SelectedImageIndex = INDEX_4_ISD;
                            break;

                        case PDP_CONFIG.tElementType.OPC:
                            node.ImageIndex = INDEX_4_OPC;
                            node.SelectedImageIndex = INDEX_4_OPC;
                            break;
                        case PDP_CONFIG.tElementType.PMUdevice:
                            node.ImageIndex = INDEX_4_PMU;
                            node.SelectedImageIndex = INDEX_4_PMU;
                            break;
                        case PDP_CONFIG.tElementType.PMUInputSignal:
                        case PDP_CONFIG.tElementType.PMUOutputSignal:
                            node.ImageIndex = INDEX_4_PMUDEVICE;
                            node.SelectedImageIndex = INDEX_4_PMUDEVICE;
                            break;

                        case PDP_CONFIG.tElementType.USER_DEFINED: 
                            node.ImageIndex = INDEX_4_PSR; 
                            node.SelectedImageIndex = INDEX_4_PSR; 
                            break;
                    }
                }
                else if (Enum.IsDefined(typeof(DD_TYPE), node.Name))
                {
                    // Reached only when neither name is in etype4text. Enum.IsDefined matches
                    // member names exactly, case included, so a differently cased name keeps the
                    // folder icon.
                    DD_TYPE e4Type = (DD_TYPE)Enum.Parse(typeof(DD_TYPE), node.Name);
                    switch (e4Type)
                    {
                        case DD_TYPE.pre_sys:
                        case DD_TYPE.pre_sys_extended:
                        case DD_TYPE.PSRMeasDeviceSysConAbs:
                        case DD_TYPE.PSRMeasDeviceSysConRel:
                        case DD_TYPE.PSRMeasGridDelta:
                        case DD_TYPE.PSRMeasGridDeltaZone:
                        case DD_TYPE.PSRMeasPairs:
                        case DD_TYPE.PSRMeasSysDeltaZone:
                        case DD_TYPE.Sys:
                        case DD_TYPE.SysAndMeasZone:
                        case DD_TYPE.SysMitZonen:
                        case DD_TYPE.Sys_Extended:
                           
                            node.ImageIndex = INDEX_4_ARCHIVE_50;
                            node.SelectedImageIndex = INDEX_4_ARCHIVE_50;
                            break;

                        case DD_TYPE.MaxMinOfMeasDevice:
                        case DD_TYPE.MaxMinOfDelta:
                            node.ImageIndex = INDEX_4_ARCHIVE_100;
                            node.SelectedImageIndex = INDEX_4_ARCHIVE_100;
                            break;

                        case DD_TYPE.NumOfEntryInEachArchive:
                        case DD_TYPE.NumofEntrinEachArchive:
                            node.ImageIndex = INDEX_4_ARCHIVE_90;
                            node.SelectedImageIndex = INDEX_4_ARCHIVE_90;
                            break;

                        case DD_TYPE.PSRSpecialDevices:
                        case DD_TYPE.PMUController_V2_5:
                            node.ImageIndex = INDEX_4_ARCHIVE_50;
                            node.SelectedImageIndex = INDEX_4_ARCHIVE_50;
                            break;
                        case DD_TYPE.ICCPClient:
                            node.ImageIndex = INDEX_4_ICCP;
                            node.SelectedImageIndex = INDEX_4_ICCP;
                            break;
                        case DD_TYPE.ICCPClientFilter:
                        case DD_TYPE.ISD:
                        case DD_TYPE.IslandDetection:
                        case DD_TYPE.Islands:
                        case DD_TYPE.MaxOfAbsOnline:
                        case DD_TYPE.MaxOfAbsOnlineX:
                        case DD_TYPE.MaxOfAbsOnlineY:
                            node.ImageIndex = INDEX_4_ISD;
                            node.SelectedImageIndex = INDEX_4_ISD;
                            break;
                        case DD_TYPE.OPCHost:
                            node.ImageIndex = INDEX_4_OPC;
                            node.SelectedImageIndex = INDEX_4_OPC;
                            break;
                        case DD_TYPE.pmu_lst:
                        case DD_TYPE.pmu_sig:
                        case DD_TYPE.StateEstimator:
                            node.ImageIndex = INDEX_4_PMU;
                            node.SelectedImageIndex = INDEX_4_PMU;
                            break;
                        case DD_TYPE.plotpmu:
                        case DD_TYPE.ptpmu:
                        case DD_TYPE.srpmu:
                        case DD_TYPE.stpmu:
                        case DD_TYPE.vavgpmu:
                        case DD_TYPE.xpmu:
                        case DD_TYPE.refpmu:
                            node.ImageIndex = INDEX_4_PSR;
                            node.SelectedImageIndex = INDEX_4_PSR;
                            break;

                           
                    }
                }



            }
            // FillTreeView2 ignores the returned node, so nothing reselects it automatically.
            return nodecurrent;
        }

        /// <summary>
        /// Always records the node as current. It publishes only for selections not made by the
        /// mouse, such as keyboard moves or a programmatic assignment from OnUpdateProjectData.
        /// </summary>
        private void iccpTree_2ndPage_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treenodecurrent_dd = e.Node;
            // A selection made by a click or by MouseUp is announced in MouseUp, with the tree
            // type of the new node.
            if (m_SelectingFromMouseUp || e.Action == TreeViewAction.ByMouse) { return; }
            // Key by depth: a root gives "DD", a second-level node " OUT", and deeper nodes " IN
            // @<parent tag>". Then " @<tag> <FullPath>" is appended. For tag "7" under parent tag
            // "3" at path "ICCP\A\B", the key is " IN @3 @7 ICCP\A\B".
            string strKey;
            if (treenodecurrent_dd.Parent == null)
                strKey = DD_LEVEL.DD.ToString();
            else if (treenodecurrent_dd.Parent.Parent == null)
                strKey = " " + DD_LEVEL.OUT.ToString();
            else
                strKey = " " + DD_LEVEL.IN.ToString() + " @" + treenodecurrent_dd.Parent.Tag.ToString();

            strKey += " @" + ((treenodecurrent_dd.Tag != null) ? treenodecurrent_dd.Tag.ToString() : "") + " " + treenodecurrent_dd.FullPath;
            // Only the Island type sends the built key. Every other type sends
            // TreeNodeHelper.ToString of the node. treetypecurrent is whatever the last MouseUp
            // classified.
            if( treetypecurrent != TreeTypes.Island)
                ICCPTreeNodeSelected(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
            else
                ICCPTreeNodeSelected(treetypecurrent, new EventArgs<string>(strKey));
               
            strKey = strKey.Trim();
        }

       

        private void toolStripButton_Test_Click(object sender, System.EventArgs e)
        {
        }

        private void iccpTree_2ndPage_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// The dragged data is the node's TreeNodeHelper text, so a drop target receives a string
        /// and can copy or move it.
        /// </summary>
        private void iccpTree_2ndPage_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Item;
            string text = TreeNodeHelper.ToString(node);
            DoDragDrop(text, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// Selects the node under the pointer for either mouse button, classifies it by its path
        /// and announces it. A click on empty space clears the current node.
        /// </summary>
        private void iccpTree_2ndPage_MouseUp(object sender, MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);
            TreeNode nodeAt = iccpTree_2ndPage.GetNodeAt(p);
            if (nodeAt != null)
            {
                // The flag is reset in finally, so an exception in an AfterSelect handler cannot
                // leave later selections unannounced.
                m_SelectingFromMouseUp = true;
                try { iccpTree_2ndPage.SelectedNode = nodeAt; }
                finally { m_SelectingFromMouseUp = false; }

                     MouseButtons relButton = e.Button;
                treenodecurrent_dd = nodeAt;
                // Order matters. A path starting with "Island" (also "Islands…") is Island.
                // "Islands" or "IslandDetetction" anywhere after the start comes next, then "ICCP"
                // anywhere. Exactly "OPC" is OPC and "OPC\…" is OPCPATH. Any other path returns
                // without publishing, but the node stays current.
                if (nodeAt.FullPath.IndexOf(TreeTypes.Island.ToString()) == 0)treetypecurrent = TreeTypes.Island;
                else if (nodeAt.FullPath.IndexOf(TreeTypes.Islands.ToString()) > 0) treetypecurrent = TreeTypes.Islands;
                else if (nodeAt.FullPath.IndexOf(TreeTypes.IslandDetetction.ToString()) > 0) treetypecurrent = TreeTypes.IslandDetetction;
                else if (nodeAt.FullPath.IndexOf(TreeTypes.ICCP.ToString()) >= 0) treetypecurrent = TreeTypes.ICCP;
                else if (nodeAt.FullPath == TreeTypes.OPC.ToString())treetypecurrent = TreeTypes.OPC;
                else if (nodeAt.FullPath.IndexOf(TreeTypes.OPC.ToString()) == 0) treetypecurrent = TreeTypes.OPCPATH;
                else return;
                // Same key rule as in AfterSelect. For a root node "ICCP" with tag "5", the key is
                // "DD @5 ICCP".
                string strKey;
                if (treenodecurrent_dd.Parent == null)
                    strKey = DD_LEVEL.DD.ToString();
                else if (treenodecurrent_dd.Parent.Parent == null)
                    strKey = " " + DD_LEVEL.OUT.ToString();
                else
                    strKey = " " + DD_LEVEL.IN.ToString() + " @" + treenodecurrent_dd.Parent.Tag.ToString();

                strKey += " @" + ((treenodecurrent_dd.Tag != null) ? treenodecurrent_dd.Tag.ToString() : "") + " " + treenodecurrent_dd.FullPath;
                if (treetypecurrent != TreeTypes.Island)
                    ICCPTreeNodeSelected(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));

                else
                    ICCPTreeNodeSelected(treetypecurrent, new EventArgs<string>(strKey));

                strKey = strKey.Trim();
                return;
            }
             // The setter repaints the old node white, so clicking empty space also removes the
             // highlight.
             treenodecurrent_dd = null;
        }
        #region IView Members

        /// <summary>
        /// Write-only, because the container injects a new presenter when the part is built.
        /// Dispose disposes it along with the components.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification="CAB")]
        [CreateNew]
        public ICCPTreeViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Links the presenter back to this view before OnLoad calls OnViewReady.
                _presenter.View = this;
            }
        }

        #endregion
    }
}
