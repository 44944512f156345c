using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// Data row of an AlarmEventList; Enabled is false while the row is greyed out because it lies
    /// outside the locators.
    /// </summary>
    public class AlarmEventListRow : DataGridViewRow
    {
        private bool m_Enabled = true;

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public override object Clone()
        {
            AlarmEventListRow row = (AlarmEventListRow)base.Clone();
            row.m_Enabled = m_Enabled;
            return row;
        }
    }
}
