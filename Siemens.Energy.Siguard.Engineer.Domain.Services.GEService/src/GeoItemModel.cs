using System;
using System.Windows.Forms;
using System.Xml;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// The layers and items of the graphics file as a tree (node Tag = id). The item of the selected
	/// node is the current one; edits of it go to the configuration as the user's changes.
	/// </summary>
	public class GeoItemModel : IxGeoItemModel, IDisposable
	{
		private GeoConfig m_Config;
		private TreeNode m_RootNode = new TreeNode();
		private string m_SelectedId = "";

		public GeoItemModel(GeoConfig config)
		{
			m_Config = config;
		}

		public TreeNode RootNode
		{
			get { return m_RootNode; }
		}

		public void Reload()
		{
			TreeNode root = new TreeNode();
			if (m_Config.RootView != null)
				root = createNode(m_Config.RootView);
			m_RootNode = root;
		}

		public void SetSelectedNode(TreeNode node)
		{
			m_SelectedId = (node == null) ? "" : (string)node.Tag;
		}

		/// <summary>
		/// A copy of the current item's properties, or null when no item is selected.
		/// </summary>
		public IxGeoItemProperties GetCurrentProperties()
		{
			IxGeoItem item = m_Config.GetCommandObjectOfId(m_SelectedId ?? "") as IxGeoItem;
			return (item == null) ? null : new GeoItemProperties(item.Properties);
		}

		public bool UpdateProperties(IxGeoItemProperties properties, bool leave)
		{
			if (!(m_Config.GetCommandObjectOfId(properties.Id) is IxGeoItem))
				return false;
			m_Config.UpdateProperties(new GeoItemProperties(properties), leave, eProjectUpdateReason.DataModified);
			return true;
		}

		public void ImportKml(IxGeoItemProperties properties, XmlElement element)
		{
			m_Config.ImportKml(properties, element);
		}

		public void Dispose()
		{
			m_RootNode = new TreeNode();
		}

		private static TreeNode createNode(IxGeoView view)
		{
			TreeNode node = new TreeNode(view.Properties.Name);
			node.Tag = view.Properties.Id;
			foreach (IxGeoView subview in view.childrenViews)
				node.Nodes.Add(createNode(subview));
			foreach (IxGeoItem item in view.childrenItems)
				node.Nodes.Add(new TreeNode(item.Properties.Name) { Tag = item.Properties.Id });
			return node;
		}
	}
}
