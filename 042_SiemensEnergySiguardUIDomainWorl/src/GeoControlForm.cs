using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.WorldmapModule
{
  /// <summary>
  /// Borderless window of an info box, placed where it is moved to; it holds the box's content.
  /// </summary>
  public class GeoControlForm : Form
  {
    public GeoControlForm()
    {
      FormBorderStyle = FormBorderStyle.None;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.Manual;
    }

    public void AddContent(Control content)
    {
      Controls.Add(content);
    }
  }
}
