using System.Collections.Generic;
using System.Drawing;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule
{
  /// <summary>
  /// A measurement info box on the map: its channels, position and open/running state.
  /// </summary>
  public interface IxGeoControl
  {
    bool IsOpen();
    bool IsRunning();
    void Start();
    void Stop();
    void MoveTo(Point point);
    Point StartPos { get; }
    void Show();
    void Hide();
    bool Visible { get; set; }
    IEnumerable<long> ChannelIds { get; }
    void OnLocatorChange(long currentLocator);
  }
}
