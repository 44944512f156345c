using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule
{
    /// <summary>
    /// The page of the C37.118 branch: the name of all PDC servers, one PDC server, or one PMU
    /// server with its channels (a measurement dropped on the channels links it, on a free place as
    /// a new channel). It also carries out New, Duplicate and Delete of the communication tree.
    /// </summary>
    [SmartPart]
    public class DataDistributionDetail_C37118 : UserControl, IDataDistributionDetail
    {
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
        private DataDistributionDetailPresenter _presenter;
        private string internalPDCServerID;
        private string pmuInArray;
        private readonly TableLayoutPanel all = DetailPage.Table();
        private readonly TableLayoutPanel pdc = DetailPage.Table();
        private readonly TableLayoutPanel pmu = DetailPage.Table();
        private readonly Dictionary<DDTypeOfInfo, TextBox> fields = new Dictionary<DDTypeOfInfo, TextBox>();
        private readonly TextBox name4All;
        private readonly DataGridView channels;

        public DataDistributionDetail_C37118()
        {
            name4All = DetailPage.AddField(all, "Name", delegate { _presenter.UpdateName4ALL(name4All.Text); });
            AddField(pdc, DDTypeOfInfo.PDC_IP, "Internal name");
            AddField(pdc, DDTypeOfInfo.PSN, "PDC server name");
            AddField(pdc, DDTypeOfInfo.DDID, "PDC server ID");
            AddField(pdc, DDTypeOfInfo.LOCALADDR, "Local address");
            AddField(pdc, DDTypeOfInfo.LOCALPORT, "Local port");
            AddField(pdc, DDTypeOfInfo.REMOTEADDR, "Remote address");
            AddField(pdc, DDTypeOfInfo.REMOTEPORT, "Remote port");
            AddField(pdc, DDTypeOfInfo.PDC_COMMTYPE, "Communication type");
            AddField(pdc, DDTypeOfInfo.REP_RATE, "Reporting rate");
            AddField(pmu, DDTypeOfInfo.PMU_SN, "Station name");
            AddField(pmu, DDTypeOfInfo.PMU_ID, "PMU server ID");
            AddField(pmu, DDTypeOfInfo.PMU_FN, "Nominal frequency");

            channels = DetailPage.Grid(UpdateChannel);
            DetailPage.Column(channels, "Channel name", false, false);
            DetailPage.Column(channels, "Type", false, true);
            DetailPage.Column(channels, "Substitute", false, false);
            DetailPage.Column(channels, "Substitute angle", false, false);
            DetailPage.Column(channels, "Measurement", false, true);
            DetailPage.AcceptMeasurements(channels, DropMeasurements);
            channels.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Delete && channels.CurrentRow != null)
                {
                    _presenter.DeleteMC(int.Parse(internalPDCServerID, m_Ci), int.Parse(pmuInArray, m_Ci), channels.CurrentRow.Index);
                }
            };

            // Docked in reverse order: the grid fills what the three tables leave.
            Controls.Add(channels);
            Controls.Add(pmu);
            Controls.Add(pdc);
            Controls.Add(all);
            ShowInit(false);
        }

        private void AddField(TableLayoutPanel table, DDTypeOfInfo type, string label)
        {
            fields[type] = DetailPage.AddField(table, label, delegate(object sender, EventArgs e)
            {
                _presenter.UpdateAfterTextChanged(type, internalPDCServerID, table == pmu ? pmuInArray : null, ((TextBox)sender).Text);
            });
        }

        /// <summary>
        /// Only a changed value is saved, and a save reloads the page, so the row is read first.
        /// </summary>
        private void UpdateChannel(DataGridViewRow row)
        {
            string[] values = { DetailPage.Text(row, 0), DetailPage.Text(row, 2), DetailPage.Text(row, 3) };
            int mcid = row.Index;
            _presenter.UpdateAfterTextChanged(DDTypeOfInfo.MC_CHANNELNAME, internalPDCServerID, pmuInArray, values[0], mcid);
            _presenter.UpdateAfterTextChanged(DDTypeOfInfo.MC_VSB, internalPDCServerID, pmuInArray, values[1], mcid);
            _presenter.UpdateAfterTextChanged(DDTypeOfInfo.MC_VSA, internalPDCServerID, pmuInArray, values[2], mcid);
        }

        private void DropMeasurements(List<long> ids, System.Drawing.Point point)
        {
            if (pmuInArray == null)
            {
                return;
            }
            DataGridViewRow row = DetailPage.RowAt(channels, point);
            foreach (long id in ids)
            {
                int mcid = row != null ? row.Index : _presenter.CreateNewMC(internalPDCServerID, pmuInArray);
                if (mcid >= 0)
                {
                    _presenter.UpdateAfterTextChanged(DDTypeOfInfo.MC_NEW, id, internalPDCServerID, pmuInArray, mcid);
                }
            }
        }

        /// <summary>
        /// The presenter's key for a node of the C37.118 branch, taken from the node's tags: the
        /// branch itself (followed by suffix), "NAMEPLATE&lt;internal id&gt;_" for a PDC server and
        /// "PMUServer&lt;internal id&gt;_&lt;PMU position&gt;_" for a PMU server. The presenter
        /// drops the last character of the two latter keys.
        /// </summary>
        private static string Key(string selection, string suffix)
        {
            string last = TreeNodeHelper.ExtractLastTag(selection, false);
            string before = TreeNodeHelper.ExtractLastTag(selection, true);
            if (last == null)
            {
                return DD_LEVEL.SIGUARD_ENGINEE_TRANSPORT_DD + suffix;
            }
            if (before == null)
            {
                return DD_LEVEL.NAMEPLATE + last + "_";
            }
            return DD_LEVEL.PMUServer + before + "_" + last + "_";
        }

        #region Tree events

        /// <summary>
        /// The tree's sender is the page type; the C37.118 branch is PDCServer.
        /// </summary>
        [EventSubscription("DataDistributionTreeNodeSelected")]
        public void OnTreeNodeSelected(object sender, EventArgs<string> e)
        {
            if (TreeTypes.PDCServer.Equals(sender))
            {
                ResetEggPtr();
                _presenter.UpdateAfterTVSelect(Key(e.Data, ""));
            }
        }

        /// <summary>
        /// New on the branch adds a PDC server (the key ends with NAMEPLATE), on a PDC or PMU
        /// server a PMU server; the ICCP and OPC branches go by the tree's own key.
        /// </summary>
        [EventSubscription("DataDistributionTreeNodeNew")]
        public void OnTreeNodeNew(object sender, EventArgs<string> e)
        {
            if (TreeTypes.PDCServer.Equals(sender))
            {
                _presenter.New(Key(e.Data, " " + DD_LEVEL.NAMEPLATE));
            }
            else
            {
                _presenter.New2(e.Data);
            }
        }

        [EventSubscription("DataDistributionTreeNodeDuplicate")]
        public void OnTreeNodeDuplicate(object sender, EventArgs<string> e)
        {
            if (TreeTypes.PDCServer.Equals(sender))
            {
                _presenter.Duplicate(Key(e.Data, ""));
            }
            else
            {
                _presenter.Duplicate2(e.Data);
            }
        }

        [EventSubscription("DataDistributionTreeNodeDelete")]
        public void OnTreeNodeDelete(object sender, EventArgs<string> e)
        {
            if (TreeTypes.PDCServer.Equals(sender))
            {
                _presenter.Delete(Key(e.Data, ""));
            }
            else
            {
                _presenter.Delete2(e.Data);
            }
        }

        #endregion

        #region IDataDistributionDetail Members

        public void EggPtr()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ResetEggPtr()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Hides every part; root shows the name of all PDC servers.
        /// </summary>
        public void ShowInit(bool root)
        {
            all.Visible = root;
            pdc.Visible = false;
            pmu.Visible = false;
            channels.Visible = false;
            internalPDCServerID = null;
            pmuInArray = null;
        }

        public void ShowName4ALL(string name)
        {
            name4All.Text = name;
        }

        public void ShowInitPDC()
        {
            pdc.Visible = true;
        }

        public void ShowPDC(string localip, string localport, string remoteport, string internalname, string pdcservername,
            string serverid, string remoteipaddress, string comtype, string reprate, string internalPDCServerID)
        {
            fields[DDTypeOfInfo.LOCALADDR].Text = localip;
            fields[DDTypeOfInfo.LOCALPORT].Text = localport;
            fields[DDTypeOfInfo.REMOTEPORT].Text = remoteport;
            fields[DDTypeOfInfo.PDC_IP].Text = internalname;
            fields[DDTypeOfInfo.PSN].Text = pdcservername;
            fields[DDTypeOfInfo.DDID].Text = serverid;
            fields[DDTypeOfInfo.REMOTEADDR].Text = remoteipaddress;
            fields[DDTypeOfInfo.PDC_COMMTYPE].Text = comtype;
            fields[DDTypeOfInfo.REP_RATE].Text = reprate;
            this.internalPDCServerID = internalPDCServerID;
        }

        public void ShowInitPMU()
        {
            pdc.Visible = true;
            pmu.Visible = true;
            channels.Visible = true;
            channels.Rows.Clear();
        }

        public void ShowPMU(string stationname, uint ID, int no, uint fnom)
        {
            fields[DDTypeOfInfo.PMU_SN].Text = stationname;
            fields[DDTypeOfInfo.PMU_ID].Text = ID.ToString(m_Ci);
            fields[DDTypeOfInfo.PMU_FN].Text = fnom.ToString(m_Ci);
            pmuInArray = no.ToString(m_Ci);
        }

        /// <summary>
        /// Rows come in channel order, so a row's index is its channel's position.
        /// </summary>
        public void ShowInformation4ThisMeasurementUsingNames(string cname, string type, string substmagn, string substangle,
            string MeasurementName, int counter, uint MeasurementId)
        {
            channels.Rows.Add(cname, type, substmagn, substangle, MeasurementName);
        }

        #endregion

        [CreateNew]
        public DataDistributionDetailPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
