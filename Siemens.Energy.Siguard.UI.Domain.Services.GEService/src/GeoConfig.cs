/*
 * Keeps a tree of geo views and geo items in memory, built from XML configuration files, and edits
 * it and writes it back as XML. LoadConfguration reads each file in turn through
 * LoadGeoConfiguration, which clears the current state and then extracts settings, item types,
 * items and views. After the last file it calls CreateRootView, which attaches the view tree to a
 * root, adds application folders and starts a consistency checker. Items, views and types sit in
 * dictionaries keyed by id, and m_GeoObjects maps the same item and view ids to their command
 * objects. The editing methods find the live object by the Id of the properties passed in.
 * CreateGeoFile turns the current state back into a document for SaveConfiguration and
 * GetGeneration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.UI.Common.Library;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Owns the root view, the temporary view and the consistency checker, and releases them in
    /// Dispose. Several writes to m_GeoItems, m_GeoViews and m_GeoApplications lock on the
    /// dictionary object itself. Lookups such as FindGeoItemById and GetViewFromProperty take no
    /// lock.
    /// </summary>
    public class GeoConfig : IDisposable
    {
        #region private attributes

        /// <summary>
        /// Currently the top view of all geo items.
        /// </summary>
        private IxGeoViewEdit m_RootGeoView;

        /// <summary>
        /// Content of other Siguard Generations imported for editing purposes
        /// </summary>
        private IxGeoViewEdit m_TempView;

        /// <summary>
        /// Document of another generation loaded for editing purposes.
        /// </summary>
        private XmlDocument m_TempDoc;

        /// <summary>
        /// Properties of the top view item
        /// </summary>
        private IxGeoViewProperties m_RootGeoViewData = new GeoViewProperties();
        
        /// <summary>
        /// Dictionary of all geo view.
        /// </summary>
        private Dictionary<string, IxGeoViewEdit> m_GeoViews = new Dictionary<string, IxGeoViewEdit>();

        /// <summary>
        /// Cache of the currently loaded geo item types, used for serializing.
        /// </summary>
        private XmlElement m_CurrentLoadedGeoItemTypes;
       
        /// <summary>
        /// Dictionary of all geo item Types
        /// </summary>
        private Dictionary<string, IxGeoItemType> m_GeoItemTypes = new Dictionary<string, IxGeoItemType>();
        /// <summary>
        /// Dictionary of all geo items
        /// </summary>
        private Dictionary<string, IxGeoItemEdit> m_GeoItems = new Dictionary<string, IxGeoItemEdit>();

        /// <summary>
        /// Dictionary of avaliable google earth layers.
        /// </summary>
        private Dictionary<string, bool> m_AvailiableGoogleEarthLayer = new Dictionary<string, bool>();

        /// <summary>
        /// Dictionary with reference to command object
        /// </summary>
        private Dictionary<string, IxGeoObjectCommands> m_GeoObjects = new Dictionary<string, IxGeoObjectCommands>();

        /// <summary>
        /// Builds item, view and root-view objects for CreateItem, CreateView, ExtractGeoItems and
        /// CreateRootView, so they are created the same way whether they come from a file or from
        /// the editor.
        /// </summary>
        private GeoItemFactory m_Factory = new GeoItemFactory();

        /// <summary>
        /// Replaced in the constructor with a new instance holding defaults.
        /// ExtractWebServerProperties resets it on each file load. Its Href goes into the root view
        /// and into every view read from a file.
        /// </summary>
        private GeoWebServerData m_GeoWebServerData = new GeoWebServerData();

        /// <summary>
        /// Counter behind CreateUniqueId. It starts at 1 and Clear does not reset it, so generated
        /// ids keep rising across reloads in one instance.
        /// </summary>
        private int m_LastId = 1;
        /// <summary>
        /// Configured Engineering Program Icon Path. String Substitution of %InstallPath% is possible.
        /// </summary>
        private string m_EngineeringIconPath = "";
        /// <summary>
        /// Configured Siguard Program Icon Path. String Substitution of %InstallPath% is possible.
        /// </summary>
        private string m_SiguardIconPath = "";

        /// <summary>
        /// Filled by ExtractGeoConfiguration from the Version attribute. If several
        /// GeoConfiguration elements carry one, the last one read wins.
        /// </summary>
        private string m_Version = "";

        /// <summary>
        /// Stored by the constructor and kept for the lifetime of the instance.
        /// </summary>
        private IConfigurationService m_ConfigurationService;
        /// <summary>
        /// Reference to the GeoService. Needed for the ApplicationItems.
        /// </summary>
        private GeoService m_GeoService;

        /// <summary>
        /// Consistency check of the current geo tree.
        /// </summary>
        private GeoConsistency m_GeoConsistency;

        /// <summary>
        /// Invariant culture, used for ToLower on "true"/"false" strings and for formatting
        /// numbers, so file contents don't change with the user's regional settings.
        /// </summary>
        private System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;
        #region ApplicationConfigs

        /// <summary>
        /// Lists of all available applications as an folder. Thus they are displayed in the KML-Tree.
        /// </summary>
        private IDictionary<string, IGeoApplication> m_GeoApplications = new Dictionary<string, IGeoApplication>();

        /// <summary>
        /// Configurations needed for the specific applications.
        /// </summary>
        private IDictionary<string, IGeoApplicationConfig> m_GeoAppConfigs = new Dictionary<string, IGeoApplicationConfig>();

        #endregion
        #endregion

        /// <summary>
        /// Both arguments are stored as given. The layer dictionary gets ten fixed entries, all
        /// switched off, and the web server data gets Binding "Local", port 8080 and service name
        /// "SiguardEngineer". A later file load resets the service name through
        /// ExtractWebServerProperties.
        /// </summary>
        public GeoConfig(IConfigurationService configurationService, GeoService geoService)
        {
            m_GeoService = geoService;
            // Dictionary.Add throws on a repeated key, so every layer name added here must be
            // distinct.
            m_AvailiableGoogleEarthLayer.Add("Grenzen und Beschriftungen", false);
            m_AvailiableGoogleEarthLayer.Add("Grenzen", false);
            m_AvailiableGoogleEarthLayer.Add("Internationale Grenzen", false);
            m_AvailiableGoogleEarthLayer.Add("Ländernamen", false);
            m_AvailiableGoogleEarthLayer.Add("Küstenverlauf", false);
            m_AvailiableGoogleEarthLayer.Add("Primäre Verwaltungsgrenzen (Bundesländer/Bundesstaaten/Provinzen)", false);
            m_AvailiableGoogleEarthLayer.Add("Sekundäre Verwaltungsgrenzen (Bundesländer/Bundesstaaten/Provinzen)", false);
            m_AvailiableGoogleEarthLayer.Add("Straßen", false);
            m_AvailiableGoogleEarthLayer.Add("Weather", false);
            m_AvailiableGoogleEarthLayer.Add("Gelände", false);
            // Replaces the instance created by the field initializer, so the defaults below apply
            // to a fresh object.
            m_GeoWebServerData = new GeoWebServerData();
            m_GeoWebServerData.Binding = "Local";
            m_GeoWebServerData.Port = 8080;
            m_GeoWebServerData.ServiceName = "SiguardEngineer";
            m_ConfigurationService = configurationService;
        }

        /// <summary>
        /// Load the configuration of all selected files.
        /// Using these configuration a new geo tree is created.
        /// </summary>
        /// <param name="Files">List of file names of configuration (*.cfg) files.</param>
        public void LoadConfguration(List<string> Files)
        {
            // A null or empty list leaves everything as it was: nothing is cleared and the root
            // view is not rebuilt.
            if (Files != null && Files.Count > 0)
            {
                foreach(string f in Files)
                {
                    //One configuration is completly generated before the next one is created.
                    LoadGeoConfiguration(f);
                }
                // Runs once, after all files have been read, so the root and the application
                // folders are built from the state left by the last file. Each
                // LoadGeoConfiguration call begins with Clear.
                CreateRootView();
            }
        }

        /// <summary>
        /// Save the current generation into a file.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public bool SaveConfiguration(string FileName)
        {
            // Returns true only when the document was built and written. An XmlException is
            // swallowed and gives false. Other exceptions, such as I/O errors from Save, reach the
            // caller.
            bool ret = false;
            try
            {
                // CreateGeoFile always returns a new document, so the null check passes whenever
                // no exception was thrown.
                XmlDocument xDoc = CreateGeoFile();
                if (xDoc != null)
                {
                    xDoc.Save(FileName);
                    ret = true;
                }

            }
            catch (XmlException ex)
            {
                string s = ex.Message;
            }
            return ret;

        }
        /// <summary>
        /// Get the xml file of the current generation. 
        /// </summary>
        /// <returns></returns>
        public XmlDocument GetGeneration()
        {
            // Returns null only if building the document raised an XmlException. Other exceptions
            // propagate.
            XmlDocument ret = null;
            try
            {
                ret = CreateGeoFile();
            }
            catch (XmlException ex)
            {
                string s = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Load an xml file as the current geo tree. The file should be in the Siguard
        /// Graphic configuration(".cfg") notation. 
        /// </summary>
        /// <param name="xmlDoc"></param>
        public void SetGeneration(XmlDocument xmlDoc)
        {
            // Rebuilds the tree from an in-memory document. Unlike LoadGeoConfiguration it reads
            // only types, items and views, so the web server, icon path and version settings keep
            // their current values.
            try
            {
                // Clear also empties m_GeoAppConfigs, and nothing here refills it, so
                // CreateRootView adds no application folders after this call.
                Clear();
                // Types must come before items, because ExtractGeoItems looks up each item's type
                // by id. Items must come before views, because view references are resolved to
                // already loaded items.
                ExtractGeoItemTypes(xmlDoc);
                ExtractGeoItems(xmlDoc);
                ExtractGeoViews(xmlDoc);
                CreateRootView();
            }
            catch (XmlException ex)
            {
                string s = ex.Message;
            }
        }
        /// <summary>
        /// Clears all configurations.
        /// </summary>
        public void Clear()
        {
            // Empties the item, object, type, view, application-config and application
            // dictionaries. It does not reset m_RootGeoView, m_TempDoc, the cached GeoItemTypes
            // element, the layer flags, the web server data or m_LastId.
            m_GeoItems.Clear();
            m_GeoObjects.Clear();
            m_GeoItemTypes.Clear();
            m_GeoViews.Clear();
            m_TempView = null;
            m_GeoAppConfigs.Clear();            
            // Only m_GeoApplications is cleared under its lock. The other dictionaries are cleared
            // without one.
            lock (m_GeoApplications)
            {
                m_GeoApplications.Clear();
            }
        }
        #region Action of Editor
        /// <summary>
        /// Creates a new Item instance depending on the properties based on the properties
        /// of a GeoItemEdit.
        /// </summary>
        /// <param name="properties">Properties for the new geo Item.</param>
        /// <param name="parent">Parent view within which the new item is created.</param>
        /// <param name="order">Order of the new Item in the parentView</param>
        /// <returns>Reference to the IGeoItem that was created based on the properties.</returns>
        public IxGeoItem CreateItem(IxGeoItemProperties properties, IxGeoViewProperties parent, int order)
        {
            // An unknown parent Id gives null here, and the item is then built but never added to
            // the tree.
            IxGeoViewEdit parentView = GetViewFromProperty(parent);
            // AutoCompleteTypeId maps an empty TypeId to the first loaded type. The dictionary
            // indexer throws KeyNotFoundException for any other id that is not loaded.
            IxGeoItemType type = m_GeoItemTypes[AutoCompleteTypeId(properties.TypeId)];
            // AutoCompleteItemProperties fills in a missing name, displayed name and id on the
            // caller's properties object itself before the factory uses it.
            IxGeoItemEdit  item = m_Factory.CreateItem(AutoCompleteItemProperties(properties), type);

            // The item is still returned when the parent is missing, but it is then absent from
            // m_GeoItems and m_GeoObjects, so later lookups by Id won't find it.
            if (item != null && parentView != null)
            {
                lock (m_GeoItems)
                {
                    parentView.addChild(item,order);
                    // Dictionary.Add throws ArgumentException if the Id is already in use. An Id
                    // produced by CreateUniqueId is checked against views, items and application
                    // sub-items beforehand.
                    m_GeoItems.Add(item.Properties.Id, item);
                    m_GeoObjects.Add(item.Properties.Id, item);
                    // cmd_Show runs only after the item is in both dictionaries, so
                    // GetCommandObjectOfId already finds it when the show command runs.
                    item.cmd_Show();
                }
            }
            
            return item;
        }

        /// <summary>
        /// Delete the item with the given properties.
        /// </summary>
        /// <param name="properties">Properties of item that is to be deleted.</param>
        public void DeleteItem(IxGeoItemProperties properties)
        {
            // Looks the item up by properties.Id only. Nothing happens if no item has that Id.
            IxGeoItemEdit item = GetItemFromProperty(properties);
            
            if (item != null)
            {
                //remove me from all my parents
                foreach(IxGeoViewEdit oldParent in m_GeoViews.Values)
                {
                    if (oldParent.hasGeoItem(item))
                    {
                        oldParent.removeChild(item);
                    }
                }
                
                lock(m_GeoItems)
                {
                    m_GeoItems.Remove(properties.Id);
                    // cmd_Delete is called before the entry is removed, because the command object
                    // is fetched through the same id. The indexer throws if the item has no entry
                    // in m_GeoObjects.
                    m_GeoObjects[properties.Id].cmd_Delete();
                    m_GeoObjects.Remove(properties.Id);
                }
            }
        }
        /// <summary>
        /// Move an item within the tree.
        /// </summary>
        /// <param name="properties">Properties of the item to be moved.</param>
        /// <param name="newParent">New parent view of this item.</param>
        public void MoveItem(IxGeoItemProperties properties, IxGeoViewProperties NewParent )
        {
            // Does nothing unless both the item and the new parent are registered under their Ids.
            IxGeoItemEdit item = GetItemFromProperty(properties);
            IxGeoViewEdit newParentView = GetViewFromProperty(NewParent);
            if (item != null && newParentView != null)
            {
                //remove me from all my parents
                foreach (IxGeoViewEdit oldParent in m_GeoViews.Values)
                {
                    if (oldParent.hasGeoItem(item))
                    {
                        oldParent.removeChild(item);
                    }
                }
                // Position -1 is passed, the same value CreateView and ImportKml use to append.
                newParentView.addChild(item,-1);
            }
        }

        /// <summary>
        /// Update Properties of the item with the given properties.
        /// </summary>
        /// <param name="properties">New Properties</param>
        /// <param name="leave">Finished edit (true) or not(false)</param>
        public void UpdateProperties(IxGeoItemProperties properties, bool leave)
        {
            // Copies the passed properties into the registered item, then asks its command object
            // to update. The indexer throws if the Id is known to m_GeoItems but not to
            // m_GeoObjects.
            IxGeoItemEdit itemEdit = GetItemFromProperty(properties);

            if (itemEdit != null)
            {
                itemEdit.SetProperties(properties);
                m_GeoObjects[properties.Id].cmd_Update();
            }
        }
        /// <summary>
        /// Update Properties of the item with the given properties.
        /// </summary>
        /// <param name="properties">New Properties</param>
        /// <param name="leave">Finished edit (true) or not(false)</param>
        public void UpdateProperties(IxGeoViewProperties properties, bool leave)
        {
            // For views only the properties are copied; unlike the item overload, no update
            // command is sent.
            IxGeoViewEdit itemEdit = GetViewFromProperty(properties);

            if (itemEdit != null)
            {
                itemEdit.SetProperties(properties);
            }
        }
        /// <summary>
        /// Creates a GeoView and adds it below the view with the given parent properties.
        /// </summary>
        /// <param name="properties">New GeoViews properties.</param>
        /// <param name="parent">Properties of the the views parent.</param>
        /// <param name="order">Order within parent views childrenlist.</param>
        /// <returns>IGeoView of the created GeoView</returns>
        public IxGeoView CreateView(IxGeoViewProperties properties, IxGeoViewProperties parent, int order)
        {
            // The Id is cleared so that AutoCompleteViewProperties always assigns a new numeric
            // id, whatever id the caller passed.
            properties.Id = "";
            IxGeoViewEdit parentView = GetViewFromProperty(parent);
            if (parentView == null)
            {
                // An unknown or missing parent makes the new view a child of the root view. The
                // root must already exist.
                parentView = m_RootGeoView;
            }
            
            IxGeoViewEdit view = m_Factory.CreateView(AutoCompleteViewProperties(properties));
            // properties.Id now holds the generated id, because AutoCompleteViewProperties changed
            // the same object the factory received.
            m_GeoViews.Add(properties.Id, view);
            m_GeoObjects.Add(properties.Id, (IxGeoObjectCommands)view);
            // The view is appended with position -1.
            parentView.addChild(view, -1);

            return view;
        }

        /// <summary>
        /// Delete the GeoView with the given properties, and all children of the view.
        /// Do not delete the properties.
        /// </summary>
        /// <param name="properties"></param>
        public void DeleteView(IxGeoViewProperties properties)
        {
            // First detaches the view from every view that lists it as a child, then removes it
            // and its whole subtree from the dictionaries. The properties object itself is left
            // unchanged.
            IxGeoViewEdit view = GetViewFromProperty(properties);
            if (view != null)
            {
                //remove me from all my parents
                foreach (IxGeoViewEdit oldParent in m_GeoViews.Values)
                {
                    if (oldParent.hasGeoView(view))
                    {
                        oldParent.removeChild(view);
                    }
                }
                //delete me and my children
                DeleteViewRek(view);
            }
        }
        /// <summary>
        /// Move the GeoView with the given Properties to a new Parent.
        /// </summary>
        /// <param name="properties">GeoView properties</param>
        /// <param name="newParent">Properties of new parent</param>
        public void MoveView(IxGeoViewProperties properties, IxGeoViewProperties newParent)
        {
            // Does nothing unless both the view and the new parent are registered. The view may be
            // detached from several parents before it is appended once under the new one.
            IxGeoViewEdit view = GetViewFromProperty(properties);
            IxGeoViewEdit newParentView = GetViewFromProperty(newParent);

            if (view != null && newParentView != null)
            {
                //remove me from all my parents
                foreach (IxGeoViewEdit oldParent in m_GeoViews.Values)
                {
                    if (oldParent.hasGeoView(view))
                    {
                        oldParent.removeChild(view);
                    }
                }
                newParentView.addChild(view,-1);
            }
        }
        /// <summary>
        /// Adds a new temporary document.
        /// </summary>
        /// <param name="FileName">Name of the file to be added.</param>
        public void AddTemporaryDocument(string FileName)
        {
            // Any previous temporary view is detached from the root first. This needs
            // m_RootGeoView to exist whenever m_TempView is set.
            if (m_TempView != null)
            {
                m_RootGeoView.removeChild(m_TempView);
            }
           
            // If the file does not exist, m_TempDoc keeps its previous value.
            if (System.IO.File.Exists(FileName))
            {
                m_TempDoc = new XmlDocument();
                // With a null resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                m_TempDoc.XmlResolver = null;
                m_TempDoc.Load(FileName);
            }
        }
        /// <summary>
        /// Remove the temporary document.
        /// </summary>
        public void RemoveTemporaryDocument()
        {
            // Detaches the temporary view from the root and drops the loaded document, but leaves
            // m_TempView set.
            if (m_TempView != null)
            {
                m_RootGeoView.removeChild(m_TempView);
            }
            m_TempDoc = null;
        }

        /// <summary>
        /// Depth-first: all sub-views are handled before this view's items and the view itself, so
        /// every descendant leaves the dictionaries. Items are removed without calling cmd_Delete,
        /// unlike DeleteItem. The ContainsKey checks let an item shared by two deleted views be met
        /// twice without error.
        /// </summary>
        private void DeleteViewRek(IxGeoView geoView)
        {
            foreach (IxGeoView subView in geoView.childrenViews)
            {
                DeleteViewRek(subView);
            }
            foreach (IxGeoItem subItem in geoView.childrenItems)
            {
                if (m_GeoItems.ContainsKey(subItem.Properties.Id))
                {
                    lock (m_GeoItems)
                    {
                        m_GeoItems.Remove(subItem.Properties.Id);
                    }
                }
                if (m_GeoObjects.ContainsKey(subItem.Properties.Id))
                {
                    m_GeoObjects.Remove(subItem.Properties.Id);
                }
            }
            if (m_GeoViews.ContainsKey(geoView.Properties.Id))
            {
                // Locks m_GeoViews here, while the m_GeoObjects removals below run without a lock.
                lock (m_GeoViews)
                {
                    m_GeoViews.Remove(geoView.Properties.Id);
                }
            }
            if (m_GeoObjects.ContainsKey(geoView.Properties.Id))
            {
                m_GeoObjects.Remove(geoView.Properties.Id);
            }
        }





        #endregion


        #region Provider of properties

        /// <summary>
        /// Get the root GeoView.
        /// </summary>
        public IxGeoView RootView
        {
            // Null until CreateRootView has run, and set back to null by Dispose.
            get { return m_RootGeoView; }
        }
        /// <summary>
        /// List all available geo item types.
        /// </summary>
        public IEnumerable<IxGeoItemType> GeoItemTypes
        {
            get
            {
                // Returns the live value collection, so it reflects later loads. Enumerating it
                // while a load runs throws.
                return m_GeoItemTypes.Values;
            }
        }

        /// <summary>
        /// List of all views currently in the tree.
        /// </summary>
        public IEnumerable<IxGeoView> Views
        {
            get
            {
                // Copies the views into a new list, so the caller can iterate it while m_GeoViews
                // changes.
                List<IxGeoView> listGeoView = new List<IxGeoView>();
                foreach(IxGeoViewEdit item in m_GeoViews.Values)
                {
                    listGeoView.Add(item);
                }
                return listGeoView;
            }
        }


        /// <summary>
        /// Properties of GeoItemService
        /// </summary>
        public GeoWebServerData GeoWebServerData
        { 
            // Returns the instance itself, so changes a caller makes to it are seen by later
            // serialization and view creation.
            get { return m_GeoWebServerData; }
        }

        /// <summary>
        /// Get the geo view with the given name.
        /// </summary>
        /// <param name="ViewName">Name of geo view.</param>
        /// <returns></returns>
        public IxGeoView GetView(string ViewName)
        {
            // Matches on the view's Name, not its Id, and returns null when nothing matches.
            return FindGeoView(ViewName);
        }

        /// <summary>
        /// All possible layers of google earth.
        /// </summary>
        public IDictionary<string, bool> GoogleEarthLayer
        {
            get
            {
                // Returns the dictionary itself, so callers can switch the layer flags directly.
                return m_AvailiableGoogleEarthLayer;
            }
        }

        /// <summary>
        /// Find all geo items containing the given measurement ids.
        /// </summary>
        /// <param name="MeasurementIds">Set of measurement ids.</param>
        /// <returns>Geo items containing one of the ids.</returns>
        public IEnumerable<IxGeoItem> GetGeoItemsWithMeasurementIds(IEnumerable<long> MeasurementIds)
        {
            return null;
        }

        /// <summary>
        /// Get all items of the geo view with the given name.
        /// </summary>
        /// <param name="ViewName">Name of geo view.</param>
        /// <returns>Items of geo view.</returns>
        public IEnumerable<IxGeoItem> GetItemsOfView(string ViewName)
        {
            // Finds the view by Name. A name that no view has gives null, and reading
            // childrenItems then throws NullReferenceException.
            IxGeoView view = FindGeoView(ViewName);
            return view.childrenItems;
        }

        /// <summary>
        /// Return the list of Items contained in the given polygon.
        /// </summary>
        /// <param name="Polygon">The polygon.</param>
        /// <returns>List of items within the polygon.</returns>
        public IEnumerable<IxGeoItem> GetGeoItemsOfArea(IEnumerable<GPSData> Polygon)
        {
            // Only views marked IsSelectable take part. An item that sits in two selectable views
            // appears twice in the result.
            List<IxGeoItem> lItem = new List<IxGeoItem>();
            foreach(IxGeoViewEdit view in m_GeoViews.Values)
            {
                if (view.Properties.IsSelectable)
                {
                    lItem.AddRange(view.itemsInArea(Polygon));
                }
            }
            return lItem;
        }

        /// <summary>
        /// Get the items of a given point.
        /// </summary>
        /// <param name="gps">The given point.</param>
        /// <returns></returns>
        public IEnumerable<IxGeoItem> GetGeoItemsOfPoint(GPSData gps)
        {
            return new List<IxGeoItem>();
        }

        /// <summary>
        /// Get all geouitems of type substation with one of the given measurement ids.
        /// </summary>
        /// <param name="measurementIds">List of measurement ids.</param>
        /// <returns></returns>
        public IEnumerable<IxGeoItem> GetSubstationsFromMeasurements(IEnumerable<long> measurementIds)
        {
            // Each item is added at most once: the inner loop breaks after the first matching id.
            // For example, measurementIds {5, 9} and an item of type "Substation" holding [9, 5]
            // gives one entry. The type name comparison is exact and case-sensitive.
            List<IxGeoItem> lItem = new List<IxGeoItem>();
            foreach (KeyValuePair<string, IxGeoItemEdit> item in m_GeoItems)
            { 
                   // measurementIds is enumerated once per geo item, so a lazily computed sequence
                   // is evaluated again for each item.
                   foreach(long id in measurementIds)
                   {
                       if (item.Value.GeoItemType.Properties.Name == "Substation" && item.Value.Properties.MeasurementIds.Contains(id))
                       {
                          lItem.Add(item.Value);
                          break;
                       }
                   }
            }
            return lItem;
        }
        /// <summary>
        /// Check if the given point is conatined by the given polygon. If the point is part of the polygon
        /// the result is also true.
        /// </summary>
        /// <param name="point">Geodata of the point.</param>
        /// <param name="Polygon">Geodata of the polygon.</param>
        /// <returns>True if the point is contained, false if not.</returns>
        private bool Contains(GPSData point, IEnumerable<GPSData> Polygon) 
        {         
  
            bool isInside = false;

            foreach(GPSData dataPoint1 in Polygon)
            {
                foreach (GPSData dataPoint2 in Polygon)
                {
                    if (dataPoint1 != dataPoint2)
                    {
                        if ((dataPoint1.Lat < point.Lat && dataPoint2.Lat >= point.Lat) || (dataPoint2.Lat < point.Lat && dataPoint1.Lat >= point.Lat))
                        {
                            if ( (dataPoint1.Lon + (point.Lat - dataPoint1.Lat)) / (dataPoint2.Lat-dataPoint1.Lat) * (dataPoint2.Lon - dataPoint1.Lon) < point.Lon  )
                            {
                                isInside = !isInside;
                            }
                        }
                    }
                }
            }

            return isInside; 
        }
        #region OverlayProvider

        /// <summary>
        /// Get all layers within the given view.
        /// </summary>
        /// <param name="ViewName">Name of geo view.</param>
        /// <returns>List of layers.</returns>
        public IEnumerable<string> GetLayers(string ViewName)
        {
            // Collects the Name of every view in m_GeoViews, in dictionary order. Two views with
            // the same name give the name twice.
            List<string> lLayer = new List<string>();
            foreach (IxGeoView view in m_GeoViews.Values)
            { 
                lLayer.Add(view.Properties.Name);
            }
            return lLayer;
        }

        /// <summary>
        /// All names of geo views currently in the tree.
        /// </summary>
        public IEnumerable<string> ViewNames
        {
            get
            {
                // Builds a new list on each access, with the same content as GetLayers.
                List<string> names = new List<string>();
                foreach (IxGeoView view in m_GeoViews.Values)
                {
                    names.Add(view.Properties.Name);
                }
                return names;
            }
        }

        /// <summary>
        /// Get the geo command object for a given id.
        /// </summary>
        /// <param name="Id">Id of geo item or view.</param>
        /// <returns>Command object.</returns>
        public IxGeoObjectCommands GetCommandObjectOfId(string Id)
        {
            // Returns the command object of an item or view with this id, or null. Application
            // folders are never added to m_GeoObjects, so their ids give null.
            if (m_GeoObjects.ContainsKey(Id))
            {
                return m_GeoObjects[Id];
            }

            return null;
        }

        public GeoService GeoService
        {
            // The GeoService passed to the constructor.
            get { return m_GeoService; }
        }

        public IDictionary<string, IGeoApplicationConfig> GeoAppConfigs
        {
            // Live dictionary, filled by ExtractApplicationConfiguration and emptied by Clear.
            // CreateRootView adds one folder per key.
            get { return m_GeoAppConfigs; }
        }
        public IDictionary<string, IGeoApplication> GeoApplications
        {
            // Live dictionary. This class locks on it when clearing, adding and scanning, so code
            // that changes it elsewhere must lock the same object to stay consistent with those
            // paths.
            get { return m_GeoApplications; }
        }

        #endregion 
        #endregion
        #region private methods
        /// <summary>
        /// Get the view with the given properties.
        /// </summary>
        /// <param name="props">Select of view</param>
        /// <returns>View</returns>
        private IxGeoViewEdit GetViewFromProperty(IxGeoViewProperties props)
        {
            // The lookup uses props.Id only. A null props throws NullReferenceException.
            if (m_GeoViews.ContainsKey(props.Id))
            {
                return m_GeoViews[props.Id];
            }
            return null;
        }
        /// <summary>
        /// Get the item with the given properties.
        /// </summary>
        /// <param name="props">Select of item</param>
        /// <returns>Item</returns>
        private IxGeoItemEdit GetItemFromProperty(IxGeoItemProperties props)
        {
            // Same lookup as GetViewFromProperty, for items.
            if (m_GeoItems.ContainsKey(props.Id))
            {
                return m_GeoItems[props.Id];
            }
            return null;
        }

        /// <summary>
        /// Currently used for display of all items on the map.
        /// </summary>
        public List<IxGeoItem> GeoItems
        {
            get
            {
                // Copies the current items into a new list, so the caller may keep it while items
                // are added or removed.
                List<IxGeoItem> geoItem = new List<IxGeoItem>();
                foreach (KeyValuePair<string, IxGeoItemEdit> item in m_GeoItems)
                {
                    geoItem.Add(item.Value);
                }
                return geoItem;
            }
        }

        /// <summary>
        /// Create the root geo view.
        /// </summary>
        private void CreateRootView()
        {
            // m_RootGeoView is cleared first, so it is null while the root is rebuilt.
            m_RootGeoView = null;
            if (!m_GeoViews.ContainsKey("root"))
            {
                // Built when no view is keyed "root": the factory makes the root properties from
                // the web server Href.
                m_RootGeoViewData = m_Factory.CreateRootView(m_GeoWebServerData.Href);

                IEnumerable<IxGeoItemEdit> lItems = null;
                
                // The root gets no items and is passed every view currently in m_GeoViews,
                // including nested views, as its view collection.
                m_RootGeoView = new GeoView(m_RootGeoViewData, lItems, m_GeoViews.Values);
                lock (m_GeoViews)
                {
                    // The new root is stored under its Name, not its Id, and is added after the
                    // collection above was taken.
                    m_GeoViews.Add(m_RootGeoViewData.Name, m_RootGeoView);
                }
            }
            else
            {
                // A view loaded with key "root" is reused as the root, and its NetworkLink is
                // overwritten each time.
                m_GeoViews["root"].Properties.NetworkLink = "SiguardUI.kml";
                m_RootGeoView = m_GeoViews["root"];
            }
            //Generate Application references for the tree.    
            //GeoApplication after views have been generated 
            foreach (string appName in m_GeoAppConfigs.Keys)
            {
                //Do not create forced application folders
                if (!m_GeoApplications.ContainsKey(appName))
                {
                    // Only applications that have a config and no folder yet get one, so
                    // rebuilding the root does not add a second folder for the same application.
                    CreateApplicationFolder(appName);
                }
            }

            // Created after the tree and the folders exist, so the checker is handed a complete
            // configuration. A new checker is created on every call.
            m_GeoConsistency = new GeoConsistency(this);
        }

        /// <summary>
        /// Builds a folder type and a folder item for one application. Its id is the application
        /// name plus "Folder", so "PSR" gives "PSRFolder". Only "PSR" and "ISD" produce a folder
        /// object here. The folder goes into the tree and into m_GeoApplications, but not into
        /// m_GeoItems or m_GeoObjects.
        /// </summary>
        private void CreateApplicationFolder(string applicationName)
        {
            // The application name serves as both id and name of the folder type, with geometry
            // "Folder".
            IxGeoItemTypeProperties fodlerProp = new GeoItemTypeProperties(applicationName, applicationName, "Folder");
            IxGeoItemType folderType = new GeoItemType(fodlerProp, null);
            IxGeoItemProperties folderItem = new GeoItemProperties();
            folderItem.Id = applicationName + "Folder";
            folderItem.Name = applicationName + "Folder";
            folderItem.Description = applicationName + "FolderDesc";
            folderItem.DisplayedName = applicationName;
            folderItem.IsDecoration = false;
            folderItem.IsSelectable = false;
            folderItem.IsHiddenOnStart = false;
            // The folder accepts up to 50000 coordinates.
            folderItem.MaxCoordinates = 50000;
            folderItem.TypeId = applicationName;
            folderItem.TypeName = applicationName;
            IxGeoItemEdit appItem = null;
            switch(applicationName)
            {
                case "PSR":
                    appItem = new PsrGeoItem(this, folderItem, folderType);
                    break;
                case "ISD":
                    appItem = new IsdGeoItem(this, folderItem, folderType);
                    break;
            }
            //View where it should be inserted.
            KeyValuePair<string, IxGeoViewEdit> view = m_GeoViews.ElementAt(0);
            // The folder is inserted at position 0 of the first entry in m_GeoViews' enumeration.
            // That entry is not looked up as the root by key or name.
            view.Value.addChild(appItem,0);           
            //Add to the dictionary for later configurations/tasks
            lock (m_GeoApplications)
            {
                // Dictionary.Add throws if the application already has a folder. CreateRootView
                // checks ContainsKey before calling.
                m_GeoApplications.Add(applicationName, (IGeoApplication)appItem);
            }
        }
        /// <summary>
        /// Loads configuration from given filename.
        /// </summary>
        /// <param name="FileName">Name of configuration file.</param>
        private void LoadGeoConfiguration(string FileName)
        {
            // Clearing first means each file replaces the items, views and types of the one
            // before.
            Clear();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // A missing file or malformed XML throws here. LoadConfguration does not catch it, so
            // the caller sees the exception.
            xmlDoc.Load(FileName);

            // The order matters. The web server data must be read before views take its Href. The
            // icon path must be set before item types expand %IconPath%. Types must be read before
            // items, and items before views.
            ExtractGeoConfiguration(xmlDoc);
            ExtractWebServerProperties(xmlDoc);
            ExtractEngineerConfiguration(xmlDoc);
            ExtractSiguardConfiguration(xmlDoc);
            ExtractApplicationConfiguration(xmlDoc);
            ExtractGoogleEarthLayer(xmlDoc);
            ExtractGeoItemTypes(xmlDoc);
            ExtractGeoItems(xmlDoc);
            ExtractGeoViews(xmlDoc);
   
            return;
        }

        private void ExtractGeoConfiguration(XmlDocument xmlDoc)
        {
            XmlNodeList xmlNodes;
            // GetElementsByTagName searches the whole document, so GeoConfiguration elements are
            // matched at any depth.
            xmlNodes = xmlDoc.GetElementsByTagName("GeoConfiguration");

            if (xmlNodes != null)
            {
                foreach ( XmlNode subnode in xmlNodes )
                {
                    for (int i = 0; i < subnode.Attributes.Count;i++ )
                    {
                        if (subnode.Attributes[i].Name == "Version")
                        {
                            // Later GeoConfiguration elements overwrite earlier values.
                            m_Version = subnode.Attributes[i].Value;
                        }
                    }
                }
            }
        }

        private void ExtractSiguardConfiguration(XmlDocument xmlDoc)
        {
            XmlNodeList xmlNodes;
            // Shares the element name with ExtractWebServerProperties. Both scan every
            // SiguardUIConfiguration element, which matches the two separate elements with this
            // name that CreateGeoFile writes.
            xmlNodes = xmlDoc.GetElementsByTagName("SiguardUIConfiguration");

            if (xmlNodes != null)
            {
                foreach (XmlNode subnode in xmlNodes)
                {
                    for (int i = 0; i < subnode.Attributes.Count; i++)
                    {
                        if (subnode.Attributes[i].Name == "IconPath")
                        {
                             m_SiguardIconPath = subnode.Attributes[i].Value;
                             // %InstallPath% is replaced by the current working directory. For
                             // example, "%InstallPath%\Icons" with the working directory C:\App
                             // becomes C:\App\Icons.
                             m_SiguardIconPath = m_SiguardIconPath.Replace("%InstallPath%", GetInstPath());
                        }
                    }
                }
            }
        }
        private void ExtractEngineerConfiguration(XmlDocument xmlDoc)
        {
            XmlNodeList xmlNodes;
            xmlNodes = xmlDoc.GetElementsByTagName("EngineerConfiguration");

            if (xmlNodes != null)
            {
                foreach (XmlNode subnode in xmlNodes)
                {
                    for (int i = 0; i < subnode.Attributes.Count; i++)
                    {
                        if (subnode.Attributes[i].Name == "IconPath")
                        {
                            // Stored as read, with no %InstallPath% substitution.
                            m_EngineeringIconPath = subnode.Attributes[i].Value;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The layer flags keep the values set in the constructor.
        /// </summary>
        private void ExtractGoogleEarthLayer(XmlDocument xmlDoc)
        {
            
        }
        /// <summary>
        /// Update properties fo Geoservice. Default is Loacl, 8080 and "SiguardUI". Will be overwritten if new propertoes are found.
        /// </summary>
        /// <param name="xmlDoc">Configuration xmlDoc.</param>
        private void ExtractWebServerProperties(XmlDocument xmlDoc)
        {
            //Default values
            m_GeoWebServerData.Binding = "Local";
            // The defaults are restored on every load, so a file without these attributes does not
            // inherit settings from the previous file. The service name default here is
            // "SiguardUI", while the constructor uses "SiguardEngineer".
            m_GeoWebServerData.Port = 8080;
            m_GeoWebServerData.ServiceName = "SiguardUI";
            
            XmlNodeList xmlNodes;
            xmlNodes = xmlDoc.GetElementsByTagName("SiguardUIConfiguration");

            if(xmlNodes != null)
            {
                foreach(XmlNode subnode in xmlNodes)
                {
                    for(int i=0; i < subnode.Attributes.Count; i++)
                    {
                        if (subnode.Attributes[i].Name == "Port")
                        {
                            
                            // TryParse sets iPort to 0 when it fails, so the fallback 10034 has to
                            // be assigned again in the failure branch. "9000" gives 9000, and
                            // "90x" gives 10034.
                            int iPort = 10034;
                            bool retParse;
                            retParse = int.TryParse(subnode.Attributes[i].Value,out iPort);
                            if(!retParse)
                            {
                                m_GeoWebServerData.Port = 10034;
                            }
                            else
                            {
                                m_GeoWebServerData.Port = iPort;
                            }                            
                        }
                        else if (subnode.Attributes[i].Name == "ServiceName")
                        {
                            // Values are taken as written, and a later matching attribute
                            // overwrites an earlier one.
                            m_GeoWebServerData.ServiceName = subnode.Attributes[i].Value;

                        }
                        else if (subnode.Attributes[i].Name == "Binding")
                        {
                            m_GeoWebServerData.Binding = subnode.Attributes[i].Value;
                        }
                    }
                }
            }
        
        }
        /// <summary>
        /// Extract the geotype xml subtree from the given xml document. 
        /// Cache the tree for serialization (when generation is saved).
        /// </summary>
        /// <param name="xmlDoc"></param>
        private void ExtractGeoItemTypes(XmlDocument xmlDoc)
        { try
            {
                XmlNodeList xmlNodes;
                xmlNodes = xmlDoc.GetElementsByTagName("GeoItemTypes");
                // The first GeoItemTypes element is kept as loaded. SerializeGeoTypes writes this
                // cached subtree back instead of building types from m_GeoItemTypes. Clear does
                // not reset the cache, so a document without this element leaves the previous
                // cache in place.
                if (xmlNodes.Count > 0)
                {
                    m_CurrentLoadedGeoItemTypes = (XmlElement)xmlNodes[0];
                }

                xmlNodes = xmlDoc.GetElementsByTagName("GeoItemType");

                if (xmlNodes != null)
                {
                    // These are declared once, outside the loop. A GeoItemType missing an
                    // attribute takes the value from the previous type: after id="A" name="Line",
                    // a following type with only id="B" gets the name "Line".
                    string id = "";
                    string name = "";
                    string geom = "";
                    foreach (XmlNode subnode in xmlNodes)
                    {
                        if (subnode.NodeType == XmlNodeType.Element && subnode.Name == "GeoItemType")
                        {
                            for (int i = 0; i < subnode.Attributes.Count; i++)
                            {
                                if (subnode.Attributes[i].Name == "id")
                                {
                                    id = subnode.Attributes[i].Value;
                                }
                                else if (subnode.Attributes[i].Name == "name")
                                {
                                    name = subnode.Attributes[i].Value;
                                }
                                else if (subnode.Attributes[i].Name == "GeometryType")
                                {
                                    geom = subnode.Attributes[i].Value;
                                }

                            }
                            GeoItemTypeProperties properties = new GeoItemTypeProperties(id, name, geom);

                            // Stays null when the type has no StyleSets child, and is then passed
                            // as null to GeoItemType.
                            IEnumerable<IxGeoItemStyle> styles = null;
                            foreach (XmlNode subsubnode in subnode.ChildNodes)
                            {
                                if (subsubnode.NodeType == XmlNodeType.Element)
                                {
                                    if (subsubnode.Name == "Engineer")
                                    {
                                        // The type id is used as the key prefix for the icons, so
                                        // icon names from different types don't collide.
                                        properties.Images = ExtractImageList(id, (XmlElement)subsubnode);
                                        properties.HelpString = ExtractHelpString((XmlElement)subsubnode);
                                        properties.ToolTip = ExtractToolTip((XmlElement)subsubnode);
                                    }
                                    else if (subsubnode.Name == "Geometry")
                                    {
                                        properties.GeometryProperties = ExtractGeometryProperties((XmlElement)subsubnode);
                                    }
                                    else if (subsubnode.Name == "Region")
                                    {
                                        // A Region child sets the type's level of detail.
                                        properties.LevelOfDetail = new LOD((XmlElement)subsubnode);
                                    }
                                    else if (subsubnode.Name == "StyleSets")
                                    {
                                        List<string> styleNames = new List<string>();

                                        // ExtractGeoStyles returns null only after an
                                        // XmlException. StyleNames is then an empty list.
                                        styles = ExtractGeoStyles((XmlElement)subsubnode);
                                        if (styles != null)
                                        {
                                            foreach (IxGeoItemStyle style in styles)
                                            {
                                                styleNames.Add(style.Id);
                                            }
                                        }
                                        properties.StyleNames = styleNames;
                                    }
                                }
                            }
                            GeoItemType itemType = new GeoItemType(properties, styles);

                            // A repeated type id throws ArgumentException. That is not an
                            // XmlException, so the catch below does not handle it and the load
                            // fails.
                            m_GeoItemTypes.Add(itemType.Properties.Id, itemType);
                        }
                    }
                }
            }
            catch (XmlException ex)
            {
                string s = ex.Message;
            }   
        }
        /// <summary>
        /// Searches every Icon element below the Engineer element. %IconPath% is replaced by the
        /// expanded UI icon path, so ExtractSiguardConfiguration must run first. Files that don't
        /// exist are skipped without notice.
        /// </summary>
        private System.Windows.Forms.ImageList ExtractImageList(string TypeId, XmlElement subnode)
        {
            System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
            XmlNodeList xmlNodes = subnode.GetElementsByTagName("Icon");

            if (xmlNodes != null)
            {
                string iconFile = "";
                string iconKey = "";
                foreach (XmlNode icon in xmlNodes)
                {
                    if (icon.NodeType == XmlNodeType.Element)
                    {
                        iconFile = icon.InnerText;
                        iconFile = iconFile.Replace("%IconPath%", m_SiguardIconPath);
                        // The key is the type id, an underscore and the value of the icon's first
                        // attribute. Type "T1" with first attribute "small" gives "T1_small". An
                        // Icon element without attributes throws here.
                        iconKey = TypeId + '_' + icon.Attributes[0].Value; 
                        if (System.IO.File.Exists(iconFile))
                        {
                            // Image.FromFile keeps the file open for as long as the image is
                            // alive.
                            imageList.Images.Add(iconKey, System.Drawing.Image.FromFile(iconFile));
                        }
                    }
                }

            }
            return imageList;
        }
        /// <summary>
        /// Returns the text of the first HelpText element at any depth below the node, or an empty
        /// string if there is none.
        /// </summary>
        private string ExtractHelpString(XmlElement subnode)
        {
            XmlNodeList xmlNodes = subnode.GetElementsByTagName("HelpText");
            if (xmlNodes != null)
            { 
                foreach(XmlNode node in xmlNodes)
                {
                    if(node.NodeType == XmlNodeType.Element)
                    {
                        return node.InnerText;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Same search as ExtractHelpString, for ToolTipText.
        /// </summary>
        private string ExtractToolTip(XmlElement subnode)
        {
            XmlNodeList xmlNodes = subnode.GetElementsByTagName("ToolTipText");
            if (xmlNodes != null)
            {
                foreach (XmlNode node in xmlNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        return node.InnerText;
                    }
                }
            }
            return "";
        }
        private void ExtractGeoItems(XmlDocument xmlDoc)
        {
            try
            {
                // GeoItem elements are found at any depth of the document, not only under a
                // GeoItems container.
                XmlNodeList xmlNodes = xmlDoc.GetElementsByTagName("GeoItem");
                
                if (xmlNodes != null)
                {
                    foreach (XmlNode subnode in xmlNodes)
                    {
                        if (subnode.NodeType == XmlNodeType.Element && subnode.Name == "GeoItem")
                        {
                            GeoItemProperties properties = new GeoItemProperties();
                            bool displayedNameSet = false;
                            for (int i = 0; i < subnode.Attributes.Count; i++)
                            {
                                if (subnode.Attributes[i].Name == "id")
                                {
                                    properties.Id = subnode.Attributes[i].Value;
                                }
                                else if (subnode.Attributes[i].Name == "name")
                                {
                                    properties.Name = subnode.Attributes[i].Value;
                                }
                                else if (subnode.Attributes[i].Name == "GeoItemType")
                                {
                                    properties.TypeId = subnode.Attributes[i].Value;
                                }
                                else if (subnode.Attributes[i].Name == "displayedName")
                                {
                                    displayedNameSet = true;
                                    properties.DisplayedName = subnode.Attributes[i].Value;
                                }
                            }
                            //Display name standard name
                            if(!displayedNameSet)
                            {
                                // Without a displayedName attribute the item shows its name. An
                                // attribute present with an empty value is kept empty.
                                properties.DisplayedName = properties.Name;
                            }

                            foreach (XmlNode subsubnode in subnode.ChildNodes)
                            {
                                if (subsubnode.NodeType == XmlNodeType.Element)
                                {
                                    if (subsubnode.Name == "coordinates")
                                    {
                                        // Each coordinates element is passed to AddCoordinate with
                                        // position -1, in document order.
                                        properties.AddCoordinate(-1, subsubnode.InnerText);
                                    }                                  
                                    else if(subsubnode.Name == "ChannelReferences")
                                    {
                                        // Channel ids become measurement ids and PmuDevice ids
                                        // become PMU ids. Both are read from the same
                                        // ChannelReferences element.
                                        properties.MeasurementIds.AddRange(ExtractMeasuremenMatching((XmlElement)subsubnode));
                                        properties.PmuIds.AddRange(ExtractPmuDevices((XmlElement)subsubnode));
                                    }
                                    else if (subsubnode.Name == "LookAt")
                                    {
                                        properties.CameraInfo = new GeoCameraData((XmlElement)subsubnode);
                                    }
                                    else if (subsubnode.Name == "Region")
                                    {
                                        properties.LevelOfDetail = new LOD((XmlElement)subsubnode);
                                    }
                                    else if (subsubnode.Name == "description")
                                    {
                                        properties.Description = subsubnode.InnerText;
                                    }
                                    else if (subsubnode.Name == "snippet")
                                    {
                                        properties.Snippet = subsubnode.InnerText;
                                    }
                                }
                            }
                            // An unknown type id gives null, and the factory receives that null
                            // type.
                            IxGeoItemType type = FindGeoItemType(properties.TypeId);

                            IxGeoItemEdit item = m_Factory.CreateItem(properties, type);
                            
                            if (item != null)
                            {
                                if (m_GeoItems.ContainsKey(item.Properties.Id))
                                {
                                    // With a duplicate id, the first item read is kept and the
                                    // later one is only traced.
                                    System.Diagnostics.Trace.WriteLine("Error: " + item.Properties.Id + "Already exists, name: " + item.Properties.Name);
                                }
                                else
                                {
                                    lock (m_GeoItems)
                                    {
                                        m_GeoItems.Add(item.Properties.Id, item);
                                        m_GeoObjects.Add(item.Properties.Id, item);
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (XmlException ex)
            {
                string s = ex.Message;
            }

        }
        private void ExtractGeoViews(XmlDocument xmlDoc)
        {
            try
            {
                // Like items, GeoView elements are matched at any depth.
                XmlNodeList xmlNodes = xmlDoc.GetElementsByTagName("GeoView");
                
                if (xmlNodes != null)
                {
                    foreach (XmlNode subnode in xmlNodes)
                    {
                        if (subnode.NodeType == XmlNodeType.Element && subnode.Name == "GeoView")
                        {
                            GeoViewProperties properties = new GeoViewProperties();
                            // Every view gets the current web server Href.
                            // ExtractWebServerProperties must already have run for the Href to
                            // match this file.
                            properties.Href = m_GeoWebServerData.Href;
                            for (int i = 0; i < subnode.Attributes.Count; i++)
                            {
                                if (subnode.Attributes[i].Name == "id")
                                {
                                    properties.Id = subnode.Attributes[i].Value;
                                }
                                else if (subnode.Attributes[i].Name == "name")
                                {
                                    properties.Name = subnode.Attributes[i].Value;
                                }
                                else if (subnode.Attributes[i].Name == "NetworkLink")
                                {
                                    properties.NetworkLink = subnode.Attributes[i].Value;
                                }
                                else if (subnode.Attributes[i].Name == "Selectable")
                                {
                                    // Only "true" in any letter case sets the flag. Any other
                                    // value clears it, and a missing attribute leaves the
                                    // GeoViewProperties default.
                                    if (subnode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        properties.IsSelectable = true;
                                    }
                                    else
                                    {
                                        properties.IsSelectable = false;
                                    }

                                }
                                else if (subnode.Attributes[i].Name == "Permanent")
                                {
                                    if (subnode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        properties.IsDecoration = true;
                                    }
                                    else
                                    {
                                        properties.IsDecoration = false;
                                    }
                                }
                                else if (subnode.Attributes[i].Name == "Pushing")
                                {
                                    if (subnode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        properties.Pushing = true;
                                    }
                                    else
                                    {
                                        properties.Pushing = false;
                                    }
                                }
                                else if (subnode.Attributes[i].Name == "HideOnStart")
                                {
                                    if (subnode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        properties.IsHiddenOnStart = true;
                                    }
                                    else
                                    {
                                        properties.IsHiddenOnStart = false;
                                    }
                                }
                                else if (subnode.Attributes[i].Name == "ShowChildren")
                                {
                                    if (subnode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        properties.ShowChildrenList = true;
                                    }
                                    else
                                    {
                                        properties.ShowChildrenList = false;
                                    }
                                }
                            }
                            foreach (XmlNode subsubnode in subnode.ChildNodes)
                            {
                                if (subsubnode.NodeType == XmlNodeType.Element)
                                {
                                    if (subsubnode.Name == "description")
                                    {
                                        properties.Description = subsubnode.InnerText;
                                    }
                                    else if (subsubnode.Name == "snippet")
                                    {
                                        properties.Snippet = subsubnode.InnerText;
                                    }
                                    else if (subsubnode.Name == "Region")
                                    {
                                        properties.LevelOfDetail = new LOD((XmlElement)subsubnode);
                                    }
                                    else if (subsubnode.Name == "LookAt")
                                    {
                                        properties.CameraInfo = new GeoCameraData((XmlElement)subsubnode);
                                    }
                                    else if (subsubnode.Name == "GeoItemReference")
                                    {
                                        string id = "";
                                        string order = "";
                                        for (int i = 0; i < subsubnode.Attributes.Count; i++)
                                        {
                                            
                                            if (subsubnode.Attributes[i].Name == "id")
                                            {
                                                id = subsubnode.Attributes[i].Value;
                                            }
                                            else if (subsubnode.Attributes[i].Name == "order")
                                            {
                                                order = subsubnode.Attributes[i].Value;
                                            }
                                        }
                                        // The order text is parsed as Int16. A missing order gives
                                        // "" and a FormatException, and a value above 32767 gives
                                        // an OverflowException. Neither is caught by the
                                        // XmlException handler. For a repeated order the first
                                        // reference is kept: orders 1 and 1 keep only the first
                                        // id.
                                        if (!properties.items.ContainsKey(Convert.ToInt16(order,m_Ci)))
                                        {
                                           properties.items.Add(Convert.ToInt16(order, m_Ci), id);
                                        }
                                     }
                                    else if(subsubnode.Name == "GeoViewReference")
                                    {
                                        string id = "";
                                        string order = "";
                                        for (int i = 0; i < subsubnode.Attributes.Count; i++)
                                        {
                                            if (subsubnode.Attributes[i].Name == "id")
                                            {
                                                id = subsubnode.Attributes[i].Value;
                                            }
                                            else if (subsubnode.Attributes[i].Name == "order")
                                            {
                                                order = subsubnode.Attributes[i].Value;
                                            }
                                        }
                                        // View orders are parsed as Int32, unlike item orders, and
                                        // a repeated order again keeps the first reference.
                                        int newOrder = Convert.ToInt32(order,m_Ci);
                                        if (!properties.subviews.ContainsKey(newOrder))
                                        { 
                                           properties.subviews.Add(newOrder, id);
                                        }

                                    }
                                }
                            }

                            // Sub-views are not attached here, because a reference may point to a
                            // view that appears later in the document. They are linked in the
                            // second pass below, once every view is registered.
                            List<IxGeoViewEdit> lViews = new List<IxGeoViewEdit>();

                            List<IxGeoItemEdit> lItems = new List<IxGeoItemEdit>();
                            
                            foreach (KeyValuePair<int, string> item in properties.items)
                            {
                                // References to item ids that were not loaded are dropped without
                                // notice.
                                IxGeoItemEdit refItem = FindGeoItemById(item.Value);
                                if (refItem  != null)
                                {
                                    lItems.Add(refItem);
                                }
                            }
                            GeoView curView = new GeoView(properties, lItems, lViews);
                            if (!m_GeoViews.ContainsKey(curView.Properties.Id))
                            {
                                lock (m_GeoViews)
                                {
                                    // Only a view that gets registered has its TypeId set to
                                    // "Folder1".
                                    curView.Properties.TypeId = "Folder1";
                                    m_GeoViews.Add(curView.Properties.Id, curView);
                                    m_GeoObjects.Add(curView.Properties.Id, curView);
                                }
                            }
                            else
                            {
                                // With a duplicate view id, the first view read is kept.
                                System.Diagnostics.Trace.WriteLine("Error: " + curView.Properties.Id + " Is not Unique. Please Check Configuration");
                            }
                        }
                    }
                }
            }
            catch (XmlException ex)
            {
                string s = ex.Message;
            }

            //Added subviews
            foreach (KeyValuePair<string, IxGeoViewEdit> item in m_GeoViews)
            {
                // The cast holds because the caller has just run Clear, so m_GeoViews holds only
                // views built above with GeoViewProperties.
                GeoViewProperties properties = (GeoViewProperties)item.Value.Properties;
                foreach (KeyValuePair<int, string> subview in properties.subviews)
                {
                    if (m_GeoViews.ContainsKey(subview.Value))
                    {
                        // Sub-view references to unknown ids are skipped, and the parsed order is
                        // passed to addChild.
                        item.Value.addChild(m_GeoViews[subview.Value], subview.Key);
                    }
                }
            }

        }

        /// <summary>
        /// Reads the direct Channel children only. measurementId is not reset per element, so a
        /// Channel without an id repeats the previous id, or 0 for the first. For example, ids 4,
        /// missing, 7 give [4, 4, 7]. A non-numeric id throws FormatException.
        /// </summary>
        private IEnumerable<long> ExtractMeasuremenMatching(XmlElement MeasurementReferences)
        {
            List<long> lMeasurements = new List<long>();
            long measurementId = 0;
            foreach (XmlNode subnode in MeasurementReferences.ChildNodes)
            {
                if (subnode.NodeType == XmlNodeType.Element
                    && subnode.Name == "Channel" )
                {
                    for (int i = 0; i < subnode.Attributes.Count; i++)
                    {
                        if (subnode.Attributes[i].Name == "id")
                        {
                            // Parsed with en-US number formatting, so the result doesn't depend on
                            // the user's locale.
                            measurementId = Convert.ToInt64(subnode.Attributes[i].Value,System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
                        }
                    }
                    lMeasurements.Add(measurementId);
                }
            }
            return lMeasurements;
        }
        /// <summary>
        /// Same scheme as ExtractMeasuremenMatching, for direct PmuDevice children, including the
        /// carried-over id when one is missing.
        /// </summary>
        private IEnumerable<long> ExtractPmuDevices(XmlElement MeasuremntReferences)
        {
            List<long> lPmus = new List<long>();
            long measurementId = 0;
            foreach (XmlNode subnode in MeasuremntReferences.ChildNodes)
            {
                if (subnode.NodeType == XmlNodeType.Element
                    && subnode.Name == "PmuDevice")
                {
                    for (int i = 0; i < subnode.Attributes.Count; i++)
                    {
                        if (subnode.Attributes[i].Name == "id")
                        {
                            measurementId = Convert.ToInt64(subnode.Attributes[i].Value, System.Globalization.CultureInfo.GetCultureInfo("en-US").NumberFormat);
                        }
                    }
                    lPmus.Add(measurementId);
                }
            }
           return lPmus;
        }
        private IEnumerable<IxGeoItemStyle> ExtractGeoStyles(XmlElement StyleSets)
        {
            // Every href text below StyleSets is rewritten in place with the expanded icon path,
            // so the loaded XmlDocument itself is changed, not a copy.
            XmlNodeList HrefNodes = StyleSets.GetElementsByTagName("href");
            foreach (XmlNode Href in HrefNodes)
            {
                if (Href.NodeType == XmlNodeType.Element)
                {
                    Href.InnerText = Href.InnerText.Replace("%IconPath%", m_SiguardIconPath);
                }
            }

            try
            {
                // A null or differently named element gives an empty list. Only an XmlException
                // during parsing makes the method return null.
                List<IxGeoItemStyle> lStyles = new List<IxGeoItemStyle>();

                if (StyleSets == null || StyleSets.Name != "StyleSets")
                {
                    return lStyles;
                }

                string id = "";
                string name = "";
                

                //All styles with name and style information.
                foreach (XmlNode subnode in StyleSets.ChildNodes)
                {
                    if (subnode != null && subnode.NodeType == XmlNodeType.Element)
                    {
                        //Need the explicit string, since hard coded switch cannot use string constants.
                        switch (subnode.Name)
                        {
                            case "Style":
                                {
                                    id = "";
                                    name = "";
                                    for (int i = 0; i < subnode.Attributes.Count; i++)
                                    {
                                        if (subnode.Attributes[i].Name == "id")
                                        {
                                            id = subnode.Attributes[i].Value;
                                        }
                                        else if (subnode.Attributes[i].Name == "name")
                                        {
                                            name = subnode.Attributes[i].Value;
                                        }
                                    }

                                    // The style keeps a reference to its XmlElement together with
                                    // the id and name read above.
                                    GeoItemStyle style = new GeoItemStyle(id, name, (XmlElement) subnode);
                                    lStyles.Add(style);
                                    break;
                                }
                            case "StateStyle":
                                {
                                    // A StateStyle element becomes a GeoItemStyle_State holding
                                    // its State children as elements.
                                    GeoItemStyle_State styleState = ExtractStateStyle((XmlElement)subnode);
                                    if (styleState != null)
                                    {
                                        lStyles.Add(styleState);
                                    }
                                    break;
                                }
                            // The Dynamic* elements and any unknown element are skipped, so they
                            // produce no style.
                            case "DynamicColor":
                                {
                                    break;
                                }
                            case "DynamicSize":
                                {
                                    break;
                                }
                            case "DynamicTransparency":
                                {
                                    break;
                                }
                            case "DynamicHeight":
                                {
                                    break;
                                }
                            case "DynamicHeading":
                                {
                                    break;
                                }
                            case "DynamicPosition":
                                {
                                    break;
                                }
                            case "DynamicGeometry":
                                {
                                    break;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }
                }
                return lStyles;
            }
            catch (XmlException Main_Ex)
            {
                ErrorInfoLog.LogException(Main_Ex, System.Diagnostics.TraceEventType.Warning);
            }

            return null;
        }

        /// <summary>
        /// Reads id, name, MeasurementType and DefaultState from the attributes. State elements are
        /// collected at any depth below the StateStyle.
        /// </summary>
        private GeoItemStyle_State ExtractStateStyle(XmlElement StateStyle)
        {
            List<GeoItemStyle_StateElement> lStateElementStyle = new List<GeoItemStyle_StateElement>();
            string id = "";
            string name = "";
            string measurementType = "";
            string defaultState = "";

            for (int i = 0; i < StateStyle.Attributes.Count; i++)
            {
                if (StateStyle.Attributes[i].Name == "id")
                {
                    id = StateStyle.Attributes[i].Value;
                }
                else if (StateStyle.Attributes[i].Name == "name")
                {
                    name = StateStyle.Attributes[i].Value;
                }
                else if (StateStyle.Attributes[i].Name == "MeasurementType")
                {
                    measurementType = StateStyle.Attributes[i].Value;
                }
                else if (StateStyle.Attributes[i].Name == "DefaultState")
                {
                    defaultState = StateStyle.Attributes[i].Value;
                }
            }
            XmlNodeList lStates = StateStyle.GetElementsByTagName("State");

            foreach (XmlNode subnode in lStates)
            {
                if (subnode.NodeType == XmlNodeType.Element
                    && subnode.Name == "State")
                {
                    GeoItemStyle_StateElement stateStyleElement = ExtractStateStyleElement((XmlElement) subnode);
                    if (stateStyleElement != null)
                    {
                        lStateElementStyle.Add(stateStyleElement);
                    }
                }
            }
            // The state style is built from the id, the collected state elements and the default
            // state.
            return new GeoItemStyle_State(id, lStateElementStyle, defaultState);
        }

        /// <summary>
        /// Both bounds default to 0 and both in-interval flags default to true. A flag becomes
        /// false only for "false" in any letter case, so a missing or misspelled value keeps the
        /// bound inside the interval. MinValue="1.5" MaxValue="abc" gives min 1.5, max 0 and one
        /// logged warning.
        /// </summary>
        private GeoItemStyle_StateElement ExtractStateStyleElement(XmlElement StateStyle)
        {
            string id = "";
            double max = 0;
            double min = 0;
            bool inMin = true;
            bool inMax = true;

            for (int i = 0; i < StateStyle.Attributes.Count; i++)
            {
                if (StateStyle.Attributes[i].Name == "id")
                {
                    id = StateStyle.Attributes[i].Value;
                }
                if (StateStyle.Attributes[i].Name == "MaxValue")
                {
                    string str_max = StateStyle.Attributes[i].Value;
                    // MaxValue and MinValue are parsed with the invariant culture, like the other
                    // numbers in this file. On failure the bound stays 0 and a warning is logged.
                    bool Parsed = double.TryParse(str_max, System.Globalization.NumberStyles.Float, m_Ci, out max);

                    if (!Parsed)
                    {
                        ErrorInfoLog.LogMessage("TryParse of str_max in ExtractStateStyleElement failed.", System.Diagnostics.TraceEventType.Warning);
                    }
                }
                else if (StateStyle.Attributes[i].Name == "MinValue")
                {
                    string str_min = StateStyle.Attributes[i].Value;
                    bool Parsed = double.TryParse(str_min, System.Globalization.NumberStyles.Float, m_Ci, out min);

                    if (!Parsed)
                    {
                        ErrorInfoLog.LogMessage("TryParse of str_min in ExtractStateStyleElement failed.", System.Diagnostics.TraceEventType.Warning);
                    }
                }
                else if (StateStyle.Attributes[i].Name == "MinInIntervall")
                {
                    string str_inMin = StateStyle.Attributes[i].Value;
                    if (str_inMin.ToLower(m_Ci) == "false")
                    {
                        inMin = false;
                    }
                    else
                    {
                        inMin = true;
                    }
                }
                else if (StateStyle.Attributes[i].Name == "MaxInIntervall")
                {
                    string str_inMax = StateStyle.Attributes[i].Value;
                    if (str_inMax.ToLower(m_Ci) == "false")
                    {
                        inMax = false;
                    }
                    else
                    {
                        inMax = true;
                    }
                }
            }
            // The element is passed along with the parsed values.
            return new GeoItemStyle_StateElement(id, max, inMax, min, inMin, StateStyle);
        }

        /// <summary>
        /// Maps "Geometry" to the name of the child element and adds each of its attributes by
        /// name. A second child element throws ArgumentException on the repeated "Geometry" key, as
        /// does an attribute called "Geometry".
        /// </summary>
        private Dictionary<string,string> ExtractGeometryProperties(XmlElement Geometry)
        {
            Dictionary<string, string> dictGeom = new Dictionary<string, string>();
            foreach(XmlNode subnode in Geometry.ChildNodes)
            {
                if (subnode != null && subnode.NodeType == XmlNodeType.Element)
                {
                    dictGeom.Add("Geometry", subnode.Name);
                    for (int i = 0; i < subnode.Attributes.Count; i++)
                    {
                        dictGeom.Add(subnode.Attributes[i].Name, subnode.Attributes[i].Value);
                    }
                }
            }
            return dictGeom;
        }

        /// <summary>
        /// Extracts the configuration (specific to the current application) of a given application.
        /// </summary>
        /// <param name="xmlDoc">XmlDocument that contains the complete configuration.</param>
        private void ExtractApplicationConfiguration(XmlDocument xmlDoc)
        {
            // The document is read as an XElement, and only a direct child
            // ApplicationConfigurations of the root element is looked at.
            XElement rootElement = XElement.Load(new XmlNodeReader(xmlDoc));

            XElement configElement = rootElement.Element("ApplicationConfigurations");

            if (configElement != null)
            {
                IEnumerable<XElement> subElements = configElement.Elements();
                foreach (XElement element in subElements)
                {
                    if (element.Name == "IsdApplication")
                    {
                        GeoIsdConfig isdConfig = new GeoIsdConfig();
                        // The config object receives the whole ApplicationConfigurations element,
                        // not just the IsdApplication child.
                        isdConfig.ExtractApplicationConfiguration(configElement);
                        // Stored under "ISD", one of the two names CreateApplicationFolder turns
                        // into a folder. A second IsdApplication element throws on the repeated
                        // key.
                        m_GeoAppConfigs.Add("ISD",isdConfig);
                    }
                    if(element.Name == "PsrApplication")
                    {
                        GeoPsrConfig psrConfig = new GeoPsrConfig();
                        psrConfig.ExtractApplicationConfiguration(configElement);
                        // Stored under "PSR". A repeated PsrApplication element throws the same
                        // way.
                        m_GeoAppConfigs.Add("PSR", psrConfig);
                    }

                  }
            }
          
           return;
        }
        #region import KML-Properties

        /// <summary>
        /// Copies one KML element into existing item properties, but only for the names
        /// IsKmlProperty accepts. A Placemark is therefore ignored by this overload.
        /// </summary>
        public void ImportKml(IxGeoItemProperties properties, XmlElement element)
        {
            if (properties != null
                && element != null
                && IsKmlProperty(element))
            {
                ImportKmlProperties(properties, element);
          }
        }

        /// <summary>
        /// Builds new item properties from the element, where a Placemark is walked recursively,
        /// and creates the item as the last child of the given view. CreateItem then fills any
        /// empty name, displayed name, id and type id.
        /// </summary>
        public void ImportKml(IxGeoViewProperties properties, XmlElement element)
        {
            if (properties != null 
                && element != null)
            {
                GeoItemProperties prop = new GeoItemProperties();
                ImportKmlProperties(prop, element);
                CreateItem(prop, properties, -1);
            } 
        }
        /// <summary>
        /// Lists the KML element names ImportKmlProperties copies or accepts. Placemark is left
        /// out.
        /// </summary>
        public bool IsKmlProperty(XmlElement element)
        {
            switch(element.Name)
            {
                case "description":
                case "name" :
                case "snippet" :
                case "Camera" :
                case "LookAt":
                case "Region":
                case "coordinates":
                {
                    return true;
                }
                default:
                {
                    return false;
                }
            }

        }

        private void ImportKmlProperties(IxGeoItemProperties properties, XmlElement element)
        {
   
            switch (element.Name)
            {
                case "Placemark":
                {
                    foreach (XmlNode node in element.ChildNodes)
                    {
                        if (node.NodeType == XmlNodeType.Element)
                        {
                            // Each child element of a Placemark is imported into the same
                            // properties object, so later children overwrite earlier ones.
                            ImportKmlProperties(properties, (XmlElement)node);
                        }
                    }
                    break;
                }
                case "description":
                {
                    properties.Description = element.InnerText;
                    break;
                }
                case "name":
                {
                    properties.Name = element.InnerText;
                    break;
                }
                case "snippet":
                {
                    properties.Snippet = element.InnerText;
                    break;
                }
                // Camera, LookAt and Region are accepted but copy nothing.
                case "Camera":
                {
                break;
                }
                case "LookAt":
                {
                break;
                }
                case "Region":
                {
                break;
                }
                case "coordinates":
                {
                    // The KML coordinate text is converted to GPS points, which replace the
                    // existing coordinates instead of being appended.
                    IEnumerable<GPSData> lGPS = GPSData.convertKmlVector(element.InnerText);
                    properties.SetCoordinates(GPSData.convertToInterface(lGPS));
                    break;
                }
                default:
                {
                    break;
                }
            }
            
            #endregion
        }
        private void CheckPmuReferences(IxGeoItemProperties properties)
        { 
            return;
        }
        #endregion
        #region serialize 
        /// <summary>
        /// Create a new xml file conatining the current generation.
        /// </summary>
        /// <returns>Name of xml file.</returns>
        private XmlDocument CreateGeoFile()
        {
            XmlDocument xDoc = new XmlDocument();

            // new always returns an object, so this branch always runs.
            if (xDoc != null)
            {
                // Children are appended in this order: SiguardUIConfiguration (web server, then
                // icon path), EngineerConfiguration, GeoItemTypes, GeoItems, GeoViews.
                XmlElement root = CreateGeoConfigFile(xDoc);
                // Each Serialize method creates its element in xDoc without attaching it. Only the
                // AppendChild calls below place them in the document.
                XmlElement wsProps = SerializeWebServerProperties(xDoc);
                XmlElement sgProps = SerializeSiguardConfiguration(xDoc);
                XmlElement enProps = SerializeEngineerConfiguration(xDoc);
                XmlElement geoTypes = SerializeGeoTypes(xDoc);
                XmlElement geoItems = SerializeGeoItems(xDoc);
                XmlElement geoViews = SerializeGeoViews(xDoc);
                root.AppendChild(wsProps);
                root.AppendChild(sgProps);
                root.AppendChild(enProps);
                root.AppendChild(geoTypes);
                root.AppendChild(geoItems);
                root.AppendChild(geoViews);
            }
            return xDoc;
        }


        /// <summary>
        /// Create the basic xml file with header.
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns>xml element.</returns>
        private XmlElement CreateGeoConfigFile(XmlDocument xmlDoc)
        {
            // XML declaration version 1.0, UTF-8, standalone "no", followed by a comment, both
            // before the root element.
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "no");
            XmlComment xmlComment = xmlDoc.CreateComment("Siguard PDP UI GeoConfiguration File, Siemens AG");            

            xmlDoc.AppendChild(xmldecl);
            xmlDoc.AppendChild(xmlComment);

            XmlElement root = xmlDoc.CreateElement("GeoConfiguration");
            // The xsi namespace declaration and the schema location are added as plain attributes
            // of the GeoConfiguration root.
            XmlAttribute schema = xmlDoc.CreateAttribute("xmlns:xsi");
            schema.InnerText = "http://www.w3.org/2001/XMLSchema-instance";

            root.Attributes.Append(schema);
            XmlAttribute schemaLoc = xmlDoc.CreateAttribute("xsi:noNamespaceSchemaLocation");
            schemaLoc.InnerText = "GraphicConfig.xsd";

            root.Attributes.Append(schemaLoc);

            xmlDoc.AppendChild(root);

            return root;
        }
        /// <summary>
        /// Serialize the geo web server properties.
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private XmlElement SerializeWebServerProperties(XmlDocument xmlDoc)
        {
            // Written where ExtractWebServerProperties reads them.
            XmlElement properties = xmlDoc.CreateElement("SiguardUIConfiguration");
            // The port is formatted with the invariant culture so that ExtractWebServerProperties
            // can parse it back.
            XmlAttribute port = xmlDoc.CreateAttribute("Port");
            port.Value = m_GeoWebServerData.Port.ToString(m_Ci);
            XmlAttribute service = xmlDoc.CreateAttribute("ServiceName");
            service.Value = m_GeoWebServerData.ServiceName;
            XmlAttribute bind = xmlDoc.CreateAttribute("Binding");
            bind.Value = m_GeoWebServerData.Binding;
            properties.Attributes.Append(port);
            properties.Attributes.Append(service);
            properties.Attributes.Append(bind);
            return properties;
        }
        private XmlElement SerializeSiguardConfiguration(XmlDocument xmlDoc)
        {
            // A second SiguardUIConfiguration element, next to the web server one. It holds the
            // icon path already expanded at load time, so %InstallPath% is not written back.
            XmlElement properties = xmlDoc.CreateElement("SiguardUIConfiguration");
            XmlAttribute port = xmlDoc.CreateAttribute("IconPath");
            port.Value = m_SiguardIconPath;
            properties.Attributes.Append(port);
            return properties;
        }
        private XmlElement SerializeEngineerConfiguration(XmlDocument xmlDoc)
        {
            // Writes the engineer icon path exactly as it was read.
            XmlElement properties = xmlDoc.CreateElement("EngineerConfiguration");
            XmlAttribute port = xmlDoc.CreateAttribute("IconPath");
            port.Value = m_EngineeringIconPath;
            properties.Attributes.Append(port);
            return properties;
        }
        /// <summary>
        /// Serialize the styles and geo item type information. Use the cached tree if no type are present.
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private XmlElement SerializeGeoTypes(XmlDocument xmlDoc)
        {
            XmlElement generationTypes = null;

            if (m_CurrentLoadedGeoItemTypes != null)
            {
               // ImportNode makes a deep copy owned by xDoc. The cached element belongs to the
               // loaded document, and xDoc can't append a node from another document.
               XmlNode importedNode = xmlDoc.ImportNode(m_CurrentLoadedGeoItemTypes,true);
               generationTypes = (XmlElement) importedNode;
            }
            else
            {
               // Without a cache, an empty GeoItemTypes element is written.
               generationTypes = xmlDoc.CreateElement("GeoItemTypes");
            }                         

            return generationTypes;
        }
        private XmlElement SerializeGeoItems(XmlDocument xmlDoc)
        {
            XmlElement geoItems = xmlDoc.CreateElement("GeoItems");

            XmlElement xItem;
            // Holds the same lock as CreateItem and DeleteItem while enumerating, so those changes
            // can't interleave with writing the items.
            lock (m_GeoItems)
            {
                foreach (IxGeoItemEdit item in m_GeoItems.Values)
                {
                    xItem = SerializeGeoItem(item.Properties, xmlDoc);
                    geoItems.AppendChild(xItem);
                }
            }
            return geoItems;
        }

        private XmlElement SerializeGeoViews(XmlDocument xmlDoc)
        { 
            XmlElement geoViews = xmlDoc.CreateElement("GeoViews");

            XmlElement xItem;
            // Locks m_GeoViews, matching the view additions in CreateRootView and ExtractGeoViews.
            lock (m_GeoViews)
            {
                foreach (IxGeoViewEdit view in m_GeoViews.Values)
                {
                    xItem = SerializeGeoView(view, xmlDoc);
                    geoViews.AppendChild(xItem);
                }
            }
            return geoViews;
        }
        /// <summary>
        /// Writes one GeoView element. Description and Snippet must not be null, because their
        /// Length is read.
        /// </summary>
        private XmlElement SerializeGeoView(IxGeoViewEdit view, XmlDocument xmlDoc)
        {
            IxGeoViewProperties props = view.Properties;

            XmlElement xView = xmlDoc.CreateElement("GeoView");
            if (props != null)
            {
                XmlAttribute id = xmlDoc.CreateAttribute("id");
                XmlAttribute isPushing = xmlDoc.CreateAttribute("Pushing");
                XmlAttribute name = xmlDoc.CreateAttribute("name");
                XmlAttribute networkLink = xmlDoc.CreateAttribute("NetworkLink");
                XmlAttribute permanent = xmlDoc.CreateAttribute("Permanent");
                XmlAttribute showChildren = xmlDoc.CreateAttribute("ShowChildren");
                XmlAttribute hideonStart = xmlDoc.CreateAttribute("HideOnStart");
                XmlAttribute selectable = xmlDoc.CreateAttribute("Selectable");
                id.InnerText = props.Id;                
                name.InnerText = props.Name;
                networkLink.InnerText = props.NetworkLink;
                // bool.ToString gives "True" or "False". Lower-casing it matches the "true" test
                // in ExtractGeoViews.
                isPushing.InnerText = props.Pushing.ToString().ToLower(m_Ci);
                permanent.InnerText = props.IsDecoration.ToString().ToLower(m_Ci);
                showChildren.InnerText = props.ShowChildrenList.ToString().ToLower(m_Ci);
                hideonStart.InnerText = props.IsHiddenOnStart.ToString().ToLower(m_Ci);
                selectable.InnerText = props.IsSelectable.ToString().ToLower(m_Ci);

                xView.Attributes.Append(id);
                xView.Attributes.Append(name);
                xView.Attributes.Append(networkLink);
                xView.Attributes.Append(isPushing);
                xView.Attributes.Append(permanent);
                xView.Attributes.Append(showChildren);
                xView.Attributes.Append(hideonStart);
                xView.Attributes.Append(selectable);

                if (props.Description.Length > 0)
                {
                    XmlElement xcoord = xmlDoc.CreateElement("description");
                    xcoord.InnerText = props.Description;
                    xView.AppendChild(xcoord);
                }

                if (props.Snippet.Length > 0)
                {
                    XmlElement xcoord = xmlDoc.CreateElement("snippet");
                    xcoord.InnerText = props.Snippet;
                    xView.AppendChild(xcoord);
                }
                //Region
                if (props.LevelOfDetails != null)
                {
                    XmlElement region = props.LevelOfDetails.CreateRegion(xmlDoc);
                    xView.AppendChild(region);
                }
                //Camera 
                if (props.CameraInfo != null)
                {
                    XmlElement look = props.CameraInfo.CreateLookAt(xmlDoc);
                    xView.AppendChild(look);
                }

                //Child items and maps
                int order = 0;
                foreach (IxGeoView childView in view.childrenViews)
                {
                    order++;
                    XmlElement xchild = xmlDoc.CreateElement("GeoViewReference");
                    XmlAttribute xChildId = xmlDoc.CreateAttribute("id");
                    XmlAttribute xChildOrder = xmlDoc.CreateAttribute("order");
                    xChildId.InnerText = childView.Properties.Id;
                    xChildOrder.InnerText = order.ToString(m_Ci);
                    xchild.Attributes.Append(xChildId);
                    xchild.Attributes.Append(xChildOrder);
                    xView.AppendChild(xchild);
                }
                foreach (IxGeoItem childItem in view.childrenItems)
                {
                    order++;
                    XmlElement xchild = xmlDoc.CreateElement("GeoItemReference");
                    XmlAttribute xChildId = xmlDoc.CreateAttribute("id");
                    XmlAttribute xChildOrder = xmlDoc.CreateAttribute("order");
                    xChildId.InnerText = childItem.Properties.Id;
                    xChildOrder.InnerText = order.ToString(m_Ci);
                    xchild.Attributes.Append(xChildId);
                    xchild.Attributes.Append(xChildOrder);
                    xView.AppendChild(xchild);
                }
            }
            return xView;
        }
        /// <summary>
        /// Attributes are appended in the order id, name, displayedName, GeoItemType. A coordinates
        /// element is always written, even when it is empty.
        /// </summary>
        private XmlElement SerializeGeoItem(IxGeoItemProperties props, XmlDocument xmlDoc)
        {

            CheckPmuReferences(props);

            XmlElement xItem = xmlDoc.CreateElement("GeoItem");
            if (props != null)
            {
                XmlAttribute id = xmlDoc.CreateAttribute("id");
                XmlAttribute type = xmlDoc.CreateAttribute("GeoItemType");
                XmlAttribute name = xmlDoc.CreateAttribute("name");
                XmlAttribute displaName = xmlDoc.CreateAttribute("displayedName");
                id.InnerText = props.Id;
                type.InnerText = props.TypeId;
                name.InnerText = props.Name;
                displaName.InnerText = props.DisplayedName;
                xItem.Attributes.Append(id);
                xItem.Attributes.Append(name);
                xItem.Attributes.Append(displaName);
                xItem.Attributes.Append(type);

                if (props.Description.Length > 0)
                {
                    XmlElement xcoord = xmlDoc.CreateElement("description");
                    xcoord.InnerText = props.Description;
                    xItem.AppendChild(xcoord);
                }
                if (props.Snippet.Length > 0)
                {
                    XmlElement xcoord = xmlDoc.CreateElement("snippet");
                    xcoord.InnerText = props.Snippet;
                    xItem.AppendChild(xcoord);
                }
                {
                    XmlElement xcoord = xmlDoc.CreateElement("coordinates");
                    string coord = GPSData.toKmlVector(props.GPS);                    
                    xcoord.InnerText = coord;
                    xItem.AppendChild(xcoord);
                }
                // kml extension
                if (props.MeasurementIds != null && props.MeasurementIds.Count() > 0)
                {
                    // PmuDevice entries go inside the same ChannelReferences element, so they are
                    // written only when at least one measurement id exists.
                    XmlElement xMeasurementIds = xmlDoc.CreateElement("ChannelReferences");
                    foreach (long measurementId in props.MeasurementIds)
                    {
                        XmlElement xMeasurementId = xmlDoc.CreateElement("Channel");
                        XmlAttribute xId = xmlDoc.CreateAttribute("id");
                        // Ids are written with the invariant culture and read back with en-US
                        // formatting. Both produce plain digits for a long.
                        xId.InnerText = measurementId.ToString(m_Ci);
                        xMeasurementId.Attributes.Append(xId);
                        xMeasurementIds.AppendChild(xMeasurementId);
                    }
                    foreach (long Pmuid in props.PmuIds)
                    {
                        XmlElement xpmuId = xmlDoc.CreateElement("PmuDevice");
                        XmlAttribute xPmuIds = xmlDoc.CreateAttribute("id");
                        xPmuIds.InnerText = Pmuid.ToString(m_Ci);
                        xpmuId.Attributes.Append(xPmuIds);
                        xMeasurementIds.AppendChild(xpmuId);
                    }
                    xItem.AppendChild(xMeasurementIds);
                }
                //Region
                if (props.LevelOfDetails != null)
                {
                    XmlElement region = props.LevelOfDetails.CreateRegion(xmlDoc);
                    xItem.AppendChild(region);
                }
                //Camera 
                if (props.CameraInfo != null)
                {
                    XmlElement look = props.CameraInfo.CreateLookAt(xmlDoc);
                    xItem.AppendChild(look);
                }
            }
            return xItem;
        }
        /// <summary>
        /// Differs from SerializeGeoItem. The type goes into a GeoItemTypeRef attribute,
        /// description is always written, and the GPS strings are joined with no separator.
        /// </summary>
        private XmlElement SerializeGeoItemType(IxGeoItemProperties props, XmlDocument xmlDoc)
        {
            XmlElement xItem = xmlDoc.CreateElement("GeoItem");
            if (props != null)
            {
                XmlAttribute id = xmlDoc.CreateAttribute("id");
                XmlAttribute type = xmlDoc.CreateAttribute("GeoItemTypeRef");
                XmlAttribute name = xmlDoc.CreateAttribute("name");
                XmlAttribute displaName = xmlDoc.CreateAttribute("displayedName");
                id.InnerText = props.Id;
                type.InnerText = props.TypeId;
                name.InnerText = props.Name;
                displaName.InnerText = props.DisplayedName;
                xItem.Attributes.Append(id);
                xItem.Attributes.Append(type);
                xItem.Attributes.Append(name);
                xItem.Attributes.Append(displaName);

                XmlElement xdescr = xmlDoc.CreateElement("description");
                xdescr.InnerText = props.Description;
                xItem.AppendChild(xdescr);

                if (props.Snippet.Length > 0)
                {
                    XmlElement xcoord = xmlDoc.CreateElement("snippet");
                    xcoord.InnerText = props.Snippet;
                    xItem.AppendChild(xcoord);
                }

                XmlElement xcoord1 = xmlDoc.CreateElement("coordinates");
                string coord = "";
                foreach (string s in props.GPS)
                {
                    coord = coord + s;
                }
                xcoord1.InnerText = coord;
                xItem.AppendChild(xcoord1);

                //Region
                if (props.LevelOfDetails != null)
                {
                    XmlElement region = props.LevelOfDetails.CreateRegion(xmlDoc);
                    xItem.AppendChild(region);
                }
                //Camera 
                if (props.CameraInfo != null)
                {
                    XmlElement look = props.CameraInfo.CreateLookAt(xmlDoc);
                    xItem.AppendChild(look);
                }

            }
            return xItem;
        }

            private XmlElement SerializeGoogleEarthLayer(XmlDocument xmlDoc)
            {
                // Writes an empty GoogleEarthLayer element with no layer entries.
                return xmlDoc.CreateElement("GoogleEarthLayer");
            }
       #endregion

        #region helper methods
            private string GetInstPath()
            {
                // Returns the process's current working directory, so the result changes if the
                // process changes directory.
                return Environment.CurrentDirectory;
            }
            /// <summary>
            /// Provides the view with the given name.
            /// </summary>
            /// <param name="name">The name of the view.</param>
            /// <returns></returns>
            private IxGeoViewEdit FindGeoView(string name)
            {
                // Linear scan by Name. The first match in dictionary order is returned, or null if
                // there is none.
                foreach (IxGeoViewEdit geoView in m_GeoViews.Values)
                {
                    if (geoView.Properties.Name == name)
                    {
                        return geoView;
                    }
                }
                return null;
            }
            /// <summary>
            ///Provides all items with one of the given geo ids. 
            /// </summary>
            /// <param name="geoIds">lisf of item geo ids.</param>
            private IEnumerable<IxGeoItem> FindGeoItemsById(IEnumerable<string> geoIds)
            {
                // Keeps the order of geoIds and drops ids without an item. A repeated id gives the
                // same item twice.
                List<IxGeoItem> lItem = new List<IxGeoItem>();

                foreach (string id in geoIds)
                {
                    IxGeoItem item = FindGeoItemById(id);
                    if (item != null)
                    {
                        lItem.Add(item);
                    }
                }
                return lItem;
            }
            /// <summary>
            ///Provides item with one of the given geo ids. 
            /// </summary>
            /// <param name="geoIds">item geo ids.</param>
            public IxGeoItemEdit FindGeoItemById(string GeoId)
            {
                // Looks up m_GeoItems by id. Views and application folders are not found here.
                if (m_GeoItems.ContainsKey(GeoId))
                {
                    return m_GeoItems[GeoId];
                }
                else
                {
                    return null;
                }

            }
            /// <summary>
            /// Returns the GeoItemType with the given name 
            /// </summary>
            /// <param name="typeId">Name of the type</param>
            /// <returns></returns>
            public IxGeoItemType FindGeoItemType(string TypeName)
            {

                // The key is the type's Properties.Id, the key ExtractGeoItemTypes stores types
                // under.
                if (m_GeoItemTypes.ContainsKey(TypeName))
                {
                    return m_GeoItemTypes[TypeName];
                }
                else
                {
                    return null;
                }

            }

            /// <summary>
            /// Provides all items inside the gerivert polygon area
            /// </summary>
            /// <param name="Area"></param>
            /// <returns></returns>
            public IEnumerable<IxGeoItem> FindGeoItemInArea(IEnumerable<GPSData> Area)
            {
                // Checks every item, whichever view it is in, and adds each at most once.
                // GetGeoItemsOfArea, by contrast, asks only selectable views.
                List<IxGeoItem> lItem = new List<IxGeoItem>();
                foreach (IxGeoItem item in m_GeoItems.Values)
                {
                    if (GPSData.Intersecting(item.Coordinates, Area))
                    {
                        lItem.Add(item);
                    }
                }
                return lItem;
            }
            /// <summary>
            /// Changes empty set propeties with some standard valid  values
            /// </summary>
            /// <param name="properties"></param>
            /// <returns></returns>
            public IxGeoItemProperties AutoCompleteItemProperties(IxGeoItemProperties properties)
            {
                // Changes the passed object and returns it. With Name "" and TypeName
                // "Substation", Name becomes "New Substation", DisplayedName copies it, and an
                // empty Id becomes the next free number, such as "8". A null string property
                // throws NullReferenceException.
                if (properties.Name.Length == 0)
                {
                    if (properties.TypeName.Length > 0)
                    {
                        properties.Name = "New " + properties.TypeName;
                    }
                    else
                    {
                        properties.Name = "New Element";
                    }
                }
                if (properties.DisplayedName.Length == 0)
                {
                    properties.DisplayedName = properties.Name;
                }
                if (properties.Id.Length == 0)
                {
                    properties.Id = CreateUniqueId().ToString(m_Ci);
                }

                return properties;
            }
            /// <summary>
            /// Changes empty set propeties with some standard valid  values
            /// </summary>
            /// <param name="properties"></param>
            /// <returns></returns>
            private IxGeoViewProperties AutoCompleteViewProperties(IxGeoViewProperties properties)
            {
                // Same filling as for items, with the default name "New layer". CreateView always
                // clears the Id before calling, so the id is always generated there.
                if (properties.Name.Length == 0)
                {
                    properties.Name = "New layer";                   
                }
                if (properties.DisplayedName.Length == 0)
                {
                    properties.DisplayedName = properties.Name;
                }
                if (properties.Id.Length == 0)
                {
                    properties.Id = CreateUniqueId().ToString(m_Ci);
                }

                return properties;
            }
            private string AutoCompleteTypeId(string typeId)
            {
                if (typeId.Length == 0)
                {
                    // First throws InvalidOperationException if no types are loaded.
                    return m_GeoItemTypes.Keys.First();
                }
                return typeId;
            }

            protected virtual void Dispose(bool disposing)
            {
                // Each owned object is disposed and set to null, so a second Dispose call does
                // nothing more.
                if (disposing)
                {
                    if (m_RootGeoView != null)
                    {
                        m_RootGeoView.Dispose();
                        m_RootGeoView = null;
                    }
                    if (m_TempView != null)
                    {
                        m_TempView.Dispose();
                        m_TempView = null;
                    }
                    if (m_GeoConsistency != null)
                    {
                        m_GeoConsistency.Dispose();
                        m_GeoConsistency = null;
                    }
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private int CreateUniqueId()
            {
                // The search starts one above m_LastId and moves upward. After Int32.MaxValue it
                // restarts at 1. With m_LastId 5 and ids "6" and "7" taken, it returns 8 and
                // leaves m_LastId at 8.
                int ret = m_LastId;
                bool usable = false;

                while (!usable)
                {
                    if (m_LastId < Int32.MaxValue)
                    {
                        m_LastId++;
                    }
                    else
                    {
                        m_LastId = 1;
                    }

                    //compare to all structures
                    if (!m_GeoViews.Keys.Contains(m_LastId.ToString(m_Ci)) && !m_GeoItems.Keys.Contains(m_LastId.ToString(m_Ci)) && !GeoApplicationContainsItemKey(m_LastId.ToString(m_Ci)))
                    {
                        ret = m_LastId;
                        usable = true;
                    }
                }
                return ret;
            }

            private bool GeoApplicationContainsItemKey(string value)
            {
                bool result = false;
                // Holds the same lock Clear and CreateApplicationFolder use, so the applications
                // don't change during the scan.
                lock (m_GeoApplications)
                {
                    foreach (IGeoApplication app in m_GeoApplications.Values)
                    {
                        if (app.SubItems.Keys.Contains(value))
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Requests a consistency check of the current geo tree.
            /// </summary>
            public void DemandCheckConsistency()
            {
                // Does nothing until CreateRootView has created the checker, and nothing after
                // Dispose.
                if (m_GeoConsistency != null)
                {
                    m_GeoConsistency.DemandCheckConsistency();
                }
            }

            /// <summary>
            /// Pauses or resumes the consistency check of the current geo tree.
            /// </summary>
            /// <param name="pause">True to pause, false to resume.</param>
            public void PauseCheckConsistency(bool pause)
            {
                // Also does nothing while no checker exists, so a pause requested before the first
                // load is not remembered.
                if (m_GeoConsistency != null)
                {
                    m_GeoConsistency.PauseCheckConsistency(pause);
                }
            }

            private string CreateUniqeName()
            {
                return "new Siguard Element";
            }
        #endregion
    }
}
