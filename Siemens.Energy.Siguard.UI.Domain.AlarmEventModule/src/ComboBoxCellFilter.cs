using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.AlarmEventModule
{
    /// <summary>
    /// Filter cell in row 0 of an AlarmEventList. Its items are the values of its column; when its
    /// value is set, the data rows that differ from any non-empty filter of the row are hidden.
    /// </summary>
    public class ComboBoxCellFilter : DataGridViewComboBoxCell
    {
        public void Init()
        {
            FlatStyle = FlatStyle.Flat;
            Sorted = true;
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            // Any filter text is accepted (a favourite may name a value no row holds yet).
            if (value != null && !Items.Contains(value))
            {
                Items.Add(value);
            }
            bool result = base.SetValue(rowIndex, value);
            if (DataGridView != null && rowIndex == 0)
            {
                DataGridViewCellCollection filters = DataGridView.Rows[0].Cells;
                for (int i = 1; i < DataGridView.Rows.Count; i++)
                {
                    DataGridViewRow row = DataGridView.Rows[i];
                    bool visible = true;
                    foreach (DataGridViewCell filter in filters)
                    {
                        string text = filter.Value as string;
                        if (filter is ComboBoxCellFilter && !string.IsNullOrEmpty(text) && !object.Equals(row.Cells[filter.ColumnIndex].Value, text))
                        {
                            visible = false;
                        }
                    }
                    row.Visible = visible;
                }
            }
            return result;
        }
    }
}
