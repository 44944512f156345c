using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule
{
  /// <summary>
  /// Shows the world map, whose map Google Earth draws, and opens the info box of each map item
  /// with measurements, showing their live values.
  /// </summary>
  public class ModuleController : WorkItemController
  {
    private GeoControlManager m_GeoControlManager = new GeoControlManager();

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
      Panel worldmap = new Panel();
      worldmap.Text = "World map";
      WorkItem.SmartParts.Add(worldmap, "Worldmap");
      ShellService.ShowInDockWorkspace(worldmap);

      m_GeoControlManager.setDpService(DPService);
      m_GeoControlManager.setConfigService(ConfigurationService);
      m_GeoControlManager.setGeService(GEService);
      m_GeoControlManager.setParent(worldmap);

      // The boxes stand one below the other at the left of the screen.
      int top = 100;
      foreach (GeoControlData data in GEService.GeoControlData)
      {
        m_GeoControlManager.openControl(data.Name, new Point(20, top));
        top += 40 + 15 * data.MeasurementId.Count;
      }
    }
  }
}
