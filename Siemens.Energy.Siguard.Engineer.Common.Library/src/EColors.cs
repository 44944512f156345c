/*
 * Holds three cell background colors for grids and applies one of them to a DataGridView cell
 * together with the matching edit permission.
 */
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.Common.Library
{
    public static class EColors
    {
        public static Color error = Color.FromArgb(255, 193, 207);
        public static Color write = Color.White;
        public static Color ro    = Color.LightGray;

        /// <summary>
        /// The error and write colors make the cell editable and the ro color locks it; any other
        /// color changes only the background. Color equality also compares known-color identity, so
        /// FromArgb(255,255,255) does not count as write.
        /// </summary>
        public static void Look4Cell(DataGridViewCell cell, System.Drawing.Color color)
        {
            cell.Style.BackColor = color;
            if (color == EColors.error)
            {
                cell.ReadOnly = false;
            }
            else if (color == EColors.write)
            {
                cell.ReadOnly = false;
            }
            else if (color == EColors.ro)
            {
                cell.ReadOnly = true;
            }
        }
    }
}
