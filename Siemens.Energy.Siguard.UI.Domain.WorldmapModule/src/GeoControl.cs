/*
 * A draggable, always-on-top form that shows the current values of a set of measurement channels
 * as text rows in an auto-sized label. createLines builds one MeasurementLine per channel id that
 * has a matching entry in the chart list given through setChart. As a channel-data callback,
 * OnReceive stores the container and fills the lines, and OnLocatorChange re-reads the stored
 * container at the new locator time. Both then rebuild the label through updatelabel. The open and
 * running flags are only set here and are read by the manager that shows, starts and stops the
 * control.
 */
using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Windows.Forms;
using System.Drawing;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule
{
  public class GeoControl : GeoControlForm, IxGeoControl, IxChannelDataCallback
  {
    /// <summary>
    /// _drag is true from mouse down to mouse up; _p holds the client-area point where the button
    /// was pressed.
    /// </summary>
    private bool _drag = false;
    private Point _p = new Point();

    private void xMouseMove(object sender, MouseEventArgs e)
    {
      if (_drag)
      {
        int x;
        int y;

        // The offset is the press point minus the current pointer point, e.g. pressed at (10,10)
        // and now at (15,12) gives x = -5, y = -2.
        x = _p.X - e.Location.X;
        y = _p.Y - e.Location.Y;

        // Subtracting the offset moves the form by (+5,+2) in that example, which keeps the
        // grabbed point under the pointer.
        Point p = new Point(this.Location.X - x, this.Location.Y - y);
        this.MoveTo(p);
      }
    }

    private void xMouseUp(object sender, MouseEventArgs e)
    {
      if (_drag)
      {
        _drag = false;
      }
    }

    private void xMouseDown(object sender, MouseEventArgs e)
    {
      if (!_drag)
      {
        _drag = true;
        _p = e.Location;
      }
    }

    /// <summary>
    /// Chart entries that supply each line's name, type and unit; GeoToolTip fills this from
    /// configuration instead of setChart.
    /// </summary>
    protected List<IChartMeasurement> _chart = new List<IChartMeasurement>();
    protected List<long> _measurements = new List<long>();
    /// <summary>
    /// Maps a channel id to its display line; only ids with a matching chart entry have a line.
    /// </summary>
    private Dictionary<long, MeasurementLine> _lines = new Dictionary<long, MeasurementLine>();
    private string _geoPartnerId = "";
    private string _name = "";
    private Point _startPos = new Point(0, 0);
    private Label _label = new Label();


    public GeoControl(string name, string GeoPartnerId, List<long> measurements, Point startPos)
      :base()
    {
      this.MouseUp += new MouseEventHandler(xMouseUp);
      this.MouseDown += new MouseEventHandler(xMouseDown);
      this.MouseMove += new MouseEventHandler(xMouseMove);

      // The ids are copied into this control's own list, so later changes to the caller's list do
      // not reach it.
      _measurements.AddRange(measurements);
      _startPos = startPos;

      _geoPartnerId = GeoPartnerId;
      _lines.Clear();
      _label.Text = "";
      _label.AutoSize = true;
      _name = name;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      base.AutoSize = true;
      base.MinimumSize = new System.Drawing.Size(120, 35);
      AddContent(_label);
      // At this point _chart is still the empty initial list, so no lines exist until chart
      // entries are supplied and createLines runs again.
      createLines();
      TopMost = true;
    }

    public System.Collections.Generic.IEnumerable<long> ChannelIds
    {
      get { return (_measurements); }
    }

    private bool _open = false;
    private bool _start = false;

    public bool IsOpen()
    {
      return _open;
    }

    public bool IsRunning()
    {
      return _start;
    }

    /// <summary>
    /// Start and Stop only set the running flag; they do not subscribe to or unsubscribe from data.
    /// </summary>
    public void Start()
    {
      _start = true;
    }

    public void Stop()
    {
      _start = false;
    }

    private bool _transparent;

    public bool Transparent
    {
      get
      {
        return _transparent;
      }

      set
      {
        // Once set, pixels in the key colour are drawn transparent; assigning the current value
        // does nothing.
        if (value != _transparent)
        {
          _transparent = value;
          if (_transparent)
          {
            TransparencyKey = Color.LemonChiffon;
          }
          else
          {
            TransparencyKey = Color.White;
          }
        }
      }
    }

    public void MoveTo(Point point)
    {
      Location = point;
    }

    public Point StartPos
    {
      get
      {
        return (_startPos);
      }
    }

    public string GeoItemPartnerId
    {
      get { return (_geoPartnerId); }
    }

    /// <summary>
    /// Clearing both ids and lines leaves the control with no channels until new ids are given and
    /// createLines runs.
    /// </summary>
    public void initCallbacks()
    {
      _measurements.Clear();
      _lines.Clear();
    }

    public void OnRequestMessage(long MessageType, long Message)
    {

    }

    /// <summary>
    /// Stays 0 until the first locator change; OnReceive treats 0 as no locator set.
    /// </summary>
    long _currentTime;
    /// <summary>
    /// The last container passed to OnReceive, kept so that a locator change can re-read values
    /// without new data arriving.
    /// </summary>
    IxChannelDataContainer _container;

    public void OnLocatorChange(long currentLocator)
    {

      _currentTime = currentLocator;

      if (_container != null)
      {
        IxChannelData ixData;

        foreach (long chanID in _container.ChannelIds())
        {
          // The value is read at the time NextBestTime returns for the locator, not at the locator
          // value itself.
          ixData = _container.Value(chanID, _container.NextBestTime(_currentTime));
          if (ixData != null)
          {
            // Each matching line is found by scanning all lines; channels without a line are
            // skipped.
            foreach (KeyValuePair<long, MeasurementLine> mLine in _lines)
            {
              if (mLine.Key == chanID)
              {
                mLine.Value.update(ixData);
              }
            }
          }
        }

        // The label is rebuilt only when a container has been received.
        updatelabel();
      }
    }

    private void updatelabel()
    {
      string s = "";

      foreach (KeyValuePair<long, MeasurementLine> mLine in _lines)
      {
        s = s + mLine.Value.text();
      }

      // Each line gets 15 pixels of height, and every line's text ends in a newline, so the label
      // shows one channel per row.
      _label.Height = _lines.Count * 15;
      _label.Text = s;
      this.BringToFront();
      this.Refresh();
    }

    public void OnReceive(IxChannelDataContainer container)
    {
      if (container != null)
      {
        IxChannelData ixData;
        _container = container;

        foreach (long chanID in container.ChannelIds())
        {
          // Without a locator time the box shows the latest values.
          ixData = (_currentTime == 0) ? container.LastValue(chanID) : container.Value(chanID, container.NextBestTime(_currentTime));
          if (ixData != null)
          {
            foreach (KeyValuePair<long, MeasurementLine> mLine in _lines)
            {
              if (mLine.Key == chanID)
              {
                mLine.Value.update(ixData);
              }
            }
          }
        }

      }

      // Runs even for a null container, which redraws the unchanged lines.
      updatelabel();
    }

    /// <summary>
    /// The chart entries the lines take their names, types and units from.
    /// </summary>
    public void setChart(List<IChartMeasurement> chart)
    {
      _chart = chart;
      createLines();
    }

    public System.Collections.Generic.IEnumerable<long> Measurements
    {
      get { return (_measurements); }
    }

    protected void createLines()
    {
      string Name;
      string Type;
      string Unit;
      bool ret;
      MeasurementLine mline;

      // Lines are rebuilt from scratch, so the placeholder texts show until the next update.
      _lines.Clear();

      foreach (long id in _measurements)
      {
        Name = "";
        Type = "";
        Unit = "";
        ret = getProperties(id, out Name, out Type, out Unit);
        if (ret)
        {
          mline = new MeasurementLine(Name, Type, Unit);
          // If an id appears twice, the line made first is kept.
          if (!_lines.ContainsKey(id))
          {
            _lines.Add(id, mline);
          }
        }
      }

      this._label.Text = "";

      // Width is fixed at 280 pixels; three lines, for example, give a 280 by 45 label.
      this._label.Size = new Size(280, _lines.Count * 15);
      updatelabel();
    }

    private bool getProperties(long id, out string Name, out string Type, out string Unit)
    {
      // The first chart entry with a matching ID supplies the properties; with no match every
      // output is empty and false is returned, so createLines skips the id.
      foreach (IChartMeasurement measurement in this._chart)
      {
        if (measurement.ID == id)
        {
          Type = "";

          Name = measurement.Name;

          // Channel types other than these three leave Type empty, so their lines show no angle.
          if (measurement.ChannelType == eChannelDataType.Analog)
          {
            Type = "Analog";
          }
          else if (measurement.ChannelType == eChannelDataType.Phasor)
          {
            Type = "Phasor";
          }
          else if (measurement.ChannelType == eChannelDataType.Digital)
          {
            Type = "Digital";
          }

          // Unit joins the multiplier and the unit type's unit into one string.
          Unit = measurement.Multiplier + measurement.UnitType.Unit;

          return (true);
        }
      }

      Name = "";
      Type = "";
      Unit = "";
      return (false);
    }

    #region IxGeoControl Members


    /// <summary>
    /// Show and Hide through the interface also set the open flag that openControl and closeControl
    /// check before they act.
    /// </summary>
    void IxGeoControl.Show()
    {
      _open = true;
      base.Show();
    }

    void IxGeoControl.Hide()
    {
      _open = false;
      this.Hide();
    }

    bool IxGeoControl.Visible
    {
      get
      {
        return this.Visible;
      }
      set
      {
        this.Visible = value;
      }

    }
    #endregion
}
}
