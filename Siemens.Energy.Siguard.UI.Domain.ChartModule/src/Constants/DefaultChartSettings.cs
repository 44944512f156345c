using System.Drawing;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants
{
    /// <summary>
    /// Contains the PSR specific settings
    /// </summary>
    public class DefaultChartSettings
    {
        // distance between the two time cursors 
        public const double SecondTimeCursorDistance = 0.2;

        // divider position values in detailed chart
        public const int ChartSplitContainerPanel1MinSize = 100;
        /// <summary>
        /// Minimum sizes of the two split panels of the detailed chart, in pixels.
        /// </summary>
        public const int ChartSplitContainerPanel2MinSize = 150;
        
        // signal table height for one line
        public const int DetailedChartTableLayoutPanelDefaultHeight = 300;
        // height of table when dropping item
        public const int DetailedChartTableLayoutPanelDropHeight = 30;
        // how much the table gets enlarged when width is set to "large"
        public const int DetailedChartTableLayoutPanelHeightZoomFactor = 50;
        /// <summary>
        /// Lower and upper limits for the signal table height; the default of 300 lies inside this
        /// range.
        /// </summary>
        public const int DetailedChartTableLayoutPanelMinHeight = 150;
        public const int DetailedChartTableLayoutPanelMaxHeight = 2000;

        // how much the right panele (with cursor list) is enlarged when width is set to "large"
        public const int DetailedChartSplitContainerPanel2DefaultSize = 160;
        
        // Maximum number of signals visible simultaneously
        public const int MaxNumberOfSignalsInChart = 16;

        // the colors of the signals (status markers)
        private readonly Color[] SignalColors = new Color[] 
        {
            Color.FromArgb(255, 129, 0),

            Color.FromArgb(0, 0, 255),
            Color.FromArgb(0, 150, 120),
            Color.FromArgb(255, 194, 15),

            Color.FromArgb(255, 0, 255),
            Color.FromArgb(166, 82, 30),

            Color.FromArgb(0, 255, 180),
            Color.FromArgb(164, 164, 164),

            Color.FromArgb(170, 0, 240),

            Color.FromArgb(1, 210, 210),
            Color.FromArgb(243, 150, 150),

            Color.FromArgb(160, 215, 45), 
            Color.FromArgb(0, 150, 195),

            Color.FromArgb(247, 90, 85),
            Color.FromArgb(190, 167, 120),

            Color.FromArgb(0, 0, 0)
        };

        // the colors of the average signals (status markers)
        private readonly Color[] SignalColorsLight = new Color[] 
        {
            Color.FromArgb(250, 202, 153), 

            Color.FromArgb(140, 140, 255),
            Color.FromArgb(86, 213, 136),
            Color.FromArgb(253, 223, 136),

            Color.FromArgb(252, 167, 242),
            Color.FromArgb(204, 161, 134),

            Color.FromArgb(160, 250, 223),
            Color.FromArgb(207, 207, 207),

            Color.FromArgb(220, 151, 250),
   
            Color.FromArgb(153, 244, 244), 
            Color.FromArgb(245, 207, 207),
            
            Color.FromArgb(208, 227, 167), 
            Color.FromArgb(136, 198, 217),

            Color.FromArgb(252, 192, 190), 
            Color.FromArgb(237, 221, 188),

            Color.FromArgb(123, 123, 123)
        };

        // the colors of the different time areas for the DOE
        private readonly Color[] DOEColors = new Color[] 
        {
            Color.FromArgb(240, 240, 240),
            Color.FromArgb(255, 255, 85),
            Color.FromArgb(255, 207, 64),
            Color.FromArgb(255, 128, 0),
            Color.FromArgb(213, 0, 0)
        };

        /// <summary>
        /// Gets a colour which marks an operational point's vertical line.
        /// </summary>
        public static readonly Color OperationalPointVerticalLineColor = Color.FromArgb(200, 0, 0);
        /// <summary>
        /// Gets a colour which marks an operational point's horizontal line.
        /// </summary>
        public static readonly Color OperationalPointHorizontalLineColor = Color.FromArgb(200, 0, 0);
        /// <summary>
        /// Gets a colour which marks the second time cursor.
        /// </summary>
        public static readonly Color SecondTimeCursorColor = Color.FromArgb(130, 130, 130);

        /// <summary>
        /// Gets the calculation mode for PsrData
        /// </summary>
        public static readonly PsrDataCalcMode PsrDataCalculation = PsrDataCalcMode.GetDataFromChannelsAndEvents;

        // left border in psr chart view
        public const double PSRChartXMin = -0.5;
        // right border in psr chart view
        public const double PSRChartXMax = 0.3;
        // upper border in psr chart view
        public const double PSRChartYMin = 0.0;
        // lower border in psr chart view
        public const double PSRChartYMax = 1.0;

        // width of horizontal lines in psr chart
        public const int HorizontalLineWidth = 1;

        // Precision of values in value tip silimar to the (possibly massaged) ones displayed in the table
        public const int NoOfPrecisionsForValueTip = 3;

        /// <summary>
        /// Gets the colors.
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Color[] GetSignalColors()
        {
            // Returns a copy, so callers can change their array without altering the shared colour
            // set; the same holds for the light and DOE colour getters below.
            return (System.Drawing.Color[])SignalColors.Clone();
        }

        /// <summary>
        /// Gets the colors light.
        /// </summary>
        /// <returns></returns>
        public Color[] GetSignalColorsLight()
        {
            // Each light colour is the average-signal partner of the entry at the same index in
            // SignalColors; both arrays hold 16 entries, which equals MaxNumberOfSignalsInChart,
            // so a signal index below 16 is valid in both.
            return (System.Drawing.Color[])SignalColorsLight.Clone();
        }

        /// <summary>
        /// Five colours, one per DOE time area.
        /// </summary>
        public Color[] GetDOEColors()
        {
            return (System.Drawing.Color[])DOEColors.Clone();
        }

        // suffix used in signaltree and datagridview for average signal name
        public const string SignalnameAverageExtension = " [Avg]";

    }
}
