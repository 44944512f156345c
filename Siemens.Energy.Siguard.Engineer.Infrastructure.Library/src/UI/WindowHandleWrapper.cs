using System;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.Infrastructure.Library.UI
{
    /// <summary>
    /// A window handle as owner of the windows a WindowWorkspace opens.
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
