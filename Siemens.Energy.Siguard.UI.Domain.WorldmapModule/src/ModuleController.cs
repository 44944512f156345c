using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule
{
  /// <summary>
  /// Shows the world map, whose map Google Earth draws, and opens the info box of each map item
  /// with measurements, showing their live values.
  /// </summary>
  public class ModuleController : WorkItemController, IxFavSerializer
  {
    private GeoControlManager m_GeoControlManager = new GeoControlManager();
    private Panel m_Worldmap;

    [ServiceDependency]
    public IShellService ShellService { get; set; }

    [ServiceDependency]
    public IGEService GEService { get; set; }

    [ServiceDependency]
    public IConfigurationService ConfigurationService { get; set; }

    [ServiceDependency]
    public IDPService DPService { get; set; }

    public override void Run()
    {
      ShellService.ShowInDockWorkspace(NewWorldmap());
      ShellService.FavoriteManager.RegisterFavSerializer(this);

      m_GeoControlManager.setDpService(DPService);
      m_GeoControlManager.setConfigService(ConfigurationService);
      m_GeoControlManager.setGeService(GEService);

      // The boxes stand one below the other at the left of the screen.
      int top = 100;
      foreach (GeoControlData data in GEService.GeoControlData)
      {
        m_GeoControlManager.openControl(data.Name, new Point(20, top));
        top += 40 + 15 * data.MeasurementId.Count;
      }
    }

    /// <summary>
    /// The info boxes show the values at the current locator, as the other views do.
    /// </summary>
    [EventSubscription("LocatorChanged", ThreadOption.UserInterface)]
    public void OnLocatorChange(object sender, DataEventArgs<LocatorInformation> e)
    {
      m_GeoControlManager.OnLocatorChange(e.Data.CurrentLocator);
    }

    /// <summary>
    /// The map panel; loading a favourite closes it with every docked view, so each load takes a new one.
    /// </summary>
    private Panel NewWorldmap()
    {
      if (m_Worldmap != null)
      {
        WorkItem.SmartParts.Remove(m_Worldmap);
      }
      m_Worldmap = new Panel();
      m_Worldmap.Text = "World map";
      WorkItem.SmartParts.Add(m_Worldmap, "Worldmap");
      m_GeoControlManager.setParent(m_Worldmap);
      return m_Worldmap;
    }

    public string FavId
    {
      get { return "Worldmap"; }
    }

    /// <summary>
    /// A favourite keeps where the map is docked: its id in the layout.
    /// </summary>
    public void Serialize(XmlDocument xmlDoc)
    {
      XmlElement element = xmlDoc.CreateElement("Worldmap");
      element.SetAttribute("id", ShellService.FavoriteManager.GetIdOfSmartPart(m_Worldmap).ToString(CultureInfo.InvariantCulture));
      xmlDoc.DocumentElement.AppendChild(element);
    }

    /// <summary>
    /// The map is shown again where the favourite kept it, as new where it kept none.
    /// </summary>
    public Dictionary<long, Control> Deserialize(XmlDocument xmlDoc)
    {
      XmlElement element = (XmlElement)xmlDoc.GetElementsByTagName("Worldmap").Item(0);
      long id = element == null ? -1 : long.Parse(element.GetAttribute("id"), CultureInfo.InvariantCulture);
      return new Dictionary<long, Control> { { id, NewWorldmap() } };
    }
  }
}
