using System.Drawing;
using System.Resources;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule.Properties
{
    /// <summary>
    /// The module's images (Resources.resx): menu and toolbar images and the splash image.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Siemens.Energy.Siguard.Engineer.ProjectModule.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap New { get { return (Bitmap)ResourceManager.GetObject("New"); } }
        internal static Bitmap Open { get { return (Bitmap)ResourceManager.GetObject("Open"); } }
        internal static Bitmap Save { get { return (Bitmap)ResourceManager.GetObject("Save"); } }
        internal static Bitmap Validate { get { return (Bitmap)ResourceManager.GetObject("Validate"); } }
        internal static Bitmap Print { get { return (Bitmap)ResourceManager.GetObject("Print"); } }
        internal static Bitmap Activate { get { return (Bitmap)ResourceManager.GetObject("Activate"); } }
        internal static Bitmap Undo_br { get { return (Bitmap)ResourceManager.GetObject("Undo_br"); } }
        internal static Bitmap Redo { get { return (Bitmap)ResourceManager.GetObject("Redo"); } }
        internal static Bitmap Help { get { return (Bitmap)ResourceManager.GetObject("Help"); } }
        internal static Bitmap SIGUARDEngineer { get { return (Bitmap)ResourceManager.GetObject("SIGUARDEngineer"); } }
    }
}
