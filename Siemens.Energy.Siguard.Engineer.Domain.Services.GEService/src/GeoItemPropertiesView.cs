/*
 * Shows one geo item's properties in a tabbed user control: name, displayed name and description
 * fields, a grid of coordinates, camera buttons and a grid of linked measurements. The presenter
 * is injected through the Presenter setter, which also hands it this view; OnLoad then calls
 * OnViewReady, and the presenter pushes data back through SetProperties. While SetProperties fills
 * the controls, bSetProperties is raised so the guarded handlers do not send values back to the
 * presenter. User edits reach the presenter when a text field loses focus. Coordinate add and
 * change actions are sent out as global broker events carrying the item id and row index, and
 * drops are routed to the presenter by payload type.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Xml;
using System.Xml.Linq;

using System.Globalization;

using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

using EventArgs = System.EventArgs;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    [SmartPart]
    #pragma warning disable 1591
    public partial class GeoItemPropertiesView : UserControl, IGeoItemPropertiesView, ISmartPartInfoProvider
    {
        /// <summary>
        /// Creates whatever info type the caller asks for through its parameterless constructor and
        /// sets only its title; a type that does not implement ISmartPartInfo makes the cast throw.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            ISmartPartInfo info = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
            info.Title = "Element properties";
            return info;
        }

        /// <summary>
        /// Row index of the coordinate last acted on, or -1 after Add with nothing selected;
        /// SetProperties uses it to reselect a row after refilling the grid.
        /// </summary>
        private int _index;
        /// <summary>
        /// True only while SetProperties writes into the controls; handlers that check it skip
        /// their presenter calls during that time.
        /// </summary>
        private bool bSetProperties = false;

        private GeoItemPropertiesViewPresenter _presenter = null;

        /// <summary>
        /// Invariant culture keeps parsing and formatting of ids, indexes and coordinates
        /// independent of the user's locale, so "7.5" is always read as seven and a half.
        /// </summary>
        private static CultureInfo m_CI = CultureInfo.InvariantCulture;

        public GeoItemPropertiesView()
        {
            this.InitializeComponent();

            // The designer creates these toolstrip items but does not place them on the strip;
            // they are added here in this order, and dropping these lines leaves the strip empty.
            CoordinatesToolStrip.Items.Add(TypeLabel);
            CoordinatesToolStrip.Items.Add(toolStripSeparator1);
            CoordinatesToolStrip.Items.Add(ToolStripAddCoordinate);
            CoordinatesToolStrip.Items.Add(ChangeCoordinate);
            CoordinatesToolStrip.Items.Add(FlyToCoordinate);
            CoordinatesToolStrip.Items.Add(toolStripRemoveCoordinate);
            CoordinatesToolStrip.Items.Add(toolStripSeparator2);

            // The TextChanged handlers are empty; the presenter is told about edits in the Leave
            // handlers below, once per focus loss rather than once per keystroke.
            this._displayName.TextChanged += new System.EventHandler(this.onDisplayedNameChange);
            this._internalName.TextChanged += new System.EventHandler(this.onInternalNameChange);
            this._description.TextChanged += new System.EventHandler(this.onDescriptionChange);

            this._displayName.Leave += new System.EventHandler(this.onDisplayedNameLeave);
            this._internalName.Leave += new System.EventHandler(this.onInternalNameLeave);
            this._description.Leave += new System.EventHandler(this.onDescriptionLeave);

            _ElementMeasurementGridView.AllowUserToAddRows = false;
            _ElementMeasurementGridView.AllowUserToOrderColumns = false;
            _ElementMeasurementGridView.AllowUserToResizeRows = false;
            // Full-row selection means a deleted row carries its hidden id cell, which the
            // deleted-row handler reads.
            _ElementMeasurementGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _ElementMeasurementGridView.UserDeletedRow += new DataGridViewRowEventHandler(_ElementMeasurementGridView_UserDeletedRow);
            Common.Helper.MonoGridDelete.PassOnUserDeletedRow(_ElementMeasurementGridView, _ElementMeasurementGridView_UserDeletedRow);
            _ElementMeasurementGridView.AllowDrop = true;

            _ElementCoordinatesGridView.AllowUserToAddRows = false;
            _ElementCoordinatesGridView.AllowUserToOrderColumns = false;
            _ElementCoordinatesGridView.AllowUserToResizeRows = false;
            _ElementCoordinatesGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _ElementCoordinatesGridView.UserDeletedRow += new DataGridViewRowEventHandler(onCoordinateRowDelete);
            _ElementCoordinatesGridView.CellDoubleClick += new DataGridViewCellEventHandler(_ElementCoordinatesGridView_CellDoubleClick);
            _ElementCoordinatesGridView.AllowDrop = true;

            // The control and both grids share the same three drag handlers; the sender tells them
            // apart.
            this.AllowDrop = true;

            this.DragEnter += new DragEventHandler(onDragEnter);
            this.DragOver += new DragEventHandler(onDragOver);
            this.DragDrop += new DragEventHandler(onDragDrop);

            _ElementCoordinatesGridView.DragEnter += new DragEventHandler(onDragEnter);
            _ElementCoordinatesGridView.DragOver += new DragEventHandler(onDragOver);
            _ElementCoordinatesGridView.DragDrop += new DragEventHandler(onDragDrop);

            _ElementMeasurementGridView.DragEnter += new DragEventHandler(onDragEnter);
            _ElementMeasurementGridView.DragOver += new DragEventHandler(onDragOver);
            _ElementMeasurementGridView.DragDrop += new DragEventHandler(onDragDrop);
        }

        /// <summary>
        /// The id sits in the last column, the hidden MeasurementId column (index 2 with three
        /// columns). A row whose id cell is null is skipped. Ids are stored as long but parsed as
        /// int here, so an id above int.MaxValue makes int.Parse throw OverflowException.
        /// </summary>
        private void _ElementMeasurementGridView_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (e.Row.Cells[_ElementMeasurementGridView.ColumnCount - 1].Value != null)
            {
                int i = int.Parse(e.Row.Cells[_ElementMeasurementGridView.ColumnCount - 1].Value.ToString(), m_CI);
                _presenter.DeleteMeasurement(i);
            }
        }

        /// <summary>
        /// A double click on any cell reuses the fly-to logic, which acts on the selected row
        /// rather than on e.
        /// </summary>
        private void _ElementCoordinatesGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.FlyToCoordinate_Click(sender, e);
        }


        /// <summary>
        /// The presenter must already be set through the Presenter setter, or this call throws. It
        /// runs before base.OnLoad, so the presenter is notified before any Load subscribers run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();

            base.OnLoad(e);
        }


        /// <summary>
        /// These three methods only switch the visible tab; ShowChannels selects the Measurements
        /// tab.
        /// </summary>
        public void ShowChannels()
        {
            PropertiesTab.SelectedTab = MeasurementProps;
        }

        public void ShowCoordinates()
        {
            PropertiesTab.SelectedTab = GeoCoordinates;
        }

        public void ShowProperties()
        {
            PropertiesTab.SelectedTab = GeoGeneralProps;
        }

        /// <summary>
        /// A null argument disables the whole control and leaves the previous values in the fields.
        /// Otherwise each GPS string is split on commas into longitude, latitude and height. For
        /// example, "10.5,47.2,300" fills one row, an entry with fewer than three parts is skipped,
        /// and parts after the third are ignored.
        /// </summary>
        public void SetProperties(IxGeoItemProperties properties)
        {
            if (properties == null)
            {
                this.Enabled = false;
                return;
            }

            this.Enabled = true;

            // No try/finally wraps this block, so if a presenter call inside it throws, the flag
            // stays true and the guarded handlers keep skipping the presenter.
            bSetProperties = true;
            {
                _internalName.Text = properties.Name;
                _description.Text = properties.Description;
                _displayName.Text = properties.DisplayedName;
                ElementLabel.Text = _internalName.Text;
                TypeLabel.Text = properties.TypeName;

                // With user deletion off, the Delete key cannot remove coordinate rows; removal
                // goes through the toolstrip button and DeleteCoordinate.
                _ElementCoordinatesGridView.AllowUserToDeleteRows = false;
                _ElementCoordinatesGridView.Rows.Clear();
                foreach (string gps in properties.GPS)
                {
                    string[] parts = gps.Split(new char[] { ',' });
                    if (parts.Length > 2)
                    {
                        _ElementCoordinatesGridView.Rows.Add(parts[0], parts[1], parts[2]);
                    }
                }
                // The first row is deselected, then the row at _index is selected, clamped to the
                // last row. For example, _index 5 with 3 rows selects row 2, and an _index of -1
                // leaves the selection alone.
                if (_index >= 0 && _ElementCoordinatesGridView.Rows.Count > 0)
                {
                    _ElementCoordinatesGridView.Rows[0].Selected = false;
                    _ElementCoordinatesGridView.Rows[Math.Min(_index, _ElementCoordinatesGridView.Rows.Count - 1)].Selected = true;
                }

                _ElementMeasurementGridView.Rows.Clear();
                foreach (long id in properties.ChannelIds)
                {
                    // Each channel id becomes a row of name, type and the raw id in the hidden
                    // column; the presenter is asked twice per id.
                    _ElementMeasurementGridView.Rows.Add(_presenter.ChannelName(id), _presenter.ChannelType(id), id);
                }
            }
            bSetProperties = false;
        }

        /// <summary>
        /// Clear empties only the text fields and grids; ElementLabel, TypeLabel and Enabled keep
        /// their values. The TextChanged handlers are empty, so nothing reaches the presenter.
        /// </summary>
        public void Clear()
        {
            _internalName.Text = "";
            _description.Text = "";
            _displayName.Text = "";

            _ElementCoordinatesGridView.Rows.Clear();

            _ElementMeasurementGridView.Rows.Clear();
        }


        /// <summary>
        /// Records the index of the row about to be deleted in _index, which SetProperties later
        /// uses for reselection.
        /// </summary>
        private void onUserDeleteChannelRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            this._index = e.Row.Index;
        }

        /// <summary>
        /// Deletes by the index of the first selected row, not the row the event reports; the break
        /// limits it to one deletion.
        /// </summary>
        private void onCoordinateRowDelete(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow row in _ElementCoordinatesGridView.SelectedRows)
            {
                _presenter.DeleteCoordinate(row.Index);
                break;
            }
        }

        private void onDisplayedNameChange(object sender, System.EventArgs e)
        {
        }
        private void onDisplayedNameLeave(object sender, System.EventArgs e)
        {
            if (bSetProperties == false)
            {
                _presenter.DisplayedNameChanged(_displayName.Text, true);
            }
        }

        private void onInternalNameChange(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// The header label follows the internal name. The presenter receives the name even when it
        /// is empty, and an empty name is then marked with a red background until a non-empty value
        /// is entered.
        /// </summary>
        private void onInternalNameLeave(object sender, System.EventArgs e)
        {
            if (bSetProperties == false)
            {
                ElementLabel.Text = _internalName.Text;
                _presenter.NameChanged(_internalName.Text, true);
                if (_internalName.Text.Length == 0)
                {
                    _internalName.BackColor = Color.Red;
                }
                else
                {
                    _internalName.BackColor = Color.White;
                }
            }
        }

        private void onDescriptionChange(object sender, System.EventArgs e)
        {
        }
        private void onDescriptionLeave(object sender, System.EventArgs e)
        {
            if (bSetProperties == false)
            {
               _presenter.DescriptionChanged(_description.Text, true);
            }
        }

        private void onTypeChanged(object sender, System.EventArgs e)
        {
            if (bSetProperties == false)
            {
            }
        }

        private void onTypeLeave(object sender, System.EventArgs e)
        {
            if (bSetProperties == false)
            {
            }
        }

        /// <summary>
        /// Only the camera set and clear buttons check bSetProperties; the height handlers below
        /// call the presenter without that guard.
        /// </summary>
        private void SetCameraPosBtn_Click(object sender, System.EventArgs e)
        {
            if (bSetProperties == false)
            {
                _presenter.SetCameraPosition();
            }
        }

        private void ClearCameraPosBtn_Click(object sender, System.EventArgs e)
        {
            if (bSetProperties == false)
            {
                _presenter.ClearCameraPosition();
            }
        }

        /// <summary>
        /// This button and the three below are hidden in the designer, so these handlers run only
        /// if the buttons are made visible.
        /// </summary>
        private void SetMaxLod_Click(object sender, System.EventArgs e)
        {
            _presenter.SetMaxLod();
        }

        private void button6_Click(object sender, System.EventArgs e)
        {
            _presenter.ClearMaxLod();
        }

        private void SetMinLod_Click(object sender, System.EventArgs e)
        {
            _presenter.SetMinLod();
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            _presenter.ClearMinLod();
        }

        /// <summary>
        /// On the control itself the effect is set to Copy at once. The per-grid format checks set
        /// Copy too, but the last line sets Copy in every case, so any payload over either grid
        /// shows the Copy cursor.
        /// </summary>
        private void onDragEnter(object sender, DragEventArgs e)
        {
            if (sender == this)
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            if (sender == _ElementCoordinatesGridView)
            {
                if (e.Data.GetDataPresent(typeof(XmlElement)))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            else if (sender == _ElementMeasurementGridView)
            {
                if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }

            // We'll allow any of them for now...
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Same rules as onDragEnter, applied on every mouse move during the drag.
        /// </summary>
        private void onDragOver(object sender, DragEventArgs e)
        {
            if (sender == this)
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            if (sender == _ElementCoordinatesGridView)
            {
                if (e.Data.GetDataPresent(typeof(XmlElement)))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            else if (sender == _ElementMeasurementGridView)
            {
                if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }

            // We'll allow any of them for now...
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// The payload type, not the drop target, picks the action, in this priority: list view
        /// items send each item's Tag to ChannelDragged, an XmlElement goes to KmlDragged, and type
        /// properties send their name to TypeChanged. Any other payload is ignored, and a KML
        /// element dropped on the measurement grid still reaches KmlDragged.
        /// </summary>
        private void onDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
            {
                ListView.SelectedListViewItemCollection items = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection));

                foreach (ListViewItem item in items)
                {
                    _presenter.ChannelDragged(item.Tag);
                }
            }
            else if (e.Data.GetDataPresent(typeof(XmlElement)))
            {
                XmlElement el = (XmlElement)e.Data.GetData(typeof(XmlElement));
                _presenter.KmlDragged(el);
            }
            else if (e.Data.GetDataPresent(typeof(IxGeoItemTypeProperties)))
            {
                IxGeoItemTypeProperties prop = (IxGeoItemTypeProperties)e.Data.GetData(typeof(IxGeoItemTypeProperties));
                _presenter.TypeChanged(prop.Name);
            }

            // We'll allow any of them for now...
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Acts on the first selected row only, and does nothing when no row is selected. The event
        /// payload is the geo item id, a space and the row index, e.g. id "12" with row 3 gives "12
        /// 3". The cursor then moves 200 pixels right and 200 up, since screen Y grows downward.
        /// </summary>
        private void ChangeCoordinate_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow row in _ElementCoordinatesGridView.SelectedRows)
            {
                _index = row.Index;

                string id = _presenter.GetGeoItemIdOfCurrentProperty();
                DefiningThePoint(this, new EventArgs<string>(id + " " + _index.ToString(m_CI)));

                System.Drawing.Point location = Cursor.Position;
                Cursor.Position = new Point(location.X + 200, Cursor.Position.Y - 200);
                break;
            }
        }

        /// <summary>
        /// Window "set of camera position" click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FlyToCoordinate_Click(object sender, System.EventArgs e)
        {
            // Cell values are parsed with NumberStyles.Any in the invariant culture; if any of the
            // three fails, the loop exits and the camera does not move.
            foreach (DataGridViewRow row in _ElementCoordinatesGridView.SelectedRows)
            {
                _index = row.Index;

                //Get id of geoItem which one can move camera to.
                string sId = _presenter.GetGeoItemIdOfCurrentProperty();

                //Store new camera data
                double dLatitude = 0;
                double dLongitude = 0;
                double dAltitude = 0;
                //Cell[0] has Longitude value ; Cell[1] has Latitude value ; Cell[2] has Height value.
                bool bSuccess = double.TryParse(row.Cells[0].Value.ToString(), System.Globalization.NumberStyles.Any, m_CI, out dLongitude);
                bSuccess = bSuccess && double.TryParse(row.Cells[1].Value.ToString(), System.Globalization.NumberStyles.Any, m_CI, out dLatitude);
                bSuccess = bSuccess && double.TryParse(row.Cells[2].Value.ToString(), System.Globalization.NumberStyles.Any, m_CI, out dAltitude);

                if (bSuccess == false)
                    break;

                // Only the position comes from the row; heading, tilt and range are copied from
                // the widget's current camera, so the view direction and distance stay the same.
                GeoCameraData oDataSet = new GeoCameraData();
                oDataSet._altitude = dAltitude;
                oDataSet._altitudeMode = "AbsoluteAltitudeGE";
                oDataSet._latitude = dLatitude;
                oDataSet._longitude = dLongitude;
                oDataSet._heading = _presenter.GeService.GeWidget.GetCamera().Head;
                oDataSet._tilt = _presenter.GeService.GeWidget.GetCamera().Tilt;
                oDataSet._range = _presenter.GeService.GeWidget.GetCamera().Range;

                //Set geoitem to camera location for new camera data.
                _presenter.GeService.GeWidget.SetCamera(oDataSet);
                break;
            }
        }

        private void toolStripRemoveCoordinate_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridViewRow row in _ElementCoordinatesGridView.SelectedRows)
            {
                _presenter.DeleteCoordinate(row.Index);
                break;
            }
        }

        /// <summary>
        /// Published globally through the CAB event broker under this topic; the change handler
        /// sends an EventArgs&lt;string&gt; payload of "id index".
        /// </summary>
        [EventPublication("DefiningThePoint", PublicationScope.Global)]
        public event EventHandler<EventArgs> DefiningThePoint;

        [EventPublication("DefiningAndCreatingThePoint", PublicationScope.Global)]
        public event EventHandler<EventArgs> DefiningAndCreatingThePoint;

        /// <summary>
        /// With no selected row, _index stays -1 and the event still fires, e.g. "12 -1". This also
        /// makes the next SetProperties skip reselection.
        /// </summary>
        private void ToolStripAddCoordinate_Click(object sender, System.EventArgs e)
        {
            this._index = -1;
            foreach (DataGridViewRow row in _ElementCoordinatesGridView.SelectedRows)
            {
                this._index = row.Index;
                break;
            }

            {
                string id = _presenter.GetGeoItemIdOfCurrentProperty();
                DefiningAndCreatingThePoint(this, new EventArgs<string>(id + " " + _index.ToString(m_CI)));

                System.Drawing.Point location = Cursor.Position;
                Cursor.Position = new Point(location.X + 200, Cursor.Position.Y - 200);
            }
        }



        /// <summary>
        /// ObjectBuilder creates a new presenter for this attribute and assigns it here; the setter
        /// links the presenter back to this view, and Dispose disposes it with the control.
        /// </summary>
        [CreateNew]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public GeoItemPropertiesViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
