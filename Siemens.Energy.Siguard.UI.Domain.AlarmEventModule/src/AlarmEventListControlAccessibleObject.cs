using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// Accessibility object of the AlarmEventList control.
    /// </summary>
    public class AlarmEventListControlAccessibleObject : Control.ControlAccessibleObject
    {
        public AlarmEventListControlAccessibleObject(AlarmEventList owner)
            : base(owner)
        {
        }
    }
}
