/*
 * Saves and restores named favorites, each an XML snapshot of the dock workspace layout plus
 * whatever each registered serializer writes. Favorites are kept as ".xml" files in a per-user
 * folder and cached in memory. Saving builds a "Favorite" root, copies in the workspace's
 * DockPanel elements, lets every serializer append its part, and then writes the file. Loading
 * takes the cached or on-disk document, clears the dock, collects the controls each serializer
 * recreates keyed by id, and hands them with the DockPanel XML back to the workspace. While a load
 * runs, any save or load that starts returns at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Energy.Siguard.UI.Common.Library;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Siemens.Energy.Siguard.UI.Infrastructure.Interface.Services;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Library.UI
{
    public class FavoriteManager : IxFavManager
    {
        /// <summary>
        /// The default favorite loads whenever a registration leaves exactly 5 serializers, the
        /// number the program's modules register (alarm/event lists, chart area, PSR tree, status
        /// view, world map), so it loads once the last of them has registered. This includes a
        /// duplicate registration once 5 are present; fewer than 5 never trigger it.
        /// </summary>
        private const Int32 _expectedSerializer = 5;
        /// <summary>
        /// Provides the layout XML on save, rebuilds the dock on load, and maps controls to the ids
        /// and type names that serializers store.
        /// </summary>
        private SiguardDockPanelWorkspace _workspace;

        /// <summary>
        /// Keyed by FavId, so a second serializer with an existing FavId is ignored when
        /// registered.
        /// </summary>
        private Dictionary<String, IxFavSerializer> _serializer = new Dictionary<string, IxFavSerializer>();
        /// <summary>
        /// Filled by saves and by the first load of each name from disk; later loads of that name
        /// use this copy and never read the file again.
        /// </summary>
        private Dictionary<String, XmlDocument> _favorites = new Dictionary<string, XmlDocument>();
        private List<String> _favoriteNames = new List<string> ();
        /// <summary>
        /// Stays empty until a save, or a load that actually rebuilds the dock, and is cleared when
        /// that favorite is deleted.
        /// </summary>
        private String _selectedFavoriteName = "";
        private String _favoritePath = "";
        private String _DefaultFavoriteName = "StartUpFavorite";
        /// <summary>
        /// Combined under the user's application data folder in the constructor, giving for example
        /// "...\Siemens\Energy\Siguard-UI\Favorites".
        /// </summary>
        private String _ApplicationPath = Path.Combine("Siemens", "Energy", "Siguard-UI", "Favorites");
        /// <summary>
        /// Set only by LoadFavorite; SaveFavorite checks it and resets it.
        /// </summary>
        private bool bBusy = false;

        public FavoriteManager(SiguardDockPanelWorkspace SiguardDockWorkspace)
        {
            this._workspace = SiguardDockWorkspace;
            SetFavoritePath(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), this._ApplicationPath));
        }

        public void SetFavoritePath(String Path)
        {
            // first check if Path exists
            if (!Directory.Exists(Path))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(Path);
            }
            // secondly check if Path has been created
            if (Directory.Exists(Path))
            {
                this._favoritePath = Path;
                DirectoryInfo dir = new DirectoryInfo(this._favoritePath);
                foreach (FileInfo file in dir.GetFiles())
                {
                    // EndsWith here is case-sensitive, so "A.XML" is not listed, and Replace
                    // removes every ".xml", so "a.xml.xml" is listed as "a".
                    if (file.Name.EndsWith(".xml"))
                    {
                        _favoriteNames.Add(file.Name.Replace(".xml", ""));
                    }
                }
            }
            else
            {
                // With no folder there are no files, so no names are listed.
                _favoriteNames.Clear();
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception can be any kind. Logged.")]
        public void SaveFavorite(string FavoriteName)
        {
            // Returns without saving if called while a load is running, for example from a
            // serializer during deserialization.
            if (this.bBusy)
            {
                return;
            }
            try
            {
                XmlDocument xmlDoc = createXmlDoc(FavoriteName);
                serializeWorkspace(xmlDoc);
                foreach (IxFavSerializer serializer in this._serializer.Values)
                {
                    try
                    {
                        // A serializer that throws is logged and skipped, so the others still
                        // write their parts.
                        serializer.Serialize(xmlDoc);
                    }
                    catch (Exception e)
                    {
                        ErrorInfoLog.LogException("SaveFavorite: Exception in serializer " + serializer.FavId, e, System.Diagnostics.TraceEventType.Warning);
                    }
                }
                // Overwriting an existing name replaces the cached document without listing the
                // name twice.
                if (this._favorites.ContainsKey(FavoriteName))
                {
                    this._favorites[FavoriteName] = xmlDoc;
                }
                else
                {
                    this._favorites.Add(FavoriteName, xmlDoc);
                    this._favoriteNames.Add(FavoriteName);
                }

                this._selectedFavoriteName = FavoriteName;
                // The file is written last, so if writing fails, the cache and selected name
                // already hold the new document.
                xmlDoc.Save(fqFileName(FavoriteName));
            }
            catch (XmlException e)
            {
                Trace.WriteLine("SaveFavorite: Exception in saving XmlDocument : " + e.Message + e.StackTrace);
            }
            catch (Exception e)
            {
                Trace.WriteLine("SaveFavorite: Exception in saving XmlDocument : " + e.Message + e.StackTrace);
            }
            finally
            {
                bBusy = false;
            }
        }

        public void SaveDefaultFavorite()
        {
            SaveFavorite(this._DefaultFavoriteName);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception can be any kind. Logged.")]
        public void LoadFavorite(string FavoriteName)
        {
            if (this.bBusy)
            {
                return;
            }
            
            try
            {
                this.bBusy = true;
                XmlDocument xmlDoc = null;

                // The cache is checked before the disk, so changes made to a file after it was
                // first loaded are not seen.
                if (this._favorites.ContainsKey(FavoriteName))
                {
                    xmlDoc = this._favorites[FavoriteName];
                }
                else if (File.Exists(fqFileName(FavoriteName)))
                {
                    xmlDoc = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(fqFileName(FavoriteName));
                    this._favorites.Add(FavoriteName, xmlDoc);
                    if (!this._favoriteNames.Contains(FavoriteName))
                    {
                        this._favoriteNames.Add(FavoriteName);
                    }
                }

                // If the name is neither cached nor on disk, or no serializer is registered, the
                // dock is left as is and the selected name does not change.
                if (xmlDoc != null && _serializer.Count != 0)
                {
                    // The dock is cleared before the serializers run, so the controls they return
                    // are placed into an empty workspace.
                    _workspace.ClearDock();

                    Dictionary<Int64, Control> SmartParts = new Dictionary<Int64, Control>();

                    foreach (IxFavSerializer serializer in this._serializer.Values)
                    {
                        try
                        {
                            Dictionary<Int64, Control> newParts = serializer.Deserialize(xmlDoc);
                            if (newParts.Count > 0)
                            {
                                foreach (KeyValuePair<Int64, Control> SmartPart in newParts)
                                {
                                    // When two serializers return the same id, the control
                                    // returned first is kept and the later one is not added to the
                                    // dock.
                                    if (!SmartParts.ContainsKey(SmartPart.Key))
                                    {
                                        SmartParts.Add(SmartPart.Key, SmartPart.Value);
                                    }
                                }
                            }
                        }
                        catch (XmlException e)
                        {
                            ErrorInfoLog.LogException("Exception in XmlDocument: ", e, TraceEventType.Warning);
  	                    }
                        catch (Exception e)
                        {
                            ErrorInfoLog.LogException(e, TraceEventType.Warning);
                        }
                    }
                    // The workspace rebuilds the dock from the DockPanel XML, placing the
                    // collected controls by id; the selection changes only after this returns.
                    deserializeWorkspace(xmlDoc, SmartParts);
                    _selectedFavoriteName = FavoriteName;
                }
            }
            finally
            {
                this.bBusy = false;
            }
        }

        public void DeleteFavorite(string FavoriteName)
        {
            if (this._selectedFavoriteName == FavoriteName)
            {
                this._selectedFavoriteName = "";
            }
            // List.Remove drops only the first matching entry.
            this._favoriteNames.Remove(FavoriteName);
            this._favorites.Remove(FavoriteName);

            // The path is built from the trimmed name, so deleting " A" also deletes the file
            // saved as "A".
            if (File.Exists(fqFileName(FavoriteName)))
            {
                File.Delete(fqFileName(FavoriteName));
            }
        }

        public void RenameFavorite(string FavoriteName, string NewFavoriteName)
        {

        }

        public string SelectedFavoriteName
        {
            get { return this._selectedFavoriteName; }
        }

        public IEnumerable<string> FavoriteNames
        {
            // Returns the live list rather than a copy, so callers see later saves and deletes.
            get { return this._favoriteNames; }
        }

        public void RegisterFavSerializer(IxFavSerializer favSerializer)
        {
            if (!_serializer.ContainsKey(favSerializer.FavId))
            {
                _serializer.Add(favSerializer.FavId, favSerializer);
            }

            if (_serializer.Count == _expectedSerializer)
            {
                LoadFavorite(this._DefaultFavoriteName);
            }
        }

        public void Dispose()
        {
            // Clears only the serializers and the cache; the name list and the files on disk are
            // kept.
            _serializer.Clear();
            _favorites.Clear();
        }

        /*****
         * public methods for Favorite serialisation only
         * ***/
        public Int32 GetIdOfSmartPart(Control c)
        {
            // Serializers use these ids as the keys of the controls they return from Deserialize,
            // which LoadFavorite then passes to the workspace.
            return _workspace.GetIdOfSmartPart(c);
        }

        public String GetTypeOfSmartPart(Control c)
        {
            return _workspace.GetTypeOfSmartPart(c);
        }

        /********** private methods *******/
        private XmlDocument createXmlDoc(string FavoriteName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement root = xmlDoc.CreateElement("Favorite");
            root.SetAttribute("name", FavoriteName);
            // The date uses the current culture's short format, so its text depends on the
            // machine's regional settings.
            root.SetAttribute("date", DateTime.Now.ToShortDateString());
            root.SetAttribute("version", "2.0");
            xmlDoc.AppendChild(root);
            return xmlDoc;
        }

        private void serializeWorkspace(XmlDocument xmlDoc)
        {
            // Only the DockPanel elements of the workspace XML are copied, with all their
            // descendants, under the Favorite root.
            XmlDocument workspaceXML = _workspace.Serialize();
            XmlNodeList dNodes = workspaceXML.GetElementsByTagName("DockPanel");

            foreach (XmlNode node in dNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    XmlNode new_node = xmlDoc.ImportNode(node, true);
                    xmlDoc.DocumentElement.AppendChild(new_node);
                }
            }
        }

        private void deserializeWorkspace(XmlDocument xmlDoc, Dictionary<Int64, Control> SmartParts)
        {
            // An XmlDocument holds only one root element, so this relies on the favorite
            // containing a single DockPanel element.
            XmlDocument dXMLdoc = new XmlDocument();
            XmlNodeList dNodes = xmlDoc.GetElementsByTagName("DockPanel");
            foreach (XmlNode node in dNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    XmlNode new_node = dXMLdoc.ImportNode(node, true);
                    dXMLdoc.AppendChild(new_node);
                }
            }
            _workspace.Deserialize(dXMLdoc, SmartParts);
        }

        private String fqFileName(String FavoriteName)
        {
            // The name is trimmed, so " Shift A " and "Shift A" both map to "<path>/Shift A.xml".
            return Path.Combine(this._favoritePath, FavoriteName.Trim() + ".xml");
        }
    }
}
