/*
 * Shows the project's applications as one WinForms tree with one root per kind (voltage stability
 * curves, island detections, power swing recognitions), and turns clicks and toolbar or
 * context-menu commands into event-broker publications that carry the kind and the item's id.
 * FillTreeView, part of the view's interface, clears and rebuilds all nodes from a Library tree,
 * marks items that fail validation with the error icon and a numbered tooltip, and then sorts the
 * tree. The selection is held in two fields, the kind (ttcurrent) and the node (tncurrent). The
 * mouse and AfterSelect handlers set both by testing whether the node's full path starts with a
 * TreeTypes name, so root texts must equal those names. After a rebuild, a ProjectUpdate of type
 * Test or ViewsChanged finds the remembered node again, moves to a newly created item when the
 * project service reports one, and publishes the selection once more; ProjectSave runs that same
 * step before it republishes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Utility;

using EngineerCommon = Siemens.Energy.Siguard.Engineer.Common;
using EngineerCommonInterfaces = Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common;
using EngineerInterfaces = Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Library = Siemens.Energy.Siguard.Engineer.Common.Library;

namespace Siemens.Energy.Siguard.Engineer.ApplicationModule
{
    /// <summary>
    /// Registered as a CAB smart part; the presenter is injected through the Presenter property and
    /// receives this view in return.
    /// </summary>
    [SmartPartAttribute]
    public class ApplicationTreeView : UserControl, IApplicationTreeView
    {
        /// <summary>
        /// Invariant culture for the index labels and the id conversion, so the labels and parsed
        /// ids do not depend on the user's locale.
        /// </summary>
        private static System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;

        #region Props

        /// <summary>
        /// Starts as Invalid, so OnUpdateProjectData falls through its default case and does
        /// nothing until a node of a known kind has been chosen.
        /// </summary>
        Library.TreeTypes ttcurrent = Library.TreeTypes.Invalid;

        /// <summary>
        /// ObjectBuilder creates a new presenter and assigns it here; the setter links the
        /// presenter back to this view, so the presenter must be set before OnLoad, which calls it.
        /// </summary>
        [CreateNew]
        public ApplicationTreeViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }

            get
            {
                return _presenter;
            }
        }

        #endregion

        #region Constructor and Desctructor

        public ApplicationTreeView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told the view is ready before base.OnLoad raises Load, so Load
            // subscribers already see what OnViewReady prepared.
            _presenter.OnViewReady();

            base.OnLoad(e);
        }

        #endregion //Constructor and Desctructor



       #region event publikation

        /// <summary>
        /// All five events are published in WorkItem scope. TabPageSelected sends this view with
        /// the kind as payload; the node events send the kind itself as sender and a string as
        /// payload (the Tag, or the helper's string form for PSR nodes).
        /// </summary>
        [EventPublication("ApplicationDetailsTabPageSelected", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs> ApplicationDetailsTabPageSelected;

        [EventPublication("ApplicationDetailsTreeNodeSelected", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs> ApplicationDetailsTreeNodeSelected;

        [EventPublication("ApplicationDetailsTreeNodeDelete", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs> ApplicationDetailsTreeNodeDelete;

        [EventPublication("ApplicationDetailsTreeNodeDuplicate", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs> ApplicationDetailsTreeNodeDuplicate;

        [EventPublication("ApplicationDetailsTreeNodeNew", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs> ApplicationDetailsTreeNodeNew;


        #endregion //event publication


        #region event subscription

        /// <summary>
        /// On save, this first runs the update handler directly with a Test update, so the
        /// selection is re-resolved against the tree. It then publishes the current node again as a
        /// click sends it (a PSR node in the helper's string form), using the tree kind as the sender.
        /// </summary>
        [EventSubscription("ProjectSave")]
        public void OnProjectSave(object sender, EventArgs e)
        {
            try
            {
                EngineerCommonInterfaces.sProjectUpdateData ProjectUpdateData = new EngineerCommonInterfaces.sProjectUpdateData();
                ProjectUpdateData.Reason = EngineerCommonInterfaces.eProjectUpdateReason.UI_Changed;
                ProjectUpdateData.UpdateType = EngineerCommonInterfaces.eProjectUpdateType.Test;
                // Passing this as the sender skips the BeginInvoke branch, so the reselection has
                // finished before the selection is published again below.
                OnUpdateProjectData(this, new DataEventArgs<EngineerCommonInterfaces.sProjectUpdateData>(ProjectUpdateData));

                if (treenodecurrent == null)
                {
                    return;
                }

                ApplicationDetailsTreeNodeSelected(treetypecurrent, new EngineerInterfaces.EventArgs<string>(treetypecurrent == Library.TreeTypes.PSRs ? Library.TreeNodeHelper.ToString(treenodecurrent) : treenodecurrent.Tag != null ? treenodecurrent.Tag.ToString() : treenodecurrent.Text));
            }
            catch (Exception exc)
            {
                // The error is shown with its stack trace and then rethrown, so the caller of the
                // handler still sees the failure.
                Library.ErrorInfoHandler.Show(exc.Message + exc.StackTrace, "ApplicationTreeView.OnProjectSave");
                throw;
            }
        }


        
        #region Updata_Project_Data

        [EventSubscription("ProjectUpdate")]
        public void OnUpdateProjectData(Object sender, DataEventArgs<EngineerCommonInterfaces.sProjectUpdateData> e)
        {
            try
            {
                // The cursor is reset before the type filter, so any ProjectUpdate clears the wait
                // cursor that the New handlers set.
                Cursor = Cursors.Default;

                // Only Test and ViewsChanged updates re-resolve the selection; every other update
                // type is ignored here.
                if ((e.Data.UpdateType != EngineerCommonInterfaces.eProjectUpdateType.Test) && (e.Data.UpdateType != EngineerCommonInterfaces.eProjectUpdateType.ViewsChanged))
                {
                    return;
                }
                // An edit arrives from inside its editor's event (a grid's commit): the node is
                // selected again, and the editor filled anew, once that event has ended.
                if (sender != this)
                {
                    BeginInvoke((MethodInvoker)delegate { OnUpdateProjectData(this, e); });
                    return;
                }
                // Only the three application kinds have a selection to restore; Invalid and any
                // other kind return.
                switch (treetypecurrent)
                {
                        case Library.TreeTypes.ISDs :
                    case Library.TreeTypes.VSCs :
                    case Library.TreeTypes.PSRs :
                        //prüfung: Soll zum Alten (bleibt SELECTED) oder zum Selected_Item (wird SELECTED) gesprungen werden?
                        if (treenodecurrent != null)
                        {
                            // The id is taken from the backing field before treenodecurrent is
                            // overwritten, because the id search below needs the old node's Tag.
                            object tag = tncurrent.Tag;
                            treenodecurrent = Library.TreeNodeHelper.GetNewTreeNode_AfterUpdateTV(treenodecurrent, treeViewBigTree);  
                            // A renamed item has another path: it is found again by its id below its root.
                            if (treenodecurrent == null && tag != null)
                            {
                                // The search is limited to the root whose text is the kind's name:
                                // for kind ISDs and tag "7", only nodes under the root "ISDs" are
                                // compared.
                                treenodecurrent = findByTag(treeViewBigTree.Nodes, treetypecurrent.ToString(), tag.ToString());
                            }
                        }

                        if (treenodecurrent != null)
                        {
                            // FullPath joins node texts with the tree's default backslash
                            // separator, so "PSRs\Curve A" splits into two segments and "PSRs"
                            // into one.
                            string sPath = treenodecurrent.FullPath;
                            string[] sp = sPath.Split('\\');
                            if (sp.GetLength(0) < 1)
                            {
                                return;
                            }
                            if (!string.IsNullOrEmpty(sPath)
                                && (sPath.IndexOf(Library.TreeTypes.NOSECURVE_ITEM.ToString())) != 0
                                && (sPath.IndexOf(Library.TreeTypes.PSTREE_ITEM.ToString())) != 0)
                            {
                                if ((sPath.IndexOf(Library.TreeTypes.PSRs.ToString())) == 0)
                                {
                                    // On the PSRs root itself (one segment), a new PSR item is
                                    // asked for; on a curve or deeper (two or more segments), a
                                    // new PSR job is asked for instead.
                                    if (sp.GetLength(0) == 1)
                                    {
                                        // A non-null result from the project service moves the
                                        // selection, through the helper, to the node of the
                                        // reported item.
                                        string sri = Presenter.ProjectService.Check_4_New_Item(Library.TreeTypes.PSRs);
                                        if (sri != null)
                                        {
                                            treenodecurrent = Library.TreeNodeHelper.GetNewTreeNode_AfterNew(Library.TreeTypes.PSRs, treenodecurrent, sri);
                                        }
                                    }
                                    else if (sp.GetLength(0) >= 2)
                                    {
                                        string sri = Presenter.ProjectService.Check_4_New_Item(Library.TreeTypes.PSRJobs);
                                        if (sri != null)
                                        {
                                            treenodecurrent = Library.TreeNodeHelper.GetNewTreeNode_AfterNew(Library.TreeTypes.PSRJobs, treenodecurrent, sri);
                                        }
                                    }
                                }
                                else if ((sPath.IndexOf(Library.TreeTypes.ISDs.ToString())) == 0)
                                {
                                    string sri = Presenter.ProjectService.Check_4_New_Item(Library.TreeTypes.ISDs);
                                    if (sri != null)
                                    {
                                        treenodecurrent = Library.TreeNodeHelper.GetNewTreeNode_AfterNew(Library.TreeTypes.ISDs, treenodecurrent, sri);
                                    }
                                }
                                else if ((sPath.IndexOf(Library.TreeTypes.VSCs.ToString())) == 0)
                                {
                                    string sri = Presenter.ProjectService.Check_4_New_Item(Library.TreeTypes.VSCs);
                                    if (sri != null)
                                    {
                                        treenodecurrent = Library.TreeNodeHelper.GetNewTreeNode_AfterNew(Library.TreeTypes.VSCs, treenodecurrent, sri);
                                    }
                                }
                            }
                            // Setting the tree's selection here raises AfterSelect with an Unknown
                            // action, which that handler ignores while a current node exists.
                            treeViewBigTree.SelectedNode = treenodecurrent;
                        }
                        // Power swing selections are published as the helper's string form of the
                        // node, which can carry more than the Tag. The other kinds publish only
                        // the Tag. A missing node is sent as the text "null" and a root (no Tag) as its
                        // name, as a click on the root sends it.
                        if (treetypecurrent == Library.TreeTypes.PSRs)
                        {
                            if (treenodecurrent != null)
                            {

                                Library.TreeNodeHelper.ToString(treenodecurrent);
                            }
                            ApplicationDetailsTreeNodeSelected(
                                treetypecurrent,
                                new EngineerInterfaces.EventArgs<string>(treenodecurrent == null ? "null" : Library.TreeNodeHelper.ToString(treenodecurrent)));
                        }
                        else
                        {
                            ApplicationDetailsTreeNodeSelected(
                                treetypecurrent,
                                new EngineerInterfaces.EventArgs<string>(treenodecurrent == null ? "null" : treenodecurrent.Tag == null ? treenodecurrent.Text : treenodecurrent.Tag.ToString()));
                        }
                        return;

                    default:
                        return;
                }
            }
            catch (Exception exc)
            {
                Library.ErrorInfoHandler.Show(exc.Message + exc.StackTrace, "ApplicationTreeView OnProjectUpdate.");
                throw;
            }

        }

    #endregion Updata_Project_Data
        #endregion
        

        #region Helper
        /// <summary>
        /// The node below the root named root whose Tag is tag, or null.
        /// </summary>
        private static TreeNode findByTag(TreeNodeCollection nodes, string root, string tag)
        {
            // Depth-first over the whole tree; the first match wins, so with two nodes under the
            // same root carrying the same id, the upper one is returned.
            foreach (TreeNode node in nodes)
            {
                // A top-level node whose text is not root is skipped together with its whole
                // subtree.
                if (node.Parent == null && node.Text != root) continue;
                // Only nodes with a parent are compared, so the root's own Tag never matches; the
                // comparison uses the Tag's string form.
                if (node.Parent != null && node.Tag != null && node.Tag.ToString() == tag) return node;
                TreeNode found = findByTag(node.Nodes, root, tag);
                if (found != null) return found;
            }
            return null;
        }


        /// <summary>
        /// Rebuilds the tree in three levels: roots from the tree's children, items below them,
        /// and, only under PSR items, their parameter nodes.
        /// </summary>
        public void FillTreeView(Library.TreeNode<Library.Leaf> tree)
        {
            IEnumerable<EngineerCommonInterfaces.ValidationInfo> ValidationInfoList = new List<EngineerCommonInterfaces.ValidationInfo>();
            try
            {
                if (treeViewBigTree.SelectedNode != null)
                {
                    object otTreeNode = treeViewBigTree.SelectedNode.Tag;
                }

                // BeginUpdate now and EndUpdate on Dispose, so the clear and the rebuild repaint
                // once, and EndUpdate still runs on the early return or an exception.
                using (TreeViewUpdate o = new TreeViewUpdate(treeViewBigTree))
                {
                    // Clearing detaches the old nodes; tncurrent may still refer to one of them
                    // until it is matched again below or in OnUpdateProjectData.
                    treeViewBigTree.Nodes.Clear();

                    // A null tree leaves the view empty.
                    if (tree == null)
                    {
                        return;
                    }
                    
                    #region Root_Nodes
                    foreach (var RootChild in tree.Children)
                    {
                        
                        // The root's text is its name, and the path-prefix tests elsewhere rely on
                        // it being a TreeTypes name; icon 2 is the Folder image.
                        var tnRoot = treeViewBigTree.Nodes.Add(RootChild.Node._name);
                        tnRoot.Tag = RootChild.Node._id;
                        tnRoot.ImageIndex = 2;
                        tnRoot.SelectedImageIndex = 2;

                        #region ISDs,NoseCurces,PSRs
                        // Counts every item, named or not, from 1, so an unnamed third item is
                        // labelled "[3]".
                        int iTreeIndex = 0;
                        foreach (var ISDsChild in RootChild.Children)
                        {
                            iTreeIndex++;

                             string treenodecurrentname = string.Empty;
                            

                            if (ISDsChild.Node._name == string.Empty)
                            {
                                treenodecurrentname = "[" + iTreeIndex.ToString(m_Ci) + "]";
                            }
                            else
                            {

                                treenodecurrentname = ISDsChild.Node._name;
                            }

                            var tnISDs = tnRoot.Nodes.Add(treenodecurrentname);
                            tnISDs.Tag = ISDsChild.Node._id;

                            #region Fix aufrufen der aktuell selektierten Node (vom TV !!!).
                            // Keeps the selection on the rebuilt item only when both Tag objects
                            // are the same reference (object ==) and the full paths are equal;
                            // parameter nodes are not matched here.
                            if (treenodecurrent != null)
                            {
                                if (treenodecurrent.Tag != null)
                                {
                                    if (tnISDs.Tag == treenodecurrent.Tag)
                                    {
                                        if (tnISDs.FullPath == treenodecurrent.FullPath)
                                        {
                                            treeViewBigTree.SelectedNode = tnISDs;
                                            treenodecurrent = tnISDs;
                                        }
                                    }
                                }
                            } 
                            #endregion

                            // The id must convert to an unsigned 32-bit number, or Convert throws
                            // and the catch below shows the error and rethrows.
                            ValidationInfoList = Presenter.ApplicationService.Validate_item(ISDsChild.Node._etreetype, System.Convert.ToUInt32(ISDsChild.Node._id ,m_Ci));

                            switch (ISDsChild.Node._etreetype)
                            {           
                                case EngineerCommon.Library.TreeTypes.ISDs :
                                    tnISDs.ImageIndex = 3;
                                    tnISDs.SelectedImageIndex = 3;
                                    break;

                                case EngineerCommon.Library.TreeTypes.VSCs :
                                    tnISDs.ImageIndex = 0;
                                    tnISDs.SelectedImageIndex = 0;
                                    break;

                                case EngineerCommon.Library.TreeTypes.PSRs :
                                    tnISDs.ImageIndex = 4;
                                    tnISDs.SelectedImageIndex = 4;

                                    #region PSR_Parameters_Items
                                    // Parameters count from 0, and the counter also advances for
                                    // named ones, so a named parameter followed by an unnamed one
                                    // gives "Name" and "[1]".
                                    int iPSR_IndexCnt = 0;
                                    foreach (var PSR_Parameters_Child in ISDsChild.Children)
                                    {
                                        var tnPSR_Parameters = tnISDs.Nodes.Add(string.IsNullOrEmpty(PSR_Parameters_Child.Node._name) ? "[" + iPSR_IndexCnt.ToString(m_Ci) + "]" : PSR_Parameters_Child.Node._name);
                                        tnPSR_Parameters.Tag = PSR_Parameters_Child.Node._id;
                                        tnPSR_Parameters.ImageIndex = 4;
                                        tnPSR_Parameters.SelectedImageIndex = 4;
                                        iPSR_IndexCnt++;
                                    }
                                    #endregion
                                    break;
                                default:
                                    break;
                            }

                            // With any validation entry the item takes icon 1 (Critical) and a
                            // numbered tooltip; two entries A and B give "1.)A", newline, "2.)B",
                            // newline.
                            int icnt = 0;
                            tnISDs.ToolTipText = "";
                            foreach (var itemVinfo in ValidationInfoList)
                            {
                                icnt++;
                                tnISDs.SelectedImageIndex = 1;
                                tnISDs.ImageIndex = 1;
                                tnISDs.ToolTipText += icnt.ToString(m_Ci) + ".)" + itemVinfo.ToolTipMessage + Environment.NewLine;
                            }
                        } 
                        #endregion
                    }
                    #endregion

                    // Only the tree's selection moves to the helper's match here; the stored
                    // current node is not replaced in this step.
                    if (treenodecurrent != null)
                    {
                        Library.TreeNodeHelper.ToString(treenodecurrent);
                        treeViewBigTree.SelectedNode = Library.TreeNodeHelper.GetNewTreeNode_AfterUpdateTV(treenodecurrent, treeViewBigTree); 
                    }
                }//using

                
                if (treeViewBigTree != null)
                {
                    // Sort runs after EndUpdate and, with no node sorter set, orders siblings by
                    // text, so "[10]" comes before "[2]".
                    treeViewBigTree.Sort(); 
                }
               
            }
            catch (Exception exc)
            {
                Library.ErrorInfoHandler.Show(" Severe Error in Applicattion  " + exc.Message + exc.StackTrace, " ApplicationTreeView.FillTreeView ");
                throw;
            }
        }
        #endregion Helper



        #region contextMenuStrip1 Event handling
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Sets the wait cursor, which is reset only when OnUpdateProjectData next runs; VSC and
        /// ISD items send their Tag (or "null"), PSR items the helper's string form.
        /// </summary>
        private void toolStripMenuItem_New_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                #region Branches
                if (this.treetypecurrent == Library.TreeTypes.VSCs)
                {
                    string staz = treenodecurrent.Tag == null ? "null": treenodecurrent.Tag.ToString();
                    ApplicationDetailsTreeNodeNew(treetypecurrent, new EngineerInterfaces.EventArgs<string>(staz));
                }
                else if (this.treetypecurrent == Library.TreeTypes.ISDs)
                {
                    string staz = treenodecurrent.Tag == null ? "null" : treenodecurrent.Tag.ToString();
                    ApplicationDetailsTreeNodeNew(treetypecurrent, new EngineerInterfaces.EventArgs<string>(staz));
                }
                else if (this.treetypecurrent == Library.TreeTypes.PSRs) 
                {
                    ApplicationDetailsTreeNodeNew(treetypecurrent, new EngineerInterfaces.EventArgs<string>(Library.TreeNodeHelper.ToString(treenodecurrent)));
                }

                #endregion Branches

            }
            catch (Exception exc)
            {
                Library.ErrorInfoHandler.Show(exc.Message + exc.StackTrace, "New");
                throw;
            }
        }

        /// <summary>
        /// The payload is read from the node before the selection is cleared, which also disables
        /// the toolbar buttons.
        /// </summary>
        private void toolStripMenuItem_Delete_Click(object sender, EventArgs e)
        {
            if (this.treetypecurrent == Library.TreeTypes.VSCs)
            {
                ApplicationDetailsTreeNodeDelete(treetypecurrent, new EngineerInterfaces.EventArgs<string>(treenodecurrent.Tag.ToString()));
                treenodecurrent = null;
            }
            else if (this.treetypecurrent == Library.TreeTypes.ISDs)
            {
                ApplicationDetailsTreeNodeDelete(treetypecurrent, new EngineerInterfaces.EventArgs<string>(treenodecurrent.Tag.ToString()));
                treenodecurrent = null;
            }
            else if (this.treetypecurrent == Library.TreeTypes.PSRs) 
            {
                ApplicationDetailsTreeNodeDelete(treetypecurrent, new EngineerInterfaces.EventArgs<string>(Library.TreeNodeHelper.ToString(treenodecurrent)));
                treenodecurrent = null;
            } 
        }

        /// <summary>
        /// VSC and ISD duplicates keep the selection; a PSR duplicate clears it after publishing.
        /// </summary>
        private void toolStripMenuItem_Duplicate_Click(object sender, EventArgs e)
        {
            if (this.treetypecurrent == Library.TreeTypes.VSCs)
            {
                string StuffId = treenodecurrent.Tag.ToString();
                ApplicationDetailsTreeNodeDuplicate(treetypecurrent, new EngineerInterfaces.EventArgs<string>(StuffId));
            }
            else if (this.treetypecurrent == Library.TreeTypes.ISDs)
            {
                string StuffId = treenodecurrent.Tag.ToString();
                ApplicationDetailsTreeNodeDuplicate(treetypecurrent, new EngineerInterfaces.EventArgs<string>(StuffId));
            }
            else if (this.treetypecurrent == Library.TreeTypes.PSRs) 
            {
                ApplicationDetailsTreeNodeDuplicate(treetypecurrent, new EngineerInterfaces.EventArgs<string>(Library.TreeNodeHelper.ToString(treenodecurrent)));
                treenodecurrent = null;
            } 
        }

        #endregion contextMenuStrip1 Event handling
        


        #region Props
        /// <summary>
        /// Kind of the current selection, derived from the start of the selected node's full path
        /// by the mouse and AfterSelect handlers.
        /// </summary>
        public Library.TreeTypes treetypecurrent
        {
            get { return ttcurrent; }
            set { ttcurrent = value; }
        }

        /// <summary>
        /// Backing field of the current node; code that must avoid the getter's side effects reads
        /// it directly.
        /// </summary>
        TreeNode tncurrent = null;
        public TreeNode treenodecurrent
        {
            // Each read expands the whole tree and selects and highlights the stored node again,
            // so repeated reads in one handler repeat that work.
            get
            {
                treeViewBigTree.ExpandAll();
                // Nochmal selectieren, falls beim letzten mal was schief ging!!
                if (tncurrent != null)
                {
                    treeViewBigTree.SelectedNode = tncurrent;
                    tncurrent.BackColor = System.Drawing.Color.LightGray;
                }

                return tncurrent;
            }
            // Enables all six commands first and then narrows them: the old node's highlight is
            // removed and the new one is shaded light gray.
            set
            {
                try
                {
                    this.toolStripButton_Delete.Enabled = true;
                    this.toolStripButton_Duplicate.Enabled = true;
                    this.toolStripButton_New.Enabled = true;

                    this.toolStripMenuItem_Delete.Enabled = true;
                    this.toolStripMenuItem_Duplicate.Enabled = true;
                    this.toolStripMenuItem_New.Enabled = true;

                    if (tncurrent != null)
                    {
                        tncurrent.BackColor = System.Drawing.Color.White;
                    }

                    tncurrent = value;

                    if (tncurrent != null)
                    {
                        tncurrent.BackColor = System.Drawing.Color.LightGray;
                    }


                    if (tncurrent != null)//selected nodes present ?
                    {
                        // A node counts as a voltage stability curve when its path starts with the
                        // VSCs name; on the root itself only New stays enabled.
                        if (tncurrent.FullPath.IndexOf(Library.TreeTypes.VSCs.ToString()) == 0)
                        {
                            this.toolStripButton_Delete.ToolTipText = "Delete Voltage Stability Curve";

                            this.toolStripButton_New.ToolTipText = "New Voltage Stability Curve";

                            this.toolStripButton_Duplicate.ToolTipText = "Duplicate Voltage Stability Curve";

                            this.toolStripMenuItem_Delete.ToolTipText = "Delete Voltage Stability Curve";

                            this.toolStripMenuItem_New.ToolTipText = "New Voltage Stability Curve";

                            this.toolStripMenuItem_Duplicate.ToolTipText = "Duplicate Voltage Stability Curve";

                            if (tncurrent.FullPath == Library.TreeTypes.VSCs.ToString())
                            {
                                this.toolStripButton_Delete.Enabled = false;
                                this.toolStripButton_Duplicate.Enabled = false;
                                this.toolStripMenuItem_Delete.Enabled = false;
                                this.toolStripMenuItem_Duplicate.Enabled = false;
                            }
                            return;
                        }
                        if (tncurrent.FullPath.IndexOf(Library.TreeTypes.ISDs.ToString()) == 0)
                        {
                            this.toolStripButton_Delete.ToolTipText = "Delete Island Detection ";
                            this.toolStripButton_New.ToolTipText = "New Island Detection ";
                            this.toolStripButton_Duplicate.ToolTipText = "Duplicate Island Detection ";

                            this.toolStripMenuItem_Delete.ToolTipText = "Delete Island Detection ";
                            this.toolStripMenuItem_New.ToolTipText = "New Island Detection ";
                            this.toolStripMenuItem_Duplicate.ToolTipText = "Duplicate Island Detection ";

                            if (tncurrent.FullPath == Library.TreeTypes.ISDs.ToString())
                            {
                                this.toolStripButton_Delete.Enabled = false;
                                this.toolStripButton_Duplicate.Enabled = false;
                                this.toolStripMenuItem_Delete.Enabled = false;
                                this.toolStripMenuItem_Duplicate.Enabled = false;
                            }
                            return;
                        }
                        if (tncurrent.FullPath.IndexOf(Library.TreeTypes.PSRs.ToString()) == 0)
                        {
                            this.toolStripButton_Delete.ToolTipText = "Delete Power Swing Recognition";
                            this.toolStripButton_New.ToolTipText = "New Power Swing Recognition";
                            this.toolStripButton_Duplicate.ToolTipText = "Duplicate Power Swing Recognition";

                            this.toolStripMenuItem_Delete.ToolTipText = "Delete Power Swing Recognition";
                            this.toolStripMenuItem_New.ToolTipText = "New Power Swing Recognition";
                            this.toolStripMenuItem_Duplicate.ToolTipText = "Duplicate Power Swing Recognition";

                            if (tncurrent.FullPath == Library.TreeTypes.PSRs.ToString())
                            {
                                this.toolStripButton_Delete.Enabled = false;
                                this.toolStripButton_Duplicate.Enabled = false;
                                this.toolStripMenuItem_Delete.Enabled = false;
                                this.toolStripMenuItem_Duplicate.Enabled = false;
                            }
                            return;
                        }

                        // Nodes under any other root are left enabled, except that a node without
                        // a Tag cannot be deleted or duplicated.
                        if (tncurrent.Tag == null)
                        {
                            this.toolStripButton_Delete.Enabled = false;
                            this.toolStripButton_Duplicate.Enabled = false;

                            this.toolStripMenuItem_Delete.Enabled = false;
                            this.toolStripMenuItem_Duplicate.Enabled = false;
                        }
                    }
                    else
                    {
                        // With no node, the three toolbar buttons are disabled, while the context
                        // menu items keep the enabled state set at the top.
                        this.toolStripButton_Delete.Enabled = false;
                        this.toolStripButton_Duplicate.Enabled = false;
                        this.toolStripButton_New.Enabled = false;
                        return;
                    }
                }
                catch (Exception exc)
                {

                    Library.ErrorInfoHandler.Show(exc.StackTrace + exc.Message, " ApplicationTreeView ");
                    throw;
                }
            }

        }
        #endregion Props

        #region Context
        /// <summary>
        /// Does nothing without a current node; VSC and ISD items send their Tag, PSR items the
        /// helper's string form.
        /// </summary>
        private void toolStripButton_Duplicate_Click(object sender, EventArgs e)
        {
            switch (treetypecurrent)
            {
                case Library.TreeTypes.VSCs :
                    if (this.treenodecurrent != null)
                    {
                        string StuffId = treenodecurrent.Tag.ToString();
                        ApplicationDetailsTreeNodeDuplicate(treetypecurrent, new EngineerInterfaces.EventArgs<string>(StuffId));
                    }
                    break;
                case Library.TreeTypes.ISDs:
                    if (this.treenodecurrent != null)
                    {
                        string StuffId = treenodecurrent.Tag.ToString();
                        ApplicationDetailsTreeNodeDuplicate(treetypecurrent, new EngineerInterfaces.EventArgs<string>(StuffId));
                    }
                    break;
                case Library.TreeTypes.PSRs :
                    if (this.treenodecurrent != null)
                    {

                        ApplicationDetailsTreeNodeDuplicate(treetypecurrent, new EngineerInterfaces.EventArgs<string>(Library.TreeNodeHelper.ToString(treenodecurrent)));
                    }
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// For VSC and ISD the id is taken and the selection cleared before publishing; for PSR the
        /// node is published first, because the helper's string form needs the node.
        /// </summary>
        private void toolStripButton_Delete_Click(object sender, EventArgs e)
        {
            switch (treetypecurrent)
            {
                case Library.TreeTypes.VSCs :
                    if (this.treenodecurrent != null)
                    {
                        string StuffId = treenodecurrent.Tag.ToString();
                        treenodecurrent = null;
                        ApplicationDetailsTreeNodeDelete(treetypecurrent, new EngineerInterfaces.EventArgs<string>(StuffId));
                    }
                    break;
                case Library.TreeTypes.ISDs:
                    if (this.treenodecurrent != null)
                    {
                        string StuffId = treenodecurrent.Tag.ToString();
                        treenodecurrent = null;
                        ApplicationDetailsTreeNodeDelete(treetypecurrent, new EngineerInterfaces.EventArgs<string>(StuffId));
                    }
                    break;

                 case Library.TreeTypes.PSRs :
                    if (this.treenodecurrent != null)
                    {

                        ApplicationDetailsTreeNodeDelete(treetypecurrent, new EngineerInterfaces.EventArgs<string>(Library.TreeNodeHelper.ToString(treenodecurrent)));
                        treenodecurrent = null;
                    }
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// With no current node, VSC and ISD send "ROOT"; a node without a Tag (a root) sends a
        /// null payload; PSR needs a node and clears the selection afterwards.
        /// </summary>
        private void toolStripButton_New_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            switch (treetypecurrent)
            {
                case Library.TreeTypes.VSCs:

                    if (treenodecurrent == null)
                    {
                        ApplicationDetailsTreeNodeNew(treetypecurrent, new EngineerInterfaces.EventArgs<string>("ROOT"));
                    }
                    else
                    {
                        string StuffId = treenodecurrent.Tag == null ? null : treenodecurrent.Tag.ToString();
                        ApplicationDetailsTreeNodeNew(treetypecurrent, new EngineerInterfaces.EventArgs<string>(StuffId));
                    }
                    break;

                case Library.TreeTypes.ISDs :

                    if (treenodecurrent == null)
                    {
                        ApplicationDetailsTreeNodeNew(treetypecurrent, new EngineerInterfaces.EventArgs<string>("ROOT"));
                    }
                    else
                    {
                        string StuffId = treenodecurrent.Tag == null ? null : treenodecurrent.Tag.ToString();
                        ApplicationDetailsTreeNodeNew(treetypecurrent, new EngineerInterfaces.EventArgs<string>(StuffId));
                    }
                    break;

                case Library.TreeTypes.PSRs:
                    if (this.treenodecurrent != null)
                    {
                        ApplicationDetailsTreeNodeNew(treetypecurrent, new EngineerInterfaces.EventArgs<string> (Library.TreeNodeHelper.ToString(treenodecurrent)));
                        treenodecurrent = null;
                    }
                    break;

                default:
                    return;
            }
        }
        #endregion Context



        #region 
        /// <summary>
        /// Clicking empty space falls back to the current node. The node is selected first, and a
        /// right click opens the context menu at the pointer.
        /// </summary>
        private void treeViewBigTree_MouseUp(object sender, MouseEventArgs e)
        {

            System.Drawing.Point p = new System.Drawing.Point(e.X, e.Y); 

            TreeNode OBJ_Node = treeViewBigTree.GetNodeAt(p);

            if (OBJ_Node == null)
            {
                OBJ_Node = treenodecurrent;
            }
            if (OBJ_Node != null)
            {
                this.treeViewBigTree.SelectedNode = OBJ_Node;

                if (e.Button == MouseButtons.Right)
                {
                    contextMenuStrip1.Show(treeViewBigTree, p);
                }
                // Clicking the VSCs or ISDs root publishes the tab and the root's name as the
                // selection and stops here, leaving the stored kind and node unchanged.
                if (OBJ_Node.Text == Library.TreeTypes.VSCs.ToString())
                {
                    ApplicationDetailsTabPageSelected(this, new EngineerInterfaces.EventArgs<Library.TreeTypes>(Library.TreeTypes.VSCs));
                    ApplicationDetailsTreeNodeSelected(Library.TreeTypes.VSCs, new EngineerInterfaces.EventArgs<string>(Library.TreeTypes.VSCs.ToString()));
                    return;
                }
                else if (OBJ_Node.Text == Library.TreeTypes.ISDs.ToString())
                {
                    ApplicationDetailsTabPageSelected(this, new EngineerInterfaces.EventArgs<Library.TreeTypes>(Library.TreeTypes.ISDs));
                    ApplicationDetailsTreeNodeSelected(Library.TreeTypes.ISDs, new EngineerInterfaces.EventArgs<string>(Library.TreeTypes.ISDs.ToString()));
                    return;
                }
                else if (OBJ_Node.Text == Library.TreeTypes.PSRs.ToString())
                {
                    ApplicationDetailsTabPageSelected(this, new EngineerInterfaces.EventArgs<Library.TreeTypes>(Library.TreeTypes.PSRs));
                }

                // PSRs is tested before ISDs and VSCs; a path under any other root ends the
                // handler.
                if (OBJ_Node.FullPath.IndexOf(Library.TreeTypes.PSRs.ToString()) == 0)//PSR_ROOT
                {
                    this.treetypecurrent = Library.TreeTypes.PSRs;
                }
                else if (OBJ_Node.FullPath.IndexOf(Library.TreeTypes.ISDs.ToString()) == 0) // ISD_ROOT
                {
                    this.treetypecurrent = Library.TreeTypes.ISDs;
                }
                else if (OBJ_Node.FullPath.IndexOf(Library.TreeTypes.VSCs.ToString()) == 0)// NC_ROOT
                {
                    this.treetypecurrent = Library.TreeTypes.VSCs;
                }
                else
                {
                    return;
                }

                treenodecurrent = OBJ_Node;

                this.ApplicationDetailsTabPageSelected(this, new EngineerInterfaces.EventArgs<Library.TreeTypes>(this.treetypecurrent));

                if (treetypecurrent == Library.TreeTypes.PSRs)
                {
                    this.ApplicationDetailsTreeNodeSelected(treetypecurrent, new EngineerInterfaces.EventArgs<string>(Library.TreeNodeHelper.ToString(treenodecurrent)));
                    
                }
                else
                {
                    // Non-PSR nodes reaching this line lie below the VSCs or ISDs root, so their
                    // Tag holds the item's id.
                    this.ApplicationDetailsTreeNodeSelected(treetypecurrent, new EngineerInterfaces.EventArgs<string>(OBJ_Node.Tag.ToString()));
                }


            }
            else
            {
                treenodecurrent = null;
            }


        }

        private void treeViewBigTree_MouseHover(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Sets the kind and current node on the press, for non-root nodes only, and publishes just
        /// the tab; the node selection is published by MouseUp.
        /// </summary>
        private void treeViewBigTree_MouseDown(object sender, MouseEventArgs e)
        {
            System.Drawing.Point p = new System.Drawing.Point(e.X, e.Y);

            TreeNode OBJ_Node = treeViewBigTree.GetNodeAt(p);

            if (OBJ_Node == null)
            {
                OBJ_Node = treenodecurrent;
            }

            if (OBJ_Node == null)
            {
                return;
            }

            if (OBJ_Node.Parent == null)
            {
                return;
            }

            try
            {
                // Reading FullPath throws when the node no longer belongs to a tree, as the
                // remembered node does after a rebuild; such a node is ignored.
                var fullPath = OBJ_Node.FullPath;
            }
            catch
            {
                return;
            }
            if (OBJ_Node.FullPath.IndexOf(Library.TreeTypes.PSRs.ToString()) == 0)//PSR_ROOT
            {
                this.treetypecurrent = Library.TreeTypes.PSRs;
            }
            else if (OBJ_Node.FullPath.IndexOf(Library.TreeTypes.ISDs.ToString()) == 0) // ISD_ROOT
            {
                this.treetypecurrent = Library.TreeTypes.ISDs;
            }
            else if (OBJ_Node.FullPath.IndexOf(Library.TreeTypes.VSCs.ToString()) == 0)// NC_ROOT
            {
                this.treetypecurrent = Library.TreeTypes.VSCs;
            }
            else
            {
                return;
            }

            treenodecurrent = OBJ_Node;
           
            this.ApplicationDetailsTabPageSelected(this, new EngineerInterfaces.EventArgs<Library.TreeTypes>(this.treetypecurrent));

            
        }

        /// <summary>
        /// Records the kind and node for a selection made in the tree, with the same path-prefix
        /// classification as the mouse handlers, but publishes nothing.
        /// </summary>
        private void treeViewBigTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only the user's selections of nodes in the tree: Mono also reports the selections the
            // code and the tree's rebuild make, and nodes of the tree before its rebuild. The first
            // node the tree selects when it gets the focus stands while nothing is chosen.
            if ((e.Action == TreeViewAction.Unknown && tncurrent != null) || e.Node.TreeView == null) return;
         
            if (e.Node.FullPath.IndexOf(Library.TreeTypes.PSRs.ToString()) == 0)//PSR_ROOT
            {
                this.treetypecurrent = Library.TreeTypes.PSRs;
            }
            else if (e.Node.FullPath.IndexOf(Library.TreeTypes.ISDs.ToString()) == 0) // ISD_ROOT
            {
                this.treetypecurrent = Library.TreeTypes.ISDs;
            }
            else if (e.Node.FullPath.IndexOf(Library.TreeTypes.VSCs.ToString()) == 0)// NC_ROOT
            {
                this.treetypecurrent = Library.TreeTypes.VSCs;
            }
            else
            {
                return;
            }

            treenodecurrent = e.Node;
          
            
        }


        #endregion

        private void treeViewISDs_MouseHover(object sender, EventArgs e)
        {

        }

        private void treeViewPSRs_MouseHover(object sender, EventArgs e)
        {

        }

        private void treeViewNoseCurves_MouseHover(object sender, EventArgs e)
        {

        }

    

        #region onCityThread_treeView update functions

        /// <summary>
        /// Pairs BeginUpdate with EndUpdate through using, so redrawing is suspended only while the
        /// block runs.
        /// </summary>
        class TreeViewUpdate : IDisposable
        {
            TreeView TreeView;
            public TreeViewUpdate(TreeView TreeView)
            {
                this.TreeView = TreeView;
                TreeView.BeginUpdate();
            }

            public void Dispose() { TreeView.EndUpdate(); }
        }
        #endregion

        #region Designed Ui fixes
        /// <summary>
        /// The presenter is disposed together with the view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationTreeView));
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_New = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Duplicate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Test = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.treeViewBigTree = new System.Windows.Forms.TreeView();
            this.imageList4All = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_New = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Duplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 24);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_New,
            this.toolStripButton_Duplicate,
            this.toolStripButton_Delete});
            this.toolStrip1.Location = new System.Drawing.Point(0, 18);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(414, 24);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton_New
            // 
            this.toolStripButton_New.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_New.Enabled = false;
            this.toolStripButton_New.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_New.Image")));
            this.toolStripButton_New.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_New.Name = "toolStripButton_New";
            this.toolStripButton_New.Size = new System.Drawing.Size(23, 21);
            this.toolStripButton_New.Text = "New";
            this.toolStripButton_New.Click += new System.EventHandler(this.toolStripButton_New_Click);
            // 
            // toolStripButton_Duplicate
            // 
            this.toolStripButton_Duplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Duplicate.Enabled = false;
            this.toolStripButton_Duplicate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Duplicate.Image")));
            this.toolStripButton_Duplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Duplicate.Name = "toolStripButton_Duplicate";
            this.toolStripButton_Duplicate.Size = new System.Drawing.Size(23, 21);
            this.toolStripButton_Duplicate.Text = "duplicate";
            this.toolStripButton_Duplicate.Click += new System.EventHandler(this.toolStripButton_Duplicate_Click);
            // 
            // toolStripButton_Delete
            // 
            this.toolStripButton_Delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Delete.Enabled = false;
            this.toolStripButton_Delete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Delete.Image")));
            this.toolStripButton_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Delete.Name = "toolStripButton_Delete";
            this.toolStripButton_Delete.Size = new System.Drawing.Size(23, 21);
            this.toolStripButton_Delete.Text = "del";
            this.toolStripButton_Delete.Click += new System.EventHandler(this.toolStripButton_Delete_Click);
            // 
            // toolStripButton_Test
            // 
            this.toolStripButton_Test.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Test.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Test.Name = "toolStripButton_Test";
            this.toolStripButton_Test.Size = new System.Drawing.Size(23, 21);
            this.toolStripButton_Test.Text = "Test";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(33, 21);
            this.toolStripButton4.Text = "filter";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 24);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.treeViewBigTree, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(414, 444);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(414, 18);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Existing applications";
            // 
            // treeViewBigTree
            // 
            this.treeViewBigTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewBigTree.ImageIndex = 0;
            this.treeViewBigTree.ImageList = this.imageList4All;
            this.treeViewBigTree.Location = new System.Drawing.Point(3, 173);
            this.treeViewBigTree.Name = "treeViewBigTree";
            this.treeViewBigTree.SelectedImageIndex = 0;
            this.treeViewBigTree.ShowNodeToolTips = true;
            this.treeViewBigTree.Size = new System.Drawing.Size(408, 268);
            this.treeViewBigTree.TabIndex = 4;
            this.treeViewBigTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewBigTree_MouseUp);
            this.treeViewBigTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewBigTree_AfterSelect);
            this.treeViewBigTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewBigTree_MouseDown);
            this.treeViewBigTree.MouseHover += new System.EventHandler(this.treeViewBigTree_MouseHover);
            // 
            // imageList4All
            // 
            this.imageList4All.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4All.ImageStream")));
            this.imageList4All.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList4All.Images.SetKeyName(0, "Nosecurve.png");
            this.imageList4All.Images.SetKeyName(1, "Critical.ico");
            this.imageList4All.Images.SetKeyName(2, "Folder.ico");
            this.imageList4All.Images.SetKeyName(3, "IslandDetection.png");
            this.imageList4All.Images.SetKeyName(4, "PSRCurve.png");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_New,
            this.toolStripMenuItem_Duplicate,
            this.toolStripMenuItem_Delete});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(130, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItem_New
            // 
            this.toolStripMenuItem_New.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_New.Image")));
            this.toolStripMenuItem_New.Name = "toolStripMenuItem_New";
            this.toolStripMenuItem_New.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItem_New.Text = "New";
            this.toolStripMenuItem_New.Click += new System.EventHandler(this.toolStripMenuItem_New_Click);
            // 
            // toolStripMenuItem_Duplicate
            // 
            this.toolStripMenuItem_Duplicate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_Duplicate.Image")));
            this.toolStripMenuItem_Duplicate.Name = "toolStripMenuItem_Duplicate";
            this.toolStripMenuItem_Duplicate.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItem_Duplicate.Text = "Duplicate";
            this.toolStripMenuItem_Duplicate.Click += new System.EventHandler(this.toolStripMenuItem_Duplicate_Click);
            // 
            // toolStripMenuItem_Delete
            // 
            this.toolStripMenuItem_Delete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem_Delete.Image")));
            this.toolStripMenuItem_Delete.Name = "toolStripMenuItem_Delete";
            this.toolStripMenuItem_Delete.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItem_Delete.Text = "Delete";
            this.toolStripMenuItem_Delete.Click += new System.EventHandler(this.toolStripMenuItem_Delete_Click);
            // 
            // ApplicationTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ApplicationTreeView";
            this.Size = new System.Drawing.Size(414, 444);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Set only through the Presenter property; OnLoad and the rebuild and update code use it
        /// without a null check.
        /// </summary>
        private ApplicationTreeViewPresenter _presenter;
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton_New;
        private System.Windows.Forms.ToolStripButton toolStripButton_Duplicate;
        private System.Windows.Forms.ToolStripButton toolStripButton_Test;
        private System.Windows.Forms.ToolStripButton toolStripButton_Delete;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The single tree that holds all three kinds as roots; every selection and path test works
        /// on it.
        /// </summary>
        private System.Windows.Forms.TreeView treeViewBigTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_New;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Delete;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Duplicate;
        private System.Windows.Forms.ImageList imageList4All;
        #endregion


    }
}
