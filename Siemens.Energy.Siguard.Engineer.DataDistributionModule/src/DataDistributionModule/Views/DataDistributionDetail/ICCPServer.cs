/*
 * Shows an ICCP server's settings as label and value rows in a grid, with the shared name in a
 * text field above it. Edits go straight to the presenter. When the tree selects the ICCP server
 * type, the presenter refills the page through ShowInit, ShowValue and ShowName4ALL. Each row is
 * tagged with its ICCP_FIELDS value, and that tag is the only link between a row and its field,
 * both for updating a row and for reporting an edit. The Presenter setter must run before any
 * callback fires, because every handler dereferences _presenter.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    /// <summary>
    /// The page of the ICCP branch and of one ICCP server: the name of all ICCP servers and the
    /// server's settings, one row each.
    /// </summary>
    [SmartPart]
    public class ICCPServer : UserControl, IICCPServer
    {
        private ICCPServerPresenter _presenter;
        private readonly TextBox name4All;
        private readonly DataGridView values;

        public ICCPServer()
        {
            // The row's Tag holds the ICCP_FIELDS value set by AddValue, so the text in column 1
            // is reported against that field.
            values = DetailPage.Grid(delegate(DataGridViewRow row)
            {
                _presenter.UpdateValue((ICCPServerPresenter.ICCP_FIELDS)row.Tag, DetailPage.Text(row, 1));
            });
            // The column order matters: the edit callback and ShowValue both read and write the
            // value at cell index 1.
            DetailPage.Column(values, "Setting", false, true);
            DetailPage.Column(values, "Value", false, false);
            TableLayoutPanel all = DetailPage.Table();
            name4All = DetailPage.AddField(all, "Name", delegate { _presenter.UpdateName4ALL(name4All.Text); });
            Controls.Add(values);
            Controls.Add(all);
        }

        [EventSubscription("DataDistributionTreeNodeSelected")]
        public void OnTreeNodeSelected(object sender, EventArgs<string> e)
        {
            // Every page receives this event, and the sender names the tree type, so only an ICCP
            // server selection is handled here.
            if (TreeTypes.ICCPServer.Equals(sender))
            {
                ResetEggPtr();
                _presenter.UpdateAfterTVSelect(e.Data);
            }
        }

        #region IICCPServer Members

        public void ShowInit(string what)
        {
            values.Rows.Clear();
        }

        public void EggPtr()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ResetEggPtr()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sets the value of the field's row, or adds the row.
        /// </summary>
        public void ShowValue(ICCPServerPresenter.ICCP_FIELDS c, string what, string value)
        {
            // This is a linear search for the first row tagged with c, so repeated calls for one
            // field overwrite its row instead of adding another.
            foreach (DataGridViewRow row in values.Rows)
            {
                if (c.Equals(row.Tag))
                {
                    row.Cells[1].Value = value;
                    return;
                }
            }
            AddValue(c, what, value);
        }

        public void ShowName4ALL(string name)
        {
            name4All.Text = name;
        }

        public void AddValue(ICCPServerPresenter.ICCP_FIELDS c, string what, string value)
        {
            // Rows.Add returns the new row's index, which is used to tag that row with its field.
            values.Rows[values.Rows.Add(what, value)].Tag = c;
        }

        #endregion

        [CreateNew]
        public ICCPServerPresenter Presenter
        {
            set
            {
                // Setting the view here links the two both ways, before any selection can trigger
                // a refill.
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
