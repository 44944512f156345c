/*
 * Supplies fixed colors for charts as static readonly fields, because Color values cannot be
 * const, and its private constructor blocks instances.
 */
using System.Drawing;  

namespace Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Constants
{
    /// <summary>
    /// Constants for chart colors (PSS)
    /// </summary>
    public class PSSChartColors
    {
        private PSSChartColors() 
        {
            //nothing
        }

        public static readonly Color SignalColorNormalReal = Color.Black;
        public static readonly Color SignalColorCriticalReal = Color.Red;
        public static readonly Color SignalColorNormalSimulation = Color.OrangeRed;
        /// <summary>
        /// FromArgb with three arguments gives full opacity, so this is an opaque dark red.
        /// </summary>
        public static readonly Color SignalColorCriticalSimulation =  Color.FromArgb(150,0,0);
        public static readonly Color LimitLineColor = Color.FromArgb(100, 100, 100);
        /// <summary>
        /// FromArgb with four arguments takes alpha first, so 255 makes this pale pink fully
        /// opaque.
        /// </summary>
        public static readonly Color BackgroundColorCritical = Color.FromArgb(255,255,221,221);
        /// <summary>
        /// The first and second cursors share one color.
        /// </summary>
        public static readonly Color Cursor1Color =Color.BlueViolet;
        public static readonly Color Cursor2Color = Color.BlueViolet;
        public static readonly Color Cursor3Color = Color.Black;
    }
}
