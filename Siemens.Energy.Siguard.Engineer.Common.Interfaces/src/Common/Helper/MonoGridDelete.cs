using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.Engineer.Common.Helper
{
    /// <summary>
    /// Mono's DataGridView removes the selected rows on Delete without raising UserDeletedRow, which
    /// Windows raises after each removal: under Mono the removed rows are handed to the handler once
    /// they are gone.
    /// </summary>
    public static class MonoGridDelete
    {
        public static void PassOnUserDeletedRow(DataGridView grid, DataGridViewRowEventHandler handler)
        {
            if (Type.GetType("Mono.Runtime") == null) return;
            grid.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode != Keys.Delete || !grid.AllowUserToDeleteRows) return;
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                foreach (DataGridViewRow row in grid.SelectedRows)
                    if (!row.IsNewRow) rows.Add(row);
                grid.BeginInvoke((MethodInvoker)delegate
                {
                    foreach (DataGridViewRow row in rows)
                        handler(grid, new DataGridViewRowEventArgs(row));
                });
            };
        }
    }
}
