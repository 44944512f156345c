using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Infrastructure
{
    /// <summary>
    /// Window smart part info that also carries form properties by name (Keys, e.g. "StartPosition",
    /// "FormBorderStyle"), which Library.UI.WindowWorkspace applies to the window it makes.
    /// </summary>
    public class WindowSmartPartInfo : Microsoft.Practices.CompositeUI.WinForms.WindowSmartPartInfo
    {
        private readonly Dictionary<string, object> _keys = new Dictionary<string, object>();

        public IDictionary<string, object> Keys
        {
            get { return _keys; }
        }

        public void ShowIcon(bool show)
        {
            _keys["ShowIcon"] = show;
        }

        public void ShowOnTop(bool onTop)
        {
            _keys["TopMost"] = onTop;
        }
    }
}
