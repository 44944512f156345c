/*
 * A geo control with no partner id and no channels that reads its chart entries straight from
 * configuration, so its lines can be rebuilt whenever new measurement ids are given.
 */
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule
{
  public class GeoToolTip: GeoControl
  {
    public GeoToolTip(IConfigurationService config) :
      base("GeoToolTip", "", new List<long>(), new System.Drawing.Point(0, 0))
    {
      // Runs after the base constructor, whose createLines saw no ids and made no lines.
      _chart = config.ChartMeasurementList;
    }

    public void setMeasurementIds(IEnumerable<long> measurements)
    {
      // Replaces the channel list and rebuilds the lines, which resets the shown values to
      // placeholders.
      _measurements.Clear();
      _measurements.AddRange(measurements);
      createLines();
    }
  }

}
