/*
 * Extends the framework's window workspace. After the standard window settings are applied, each
 * key/value pair in the library's own WindowSmartPartInfo is written by reflection to the Form
 * property of that name, on the window that hosts the smart part.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Library.UI
{
    /// <summary>
    /// A window workspace that also sets the Form properties named in WindowSmartPartInfo.Keys.
    /// </summary>
    public class WindowWorkspace : Microsoft.Practices.CompositeUI.WinForms.WindowWorkspace
    {
        public WindowWorkspace(IWin32Window owner)
            : base(owner)
        {
        }

        protected override void OnApplySmartPartInfo(Control smartPart, Microsoft.Practices.CompositeUI.WinForms.WindowSmartPartInfo smartPartInfo)
        {
            // The base runs first, so entries in Keys can override what it set.
            base.OnApplySmartPartInfo(smartPart, smartPartInfo);
            WindowSmartPartInfo info = smartPartInfo as WindowSmartPartInfo;
            if (info != null)
            {
                Form form = Windows[smartPart];
                foreach (KeyValuePair<string, object> key in info.Keys)
                {
                    // A key must match a public Form property name exactly, and its value must fit
                    // that property's type; otherwise GetProperty returns null or SetValue throws.
                    typeof(Form).GetProperty(key.Key).SetValue(form, key.Value, null);
                }
            }
        }
    }
}
