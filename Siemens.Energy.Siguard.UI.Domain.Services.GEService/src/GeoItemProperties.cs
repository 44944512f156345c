/*
 * Holds the editable description of one geo item: identity and display strings, display flags, an
 * ordered coordinate list, style references, measurement and PMU ids, level of detail, camera
 * data, id-keyed item and subview tables, geometry properties and an image list. Coordinates are
 * stored as strings, normally made by IxGpsData.ToKmlString on the way in. GPSdata parses them
 * back into GPSData objects on the way out, so matching and removal compare text. The add methods
 * cap the list at MaxCoordinates: once it is full they replace a point instead of growing the
 * list. Collection setters copy into the existing containers, while most collection getters hand
 * out the live containers.
 */
using System;
using System.Collections.Generic;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Collections;
using Siemens.Energy.Siguard.UI.Infrastructure.Library;
using System.Windows.Forms;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoItemProperties : IxGeoItemProperties, ICloneable
    {
        [CLSCompliant(false)]
        protected bool _selectable = false;
        [CLSCompliant(false)]
        protected bool _decoration = false;
        [CLSCompliant(false)]
        protected bool _hiddenonstart = false;
        [CLSCompliant(false)]
        protected int _maxCoordinates = 50000;
        [CLSCompliant(false)]
        protected string _id = "" ;
        [CLSCompliant(false)]
        protected string _name = "" ;
        [CLSCompliant(false)]
        protected string _description = "";
        [CLSCompliant(false)]
        protected string _snippet = "";
        [CLSCompliant(false)]
        protected string _typename = "" ;
        [CLSCompliant(false)]
        protected string _typeid = "" ;
        [CLSCompliant(false)]
        protected string _displayedname = "";
        [CLSCompliant(false)]
        protected List<string> _gps = new List<string>();
        [CLSCompliant(false)]
        protected List<GeoStyleReference> _styleReferences = new List<GeoStyleReference>();
        /// <summary>
        /// AddMeasurement keeps this free of duplicates, but the MeasurementIds setter and direct
        /// use of the returned list can add repeats.
        /// </summary>
        [CLSCompliant(false)]
        protected List<long> m_MeasurementIds = new List<long>();
        [CLSCompliant(false)]
        protected LOD _lod =null;
        [CLSCompliant(false)]
        protected List<string> styles = new List<string>();
        [CLSCompliant(false)]
        protected IxGeoCameraData _data = null;
        [CLSCompliant(false)]
        protected IxGeoCameraData _camInfo = null;
        [CLSCompliant(false)]
        protected Dictionary<int, string> _items = new Dictionary<int, string>();
        [CLSCompliant(false)]
        protected Dictionary<int, string> _subviews = new Dictionary<int,string>();
        [CLSCompliant(false)]
        protected Dictionary<string, string> _geoProps = new Dictionary<string, string>();
        private List<long> _pmuId = new List<long>();
        [CLSCompliant(false)]
        protected ImageList _imList = null;

        public GeoItemProperties()
        {
        }

        /// <summary>
        /// Accepts only a GeoItemProperties behind the interface; the cast throws
        /// InvalidCastException for any other implementation, and a null argument fails at the
        /// first property read. Lists and dictionaries are copied into this object's own
        /// containers, but the style reference objects, the LOD object and the ImageList are shared
        /// with the source.
        /// </summary>
        public GeoItemProperties(IxGeoItemProperties iproperties)
        {
            GeoItemProperties p = (GeoItemProperties)iproperties;

            _id = p.Id;
            _typeid = p.TypeId;
            _typename = p.TypeName;
            _name = p.Name;
            _displayedname = p.DisplayedName;
            _description = p.Description;
            _snippet = p.Snippet;

            _selectable = p.IsSelectable;
            _decoration = p.IsDecoration;
            _hiddenonstart = p.IsHiddenOnStart;
            _gps.AddRange(p.GPS);
            _maxCoordinates = p.MaxCoordinates;
            m_MeasurementIds.AddRange(p.MeasurementIds);
            _pmuId.AddRange(p.PmuIds);
            _styleReferences.AddRange(p.StyleReferences);

            // Assigned to the field directly, bypassing the LevelOfDetail setter that would build
            // a new LOD, so source and copy point at the same LOD.
            _lod = p.LevelOfDetail;
            // Goes through the CameraInfo setter, so the copy gets its own camera data.
            CameraInfo = p.CameraInfo;
            _imList = p.Images;

            // Add throws ArgumentException on a duplicate key, but this object's dictionaries
            // start empty here and the source keys are unique, so no collision can occur.
            foreach (KeyValuePair<int, string> var in p.items)
            {
                _items.Add(var.Key, var.Value);
            }
            foreach (KeyValuePair<int, string> var in p.subviews)
            {
                _subviews.Add(var.Key, var.Value);
            }
            foreach (KeyValuePair<string, string> var in p.GeometryProperties)
            {
                _geoProps.Add(var.Key, var.Value);
            }
        }

        /// <summary>
        /// Copies only identity strings, flags, camera data, style references, level of detail and
        /// the coordinate cap. The clone starts with no coordinates, measurement or PMU ids, items,
        /// subviews, geometry properties or images. Because the copy goes through the setters,
        /// camera data and LOD are new objects, and the style list is a separate list holding the
        /// same references.
        /// </summary>
        public object Clone()
        {
            GeoItemProperties clone = new GeoItemProperties();

            clone.Id = this._id;
            clone.Name = this._name;
            clone.Snippet = this._snippet;
            clone.Description = this._description;
            clone.DisplayedName = this._displayedname;
            clone.TypeId = this._typeid;
            clone.TypeName = this._typename;

            clone.CameraInfo = this.CameraInfo;
            clone.IsDecoration = this._decoration;
            clone.IsHiddenOnStart = this._hiddenonstart;
            clone.IsSelectable = this._selectable;
            clone.StyleReferences = this._styleReferences;
            clone.LevelOfDetail = this._lod;
            clone.MaxCoordinates = this.MaxCoordinates;

            return clone;

        }

        #region Non-IxGeoItemDescription
        [CLSCompliant(false)]
        public virtual string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        [CLSCompliant(false)]
        public virtual string TypeId
        {
            get { return _typeid; }
            set { _typeid = value; }
        }
        [CLSCompliant(false)]
        public virtual string TypeName
        {
            get { return _typename; }
            set { _typename = value; }
        }

        #endregion

        #region IxGeoItemDescription Members
        [CLSCompliant(false)]
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        [CLSCompliant(false)]
        public virtual string DisplayedName
        {
            get
            {
                return _displayedname;
            }
            set
            {
                _displayedname = value;
            }
        }
        [CLSCompliant(false)]
        public virtual string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        [CLSCompliant(false)]
        public virtual string Snippet
        {
            get { return _snippet; }
            set { _snippet = value; }
        }

        #endregion

        #region IxGeoItemProperties Members

        [CLSCompliant(false)]
        public virtual bool IsSelectable
        {
            get
            {
                return _selectable;
            }
            set
            {
                _selectable = value;
            }
        }
        [CLSCompliant(false)]
        public virtual bool IsDecoration
        {
            get { return _decoration; }
            set { _decoration = value; }
        }
        [CLSCompliant(false)]
        public virtual bool IsHiddenOnStart
        {
            get
            {
                return _hiddenonstart;
            }
            set
            {
                _hiddenonstart = value;
            }
        }
        /// <summary>
        /// Returns the live stored list, so callers see later edits.
        /// </summary>
        [CLSCompliant(false)]
        public virtual IEnumerable<string> GPS
        {
            get { return _gps; }
        }

        /// <summary>
        /// Parses every stored string into a new GPSData on each read, so the result is a fresh
        /// list and edits to it do not reach the stored coordinates.
        /// </summary>
        public virtual IEnumerable<IxGpsData> GPSdata
        {
            get
            {
                List<IxGpsData> Posdata = new List<IxGpsData>();

                foreach (string v in _gps)
                {
                    GPSData pos = new GPSData(v);
                    Posdata.Add(pos);
                }

                return Posdata;
            }
        }

        public IDictionary<string, string> GeometryProperties
        {
            get { return _geoProps; ; }
            set
            {
                // Clears first, so a null value leaves the dictionary empty and then throws in the
                // loop.
                _geoProps.Clear();
                foreach (KeyValuePair<string, string> p in value)
                {
                    _geoProps.Add(p.Key, p.Value);
                }
            }
        }

        [CLSCompliant(false)]
        public virtual void SetCoordinates(IEnumerable<IxGpsData> GpsData)
        {
            _gps.Clear();
            foreach (IxGpsData d in GpsData)
            {
                _gps.Add(d.ToKmlString());
            }
        }

        /// <summary>
        /// An index of -1 or one at or past the end appends; any other index inserts before that
        /// slot. While Count is below MaxCoordinates the list grows; once it is full, the point in
        /// the target slot is replaced, which is the last point for appends. Example with a cap of
        /// 3 and [A,B,C]: index 1 with D removes B and gives [A,D,C], while index -1 with D gives
        /// [A,B,D].
        /// </summary>
        [CLSCompliant(false)]
        public virtual void AddCoordinate(int index, IxGpsData gpsdata)
        {
            if (index == -1)
            {
                if (_gps.Count < _maxCoordinates)
                {
                    _gps.Add(gpsdata.ToKmlString());
                }
                else
                {
                    // With a cap of 0 or less on an empty list, this removes at -1 and throws
                    // ArgumentOutOfRangeException.
                    _gps.RemoveAt(_gps.Count - 1);
                    _gps.Add(gpsdata.ToKmlString());
                }
            }
            else
            {
                // Indexes below -1 pass this check and reach Insert or RemoveAt with a negative
                // position, which List rejects with ArgumentOutOfRangeException.
                if (_gps.Count > index)
                {
                    if (_gps.Count < _maxCoordinates)
                        _gps.Insert(index, gpsdata.ToKmlString());
                    else
                    {
                        _gps.RemoveAt(index);
                        _gps.Insert(index, gpsdata.ToKmlString());
                    }
                }
                else
                {
                    if (_gps.Count < _maxCoordinates)
                        _gps.Add(gpsdata.ToKmlString());
                    else
                    {
                        _gps.RemoveAt(_gps.Count - 1);
                        _gps.Add(gpsdata.ToKmlString());
                    }
                }
            }
        }

        /// <summary>
        /// Same capacity rules as the IxGpsData overload, applied to each point parsed from the KML
        /// coordinate string. With a fixed index, each later point goes after the one added just
        /// before it, so a run of points keeps its order.
        /// </summary>
        [CLSCompliant(false)]
        public virtual void AddCoordinate(int index, string GpsData)
        {
            // Each parsed point goes through the capacity check on its own, so when the list is
            // full a run at a fixed index overwrites consecutive slots: with cap 3, [A,B,C], index
            // 1 and points X then Y, the list becomes [A,X,C] and then [A,X,Y].
            IEnumerable<GPSData> gpsdatalist = GPSData.convertKmlVector(GpsData);

            foreach (GPSData gpsdata in gpsdatalist)
            {

                if (index == -1)
                {
                    if (_gps.Count < _maxCoordinates)
                    {
                        _gps.Add(gpsdata.ToKmlString());
                    }
                    else
                    {
                        _gps.RemoveAt(_gps.Count - 1);
                        _gps.Add(gpsdata.ToKmlString());
                    }
                }
                else
                {
                    if (_gps.Count > index)
                    {
                        if (_gps.Count < _maxCoordinates)
                            _gps.Insert(index, gpsdata.ToKmlString());
                        else
                        {
                            _gps.RemoveAt(index);
                            _gps.Insert(index, gpsdata.ToKmlString());
                        }
                        // Once index reaches Count, the remaining points take the append branch
                        // below.
                        index++;
                    }
                    else
                    {
                        if (_gps.Count < _maxCoordinates)
                            _gps.Add(gpsdata.ToKmlString());
                        else
                        {
                            _gps.RemoveAt(_gps.Count - 1);
                            _gps.Add(gpsdata.ToKmlString());
                        }
                    }
                }
            }

        }

        [CLSCompliant(false)]
        public virtual void RemoveCoordinate(string GpsData)
        {
            // Removes only the first equal string and does nothing if none matches.
            _gps.Remove(GpsData);
        }

        [CLSCompliant(false)]
        public virtual void RemoveCoordinate(IxGpsData GpsData)
        {
            // Matches only the exact text that ToKmlString produces, so a point stored in another
            // textual form, such as one inserted through ReplaceCoordinate, is not found.
            _gps.Remove(GpsData.ToKmlString());
        }

        [CLSCompliant(false)]
        public virtual void RemoveCoordinate(int index)
        {
            // Indexes at or past the end are ignored, but a negative index passes this check and
            // RemoveAt throws ArgumentOutOfRangeException.
            if (_gps.Count > index)
            {
                _gps.RemoveAt(index);
            }
        }

        [CLSCompliant(false)]
        public virtual void ReplaceCoordinate(string OldPosition, string NewGpsData )
        {
            // The index comes from the first match, which is the one Remove deletes, so the new
            // value takes its slot. If there is no match, nothing changes.
            int index= _gps.IndexOf(OldPosition);
            if (index < 0)
                return;

            this._gps.Remove(OldPosition);
            this._gps.Insert(index, NewGpsData);
        }

        /// <summary>
        /// Changing the cap does not trim the list; if the cap drops below Count, the add methods
        /// keep the count and replace points.
        /// </summary>
        [CLSCompliant(false)]
        public virtual int MaxCoordinates
        {
            get
            {
                return _maxCoordinates;
            }
            set
            {
                _maxCoordinates = value;
            }
        }

        /// <summary>
        /// Collects the StyleId of each reference, not its StyleName, into a new list in reference
        /// order.
        /// </summary>
        [CLSCompliant(false)]
        public virtual IEnumerable<string> StyleNames
        {
            get
            {
                List<string> tmpstyles = new List<string>();

                foreach (var v in _styleReferences)
                {
                    tmpstyles.Add(v.StyleId);
                }

                return tmpstyles;
            }
        }

        [CLSCompliant(false)]
        public virtual IEnumerable<GeoStyleReference> StyleReferences
        {
            get
            {
                return _styleReferences;
            }
            // Copies the given references into the existing list, so the caller's collection is
            // not kept.
            set
            {
                _styleReferences.Clear();
                _styleReferences.AddRange(value);
            }
        }

        [CLSCompliant(false)]
        public virtual void AddMeasurement(long measurementId)
        {
            // An id already present is skipped, so this method never creates a duplicate.
            if (!m_MeasurementIds.Contains(measurementId))
                m_MeasurementIds.Add(measurementId);
        }

        [CLSCompliant(false)]
        public virtual void RemoveMeasurement(long measurementId)
        {
            // Remove deletes only the first occurrence, so if a duplicate came in through the
            // MeasurementIds setter, one copy remains.
            if (m_MeasurementIds.Contains(measurementId))
                m_MeasurementIds.Remove(measurementId);
        }

        /// <summary>
        /// The getter returns the live list, so changes made through it bypass the duplicate check.
        /// The setter copies the given ids into the existing list, repeats included.
        /// </summary>
        [CLSCompliant(false)]
        public virtual List<long> MeasurementIds
        {
            get { return m_MeasurementIds; }
            set
            {
                m_MeasurementIds.Clear();
                m_MeasurementIds.AddRange(value);
            }
        }

        /// <summary>
        /// Works like MeasurementIds, with a live-list getter and a copying setter, but nothing
        /// here checks for duplicates.
        /// </summary>
        [CLSCompliant(false)]
        public virtual List<long> PmuIds
        {
            get
            {
                return _pmuId;
            }
            set
            {
                _pmuId.Clear();
                _pmuId.AddRange(value);
            }
        }

        /// <summary>
        /// Read-only access to the same LOD instance as LevelOfDetail, typed as the interface.
        /// </summary>
        [CLSCompliant(false)]
        public virtual IxLevelOfDetail LevelOfDetails
        {
            get
            {
                return _lod;
            }
        }

        [CLSCompliant(false)]
        public virtual LOD LevelOfDetail
        {
            get
            {
                return _lod;
            }
            set
            {
                // Stores a new LOD built from the value rather than the caller's instance, so the
                // two are separate objects.
                _lod = new LOD(value);
            }
        }

        [CLSCompliant(false)]
        public virtual IxGeoCameraData CameraInfo
        {
            get
            {
                return _camInfo;
            }
            set
            {
                // A non-null value is stored as a new GeoCameraData built from it, never as the
                // caller's instance; null clears the camera data.
                if (value != null)
                    _camInfo = new GeoCameraData(value);
                else
                    _camInfo = null;
            }
        }

        /// <summary>
        /// The getter returns the live dictionary. The setter empties it and copies each pair, so
        /// keys from a Dictionary source cannot collide.
        /// </summary>
        [CLSCompliant(false)]
        public virtual Dictionary<int,string> items
        {
            get
            {
                return _items;
            }
            set
            {
                _items.Clear();
                foreach (KeyValuePair<int, string> var in value)
                {
                    _items.Add(var.Key, var.Value);
                }
            }
        }

        /// <summary>
        /// Works the same way as items: a live getter and a setter that empties the dictionary and
        /// copies in each pair.
        /// </summary>
        [CLSCompliant(false)]
        public virtual Dictionary<int, string> subviews
        {
            get
            {
                return _subviews;
            }
            set
            {
                _subviews.Clear();
                foreach (KeyValuePair<int, string> var in value)
                {
                    _subviews.Add(var.Key, var.Value);
                }
            }
        }

        /// <summary>
        /// Stored and returned as the same ImageList instance; neither this setter nor the copy
        /// constructor makes a copy, and Clone leaves it null.
        /// </summary>
        [CLSCompliant(false)]
        public virtual ImageList Images
        {
            get
            {
                return _imList;
            }
            set
            {
                _imList = value;
            }
        }
        #endregion

    }
}
