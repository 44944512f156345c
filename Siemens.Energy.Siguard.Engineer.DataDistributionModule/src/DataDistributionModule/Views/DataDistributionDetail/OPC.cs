/*
 * Shows the OPC page: text fields for the shared name, the OPC server name and the port, above a
 * grid of served measurements with their invert flag. Field and grid edits go to the presenter
 * immediately. Measurement calls from edits and deletes pass true as their last argument, while a
 * drop passes false for each id and then calls SaveChanges once. When the tree selects the OPC
 * server type, the presenter refills the page through ShowInit, ShowServerData and
 * ShowMeasurement.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    /// <summary>
    /// The page of the OPC branch: the OPC DA server and the measurements it serves. Measurements
    /// dropped here are added; Delete removes the row's measurement.
    /// </summary>
    [SmartPart]
    public class OPC : UserControl, IOPC
    {
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
        private OPCPresenter _presenter;
        private readonly Panel page = new Panel();
        private readonly Label tooltip = new Label();
        private readonly TextBox name4All, serverName, port;
        private readonly DataGridView items;

        public OPC()
        {
            items = DetailPage.Grid(delegate(DataGridViewRow row)
            {
                // Column 0 holds the id that ShowMeasurement wrote with the invariant culture, so
                // parsing it the same way round-trips. Column 2 is the invert flag.
                _presenter.UpdateOPCMeasurement(long.Parse(DetailPage.Text(row, 0), m_Ci), DetailPage.Checked(row, 2), true);
            });
            DetailPage.Column(items, "ID", false, true);
            DetailPage.Column(items, "Measurement", false, true);
            DetailPage.Column(items, "Invert", true, false);
            DetailPage.AcceptMeasurements(items, DropMeasurements);
            items.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Delete && items.CurrentRow != null)
                {
                    // The current row's id decides which measurement is removed.
                    _presenter.DeleteOPCMeasurement(long.Parse(DetailPage.Text(items.CurrentRow, 0), m_Ci), true);
                }
            };
            TableLayoutPanel server = DetailPage.Table();
            name4All = DetailPage.AddField(server, "Name", delegate { _presenter.UpdateName4ALL(name4All.Text); });
            // The server name and port handlers both send both texts, so editing one also resends
            // the other's current value. The delegates read the port field when they run, not when
            // they are created, so it is already assigned by then.
            serverName = DetailPage.AddField(server, "OPC server name", delegate { _presenter.UpdateOPCServerData(serverName.Text, port.Text); });
            port = DetailPage.AddField(server, "Port", delegate { _presenter.UpdateOPCServerData(serverName.Text, port.Text); });
            tooltip.Text = "Drag measurements from the list on the right and drop them here.";
            tooltip.Dock = DockStyle.Top;
            page.Dock = DockStyle.Fill;
            // The grid, tooltip and server table all sit inside page, so ShowInit can hide them
            // together.
            page.Controls.Add(items);
            page.Controls.Add(tooltip);
            page.Controls.Add(server);
            Controls.Add(page);
        }

        /// <summary>
        /// The measurements are saved once for the whole drop.
        /// </summary>
        private void DropMeasurements(List<long> ids, System.Drawing.Point point)
        {
            foreach (long id in ids)
            {
                // Each id is added with invert off.
                _presenter.UpdateOPCMeasurement(id, false, false);
            }
            _presenter.SaveChanges();
        }

        [EventSubscription("DataDistributionTreeNodeSelected")]
        public void OnTreeNodeSelected(object sender, EventArgs<string> e)
        {
            // Unlike the ICCP pages, this handler keeps no selection and does not reset the
            // cursor.
            if (TreeTypes.OPCServer.Equals(sender))
            {
                _presenter.UpdateAfterTVSelect(e.Data);
            }
        }

        #region IOPC Members

        /// <summary>
        /// Hiding the page also empties it.
        /// </summary>
        public void ShowInit(bool visible)
        {
            // Showing the page again keeps whatever rows are present, so the presenter has to add
            // the rows itself.
            page.Visible = visible;
            if (!visible)
            {
                items.Rows.Clear();
            }
        }

        public void ShowTooltip(bool yn)
        {
            tooltip.Visible = yn;
        }

        public void ShowMeasurement(int id, bool invert)
        {
            // The measurement's name is looked up in the project data each time a row is added.
            items.Rows.Add(id.ToString(m_Ci), _presenter.ProjectService.DataDistributionData.GetNameOfMeasurement(id), invert);
        }

        public void ShowServerData(string name, string port, string name4all)
        {
            serverName.Text = name;
            // The this qualifier is needed because the parameter port hides the field of the same
            // name.
            this.port.Text = port;
            name4All.Text = name4all;
        }

        #endregion

        [CreateNew]
        public OPCPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
