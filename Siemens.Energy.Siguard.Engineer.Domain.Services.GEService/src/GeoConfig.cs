/*
 * Holds an in-memory model of geo item types, geo items and nested geo views, reads it from XML
 * configuration files and writes it back. LoadConfguration reads each file through
 * ExtractGeoConfiguration, which clears the model and fills the shared dictionaries;
 * createRootView then hangs every parentless view under a root view, and that root under
 * m_GoogleRootGeoView. m_GeoItems, m_GeoViews and m_GeoObjects are keyed by the same string ids.
 * Each edit method updates the runtime child links, the id lists inside the properties and the
 * command objects together, then notifies m_Service. createGeoFile turns the model back into XML;
 * SaveConfiguration undoes the colour placeholders and icon path expansion applied while loading,
 * then writes the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Linq;

using Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using System.Globalization;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
    /// <summary>
    /// Two views of each object share one id key space: the typed entry in m_GeoItems or
    /// m_GeoViews, and the command entry in m_GeoObjects. Code that adds or removes one should do
    /// the same to the other, because DeleteItem, UpdateProperties and MoveView index m_GeoObjects
    /// directly and throw KeyNotFoundException when an entry is missing.
    /// </summary>
    public class GeoConfig : IxGeoModel, IDisposable
    {
        #region Member variables and Constructor

        /// <summary>
        /// The invariant culture is used for every number and lower-case conversion, so a file
        /// parses and is written the same way whatever the user's regional settings. For example, a
        /// decimal point is read as a point and never as a thousands separator.
        /// </summary>
        private static CultureInfo m_Ci = CultureInfo.InvariantCulture;

        /// <summary>
        /// Set by createRootView. It is the parent given to every view that has no other parent,
        /// and the fallback parent in CreateView. It is also the start point of the reference count
        /// in Validate.
        /// </summary>
        private IxGeoViewEdit m_RootGeoView;
        /// <summary>
        /// Also set by createRootView. It holds m_RootGeoView as its child at order 0, so it sits
        /// one level above the root in the tree.
        /// </summary>
        private IxGeoViewEdit m_GoogleRootGeoView;
        private IxGeoViewEdit m_TempView;
        /// <summary>
        /// Keyed by view id. After createRootView it also holds the root view under its Name and
        /// the wrapper under "GoogleRootGeoView". Code that walks all views therefore meets those
        /// entries too, unless it filters them by id.
        /// </summary>
        private Dictionary<string, IxGeoViewEdit> m_GeoViews = new Dictionary<string, IxGeoViewEdit>();
        /// <summary>
        /// Keyed by type id. CreateItem, AutoCompleteTypeId and the AutoComplete methods fall back
        /// to the first key when an id is empty.
        /// </summary>
        private Dictionary<string, IxGeoItemType> m_GeoItemTypes = new Dictionary<string, IxGeoItemType>();
        private Dictionary<string, IxGeoItemEdit> m_GeoItems = new Dictionary<string, IxGeoItemEdit>();
        /// <summary>
        /// Every layer name starts out false in the constructor, and nothing in this class changes
        /// the flags afterwards. GoogleEarthLayer hands out this same dictionary.
        /// </summary>
        private Dictionary<string, bool> m_AvailiableGoogleEarthLayer = new Dictionary<string, bool>();
        /// <summary>
        /// A command object for every item and view, used to call cmd_Show, cmd_Update and
        /// cmd_Delete. Items and views are added under their id, and this only works because the
        /// concrete types implement IxGeoObjectCommands; the cast throws InvalidCastException
        /// otherwise.
        /// </summary>
        private Dictionary<string, IxGeoObjectCommands> m_GeoObjects = new Dictionary<string, IxGeoObjectCommands>();

        /// <summary>
        /// Both property objects are replaced by factory results in createRootView when no stored
        /// root exists. Until then they are empty defaults.
        /// </summary>
        private IxGeoViewProperties m_RootGeoViewData = new GeoViewProperties();
        private IxGeoViewProperties m_GoogleRootGeoViewData = new GeoViewProperties();

        private GeoItemFactory m_Factory = new GeoItemFactory();
        private GeoWebServerData m_GeoWebServerData = new GeoWebServerData();
        /// <summary>
        /// The GeoItemTypes element from the loaded or template document. SerializeGeoTypes imports
        /// it verbatim into saved files, so types are written back as they were read and are not
        /// rebuilt from m_GeoItemTypes.
        /// </summary>
        private XmlElement m_CurrentLoadedGeoItemTypes = null;

        /// <summary>
        /// Filled by AddTemporaryDocument and set back to null by RemoveTemporaryDocument.
        /// </summary>
        private XmlDocument m_TempDoc = null;

        private IProjectService m_Ps;

        private GeoService m_Service;

        /// <summary>
        /// Seed for CreateUniqueId. The counter is incremented before each check, so the first id
        /// it can hand out is 2.
        /// </summary>
        private int m_LastId = 1;
        /// <summary>
        /// The Engineer icon path with %InstallPath% already expanded. While loading, it is put in
        /// place of %IconPath% in icon file names and style href text. SaveConfiguration swaps it
        /// back to the placeholder before writing.
        /// </summary>
        private string m_EngineeringIconPath = "";
        private string m_SiguardIconPath = "";
        private int m_EngineerPort = 0;
        private int m_SiguardPort = 0;
        private string m_Version = "";
        /// <summary>
        /// Default values, in metres, that are kept when a file has no ApplicationConfigurations
        /// element; they are written back unchanged on save.
        /// </summary>
        private int m_IslandSideLengthInMeter = 200000;
        private int m_PsrCircleRadiusInMeter = 150000;

        /// <summary>
        /// Needs the project service for template, schema and PMU data, and the geo service for
        /// change notifications. The web server defaults set here (Local binding, port 8080) stay
        /// in effect until ExtractWebServerProperties overrides them during a load.
        /// </summary>
        public GeoConfig(IProjectService pservice, GeoService service)
        {
            m_Service = service;
            // Dictionary.Add throws ArgumentException on a duplicate key, so every layer name in
            // this list must be unique.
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
            m_GeoWebServerData = new GeoWebServerData();
            m_GeoWebServerData.Binding = "Local";
            m_GeoWebServerData.Port = 8080;
            m_GeoWebServerData.ServiceName = "SiguardEngineer";
            m_Ps = pservice;
        }

        #endregion

        #region Load and Save Configuragtion

        /// <summary>
        /// LoadConfguration
        /// </summary>
        /// <param name="Files">Add Files Names</param>
        public void LoadConfguration(List<String> Files)
        {

            // With a null or empty list nothing is loaded and createRootView is not called.
            // RootView then keeps its earlier value, which is null on a new instance.
            if ((Files != null) && (Files.Count > 0))
            {
                foreach (string FileName in Files)
                {
                    // ExtractGeoConfiguration starts with Clear, so when several files are given,
                    // only the items, views and types of the last file stay in the model.
                    // Exceptions other than XmlException, such as a missing file, are not caught
                    // there and stop the loop.
                    ExtractGeoConfiguration(FileName);
                }

                // Runs once, after all files are read, because it needs the final m_GeoViews to
                // find the parentless views and the stored root entries.
                createRootView();
            }
        }

        /// <summary>
        /// Hands the file to GeoConfigConversion and returns its result. The in-memory model is not
        /// touched.
        /// </summary>
        public bool ConvertConfiguration(string filename)
        {
            GeoConfigConversion geoAttributes = new GeoConfigConversion(filename);
            return geoAttributes.StartConversion();
        }

        /// <summary>
        /// SaveConfiguration
        /// </summary>
        /// <param name="FileName">Full path of the new file</param>
        /// <returns>true if successful</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Hard to handle all IO exceptions.")]
        public bool SaveConfiguration(string FileName)
        {
            bool ret = false;
            try
            {
                //prevent overriding exisiting configuration with inmemory empty data
                if ((m_GeoItems.Count == 0) && (m_GeoItemTypes.Count == 0) && (m_GeoViews.Count == 0))
                {
                    // Nothing is written and false is returned, so an existing file on disk stays
                    // as it is.
                    return false;
                }
                XmlDocument xmd = new XmlDocument();
                // createGeoFile builds a fresh document, so the empty XmlDocument from the line
                // above is simply replaced.
                xmd = createGeoFile();

                // Finds each colour placeholder that ExtractGeoConfiguration put into Line1 and
                // Line2 styles while loading. Each placeholder is a numbered comment followed by a
                // fixed colour value, and the number links it to the original colour text stored
                // in the static hash table.
                Regex r = new Regex("<!--2 be modified-No[0-9]*--><color>FF00FFFF");
                MatchCollection m = r.Matches(xmd.InnerXml);

                for (int j = 0; j < m.Count; j++)
                {
                    // Only the first "No" match inside the placeholder is used. Its digits are the
                    // table key: for a placeholder containing "No5", Substring(2) leaves "5" and
                    // iNo becomes 5.
                    r = new Regex("No[0-9]*");

                    MatchCollection x = r.Matches(m[j].Value.ToString());
                    int iNo = Convert.ToInt32(x[0].Value.ToString().Substring(2, x[0].Value.ToString().Length - 2), m_Ci);

                    // Puts back the original colour text that was stored under that key. Replace
                    // swaps every copy of that exact placeholder, and assigning InnerXml reparses
                    // the whole document for each match.
                    xmd.InnerXml =
                            xmd.InnerXml.Replace(m[j].Value.ToString(),
                                                                     GeoItemStyle_State.hashtTable4colors_not_2_be_overridden[iNo].ToString());

                }


                //change back to variable Path
                xmd.InnerXml = xmd.InnerXml.Replace(m_EngineeringIconPath, "%IconPath%");

                if (xmd != null)
                {
                    // XmlDocument.Save overwrites any existing file with that name.
                    xmd.Save(FileName);
                    ret = true;
                }

            }
            catch (XmlException se)
            {
                string msg = se.Message;
                ErrorInfoHandler.Show(se.Message.ToString() + se.StackTrace.ToString(), "SaveConfiguration");
            }
            catch (UnauthorizedAccessException uae)
            {
                // Access errors get their own message box that asks the user to check access
                // rights; other failures go through ErrorInfoHandler. In every failure case ret
                // stays false.
                MessageBox.Show(uae.Message + "\n\rCheck access rights.", "SaveConfiguration", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                string msg = e.Message;
                ErrorInfoHandler.Show(e.Message.ToString() + e.StackTrace.ToString(), "SaveConfiguration");
            }
            return ret;
        }

        /// <summary>
        /// Returns the same document that SaveConfiguration would write, but without the guard
        /// against an empty model. The colour placeholders and the expanded icon path stay in
        /// place, as they are in memory.
        /// </summary>
        public XmlDocument GetGeneration()
        {
            XmlDocument xmd = null;
            try
            {
                //  Save current Configuration with current filename
                xmd = createGeoFile();
            }
            catch (XmlException ex)
            {
                ErrorInfoLog.LogException("GetGeneration", ex, TraceEventType.Warning);
                string msg = ex.Message;
                ErrorInfoHandler.Show(ex.Message.ToString() + ex.StackTrace.ToString(), "GetGeneration");
            }
            return xmd;
        }
        /// <summary>
        /// Merges a document into the live model instead of replacing it. The document is parsed
        /// into separate dictionaries and linked there. Each view and item is then compared with
        /// the live one of the same id: changed ones are updated, ones with a new parent are moved,
        /// unknown ones are created, and live ones missing from the document are deleted.
        /// </summary>
        public void SetGeneration(XmlDocument xmlDoc)
        {
            try
            {
                // Items are parsed first, and their types are looked up in the current
                // m_GeoItemTypes; any types contained in xmlDoc are not loaded.
                Dictionary<string, IxGeoItemEdit> items = ExtractGeoItems(xmlDoc);
                Dictionary<string, IxGeoViewEdit> views = ExtractGeoViews(xmlDoc);

                //create child views and add new items to the parents
                lock (views)
                {
                    foreach (KeyValuePair<string, IxGeoViewEdit> Item in views)
                    {
                        // check the child items
                        foreach (KeyValuePair<int, string> child in Item.Value.Properties.items)
                        {
                            if (items.ContainsKey(child.Value))
                            {
                                // Sets Parent on the parsed item so that the comparison below can
                                // tell whether its parent view has changed.
                                Item.Value.addChild(items[child.Value], child.Key);

                                items[child.Value].Parent = Item.Value;
                            }
                        }

                        //create subviews
                        foreach (KeyValuePair<int, string> subVid in Item.Value.Properties.subviews)
                        {
                            if (views.ContainsKey(subVid.Value))
                            {
                                Item.Value.addChild(views[subVid.Value], subVid.Key);
                                // The parsed subview learns its parent view here. Only views that
                                // some other parsed view references get a parent this way.
                                views[subVid.Value].vParent = Item.Value;
                            }
                        }
                    }
                }

                foreach (KeyValuePair<string, IxGeoViewEdit> entry in views)
                {
                    if (m_GeoViews.ContainsKey(entry.Key))
                    {
                        // CompareProperties returns true when the two differ, so the update is
                        // pushed only on a real change. Passing true makes UpdateProperties raise
                        // DataChanged.
                        if (CompareProperties(entry.Value.Properties, m_GeoViews[entry.Key].Properties))
                            UpdateProperties(entry.Value.Properties, true, eProjectUpdateReason.Update);

                        // Moves the view only when both the parsed and the live view have a parent
                        // and the two parent ids differ. If either parent is missing, the view
                        // stays where it is.
                        if ((entry.Value.Parent != null) && (m_GeoViews[entry.Key].Parent != null) && (entry.Value.Parent.Properties.Id != m_GeoViews[entry.Key].Parent.Properties.Id))
                        {
                            MoveView(entry.Value.Properties, entry.Value.Parent.Properties, eProjectUpdateReason.Update, -1);
                        }
                        continue;
                    }

                    // A view whose Parent is null is not created.
                    if (entry.Value.Parent == null)
                        continue;

                    // If the parent's id is not yet in m_GeoViews, CreateView attaches the new
                    // view to m_RootGeoView instead.
                    CreateView(entry.Value.Properties, entry.Value.Parent.Properties, -1, eProjectUpdateReason.Update);

                }


                //delete views that are deleted
                foreach (KeyValuePair<string, IxGeoViewEdit> entry in m_GeoViews.ToList())
                {
                    // The root entry and an entry with an empty key are never deleted by a merge.
                    if ((entry.Key == "root") || (entry.Key == ""))
                        continue;
                    // CreateView gave each view it created a new id in the incoming properties, so
                    // the ids are looked up there rather than among the keys.
                    if (!views.Values.Any(v => v.Properties.Id == entry.Key))
                    {
                        // DeleteView removes entries from m_GeoViews, so the loop runs over a
                        // copy of the entries.
                        DeleteView(entry.Value.Properties, eProjectUpdateReason.Delete);
                    }

                }

                foreach (KeyValuePair<string, IxGeoItemEdit> entry in items)
                {
                    // Items keep their ids through CreateItem, because AutoCompleteItemProperties
                    // assigns an id only when it is empty. This is why items are matched by
                    // dictionary key, unlike views.
                    if (m_GeoItems.ContainsKey(entry.Key))
                    {
                        if (CompareProperties(entry.Value.Properties, m_GeoItems[entry.Key].Properties))
                            UpdateProperties(entry.Value.Properties, true, eProjectUpdateReason.Update);

                        // Same move rule as for views: both parents must be known and their ids
                        // must differ.
                        if ((entry.Value.Parent != null) && (m_GeoItems[entry.Key].Parent != null) && (entry.Value.Parent.Properties.Id != m_GeoItems[entry.Key].Parent.Properties.Id))
                        {
                            MoveItem(entry.Value.Properties, entry.Value.Parent.Properties, eProjectUpdateReason.Update, -1);
                        }
                        continue;
                    }
                    if (entry.Value.Parent == null)
                        continue;
                    // CreateItem throws KeyNotFoundException when the item's type id is not
                    // loaded. When the parent id is not in m_GeoViews, it returns the item without
                    // adding it to the model.
                    CreateItem(entry.Value.Properties, entry.Value.Parent.Properties, -1, eProjectUpdateReason.Update);
                }

                //delete items that are deleted
                foreach (KeyValuePair<string, IxGeoItemEdit> entry in m_GeoItems.ToList())
                {
                    if (!items.ContainsKey(entry.Key))
                    {
                        // The stale item is removed from every view that holds it and from both
                        // dictionaries; DataChanged is raised with the Update reason.
                        DeleteItem(entry.Value.Properties, eProjectUpdateReason.Update);
                        // DeleteItem removes from m_GeoItems, so the loop runs over a copy for
                        // the same reason.
                    }
                }
            }
            catch (XmlException ex)
            {
                ErrorInfoLog.LogException("SetGeneration", ex, TraceEventType.Warning);
                string msg = ex.Message;
                ErrorInfoHandler.Show(ex.Message.ToString() + ex.StackTrace.ToString(), "SetGeneration");
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // Empties the four dictionaries. The root view fields, m_CurrentLoadedGeoItemTypes,
            // the version and the numeric settings are kept. m_TempView is dropped without being
            // detached from the root view.
            m_GeoItems.Clear();
            m_GeoObjects.Clear();
            m_GeoItemTypes.Clear();
            m_GeoViews.Clear();
            m_TempView = null;
        }

        #endregion

        #region Edit Operations

        /// <summary>
        /// Creates the item.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="order">The order.</param>
        /// <param name="reason">The reason.</param>
        /// <returns></returns>
        public IxGeoItem CreateItem(IxGeoItemProperties properties, IxGeoViewProperties parent, int order, eProjectUpdateReason reason)
        {
            // parent must not be null, since getViewFromProperty reads parent.Id. An unknown
            // parent id gives null here, and the item is then created but never added.
            IxGeoViewEdit theParent = getViewFromProperty(parent);
            // An empty TypeId resolves to the first type key; Keys.First throws
            // InvalidOperationException when no types are loaded. A TypeId that is not in the
            // dictionary throws KeyNotFoundException.
            IxGeoItemType type = m_GeoItemTypes[AutoCompleteTypeId(properties.TypeId)];
            // AutoCompleteItemProperties fills in name, displayed name, id and type on the
            // caller's own properties object before the factory builds the item. The factory may
            // return null.
            IxGeoItemEdit item = m_Factory.CreateItem(AutoCompleteItemProperties(properties), type);
            if ((item != null) && (theParent != null))
            {
                lock (m_GeoItems)
                {
                    // The runtime child list and the id list in the parent's properties get the
                    // same order value, so the in-memory tree and the id lists agree. An order of
                    // -1 appends at the end.
                    theParent.addChild(item, order);
                    parent.addChild(order, item.Properties.Id);
                    item.Parent = theParent;
                    // Dictionary.Add throws ArgumentException when the id is already registered.
                    // By that point the item has already been added to the parent's child lists.
                    m_GeoItems.Add(item.Properties.Id, item);
                    m_GeoObjects.Add(item.Properties.Id, (IxGeoObjectCommands)item);
                    ((IxGeoObjectCommands)item).cmd_Show();
                }
                // Raised outside the lock, and only when the item was really added.
                m_Service.DataChanged(reason);
            }
            // The item is returned even when it was not attached because the parent was unknown.
            // The caller cannot tell these two cases apart from the return value.
            return item;
        }

        /// <summary>
        /// Deletes the item.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="reason">The reason.</param>
        public void DeleteItem(IxGeoItemProperties properties, eProjectUpdateReason reason)
        {
            // Looks the item up by properties.Id. An unknown id is ignored without any
            // notification.
            IxGeoItemEdit itemToDelete = getItemFromProperty(properties);
            if (itemToDelete != null)
            {
                // Every view that holds the item loses it, both from its runtime children and from
                // its id list. This covers an item that is referenced by more than one view.
                foreach (IxGeoViewEdit view in m_GeoViews.Values)
                {
                    if (view.hasGeoItem(itemToDelete))
                    {
                        view.removeChild(itemToDelete);
                        view.Properties.removeChild(itemToDelete.Properties.Id);
                    }
                }

                lock (m_GeoItems)
                {
                    m_GeoItems.Remove(properties.Id);
                    // cmd_Delete is issued before the command entry is removed. The indexer throws
                    // KeyNotFoundException if the item was never registered in m_GeoObjects.
                    m_GeoObjects[properties.Id].cmd_Delete();
                    m_GeoObjects.Remove(properties.Id);
                }
                m_Service.DataChanged(reason);
            }

        }

        /// <summary>
        /// Moves the item.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="NewParent">The new parent.</param>
        /// <param name="reason">The reason.</param>
        /// <param name="order">The order.</param>
        public void MoveItem(IxGeoItemProperties properties, IxGeoViewProperties NewParent, eProjectUpdateReason reason, int order)
        {
            // Both the item and the new parent must already be registered; otherwise the call does
            // nothing and raises no notification.
            IxGeoItemEdit itemToMove = getItemFromProperty(properties);
            IxGeoViewEdit newParent = getViewFromProperty(NewParent);
            if ((itemToMove != null) && (newParent != null))
            {
                // Detaching the item from every view first leaves the new parent as its only
                // holder after the add below.
                foreach (IxGeoViewEdit view in m_GeoViews.Values)
                {
                    if (view.hasGeoItem(itemToMove))
                    {
                        view.removeChild(itemToMove);
                        view.Properties.removeChild(itemToMove.Properties.Id);
                    }
                }
                newParent.addChild(itemToMove, order);
                newParent.Properties.addChild(order, itemToMove.Properties.Id);
                // Parent is updated so that later merges in SetGeneration compare against the new
                // parent.
                itemToMove.Parent = newParent;
                m_Service.DataChanged(reason);
            }

        }

        /// <summary>
        ///  Update Geo item Properities
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="leave">if set to <c>true</c> [leave].</param>
        /// <param name="reason">The reason.</param>
        public void UpdateProperties(IxGeoItemProperties properties, bool leave, eProjectUpdateReason reason)
        {
            // The incoming properties only need the right Id; the values are copied into the
            // registered item by SetProperties.
            IxGeoItemEdit item = getItemFromProperty(properties);
            if (item != null)
            {
                item.SetProperties(properties);
                // Refreshes the item's presentation through its command object; this throws if the
                // id has no command entry.
                m_GeoObjects[properties.Id].cmd_Update();
                // PropertiesChanged is raised on every successful update. DataChanged follows only
                // when leave is true, which lets callers group several updates under one data
                // change.
                m_Service.PropertiesChanged();

                if (leave)
                    m_Service.DataChanged(reason);
            }
        }

        /// <summary>
        /// Updates the properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="leave">if set to <c>true</c> [leave].</param>
        /// <param name="reason">The reason.</param>
        public void UpdateProperties(IxGeoViewProperties properties, bool leave, eProjectUpdateReason reason)
        {
            // Same pattern as the item overload, except that no cmd_Update is sent to the view's
            // command object.
            IxGeoViewEdit view = getViewFromProperty(properties);
            if (view != null)
            {
                view.SetProperties(properties);
                m_Service.PropertiesChanged();

                if (leave)
                    m_Service.DataChanged(reason);

            }
        }

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="order">The order.</param>
        /// <param name="reason">The reason.</param>
        /// <returns></returns>
        public IxGeoView CreateView(IxGeoViewProperties properties, IxGeoViewProperties parent, int order, eProjectUpdateReason reason)
        {
            // Clearing the id forces AutoCompleteViewProperties to draw a fresh id from
            // CreateUniqueId. The caller's properties object carries that new id out, which
            // SetGeneration relies on when it looks for deleted views.
            properties.Id = "";
            IxGeoViewEdit theParent = getViewFromProperty(parent);
            if (theParent == null)
            {
                // An unknown parent id falls back to the root view. A null parent throws inside
                // getViewFromProperty.
                theParent = m_RootGeoView;
            }
            IxGeoViewEdit newView = m_Factory.CreateView(AutoCompleteViewProperties(properties));
            newView.vParent = theParent;
            // The order argument is ignored here: views are always appended, and the property id
            // list gets -1 too.
            theParent.addChild(newView, -1);  //Serialize ALL Items in ADDING ORDER!!!!
            theParent.Properties.addSubview(-1, newView.Properties.Id);
            m_GeoViews.Add(properties.Id, newView);
            m_GeoObjects.Add(properties.Id, (IxGeoObjectCommands)newView);
            // The new view is shown right after it is registered.
            m_GeoObjects[properties.Id].cmd_Show();
            m_Service.DataChanged(reason);
            return newView;
        }

        /// <summary>
        /// Deletes the view.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="reason">The reason.</param>
        public void DeleteView(IxGeoViewProperties properties, eProjectUpdateReason reason)
        {
            // An unknown id is ignored without any notification.
            IxGeoViewEdit viewToDelete = getViewFromProperty(properties);
            if (viewToDelete != null)
            {
                // Removes the view from every parent's runtime children and from its id list
                // before the subtree is dropped.
                foreach (IxGeoViewEdit view in m_GeoViews.Values)
                {
                    if (view.hasGeoView(viewToDelete))
                    {
                        view.removeChild(viewToDelete);
                        view.Properties.removeChild(viewToDelete.Properties.Id);
                    }
                }

                // Removes the view, every nested subview and the items they contain from the
                // dictionaries, working from the bottom up.
                deleteViewRek(viewToDelete);
                // The ContainsKey guards make these steps harmless when deleteViewRek has already
                // removed the entries.
                if (m_GeoObjects.ContainsKey(viewToDelete.Properties.Id))
                {
                    m_GeoObjects[viewToDelete.Properties.Id].cmd_Delete();
                    m_GeoObjects.Remove(viewToDelete.Properties.Id);
                }
                if (m_GeoViews.ContainsKey(viewToDelete.Properties.Id))
                {
                    m_GeoViews.Remove(viewToDelete.Properties.Id);
                }

                m_Service.DataChanged(reason);
            }

        }

        /// <summary>
        /// Moves the view.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="newParent">The new parent.</param>
        /// <param name="reason">The reason.</param>
        /// <param name="order">The order.</param>
        public void MoveView(IxGeoViewProperties properties, IxGeoViewProperties newParent, eProjectUpdateReason reason, int order)
        {
            // Both views must be registered; otherwise nothing happens.
            IxGeoViewEdit viewToMove = getViewFromProperty(properties);
            IxGeoViewEdit theNewParent = getViewFromProperty(newParent);
            if ((viewToMove != null) && (theNewParent != null))
            {
                // Detaches the view from every parent, both from the runtime children and from the
                // subview id list. A view referenced twice therefore ends up with a single parent.
                foreach (KeyValuePair<string, IxGeoViewEdit> view in m_GeoViews)
                {
                    if (view.Value.hasGeoView(viewToMove))
                    {
                        view.Value.removeChild(viewToMove);
                        view.Value.Properties.removeSubview(viewToMove.Properties.Id);
                    }
                }


                // The same order value goes to the runtime list and to the subview id list, so
                // both stay aligned.
                theNewParent.addChild(viewToMove, order);
                theNewParent.Properties.addSubview(order, viewToMove.Properties.Id);
                // Throws KeyNotFoundException if the view has no command entry.
                m_GeoObjects[viewToMove.Properties.Id].cmd_Update();
                m_Service.DataChanged(reason);
            }

        }

        /// <summary>
        /// Adds the temporary document.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        public void AddTemporaryDocument(string FileName)
        {
            // Detaches any current temporary view from the root before a new document is loaded.
            if (m_TempView != null)
            {
                m_RootGeoView.removeChild(m_TempView);
            }

            // If the file does not exist, the previous m_TempDoc is kept. Load errors are not
            // caught here and reach the caller.
            if (File.Exists(FileName))
            {
                m_TempDoc = new XmlDocument();
                // With a null resolver, external DTDs and entities named in the file are not
                // fetched.
                m_TempDoc.XmlResolver = null;
                m_TempDoc.Load(FileName);
            }
        }

        /// <summary>
        /// Removes the temporary document.
        /// </summary>
        public void RemoveTemporaryDocument()
        {
            // Detaches the temporary view from the root and drops the loaded document. m_TempView
            // itself keeps its reference.
            if (m_TempView != null)
            {
                m_RootGeoView.removeChild(m_TempView);
            }

            m_TempDoc = null;
        }

        /// <summary>
        /// Walks depth first, so the deepest subviews are removed before their parents. Contained
        /// items are dropped from m_GeoItems and m_GeoObjects, but no cmd_Delete is issued for them
        /// and they are not detached from other views.
        /// </summary>
        private void deleteViewRek(IxGeoView geoView)
        {
            foreach (IxGeoView subview in geoView.childrenViews)
            {
                deleteViewRek(subview);
            }
            foreach (IxGeoItem item in geoView.childrenItems)
            {
                if (m_GeoItems.ContainsKey(item.Properties.Id))
                {
                    // The lock is taken only around the removal; the ContainsKey check runs before
                    // it.
                    lock (m_GeoItems)
                    {
                        m_GeoItems.Remove(item.Properties.Id);
                    }
                }
                if (m_GeoObjects.ContainsKey(item.Properties.Id))
                {
                    m_GeoObjects.Remove(item.Properties.Id);
                }
            }
            if (m_GeoViews.ContainsKey(geoView.Properties.Id))
            {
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

        #region GeoModel Interface Methods and Properties

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version
        {
            get
            {
                // Empty until a GeoConfiguration element with a version attribute is loaded. An
                // old file takes the template's version during loading.
                return m_Version;
            }
        }

        /// <summary>
        /// Gets the ge application data Island side length in meter.
        /// </summary>
        /// <value>The ge application data Island side length in meter.</value>
        public int GeApplicationDataIslandSideLengthInMeter
        {
            get
            {
                // Either read from the IsdApplication element or taken from the template for old
                // files; otherwise the default of 200000.
                return m_IslandSideLengthInMeter;
            }
        }

        /// <summary>
        /// Gets the ge application PSR circle radius in meter.
        /// </summary>
        /// <value>The ge application PSR circle radius in meter.</value>
        public int GeApplicationPsrCircleRadiusInMeter
        {
            get
            {
                // Either read from the PsrApplication element or taken from the template for old
                // files; otherwise the default of 150000.
                return m_PsrCircleRadiusInMeter;
            }
        }

        /// <summary>
        /// Gets the currently loaded GeoItemTypes. They are used to inspect if they need to be updated.
        /// </summary>
        /// <value>The current type of the loaded geo item.</value>
        public XmlElement CurrentLoadedGeoItemTypes
        {
            get
            {
                // Null until a loaded document contains a GeoItemTypes element. An older file gets
                // the template's element instead of its own.
                return m_CurrentLoadedGeoItemTypes;
            }
        }

        /// <summary>
        /// Gets  RootView
        /// </summary>
        /// <value>The root view.</value>
        public IxGeoView RootView
        {
            get
            {
                // Null before createRootView has run.
                return m_RootGeoView;
            }
        }

        /// <summary>
        /// Gets the geo root view.
        /// </summary>
        /// <value>The geo root view.</value>
        public IxGeoView GeoRootView
        {
            get
            {
                // Null before createRootView has run. Once set, it holds m_RootGeoView as its
                // child at order 0.
                return m_GoogleRootGeoView;
            }
        }

        /// <summary>
        /// Gets a list of geo item types.
        /// </summary>
        /// <value>The geo item types.</value>
        public IEnumerable<IxGeoItemType> GeoItemTypes
        {
            get
            {
                // Returns the live value collection, so a caller sees later changes and should not
                // enumerate it while the model is being changed.
                return m_GeoItemTypes.Values;
            }
        }

        /// <summary>
        /// Gets a dictionary of the geo items indexed by the id.
        /// </summary>
        /// <value>The geo item type dict.</value>
        public IDictionary<string, IxGeoItemType> GeoItemTypeDict
        {
            get
            {
                // Returns the internal dictionary itself, so changes a caller makes through it
                // change the model directly.
                return m_GeoItemTypes;
            }
        }

        /// <summary>
        /// Gets  a list of all views.
        /// </summary>
        /// <value>The geo views.</value>
        public IEnumerable<IxGeoView> Views
        {
            get
            {
                // Copies the views into a new list, which gives callers a snapshot that later
                // edits do not change.
                List<IxGeoView> ret = new List<IxGeoView>();
                foreach (IxGeoViewEdit view in m_GeoViews.Values)
                {
                    ret.Add(view);
                }
                return ret;
            }
        }


        /// <summary>
        /// Gets the geo web server data.
        /// </summary>
        /// <value>The geo web server data.</value>
        public GeoWebServerData GeoWebServerData
        {
            get
            {
                // Returns the same instance that ExtractWebServerProperties fills, so changes made
                // through it show up in later loads and in view Href values.
                return m_GeoWebServerData;
            }
        }


        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <param name="ViewName">Name of the view.</param>
        /// <returns></returns>
        public IxGeoView GetView(string ViewName)
        {
            // Matches by Name, not by id. The first match in dictionary order wins, and null is
            // returned when no view matches.
            return FindGeoView(ViewName);
        }

        /// <summary>
        /// Gets the google earth layer.
        /// </summary>
        /// <value>The google earth layer.</value>
        public IDictionary<string, bool> GoogleEarthLayer
        {
            get
            {
                // Returns the internal dictionary, so callers can change the layer flags directly.
                return m_AvailiableGoogleEarthLayer;
            }
        }

        /// <summary>
        /// Gets the geo items with the given measurement ids.
        /// </summary>
        /// <param name="MeasurementIds">Id of the measurements.</param>
        /// <returns></returns>
        public IEnumerable<IxGeoItem> GetGeoItemsWithMeasurementIds(IEnumerable<long> MeasurementIds)
        {
            return null;
        }

        /// <summary>
        /// Gets all geo items of the given geo view.
        /// </summary>
        /// <param name="ViewName">Name of the view.</param>
        /// <returns></returns>
        public IEnumerable<IxGeoItem> GetItemsOfView(string ViewName)
        {
            // ViewName is matched against view names, not ids. It must name an existing view,
            // otherwise childrenItems throws NullReferenceException.
            return FindGeoView(ViewName).childrenItems;
        }

        /// <summary>
        ///getItemsOfArea returns all Items that are inside of the Area.<br/>
        /// The area is expected to be defined by a closed polyloop with at least 4 GPSData elements<br/>
        /// Area.FirstElelement must be the same GPS data as Area.LastElement
        /// </summary>
        /// <param name="Polygon">data array of type GPSData containing lat and lon as double</param>
        /// <returns></returns>
        public IEnumerable<IxGeoItem> getGeoItemsOfArea(IEnumerable<GPSData> Polygon)
        {
            List<IxGeoItem> geoItems = new List<IxGeoItem>();

            foreach (IxGeoView view in m_GeoViews.Values)
            {
                // Only selectable views take part. Each view decides for itself which of its items
                // fall inside the polygon.
                if (view.Properties.IsSelectable)
                {
                    geoItems.AddRange(view.itemsInArea(Polygon));
                }
            }
            return geoItems;
        }

        /// <summary>
        /// Gets the geo items of point.
        /// </summary>
        /// <param name="gps">The gps.</param>
        /// <returns></returns>
        public IEnumerable<IxGeoItem> getGeoItemsOfPoint(GPSData gps)
        {
            return new List<IxGeoItem>(); ;
        }

        private bool contains(GPSData point, IEnumerable<GPSData> Polygon)
        {
            bool result = false;
            {
                foreach (GPSData Segpoint1 in Polygon)
                {
                    foreach (GPSData Segpoint2 in Polygon)
                    {
                        if (Segpoint1 != Segpoint2)
                        {
                            if (((Segpoint1.Lat < point.Lat) && (Segpoint2.Lat >= point.Lat)) ||
                                ((Segpoint2.Lat < point.Lat) && (Segpoint1.Lat >= point.Lat)))
                            {
                                if ((Segpoint1.Lon + ((point.Lat - Segpoint1.Lat) / (Segpoint2.Lat - Segpoint1.Lat) * (Segpoint2.Lon - Segpoint1.Lon))) < point.Lon)
                                {
                                    result = !result;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the layers.
        /// </summary>
        /// <param name="ViewName">Name of the view.</param>
        /// <returns></returns>
        public IEnumerable<string> getLayers(string ViewName)
        {
            List<string> ret = new List<string>();

            foreach (IxGeoView view in m_GeoViews.Values)
            {
                ret.Add(view.Properties.Name);
            }

            return null;
        }

        /// <summary>
        /// Gets the view names.
        /// </summary>
        /// <value>The view names.</value>
        public IEnumerable<string> ViewNames
        {
            get
            {
                // Includes the root entries. Names are not unique, so the list can contain
                // repeated names.
                List<string> ret = new List<string>();

                foreach (IxGeoView view in m_GeoViews.Values)
                {
                    ret.Add(view.Properties.Name);
                }

                return ret;
            }
        }

        #endregion
        #region GeoModel specific methods

        /// <summary>
        /// Gets the command object of id.
        /// </summary>
        /// <param name="Id">The id.</param>
        /// <returns></returns>
        public IxGeoObjectCommands GetCommandObjectOfId(string Id)
        {
            // Returns null for an unknown id instead of throwing.
            if (m_GeoObjects.ContainsKey(Id))
            {
                return m_GeoObjects[Id];
            }
            return null;
        }

        private IxGeoViewEdit getViewFromProperty(IxGeoViewProperties props)
        {
            // props must not be null. The lookup is by props.Id only; the other property values
            // play no part.
            if (m_GeoViews.ContainsKey(props.Id))
            {
                return m_GeoViews[props.Id];
            }
            return null;
        }

        private IxGeoItemEdit getItemFromProperty(IxGeoItemProperties props)
        {
            // props must not be null. The lookup is by props.Id only.
            if (m_GeoItems.ContainsKey(props.Id))
            {
                return m_GeoItems[props.Id];
            }
            return null;
        }
        #endregion


        #region private deSerialization Methods

        /// <summary>
        ///Creates the root view.
        /// </summary>
        private void createRootView()
        {
            // Both root fields are reset first, so they always end up pointing at the views chosen
            // below.
            m_RootGeoView = null;
            m_GoogleRootGeoView = null;

            // A file without a stored root view gets new root objects from the factory, built with
            // the current web server Href. That is why ExtractWebServerProperties has to run
            // during loading before this method.
            if (!m_GeoViews.ContainsKey("root"))
            {
                //create new root
                m_RootGeoViewData = m_Factory.CreateRootView(m_GeoWebServerData.Href);
                m_RootGeoView = new GeoView(m_RootGeoViewData);
                //create new Google root
                m_GoogleRootGeoViewData = m_Factory.CreateRootView(m_GeoWebServerData.Href);
                m_GoogleRootGeoView = new GeoView(m_GoogleRootGeoViewData);

                //foreach loaded element that has no parent add to m_RootView
                foreach (IxGeoViewEdit view in m_GeoViews.Values)
                {
                    if (view.Parent == null)
                    {
                        view.vParent = m_RootGeoView;
                        // Appended with -1, so the root's children follow the dictionary order of
                        // m_GeoViews.
                        m_RootGeoView.addChild(view, -1);  //Serialize ALL Items in ADDING ORDER!!!!
                    }
                }

                lock (m_GeoViews)
                {
                    // The new root is stored under its Name, not under its id.
                    m_GeoViews.Add(m_RootGeoViewData.Name, m_RootGeoView);
                }
            }
            else
            {
                // A stored root gets a fixed NetworkLink each time it is loaded, whatever the file
                // says.
                m_GeoViews["root"].Properties.NetworkLink = "EngineerUI.kml";
                m_RootGeoView = m_GeoViews["root"];

                //foreach loaded element that has no parent add to m_RootView
                foreach (IxGeoViewEdit view in m_GeoViews.Values)
                {
                    // The root itself is skipped so that it is not added as its own child.
                    if ((view.Parent == null) && (view.Properties.Id != "root"))
                    {
                        view.vParent = m_RootGeoView;
                        m_RootGeoView.addChild(view, -1);  //Serialize ALL Items in ADDING ORDER!!!!
                    }
                }
            }

            //create new Google root view
            if (!m_GeoViews.ContainsKey("GoogleRootGeoView"))
            {
                m_GoogleRootGeoViewData = m_Factory.CreateGoogleRootView(m_GeoWebServerData.Href);
                m_GoogleRootGeoView = new GeoView(m_GoogleRootGeoViewData);
                m_GoogleRootGeoView.addChild(m_RootGeoView, 0);
                m_GeoViews.Add("GoogleRootGeoView", m_GoogleRootGeoView);
            }
            else
            {
                // A stored wrapper view also gets a fixed NetworkLink each time it is loaded.
                m_GeoViews["GoogleRootGeoView"].Properties.NetworkLink = "RootLayer.kml";
                m_GoogleRootGeoView = m_GeoViews["GoogleRootGeoView"];
                m_GoogleRootGeoView.addChild(m_RootGeoView, 0);
            }
        }

        /// <summary>
        /// Loads an existing Configuration
        /// </summary>
        /// <param name="FileName">name and path of the loaded file</param>
        private void ExtractGeoConfiguration(string FileName)
        {
            // The model is emptied first, so if Load throws XmlException the error is reported and
            // the model stays empty.
            Clear();
            XmlDocument doc = new XmlDocument();
            // External DTDs and entities named in the configuration file are not fetched.
            doc.XmlResolver = null;
            try
            {
                doc.Load(FileName);
                // The version and the Engineer icon path have to be read before the types, because
                // ExtractImageList and ExtractGeoStyles put the icon path in place of %IconPath%.
                ExtractGeoConfigurationAttributes(doc);
                ExtractEngineerConfiguration(doc);

                // Any version other than the one checked here takes its types and application
                // settings from the template file the project names, backs up the original file
                // and refreshes the schema. The file's own items and views are still read below.
                if (m_Version != "2.10")
                {
                    //back up the outdated file
                    String srcFilename = Path.Combine(Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName) + "_back.xml");
                    // The backup is made only once; an existing backup is never overwritten.
                    if (!File.Exists(srcFilename))
                    {
                        File.Copy(FileName, srcFilename);
                    }

                    // A second instance with the same project and geo service loads the template
                    // through the same code path. Its root views are not used further.
                    GeoConfig backupGeo = new GeoConfig(m_Ps, m_Service);
                    List<string> backupGeoFileList = new List<string>();
                    backupGeoFileList.Add(m_Ps.GetGraphicTemplateXmlFileName());
                    backupGeo.LoadConfguration(backupGeoFileList);

                    string backupVersion = backupGeo.Version;
                    m_IslandSideLengthInMeter = backupGeo.GeApplicationDataIslandSideLengthInMeter;
                    m_PsrCircleRadiusInMeter = backupGeo.GeApplicationPsrCircleRadiusInMeter;
                    m_CurrentLoadedGeoItemTypes = backupGeo.CurrentLoadedGeoItemTypes;
                    // The types are parsed again from the template's owner document, so the image
                    // lists and styles belong to this instance. This also makes
                    // m_CurrentLoadedGeoItemTypes point at the template's element, and the next
                    // save writes those types.
                    m_GeoItemTypes = ExtractGeoItemTypes(m_CurrentLoadedGeoItemTypes.OwnerDocument);
                     
                    // The model takes the template's version, so a later save writes that version
                    // into the file.
                    m_Version = backupVersion;

                    //write xml schema to data path
                    m_Ps.GrantAccessToFile(m_Ps.GetGraphicXsdFilename());
                    // The schema file is overwritten, after the project service has granted access
                    // to it.
                    File.Copy(m_Ps.GetGraphicTemplateXsdFilename(), m_Ps.GetGraphicXsdFilename(), true);
                }
                else
                {
                    m_GeoItemTypes = ExtractGeoItemTypes(doc);
                }

                // The web server settings must be read before ExtractGeoViews, which copies
                // m_GeoWebServerData.Href into each view. The types must be in place before
                // ExtractGeoItems, which looks each item's type up by id.
                ExtractApplicationConfiguration(doc);
                ExtractWebServerProperties(doc);
                ExtractSiguardConfiguration(doc);
                ExtractGoogleEarthLayer(doc);
                m_GeoItems = ExtractGeoItems(doc);
                m_GeoViews = ExtractGeoViews(doc);

                //SUPN-44208: reconstruct the extra white space in color tag(only for line type).
                Regex regx;
                MatchCollection matches;
                lock (m_GeoItemTypes)
                {
                    foreach (KeyValuePair<string, IxGeoItemType> type in m_GeoItemTypes)
                    {
                        string str = type.Value.ToString();
                        // Only types whose key contains Line1 or Line2 are processed.
                        if (type.Key.IndexOf("Line1") >= 0 || type.Key.IndexOf("Line2") >= 0)
                        {
                            foreach (GeoItemStyle_State item in type.Value.Styles)
                            {
                                regx = new Regex(@"<color>[:blank]*[0-9A-F]{8,8}");
                                // Each colour tag followed by eight hex digits is a candidate. For
                                // each one, the original text is stored and replaced by a numbered
                                // placeholder with a fixed colour.
                                matches = regx.Matches(item.m_CurrentStyle.m_StyleElement.InnerXml);
                                for (int j = 0; j < matches.Count; j++)
                                {
                                    // A match that already holds the placeholder colour means this
                                    // style was converted before, so processing stops for this
                                    // style only; the outer loops go on.
                                    if (matches[j].Value.IndexOf("FF00FFFF") >= 0)
                                    {
                                        //already deserialized
                                        break;
                                    }
                                    // The counter and the table are static, so numbers stay unique
                                    // across loads and instances in the process. For example, with
                                    // No at 4 the next colour text is stored under 5 and becomes
                                    // "<!--2 be modified-No5--><color>FF00FFFF", which
                                    // SaveConfiguration later restores.
                                    GeoItemStyle_State.No++;
                                    GeoItemStyle_State.hashtTable4colors_not_2_be_overridden.Add(GeoItemStyle_State.No, matches[j].Value.ToString());

                                    item.m_CurrentStyle.m_StyleElement.InnerXml =
                                                item.m_CurrentStyle.m_StyleElement.InnerXml.Replace(matches[j].Value, "<!--2 be modified-No" + GeoItemStyle_State.No.ToString(m_Ci) + "--><color>FF00FFFF");
                                }
                            }
                        }
                    }
                }

                //add the items and views to the known objects
                lock(m_GeoItems)
                {
                    // Items are registered under their dictionary key, which ExtractGeoItems took
                    // from the item's id.
                    foreach (KeyValuePair<string, IxGeoItemEdit> kvp in m_GeoItems)
                    {
                        m_GeoObjects.Add(kvp.Key, (IxGeoObjectCommands)kvp.Value);
                    }
                }
              
                lock (m_GeoViews)
                {
                    foreach (KeyValuePair<string, IxGeoViewEdit> kvp in m_GeoViews)
                    {
                        // Views are registered under Properties.Id. Add throws ArgumentException
                        // if an item already uses the same id.
                        m_GeoObjects.Add(kvp.Value.Properties.Id, (IxGeoObjectCommands)kvp.Value);
                        foreach (KeyValuePair<int, string> item in kvp.Value.Properties.items)
                        {
                            // Item references are resolved by id; an id with no loaded item is
                            // skipped.
                            IxGeoItem geoItem = FindGeoItemById(item.Value);
                            if (geoItem != null)
                            {
                                kvp.Value.addChild(geoItem, item.Key);
                            }
                        }

                        foreach (KeyValuePair<int, string> item in kvp.Value.Properties.subviews)
                        {
                            // FindGeoView matches by Name, so here a subview is attached only when
                            // some view's name equals the referenced id. ExtractGeoViews has
                            // already linked subviews by id.
                            IxGeoViewEdit geoView = FindGeoView(item.Value);
                            if (geoView != null)
                            {
                                kvp.Value.addChild(geoView, item.Key);
                            }
                        }
                    }
                }
            }
            catch (XmlException se)
            {
                string msg = se.Message;
                // Only XML errors are caught and shown. File and I/O errors, and errors from the
                // template branch, reach the caller.
                ErrorInfoHandler.Show(se.Message.ToString() + se.StackTrace.ToString(), "xtractGeoConfiguration");
            }
            finally
            {
                doc = null;
            }

        }

        /// <summary>
        /// Extracts the configuration of the New Distribution Tool.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        private void ExtractApplicationConfiguration(XmlDocument xmlDoc)
        {
            // Only the first ApplicationConfigurations element is read. int.Parse throws
            // FormatException on text that is not a number, and an empty element throws because
            // FirstChild is null.
            XmlNodeList xnl = xmlDoc.GetElementsByTagName("ApplicationConfigurations");

            if ((xnl != null) && (xnl.Count > 0))
            {

                foreach (XmlNode subnode in xnl[0].ChildNodes)
                {
                    if (subnode.Name == "IsdApplication")
                    {
                        foreach (XmlNode item in subnode.ChildNodes)
                        {
                            if (item.Name == "IslandSideLengthInMeter")
                            {
                                m_IslandSideLengthInMeter = int.Parse(item.FirstChild.Value, m_Ci);
                            }
                        }
                    }
                    else if (subnode.Name == "PsrApplication")
                    {
                        foreach (XmlNode item in subnode.ChildNodes)
                        {
                            if (item.Name == "PsrCircleRadiusInMeter")
                            {
                                m_PsrCircleRadiusInMeter = int.Parse(item.FirstChild.Value, m_Ci);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extracts the geo configuration attributes.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        private void ExtractGeoConfigurationAttributes(XmlDocument xmlDoc)
        {
            // Every GeoConfiguration element is scanned, so the last version attribute wins. If
            // there is none, m_Version keeps its old value, empty on a new instance, and the load
            // then takes the template branch.
            XmlNodeList xnl = xmlDoc.GetElementsByTagName("GeoConfiguration");

            if (xnl != null)
            {
                foreach (XmlNode subnode in xnl)
                {
                    for (int i = 0; i < subnode.Attributes.Count; i++)
                    {
                        if (subnode.Attributes[i].Name == "version")
                        {
                            m_Version = subnode.Attributes[i].Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extracts the siguard configuration.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        private void ExtractSiguardConfiguration(XmlDocument xmlDoc)
        {
            // The icon path is stored without %InstallPath% expansion, unlike the Engineer path.
            // When a port does not parse, TryParse sets m_SiguardPort to 0 and only a warning is
            // logged.
            XmlNodeList xnl = xmlDoc.GetElementsByTagName("SiguardUIConfiguration");

            if (xnl != null)
            {
                foreach (XmlNode subnode in xnl)
                {
                    for (int i = 0; i < subnode.Attributes.Count; i++)
                    {
                        if (subnode.Attributes[i].Name == "IconPath")
                        {
                            m_SiguardIconPath = subnode.Attributes[i].Value;
                        }
                        if (subnode.Attributes[i].Name == "Port")
                        {
                            bool isTryParse = int.TryParse(subnode.Attributes[i].Value, out m_SiguardPort);
                            if (!isTryParse)
                            {
                                ErrorInfoLog.LogMessage("TryParse of Port in ExtractSiguardConfiguration failed.", TraceEventType.Warning);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extracts the engineer configuration.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        private void ExtractEngineerConfiguration(XmlDocument xmlDoc)
        {
            // Also feeds the web server port when ExtractWebServerProperties detects that the
            // current process is the Engineer.
            XmlNodeList xnl = xmlDoc.GetElementsByTagName("EngineerConfiguration");

            if (xnl != null)
            {
                foreach (XmlNode subnode in xnl)
                {
                    for (int i = 0; i < subnode.Attributes.Count; i++)
                    {
                        if (subnode.Attributes[i].Name == "IconPath")
                        {
                            m_EngineeringIconPath = subnode.Attributes[i].Value;

                            //replace %installpath% 

                            String installPath = IniFileHandler.getPath(IniFileHandler.KeySelector.InstallPath);
                            // The placeholder is expanded using the install path from the INI
                            // file; SerializeEngineerConfiguration reverses this when saving.
                            m_EngineeringIconPath = m_EngineeringIconPath.Replace("%InstallPath%", installPath);

                        }
                        if (subnode.Attributes[i].Name == "Port")
                        {
                            // If parsing fails, m_EngineerPort becomes 0 and only a warning is
                            // logged.
                            bool isTryParse = int.TryParse(subnode.Attributes[i].Value, out m_EngineerPort);
                            if (!isTryParse)
                            {
                                ErrorInfoLog.LogMessage("TryParse of Port in ExtractEngineerConfiguration failed.", TraceEventType.Warning);
                            }
                        }
                    }
                }
            }
        }

        private void ExtractGoogleEarthLayer(XmlDocument xmlDoc)
        {

        }

        private void ExtractWebServerProperties(XmlDocument xmlDoc)
        {
            // Binding and ServiceName are reset to defaults on every load, while Port keeps its
            // previous value unless the chosen element has a Port attribute.
            m_GeoWebServerData.Binding = "Local";
            m_GeoWebServerData.ServiceName = "SiguardEngineerWebServer";
            bool isEngineer = false;
            //check whether the current process is the Engineer
            Process[] processes = null;

#pragma warning disable 618
            // Every process returned has the current process's name, so the first one decides
            // whether the name contains Engineer.
            processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
#pragma warning restore 618

            foreach (Process p in processes)
            {

                if (p.ProcessName.IndexOf("Engineer") >= 0)
                    isEngineer = true;
                break;
            }
            XmlNodeList xnl = null;

            // Picks which configuration element supplies the web server settings:
            // EngineerConfiguration in the Engineer process, SiguardUIConfiguration otherwise.
            if (isEngineer)
                xnl = xmlDoc.GetElementsByTagName("EngineerConfiguration");
            else
                xnl = xmlDoc.GetElementsByTagName("SiguardUIConfiguration");

            if (xnl != null)
            {
                foreach (XmlNode subnode in xnl)
                {
                    for (int i = 0; i < subnode.Attributes.Count; i++)
                    {
                        if (subnode.Attributes[i].Name == "Port")
                        {
                            int port = 10034;
                            // A port that does not parse falls back to 10034, so a bad attribute
                            // never leaves the port at 0.
                            var ok = int.TryParse(subnode.Attributes[i].Value, out port);
                            if (!ok)
                            {
                                m_GeoWebServerData.Port = 10034;
                            }
                            else
                            {

                                m_GeoWebServerData.Port = port;
                            }
                        }
                        else if (subnode.Attributes[i].Name == "ServiceName")
                        {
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
        /// Builds a new type dictionary instead of filling m_GeoItemTypes. As a side effect it sets
        /// m_CurrentLoadedGeoItemTypes to the first GeoItemTypes element found, which is what gets
        /// saved later.
        /// </summary>
        private Dictionary<string, IxGeoItemType> ExtractGeoItemTypes(XmlDocument xmlDoc)
        {
            Dictionary<string, IxGeoItemType> ret = new Dictionary<string, IxGeoItemType>();
            try
            {
                XmlNodeList geoItemTypes = xmlDoc.GetElementsByTagName("GeoItemTypes");
                if (geoItemTypes.Count > 0)
                {
                    m_CurrentLoadedGeoItemTypes = geoItemTypes[0] as XmlElement;
                }
                XmlNodeList xnl = xmlDoc.GetElementsByTagName("GeoItemType");
                if (xnl != null)
                {
                    // These values are declared outside the loop, so a type without an id, name or
                    // GeometryType attribute keeps the value of the previous type.
                    string id = "";
                    string name = "";
                    string geometryType = "";
                    foreach (XmlNode node in xnl)
                    {
                        if ((node.NodeType == XmlNodeType.Element) && (node.Name == "GeoItemType"))
                        {
                            for (int i = 0; i < node.Attributes.Count; i++)
                            {
                                if (node.Attributes[i].Name == "id")
                                {
                                    id = node.Attributes[i].Value;
                                }
                                else if (node.Attributes[i].Name == "name")
                                {
                                    name = node.Attributes[i].Value;
                                }
                                else if (node.Attributes[i].Name == "GeometryType")
                                {
                                    geometryType = node.Attributes[i].Value;
                                }
                            }

                            GeoItemTypeProperties props = new GeoItemTypeProperties(id, name, geometryType);
                            IEnumerable<IxGeoItemStyle> styles = null;
                            foreach (XmlNode subnode in node.ChildNodes)
                            {
                                if (subnode.NodeType == XmlNodeType.Element)
                                {
                                    if (subnode.Name == "Engineer")
                                    {
                                        // Icons, help text and tool tip all come from the Engineer
                                        // child element. The icon keys get the type id as a
                                        // prefix.
                                        props.Images = ExtractImageList(id, subnode as XmlElement);
                                        props.HelpString = ExtractHelpString(subnode as XmlElement);
                                        props.ToolTip = ExtractToolTip(subnode as XmlElement);
                                    }
                                    else if (subnode.Name == "Geometry")
                                    {
                                        props.GeometryProperties = ExtractGeometryProperties(subnode as XmlElement);
                                    }
                                    else if (subnode.Name == "Region")
                                    {
                                        props.LevelOfDetail = new LOD(subnode as XmlElement);
                                    }
                                    else if (subnode.Name == "StyleSets")
                                    {
                                        List<string> stylenames = new List<string>();
                                        // Style ids are kept as a name list next to the style
                                        // objects, in the same order.
                                        styles = ExtractGeoStyles(subnode as XmlElement);
                                        if (styles != null)
                                            foreach (IxGeoItemStyle st in styles)
                                            {
                                                stylenames.Add(st.Id);
                                            }
                                        props.StyleNames = stylenames;
                                    }
                                }
                            }
                            var type = new GeoItemType(props, styles);
                            // A duplicate type id throws ArgumentException. It is not caught by
                            // the XmlException handler and stops the load.
                            ret.Add(type.Properties.Id, type);
                        }
                    }
                }
            }
            catch (XmlException se)
            {
                string msg = se.Message;
                ErrorInfoHandler.Show(se.Message.ToString() + se.StackTrace.ToString(), "xExtractGeoItemTypes");
            }

            return ret;
        }

        private ImageList ExtractImageList(string TypeId, XmlElement subnode)
        {
            ImageList ret = new ImageList();

            // Searches descendants at any depth. The %IconPath% placeholder is replaced before the
            // file existence check, so icons whose files are missing are skipped silently.
            XmlNodeList xnl = subnode.GetElementsByTagName("Icon");

            if (xnl != null)
            {
                string filename = "";
                string key = "";
                foreach (XmlNode node in xnl)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        filename = node.InnerText;
                        filename = filename.Replace("%IconPath%", m_EngineeringIconPath);
                        // The key is TypeId, an underscore and the value of the icon's first
                        // attribute, whatever that attribute is named. An Icon element without
                        // attributes throws.
                        key = TypeId + '_' + node.Attributes[0].Value;
                        if (File.Exists(filename))
                        {
                            ret.Images.Add(key, Image.FromFile(filename));
                        }
                    }
                }
            }
            return ret;
        }

        private string ExtractHelpString(XmlElement subnode)
        {
            // Returns the text of the first HelpText element at any depth, or an empty string when
            // there is none.
            XmlNodeList xnl = subnode.GetElementsByTagName("HelpText");

            if (xnl != null)
            {
                foreach (XmlNode node in xnl)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        return node.InnerText;
                    }
                }
            }
            return "";
        }

        private string ExtractToolTip(XmlElement subnode)
        {
            // Returns the text of the first ToolTipText element at any depth, or an empty string
            // when there is none.
            XmlNodeList xnl = subnode.GetElementsByTagName("ToolTipText");

            if (xnl != null)
            {
                foreach (XmlNode node in xnl)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        return node.InnerText;
                    }
                }
            }
            return "";
        }


        /// <summary>
        /// Parses every GeoItem element in the document, at any depth, into item objects keyed by
        /// id. The objects are not yet linked to any view.
        /// </summary>
        private Dictionary<string, IxGeoItemEdit> ExtractGeoItems(XmlDocument xmlDoc)
        {
            Dictionary<string, IxGeoItemEdit> ret = new Dictionary<string, IxGeoItemEdit>();

            try
            {


                XmlNodeList xnl = xmlDoc.GetElementsByTagName("GeoItem");
                if (xnl != null)
                {
                    foreach (XmlNode node in xnl)
                    {
                        if ((node.NodeType == XmlNodeType.Element) && (node.Name == "GeoItem"))
                        {
                            GeoItemProperties props = new GeoItemProperties();
                            bool foundDisplayed = false;
                            for (int i = 0; i < node.Attributes.Count; i++)
                            {
                                if (node.Attributes[i].Name == "id")
                                {
                                    props.Id = node.Attributes[i].Value;
                                }
                                else if (node.Attributes[i].Name == "name")
                                {
                                    props.Name = node.Attributes[i].Value;
                                }
                                else if (node.Attributes[i].Name == "GeoItemType")
                                {
                                    props.TypeId = node.Attributes[i].Value;
                                }
                                else if (node.Attributes[i].Name == "displayedName")
                                {
                                    foundDisplayed = true;
                                    props.DisplayedName = node.Attributes[i].Value;
                                }

                            }

                            // Without a displayedName attribute, the displayed name falls back to
                            // the item's name.
                            if (!foundDisplayed)
                            {
                                props.DisplayedName = props.Name;
                            }

                            foreach (XmlNode subnode in node.ChildNodes)
                            {
                                if (subnode.NodeType == XmlNodeType.Element)
                                {
                                    if (subnode.Name == "coordinates")
                                    {
                                        // Each coordinates element adds one coordinate string at
                                        // the end of the list.
                                        props.AddCoordinate(-1, subnode.InnerText);
                                    }
                                    else if (subnode.Name == "ChannelReferences")
                                    {
                                        // Channel ids and PMU ids come from the same
                                        // ChannelReferences element. Saving rebuilds the PMU ids
                                        // from the channel ids in checkPmuReferences.
                                        props.ChannelIds.AddRange(ExtractMeasuremenMatching(subnode as XmlElement));
                                        props.PmuIds.AddRange(ExtractPmuDevices(subnode as XmlElement));
                                    }
                                    else if (subnode.Name == "LookAt")
                                    {
                                        props.CameraInfo = new GeoCameraData(subnode as XmlElement);
                                    }
                                    else if (subnode.Name == "Region")
                                    {
                                        props.LevelOfDetail = new LOD(subnode as XmlElement);
                                    }
                                    else if (subnode.Name == "description")
                                    {
                                        props.Description = subnode.InnerText;
                                    }
                                }
                            }
                            // If the type id is not loaded, FindGeoItemType gives null, and the
                            // factory decides what to do with a missing type.
                            IxGeoItemType type = FindGeoItemType(props.TypeId);
                            IxGeoItemEdit item = m_Factory.CreateItem(props, type);

                            if (item != null)
                            {
                                // A repeated id is only traced. The first item with that id is
                                // kept and the later ones are dropped.
                                if (ret.ContainsKey(item.Properties.Id))
                                {
                                    Trace.WriteLine("Error: " + item.Properties.Id + "Already exists, name: " + item.Properties.Name);
                                }
                                else
                                {
                                    ret.Add(item.Properties.Id, item);
                                }

                            }
                        }
                    }
                }
            }
            catch (XmlException se)
            {
                string msg = se.Message;
                ErrorInfoHandler.Show(se.Message.ToString() + se.StackTrace.ToString(), "xExtractGeoItems");
            }

            return ret;
        }

        private Dictionary<string, IxGeoViewEdit> ExtractGeoViews(XmlDocument xmlDoc)
        {
            Dictionary<string, IxGeoViewEdit> ret = new Dictionary<string, IxGeoViewEdit>();
            try
            {
                XmlNodeList xnl = xmlDoc.GetElementsByTagName("GeoView");
                if (xnl != null)
                {
                    foreach (XmlNode viewNode in xnl)
                    {
                        if ((viewNode.NodeType == XmlNodeType.Element) && (viewNode.Name == "GeoView"))
                        {
                            GeoViewProperties subprops = new GeoViewProperties();
                            // Every view takes the current web server Href, so
                            // ExtractWebServerProperties has to run first during loading.
                            subprops.Href = m_GeoWebServerData.Href;

                            for (int i = 0; i < viewNode.Attributes.Count; i++)
                            {
                                if (viewNode.Attributes[i].Name == "id")
                                {
                                    subprops.Id = viewNode.Attributes[i].Value;
                                }
                                else if (viewNode.Attributes[i].Name == "name")
                                {
                                    subprops.Name = viewNode.Attributes[i].Value;
                                }
                                else if (viewNode.Attributes[i].Name == "NetworkLink")
                                {
                                    subprops.NetworkLink = viewNode.Attributes[i].Value;
                                }
                                else if (viewNode.Attributes[i].Name == "Selectable")
                                {
                                    // These flags are true only when the value is "true" in any
                                    // case; every other value, including an empty one, means
                                    // false.
                                    if (viewNode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        subprops.IsSelectable = true;
                                    }
                                    else
                                    {
                                        subprops.IsSelectable = false;
                                    }
                                }
                                else if (viewNode.Attributes[i].Name == "Permanent")
                                {
                                    if (viewNode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        subprops.IsDecoration = true;
                                    }
                                    else
                                    {
                                        subprops.IsDecoration = false;
                                    }
                                }
                                else if (viewNode.Attributes[i].Name == "Pushing")
                                {
                                    if (viewNode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        subprops.Pushing = true;
                                    }
                                    else
                                    {
                                        subprops.Pushing = false;
                                    }
                                }
                                else if (viewNode.Attributes[i].Name == "HideOnStart")
                                {
                                    if (viewNode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        subprops.IsHiddenOnStart = true;
                                    }
                                    else
                                    {
                                        subprops.IsHiddenOnStart = false;
                                    }
                                }
                                else if (viewNode.Attributes[i].Name == "ShowChildren")
                                {
                                    if (viewNode.Attributes[i].Value.ToLower(m_Ci) == "true")
                                    {
                                        subprops.ShowChildrenList = true;
                                    }
                                    else
                                    {
                                        subprops.ShowChildrenList = false;
                                    }
                                }
                            }
                            foreach (XmlNode subnode in viewNode.ChildNodes)
                            {
                                if (subnode.NodeType == XmlNodeType.Element)
                                {
                                    if (subnode.Name == "description")
                                    {
                                        subprops.Description = subnode.InnerText;
                                    }
                                    else if (subnode.Name == "Region")
                                    {
                                        subprops.LevelOfDetail = new LOD(subnode as XmlElement);
                                    }
                                    else if (subnode.Name == "LookAt")
                                    {
                                        subprops.CameraInfo = new GeoCameraData(subnode as XmlElement);
                                    }
                                    else if (subnode.Name == "GeoItemReference")
                                    {
                                        string geoitemid = "";
                                        string orderStr = "";
                                        for (int i = 0; i < subnode.Attributes.Count; i++)
                                        {
                                            if (subnode.Attributes[i].Name == "id")
                                            {
                                                geoitemid = subnode.Attributes[i].Value;
                                            }
                                            else if (subnode.Attributes[i].Name == "order")
                                            {
                                                orderStr = subnode.Attributes[i].Value;
                                            }

                                        }
                                        // Convert.ToInt16 throws FormatException when the order
                                        // attribute is missing, because orderStr is then empty.
                                        // When two references share an order value, only the first
                                        // one is kept.
                                        if (!subprops.items.ContainsKey(Convert.ToInt16(orderStr, m_Ci)))
                                        {
                                            subprops.items.Add(Convert.ToInt16(orderStr, m_Ci), geoitemid);
                                        }

                                    }
                                    else if (subnode.Name == "GeoViewReference")
                                    {
                                        string geoviewId = "";
                                        string orderStr = "";
                                        for (int i = 0; i < subnode.Attributes.Count; i++)
                                        {
                                            if (subnode.Attributes[i].Name == "id")
                                            {
                                                geoviewId = subnode.Attributes[i].Value;
                                            }
                                            else if (subnode.Attributes[i].Name == "order")
                                            {
                                                orderStr = subnode.Attributes[i].Value;
                                            }
                                        }
                                        // Subview orders are parsed as Int32, unlike item orders.
                                        // A repeated order keeps the first reference.
                                        int order = Convert.ToInt32(orderStr, m_Ci);
                                        if (!subprops.subviews.ContainsKey(order))
                                        {
                                            subprops.subviews.Add(order, geoviewId);
                                        }
                                    }
                                }
                            }

                            // Every loaded view gets the fixed type Folder1, whatever the file
                            // holds.
                            subprops.TypeId = "Folder1";
                            subprops.TypeName = "Folder1";

                            var subview = new GeoView(subprops);
                            if (!ret.ContainsKey(subview.Properties.Id))
                            {
                                lock (m_GeoViews)
                                {
                                    ret.Add(subview.Properties.Id, subview);
                                }
                            }
                            else
                            {
                                // A repeated view id is logged as an error. The first view with
                                // that id is kept.
                                ErrorInfoLog.LogMessage("Error: " + subview.Properties.Id + " Is not Unique. Please Check Configuration", TraceEventType.Error);
                            }
                        }
                    }
                }
            }
            catch (XmlException se)
            {
                string msg = se.Message;
                ErrorInfoHandler.Show(se.Message.ToString() + se.StackTrace.ToString(), "xExtractGeoViews");
            }
            // This runs even after an XmlException, using the views collected so far. Subviews are
            // linked here by id at their stored order.
            foreach (KeyValuePair<string, IxGeoViewEdit> Item in ret)
            {
                GeoViewProperties props = (GeoViewProperties)Item.Value.Properties;
                foreach (KeyValuePair<int, string> subVid in props.subviews)
                {
                    if (ret.ContainsKey(subVid.Value))
                    {
                        Item.Value.addChild(ret[subVid.Value], subVid.Key);
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Collects the id of each direct Channel child in document order. The id variable is
        /// shared, so a Channel without an id repeats the previous id, or 0 for the first one.
        /// </summary>
        private IEnumerable<long> ExtractMeasuremenMatching(XmlElement MeasuremntReferences)
        {
            List<long> ret = new List<long>();
            long id = 0;

            foreach (XmlNode subnode in MeasuremntReferences.ChildNodes)
            {
                if (subnode.NodeType == XmlNodeType.Element)
                {
                    if (subnode.Name == "Channel")
                    {
                        for (int i = 0; i < subnode.Attributes.Count; i++)
                        {
                            if (subnode.Attributes[i].Name == "id")
                            {
                                // Parsed with en-US number formatting. Text that is not a number
                                // throws FormatException, and the XmlException handlers above do
                                // not catch it.
                                id = Convert.ToInt64(subnode.Attributes[i].Value, CultureInfo.GetCultureInfo("en-US").NumberFormat);
                            }
                        }
                        ret.Add(id);
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Same pattern for direct PmuDevice children, including the carried-over id when an id
        /// attribute is missing.
        /// </summary>
        private IEnumerable<long> ExtractPmuDevices(XmlElement MeasuremntReferences)
        {
            List<long> ret = new List<long>();
            long id = 0;

            foreach (XmlNode subnode in MeasuremntReferences.ChildNodes)
            {
                if (subnode.NodeType == XmlNodeType.Element)
                {
                    if (subnode.Name == "PmuDevice")
                    {
                        for (int i = 0; i < subnode.Attributes.Count; i++)
                        {
                            if (subnode.Attributes[i].Name == "id")
                            {
                                id = Convert.ToInt64(subnode.Attributes[i].Value, CultureInfo.GetCultureInfo("en-US").NumberFormat);
                            }
                        }
                        ret.Add(id);
                    }
                }
            }

            return ret;
        }

        private IEnumerable<IxGeoItemStyle> ExtractGeoStyles(XmlElement StyleSets)
        {

            // Replace %IconPath%
            XmlNodeList xnlIconPath = StyleSets.GetElementsByTagName("href");
            // The href text is changed inside the source document itself. Because the GeoItemTypes
            // element is later saved verbatim, SaveConfiguration has to turn the icon path back
            // into %IconPath%.
            foreach (XmlNode IconPath in xnlIconPath)
            {
                if (IconPath.NodeType == XmlNodeType.Element)
                {
                    IconPath.InnerText = IconPath.InnerText.Replace("%IconPath%", m_EngineeringIconPath);
                }
            }

            List<IxGeoItemStyle> ret = new List<IxGeoItemStyle>();
            try
            {
                if ((StyleSets == null) || (StyleSets.Name != "StyleSets"))
                    return ret;

                foreach (XmlNode subnode in StyleSets.ChildNodes)
                {
                    if (subnode == null)
                        continue;
                    if (subnode.NodeType != XmlNodeType.Element)
                        continue;

                    // Only Style and StateStyle children produce styles. All the dynamic kinds and
                    // any unknown names are skipped.
                    switch (subnode.Name)
                    {
                        case "Style":
                            string id = "";
                            string name = "";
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

                            // The style keeps its whole XML element, which the colour placeholder
                            // step in ExtractGeoConfiguration later edits.
                            var simpleStyle = new GeoItemStyle(id, name, subnode as XmlElement);
                            ret.Add(simpleStyle);

                            break;
                        case "StateStyle":

                            var stateStyle = ExtractStateStyle(subnode as XmlElement);
                            if (stateStyle != null)
                                ret.Add(stateStyle);
                            break;
                        case "DynamicColor":
                        case "DynamicSize":
                        case "DynamicTransparency":
                        case "DynamicHeight":
                        case "DynamicHeading":
                        case "DynamicPosition":
                        case "DynamicGeometry":
                        default:
                            break;
                    }
                }

            }
            catch (XmlException se)
            {
                string msg = se.Message;
                ErrorInfoHandler.Show(se.Message.ToString() + se.StackTrace.ToString(), "xExtractGeoStyles");
            }

            return ret;

        }
        /// <summary>
        /// Only the id and DefaultState attributes are used; name and MeasurementType are matched
        /// but ignored.
        /// </summary>
        private GeoItemStyle_State ExtractStateStyle(XmlElement StateStyle)
        {
            List<GeoItemStyle_StateElement> ls = new List<GeoItemStyle_StateElement>();
            GeoItemStyle_State ret;
            string id = "";
            string DefaultState = "";
            int i;
            for (i = 0; i < StateStyle.Attributes.Count; i++)
            {
                if (StateStyle.Attributes[i].Name == "id")
                {
                    id = StateStyle.Attributes[i].Value;
                }
                else if (StateStyle.Attributes[i].Name == "name")
                {
                }
                else if (StateStyle.Attributes[i].Name == "MeasurementType")
                {
                }
                else if (StateStyle.Attributes[i].Name == "DefaultState")
                {
                    DefaultState = StateStyle.Attributes[i].Value;
                }
            }
            // GetElementsByTagName finds State elements at any depth under the StateStyle, not
            // only direct children.
            var subnodes = StateStyle.GetElementsByTagName("State");
            foreach (XmlNode subnode in subnodes)
            {
                if (subnode.NodeType == XmlNodeType.Element)
                {
                    if (subnode.Name == "State")
                    {
                        GeoItemStyle_StateElement el = ExtractStateStyleElement(subnode as XmlElement);
                        if (el != null)
                        {
                            ls.Add(el);
                        }

                    }
                }
            }

            ret = new GeoItemStyle_State(id, ls, DefaultState);
            return ret;
        }

        /// <summary>
        /// Extracts the state style element.
        /// </summary>
        /// <param name="StateStyle">The state style.</param>
        /// <returns></returns>
        private GeoItemStyle_StateElement ExtractStateStyleElement(XmlElement StateStyle)
        {
            // Without attributes, a state covers the range 0.0 to 0.0 with both bounds included.
            GeoItemStyle_StateElement ret;
            string id = "";
            double dMax = 0.0, dMin = 0.0;
            bool bMinInInterval = true;
            bool bMaxInInterval = true;
            int i;
            for (i = 0; i < StateStyle.Attributes.Count; i++)
            {
                if (StateStyle.Attributes[i].Name == "id")
                {
                    id = StateStyle.Attributes[i].Value;
                }
                if (StateStyle.Attributes[i].Name == "MaxValue")
                {
                    string strMax = StateStyle.Attributes[i].Value;
                    // Parsed with the invariant culture, so "1.5" gives 1.5 while "1,5" fails. On
                    // failure TryParse leaves the bound at 0.0 and a warning is logged.
                    bool isTryParse = double.TryParse(strMax, NumberStyles.Float, m_Ci, out dMax);
                    if (!isTryParse)
                    {
                        ErrorInfoLog.LogMessage("TryParse of str_max in ExtractStateStyleElement failed.", TraceEventType.Warning);
                    }
                }
                else if (StateStyle.Attributes[i].Name == "MinValue")
                {
                    string strMin = StateStyle.Attributes[i].Value;
                    bool isTryParse = double.TryParse(strMin, NumberStyles.Float, m_Ci, out dMin);
                    if (!isTryParse)
                    {
                        ErrorInfoLog.LogMessage("TryParse of str_min in ExtractStateStyleElement failed.", TraceEventType.Warning);
                    }
                }
                else if (StateStyle.Attributes[i].Name == "MinInIntervall")
                {
                    string strMinInInterval = StateStyle.Attributes[i].Value;
                    // A bound is excluded only when its value is "false" in any case; any other
                    // value keeps it included.
                    if (strMinInInterval.ToLower(m_Ci) == "false")
                    {
                        bMinInInterval = false;
                    }
                    else
                    {
                        bMinInInterval = true;
                    }
                }
                else if (StateStyle.Attributes[i].Name == "MaxInIntervall")
                {
                    string strMaxInInterval = StateStyle.Attributes[i].Value;
                    if (strMaxInInterval.ToLower(m_Ci) == "false")
                    {
                        bMaxInInterval = false;
                    }
                    else
                    {
                        bMaxInInterval = true;
                    }
                }
            }
            GeoItemStyle_StateElement styleStateElement = new GeoItemStyle_StateElement(id, dMax, bMaxInInterval, dMin, bMinInInterval, StateStyle);
            ret = styleStateElement;
            return ret;
        }

        /// <summary>
        /// Records the name of the geometry child element under the key "Geometry", and each of its
        /// attributes under the attribute's name.
        /// </summary>
        private Dictionary<string, string> ExtractGeometryProperties(XmlElement Geometry)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach (XmlNode subnode in Geometry.ChildNodes)
            {
                if (subnode != null)
                {
                    if (subnode.NodeType == XmlNodeType.Element)
                    {
                        // Dictionary.Add throws ArgumentException on a second child element, or on
                        // an attribute that is itself named Geometry.
                        ret.Add("Geometry", subnode.Name);
                        for (int i = 0; i < subnode.Attributes.Count; i++)
                        {
                            ret.Add(subnode.Attributes[i].Name, subnode.Attributes[i].Value);
                        }
                    }
                }
            }

            return ret;
        }

        public void ImportKml(IxGeoItemProperties properties, XmlElement element)
        {
            if ((properties != null) && (element != null))
            {
                // Only the element kinds accepted by IsKmlProperty are applied to the given
                // properties; a Placemark is ignored by this overload.
                if (IsKmlProperty(element))
                {
                    ImportKmlProperties(properties, element);
                }
            }
        }

        public void ImportKml(IxGeoViewProperties properties, XmlElement element)
        {
            if ((properties != null) && (element != null))
            {
                // Builds a new item from the element, for example a Placemark, then creates it
                // under the view with the Delete reason. Empty name, id and type are filled in by
                // CreateItem's auto-complete step.
                GeoItemProperties newProp = new GeoItemProperties();
                ImportKmlProperties(newProp, element);
                CreateItem(newProp, properties, -1, eProjectUpdateReason.Delete);
            }
        }

        public bool IsKmlProperty(XmlElement element)
        {
            // Lists the KML element names that ImportKml(item) will pass on. Of these, only
            // description, name and coordinates change any value.
            switch (element.Name)
            {
                case "description":
                case "name":
                case "snippet":
                case "Camera":
                case "LookAt":
                case "Region":
                case "coordinates":
                    return true;
                default:
                    return false;
            }

        }

        private void ImportKmlProperties(IxGeoItemProperties properties, XmlElement element)
        {
            switch (element.Name)
            {
                case "Placemark":
                    // A Placemark is walked one level at a time, so its name, description and
                    // coordinates are applied to the same properties object.
                    foreach (XmlNode subnode in element.ChildNodes)
                        if (subnode.NodeType == XmlNodeType.Element)
                        {
                            ImportKmlProperties(properties, subnode as XmlElement);
                        }
                    break;
                case "snippet":
                    break;
                case "description":
                    properties.Description = element.InnerText;
                    break;

                case "name":
                    properties.Name = element.InnerText;
                    break;

                case "coordinates":
                    // Replaces the whole coordinate list with the points parsed from the KML
                    // coordinate text.
                    IEnumerable<GPSData> gps = GPSData.convertKmlVector(element.InnerText);
                    properties.SetCoordinates(GPSData.convertToInterface(gps));
                    break;

                case "Camera":
                    break;
                case "LookAt":
                    break;
                case "Region":
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Rebuilds PmuIds from the channel ids using the project's PMU data. For each channel, the
        /// scan stops at the first matching reference in each PMU, then adds that PMU's id and its
        /// device's id once each. For example, if channel 7 is referenced by PMU 20 on device 3,
        /// PmuIds becomes [20, 3].
        /// </summary>
        private void checkPmuReferences(IxGeoItemProperties properties)
        {
            PMUDev[] devs = m_Ps.GraphicData.PMUDevs;
            List<long> checkedPmuIds = new List<long>();
            foreach (long id in properties.ChannelIds)
            {
                // The counters limit the scan using the project's device, PMU and reference counts
                // instead of the array lengths.
                int devCnt = -1;
                foreach (PMUDev d in devs)
                {
                    devCnt++;
                    if (devCnt > m_Ps.GraphicData.NoPMUDevs)
                    {
                        break;
                    }

                    int pmuCnt = -1;
                    foreach (PMU pm in d.PMUs)
                    {
                        pmuCnt++;
                        if (pmuCnt > d.NoPMUs)
                        {
                            break;
                        }
                        int refCnt = -1;

                        foreach (PMU.sRef pmRef in pm.Ref)
                        {
                            refCnt++;
                            if (refCnt > pm.NoRef)
                            {
                                break;
                            }
                            if (pmRef.RefID == id)
                            {
                                if (!checkedPmuIds.Contains(pm.PMUID))
                                {
                                    checkedPmuIds.Add(pm.PMUID);
                                }
                                if (!checkedPmuIds.Contains(d.PMUDevID))
                                {
                                    checkedPmuIds.Add(d.PMUDevID);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // Overwrites PmuIds on the live properties object. Because SerializeGeoItem calls
            // this, saving also changes the model.
            properties.PmuIds = checkedPmuIds;
        }
        #endregion
        #region private serialization Methods

        /// <summary>
        /// Creates an XML document of the data model
        /// </summary>
        /// <returns></returns>
        private XmlDocument createGeoFile()
        {
            // Elements are appended in a fixed order: Siguard, Engineer and application settings,
            // then types, items and views.
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                if (xmlDoc != null)
                {
                    // Write down the XML declaration
                    XmlElement xmlRoot = CreateGeoConfigFile(xmlDoc);
                    XmlElement xmlSiguardConfiguration = SerializeSiguardConfiguration(xmlDoc);
                    XmlElement xmlEngineerConfiguration = SerializeEngineerConfiguration(xmlDoc);
                    XmlElement xmlApplicationConfiguration = SerializeApplicationConfigurations(xmlDoc);
                    XmlElement xmlGeoItemTypes = SerializeGeoTypes(xmlDoc);
                    XmlElement xmlGeoItems = SerializeGeoItems(xmlDoc);
                    XmlElement xmlGeoViews = SerializeGeoViews(xmlDoc);

                    xmlRoot.AppendChild(xmlSiguardConfiguration);
                    xmlRoot.AppendChild(xmlEngineerConfiguration);
                    xmlRoot.AppendChild(xmlApplicationConfiguration);
                    xmlRoot.AppendChild(xmlGeoItemTypes);
                    xmlRoot.AppendChild(xmlGeoItems);
                    xmlRoot.AppendChild(xmlGeoViews);
                }
            }
            catch (XmlException se)
            {
                string msg = se.StackTrace;
                ErrorInfoHandler.Show(se.Message.ToString() + se.StackTrace.ToString(), "createGeoFile");
            }
            return xmlDoc;
        }

        /// <summary>
        /// Creates the geo config file.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns></returns>
        private XmlElement CreateGeoConfigFile(XmlDocument xmlDoc)
        {
            XmlDeclaration Decl;
            XmlComment Comments;

            // The declaration and the comment have to be appended before the root element, because
            // an XmlDocument keeps its child nodes in the order they are added.
            Decl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "no");
            Comments = xmlDoc.CreateComment("Siguard PDP UI GeoConfiguration File, Siemens AG");

            xmlDoc.AppendChild(Decl);
            xmlDoc.AppendChild(Comments);
            XmlElement xmlRoot = xmlDoc.CreateElement("GeoConfiguration");
            XmlAttribute attrib = xmlDoc.CreateAttribute("xmlns:xsi");

            attrib.InnerText = "http://www.w3.org/2001/XMLSchema-instance";
            xmlRoot.Attributes.Append(attrib);
            XmlAttribute attribVersion = xmlDoc.CreateAttribute("version");
            // Writes the current m_Version, which for a file loaded from the template branch is
            // the template's version.
            attribVersion.Value = m_Version;
            xmlRoot.Attributes.Append(attribVersion);
            XmlAttribute attrib2 = xmlDoc.CreateAttribute("xsi", "noNamespaceSchemaLocation",
                                                          "http://www.w3.org/2001/XMLSchema-instance");
            // Points validators at the schema file that ExtractGeoConfiguration copies into the
            // data path for older files.
            attrib2.Value = "GraphicConfig.xsd";
            xmlRoot.Attributes.Append(attrib2);
            xmlDoc.AppendChild(xmlRoot);

            return xmlRoot;
        }

        /// <summary>
        /// Serializes the web server properties.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns></returns>
        private XmlElement SerializeWebServerProperties(XmlDocument xmlDoc)
        {
            XmlElement xmlNode = xmlDoc.CreateElement("GeoWebServer");

            XmlAttribute attrib = xmlDoc.CreateAttribute("Port");
            attrib.Value = m_GeoWebServerData.Port.ToString(m_Ci);

            XmlAttribute attrib2 = xmlDoc.CreateAttribute("ServiceName");
            attrib2.Value = m_GeoWebServerData.ServiceName;

            XmlAttribute attrib3 = xmlDoc.CreateAttribute("Binding");
            attrib3.Value = m_GeoWebServerData.Binding;


            xmlNode.Attributes.Append(attrib);
            xmlNode.Attributes.Append(attrib2);
            xmlNode.Attributes.Append(attrib3);

            return xmlNode;
        }

        /// <summary>
        /// Serializes the application configurations.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns></returns>
        private XmlElement SerializeApplicationConfigurations(XmlDocument xmlDoc)
        {
            XmlElement ret = xmlDoc.CreateElement("ApplicationConfigurations");

            // Mirrors the layout that ExtractApplicationConfiguration reads, so the two numeric
            // settings survive a save and reload.
            XmlElement subnode1 = xmlDoc.CreateElement("IsdApplication");
            XmlElement subnode2 = xmlDoc.CreateElement("IslandSideLengthInMeter");
            subnode2.InnerText = m_IslandSideLengthInMeter.ToString(m_Ci);
            subnode1.AppendChild(subnode2);
            ret.AppendChild(subnode1);

            subnode1 = xmlDoc.CreateElement("PsrApplication");
            subnode2 = xmlDoc.CreateElement("PsrCircleRadiusInMeter");
            subnode2.InnerText = m_PsrCircleRadiusInMeter.ToString(m_Ci);
            subnode1.AppendChild(subnode2);
            ret.AppendChild(subnode1);

            return ret;
        }

        /// <summary>
        /// Serializes the siguard configuration.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns></returns>
        private XmlElement SerializeSiguardConfiguration(XmlDocument xmlDoc)
        {
            XmlElement xmlNode = xmlDoc.CreateElement("SiguardUIConfiguration");

            XmlAttribute attrib = xmlDoc.CreateAttribute("IconPath");
            //Change back to %InstallPath% if neceassry

            attrib.Value = m_SiguardIconPath.Replace(IniFileHandler.getPath(IniFileHandler.KeySelector.InstallPath), "%InstallPath%");
            xmlNode.Attributes.Append(attrib);

            XmlAttribute attrib2 = xmlDoc.CreateAttribute("Port");
            attrib2.Value = m_SiguardPort.ToString(m_Ci);
            xmlNode.Attributes.Append(attrib2);
            return xmlNode;
        }

        /// <summary>
        /// Serializes the engineer configuration.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns></returns>
        private XmlElement SerializeEngineerConfiguration(XmlDocument xmlDoc)
        {
            XmlElement xmlNode = xmlDoc.CreateElement("EngineerConfiguration");

            XmlAttribute attrib = xmlDoc.CreateAttribute("IconPath");
            //change back to %InstallPath%
            attrib.Value = m_EngineeringIconPath.Replace(IniFileHandler.getPath(IniFileHandler.KeySelector.InstallPath), "%InstallPath%");
            xmlNode.Attributes.Append(attrib);

            XmlAttribute attrib2 = xmlDoc.CreateAttribute("Port");
            attrib2.Value = m_EngineerPort.ToString(m_Ci);
            xmlNode.Attributes.Append(attrib2);
            return xmlNode;
        }

        /// <summary>
        /// Serializes the geo types.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns></returns>
        private XmlElement SerializeGeoTypes(XmlDocument xmlDoc)
        {
            XmlElement xmlGeoTypes = null;

            if (m_CurrentLoadedGeoItemTypes != null)
            {
                // A deep copy of the loaded element, with colour placeholders and expanded href
                // text that SaveConfiguration restores. Changes to the type objects in
                // m_GeoItemTypes are not written.
                XmlNode xmlGeoTypesImported = xmlDoc.ImportNode(m_CurrentLoadedGeoItemTypes, true);
                xmlGeoTypes = xmlGeoTypesImported as XmlElement;
            }
            else
            {
                xmlGeoTypes = xmlDoc.CreateElement("GeoItemTypes");
            }

            return xmlGeoTypes;
        }

        /// <summary>
        /// Serializes the geo items.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns></returns>
        private XmlElement SerializeGeoItems(XmlDocument xmlDoc)
        {
            XmlElement geoItems = xmlDoc.CreateElement("GeoItems");
            lock (m_GeoItems)
            {
                // Every registered item is written, including one that no view references.
                foreach (IxGeoItemEdit it in m_GeoItems.Values)
                {
                    var item = SerializeGeoItem(it.Properties, xmlDoc);
                    geoItems.AppendChild(item);
                }
            }
            return geoItems;
        }

        /// <summary>
        /// Serializes the geo views.
        /// </summary>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns></returns>
        private XmlElement SerializeGeoViews(XmlDocument xmlDoc)
        {
            XmlElement geoViews = xmlDoc.CreateElement("GeoViews");
            lock (m_GeoViews)
            {
                foreach (IxGeoViewEdit vw in m_GeoViews.Values)
                {
                    var item = SerializeGeoView(vw, xmlDoc);
                    // Views that SerializeGeoView skips return null and are left out.
                    if (item != null)
                    {
                        geoViews.AppendChild(item);
                    }
                }
            }
            return geoViews;
        }

        private XmlElement SerializeGeoView(IxGeoViewEdit view, XmlDocument xmlDoc)
        {
            IxGeoViewProperties data = view.Properties;
            // The root view is never written, so createRootView rebuilds it on each load.
            if (data.Id == "root")
                return null;

            if (data.Id == "GoogleRoot")
                return null;

            XmlElement viewNode = xmlDoc.CreateElement("GeoView");
            if (data != null)
            {
                XmlAttribute attrId = xmlDoc.CreateAttribute("id");
                XmlAttribute attrPushing = xmlDoc.CreateAttribute("Pushing");
                XmlAttribute attrName = xmlDoc.CreateAttribute("name");
                XmlAttribute attrNetworkLink = xmlDoc.CreateAttribute("NetworkLink");
                XmlAttribute attrPermanent = xmlDoc.CreateAttribute("Permanent");
                XmlAttribute attrShowChildren = xmlDoc.CreateAttribute("ShowChildren");
                XmlAttribute attrHideOnStart = xmlDoc.CreateAttribute("HideOnStart");
                XmlAttribute attrSelectable = xmlDoc.CreateAttribute("Selectable");

                attrId.InnerText = data.Id;
                attrName.InnerText = data.Name;
                attrNetworkLink.InnerText = data.NetworkLink;

                attrPushing.InnerText = data.Pushing.ToString().ToLower(m_Ci);
                attrPermanent.InnerText = data.IsDecoration.ToString().ToLower(m_Ci);
                attrShowChildren.InnerText = data.ShowChildrenList.ToString().ToLower(m_Ci);
                attrHideOnStart.InnerText = data.IsHiddenOnStart.ToString().ToLower(m_Ci);
                // Selectable is always written as true, whatever IsSelectable holds.
                attrSelectable.InnerText = true.ToString().ToLower(m_Ci);

                viewNode.Attributes.Append(attrId);
                viewNode.Attributes.Append(attrName);
                viewNode.Attributes.Append(attrNetworkLink);

                viewNode.Attributes.Append(attrPushing);
                viewNode.Attributes.Append(attrPermanent);
                viewNode.Attributes.Append(attrShowChildren);
                viewNode.Attributes.Append(attrHideOnStart);
                viewNode.Attributes.Append(attrSelectable);

                if (data.Description.Length > 0)
                {
                    XmlElement XmlDescription = xmlDoc.CreateElement("description");
                    XmlDescription.InnerText = data.Description;
                    viewNode.AppendChild(XmlDescription);
                }

                if (data.LevelOfDetails != null)
                {
                    XmlElement XmlLod = data.LevelOfDetails.CreateRegion(xmlDoc);
                    viewNode.AppendChild(XmlLod);
                }


                if (data.CameraInfo != null)
                {
                    XmlElement XmlCam = data.CameraInfo.CreateLookAt(xmlDoc);
                    viewNode.AppendChild(XmlCam);
                }

                // One counter numbers subviews first, then items, starting at 1. For two subviews
                // and three items the orders are 1 and 2 for the subviews and 3, 4 and 5 for the
                // items. The orders come from the runtime child lists, not from the id lists in
                // the properties.
                int order = 0;
                foreach (IxGeoView Subview in view.childrenViews)
                {
                    order++;
                    XmlElement subviewNode = xmlDoc.CreateElement("GeoViewReference");
                    XmlAttribute attSubId = xmlDoc.CreateAttribute("id");
                    XmlAttribute attSubOrder = xmlDoc.CreateAttribute("order");
                    attSubId.InnerText = Subview.Properties.Id;
                    attSubOrder.InnerText = order.ToString(m_Ci);
                    subviewNode.Attributes.Append(attSubId);
                    subviewNode.Attributes.Append(attSubOrder);

                    viewNode.AppendChild(subviewNode);
                }

                foreach (IxGeoItem childItem in view.childrenItems)
                {
                    order++;
                    XmlElement subviewNode = xmlDoc.CreateElement("GeoItemReference");
                    XmlAttribute attSubId = xmlDoc.CreateAttribute("id");
                    XmlAttribute attSubOrder = xmlDoc.CreateAttribute("order");
                    attSubId.InnerText = childItem.Properties.Id;
                    attSubOrder.InnerText = order.ToString(m_Ci);
                    subviewNode.Attributes.Append(attSubId);
                    subviewNode.Attributes.Append(attSubOrder);
                    viewNode.AppendChild(subviewNode);
                }
            }
            return viewNode;

        }
        private XmlElement SerializeGeoItem(IxGeoItemProperties props, XmlDocument xmlDoc)
        {
            // Runs before anything is written, so the PmuDevice references reflect the current
            // project data.
            checkPmuReferences(props);

            XmlElement xmlNode = xmlDoc.CreateElement("GeoItem");
            if (props != null)
            {
                XmlAttribute attr1 = xmlDoc.CreateAttribute("id");
                XmlAttribute attr2 = xmlDoc.CreateAttribute("GeoItemType");
                XmlAttribute attr3 = xmlDoc.CreateAttribute("name");
                XmlAttribute attr4 = xmlDoc.CreateAttribute("displayedName");

                attr1.InnerText = props.Id;
                attr2.InnerText = props.TypeId;
                attr3.InnerText = props.Name;
                attr4.InnerText = props.DisplayedName;

                xmlNode.Attributes.Append(attr1);
                xmlNode.Attributes.Append(attr3);
                xmlNode.Attributes.Append(attr4);
                xmlNode.Attributes.Append(attr2);

                // description is written only when it is not empty; a null description throws.
                if (props.Description.Length > 0)
                {
                    XmlElement subnode5 = xmlDoc.CreateElement("description");
                    subnode5.InnerText = props.Description;
                    xmlNode.AppendChild(subnode5);
                }

                XmlElement subnode = xmlDoc.CreateElement("coordinates");
                string vec = GPSData.toKmlVector(props.GPS);

                subnode.InnerText = vec;
                xmlNode.AppendChild(subnode);

                // ChannelReferences is written only when there are channel ids. PMU ids alone are
                // not saved.
                if ((props.ChannelIds != null) && (props.ChannelIds.Count() > 0))
                {
                    //MeasurementReferences. Contains PMU and Stream References
                    XmlElement measurementReferences = xmlDoc.CreateElement("ChannelReferences");

                    //Write Stream references
                    foreach (long measId in props.ChannelIds)
                    {
                        XmlElement subnode2 = xmlDoc.CreateElement("Channel");
                        XmlAttribute attr = xmlDoc.CreateAttribute("id");
                        attr.InnerText = measId.ToString(m_Ci);
                        subnode2.Attributes.Append(attr);
                        measurementReferences.AppendChild(subnode2);
                    }

                    //write PMU References
                    foreach (long pmuId in props.PmuIds)
                    {
                        XmlElement subnode3 = xmlDoc.CreateElement("PmuDevice");
                        XmlAttribute attr = xmlDoc.CreateAttribute("id");
                        attr.InnerText = pmuId.ToString(m_Ci);
                        subnode3.Attributes.Append(attr);
                        measurementReferences.AppendChild(subnode3);
                    }

                    xmlNode.AppendChild(measurementReferences);
                }

                if (props.LevelOfDetails != null)
                {
                    XmlElement xmlLod = props.LevelOfDetails.CreateRegion(xmlDoc);
                    xmlNode.AppendChild(xmlLod);
                }


                if (props.CameraInfo != null)
                {
                    XmlElement xmlCam = props.CameraInfo.CreateLookAt(xmlDoc);
                    xmlNode.AppendChild(xmlCam);
                }

            }
            return xmlNode;
        }
        private XmlElement SerializeGeoItemType(IxGeoItemProperties props, XmlDocument xmlDoc)
        {
            XmlElement xmlNode = xmlDoc.CreateElement("GeoItem");
            if (props != null)
            {
                XmlAttribute attr1 = xmlDoc.CreateAttribute("id");
                XmlAttribute attr2 = xmlDoc.CreateAttribute("GeoItemTypeRef");
                XmlAttribute attr3 = xmlDoc.CreateAttribute("name");
                XmlAttribute attr4 = xmlDoc.CreateAttribute("displayedName");

                attr1.InnerText = props.Id;
                attr2.InnerText = props.TypeId;
                attr3.InnerText = props.Name;
                attr4.InnerText = props.DisplayedName;

                xmlNode.Attributes.Append(attr1);
                xmlNode.Attributes.Append(attr2);
                xmlNode.Attributes.Append(attr3);
                xmlNode.Attributes.Append(attr4);

                XmlElement subnode5 = xmlDoc.CreateElement("description");
                subnode5.InnerText = props.Description;
                xmlNode.AppendChild(subnode5);

                XmlElement subnode = xmlDoc.CreateElement("coordinates");
                string vec = "";
                foreach (string tag in props.GPS)
                {
                    vec += tag;
                }

                subnode.InnerText = vec;
                xmlNode.AppendChild(subnode);

                if (props.LevelOfDetails != null)
                {
                    XmlElement xmlLod = props.LevelOfDetails.CreateRegion(xmlDoc);
                    xmlNode.AppendChild(xmlLod);
                }


                if (props.CameraInfo != null)
                {
                    XmlElement xmlCam = props.CameraInfo.CreateLookAt(xmlDoc);
                    xmlNode.AppendChild(xmlCam);
                }

            }
            return xmlNode;
        }

        private XmlElement SerializeGoogleEarthLayer(XmlDocument xmlDoc)
        {
            XmlElement XgoogleCfg = xmlDoc.CreateElement("GoogleEarthLayer");

            return XgoogleCfg;
        }


        /// <summary>
        /// Returns true when the two differ; the name suggests the opposite. If either side is null
        /// it returns false, which means no change. Coordinates and channel ids are compared in
        /// order, and a list that is null on either side is not compared.
        /// </summary>
        private bool CompareProperties(IxGeoItemProperties p1, IxGeoItemProperties p2)
        {
            if (p1 == null)
                return false;
            if (p2 == null)
                return false;

            //item information
            if (p1.Name != p2.Name)
                return true;

            if (p1.Description != p2.Description)
                return true;

            if (p1.DisplayedName != p2.DisplayedName)
                return true;

            if (p1.IsDecoration != p2.IsDecoration)
                return true;

            if (p1.IsHiddenOnStart != p2.IsHiddenOnStart)
                return true;

            if (p1.IsSelectable != p2.IsSelectable)
                return true;

            if (p1.TypeId != p2.TypeId)
                return true;

            if (p1.TypeName != p2.TypeName)
                return true;

            if (p1.GPS != null && p2.GPS != null)
            {
                if (p1.GPS.Count() != p2.GPS.Count())
                    return true;

                for (int i = 0; i < p1.GPS.Count(); i++)
                {
                    if (p1.GPS.ElementAt(i) != p2.GPS.ElementAt(i))
                        return true;
                }
            }

            if (p1.ChannelIds != null && p2.ChannelIds != null)
            {
                if (p1.ChannelIds.Count() != p2.ChannelIds.Count())
                    return true;
                for (int i = 0; i < p1.ChannelIds.Count(); i++)
                {
                    if (p1.ChannelIds.ElementAt(i) != p2.ChannelIds.ElementAt(i))
                        return true;
                }
            }

            return false;

        }



        #endregion
        #region private deSerialization Methods

        /// <summary>
        /// Matches on Name and returns the first match in dictionary order, or null when none
        /// matches.
        /// </summary>
        private IxGeoViewEdit FindGeoView(string name)
        {
            foreach (IxGeoViewEdit v in m_GeoViews.Values)
            {
                if (v.Properties.Name == name)
                {

                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Ids without a loaded item are skipped, so the result can be shorter than the input.
        /// </summary>
        private IEnumerable<IxGeoItem> FindGeoItemsById(IEnumerable<string> geoIds)
        {
            List<IxGeoItem> ret = new List<IxGeoItem>();

            foreach (string id in geoIds)
            {
                IxGeoItem item = FindGeoItemById(id);
                if (item != null)
                {
                    ret.Add(item);
                }
            }

            return ret;
        }

        private IxGeoItemEdit FindGeoItemById(string GeoId)
        {
            if (m_GeoItems.ContainsKey(GeoId))
            {
                return m_GeoItems[GeoId];
            }
            return null;
        }


        /// <summary>
        /// Looks up by type id, which is the dictionary key, and returns null when it is missing.
        /// </summary>
        private IxGeoItemType FindGeoItemType(string TypeName)
        {
            if (m_GeoItemTypes.ContainsKey(TypeName))
            {
                return m_GeoItemTypes[TypeName];
            }
            return null;
        }

        private IEnumerable<IxGeoItem> FindGeoItemInArea(IEnumerable<GPSData> Area)
        {
            List<IxGeoItem> ret = new List<IxGeoItem>();

            foreach (IxGeoItem item in m_GeoItems.Values)
            {
                if (GPSData.Intersecting(item.Coordinates, Area))
                {
                    ret.Add(item);
                }
            }

            return ret;

        }
        #endregion
        #region Utility methods

        IxGeoItemProperties AutoCompleteItemProperties(IxGeoItemProperties properties)
        {
            // An empty name becomes "New " plus the type name, for example "New Tower", or "New
            // Element" when the type name is also empty.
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
            // Existing ids are kept; only an empty id gets a number from CreateUniqueId.
            if (properties.Id.Length == 0)
            {
                properties.Id = CreateUniqueId().ToString(m_Ci);
            }
            if (properties.TypeId.Length == 0)
            {
                // With no loaded types, TypeId stays empty.
                if (m_GeoItemTypes.Count > 0)
                    properties.TypeId = m_GeoItemTypes.Keys.First();
            }

            return properties;
        }

        IxGeoViewProperties AutoCompleteViewProperties(IxGeoViewProperties properties)
        {
            // The description is overwritten only when the name is empty; a named layer keeps its
            // description.
            if (properties.Name.Length == 0)
            {
                properties.Name = "New layer";
                properties.Description = "Siguard PDP UI Layer";
            }
            if (properties.DisplayedName.Length == 0)
            {
                properties.DisplayedName = properties.Name;
            }
            if (properties.Id.Length == 0)
            {
                properties.Id = CreateUniqueId().ToString(m_Ci);
            }
            if (properties.TypeId.Length == 0)
            {
                if (m_GeoItemTypes.Count > 0)
                    properties.TypeId = m_GeoItemTypes.Keys.First();
            }

            return properties;
        }

        string AutoCompleteTypeId(string typeId)
        {
            if (typeId.Length == 0)
            {
                return m_GeoItemTypes.Keys.First();
            }
            return typeId;
        }

        /// <summary>
        /// Counts upward from m_LastId until the number is free as both a view key and an item key,
        /// because the two kinds share ids in m_GeoObjects. With m_LastId at 1 and a view keyed
        /// "2", it tries 2, then 3, and returns 3 with m_LastId left at 3. Lower numbers that later
        /// become free are not handed out again.
        /// </summary>
        private int CreateUniqueId()
        {
            int retVal = m_LastId;
            bool found = false;
            while (!found)
            {
                m_LastId++;
                if (!m_GeoViews.Keys.Contains(m_LastId.ToString(m_Ci)))
                {
                    if (!m_GeoItems.Keys.Contains(m_LastId.ToString(m_Ci)))
                    {
                        retVal = m_LastId;
                        found = true;
                    }
                }
            }
            return retVal;
        }



        #endregion

        #region Validation
        /// <summary>
        /// Collects messages instead of throwing. It checks for an empty model, counts names across
        /// items and views, checks each channel id against the measurements, calculations and
        /// application results in confData, and checks how often each view appears under the root.
        /// </summary>
        public List<ValidationInfo> Validate(IConfigData confData)
        {
            //checks for double names
            Dictionary<string, int> names = new Dictionary<string, int>();

            List<ValidationInfo> ret = new List<ValidationInfo>();


            //check whether there are any view or items 
            if ((m_GeoItems.Count == 0) && (m_GeoItemTypes.Count == 0) && (m_GeoViews.Count == 0))
            {
                ValidationInfo info = new ValidationInfo(eValidationMsgType.Error, eValidationTopic.Geo, "No Graphic Data is Loaded");
                ret.Add(info);
            }
            //check names
            lock (m_GeoItems)
            {
                // Item names and view names share one counter table, so an item and a view with
                // the same name are reported as a non-unique name.
                foreach (IxGeoItemEdit geoItem in m_GeoItems.Values)
                {
                    /*************************************/
                    /* check no of double names          */
                    /*************************************/
                    if (names.ContainsKey(geoItem.Properties.Name))
                    {
                        names[geoItem.Properties.Name] = names[geoItem.Properties.Name] + 1;
                    }
                    else
                    {
                        names.Add(geoItem.Properties.Name, 1);
                    }

                    ret.AddRange(geoItem.Properties.Validate());
                    foreach (long channelId in geoItem.Properties.ChannelIds)
                    {
                        bool found = false;
                        // A channel id counts as existing if a measurement, a calculation or an
                        // application result has that ID; a missing channel is only an Info
                        // message.
                        for (int i = 0; i <= confData.NoMeasurements; i++)
                        {
                            if (confData.Measurements[i].ID == channelId)
                            {
                                found = true;
                                break;
                            }

                        }
                        if (!found)
                        {
                            for (int i = 0; i <= confData.NoCalculations; i++)
                            {
                                if (confData.Calculations[i].ID == channelId)
                                {
                                    found = true;
                                    break;
                                }

                            }
                        }
                        if (!found)
                        {

                            for (int i = 0; i <= confData.NoApplicationResults; i++)
                            {
                                if (confData.ApplicationResults[i].ID == channelId)
                                {
                                    found = true;
                                    break;
                                }

                            }
                        }

                        if (!found)
                        {
                            ValidationInfo info = new ValidationInfo(eValidationMsgType.Info, eValidationTopic.Geo,
                                                                     "Graphics Element '" + geoItem.Properties.Name + "' has a non existing Channel: " + channelId.ToString(m_Ci) +
                                                                     " referenced.");
                            ret.Add(info);
                        }
                    }
                }
            }
            lock (m_GeoViews)
            {
                foreach (IxGeoViewEdit geoView in m_GeoViews.Values)
                {

                    //work around for Sub 25773
                    if ((geoView.Properties.Id == "root") ||
                        (geoView.Properties.Id == "GoogleRoot") ||
                        (geoView.Properties.Id == "EngineerRoot"))
                    {
                        continue;
                    }
                    //work around SUP46605
                    if (names.ContainsKey(geoView.Properties.Name))
                    {
                        names[geoView.Properties.Name] = names[geoView.Properties.Name] + 1;
                    }
                    else
                    {
                        names.Add(geoView.Properties.Name, 1);
                    }
                    ret.AddRange(geoView.Properties.Validate());
                    {
                        int ret1 = 0;
                        //SUP-44484: used root as currentView, not property.
                        validateCrossReference(geoView, m_RootGeoView, ref ret1);
                        if (ret1 == 0)
                        {
                            ValidationInfo info = new ValidationInfo(eValidationMsgType.Info, eValidationTopic.Geo,
                                                                     "Graphics Element '" + geoView.Properties.Name + "' is not Referenced");
                            ret.Add(info);
                        }
                        if (ret1 > 1)
                        {
                            ValidationInfo info2 = new ValidationInfo(eValidationMsgType.Info, eValidationTopic.Geo,
                                                                      "Graphics Element '" + geoView.Properties.Name + "' is referenced more than one time");
                            ret.Add(info2);
                        }
                    }
                }
            }
            foreach (KeyValuePair<string, int> p in names)
            {
                if (p.Value > 1)
                {
                    ValidationInfo info = new ValidationInfo(eValidationMsgType.Info, eValidationTopic.Geo,
                                                             "Graphics Element '" + p.Key + "' Name is not Unique");
                    ret.Add(info);
                }

            }


            return ret;
        }
        /// <summary>
        /// Depth-first search that adds 1 for every node with searchView's id. The search stops
        /// going deeper once the count exceeds 5, which is enough to report a view that is
        /// referenced several times.
        /// </summary>
        private void validateCrossReference(IxGeoViewEdit searchView, IxGeoViewEdit currentView, ref int foundCount)
        {
            if (foundCount > 5)
                return;

            if (searchView == null)
                return;

            if (currentView == null)
                return;

            if (currentView.Properties.Id == searchView.Properties.Id)
            {
                foundCount = foundCount + 1;
            }
            //check Childs
            foreach (IxGeoViewEdit subview in currentView.childrenViews)
            {
                validateCrossReference(searchView, subview, ref foundCount);

            }
            return;

        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Disposes the two root views and the temporary view, then sets the fields to null so a
        /// second call skips them. The dictionaries are left as they are.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_GoogleRootGeoView != null)
                {
                    m_GoogleRootGeoView.Dispose();
                    m_GoogleRootGeoView = null;
                }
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
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or 
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // There is no finalizer in this class; the call keeps the usual pattern for subclasses
            // that add one.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
