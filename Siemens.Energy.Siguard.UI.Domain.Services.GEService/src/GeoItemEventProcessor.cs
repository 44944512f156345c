using System.Collections.Generic;
using System.Linq;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Receives the active alarms of an item's channels and PMU devices: their number is the value
    /// the item's styles follow (0 when none is active). A changed value updates the item on the map.
    /// </summary>
    public class GeoItemEventProcessor : IxEventDataCallback
    {
        private List<IxGeoItemStyle> m_Styles;
        private GeoItem m_Item;
        private double m_Value = double.NaN;

        public GeoItemEventProcessor(List<IxGeoItemStyle> styles, GeoItem item)
        {
            m_Styles = styles;
            m_Item = item;
        }

        public void OnReceiveEvent(IxEventDataContainer container)
        {
            if (container == null)
            {
                return;
            }
            double value = container.Events().Values.SelectMany(e => e).Count(e => e.Transition == eEventTransition.Appearing);
            if (value != m_Value)
            {
                m_Value = value;
                foreach (IxGeoItemStyle style in m_Styles)
                {
                    style.OnMeasurementUpdate(value);
                }
                m_Item.cmd_Update();
            }
        }
    }
}
