using System.Drawing;
using System.Resources;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule.Properties
{
    /// <summary>
    /// The module's icons (Resource1.resx): event list and alarm list, on the toolbar buttons and
    /// the docked tabs.
    /// </summary>
    internal static class Resource1
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Siemens.Energy.Siguard.UI.Domain.AlarmEventModule.Properties.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Icon OperationalLog { get { return (Icon)ResourceManager.GetObject("OperationalLog"); } }
        internal static Icon ElectricityAlarm { get { return (Icon)ResourceManager.GetObject("ElectricityAlarm"); } }
    }
}
