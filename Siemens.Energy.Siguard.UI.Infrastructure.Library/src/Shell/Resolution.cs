using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell.Services
{
    /// <summary>
    /// The time resolution of a chart: milliseconds per pixel of its time axis (seconds). Kept in
    /// this assembly, not in the shell program, because the modules the shell references use it.
    /// </summary>
    public class Resolution
    {
        /// <summary>
        /// The chart whose time axis is measured; its range and width come with each call.
        /// </summary>
        public Resolution(Control chart)
        {
        }

        /// <summary>
        /// Width in pixels of all monitors side by side.
        /// </summary>
        public int GetWidthOfAllMonitors
        {
            get
            {
                int width = 0;
                foreach (Screen screen in Screen.AllScreens)
                {
                    width += screen.Bounds.Width;
                }
                return width;
            }
        }

        public int GetResolution(double xBegin, double xEnd, int screenWidth)
        {
            return (int)((xEnd - xBegin) * 1000.0 / screenWidth);
        }
    }
}
