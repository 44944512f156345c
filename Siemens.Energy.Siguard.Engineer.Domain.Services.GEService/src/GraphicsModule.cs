using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    /// <summary>
    /// The Engineer's "Graphics" tab: the geo item tree beside the geo item properties panel.
    /// </summary>
    public class GraphicsModule : ModuleInit
    {
        private WorkItem _rootWorkItem;

        [InjectionConstructor()]
        public GraphicsModule([ServiceDependency()] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<GraphicsModuleController>>().Controller.Run();
        }
    }

    public class GraphicsModuleController : WorkItemController
    {
        public override void Run()
        {
            // The properties panel is placed by the tree view's placeholder of the same name.
            WorkItem.SmartParts.AddNew<GeoItemPropertiesView>(GeoItemTreeView.PropertiesViewName);
            ShowViewInWorkspace<GeoItemTreeView>(WorkspaceNames.MainTabWorkspace);
        }
    }

    /// <summary>
    /// The layers and items of the project's graphics file; selecting an item makes it the current
    /// one of the item model and publishes "GeoEditOnItemSelected".
    /// </summary>
    [SmartPart]
    public class GeoItemTreeView : UserControl, ISmartPartInfoProvider
    {
        public const string PropertiesViewName = "GeoItemPropertiesView";

        private TreeView _tree = new TreeView();
        private IxGeoItemModel _model;
        private WorkItem _workItem;
        private SplitContainer split = new SplitContainer();

        public GeoItemTreeView()
        {
            split.Dock = DockStyle.Fill;
            _tree.Dock = DockStyle.Fill;
            _tree.HideSelection = false;
            _tree.AfterSelect += new TreeViewEventHandler(onAfterSelect);
            SmartPartPlaceholder properties = new SmartPartPlaceholder();
            properties.Dock = DockStyle.Fill;
            properties.SmartPartName = PropertiesViewName;
            split.Panel1.Controls.Add(_tree);
            split.Panel2.Controls.Add(properties);
            Controls.Add(split);
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            ISmartPartInfo info = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
            info.Title = "Graphics";
            return info;
        }

        [ServiceDependency]
        public IGEService GeService
        {
            set { _model = value.GeItemModel; }
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { _workItem = value; }
        }

        /// <summary>
        /// The project module's list of measurements, whose channels are dropped on the properties
        /// panel. That module loads after this one, so the list is placed once a project is ready.
        /// </summary>
        [EventSubscription("ProjectEventDataReady", ThreadOption.UserInterface)]
        public void OnProjectReady(object sender, EventArgs e)
        {
            Control list = (Control)_workItem.RootWorkItem.SmartParts.Get("SmartPart_AvailableMeasurementsForGraph");
            if (list.Parent == null)
            {
                list.Dock = DockStyle.Right;
                list.Width = 300;
                split.Panel2.Controls.Add(list);
            }
        }

        [EventPublication("GeoEditOnItemSelected", PublicationScope.WorkItem)]
        public event EventHandler<EventArgs<TreeNode>> ItemSelected;

        [EventSubscription("OnGeoFileLoaded", ThreadOption.UserInterface)]
        public void OnGeoFileLoaded(object sender, EventArgs e)
        {
            showItems();
        }

        [EventSubscription("GeoUndoRedo", ThreadOption.UserInterface)]
        public void OnGeoUndoRedo(object sender, EventArgs e)
        {
            showItems();
        }

        /// <summary>
        /// Shows the model's tree again and selects the node of the id selected before.
        /// </summary>
        private void showItems()
        {
            string selected = (_tree.SelectedNode == null) ? null : (string)_tree.SelectedNode.Tag;
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            _tree.Nodes.Add(_model.RootNode);
            _tree.ExpandAll();
            _tree.EndUpdate();
            _tree.SelectedNode = find(_tree.Nodes, selected);
        }

        private static TreeNode find(TreeNodeCollection nodes, string id)
        {
            foreach (TreeNode node in nodes)
            {
                TreeNode found = ((string)node.Tag == id) ? node : find(node.Nodes, id);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void onAfterSelect(object sender, TreeViewEventArgs e)
        {
            _model.SetSelectedNode(e.Node);
            ItemSelected(this, new EventArgs<TreeNode>(e.Node));
        }
    }
}
