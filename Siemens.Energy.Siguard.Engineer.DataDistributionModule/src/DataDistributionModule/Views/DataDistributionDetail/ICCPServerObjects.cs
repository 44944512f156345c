using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    /// <summary>
    /// The first ICCP page: the objects an ICCP server sends for measurements, each measurement
    /// headed by its name. Measurements dropped here become objects of the kinds ticked in the
    /// drag-and-drop options; Delete removes everything of the measurement.
    /// </summary>
    [SmartPart]
    public class ICCPServerObjects : UserControl, IICCPServerObjects
    {
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
        private ICCPServerObjectsPresenter _presenter;
        private string current_selection;
        private ICCP_1stPage_FLAGS options;
        private readonly Label tooltip = new Label();
        private readonly DataGridView objects;

        public ICCPServerObjects()
        {
            objects = DetailPage.Grid(UpdateObject);
            DetailPage.Column(objects, "Object name", false, false);
            DetailPage.Column(objects, "Measurement", false, true);
            DetailPage.Column(objects, "Type", false, true);
            DetailPage.Column(objects, "Slope", false, false);
            DetailPage.Column(objects, "Offset", false, false);
            DetailPage.Column(objects, "Invert", true, false);
            DetailPage.Column(objects, "Global", true, false);
            DetailPage.AcceptMeasurements(objects, DropMeasurements);
            objects.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Delete && objects.CurrentRow != null)
                {
                    _presenter.DeleteICCPServerObject(TreeNodeHelper.ExtractLastTag(current_selection, false), DetailPage.Text(objects.CurrentRow, 1), ICCP_1stPage_FLAGS.Measurement, false);
                }
            };
            tooltip.Text = "Drag measurements from the list on the right and drop them here.";
            tooltip.Dock = DockStyle.Top;
            Controls.Add(objects);
            Controls.Add(tooltip);
        }

        /// <summary>
        /// A headline row has no flags and is not edited. A row whose type names a data object kind
        /// (Analog, Digital, Magnitude, Angle) is saved under that kind.
        /// </summary>
        private void UpdateObject(DataGridViewRow row)
        {
            float slope, offset;
            ICCP_1stPage_FLAGS kind;
            if (!(row.Tag is ICCP_1stPage_FLAGS) || !float.TryParse(DetailPage.Text(row, 3), out slope) || !float.TryParse(DetailPage.Text(row, 4), out offset))
            {
                return;
            }
            _presenter.UpdateICCPServerObject(long.Parse(DetailPage.Text(row, 1), m_Ci), DetailPage.Text(row, 0), offset, slope,
                DetailPage.Checked(row, 5), DetailPage.Checked(row, 6), Enum.TryParse(DetailPage.Text(row, 2), out kind) ? kind : (ICCP_1stPage_FLAGS)row.Tag, current_selection);
        }

        /// <summary>
        /// A digital or analog measurement gets an object of its kind, a phasor the magnitude and
        /// angle objects ticked in the options; the limit and out-of-service options add their
        /// events. The objects are saved once for the whole drop.
        /// </summary>
        private void DropMeasurements(List<long> ids, System.Drawing.Point point)
        {
            foreach (long id in ids)
            {
                ICCP_1stPage_FLAGS flags = options;
                switch (DataDistributionDetailPresenter.GetChannelGroup(id, _presenter.ProjectService.DataDistributionData))
                {
                    case Measurement.MTypes.Digital:
                        flags |= ICCP_1stPage_FLAGS.Digital;
                        break;
                    case Measurement.MTypes.Analog:
                        flags |= ICCP_1stPage_FLAGS.Analog;
                        break;
                }
                _presenter.UpdateICCPServerObject(flags, id, current_selection, false);
            }
            _presenter.SaveChanges();
        }

        [EventSubscription("DataDistributionTreeNodeSelected")]
        public void OnTreeNodeSelected(object sender, EventArgs<string> e)
        {
            if (TreeTypes.ICCPServerObjects.Equals(sender))
            {
                current_selection = e.Data;
                ResetEggPtr();
                _presenter.UpdateAfterTVSelect(e.Data);
            }
        }

        /// <summary>
        /// The options arrive as the text of the flags.
        /// </summary>
        [EventSubscription("DataDistributionDragDropOptions")]
        public void OnDragDropOptions(object sender, EventArgs<string> e)
        {
            options = (ICCP_1stPage_FLAGS)Enum.Parse(typeof(ICCP_1stPage_FLAGS), e.Data);
        }

        #region IICCPServerObjects Members

        public void EggPtr()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ResetEggPtr()
        {
            Cursor = Cursors.Default;
        }

        public void ShowInit()
        {
            objects.Rows.Clear();
        }

        public void ShowTooltip(bool yn)
        {
            tooltip.Visible = yn;
        }

        public void ShowICCPServerObject(string name, string refID, string refType, ICCP_1stPage_FLAGS flags, float slope, float offset, bool invert, bool @global)
        {
            DataGridViewRow row = objects.Rows[objects.Rows.Add(name, refID, refType, slope.ToString(), offset.ToString(), invert, @global)];
            row.Tag = flags;
        }

        public void ShowFather_aka_Headline_1stPage(string refID, ICCP_1stPage_FLAGS flags)
        {
            DataGridViewRow row = objects.Rows[objects.Rows.Add(_presenter.ProjectService.DataDistributionData.GetNameOfMeasurement(long.Parse(refID, m_Ci)), refID)];
            row.ReadOnly = true;
            row.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
        }

        /// <summary>
        /// Orders the rows by measurement; the headline of a measurement comes first.
        /// </summary>
        public void Sort()
        {
            objects.Sort(Comparer<DataGridViewRow>.Create(delegate(DataGridViewRow a, DataGridViewRow b)
            {
                int c = long.Parse(DetailPage.Text(a, 1), m_Ci).CompareTo(long.Parse(DetailPage.Text(b, 1), m_Ci));
                c = c != 0 ? c : (a.Tag != null).CompareTo(b.Tag != null);
                return c != 0 ? c : string.CompareOrdinal(DetailPage.Text(a, 0), DetailPage.Text(b, 0));
            }));
        }

        #endregion

        [CreateNew]
        public ICCPServerObjectsPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
