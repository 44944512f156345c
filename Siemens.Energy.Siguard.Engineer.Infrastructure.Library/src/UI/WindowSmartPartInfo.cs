using System.Collections.Generic;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Library.UI
{
    /// <summary>
    /// Window settings of a smart part; Keys holds further Form properties by name
    /// (e.g. "StartPosition", "FormBorderStyle", "ShowIcon").
    /// </summary>
    public class WindowSmartPartInfo : Microsoft.Practices.CompositeUI.WinForms.WindowSmartPartInfo
    {
        private readonly Dictionary<string, object> _keys = new Dictionary<string, object>();

        public Dictionary<string, object> Keys
        {
            get { return _keys; }
        }
    }
}
