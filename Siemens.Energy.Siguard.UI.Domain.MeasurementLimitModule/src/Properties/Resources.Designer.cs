using System.Drawing;
using System.Resources;

namespace Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule.Properties
{
    /// <summary>
    /// The image of the curve limit view's close button (Resources.resx).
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
                    resourceMan = new ResourceManager("Siemens.Energy.Siguard.UI.Domain.MeasurementLimitModule.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap WindowClose_br { get { return (Bitmap)ResourceManager.GetObject("WindowClose_br"); } }
    }
}
