using System.Drawing;
using System.Resources;

namespace Siemens.Energy.Siguard.UI.Domain.PSSModule.Properties
{
    /// <summary>
    /// The images of the play/rewind buttons (Resources.resx).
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
                    resourceMan = new ResourceManager("Siemens.Energy.Siguard.UI.Domain.PSSModule.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap Pause { get { return (Bitmap)ResourceManager.GetObject("Pause"); } }
        internal static Bitmap FindNext { get { return (Bitmap)ResourceManager.GetObject("FindNext"); } }
        internal static Bitmap FindFirst { get { return (Bitmap)ResourceManager.GetObject("FindFirst"); } }
    }
}
