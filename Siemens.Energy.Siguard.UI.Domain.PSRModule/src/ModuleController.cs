/*
 * Hooks a PSR tree-view feature into the shell and saves and restores those views as part of the
 * shell's favorites. Run adds a toolbar button whose click goes through the "OpenPSRTree" command
 * to OnOpenPSRTree, which creates a numbered PSRTreeView and docks it. Injecting the shell service
 * registers this controller as a favorites serializer, so the favorite manager can call Serialize
 * and Deserialize on it. Both methods walk the same three-level node nesting (tree, job, mode),
 * which must match between writing and reading. Deserialize also replaces the PSR service's
 * settings and resets the counter that names new views.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.Domain.PSRModule.Properties;

namespace Siemens.Energy.Siguard.UI.Domain.PSRModule
{
  #region ModuleController

  ///<summary>
  /// Module main controller that can be used to do all kind of initializing,
  /// view intialization, extending other items,....
  ///</summary>
  public class ModuleController : WorkItemController, IxFavSerializer
  {
    #region member fields

    /// <summary>
    /// Invariant culture keeps the id written in Serialize and the id parsed in Deserialize in the
    /// same digit format whatever the user's locale.
    /// </summary>
    private readonly CultureInfo m_CultureInfo = CultureInfo.InvariantCulture;
    /// <summary>
    /// Suffix for the next view name. OnOpenPSRTree uses it and then increments it, and Deserialize
    /// sets it to one past the highest restored id.
    /// </summary>
    private int _viewCount = 0;
    private IPSRService m_PSRService;
    private IShellService m_ShellService;

    #endregion

    #region properties
    /// <summary>
    /// Write-only injection point. The kept service supplies the settings read in Serialize and
    /// receives the rebuilt settings in Deserialize.
    /// </summary>
    [ServiceDependency]
    [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
    public IPSRService M_PSRService
    {
      set
      {
        m_PSRService = value;
      }
    }
    [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
    [ServiceDependency]
    public IShellService M_ShellService
    {
      set
      {
        m_ShellService = value;
        // Registration happens when the shell service is injected, not in Run; from then on the
        // favorite manager can call Serialize and Deserialize on this instance.
        m_ShellService.FavoriteManager.RegisterFavSerializer(this);
      }
    }
    #endregion
    #region methods

    /// <summary>
    /// Initializes the module environment
    /// </summary>
    public override void Run()
    {
      AddServices(); // add services to the root workspace 
      ExtendMenu(); // extend items
      ExtendToolStrip();
      AddViews();  // adding views to workspaces
      CreateSubWI(); // creating subworkikitems
    }

    /// <summary>
    /// Add services to the root workspace
    /// </summary>
    private void AddServices()
    {
    }

    /// <summary>
    /// Extends a menu item in the main menu
    /// </summary>
    private void ExtendMenu()
    {
    }
    private void ExtendToolStrip()
    {
      // The text is not drawn because DisplayStyle is Image only, so the tooltip set below is what
      // describes the button to the user.
      ToolStripButton newTSButton = new ToolStripButton("Open PSR analysis");
      newTSButton.Margin = new Padding(3, 4, 0, 4);
      newTSButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      newTSButton.Image = Resources.PSRCurve;
      newTSButton.ImageAlign = ContentAlignment.MiddleCenter;
      newTSButton.Padding = new Padding(2);
      newTSButton.Size = new Size(24, 22);
      newTSButton.ToolTipText = "Open new power swing analysis";
      // Binding Click to the "OpenPSRTree" command routes each click to OnOpenPSRTree, which
      // carries the matching CommandHandler attribute.
      WorkItem.Commands["OpenPSRTree"].AddInvoker(newTSButton, "Click");         
      // The site is looked up on the root work item, so the button goes on the shell's main
      // toolbar rather than into this module's own work item.
      WorkItem.RootWorkItem.UIExtensionSites["MainToolbar"].Add<ToolStripItem>(newTSButton);
    }
    /// <summary>
    /// Add the root view and other views to their respective workspaces
    /// </summary>
    private void AddViews()
    {

    }

    /// <summary>
    /// Create a new item based on a subworkitem
    /// </summary>
    private void CreateSubWI()
    {
    }
    /// <summary>
    /// Command handler to open a PSR tree view
    /// </summary>
    [CommandHandler("OpenPSRTree")]
    public void OnOpenPSRTree(object sender, EventArgs e)
    {
      // With _viewCount at 2 the view is named "PSRTreeView2". The same string is the smart part
      // id and the control name, and Deserialize rebuilds it the same way from a saved id.
      string viewName = Constants.DefaultPSRSettings.PSRTreeViewName + _viewCount;
      PSRTreeView psrTreeView = WorkItem.SmartParts.AddNew<PSRTreeView>(viewName);
      psrTreeView.Name = viewName;
      m_ShellService.ShowInDockWorkspace(psrTreeView);
      // Incremented only after the view is shown, so the next call gets the next suffix.
      _viewCount++;
    }

    #region IxFavSerializer Members

    public string FavId
    {
      // Fixed key under which this serializer is known to the favorite manager.
      get { return "PSRModule"; }
    }

    public void Serialize(XmlDocument xmlDoc)
    {
      int counter = 0;
      // Each smart part writes its own settings; TreeViewList only tells how many views are open.
      PSRFavData smSettings = m_PSRService.PSRSettings;
      // Only tree views registered in this work item's smart parts are written.
      ICollection<PSRTreeView> psrTrees = WorkItem.SmartParts.FindByType<PSRTreeView>();
      // With no open tree views nothing is appended, so Deserialize finds no PSRSmartParts element
      // and leaves _viewCount at 0.
      if (0 < psrTrees.Count)
      {
        XmlElement favSmartPartsElement = xmlDoc.CreateElement("PSRSmartParts");
        xmlDoc.DocumentElement.AppendChild(favSmartPartsElement);
        // Per-view elements are written only when the service's settings list and the open views
        // agree in count. Otherwise the PSRSmartParts element stays empty, and reading an empty
        // element back still ends with _viewCount at 1.
        if (smSettings.TreeViewList.Count == psrTrees.Count)
        {
          foreach (PSRTreeView psrTree in psrTrees)
          {
            XmlElement favTreeViewElement = xmlDoc.CreateElement("PSRTreeView");
            // This favorite-manager id is what Deserialize reads back as both the dictionary key
            // and the view-name suffix.
            Int64 id = m_ShellService.FavoriteManager.GetIdOfSmartPart(psrTree);
            favTreeViewElement.SetAttribute("id", id.ToString(m_CultureInfo));
            string type = m_ShellService.FavoriteManager.GetTypeOfSmartPart(psrTree);
            favTreeViewElement.SetAttribute("type", type);
            // psr specific attributes
            PSRFavTreeView treeSettings = psrTree.FavoriteSettings;
            bool measNames = treeSettings.ShowMeasurementNames;
            // Boolean.ToString writes "True" or "False", which Boolean.Parse reads back in
            // Deserialize.
            favTreeViewElement.SetAttribute("measNames", measNames.ToString());
            favSmartPartsElement.AppendChild(favTreeViewElement);
            List<PSRFavTreeNode> treeNodes = treeSettings.NodeList;

            // A null node list writes no Nodes child, so Deserialize never assigns NodeList for
            // that view. An empty list writes an empty Nodes element and comes back as an empty
            // list.
            if (null != treeNodes)
            {
              /// Nodes
              XmlElement favTreeNodeListElement = xmlDoc.CreateElement("Nodes");
              favTreeViewElement.AppendChild(favTreeNodeListElement);
              foreach (PSRFavTreeNode favTreeNode in treeNodes)
              {
                XmlElement favTreeNodeElement = xmlDoc.CreateElement("Node");
                favTreeNodeListElement.AppendChild(favTreeNodeElement);
                favTreeNodeElement.SetAttribute("collapsed", favTreeNode.Collapsed.ToString());

                /// Job Nodes
                XmlElement favJobNodeListElement = xmlDoc.CreateElement("Nodes");
                // Every tree node gets a Nodes child even when it has no job nodes, so Deserialize
                // finds a FirstChild to cast at this level.
                favTreeNodeElement.AppendChild(favJobNodeListElement);
                foreach (PSRFavTreeNode favJobNode in favTreeNode.NodeList)
                {
                  XmlElement favJobNodeElement = xmlDoc.CreateElement("Node");
                  favJobNodeListElement.AppendChild(favJobNodeElement);
                  favJobNodeElement.SetAttribute("collapsed", favJobNode.Collapsed.ToString());

                  /// Mode Nodes
                  XmlElement favModeNodeListElement = xmlDoc.CreateElement("Nodes");
                  favJobNodeElement.AppendChild(favModeNodeListElement);
                  // Mode nodes are the deepest level; only their collapsed flag is written, with
                  // no Nodes child below them.
                  foreach (PSRFavTreeNode favModeNode in favJobNode.NodeList)
                  {
                    XmlElement favModeNodeElement = xmlDoc.CreateElement("Node");
                    favModeNodeListElement.AppendChild(favModeNodeElement);
                    favModeNodeElement.SetAttribute("collapsed", favModeNode.Collapsed.ToString());
                  }
                }
              }
            }
            counter++;
          }
        }
      }      
    }

    /// <summary>
    /// Deserializing and creating an instance of a PSRTreeView
    /// </summary>
    public Dictionary<Int64, Control> Deserialize(XmlDocument xmlDoc)
    {
      // Existing view state is closed and the name counter reset before any saved view is rebuilt.
      m_PSRService.CloseView();
      _viewCount = 0;
      // Built up from scratch and assigned to the service at the end. It replaces the previous
      // settings even when the document holds no PSR views.
      PSRFavData newSettings = new PSRFavData();
      // store the controls with the current id as favId
      Dictionary<Int64, Control> deserializeControls = new Dictionary<Int64, Control>();
      // get all elements with desiredTag
      XmlNodeList psrSmartParts = xmlDoc.GetElementsByTagName("PSRSmartParts");
      if (0 != psrSmartParts.Count)
      {
        foreach (XmlElement favSmartPartsElement in psrSmartParts)
        {
          foreach (XmlElement favElement in favSmartPartsElement.ChildNodes)
          {
            if (favElement.Name == "PSRTreeView")
            {
              // The saved id becomes both the view-name suffix and the dictionary key; id 3 gives
              // "PSRTreeView3".
              int newId = Int32.Parse(favElement.GetAttribute("id"), m_CultureInfo);
              string viewName = Constants.DefaultPSRSettings.PSRTreeViewName + newId;
              // Any smart part already registered under this name is removed first, so AddNew can
              // register the rebuilt view under the same name.
              if (WorkItem.SmartParts.Contains(viewName))
              {
                WorkItem.SmartParts.Remove(WorkItem.SmartParts[viewName]);
              }
              PSRTreeView psrTree = WorkItem.SmartParts.AddNew<PSRTreeView>(viewName);
              psrTree.Name = viewName;
              // Dictionary.Add throws ArgumentException if two PSRTreeView elements carry the same
              // id.
              deserializeControls.Add(newId, psrTree);
              // psr specific attributes
              PSRFavTreeView newFavTreeView = new PSRFavTreeView();
              newFavTreeView.Id = newId;
              newFavTreeView.Name = viewName;
              newFavTreeView.ShowMeasurementNames = Boolean.Parse(favElement.GetAttribute("measNames"));

              // Looks for the Nodes child written by Serialize. At each level the first child is
              // taken to be that Nodes element and cast to XmlElement.
              if (0 != favElement.ChildNodes.Count)
              {
                newFavTreeView.NodeList = new List<PSRFavTreeNode>();
                XmlElement favTreeNodeListElement = (XmlElement)favElement.FirstChild;

                /// tree nodes
                foreach (XmlElement favTreeNodeElement in favTreeNodeListElement.ChildNodes)
                {
                  PSRFavTreeNode newFavTreeNode = new PSRFavTreeNode();
                  // Boolean.Parse ignores case on "True"/"False" and throws FormatException when
                  // the attribute is missing or holds any other text.
                  newFavTreeNode.Collapsed = Boolean.Parse(favTreeNodeElement.GetAttribute("collapsed"));
                  newFavTreeView.NodeList.Add(newFavTreeNode);
                  if (0 != favTreeNodeElement.ChildNodes.Count)
                  {
                    newFavTreeNode.NodeList = new List<PSRFavTreeNode>();
                    XmlElement favJobNodeListElement = (XmlElement)favTreeNodeElement.FirstChild;

                    // job nodes
                    foreach (XmlElement favJobNodeElement in favJobNodeListElement.ChildNodes)
                    {
                      PSRFavTreeNode newFavJobNode = new PSRFavTreeNode();
                      newFavJobNode.Collapsed = Boolean.Parse(favJobNodeElement.GetAttribute("collapsed"));
                      newFavTreeNode.NodeList.Add(newFavJobNode);
                      if (0 != favJobNodeElement.ChildNodes.Count)
                      {
                        newFavJobNode.NodeList = new List<PSRFavTreeNode>();
                        XmlElement favModeNodeListElement = (XmlElement)favJobNodeElement.FirstChild;

                        // mode nodes
                        foreach (XmlElement favModeNodeElement in favModeNodeListElement.ChildNodes)
                        {
                          PSRFavTreeNode newFavModeNode = new PSRFavTreeNode();
                          newFavModeNode.Collapsed = Boolean.Parse(favModeNodeElement.GetAttribute("collapsed"));
                          newFavJobNode.NodeList.Add(newFavModeNode);
                        }
                      }
                    }                  
                  }                
                }
              }
              newSettings.TreeViewList.Add(newFavTreeView);
              // Tracks the highest id seen. With ids 0 and 3 it ends at 3, the increment after the
              // loop makes it 4, and the next opened view is "PSRTreeView4", which avoids a name
              // clash.
              _viewCount = Math.Max(_viewCount, newId);
            }
          }
        }
        // Runs when at least one PSRSmartParts element exists; with none, _viewCount stays 0.
        _viewCount++;
      }
      m_PSRService.PSRSettings = newSettings;
      // The rebuilt views are returned keyed by their saved ids.
      return deserializeControls;
    }

    #endregion
    #endregion
  }
  #endregion
}
