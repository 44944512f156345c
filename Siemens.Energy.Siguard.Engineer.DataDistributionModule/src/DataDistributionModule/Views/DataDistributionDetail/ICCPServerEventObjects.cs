/*
 * Lists the event objects of the selected ICCP server in one grid that mixes object rows and event
 * rows, both tagged with the object's unique id. Edits and the Delete key go through Update, which
 * tells the two kinds apart by an empty element-type cell, calls the matching presenter method and
 * saves. A drop sends the dragged string, the current tree selection and the id of the row under
 * the pointer to the presenter. After a tree selection the presenter refills the grid through
 * ShowInit, the two ShowICCPServerEventObject overloads and Sort.
 */
using System;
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
    /// The second ICCP page: the event objects of an ICCP server, each followed by its events.
    /// Events dragged from the ICCP tree of events (ICCPTreeView_4_Events) and dropped on
    /// an object join it; dropped elsewhere they make a new object. Delete removes the row's
    /// object or event.
    /// </summary>
    [SmartPart]
    public class ICCPServerEventObjects : UserControl, IICCPServerEventObjects
    {
        /// <summary>
        /// Ids are turned into text with the invariant culture, so the presenter receives plain
        /// digits whatever the user's culture is.
        /// </summary>
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;
        private ICCPServerEventObjectsPresenter _presenter;
        /// <summary>
        /// This holds the data of the last tree node selected for this page, which is passed with
        /// every update. It is null until a selection arrives.
        /// </summary>
        private string current_selection;
        private readonly Label tooltip = new Label();
        private readonly DataGridView objects;

        public ICCPServerEventObjects()
        {
            objects = DetailPage.Grid(delegate(DataGridViewRow row) { Update(row, false); });
            DetailPage.Column(objects, "Object name", false, false);
            DetailPage.Column(objects, "Data type", false, true);
            DetailPage.Column(objects, "Global", true, false);
            DetailPage.Column(objects, "Element type", false, true);
            DetailPage.Column(objects, "Incidence", false, true);
            DetailPage.Column(objects, "Element", false, true);
            DetailPage.Column(objects, "Invert", true, false);
            objects.AllowDrop = true;
            objects.DragEnter += delegate(object sender, DragEventArgs e)
            {
                // Only string data is accepted. Any other payload shows no drop effect, so
                // DragDrop is not raised for it.
                e.Effect = e.Data.GetDataPresent(typeof(string)) ? DragDropEffects.Copy : DragDropEffects.None;
            };
            objects.DragDrop += delegate(object sender, DragEventArgs e)
            {
                // e.X and e.Y are screen coordinates, so they are converted to the grid's client
                // coordinates before the row is looked up.
                DataGridViewRow row = DetailPage.RowAt(objects, objects.PointToClient(new System.Drawing.Point(e.X, e.Y)));
                // A drop on a row tagged 7 passes "7". A drop below the last row passes null,
                // which leaves the presenter without a target object.
                _presenter.UpdateICCPServerEventObject_4_2ndPage_after_DROP((string)e.Data.GetData(typeof(string)), current_selection,
                    row == null ? null : ((int)row.Tag).ToString(m_Ci));
            };
            objects.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                // Delete acts only on the current row and takes the same path as an edit, with
                // delete set to true.
                if (e.KeyCode == Keys.Delete && objects.CurrentRow != null)
                {
                    Update(objects.CurrentRow, true);
                }
            };
            tooltip.Text = "Drag events from the tree on the right and drop them here.";
            tooltip.Dock = DockStyle.Top;
            Controls.Add(objects);
            Controls.Add(tooltip);
        }

        /// <summary>
        /// An object row has no element type. Both kinds of row carry the object's position.
        /// </summary>
        private void Update(DataGridViewRow row, bool delete)
        {
            // Both kinds of row carry the object's id, so for an event row this is the id of the
            // object it belongs to.
            string father = ((int)row.Tag).ToString(m_Ci);
            // Object rows are added with three values, which leaves columns 3 to 6 empty, while
            // event rows always fill column 3 with the element type.
            if (row.Cells[3].Value == null)
            {
                _presenter.UpdateICCPServerEventObject_4_2ndPage(father, DetailPage.Text(row, 0), DetailPage.Checked(row, 2), current_selection, delete);
            }
            else
            {
                // The element type and incidence are parsed back from the enum names that
                // ShowICCPServerEventObject wrote. Enum.Parse throws if a cell holds text that is
                // not a name of the enum.
                _presenter.UpdateSIGUARDEvent_4_2ndPage(father, DetailPage.Checked(row, 6), current_selection,
                    (PDP_CONFIG.tIncidenceKey)Enum.Parse(typeof(PDP_CONFIG.tIncidenceKey), DetailPage.Text(row, 4)),
                    (PDP_CONFIG.tElementType)Enum.Parse(typeof(PDP_CONFIG.tElementType), DetailPage.Text(row, 3)),
                    DetailPage.Text(row, 5), delete);
            }
            // Every single edit or delete is saved at once.
            _presenter.SaveChanges();
        }

        [EventSubscription("DataDistributionTreeNodeSelected")]
        public void OnTreeNodeSelected(object sender, EventArgs<string> e)
        {
            if (TreeTypes.ICCPServerEventObjects.Equals(sender))
            {
                // The selection is stored before the refill, so rows shown afterwards are updated
                // against this node.
                current_selection = e.Data;
                ResetEggPtr();
                _presenter.UpdateAfterTVSelect(e.Data);
            }
        }

        #region IICCPServerEventObjects Members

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

        public void ShowICCPServerEventObject(string objectName, PDP_CONFIG.tICCPDataType iccpDataType, bool @global, int uniqueID4Object)
        {
            // The object row's Invert cell is made read-only, since only event rows use column 6.
            DataGridViewRow row = objects.Rows[objects.Rows.Add(objectName, iccpDataType.ToString(), @global)];
            row.Tag = uniqueID4Object;
            row.Cells[6].ReadOnly = true;
        }

        public void ShowICCPServerEventObject(bool invert, PDP_CONFIG.tElementType etype, PDP_CONFIG.tIncidenceKey ekey, long refID, string father, string name, int uniqueID4Object)
        {
            // The event row leaves the first three columns empty. refID and father are not shown
            // in the grid.
            DataGridViewRow row = objects.Rows[objects.Rows.Add(null, null, null, etype.ToString(), ekey.ToString(), name, invert)];
            row.Tag = uniqueID4Object;
            // The name and Global cells are locked on an event row, because Update reads them only
            // for object rows.
            row.Cells[0].ReadOnly = true;
            row.Cells[2].ReadOnly = true;
        }

        /// <summary>
        /// Orders the rows by object; the object's row (no element type) comes first, then its
        /// events by element type, incidence and element.
        /// </summary>
        public void Sort()
        {
            // Comparer.Create wraps CompareRows, so the grid sorts whole rows instead of a single
            // column.
            objects.Sort(Comparer<DataGridViewRow>.Create(CompareRows));
        }

        private static int CompareRows(DataGridViewRow a, DataGridViewRow b)
        {
            // A row tagged 4 sorts before any row tagged 5. Among rows tagged 4, columns 3, 4 and
            // 5 are compared in turn until one differs. The comparison is ordinal, so "Alarm"
            // sorts before "alarm".
            int c = ((int)a.Tag).CompareTo((int)b.Tag);
            for (int column = 3; c == 0 && column <= 5; column++)
            {
                c = string.CompareOrdinal(DetailPage.Text(a, column), DetailPage.Text(b, column));
            }
            return c;
        }

        #endregion

        [CreateNew]
        public ICCPServerEventObjectsPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
