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
      // The content covers the box: pressing, moving and releasing the mouse on it act as on the box, which is dragged so.
      content.MouseDown += delegate(object sender, MouseEventArgs e) { OnMouseDown(e); };
      content.MouseMove += delegate(object sender, MouseEventArgs e) { OnMouseMove(e); };
      content.MouseUp += delegate(object sender, MouseEventArgs e) { OnMouseUp(e); };
    }
  }
}
