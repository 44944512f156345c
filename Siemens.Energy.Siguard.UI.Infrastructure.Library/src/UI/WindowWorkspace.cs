using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.UI
{
    /// <summary>
    /// Window workspace that also sets the form properties named in the Keys of the extended
    /// WindowSmartPartInfo. An enum value is taken by its number, so a BorderStyle given for
    /// "FormBorderStyle" sets the FormBorderStyle of the same number.
    /// </summary>
    public class WindowWorkspace : Microsoft.Practices.CompositeUI.WinForms.WindowWorkspace
    {
        public WindowWorkspace(IWin32Window owner)
            : base(owner)
        {
        }

        protected override void OnApplySmartPartInfo(Control smartPart, Microsoft.Practices.CompositeUI.WinForms.WindowSmartPartInfo smartPartInfo)
        {
            base.OnApplySmartPartInfo(smartPart, smartPartInfo);
            WindowSmartPartInfo info = smartPartInfo as WindowSmartPartInfo;
            if (info == null)
            {
                return;
            }
            Form form = Windows[smartPart];
            foreach (KeyValuePair<string, object> key in info.Keys)
            {
                PropertyInfo property = typeof(Form).GetProperty(key.Key);
                object value = property.PropertyType.IsEnum ? Enum.ToObject(property.PropertyType, Convert.ToInt32(key.Value)) : key.Value;
                property.SetValue(form, value, null);
            }
        }
    }

    /// <summary>
    /// A window handle as an IWin32Window, e.g. the shell as owner of the window workspace's forms.
    /// </summary>
    public class WindowHandleWrapper : IWin32Window
    {
        public WindowHandleWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
