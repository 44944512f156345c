/*
 * Shows power swing recognition results as a dockable tree of jobs, their original signals, modes
 * and mode types, and lets the user drag nodes or an overview label out of it. The presenter
 * injected through Presenter drives it: OnLoad calls the presenter, which can then call ShowData
 * to rebuild the nodes, SetCriticalityIndicator and RefreshTree to recolour icons, and
 * FavoriteSettings to save or restore expand states and the label mode. ShowData fixes the layout
 * the other members index into: roots are jobs, child 0 of each job is its original signal, and
 * mode nodes follow with mode type leaves. The injected PSR service supplies stored favourites and
 * is told when the view closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using SCSFContrib.CompositeUI.WinForms.SmartPartInfos;
using System.Globalization;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using Siemens.Energy.Siguard.UI.Infrastructure.Library.UI;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.PSRModule.Types;
using Siemens.Energy.Siguard.UI.Domain.PSRModule.Properties;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule
{
    [SmartPart]
    public class PSRTreeView : UserControl, IPSRTreeView, ISmartPartInfoProvider
    {
        /// <summary>
        /// Filled by the composite UI builder with the registered PSR service; only the favourites
        /// getter and Dispose read the stored reference.
        /// </summary>
        [ServiceDependency]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public IPSRService M_PSRService
        { set { m_PSRService = value; } }

        #region  Variable declaration
        readonly CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;
        /// <summary>
        /// Evaluates to "PSRTreeView: ", the declaring type's name followed by a colon and a space.
        /// </summary>
        readonly string m_ClassName = MethodBase.GetCurrentMethod().DeclaringType.Name + ": ";
        IPSRService m_PSRService;
        /// <summary>
        /// Set through the Presenter property before the control loads; OnLoad and Dispose call it.
        /// </summary>
        PSRTreeViewPresenter m_Presenter;
        #endregion

        #region Constructor
        public PSRTreeView()
        {
            // Must run first so that treeViewTreeView and treeViewImageList exist before the
            // settings below touch them.
            InitializeComponent();

            Dock = DockStyle.Fill;
            Name = "PSRTreeView";

            // treeViewTreeView properties
            treeViewTreeView.ShowPlusMinus = true;
            treeViewTreeView.ShowRootLines = true;
            treeViewTreeView.ShowLines = true;
            treeViewTreeView.FullRowSelect = true;
            treeViewTreeView.HideSelection = false;
            treeViewTreeView.ImageList = treeViewImageList;
            // Image 0 is the default for nodes that name no index; ShowData passes explicit
            // indexes for every node it creates.
            treeViewTreeView.ImageIndex = 0;
            treeViewTreeView.SelectedImageIndex = 0;
            // Controls how TreeNode.FullPath joins node texts, for example "Job1\Mode2".
            treeViewTreeView.PathSeparator = "\\";
        }
        #endregion

        #region ISmartPartInfoProvider Members
        protected override void OnLoad(EventArgs e)
        {
            // Set models
            m_Presenter.OnViewReady();
            // The presenter is notified before base.OnLoad, so handlers attached to Load run after
            // the presenter has reacted.
            base.OnLoad(e);
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            string title = "Power Swing Analysis";
            string description = "Siguard UI - Power Swing Analysis";
            var smartPartInfo = new IconSmartPartInfo(title, description);

            // Builds the icon from the PSRCurve bitmap resource; the dock and window variants
            // below reuse this same icon.
            smartPartInfo.Icon = Icon.FromHandle(Resources.PSRCurve.GetHicon());

            // Chooses by substring of the requested type's name; "Dock" is tested first, so a name
            // containing both "Dock" and "Window" gets the dock settings.
            if (smartPartInfoType.Name.Contains("Dock"))
            {
                var dockInfo = new SiguardDockPanelSmartPartInfo();
                dockInfo.Title = title;
                dockInfo.Description = description;
                dockInfo.SiguardDockType = eSiguardDocType.DockAny;
                dockInfo.SmartPartType = eSiguardSmartPartType.ListTrees;
                dockInfo.FloatCanMaximize = true;
                dockInfo.FloatCanMinmize = true;
                dockInfo.DockingType = DockingType.Default;

                dockInfo.FloatWidth = 900;
                dockInfo.FloatHeight = 500;

                dockInfo.Icon = smartPartInfo.Icon;

                return dockInfo;
            }
            if (smartPartInfoType.Name.Contains("Window"))
            {
                return new WindowSmartPartInfo
                {
                    Title = title,
                    Description = description,
                    MaximizeBox = true,
                    MinimizeBox = true,
                    Width = 500,
                    Height = 500,
                    Location = new Point(50, 50),
                    Icon = smartPartInfo.Icon
                };
            }
            // Any other requested type gets only the title and description.
            return new SmartPartInfo
            {
                Title = title,
                Description = description
            };
        }

        #endregion

        #region IPSRTreeView Members

        public string TreeViewName
        {
            // Returns the control's Name, which the constructor sets to "PSRTreeView"; Dispose
            // passes it to the service, and the favourites getter uses it as a lookup key.
            get { return Name; }
        }

        /// <summary>
        /// Names of measurements in the default configuration
        /// </summary>
        /// <param name="configName"></param>
        /// <returns></returns>
        public string OriginalSignalShortName(string configName)
        {
            // Only the two known configuration keys are translated; every other value, including
            // null, is returned unchanged through the default case.
            switch (configName)
            {
                case "ActivePower":
                    return "Active power";
                case "PhaseAngle":
                    return "Phase angle difference";
                default:
                    return configName;
            }
        }

        public string ModeName(double minFreq, double maxFreq)
        {
            // Uses the invariant culture so the decimal separator is always a dot; for example 0.5
            // and 1.25 give "0.50000 ... 1.25000 Hz".
            return string.Format(m_CultureInfo, "{0:F5} ... {1:F5} Hz",
                minFreq,
                maxFreq);

        }

        /// <summary>
        /// Draw the nodes.
        /// </summary>
        /// <param name="psrTreeData">PSR xmldata</param>
        public void ShowData(PSRModelData psrTreeData)
        {
            // BeginUpdate suppresses repainting while the whole tree is cleared and rebuilt;
            // EndUpdate at the end repaints once.
            Cursor.Current = Cursors.WaitCursor;
            treeViewTreeView.BeginUpdate();
            treeViewTreeView.Nodes.Clear();

            // PSRNode levels get no tree node of their own: the job nodes of every PSRNode become
            // roots side by side, and an empty PSRNodes list leaves an empty tree.
            foreach (PSRNode psrNode in psrTreeData.PSRNodes)
            {
                foreach (JobNode jobNode in psrNode.JobNodes)
                {
                    // The job's event type is cast to int and used directly as the image index, so
                    // its numeric value picks the icon at that position in treeViewImageList.
                    var jobTreeNode = new TreeNode(
                        jobNode.JobName,
                        (int)jobNode.JobEventType,
                        (int)jobNode.JobEventType)
                    { Name = jobNode.PathName };
                    treeViewTreeView.Nodes.Add(jobTreeNode);

                    // Added before any mode node so that it is always child 0 of the job;
                    // showNamesButton_Click reads it through jobNode.Nodes[0].
                    var originalSignalSignalTreeNode =
                        new TreeNode(jobNode.OriginalSignalShortName,
                        treeViewTreeView.ImageList.Images.IndexOfKey("PSRCurve.png"),
                        treeViewTreeView.ImageList.Images.IndexOfKey("PSRCurve.png"))
                    {
                        Tag = new TreeNodeTagData(
                           new MeasurementTagData(jobNode.OriginalSignalRefId,
                                                  jobNode.OriginalSignalMeasurementName,
                                                  jobNode.OriginalSignalShortName)),
                        Name = jobNode.OriginalSignalPathName
                    };
                    jobTreeNode.Nodes.Add(originalSignalSignalTreeNode);

                    foreach (ModeNode modeNode in jobNode.ModeNodes)
                    {
                        var modeTreeNode = new TreeNode(
                            modeNode.ModeName,
                            (int)modeNode.ModeEventType,
                            (int)modeNode.ModeEventType)
                        {
                            Name = modeNode.PathName
                        };
                        jobTreeNode.Nodes.Add(modeTreeNode);

                        // Collects every mode type measurement of this mode, so the mode node's
                        // tag lists all of them while each leaf's tag holds just its own one.
                        var modeTypeTag = new List<MeasurementTagData>();
                        foreach (ModeType modeType in modeNode.ModeTypes)
                        {
                            var modeTypeTreeNode =
                                new TreeNode(modeType.ModeTypeName,
                                    treeViewTreeView.ImageList.Images.IndexOfKey("PSRCurve.png"),
                                    treeViewTreeView.ImageList.Images.IndexOfKey("PSRCurve.png"))
                                {
                                    Tag = new TreeNodeTagData(
                                        new MeasurementTagData(modeType.ModeTypeRefId,
                                                               modeType.MeasurementName,
                                                               modeType.ModeTypeName)),
                                    Name = modeType.PathName
                                };
                            modeTreeNode.Nodes.Add(modeTypeTreeNode);

                            modeTypeTag.Add(new MeasurementTagData(modeType.ModeTypeRefId,
                                                                   modeType.MeasurementName,
                                                                   modeType.ModeTypeName));
                        }

                        var node = new TreeNodeTagData(modeTypeTag);
                        modeTreeNode.Tag = node;
                    }
                }
            }
            // The cursor reset and EndUpdate run only when the loops finish; an exception thrown
            // while building leaves both unchanged.
            Cursor.Current = Cursors.Default;
            treeViewTreeView.EndUpdate();
        }

        public bool SetCriticalityIndicator(string key, int imageIndex)
        {
            // Searches the whole tree by node Name, which ShowData set to the model path names, so
            // one key may match several nodes and all of them are recoloured.
            TreeNode[] nodes = treeViewTreeView.Nodes.Find(key, true);
            if (nodes.Length > 0)
            {
                foreach (TreeNode node in nodes)
                {
                    node.ImageIndex = imageIndex;
                    node.SelectedImageIndex = imageIndex;
                }

                // True tells the caller at least one node carried the key; false means nothing
                // changed.
                return true;
            }
            else
            {
                return false;
            }
        }

        public void RefreshTree()
        {
            // Forces an immediate repaint, for example after node images changed.
            treeViewTreeView.Refresh();
        }

        public PSRFavTreeView FavoriteSettings
        {
            // A view restored from a favourite builds its tree once first shown (a tab behind
            // another is not); until then it keeps its restored settings.
            get
            {
                return Created ? GetFavorites() : m_PSRService.GetPSRTreeViewFavorites(Name);
            }
            set
            {
                SetFavorites(value);
            }
        }

        #endregion

        #region Events
        void psrOverviewChartLabel_MouseMove(object sender, MouseEventArgs e)
        {
            // The hand cursor is set on every mouse move over the label, not only while dragging.
            Cursor.Current = Cursors.Hand;

            var label = sender as Label;
            if ((label != null) && (e.Button == MouseButtons.Left))
            {
                // The label's Name is overwritten just before the drag so the receiver of the
                // dropped Label object sees "PSROverviewChart".
                label.Name = "PSROverviewChart";
                DoDragDrop(label, DragDropEffects.Copy);
            }
        }

        void treeViewTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged data is the TreeNode itself, tag included, and a drag starts only with
            // the left button.
            var node = (TreeNode)e.Item;
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(node, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Updates the enabled state of the toolstrip buttons. 
        /// </summary>
        void treeViewTreeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // All three buttons are enabled first, and then at most one is disabled to match the
            // tree's new state.
            expandTreeButton.Enabled = true;
            expandPartlyButton.Enabled = true;
            collapseTreeButton.Enabled = true;

            // The two checks are exclusive: a fully collapsed tree disables only Collapse all, and
            // otherwise the jobs-only state disables Expand jobs.
            if (TreeViewCollapsedAll(treeViewTreeView.Nodes))
            {
                collapseTreeButton.Enabled = false;
            }
            else if (TreeViewExpandedJobs(treeViewTreeView.Nodes))
            {
                expandPartlyButton.Enabled = false;
            }

            treeViewTreeView.Refresh();
        }

        /// <summary>
        /// Updates the enabled state of the toolstrip buttons. 
        /// </summary>
        void treeViewTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            expandTreeButton.Enabled = true;
            expandPartlyButton.Enabled = true;
            collapseTreeButton.Enabled = true;

            // A tree where every node with children is open disables Expand all; otherwise the
            // jobs-only state disables Expand jobs.
            if (TreeViewExpandedAll(treeViewTreeView.Nodes))
            {
                expandTreeButton.Enabled = false;
            }
            else if (TreeViewExpandedJobs(treeViewTreeView.Nodes))
            {
                expandPartlyButton.Enabled = false;
            }

            treeViewTreeView.Refresh();
        }

        /// <summary>
        /// Sets the selected node to the node under the mouse pointer so the correct context menu is shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeViewTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            var treeView = (TreeView) sender;
            // GetNodeAt returns null over empty space, so a click beside the nodes clears the
            // selection.
            treeViewTreeView.SelectedNode = treeView.GetNodeAt(e.Location.X, e.Location.Y);
        }

        void expandAllButton_Click(object sender, EventArgs e)
        {
            // The button states are set after the tree call, so they are what remains once this
            // handler finishes.
            treeViewTreeView.ExpandAll();
            expandTreeButton.Enabled = false;
            collapseTreeButton.Enabled = true;
            expandPartlyButton.Enabled = true;
        }

        void collapseAllButton_Click(object sender, EventArgs e)
        {
            treeViewTreeView.CollapseAll();
            expandTreeButton.Enabled = true;
            collapseTreeButton.Enabled = false;
            expandPartlyButton.Enabled = true;
        }

        void expandPartlyButton_Click(object sender, EventArgs e)
        {
            // Collapsing everything first means only the roots end up open, giving the state
            // TreeViewExpandedJobs checks for.
            treeViewTreeView.CollapseAll();
            foreach (TreeNode jobNode in treeViewTreeView.Nodes)
            {
                jobNode.Expand();
            }
            expandTreeButton.Enabled = true;
            collapseTreeButton.Enabled = true;
            expandPartlyButton.Enabled = false;
        }

        void showNamesButton_Click(object sender, EventArgs e)
        {
            // The button works as a manual toggle: Checked is flipped here, and its new value
            // decides whether measurement names or short names are shown.
            if (!showNamesButton.Checked)
            {
                showNamesButton.Checked = true;

                foreach (TreeNode jobNode in treeViewTreeView.Nodes)
                {
                    // Relies on the ShowData layout where child 0 of every job is the original
                    // signal node with a single-measurement tag.
                    TreeNode originalSignalTreeNode = jobNode.Nodes[0];
                    var originalSignalTag = (TreeNodeTagData)originalSignalTreeNode.Tag;
                    originalSignalTreeNode.Text = originalSignalTag.Measurements[0].MeasurementName;

                    // This also visits the original signal node, which has no children, so only
                    // the mode type leaves under mode nodes are relabelled.
                    foreach (TreeNode modeNode in jobNode.Nodes)
                    {
                        foreach (TreeNode modeTypeNode in modeNode.Nodes)
                        {
                            var modeTag = (TreeNodeTagData)modeTypeNode.Tag;
                            // The mode nodes' own text, the frequency range, is left unchanged;
                            // only leaves switch label.
                            modeTypeNode.Text = modeTag.Measurements[0].MeasurementName;
                        }
                    }
                }
            }
            else
            {
                showNamesButton.Checked = false;

                foreach (TreeNode jobNode in treeViewTreeView.Nodes)
                {
                    TreeNode originalSignalTreeNode = jobNode.Nodes[0];
                    var originalSignalTag = (TreeNodeTagData)originalSignalTreeNode.Tag;
                    originalSignalTreeNode.Text = originalSignalTag.Measurements[0].ShortName;

                    foreach (TreeNode modeNode in jobNode.Nodes)
                    {
                        foreach (TreeNode modeTypeNode in modeNode.Nodes)
                        {
                            var modeTag = (TreeNodeTagData)modeTypeNode.Tag;
                            modeTypeNode.Text = modeTag.Measurements[0].ShortName;
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Records only the label mode and each node's collapsed flag, in the order of the tree;
        /// nodes are identified by position alone, not by name.
        /// </summary>
        PSRFavTreeView GetFavorites()
        {
            var settings = new PSRFavTreeView();
            settings.ShowMeasurementNames = showNamesButton.Checked;
            settings.NodeList = new List<PSRFavTreeNode>();

            var jobList = new List<PSRFavTreeNode>();
            TreeNodeCollection jobNodes = treeViewTreeView.Nodes;
            foreach (TreeNode jobNode in jobNodes)
            {
                var jobNodeFavorite = new PSRFavTreeNode();
                // Collapsed is stored as the negation of IsExpanded, so a leaf, which is never
                // expanded, is recorded as collapsed.
                jobNodeFavorite.Collapsed = !jobNode.IsExpanded;

                var modeList = new List<PSRFavTreeNode>();
                TreeNodeCollection modeNodes = jobNode.Nodes;
                foreach (TreeNode modeNode in modeNodes)
                {
                    var modeNodeFavorite = new PSRFavTreeNode();
                    modeNodeFavorite.Collapsed = !modeNode.IsExpanded;

                    var modeTypeList = new List<PSRFavTreeNode>();
                    TreeNodeCollection modeTypeNodes = modeNode.Nodes;
                    foreach (TreeNode modeTypeNode in modeTypeNodes)
                    {
                        var modeTypeNodeFavorite = new PSRFavTreeNode();
                        modeTypeNodeFavorite.Collapsed = !modeTypeNode.IsExpanded;
                        modeTypeList.Add(modeTypeNodeFavorite);
                    }
                    modeNodeFavorite.NodeList = modeTypeList;

                    modeList.Add(modeNodeFavorite);
                }
                jobNodeFavorite.NodeList = modeList;

                jobList.Add(jobNodeFavorite);
            }
            settings.NodeList = jobList;

            return settings;
        }

        /// <summary>
        /// Applies saved settings by position: entry i of each saved list is applied to child i at
        /// the same level, and entries beyond the current child count are skipped.
        /// </summary>
        void SetFavorites(PSRFavTreeView settings)
        {
            // Sets the opposite state and then runs the click handler, which flips it back and
            // relabels the nodes; for example ShowMeasurementNames true gives Checked false, then
            // the click sets it to true and shows measurement names.
            showNamesButton.Checked = !settings.ShowMeasurementNames;
            showNamesButton_Click(showNamesButton, new EventArgs());
            if (settings.NodeList != null)
            {
                foreach (PSRFavTreeNode jobNodeFavorite in settings.NodeList)
                {
                    // The saved entry's list position is compared with the number of root nodes,
                    // so settings saved for a larger tree apply only to the jobs that exist now.
                    if (settings.NodeList.IndexOf(jobNodeFavorite) < treeViewTreeView.GetNodeCount(false))
                    {
                        TreeNode jobNode = treeViewTreeView.Nodes[settings.NodeList.IndexOf(jobNodeFavorite)];
                        if (jobNodeFavorite.Collapsed)
                        {
                            // Collapse(true) also closes every descendant, so children whose saved
                            // entries are not collapsed are reopened by the inner loop that
                            // follows.
                            jobNode.Collapse(true);
                        }
                        else
                        {
                            jobNode.Expand();
                        }
                        if (jobNodeFavorite.NodeList != null)
                        {
                            foreach (PSRFavTreeNode modeNodeFavorite in jobNodeFavorite.NodeList)
                            {
                                if (jobNodeFavorite.NodeList.IndexOf(modeNodeFavorite) < jobNode.GetNodeCount(false))
                                {
                                    TreeNode modeNode = jobNode.Nodes[jobNodeFavorite.NodeList.IndexOf(modeNodeFavorite)];
                                    if (modeNodeFavorite.Collapsed)
                                    {
                                        modeNode.Collapse(true);
                                    }
                                    else
                                    {
                                        modeNode.Expand();
                                    }
                                    if (modeNodeFavorite.NodeList != null)
                                    {
                                        foreach (PSRFavTreeNode modeTypeNodeFavorite in modeNodeFavorite.NodeList)
                                        {
                                            if (modeNodeFavorite.NodeList.IndexOf(modeTypeNodeFavorite) < modeNode.GetNodeCount(false))
                                            {
                                                TreeNode modeTypeNode = modeNode.Nodes[modeNodeFavorite.NodeList.IndexOf
                                                                                       (modeTypeNodeFavorite)];
                                                if (modeTypeNodeFavorite.Collapsed)
                                                {
                                                    modeTypeNode.Collapse(true);
                                                }
                                                else
                                                {
                                                    modeTypeNode.Expand();
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when every node that has children is expanded at every depth; leaves are ignored,
        /// and an empty collection counts as true.
        /// </summary>
        bool TreeViewExpandedAll(TreeNodeCollection nodes)
        {
            foreach (TreeNode subNodes in nodes)
            {
                if ((subNodes.Nodes.Count > 0) && (!subNodes.IsExpanded))
                {
                    return false;
                }
                if (!TreeViewExpandedAll(subNodes.Nodes))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The mirror image of TreeViewExpandedAll: true when no node with children is expanded at
        /// any depth, and also for an empty collection.
        /// </summary>
        bool TreeViewCollapsedAll(TreeNodeCollection nodes)
        {
            foreach (TreeNode subNodes in nodes)
            {
                if ((subNodes.Nodes.Count > 0) && (subNodes.IsExpanded))
                {
                    return false;
                }
                if (!TreeViewCollapsedAll(subNodes.Nodes))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Matches the state the Expand jobs button produces: every root open and none of their
        /// direct children open; an empty tree also counts as true.
        /// </summary>
        bool TreeViewExpandedJobs(TreeNodeCollection nodes)
        {
            foreach (TreeNode jobNode in nodes)
            {
                if (!jobNode.IsExpanded)//Check if all Jobs are expanded
                {
                    return false;
                }

                foreach (TreeNode subNodes in jobNode.Nodes)//Check if subNodes are not expanded
                {
                    if (subNodes.IsExpanded)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        void treeViewToolStrip_MouseEnter(object sender, EventArgs e)
        {
            // Moves the keyboard focus to the tool strip as soon as the pointer enters it.
            treeViewToolStrip.Focus();
        }

        #region Component Designer generated code
        private IContainer components;
        private TableLayoutPanel treeViewTableLayoutPanel;
        private ImageList treeViewImageList;
        private ToolStrip treeViewToolStrip;
        private TreeView treeViewTreeView;
        private ToolStripButton expandTreeButton;
        private ToolStripButton collapseTreeButton;
        private ToolStripButton showNamesButton;
        private ToolStripButton expandPartlyButton;
        private Label psrOverviewChartLabel;
        private Panel borderPanel;
        private HelpProvider helpProvider1;

        /// <summary>
        /// The service is told about the closing view before the presenter and the designer
        /// components are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A closed view leaves the PSR service, which would otherwise keep calling it.
                if (m_PSRService != null) m_PSRService.CloseView(TreeViewName);
                if (m_Presenter != null) m_Presenter.Dispose();
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four table rows hold, in order, the 30-pixel overview label, a 1-pixel bordered
        /// panel used as a separator line, the 32-pixel tool strip and the tree filling the rest.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(PSRTreeView));
            this.treeViewTableLayoutPanel = new TableLayoutPanel();
            this.psrOverviewChartLabel = new Label();
            this.borderPanel = new Panel();
            this.treeViewToolStrip = new ToolStrip();
            this.collapseTreeButton = new ToolStripButton();
            this.expandPartlyButton = new ToolStripButton();
            this.expandTreeButton = new ToolStripButton();
            this.showNamesButton = new ToolStripButton();
            this.treeViewTreeView = new TreeView();
            this.treeViewImageList = new ImageList(this.components);
            this.helpProvider1 = new HelpProvider();
            this.treeViewTableLayoutPanel.SuspendLayout();
            this.treeViewToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewTableLayoutPanel
            // 
            this.treeViewTableLayoutPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.treeViewTableLayoutPanel.ColumnCount = 1;
            this.treeViewTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.treeViewTableLayoutPanel.Controls.Add(this.psrOverviewChartLabel, 0, 0);
            this.treeViewTableLayoutPanel.Controls.Add(this.borderPanel, 0, 1);
            this.treeViewTableLayoutPanel.Controls.Add(this.treeViewToolStrip, 0, 2);
            this.treeViewTableLayoutPanel.Controls.Add(this.treeViewTreeView, 0, 3);
            this.treeViewTableLayoutPanel.Dock = DockStyle.Fill;
            this.treeViewTableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.treeViewTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.treeViewTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.treeViewTableLayoutPanel.Name = "treeViewTableLayoutPanel";
            this.treeViewTableLayoutPanel.RowCount = 4;
            this.treeViewTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.treeViewTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.treeViewTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.treeViewTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.treeViewTableLayoutPanel.Size = new System.Drawing.Size(1040, 524);
            this.treeViewTableLayoutPanel.TabIndex = 0;
            // 
            // psrOverviewChartLabel
            // 
            this.psrOverviewChartLabel.AutoSize = true;
            this.psrOverviewChartLabel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.psrOverviewChartLabel.Dock = DockStyle.Fill;
            this.psrOverviewChartLabel.Location = new System.Drawing.Point(0, 0);
            this.psrOverviewChartLabel.Margin = new System.Windows.Forms.Padding(0);
            this.psrOverviewChartLabel.Name = "psrOverviewChartLabel";
            this.psrOverviewChartLabel.Padding = new System.Windows.Forms.Padding(2, 7, 0, 0);
            this.psrOverviewChartLabel.Size = new System.Drawing.Size(1040, 30);
            this.psrOverviewChartLabel.TabIndex = 2;
            this.psrOverviewChartLabel.Text = "Power Swing Recognition overview";
            this.psrOverviewChartLabel.MouseMove += psrOverviewChartLabel_MouseMove;
            // 
            // borderPanel
            // 
            this.borderPanel.BorderStyle = BorderStyle.FixedSingle;
            this.borderPanel.Dock = DockStyle.Fill;
            this.borderPanel.Location = new System.Drawing.Point(0, 30);
            this.borderPanel.Margin = new System.Windows.Forms.Padding(0);
            this.borderPanel.Name = "borderPanel";
            this.borderPanel.Size = new System.Drawing.Size(1040, 1);
            this.borderPanel.TabIndex = 3;
            // 
            // treeViewToolStrip
            // 
            this.treeViewToolStrip.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.treeViewToolStrip.BackgroundImageLayout = ImageLayout.Center;
            this.treeViewToolStrip.Dock = DockStyle.Fill;
            this.treeViewToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.treeViewToolStrip.Items.AddRange(new ToolStripItem[] {
            this.collapseTreeButton,
            this.expandPartlyButton,
            this.expandTreeButton,
            this.showNamesButton});
            this.treeViewToolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.treeViewToolStrip.Location = new System.Drawing.Point(0, 31);
            this.treeViewToolStrip.Name = "treeViewToolStrip";
            this.treeViewToolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.treeViewToolStrip.RenderMode = ToolStripRenderMode.Professional;
            this.treeViewToolStrip.Size = new System.Drawing.Size(1040, 32);
            this.treeViewToolStrip.TabIndex = 0;
            this.treeViewToolStrip.Text = "treeViewToolStrip";
            this.treeViewToolStrip.MouseEnter += treeViewToolStrip_MouseEnter;
            // 
            // collapseTreeButton
            // 
            this.collapseTreeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.collapseTreeButton.Image = Resources.ColumnsExpand;
            this.collapseTreeButton.ImageAlign = ContentAlignment.MiddleRight;
            this.collapseTreeButton.ImageTransparentColor = Color.Magenta;
            this.collapseTreeButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.collapseTreeButton.Name = "collapseTreeButton";
            this.collapseTreeButton.Padding = new System.Windows.Forms.Padding(2);
            this.collapseTreeButton.Size = new System.Drawing.Size(24, 24);
            this.collapseTreeButton.Text = "collapseAll";
            this.collapseTreeButton.ToolTipText = "Collapse all";
            this.collapseTreeButton.Click += collapseAllButton_Click;
            // 
            // expandPartlyButton
            // 
            this.expandPartlyButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.expandPartlyButton.Image = Resources.ExpandPartly;
            this.expandPartlyButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.expandPartlyButton.ImageTransparentColor = Color.Magenta;
            this.expandPartlyButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.expandPartlyButton.Name = "expandPartlyButton";
            this.expandPartlyButton.Padding = new System.Windows.Forms.Padding(2);
            this.expandPartlyButton.Size = new System.Drawing.Size(24, 24);
            this.expandPartlyButton.Text = "expandPartlyTree";
            this.expandPartlyButton.ToolTipText = "Expand jobs";
            this.expandPartlyButton.Click += expandPartlyButton_Click;
            // 
            // expandTreeButton
            // 
            this.expandTreeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.expandTreeButton.Image = Resources.ObjectClose;
            this.expandTreeButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.expandTreeButton.ImageTransparentColor = Color.Magenta;
            this.expandTreeButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.expandTreeButton.Name = "expandTreeButton";
            this.expandTreeButton.Padding = new System.Windows.Forms.Padding(2);
            this.expandTreeButton.Size = new System.Drawing.Size(24, 24);
            this.expandTreeButton.Text = "expandAll";
            this.expandTreeButton.ToolTipText = "Expand all";
            this.expandTreeButton.Click += expandAllButton_Click;
            // 
            // showNamesButton
            // 
            this.showNamesButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.showNamesButton.Image = Resources.ShowAttributes;
            this.showNamesButton.ImageTransparentColor = Color.Magenta;
            this.showNamesButton.Margin = new System.Windows.Forms.Padding(3, 4, 0, 4);
            this.showNamesButton.Name = "showNamesButton";
            this.showNamesButton.Padding = new System.Windows.Forms.Padding(2);
            this.showNamesButton.Size = new System.Drawing.Size(24, 24);
            this.showNamesButton.Text = "showNames";
            this.showNamesButton.ToolTipText = "Show measurement names";
            this.showNamesButton.Click += showNamesButton_Click;
            // 
            // treeViewTreeView
            // 
            this.treeViewTreeView.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.treeViewTreeView.BorderStyle = BorderStyle.None;
            this.treeViewTreeView.Dock = DockStyle.Fill;
            this.treeViewTreeView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.treeViewTreeView.Location = new System.Drawing.Point(10, 73);
            this.treeViewTreeView.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.treeViewTreeView.Name = "treeViewTreeView";
            this.treeViewTreeView.Size = new System.Drawing.Size(1030, 451);
            this.treeViewTreeView.TabIndex = 1;
            this.treeViewTreeView.AfterCollapse += treeViewTreeView_AfterCollapse;
            this.treeViewTreeView.MouseDown += treeViewTreeView_MouseDown;
            this.treeViewTreeView.AfterExpand += treeViewTreeView_AfterExpand;
            this.treeViewTreeView.ItemDrag += treeViewTreeView_ItemDrag;
            // 
            // treeViewImageList
            this.treeViewImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("treeViewImageList.ImageStream")));
            this.treeViewImageList.TransparentColor = Color.Transparent;
            this.treeViewImageList.Images.SetKeyName(0, "Step_0_Idle.ico");
            this.treeViewImageList.Images.SetKeyName(1, "Step_1_Warning.ico");
            this.treeViewImageList.Images.SetKeyName(2, "Step_2_Minor.ico");
            this.treeViewImageList.Images.SetKeyName(3, "Step_3_Major.ico");
            this.treeViewImageList.Images.SetKeyName(4, "Step_4_Critical.ico");
            this.treeViewImageList.Images.SetKeyName(5, "PSRCurve.png");
            this.treeViewImageList.Images.SetKeyName(6, "Folder.png");
            // 
            // helpProvider1
            this.helpProvider1.HelpNamespace = HelpProviderHelper.HelpNamespace;
            this.helpProvider1.SetHelpKeyword(this, "1075");
            this.helpProvider1.SetHelpNavigator(this, HelpNavigator.TopicId);
            // 
            // PSRTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.BackgroundImageLayout = ImageLayout.None;
            this.Controls.Add(this.treeViewTableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PSRTreeView";
            this.Size = new System.Drawing.Size(1040, 524);
            this.treeViewTableLayoutPanel.ResumeLayout(false);
            this.treeViewTableLayoutPanel.PerformLayout();
            this.treeViewToolStrip.ResumeLayout(false);
            this.treeViewToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region XML configuration

        /// <summary>
        /// CreateNew makes the builder create a fresh presenter for each view; the setter then
        /// links the presenter back to this view so it can call ShowData and the other view
        /// members.
        /// </summary>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public PSRTreeViewPresenter Presenter
        {
            set
            {
                m_Presenter = value;
                m_Presenter.View = this;
            }
        }
        #endregion
    }
}
