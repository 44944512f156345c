using System.Drawing;
using System.Resources;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell.Properties
{
    /// <summary>
    /// The program's images (Resources.resx): the about-box picture and the splash image.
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
                    resourceMan = new ResourceManager("Siemens.Energy.Siguard.UI.Infrastructure.Shell.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap SIGUARDUI { get { return (Bitmap)ResourceManager.GetObject("SIGUARDUI"); } }
        internal static Bitmap Splash { get { return (Bitmap)ResourceManager.GetObject("Splash"); } }
    }
}
