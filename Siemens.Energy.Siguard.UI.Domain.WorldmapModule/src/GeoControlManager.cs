/*
 * Keeps one geo control per configured name and drives their lifecycle on a parent panel.
 * setGeService builds the controls from the service's control data and hands each the current
 * measurement list. setConfigService should run first, because that list is filled only when the
 * config service loads. openControl positions a closed control, subscribes it to the channel data
 * provider, then shows and starts it. closeControl unsubscribes and hides an open one. Locator
 * changes are passed on to every control.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Windows.Forms;
using System.Drawing;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule
{  
  public class GeoControlManager
  {
    private IGEService m_service;
    private IConfigurationService m_configService;
    private IxChannelDataProvider _channelDataProvider;
    private Panel m_Parent;

    private List<IChartMeasurement> m_MeasurementData = new List<IChartMeasurement>();
    /// <summary>
    /// Keyed by control name; openControl and closeControl lock on this dictionary.
    /// </summary>
    private Dictionary<string, IxGeoControl> m_Controls = new Dictionary<string, IxGeoControl>();
 
    public GeoControlManager()
    {
      
    }

    public void setDpService(IDPService dpservice)
    {
      // checkReferences does not cover this provider, so setDpService must run before any control
      // is opened or closed.
      _channelDataProvider = dpservice.GetChannelDataProvider("GeoControl");
    }

    public void setGeService(IGEService service)
    {
      GeoControl g;

      m_service = service;

      foreach (GeoControlData gc in service.GeoControlData)
      {
        // Every control starts with a (0,0) start position.
        g = new GeoControl(gc.Name, gc.Partner, gc.MeasurementId, new Point(0, 0));
        g.setChart(m_MeasurementData);
        // When two entries share a name, only the first control is kept; later ones are built and
        // dropped.
        if (!m_Controls.ContainsKey(gc.Name))
        {
          m_Controls.Add(gc.Name, g);
        }
      }
    }

    public void setConfigService(IConfigurationService service)
    {
      m_configService = service;
      loadConfig();
    }

    private void loadConfig()
    {
      if (m_configService != null)
      {
        m_MeasurementData = m_configService.ChartMeasurementList;
      }
    }

    public void setParent(Panel parent)
    {
      m_Parent = parent;
    }

    public void start()
    {
      if (!checkReferences())
      {
        return;
      }   

      foreach (IxGeoControl c in m_Controls.Values)
      {
        // Only open controls change state; closed ones keep their running flag.
        if (c.IsOpen() && !c.IsRunning())
        {
          c.Start();
        }
      }
    }

    public void stop()
    {
      if (!checkReferences())
      {
        return;
      }   

      foreach (IxGeoControl c in m_Controls.Values)
      {
        if (c.IsOpen() && c.IsRunning())
        {
          c.Stop();
        }
      }
    }

    public void openControl(string ControlName, Point Point)
    {
      if (!checkReferences())
      {
        return;
      }

      IxGeoControl control;

      lock (m_Controls)
      {
        if (m_Controls.ContainsKey(ControlName))
        {
          control = m_Controls[ControlName];
          if (control != null)
          {
            if (!control.IsOpen())
            {
              // A point with either coordinate at -1 selects the stored start position, e.g. (-1,
              // 200) uses StartPos.
              if ((Point.X != -1) && (Point.Y != -1))
              {
                control.MoveTo(Point);
              }
              else
              {
                control.MoveTo(control.StartPos);
              }
              // The subscription is made before the control is shown, so it is already registered
              // for data when it appears.
              subscripeControl(control);
              control.Show();
              control.Start();
            }
          }
        }
      }
    }

    public void closeControl(string ControlName)
    {
      if (!checkReferences())
      {
        return;
      }

      IxGeoControl control;

      lock (m_Controls)
      {
        if (m_Controls.ContainsKey(ControlName))
        {
          control = m_Controls[ControlName];
          if (control != null)
          {
            // Acts only on open boxes.
            if (control.IsOpen())
            {
              unsubscripeControl(control);
              control.Hide();
            }
          }
        }
      }
    }

    public void OnLocatorChange(long currentLocator)
    {
      // Goes to every control, open or closed, without the reference check the other operations
      // make.
      foreach (IxGeoControl c in m_Controls.Values)
      {
        c.OnLocatorChange(currentLocator);
      }
    }

    public void LoadSettings(string Setting)
    {
      if (!checkReferences())
      {
        return;
      }

      m_MeasurementData.AddRange(m_configService.ChartMeasurementList);

      IEnumerable<GeoControlData> items = m_service.GeoControlData;
    }

    public void clearControls()
    {
      if (!checkReferences())
      {
        return;
      }
    }

    public string SaveSetting()
    {
      string ret = "";

      return (ret);
    }


    /// <summary>
    /// Public operations return silently unless the GE service, the parent panel and the config
    /// service have all been set.
    /// </summary>
    private bool checkReferences()
    {
      if (m_service == null)
      {
        return (false);
      }

      if (m_Parent == null)
      {
        return (false);
      }

      if (m_configService == null)
      {
        return (false);
      }

      return (true);
    }

    private void subscripeControl(IxGeoControl control)
    {
      // The callback is registered before its channel ids are added; unsubscripeControl undoes
      // these steps in reverse order.
      _channelDataProvider.SubscribeCallBack((IxChannelDataCallback)control);
      _channelDataProvider.AddChannelIds((IxChannelDataCallback)control, control.ChannelIds);
      _channelDataProvider.SetPixelWidth(500);
    }

    private void unsubscripeControl(IxGeoControl control)
    {
      _channelDataProvider.RemoveChannelIds((IxChannelDataCallback)control, control.ChannelIds);
      _channelDataProvider.UnsubscribeCallBack((IxChannelDataCallback)control);
    }
  }

}
