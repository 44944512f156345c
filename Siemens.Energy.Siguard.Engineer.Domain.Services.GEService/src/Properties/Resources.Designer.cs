using System.Drawing;
using System.Resources;

namespace Siemens.Energy.Siguard.Engineer.GraphicsService.Properties
{
    /// <summary>
    /// The images of the coordinate toolbar of the geo item properties panel (Resources.resx).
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
                    resourceMan = new ResourceManager("Siemens.Energy.Siguard.Engineer.GraphicsService.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap AddCoordinate { get { return (Bitmap)ResourceManager.GetObject("AddCoordinate"); } }
        internal static Bitmap DeleteCoordinate { get { return (Bitmap)ResourceManager.GetObject("DeleteCoordinate"); } }
        internal static Bitmap FlyToCoordnate { get { return (Bitmap)ResourceManager.GetObject("FlyToCoordnate"); } }
        internal static Bitmap ChangeCoordnate { get { return (Bitmap)ResourceManager.GetObject("ChangeCoordnate"); } }
    }
}
