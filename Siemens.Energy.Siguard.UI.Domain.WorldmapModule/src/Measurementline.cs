/*
 * Holds one channel's display strings and formats them as a single row, "name: value unit", with "
 * < angle°" added for phasor channels and a newline at the end. The placeholder defaults show
 * until the first update.
 */
using System;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using System.Globalization;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule
{ 
  public class MeasurementLine
  {
    private string type = "Type";
    private string name = "Name";
    private string value = "Value";
    private string unit = "unit";
    private string angle = "angle";
    private CultureInfo m_Ci = CultureInfo.InvariantCulture;

    public MeasurementLine(string Name, string Type, string Unit)
    {
      name = Name;
      type = Type;
      unit = Unit;
    }

    public string text()
    {
      string ret;
      // For example, name "U1", value "230.4" and unit "kV" give "U1: 230.4 kV".
      ret = name + ": " + value + " " + unit;
      if (type == "Phasor")
      {
        ret = ret + " < " + angle + "°";
      }
      ret += "\n";
      return ret;
    }

    public void update(IxChannelData mvalue)
    {
      // "0.#" keeps the leading zero, so 0 prints as 0 and 0.5 as 0.5; invariant culture keeps
      // the dot separator.
      value = mvalue.Value.ToString("0.#", m_Ci);
      // The angle uses the same one-decimal rounding, e.g. -30.04 prints as -30.
      angle = mvalue.Angle.ToString("0.#", m_Ci);
    }
  }
}
