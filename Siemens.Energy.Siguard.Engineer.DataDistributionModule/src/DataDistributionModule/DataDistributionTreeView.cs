/*
 * Shows the communication interfaces as a tree with a toolbar and context menu, and announces the
 * user's selections and New, Duplicate, Delete and Test commands as event-broker topics. A caller
 * passes a leaf tree to FillTreeView4LeftHandSide, which rebuilds the nodes with validation icons
 * and tooltips and then restores the selection on the new nodes. Mouse clicks and keyboard
 * selection both end in treenodecurrent_dd, whose setter enables or disables the commands for that
 * node. The command handlers read the current node and treetypecurrent, publish a string
 * describing the node, and then clear the current node. The presenter must be injected before
 * OnLoad, because OnLoad and several handlers call into it.
 */
namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.Utility;
    using Microsoft.Practices.ObjectBuilder;
    using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
    using Siemens.Energy.Siguard.Engineer.Common.Library;
    using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

    /// <summary>
    /// Marks the control as a smart part so the composite UI framework can host it and wire its
    /// event publications and subscriptions.
    /// </summary>
    [SmartPart]
    public class DataDistributionTreeView : UserControl, IDataDistributionTreeView {
        /// <summary>
        /// Invariant culture so that numeric ids in leaf nodes parse the same way on every machine
        /// locale.
        /// </summary>
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Backing field of treenodecurrent_dd; write it through the property so the highlight and
        /// command enablement stay in step.
        /// </summary>
        private TreeNode tncurrent;
        /// <summary>
        /// Tree type of the current selection; it picks the page in MouseUp and decides whether
        /// handlers send the level string or TreeNodeHelper's text.
        /// </summary>
        private TreeTypes ttcurrent;
        /// <summary>
        /// True only while MouseUp assigns SelectedNode itself, so AfterSelect does not announce
        /// that selection a second time.
        /// </summary>
        private bool m_SelectingFromMouseUp;
        private DataDistributionTreeViewPresenter _presenter;

        private IContainer components;
        private ToolStripSeparator toolStripSeparator2;
        private TreeView treeViewDD;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton_New;
        private ToolStripButton toolStripButton_Duplicate;
        private ToolStripButton toolStripButton_Test;
        private ToolStripButton toolStripButton_Delete;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem_New;
        private ToolStripMenuItem toolStripMenuItem_Delete;
        private ToolStripMenuItem toolStripMenuItem_Duplicate;
        private ImageList imageList4DD;

        public DataDistributionTreeView() {
            this.InitializeComponent();

            // The Test button is shown only when the command-line helper reports that mode.
            this.toolStripButton_Test.Visible = CommandLineHelper.IsSiemensMode;
        }

        /// <summary>
        /// The presenter is told the view is ready before the base load runs, so Presenter must
        /// have been set by then.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        public TreeTypes treetypecurrent {
            get { return ttcurrent; }
            set { ttcurrent = value; }
        }

        /// <summary>
        /// The current node; reading it also paints that node's background LightGray, so even a
        /// read has a visible side effect.
        /// </summary>
        public TreeNode treenodecurrent_dd {
            get {
                if (tncurrent != null)
                {
                    tncurrent.BackColor = Color.LightGray;
                }
                return tncurrent;
            }
            set {
                try {

                    // A different node (or null) replaces the old one, so the old node's highlight
                    // is reset to White first.
                    if (tncurrent != null && tncurrent != value) {
                        tncurrent.BackColor = Color.White;
                    }
                    tncurrent = value;
                    if (tncurrent != null) {
                        try {
                            // A node whose text parses as a TreeTypes name is a category node and
                            // cannot be deleted or duplicated. Enum.Parse throws for any other
                            // text, and the catch enables both commands for real items.
                            TreeTypes temp = (TreeTypes) Enum.Parse(typeof (TreeTypes), tncurrent.Text);
                            this.toolStripButton_Delete.Enabled = false;
                            this.toolStripButton_Duplicate.Enabled = false;
                            this.toolStripMenuItem_Delete.Enabled = false;
                            this.toolStripMenuItem_Duplicate.Enabled = false;
                        }
                        catch {
                            this.toolStripButton_Delete.Enabled = true;
                            this.toolStripButton_Duplicate.Enabled = true;
                            this.toolStripMenuItem_Delete.Enabled = true;
                            this.toolStripMenuItem_Duplicate.Enabled = true;
                        }
                        // New starts enabled and is then switched off for the ICCP objects and event
                        // objects nodes and the OPC node. The toolbar and menu rules must be kept in step.
                        this.toolStripButton_New.Enabled = true;
                        this.toolStripMenuItem_New.Enabled = true;
                        if (tncurrent.Name == TreeTypes.ICCPServerObjects.ToString()) {
                            this.toolStripMenuItem_New.Enabled = false;
                        }
                        if (tncurrent.Name == TreeTypes.Groupindication.ToString()) {
                            this.toolStripMenuItem_New.Enabled = false;
                        }
                        if (tncurrent.Name == TreeTypes.ICCPServerObjects.ToString()) {
                            this.toolStripButton_New.Enabled = false;
                        }
                        if (tncurrent.Name == TreeTypes.Groupindication.ToString()) {
                            this.toolStripButton_New.Enabled = false;
                        }

                        if (tncurrent.Name == TreeTypes.OPC.ToString()) {
                            this.toolStripMenuItem_New.Enabled = false;
                        }

                        if (tncurrent.Name == TreeTypes.OPC.ToString()) {
                            this.toolStripButton_New.Enabled = false;
                        }

                        // The OPC node allows New only while OPC is not initialized.
                        // Once it is initialized, Delete is offered instead.
                        if (tncurrent.Name == TreeTypes.OPC.ToString()) {
                            if (!_presenter.ProjectService.ApplicationConfigData.OPCIsInitialized()) {
                                this.toolStripMenuItem_New.Enabled = true;
                                this.toolStripButton_New.Enabled = true;

                            }
                            else {
                                this.toolStripMenuItem_Delete.Enabled = true;
                                this.toolStripButton_Delete.Enabled = true;
                            }
                        }

                        // The ICCP node can be deleted only once ICCP is initialized.
                        if (tncurrent.Name == TreeTypes.ICCP.ToString()) {
                            if (_presenter.ProjectService.ApplicationConfigData.ICCPIsInitialized()) {
                                this.toolStripMenuItem_Delete.Enabled = true;
                                this.toolStripButton_Delete.Enabled = true;
                            }
                        }
                        // The highlight is applied last, after all enablement rules have run.
                        tncurrent.BackColor = Color.LightGray;
                    }
                    else {
                        // With no node selected, Delete and Duplicate are switched off; New keeps
                        // whatever state it had.
                        this.toolStripButton_Delete.Enabled = false;
                        this.toolStripButton_Duplicate.Enabled = false;
                        this.toolStripMenuItem_Delete.Enabled = false;
                        this.toolStripMenuItem_Duplicate.Enabled = false;
                    }
                }
                catch (Exception ex) {
                    // Any failure here is reported with its stack trace instead of being thrown
                    // back into the UI event that set the property.
                    ErrorInfoHandler.Show(ex.StackTrace + ex.Message, " DataDistributionTreeView ");
                }
            }
        }

        /// <summary>
        /// Event-broker topics: the WorkItem ones reach subscribers in this view's work item, the
        /// Global ones any subscriber. Each handler passes the tree type as sender and a string or
        /// tree type as payload.
        /// </summary>
        [EventPublication("DataDistributionTreeNodeSelected", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs> DataDistributionTreeNodeSelected;
        [EventPublication("DataDistributionTreeNodeDelete", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs> DataDistributionTreeNodeDelete;
        [EventPublication("DataDistributionTreeNodeDuplicate", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs> DataDistributionTreeNodeDuplicate;
        [EventPublication("ApplicationDetailsTest", PublicationScope.Global)]
        public event EventHandler<EventArgs> ApplicationDetailsTest;
        [EventPublication("DataDistributionTreeNodeNew", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs> DataDistributionTreeNodeNew;
        [EventPublication("DataDistributionPageSelected", PublicationScope.Global)]
        public event EventHandler<EventArgs> DataDistributionPageSelected;

        /// <summary>
        /// On project save, builds an update record with reason DATA_SAVE and type
        /// COMMUNICATIONDATA and passes it straight to this view's own ProjectUpdate handler.
        /// </summary>
        [EventSubscription("ProjectSave")]
        public void OnProjectSave(object sender, EventArgs e) {
            try {
                sProjectUpdateData t = new sProjectUpdateData();
                t.Reason = eProjectUpdateReason.DATA_SAVE;
                t.UpdateType = eProjectUpdateType.COMMUNICATIONDATA;
                OnUpdateProjectData(this, new DataEventArgs<sProjectUpdateData>(t));
            }
            catch (Exception ex) {
                ErrorInfoHandler.Show(ex.Message + ex.StackTrace, "DataDistributionTreeView.OnProjectSave");
                // The error is shown and then rethrown, so the save caller still sees the failure.
                throw;
            }
        }

        [EventSubscription("ProjectUpdate")]
        public void OnUpdateProjectData(object sender, DataEventArgs<sProjectUpdateData> e) {
        }

        /// <summary>
        /// Only the communication tree (bigtree4Communication) and CORE are drawn by this view; any other type leaves
        /// the tree unchanged.
        /// </summary>
        public void FillTreeView4LeftHandSide(TreeNode<Leaf> tree, TreeTypes eTypeOfTree) {
            switch (eTypeOfTree) {
                case TreeTypes.bigtree4Communication:
                case TreeTypes.CORE:
                    FillTreeView4Communication(treeViewDD, tree, eTypeOfTree);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the tree from the leaf model inside one BeginUpdate/EndUpdate pair, then maps
        /// the previous current node onto the new nodes and, after a New, moves the selection to
        /// the item just added.
        /// </summary>
        private void FillTreeView4Communication(TreeView TreeView, TreeNode<Leaf> tree, TreeTypes eTypeOfTree) {
            object oSelected = null;
            if (TreeView.SelectedNode != null) {
                oSelected = TreeView.SelectedNode.Tag;
            }
            // TreeViewUpdate ends the update in Dispose, so the early return on a null tree still
            // calls EndUpdate and the tree is left empty but repainted.
            using (new TreeViewUpdate(TreeView)) {
                TreeView.Nodes.Clear();

                if (tree == null) {
                    return;
                }
                AddNodes4CommunicationTree(TreeView.Nodes, tree, oSelected);
            }
            // Restores the normal cursor; the New, Delete and Duplicate handlers set the wait
            // cursor before they publish.
            Cursor = Cursors.Default;
            try {
                // A null current node, as left by the command handlers, means nothing is
                // reselected after the rebuild.
                if (treenodecurrent_dd != null) {
                    // The old node came from the cleared tree. Setting SelectedNode to its mapped
                    // node can raise AfterSelect, whose SelectNode call moves treenodecurrent_dd
                    // to the new node.
                    treeViewDD.SelectedNode = NodeAfterUpdate(treenodecurrent_dd);
                    string sBuffer;
                    if (treenodecurrent_dd.Parent == null) sBuffer = DD_LEVEL.DD_LEVEL_IS_ROOT.ToString();
                    else if (treenodecurrent_dd.Parent.Parent == null) sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_TREETYPE;
                    else sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_NODE + " @" + treenodecurrent_dd.Parent.Tag.ToString();
                    if (treenodecurrent_dd != null && treenodecurrent_dd.Tag != null) sBuffer = sBuffer + " @" + treenodecurrent_dd.Tag.ToString() + " ";
                    // If no node was mapped, the current node may still be one removed by Clear,
                    // which has no TreeView, so the method stops before using its path.
                    if (treenodecurrent_dd.TreeView == null) {
                        return;
                    }
                    string name = treenodecurrent_dd.FullPath;
                    if (name != null && name.Length > 0) {
                        string sTemp = name;
                        // FullPath uses the default backslash separator, so a single segment means
                        // a top-level node. For example, "C37118\\Item1" splits into two
                        // parts.
                        string[] sSubItems = sTemp.Split('\\');
                        // Only a path that starts with the branch name is checked, and for ICCP
                        // only the top-level branch node, where new servers appear.
                        if (name.IndexOf(TreeTypes.ICCP.ToString()) == 0) {
                            if (sSubItems.GetLength(0) == 1) {
                                // A non-null name means a new ICCP server was just added under this
                                // node, so the selection moves to it.
                                string sP4NewItemName = _presenter.ProjectService.Check_4_New_Item(TreeTypes.ICCP);
                                if (sP4NewItemName != null) {
                                    treenodecurrent_dd = TreeNodeHelper.GetNewTreeNode_AfterNew(TreeTypes.ICCP, treenodecurrent_dd, sP4NewItemName);
                                    treeViewDD.SelectedNode = treenodecurrent_dd;
                                }
                            }
                        }
                        else if (name.IndexOf(TreeTypes.C37118.ToString()) == 0) {
                            // A new PDC server is looked for when the C37118 branch itself is
                            // current.
                            if (sSubItems.GetLength(0) == 1) {
                                string sP4NewItemName = _presenter.ProjectService.Check_4_New_Item(TreeTypes.C37118);
                                if (sP4NewItemName != null) {
                                    treenodecurrent_dd = TreeNodeHelper.GetNewTreeNode_AfterNew(TreeTypes.C37118, treenodecurrent_dd, sP4NewItemName);
                                    treeViewDD.SelectedNode = treenodecurrent_dd;
                                }
                            }
                            else if (sSubItems.GetLength(0) >= 2) {
                                string sP4NewItemName = _presenter.ProjectService.Check_4_New_Item(TreeTypes.C37118_PMU);
                                if (sP4NewItemName != null) {
                                    treenodecurrent_dd = TreeNodeHelper.GetNewTreeNode_AfterNew(TreeTypes.C37118_PMU, treenodecurrent_dd, sP4NewItemName);
                                    treeViewDD.SelectedNode = treenodecurrent_dd;
                                }
                            }
                        }
                    }
                    // Announces the final node, whether it is the mapped old node or the new item.
                    SelectNode(treenodecurrent_dd);
                }
            }
            catch (Exception e) {
                ErrorInfoHandler.Show(e.Message + e.StackTrace, "DataDistributionTreeView.OnUpdateProjectData");
                throw;
            }
        }

        /// <summary>
        /// The node of the rebuilt tree for tnOld. An item whose id or name was changed (by an
        /// edit, undo or redo), or that was deleted, has another key: the item at its place is
        /// taken, else its parent, so the pages show what the tree selects.
        /// </summary>
        private TreeNode NodeAfterUpdate(TreeNode tnOld) {
            // Example: an old node at index 3 whose key is gone. Its parent is mapped first; if
            // the new parent has at least 4 children, child 3 is taken, else the parent itself. An
            // unmatched root gives null.
            TreeNode tn = TreeNodeHelper.GetNewTreeNode_AfterUpdateTV(tnOld, treeViewDD);
            if (tn != null || tnOld.Parent == null) return tn;
            TreeNode parent = NodeAfterUpdate(tnOld.Parent);
            return parent != null && tnOld.Index < parent.Nodes.Count ? parent.Nodes[tnOld.Index] : parent;
        }

        /// <summary>
        /// Adds one TreeNode per child of parent, recursively, and sets icons and validation
        /// tooltips by depth. The image indices follow the image list: 0 device, 1 critical, 2
        /// folder, 3 measuring group.
        /// </summary>
        private TreeNode AddNodes4CommunicationTree(
            TreeNodeCollection nodes,
            TreeNode<Leaf> parent,
            object oSelected) {
            TreeNode result = null;
            IEnumerable<ValidationInfo> lviError = new List<ValidationInfo>();
            foreach (TreeNode<Leaf> item in parent.Children) {
                string sName = item.Node._name;
                // Level is read after Add, so it reflects the node's real depth: 0 for branches
                // under the tree root, 1 for servers, 2 below them.
                TreeNode newNode = nodes.Add(sName);
                int iId = -1;
                if (newNode.Level == 2) {
                    // A level-2 node is validated under its parent's id, so the parent's id is
                    // parsed here; a non-numeric id makes Convert throw FormatException.
                    iId = Convert.ToInt32(parent.Node._id, m_Ci);
                }
                else if (newNode.Level == 1) {
                    iId = Convert.ToInt32(item.Node._id, m_Ci);
                }
                string sId = item.Node._id;
                newNode.Name = sName;
                newNode.ToolTipText = "";
                // The tag holds the item's id string, which later appears after "@" in the level
                // strings.
                newNode.Tag = sId;
                if (item == oSelected) {
                    result = newNode;
                }

                // Children are built before this node's icon is set; the recursion does not depend
                // on that icon.
                TreeNode ttemp = AddNodes4CommunicationTree(newNode.Nodes, item, oSelected);
                if (ttemp != null) {
                    result = ttemp;
                }
                int i = 0;
                newNode.SelectedImageIndex = 2;
                newNode.ImageIndex = 2;
                if (newNode.Level == 1) {
                    // A server is validated by its branch's tree type and id. With no findings it
                    // gets the device icon; each finding switches to the critical icon and adds a
                    // numbered tooltip line such as "1.)text".
                    lviError = _presenter.DDService.Validate_item(parent.Node._etreetype, (uint)iId);
                    newNode.SelectedImageIndex = 0;
                    newNode.ImageIndex = newNode.SelectedImageIndex;
                    foreach (ValidationInfo value in lviError) {
                        i++;
                        newNode.SelectedImageIndex = 1;
                        newNode.ImageIndex = 1;
                        newNode.ToolTipText += i.ToString(CultureInfo.InvariantCulture) + ".)" + value.ToolTipMessage + Environment.NewLine;
                    }
                    // Level-1 nodes are finished here; only level 0 reaches the branch check
                    // below.
                    continue;
                }

                // Level 2
                if (newNode.Level == 2) {
                    // Level 2 nodes under a PDC server (PMU servers) get the MeasuringGroup icon;
                    // all others get a folder.
                    newNode.SelectedImageIndex = parent.Node._etreetype == TreeTypes.PDCServer ? 3 : 2;
                    newNode.ImageIndex = newNode.SelectedImageIndex;
                    continue;
                }

                if (newNode.Level == 0) {
                    // A branch is validated as a whole with id 0; without findings it keeps the
                    // folder icon. Nodes at level 3 or deeper also keep the folder and get no
                    // validation.
                    lviError = _presenter.DDService.Validate_item(item.Node._etreetype, 0L);
                    foreach (ValidationInfo value in lviError) {
                        i++;
                        newNode.SelectedImageIndex = 1;
                        newNode.ImageIndex = 1;
                        newNode.ToolTipText += i.ToString(CultureInfo.InvariantCulture) + ".)" + value.ToolTipMessage + Environment.NewLine;
                    }
                }
            }
            return result;
        }

        private void SelectNode(TreeNode tn) {
            treenodecurrent_dd = tn;
            string sBuffer;
            if (treenodecurrent_dd.Parent == null) sBuffer = DD_LEVEL.DD_LEVEL_IS_ROOT.ToString();
            else if (treenodecurrent_dd.Parent.Parent == null) sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_TREETYPE;
            else sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_NODE + " @" + treenodecurrent_dd.Parent.Tag.ToString();
            sBuffer += " @" + (treenodecurrent_dd.Tag != null ? treenodecurrent_dd.Tag.ToString() : "") + " " + treenodecurrent_dd.FullPath;
            if (treetypecurrent != TreeTypes.COMMUNICATION) {
                DataDistributionTreeNodeSelected(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
            }
            else {
                DataDistributionTreeNodeSelected(treetypecurrent, new EventArgs<string>(sBuffer));
            }
        }

        /// <summary>
        /// Keyboard and programmatic selections are announced here, including the ones
        /// FillTreeView4Communication makes after a rebuild.
        /// </summary>
        private void treeViewDD_AfterSelect(object sender, TreeViewEventArgs e) {
            // A selection made by a click or by MouseUp is announced in MouseUp, with the tree
            // type of the new node.
            if (m_SelectingFromMouseUp || e.Action == TreeViewAction.ByMouse) return;
            SelectNode(e.Node);
        }

        /// <summary>
        /// Publishes DataDistributionTreeNodeNew for the current node; the selection is cleared
        /// before publishing and the current node afterwards.
        /// </summary>
        private void toolStripMenuItem_New_Click(object sender, EventArgs e) {
            Cursor = Cursors.WaitCursor;

            string sBuffer;
            if (treenodecurrent_dd.Parent == null) sBuffer = DD_LEVEL.DD_LEVEL_IS_ROOT.ToString();
            else if (treenodecurrent_dd.Parent.Parent == null) sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_TREETYPE;
            else sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_NODE + " @" + treenodecurrent_dd.Parent.Tag.ToString();
            sBuffer += " @" + (treenodecurrent_dd.Tag != null ? treenodecurrent_dd.Tag.ToString() : "") + " " + treenodecurrent_dd.FullPath;
            treeViewDD.SelectedNode = null;
            switch (treetypecurrent) {
                case TreeTypes.STATION:
                case TreeTypes.CHANNEL:
                    // For a channel, New acts on its parent station, and the tree type is switched
                    // to STATION.
                    if (treetypecurrent == TreeTypes.CHANNEL) {
                        treenodecurrent_dd = treenodecurrent_dd.Parent;
                    }
                    treetypecurrent = TreeTypes.STATION;
                    DataDistributionTreeNodeNew(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
                    break;
                case TreeTypes.COMMUNICATION:
                    DataDistributionTreeNodeNew(treetypecurrent, new EventArgs<string>(sBuffer));
                    break;
                default:
                    DataDistributionTreeNodeNew(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
                    break;
            }
            // Setting null resets the highlight and disables Delete and Duplicate; a later rebuild
            // then reselects nothing.
            treenodecurrent_dd = null;
        }

        /// <summary>
        /// Publishes DataDistributionTreeNodeDelete for the current node, using the same payload
        /// rule as SelectNode.
        /// </summary>
        private void toolStripMenuItem_Delete_Click(object sender, EventArgs e) {
            Cursor = Cursors.WaitCursor;

            string sBuffer;
            if (treenodecurrent_dd.Parent == null) sBuffer = DD_LEVEL.DD_LEVEL_IS_ROOT.ToString();
            else if (treenodecurrent_dd.Parent.Parent == null) sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_TREETYPE;
            else sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_NODE + " @" + treenodecurrent_dd.Parent.Tag.ToString();
            sBuffer += " @" + (treenodecurrent_dd.Tag != null ? treenodecurrent_dd.Tag.ToString() : "") + " " + treenodecurrent_dd.FullPath;
            treeViewDD.SelectedNode = null;
            if (treetypecurrent != TreeTypes.COMMUNICATION) {
                DataDistributionTreeNodeDelete(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
            }
            else {
                DataDistributionTreeNodeDelete(treetypecurrent, new EventArgs<string>(sBuffer));
            }
            treenodecurrent_dd = null;
            sBuffer = sBuffer.Trim();
        }

        /// <summary>
        /// Publishes DataDistributionTreeNodeDuplicate for the current node, using the same payload
        /// rule as SelectNode.
        /// </summary>
        private void toolStripMenuItem_Duplicate_Click(object sender, EventArgs e) {
            Cursor = Cursors.WaitCursor;

            string sBuffer;
            if (treenodecurrent_dd.Parent == null) sBuffer = DD_LEVEL.DD_LEVEL_IS_ROOT.ToString();
            else if (treenodecurrent_dd.Parent.Parent == null) sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_TREETYPE;
            else sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_NODE + " @" + treenodecurrent_dd.Parent.Tag.ToString();
            sBuffer += " @" + treenodecurrent_dd.Tag.ToString() + " " + treenodecurrent_dd.FullPath;
            treeViewDD.SelectedNode = null;
            if (treetypecurrent != TreeTypes.COMMUNICATION) {
                DataDistributionTreeNodeDuplicate(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
            }
            else {
                DataDistributionTreeNodeDuplicate(treetypecurrent, new EventArgs<string>(sBuffer));
            }
            treenodecurrent_dd = null;
        }

        private void toolStripButton_Test_Click(object sender, EventArgs e) {
            // Publishes the global test topic with COMMUNICATION as sender and no node text.
            ApplicationDetailsTest(TreeTypes.COMMUNICATION, new EventArgs<string>(null));
        }

        private void treeViewDD_MouseDown(object sender, MouseEventArgs e) {
        }

        /// <summary>
        /// Selects the node under the pointer, opens the context menu on a right click, and works
        /// out the tree type from the node's path before announcing the page and the node.
        /// </summary>
        private void treeViewDD_MouseUp(object sender, MouseEventArgs e) {
            Point p = new Point(e.X, e.Y);
            TreeNode tn = treeViewDD.GetNodeAt(p);
            if (tn != null) {
                // The flag suppresses the AfterSelect announcement for this assignment, because
                // this handler announces it itself.
                m_SelectingFromMouseUp = true;
                treeViewDD.SelectedNode = tn;
                m_SelectingFromMouseUp = false;
                if (e.Button == MouseButtons.Right) {
                    this.contextMenuStrip1.Show(treeViewDD, p);
                }
                // Assigning the node runs the enablement rules, so Delete, Duplicate and New match
                // the clicked node.
                treenodecurrent_dd = tn;
                // The order of these checks matters. The branch names C37118, ICCP and OPC must be
                // at the start of the path; the objects and event objects of an ICCP server match
                // only below it and are tested before the ICCP branch. The type picks the page:
                // PDCServer, ICCPServer, ICCPServerObjects, ICCPServerEventObjects or OPCServer.
                if (tn.FullPath.IndexOf(TreeTypes.C37118.ToString()) == 0) {
                    treetypecurrent = TreeTypes.PDCServer;
                }
                else if (tn.FullPath.IndexOf(TreeTypes.ICCPServerObjects.ToString()) > 0) {
                    treetypecurrent = TreeTypes.ICCPServerObjects;
                }
                else if (tn.FullPath.IndexOf(TreeTypes.Groupindication.ToString()) > 0) {
                    treetypecurrent = TreeTypes.ICCPServerEventObjects;
                }
                else if (tn.FullPath.IndexOf(TreeTypes.ICCP.ToString()) == 0) {
                    treetypecurrent = TreeTypes.ICCPServer;
                }
                else if (tn.FullPath.IndexOf(TreeTypes.OPC.ToString()) == 0) {
                    treetypecurrent = TreeTypes.OPCServer;
                }
                else {
                    // A node outside the known branches stays current, but no page or selection is
                    // published.
                    return;
                }
                string sBuffer = "";
                if (treenodecurrent_dd.Parent == null) sBuffer = DD_LEVEL.DD_LEVEL_IS_ROOT.ToString();
                else if (treenodecurrent_dd.Parent.Parent == null) sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_TREETYPE;
                else sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_NODE + " @" + treenodecurrent_dd.Parent.Tag.ToString();
                sBuffer += " @" + (treenodecurrent_dd.Tag != null ? treenodecurrent_dd.Tag.ToString() : "") + " " + treenodecurrent_dd.FullPath;
                // The page topic is published before the node topic, so subscribers see the page
                // change first.
                DataDistributionPageSelected(this, new EventArgs<TreeTypes>(treetypecurrent));
                if (treetypecurrent != TreeTypes.COMMUNICATION) {
                    DataDistributionTreeNodeSelected(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
                }
                else {
                    DataDistributionTreeNodeSelected(treetypecurrent, new EventArgs<string>(sBuffer));
                }
                sBuffer = sBuffer.Trim();
            }
            else {
                // A click on empty space clears the current node, which disables Delete and
                // Duplicate.
                treenodecurrent_dd = null;
            }
        }

        /// <summary>
        /// Unlike the menu item, the toolbar Duplicate does nothing when no node is current.
        /// </summary>
        private void toolStripButton_Duplicate_Click(object sender, EventArgs e) {
            if (treenodecurrent_dd != null) {
                Cursor = Cursors.WaitCursor;

                string sBuffer;
                if (treenodecurrent_dd.Parent == null) sBuffer = DD_LEVEL.DD_LEVEL_IS_ROOT.ToString();
                else if (treenodecurrent_dd.Parent.Parent == null) sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_TREETYPE;
                else sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_NODE + " @" + treenodecurrent_dd.Parent.Tag.ToString();
                sBuffer += " @" + treenodecurrent_dd.Tag.ToString() + " " + treenodecurrent_dd.FullPath;
                treeViewDD.SelectedNode = null;
                if (treetypecurrent != TreeTypes.COMMUNICATION) {
                    DataDistributionTreeNodeDuplicate(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
                }
                else {
                    DataDistributionTreeNodeDuplicate(treetypecurrent, new EventArgs<string>(sBuffer));
                }
                treenodecurrent_dd = null;
            }
        }

        /// <summary>
        /// The toolbar Delete does nothing when no node is current; otherwise it publishes like the
        /// menu item.
        /// </summary>
        private void toolStripButton_Delete_Click(object sender, EventArgs e) {
            if (treenodecurrent_dd != null) {
                Cursor = Cursors.WaitCursor;

                string sBuffer;
                if (treenodecurrent_dd.Parent == null) sBuffer = DD_LEVEL.DD_LEVEL_IS_ROOT.ToString();
                else if (treenodecurrent_dd.Parent.Parent == null) sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_TREETYPE;
                else sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_NODE + " @" + treenodecurrent_dd.Parent.Tag.ToString();
                sBuffer += " @" + (treenodecurrent_dd.Tag != null ? treenodecurrent_dd.Tag.ToString() : "") + " " + treenodecurrent_dd.FullPath;
                treeViewDD.SelectedNode = null;
                if (treetypecurrent != TreeTypes.COMMUNICATION) {
                    DataDistributionTreeNodeDelete(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
                }
                else {
                    DataDistributionTreeNodeDelete(treetypecurrent, new EventArgs<string>(sBuffer));
                }
                treenodecurrent_dd = null;
            }
        }

        private void toolStripButton_New_Click(object sender, EventArgs e) {
            Cursor = Cursors.WaitCursor;
            // With no current node, New is published for the root with the payload "ROOT".
            if (treenodecurrent_dd == null) {
                DataDistributionTreeNodeNew(treetypecurrent, new EventArgs<string>("ROOT"));
                return;
            }
            string sBuffer;
            if (treenodecurrent_dd.Parent == null) sBuffer = DD_LEVEL.DD_LEVEL_IS_ROOT.ToString();
            else if (treenodecurrent_dd.Parent.Parent == null) sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_TREETYPE;
            else sBuffer = " " + DD_LEVEL.DD_LEVEL_IS_NODE + " @" + treenodecurrent_dd.Parent.Tag.ToString();
            sBuffer += " @" + (treenodecurrent_dd.Tag != null ? treenodecurrent_dd.Tag.ToString() : "") + " " + treenodecurrent_dd.FullPath;
            treeViewDD.SelectedNode = null;
            if (treetypecurrent != TreeTypes.COMMUNICATION) {
                DataDistributionTreeNodeNew(treetypecurrent, new EventArgs<string>(TreeNodeHelper.ToString(treenodecurrent_dd)));
            }
            else {
                DataDistributionTreeNodeNew(treetypecurrent, new EventArgs<string>(sBuffer));
            }
            treenodecurrent_dd = null;
        }

        /// <summary>
        /// Disposes the injected presenter with the control's components when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (_presenter != null) _presenter.Dispose();
                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: an 18-pixel header, a 24-pixel toolbar and the tree filling the rest.
        /// New, Duplicate and Delete start disabled until a node is current, and the image list
        /// order fixes the icon indices AddNodes4CommunicationTree uses.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataDistributionTreeView));
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.treeViewDD = new TreeView();
            this.imageList4DD = new ImageList(this.components);
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton_New = new ToolStripButton();
            this.toolStripButton_Duplicate = new ToolStripButton();
            this.toolStripButton_Delete = new ToolStripButton();
            this.toolStripButton_Test = new ToolStripButton();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label1 = new Label();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripMenuItem_New = new ToolStripMenuItem();
            this.toolStripMenuItem_Duplicate = new ToolStripMenuItem();
            this.toolStripMenuItem_Delete = new ToolStripMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 24);
            //
            // treeViewDD
            //
            this.treeViewDD.Dock = DockStyle.Fill;
            this.treeViewDD.ImageIndex = 2;
            this.treeViewDD.ImageList = this.imageList4DD;
            this.treeViewDD.Location = new Point(0, 42);
            this.treeViewDD.Margin = new Padding(0);
            this.treeViewDD.Name = "treeViewDD";
            this.treeViewDD.SelectedImageIndex = 0;
            this.treeViewDD.ShowNodeToolTips = true;
            this.treeViewDD.Size = new Size(150, 108);
            this.treeViewDD.TabIndex = 1;
            this.treeViewDD.MouseUp += new MouseEventHandler(this.treeViewDD_MouseUp);
            this.treeViewDD.AfterSelect += new TreeViewEventHandler(this.treeViewDD_AfterSelect);
            this.treeViewDD.MouseDown += new MouseEventHandler(this.treeViewDD_MouseDown);
            //
            // imageList4DD
            //
            this.imageList4DD.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList4DD.ImageStream")));
            this.imageList4DD.TransparentColor = Color.Transparent;
            this.imageList4DD.Images.SetKeyName(0, "DeviceMaster.png");
            this.imageList4DD.Images.SetKeyName(1, "Critical.ico");
            this.imageList4DD.Images.SetKeyName(2, "Folder.ico");
            this.imageList4DD.Images.SetKeyName(3, "MeasuringGroup.png");
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.treeViewDD, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(150, 150);
            this.tableLayoutPanel1.TabIndex = 3;
            //
            // toolStrip1
            //
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripButton_New,
                this.toolStripButton_Duplicate,
                this.toolStripButton_Delete,
                this.toolStripButton_Test});
            this.toolStrip1.Location = new Point(0, 18);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new Size(150, 24);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            //
            // toolStripButton_New
            //
            this.toolStripButton_New.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton_New.Enabled = false;
            this.toolStripButton_New.Image = ((Image)(resources.GetObject("toolStripButton_New.Image")));
            this.toolStripButton_New.ImageTransparentColor = Color.Magenta;
            this.toolStripButton_New.Name = "toolStripButton_New";
            this.toolStripButton_New.Size = new Size(23, 21);
            this.toolStripButton_New.Text = "New";
            this.toolStripButton_New.Click += new EventHandler(this.toolStripButton_New_Click);
            //
            // toolStripButton_Duplicate
            //
            this.toolStripButton_Duplicate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Duplicate.Enabled = false;
            this.toolStripButton_Duplicate.Image = ((Image)(resources.GetObject("toolStripButton_Duplicate.Image")));
            this.toolStripButton_Duplicate.ImageTransparentColor = Color.Magenta;
            this.toolStripButton_Duplicate.Name = "toolStripButton_Duplicate";
            this.toolStripButton_Duplicate.Size = new Size(23, 21);
            this.toolStripButton_Duplicate.Text = "duplicate";
            this.toolStripButton_Duplicate.Click += new EventHandler(this.toolStripButton_Duplicate_Click);
            //
            // toolStripButton_Delete
            //
            this.toolStripButton_Delete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Delete.Enabled = false;
            this.toolStripButton_Delete.Image = ((Image)(resources.GetObject("toolStripButton_Delete.Image")));
            this.toolStripButton_Delete.ImageTransparentColor = Color.Magenta;
            this.toolStripButton_Delete.Name = "toolStripButton_Delete";
            this.toolStripButton_Delete.Size = new Size(23, 21);
            this.toolStripButton_Delete.Text = "del";
            this.toolStripButton_Delete.Click += new EventHandler(this.toolStripButton_Delete_Click);
            //
            // toolStripButton_Test
            //
            this.toolStripButton_Test.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Test.ImageTransparentColor = Color.Magenta;
            this.toolStripButton_Test.Name = "toolStripButton_Test";
            this.toolStripButton_Test.Size = new Size(23, 21);
            this.toolStripButton_Test.Text = "Test";
            this.toolStripButton_Test.Click += new EventHandler(this.toolStripButton_Test_Click);
            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.BackColor = SystemColors.ActiveCaption;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(150, 18);
            this.flowLayoutPanel1.TabIndex = 3;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = SystemColors.ActiveCaptionText;
            this.label1.Location = new Point(3, 2);
            this.label1.Margin = new Padding(3, 2, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(129, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Available communication interfaces";
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem_New,
                this.toolStripMenuItem_Duplicate,
                this.toolStripMenuItem_Delete});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(130, 70);
            //
            // toolStripMenuItem_New
            //
            this.toolStripMenuItem_New.Image = ((Image)(resources.GetObject("toolStripMenuItem_New.Image")));
            this.toolStripMenuItem_New.Name = "toolStripMenuItem_New";
            this.toolStripMenuItem_New.Size = new Size(129, 22);
            this.toolStripMenuItem_New.Text = "New";
            this.toolStripMenuItem_New.Click += new EventHandler(this.toolStripMenuItem_New_Click);
            //
            // toolStripMenuItem_Duplicate
            //
            this.toolStripMenuItem_Duplicate.Image = ((Image)(resources.GetObject("toolStripMenuItem_Duplicate.Image")));
            this.toolStripMenuItem_Duplicate.Name = "toolStripMenuItem_Duplicate";
            this.toolStripMenuItem_Duplicate.Size = new Size(129, 22);
            this.toolStripMenuItem_Duplicate.Text = "Duplicate";
            this.toolStripMenuItem_Duplicate.Click += new EventHandler(this.toolStripMenuItem_Duplicate_Click);
            //
            // toolStripMenuItem_Delete
            //
            this.toolStripMenuItem_Delete.Image = ((Image)(resources.GetObject("toolStripMenuItem_Delete.Image")));
            this.toolStripMenuItem_Delete.Name = "toolStripMenuItem_Delete";
            this.toolStripMenuItem_Delete.Size = new Size(129, 22);
            this.toolStripMenuItem_Delete.Text = "Delete";
            this.toolStripMenuItem_Delete.Click += new EventHandler(this.toolStripMenuItem_Delete_Click);
            //
            // DataDistributionTreeView
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DataDistributionTreeView";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Calls BeginUpdate on construction and EndUpdate on Dispose, so a using block brackets a
        /// batch of node changes with one repaint.
        /// </summary>
        private class TreeViewUpdate : IDisposable {
            private TreeView TreeView;

            public TreeViewUpdate(TreeView TreeView) {
                this.TreeView = TreeView;
                TreeView.BeginUpdate();
            }

            public void Dispose() {

                TreeView.EndUpdate();
            }
        }

        #region Presenter

        /// <summary>
        /// The object builder creates a new presenter for each view; the setter links it back to
        /// this view, which OnLoad and the enablement rules need.
        /// </summary>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public DataDistributionTreeViewPresenter Presenter {
            set {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion
    }
}
