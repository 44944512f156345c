/*
 * Represents one item on a map and turns its state into KML fragments that create, change or
 * delete it. Each cmd_ method builds a fresh XmlDocument whose root is Create, Change or Delete.
 * It asks the virtual create, update, show, hide or delete method for the element beneath that
 * root, then hands the document and the item's Id to the update sink, so SetGeoItemUpdateSink must
 * run before any cmd_ call that reaches the sink. The flags _created and _hidden, kept by those
 * methods, decide which root is used and how visibility is written. Protected helpers assemble
 * Placemark and GroundOverlay elements from the properties, GPS coordinates and cloned styles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using EARTHLib;
using System.Linq;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Generic class for representing objects in the earth system
    /// </summary>
    public class GeoItem : IxGeoItemEdit
    {
        #region Members

        // derived classes
        protected IxGeoItemProperties _properties;
        /// <summary>
        /// Shared description of the item's kind: its Styles are cloned for each item in the
        /// constructors, and its Images, when present, replace those on the properties.
        /// </summary>
        protected IxGeoItemType _GeoItemType;

        // manage updates : give update triggering back to parent
        protected IxGeoItemUpdateSink _updateSink;

        // processing
        protected DateTime _LastUpdate;
        protected IxLevelOfDetail _lod;
        /// <summary>
        /// Set by create and build and cleared by delete; it chooses between a Create and a Change
        /// root in cmd_Show and cmd_Update, and between an id and a targetId placemark.
        /// </summary>
        protected bool _created = false;
        /// <summary>
        /// Set false at the start of build, create, update and delete and true once they reach
        /// their end, so it stays false if one of them stops part way.
        /// </summary>
        protected bool _valid = false;
        /// <summary>
        /// Written by hide, show and the cmd_ methods; createVisibility turns it into a visibility
        /// value of 0 or 1.
        /// </summary>
        protected bool _hidden = false;

        /// <summary>
        /// Created only when the properties carry at least one measurement id; otherwise it stays
        /// null and EventCallback returns null.
        /// </summary>
        protected GeoItemEventProcessor _geoItemEventProcessor;
        #endregion

        /// <summary>
        /// The copy is built through the first constructor, so it is a plain GeoItem with its flags
        /// reset and no update sink until SetGeoItemUpdateSink is called on it. Its styles are
        /// cloned again from the type, not from this item's current styles.
        /// </summary>
        public object Clone()
        {
            IxGeoItemProperties properties = new GeoItemProperties (_properties);

            return new GeoItem(properties, this._GeoItemType);
        }

        /// <summary>
        /// Coordinates parsed from the properties' GPS value; rebuilt in the constructors and
        /// SetProperties, and written back out by createCoordinates.
        /// </summary>
        protected List<GPSData> _GpsData = new List<GPSData>();

        // might not be nessessaray later
        protected XmlDocument _XmlTempDoc = new XmlDocument();

        /// <summary>
        /// Per-item clones of the type's styles, so SetStyleState changes only this item;
        /// createStyle and updateStyle merge them into one Style element.
        /// </summary>
        protected List<IxGeoItemStyle> _style = new List<IxGeoItemStyle>();
        protected List<GeoStyleReference> _styleReferences = new List<GeoStyleReference>();

        /// <summary>
        /// culture settings for number to string conversions
        /// it is important to use an invariant culture
        /// in order to avoid e.g. "1,0,,3.5" rather than "1.0,,3.5"
        /// </summary>
        private System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;
        
        //Kml -> Geo -> Events -> measurementid

        public GeoItem(IxGeoItemProperties Properties, IxGeoItemType GeoItemType)
        {

            // The passed properties object is kept, not copied, so the image assignment below also
            // changes the caller's object.
            _properties = Properties;

            if (GeoItemType.Properties != null && GeoItemType.Properties.Images != null)
            {
                _properties.Images = GeoItemType.Properties.Images; 
            }
            _GeoItemType = GeoItemType;                

            // A null or empty conversion result leaves the coordinate list empty instead of
            // failing.
            IEnumerable<GPSData> tmp = GPSData.convertKmlVector(_properties.GPS);
            if (tmp != null && tmp.Count() > 0)
            {
                _GpsData.AddRange(tmp);
            }

            foreach (IxGeoItemStyle style in _GeoItemType.Styles)
            {
                _style.Add(style.Clone());
            }

            if (_properties.MeasurementIds.Count > 0)
            {
                // The processor receives the same list instance as _style, so it sees the same
                // style clones that createStyle later serializes.
                _geoItemEventProcessor = new GeoItemEventProcessor(_style, this);                
            }
        }

        /// <summary>
        /// Unlike the first constructor, this one works on a clone of the source item's properties
        /// rather than the same object, and it does not copy the type's images onto them.
        /// </summary>
        public GeoItem(IxGeoItem geoitem)
        {
            _properties = (IxGeoItemProperties)geoitem.Properties.Clone();
            _GeoItemType = geoitem.GeoItemType;

            IEnumerable<GPSData> tmp = GPSData.convertKmlVector(_properties.GPS);
            if (tmp != null && tmp.Count() > 0)
            {
                _GpsData.AddRange(tmp);
            }

            foreach (IxGeoItemStyle style in _GeoItemType.Styles)
            {
                _style.Add(style.Clone());
            }

            if (_properties.MeasurementIds.Count > 0)
            {
                // The processor receives the same list of cloned styles as in the other constructor.
                _geoItemEventProcessor = new GeoItemEventProcessor(_style, this);
            }
        }

        #region Events
        /// <summary>
        /// Null when the item was built with no measurement ids.
        /// </summary>
        public virtual IxEventDataCallback EventCallback
        {
            get
            {
                return _geoItemEventProcessor;
            }
        }
        #endregion
        /// <summary>
        /// Only the properties and coordinates are replaced; the styles and event processor chosen
        /// at construction stay, and nothing is sent to the sink until a cmd_ method runs.
        /// </summary>
        public void SetProperties(IxGeoItemProperties properties)
        {           
            _properties = properties;
            _GpsData.Clear();

            IEnumerable<GPSData> tmp = GPSData.convertKmlVector(_properties.GPS);
            if (tmp != null && tmp.Count() > 0)
            {
                _GpsData.AddRange(tmp);
            }
        }
        // info for adding to manipulator
        public virtual eGeoItemType Type { get { return eGeoItemType.Item; } }
        public virtual eGeoItemSubType SubType { get { return eGeoItemSubType.None; } }
        // info retrieved from item
        // - lod
        public IxLevelOfDetail LevelOfDetal { get { return _lod; } }
        // - position
        public IxGeoItemProperties Properties { get { return _properties; } }
        /// <summary>
        /// Exposes the live list, which SetProperties clears and refills.
        /// </summary>
        public IEnumerable<GPSData> Coordinates { get { return _GpsData; } }

        //profide for history
        public DateTime LastUpdate { get { return _LastUpdate; } }

        // manage the GUI ~ check state or so
        public void SetGeoItemUpdateSink(IxGeoItemUpdateSink sink)
        {
            _updateSink = sink;
        }
        public IxGeoItemType GeoItemType
        {
            get
            {
                return _GeoItemType;
            }
        }
        public bool IsCreated()
        {
            return _created;
        }
        public bool IsValid()
        {
            return _valid;
        }
        public bool IsHidden()
        {
            return _hidden;
        }
        public bool IsSelectable()
        {
            return _properties.IsSelectable;
        }
        /// <summary>
        /// Returns a new CameraInfoGE on every read; it is not taken from the properties'
        /// CameraInfo.
        /// </summary>
        public ICameraInfoGE CameraPosition { get { return new CameraInfoGE(); } }

        /// <summary>
        /// Passes the value to every cloned style; the new look reaches the output only when a
        /// placemark is rebuilt through createStyle.
        /// </summary>
        public void SetStyleState(double value)
        {
            foreach (IxGeoItemStyle i in _style)
            {
                i.OnMeasurementUpdate(value);
            }
        }

        /// <summary>
        /// The base version only emits a NotImplemented element, but it still marks the item valid
        /// and created and stamps LastUpdate. A following cmd_Show or cmd_Update will therefore
        /// send a Change rather than a Create.
        /// </summary>
        public virtual XmlElement build(XmlDocument kmlDoc)
        {
            _valid = false;
            XmlElement xmlroot = kmlDoc.CreateElement("NotImplemented");
            // perform

            _LastUpdate = DateTime.Now;
            _valid = true;
            _created = true;
            return xmlroot;
        }
        /// <summary>
        /// Same bookkeeping as build; cmd_Show and cmd_Update call it when the item is not yet
        /// created.
        /// </summary>
        public virtual XmlElement create(XmlDocument kmlDoc)
        {
            _valid = false;
            XmlElement xmlroot = kmlDoc.CreateElement("NotImplemented");
            // perform

            _LastUpdate = DateTime.Now;
            _valid = true;
            _created = true;
            return xmlroot;
        }
        /// <summary>
        /// Stamps LastUpdate and validity but leaves _created as it is, since changing an item does
        /// not create it.
        /// </summary>
        public virtual XmlElement update(XmlDocument kmlDoc)
        {
            _valid = false;
            XmlElement xmlroot = kmlDoc.CreateElement("NotImplemented");
            // perform

            _LastUpdate = DateTime.Now;
            _valid = true;
            return xmlroot;
        }
        /// <summary>
        /// Flags change only for a created item: _created is cleared, so the next cmd_Show or
        /// cmd_Update sends a Create again. An item not yet created still yields the element but
        /// keeps its flags.
        /// </summary>
        public virtual XmlElement delete(XmlDocument kmlDoc)
        {
            XmlElement xmlroot = kmlDoc.CreateElement("NotImplemented");
            // perform
            if (_created)
            {
                _valid = false;
                _LastUpdate = DateTime.Now;

                // perform

                _valid = true;
                _created = false;
            }
            return xmlroot;
        }
        /// <summary>
        /// The flag is set first because updateVisibilityPlacemark reads it through
        /// createVisibility.
        /// </summary>
        public virtual XmlElement hide(XmlDocument kmlDoc)
        {
            _hidden = true;
            return updateVisibilityPlacemark(kmlDoc);
        }
        public virtual XmlElement show(XmlDocument kmlDoc)
        {
            _hidden = false;
            return updateVisibilityPlacemark(kmlDoc);
        }

        /// <summary>
        /// Clears _hidden before choosing the root, so both branches render visibility 1. A created
        /// item gets a Change holding show(); any other gets a Create holding create(). A null
        /// element leaves the root empty, and it is still sent.
        /// </summary>
        public void cmd_Show()
        {
            _hidden = false;
            XmlDocument xmlDoc = new XmlDocument();
            if (this.IsCreated())
            {
                XmlElement xmlTop = xmlDoc.CreateElement("Change");
                xmlDoc.AppendChild(xmlTop);
                XmlElement xmlel = this.show(xmlDoc);
                if (xmlel != null)
                {
                    xmlTop.AppendChild(xmlel);
                }
            }
            else
            {
                XmlElement xmlTop = xmlDoc.CreateElement("Create");
                xmlDoc.AppendChild(xmlTop);
                XmlElement xmlel = this.create(xmlDoc);
                if (xmlel != null)
                {
                    xmlTop.AppendChild(xmlel);
                }
            }
            _updateSink.onGeoItemUpdate(_properties.Id, xmlDoc);
        }

        /// <summary>
        /// Nothing is sent for an item never created, but _hidden stays true; cmd_Show and
        /// cmd_Update clear it again before they build anything.
        /// </summary>
        public void cmd_Hide()
        {
            _hidden = true;
            if (this.IsCreated())
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement xmlTop = xmlDoc.CreateElement("Change");
                xmlDoc.AppendChild(xmlTop);
                XmlElement xmlel = this.hide(xmlDoc);
                if (xmlel != null)
                {
                    xmlTop.AppendChild(xmlel);
                }
                _hidden = true;
                _updateSink.onGeoItemUpdate(_properties.Id, xmlDoc);
            }
        }
        /// <summary>
        /// A folder is deleted even when it is not marked created. The base delete returns an
        /// element in both cases, so a Delete root with one child is sent.
        /// </summary>
        public void cmd_Delete()
        {
            if (this.IsCreated() || (this.Type == eGeoItemType.Folder))
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement xmlTop = xmlDoc.CreateElement("Delete");
                xmlDoc.AppendChild(xmlTop);
                XmlElement xmlel = this.delete(xmlDoc);
                if (xmlel != null)
                {
                    xmlTop.AppendChild(xmlel);
                }
                _updateSink.onGeoItemUpdate(_properties.Id, xmlDoc);
            }
        }
        /// <summary>
        /// Same as cmd_Delete without the created or folder check, so the Delete document goes out
        /// whatever the flags say.
        /// </summary>
        public void cmd_DeleteAgain()
        {           
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement xmlTop = xmlDoc.CreateElement("Delete");
            xmlDoc.AppendChild(xmlTop);
            XmlElement xmlel = this.delete(xmlDoc);
            if (xmlel != null)
            {
                xmlTop.AppendChild(xmlel);
            }
            _updateSink.onGeoItemUpdate(_properties.Id, xmlDoc);            
        }

        public void cmd_Mark()
        {
        }

        public void cmd_Reset()
        {
        }
        /// <summary>
        /// Also clears _hidden, so updating a hidden item makes it visible again. For example,
        /// after cmd_Hide, cmd_Update on a created item sends a Change with update(), whose
        /// placemark, if built by updatePlacemark, carries visibility 1.
        /// </summary>
        public void cmd_Update()
        {
            _hidden = false;
            XmlDocument xmlDoc = new XmlDocument();
            if (this.IsCreated())
            {
                XmlElement xmlTop = xmlDoc.CreateElement("Change");
                xmlDoc.AppendChild(xmlTop);
                XmlElement xmlel = this.update(xmlDoc);
                if (xmlel != null)
                {
                    xmlTop.AppendChild(xmlel);
                }
            }
            else
            {
                XmlElement xmlTop = xmlDoc.CreateElement("Create");
                xmlDoc.AppendChild(xmlTop);
                XmlElement xmlel = this.create(xmlDoc);
                if (xmlel != null)
                {
                    xmlTop.AppendChild(xmlel);
                }
            }
            _updateSink.onGeoItemUpdate(_properties.Id, xmlDoc);
        }

        // protected functions for create/update or delete events
        protected bool hasGeometryChanged()
        {
            // These three checks return true, so updatePlacemark always rebuilds its description,
            // snippet and style parts.
            return true;
        }
        protected bool hasDescriptionChanged()
        {
            return true;
        }
        protected bool hasStyleChanged()
        {
            return true;
        }

        /// <summary>
        /// An item not yet created gets the full placemark with an id, since a targetId change
        /// would refer to nothing. A created item gets only a visibility child, addressed by
        /// targetId as a KML Change expects.
        /// </summary>
        protected XmlElement updateVisibilityPlacemark(XmlDocument kmlDoc)
        {
            if (!this.IsCreated())
            {
                return createPlacemark(kmlDoc);
            }
            XmlElement xmlroot = kmlDoc.CreateElement("Placemark");
            xmlroot.SetAttribute("targetId", "SiguardElement" + _properties.Id);
            XmlElement xmlvis = createVisibility(kmlDoc);
            // createVisibility always holds the text 0 or 1, so this test always passes.
            if (xmlvis.InnerXml.Length > 0)
            {
                xmlroot.AppendChild(xmlvis);
            }
            return xmlroot;
        }

        /// <summary>
        /// Builds the full Placemark for a KML Create, identified by the id "SiguardElement" plus
        /// the Id; for example, Id 7 gives "SiguardElement7". Later Change and Delete placemarks
        /// point at that value through targetId. Children are added in the order name, visibility,
        /// snippet, description, LookAt, Region, Style, most of them only when they have content.
        /// </summary>
        protected XmlElement createPlacemark(XmlDocument kmlDoc)
        {
            XmlElement xmlroot = kmlDoc.CreateElement("Placemark");
            xmlroot.SetAttribute("id", "SiguardElement" + _properties.Id);

            XmlElement xmlnam = createName(kmlDoc);
            // An empty name is replaced by one space, so the name element always has text.
            if (xmlnam.InnerXml.Length == 0)
            {
                xmlnam.InnerText = " ";
            }
            xmlroot.AppendChild(xmlnam);

            XmlElement xmlvis = createVisibility(kmlDoc);
            if (xmlvis.InnerXml.Length > 0)
            {
                xmlroot.AppendChild(xmlvis);
            }

            XmlElement xmlsnip = createSnippet(kmlDoc);
            // createSnippet always returns a single space, so this branch always runs and replaces
            // it with the time, for example "Last Update: 14:05:09.042".
            if (xmlsnip.InnerXml.Length > 0)
            {
                // "HH" is the 24-hour clock. Formatting with the invariant culture keeps the
                // output the same on every machine.
                xmlsnip.InnerText = "Last Update: " + System.DateTime.Now.ToString("HH:mm:ss.fff", m_Ci);
                xmlroot.AppendChild(xmlsnip);
            }

            XmlElement xmldesc = createDescription(kmlDoc);
            // createDescription returns no text, so no description is added unless that helper
            // changes.
            if (xmldesc.InnerXml.Length > 0)
            {
                xmlroot.AppendChild(xmldesc);
            }

            XmlElement xmllook = createLookAt(kmlDoc);
            // LookAt comes from the properties' CameraInfo and is null without one.
            if (xmllook != null)
            {
                xmlroot.AppendChild(xmllook);
            }
            
            XmlElement xmlreg = createRegion(kmlDoc);
            // A fresh Region from createRegion is empty and skipped; only a copy of a Region
            // already in the same document is added.
            if (xmlreg.InnerXml.Length > 0)
            {
                xmlroot.AppendChild(xmlreg);
            }
            
            XmlElement xmlstyle = createStyle(kmlDoc);
            // Tested on InnerText, not InnerXml, so a Style whose merged children carry no text at
            // all is left out.
            if (xmlstyle.InnerText.Length > 0)
            {
                xmlroot.AppendChild(xmlstyle);
            }
            return xmlroot;
        }

        /// <summary>
        /// Builds the placemark for a KML Change, addressed by targetId. Unlike createPlacemark, it
        /// tests description and snippet by InnerText and adds a Region whenever LevelOfDetails is
        /// set.
        /// </summary>
        protected XmlElement updatePlacemark(XmlDocument kmlDoc)
        {
            XmlElement xmlroot = kmlDoc.CreateElement("Placemark");
            xmlroot.SetAttribute("targetId", "SiguardElement" + _properties.Id);
            XmlElement xmlnam = createName(kmlDoc);
            if (xmlnam.InnerXml.Length == 0)
            {
                xmlnam.InnerText = " ";
            }
            xmlroot.AppendChild(xmlnam);

            XmlElement xmlvis = createVisibility(kmlDoc);
            if (xmlvis.InnerXml.Length > 0)
            {
                xmlroot.AppendChild(xmlvis);
            }

            if (hasDescriptionChanged())
            {
                XmlElement xmldesc = createDescription(kmlDoc);
                if (xmldesc.InnerText.Length > 0)
                {
                    xmlroot.AppendChild(xmldesc);
                }

                XmlElement xmlsnip = createSnippet(kmlDoc);
                if (xmlsnip.InnerText.Length > 0)
                {
                    xmlsnip.InnerText = "Last Update: " + System.DateTime.Now.ToString("HH:mm:ss.fff", m_Ci);
                    xmlroot.AppendChild(xmlsnip);
                }
            }

            if (hasStyleChanged())
            {
                XmlElement xmlstyle = createStyle(kmlDoc);
                // Drops the id attribute that createStyle may have copied, so the nested Style
                // carries no id.
                xmlstyle.RemoveAllAttributes();
                if (xmlstyle.InnerText.Length > 0)
                {
                    xmlroot.AppendChild(xmlstyle);
                }
            }
            
            XmlElement xmllook = createLookAt(kmlDoc);
            if (xmllook != null)
            {
                xmlroot.AppendChild(xmllook);
            }

            if (Properties.LevelOfDetails != null)
            {
                XmlElement xmlreg = createRegion(kmlDoc);
                // createRegion never returns null, so whenever level-of-detail data exists a
                // Region, possibly empty, is appended.
                if (xmlreg != null)
                {
                    xmlroot.AppendChild(xmlreg);
                }
            }

            return xmlroot;
        }
        /// <summary>
        /// A KML Delete needs only the target reference, so no children are added.
        /// </summary>
        protected XmlElement deletePlacemark(XmlDocument kmlDoc)
        {
            XmlElement xmlroot = kmlDoc.CreateElement("Placemark");

            xmlroot.SetAttribute("targetId", "SiguardElement" + _properties.Id);
            return xmlroot;
        }
        /// <summary>
        /// Unlike the placemark, name and visibility are appended even when empty, and no style or
        /// snippet is added.
        /// </summary>
        protected XmlElement createGroundOverlay(XmlDocument kmlDoc)
        {
            XmlElement xmlroot = kmlDoc.CreateElement("GroundOverlay");
            xmlroot.SetAttribute("id", "SiguardElement" + _properties.Id);

            XmlElement xmlnam = createName(kmlDoc);
            xmlroot.AppendChild(xmlnam);
            XmlElement xmlvis = createVisibility(kmlDoc);
            xmlroot.AppendChild(xmlvis);

            XmlElement xmldesc = createDescription(kmlDoc);
            if (xmldesc.InnerXml.Length > 0)
            {
                xmlroot.AppendChild(xmldesc);
            }
            XmlElement xmllook = createLookAt(kmlDoc);
            if (xmllook != null)
            {
                xmlroot.AppendChild(xmllook);
            }
            XmlElement xmlreg = createRegion(kmlDoc);
            if (xmlreg.InnerXml.Length > 0)
            {
                xmlroot.AppendChild(xmlreg);
            }
            return xmlroot;
        }
        // KML helper functions
        protected XmlElement createName(XmlDocument xmlDoc)
        {
            // DisplayedName is set as text, so markup characters in it are escaped rather than
            // parsed.
            XmlElement xmlnam = xmlDoc.CreateElement("name");
            xmlnam.InnerText = _properties.DisplayedName;
            return xmlnam;
        }
        protected XmlElement createDescription(XmlDocument xmlDoc)
        {
            XmlElement xmldesc = xmlDoc.CreateElement("description");
            // Always empty; the placemark builders skip it on that basis.
            xmldesc.InnerText = "";
            return xmldesc;
        }
        protected XmlElement createSnippet(XmlDocument xmlDoc)
        {
            XmlElement xmlsnip = xmlDoc.CreateElement("snippet");
            // The single space below keeps the element non-empty, so createPlacemark's test passes
            // and then replaces the text with the update time; maxLines limits the snippet to two
            // lines.
            xmlsnip.SetAttribute("maxLines", "2");
            xmlsnip.InnerText = " ";
            return xmlsnip;
        }
        protected XmlElement createCoordinates(XmlDocument xmlDoc)
        {
            XmlElement xmlcoord = xmlDoc.CreateElement("coordinates");
            // GPSData.toKmlVector formats the parsed list back into KML coordinate text.
            xmlcoord.InnerText = GPSData.toKmlVector(_GpsData);
            return xmlcoord;
        }
        /// <summary>
        /// Searches the document being built, not the item, for a Region element. The first element
        /// found is copied with its subtree through ImportNode, so the original stays in place;
        /// with none found, an empty Region is returned.
        /// </summary>
        protected XmlElement createRegion(XmlDocument xmlDoc)
        {
            XmlNodeList regionnodes = xmlDoc.GetElementsByTagName("Region");
            if (regionnodes != null && regionnodes.Count > 0)
            {
                foreach (XmlNode reg in regionnodes)
                {
                    if (reg != null && reg.NodeType == XmlNodeType.Element)
                    {
                        return (XmlElement)xmlDoc.ImportNode(reg, true);
                    }
                }
            }
            return xmlDoc.CreateElement("Region");
        }
        /// <summary>
        /// Merges every cloned style into one Style element. A child is moved in only if no element
        /// with its tag name is already anywhere under the result, so the first style to supply,
        /// say, an IconStyle wins and later ones are dropped. Each style with an id overwrites the
        /// attribute, so the last such style decides it.
        /// </summary>
        protected XmlElement createStyle(XmlDocument xmlDoc)
        {
            XmlElement xmlStyle = xmlDoc.CreateElement("Style");
            XmlElement xmlStyleNode;
            foreach (IxGeoItemStyle geoStyle in _style)
            {
                xmlStyleNode = geoStyle.createStyleNode(xmlDoc);
                if (xmlStyleNode != null)
                {
                    // The children are copied to a list first because AppendChild moves each node
                    // out of xmlStyleNode, which would change the live ChildNodes collection
                    // during the loop.
                    foreach (XmlNode cnode in xmlStyleNode.ChildNodes.Cast<XmlNode>().ToList())
                    {
                        if (cnode.NodeType == XmlNodeType.Element && xmlStyle.GetElementsByTagName(cnode.Name).Count == 0)
                        {
                            xmlStyle.AppendChild(cnode);
                        }
                    }
                    for (int i = 0; i < xmlStyleNode.Attributes.Count; i++)
                    {
                        if (xmlStyleNode.Attributes[i].Name == "id")
                        {
                            xmlStyle.SetAttribute("id", xmlStyleNode.Attributes[i].Value);
                            break;
                        }
                    }
                }
            }
            return xmlStyle;
        }
        /// <summary>
        /// Same merge as createStyle, but it takes each style's update node and carries over
        /// targetId instead of id.
        /// </summary>
        protected XmlElement updateStyle(XmlDocument xmlDoc)
        {
            XmlElement xmlStyle = xmlDoc.CreateElement("Style");
            XmlElement xmlStyleNode;
            foreach (IxGeoItemStyle geoStyle in _style)
            {
                xmlStyleNode = geoStyle.updateStyleNode(xmlDoc);
                if (xmlStyleNode != null)
                {
                    foreach (XmlNode cnode in xmlStyleNode.ChildNodes.Cast<XmlNode>().ToList())
                    {
                        if (cnode.NodeType == XmlNodeType.Element && xmlStyle.GetElementsByTagName(cnode.Name).Count == 0)
                        {
                            xmlStyle.AppendChild(cnode);
                        }
                    }
                    for (int i = 0; i < xmlStyleNode.Attributes.Count; i++)
                    {
                        if (xmlStyleNode.Attributes[i].Name == "targetId")
                        {
                            xmlStyle.SetAttribute("targetId", xmlStyleNode.Attributes[i].Value);
                            break;
                        }
                    }
                }
            }
            return xmlStyle;
        }

        protected XmlElement createLookAt(XmlDocument xmlDoc)
        {
            // With no camera info the result is null; callers check for null rather than for empty
            // content.
            if (_properties.CameraInfo != null)
            {
                return _properties.CameraInfo.CreateLookAt(xmlDoc);
            }

            return null;
        }
        protected XmlElement createVisibility(XmlDocument xmlDoc)
        {
            XmlElement xmlvis = xmlDoc.CreateElement("visibility");
            // Hidden gives 0 and visible gives 1.
            if (_hidden)
            {
                xmlvis.InnerText = "0";
            }
            else
            {
                xmlvis.InnerText = "1";
            }
            return xmlvis;
        }
        protected XmlElement createTimePrimitive(XmlDocument xmlDoc)
        {
            // Returns an empty TimePrimitive element with no children.
            XmlElement xmltime = xmlDoc.CreateElement("TimePrimitive");

            return xmltime;
        }
    }
}
