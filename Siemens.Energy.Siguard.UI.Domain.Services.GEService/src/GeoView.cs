/*
 * Keeps a folder-like node in a tree of map views and turns it into KML. build and publish emit a
 * full KML Document, with a NetworkLink per sub-view and an element per child item. create,
 * update, show, hide and delete emit NetworkLinkControl Update documents with Create, Change and
 * Delete sections and hand them straight to the parent update sink. The view is also the update
 * sink of its items and dependent sub-views. Their update documents are merged into a buffer keyed
 * by targetId, reordered so Create comes before Change and Delete, and pushed upward by checkPush.
 * A push happens once 350 ms have passed since the last one or more than 25 entries have piled up,
 * with a 100 ms timer repeating the check in between. Buffered pushes wait until the view is
 * created, and the item list is always locked before m_UpdateLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;
using System.Xml;
using System.Timers;
using Siemens.Energy.Siguard.UI.Common.Library;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Each instance is an editable view, a KML producer and the update sink of its own children at
    /// once, so child updates enter through onGeoItemUpdate and leave through m_GeoItemUpdateSink.
    /// When m_Worker is set, the public commands and buffered pushes go to it instead of the imp_
    /// methods.
    /// </summary>
    public class GeoView : IxGeoViewEdit, IxGeoView, ICloneable, IDisposable, IxGeoViewImp, IxGeoItemUpdateSink, IxGeoObjectCommands
    {
        /// <summary>
        /// Supplies the Id, Name, Href and display settings read by every document this view
        /// produces. It must be non-null from construction on, because the constructor already
        /// reads Pushing from it.
        /// </summary>
        Interfaces.IxGeoViewProperties m_Properties = null;
        /// <summary>
        /// Receiver of the update documents this view produces. While it is null, imp_Create,
        /// imp_Update, imp_Delete, imp_Show and imp_Hide do nothing, and imp_PushUpdate keeps its
        /// buffer.
        /// </summary>
        IxGeoItemUpdateSink m_GeoItemUpdateSink = null;
        /// <summary>
        /// Registration target for the child items. SetItemSubscribtor accepts only the first
        /// value, so it cannot be swapped once set.
        /// </summary>
        IxGeoItemSubscription m_GeoItemSubsciptionSink = null;

        /// <summary>
        /// Buffered Update document that onGeoItemUpdate merges child updates into; imp_PushUpdate
        /// sends it and replaces it with an empty one.
        /// </summary>
        XmlDocument m_UpdateXmlDoc = null;
        /// <summary>
        /// Guards m_UpdateXmlDoc and the push bookkeeping. imp_Update and imp_Create take it after
        /// locking m_geoItems, so new code needing both must lock in that same order.
        /// </summary>
        readonly object m_UpdateLock = new object();
        /// <summary>
        /// Minimum gap between two buffered pushes; imp_PushUpdate sets m_NextUpdateTime to now
        /// plus this value.
        /// </summary>
        int m_UpdateBufferMilliSeconds = 350;
        /// <summary>
        /// Number of child elements merged into the buffer since the last push. MergeChildElements
        /// adds one per merged element, and a successful push resets it to zero.
        /// </summary>
        int m_Updates = 0;
        /// <summary>
        /// checkPush flushes early once m_Updates is greater than this, so the 26th merged element
        /// forces a push even inside the 350 ms gap.
        /// </summary>
        int m_MaxUpdates = 25;
        /// <summary>
        /// m_isValid is cleared while a document is being assembled and set again only after
        /// assembly finishes, so it stays false after a failed attempt.
        /// </summary>
        bool m_isValid = false;
        /// <summary>
        /// m_isCreated gates buffered pushes in imp_PushUpdate and decides in update whether create
        /// must run first.
        /// </summary>
        bool m_isCreated = false;
        /// <summary>
        /// Holds the visibility state last sent by imp_Hide or imp_Show, so repeated hide or show
        /// calls send nothing.
        /// </summary>
        bool m_isHidden = false;

        /// <summary>
        /// Sub-views and items; both lists also serve as the lock objects for changes to them.
        /// </summary>
        List<IxGeoViewEdit> m_geoViews = null;
        List<IxGeoItemEdit> m_geoItems = null;

        /// <summary>
        /// Set through the Parent property, whose setter requires an IxGeoViewEdit.
        /// </summary>
        IxGeoViewEdit m_Parent = null;
        /// <summary>
        /// m_LastUpdateTime records when a document was last sent to the sink. m_NextUpdateTime
        /// starts at DateTime.MinValue, so the first child update after creation is pushed at once.
        /// </summary>
        DateTime m_LastUpdateTime;
        DateTime m_NextUpdateTime;

        /// <summary>
        /// Polling timer that reruns checkPush every 100 ms while merged updates wait for their
        /// push gap; only checkPush starts and stops it.
        /// </summary>
        System.Timers.Timer m_Updatetimer = new System.Timers.Timer();

        /// <summary>
        /// Optional delegate; when it is non-null, show, hide, create, update, delete and checkPush
        /// call it and skip their imp_ counterparts.
        /// </summary>
        GeoViewWorker m_Worker = null;


        /// <summary>
        /// Copies the given items and sub-views into fresh lists; null or empty sequences give
        /// empty lists. Makes this view the update sink of every item and of every sub-view that is
        /// not independent, so their changes arrive in onGeoItemUpdate. The timer is configured but
        /// not started. The closing subscribe call has no effect yet, because no subscription sink
        /// can be set before construction ends.
        /// </summary>
        public GeoView(Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxGeoViewProperties properties, IEnumerable<IxGeoItemEdit> items, IEnumerable<IxGeoViewEdit> subviews)
        {
            m_Properties = properties;

            m_isValid = false;
            m_isCreated = false;

            m_UpdateXmlDoc = createUpdateDocument();

            m_geoItems = new List<IxGeoItemEdit>();
            if ((items != null) && (items.Count() > 0))
            {
                m_geoItems.AddRange(items);
            }

            m_geoViews = new List<IxGeoViewEdit>();
            if ((subviews != null) && (subviews.Count() > 0))
            {
                m_geoViews.AddRange(subviews);
            }

            foreach (IxGeoItem item in m_geoItems)
            {
                item.SetGeoItemUpdateSink(this);
            }

            foreach (IxGeoView view in m_geoViews)
            {
                // Independent views (Properties.Threaded) are not given this view as sink, so
                // their updates do not pass through this view's buffer.
                if (!view.Indipendent())
                {
                    view.SetGeoItemUpdateSink(this);
                }
            }

            if (m_Properties.Pushing)
            {
                m_UpdateXmlDoc = createUpdateDocument();
                m_Worker = null;
            }

            m_Updatetimer.Interval = 100;
            m_Updatetimer.Elapsed += new ElapsedEventHandler(onElapsedTime);

            subscribe();
        }

        /// <summary>
        /// Only unregisters the child items from the subscription sink; the timer and the buffer
        /// are left as they are.
        /// </summary>
        public void stop()
        {
            unSubscribe();
        }


        #region IxGeoItem Members
        /// <summary>
        /// The clone gets a properties copy built by GeoViewProperties but shares the same item and
        /// sub-view objects. Its constructor calls SetGeoItemUpdateSink with the clone on each of
        /// those shared items and on every non-independent sub-view.
        /// </summary>
        public object Clone()
        {
            return new GeoView(new GeoViewProperties(m_Properties), m_geoItems, m_geoViews);
        }

        public void SetProperties(Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxGeoViewProperties properties)
        {
            m_Properties = properties;
        }

        /// <summary>
        /// Besides storing the sink, re-registers the current items with the subscription sink, if
        /// one is set.
        /// </summary>
        public void SetGeoItemUpdateSink(IxGeoItemUpdateSink sink)
        {
            m_GeoItemUpdateSink = sink;
            subscribe();
        }

        /// <summary>
        /// Ignores later calls once a subscriptor is held; the first call registers the current
        /// child items immediately.
        /// </summary>
        public void SetItemSubscribtor(IxGeoItemSubscription subscriptor)
        {
            if (m_GeoItemSubsciptionSink == null)
            {
                m_GeoItemSubsciptionSink = subscriptor;
                subscribe();
            }
        }

        public XmlDocument build()
        {
            return imp_Build();
        }

        public XmlDocument publish()
        {
            return imp_Publish();
        }

        public void show()
        {
            if (m_Worker != null)
            {
                m_Worker.show();
                return;
            }
            imp_Show();
        }

        public void hide()
        {
            if (m_Worker != null)
            {
                m_Worker.hide();
                return;
            }
            imp_Hide();
        }

        /// <summary>
        /// Creates this view before its sub-views. Sub-view creation runs under the m_geoViews
        /// lock, so concurrent addChild or removeChild calls for sub-views wait until it ends.
        /// </summary>
        public void create()
        {
            if (m_Worker != null)
            {
                m_Worker.create();
            }
            else
            {
                imp_Create();
            }

            lock (m_geoViews)
            {
                foreach (IxGeoView view in m_geoViews)
                {
                    view.create();
                }
            }
        }

        /// <summary>
        /// Updates in place once the view is created. Otherwise it creates first and, if that
        /// marked the view created, calls itself once more to send the update. Without a worker or
        /// a sink, create leaves m_isCreated false and the call ends without recursing.
        /// </summary>
        public void update()
        {
            if (m_isCreated)
            {
                if (m_Worker != null)
                {
                    m_Worker.update();
                    return;
                }
                imp_Update();
            }
            else
            {
                create();
                if (m_isCreated)
                {
                    this.update();
                }
            }
        }

        /// <summary>
        /// Deletes this view, then each sub-view, and finally unregisters this view's items from
        /// the subscription sink.
        /// </summary>
        public void delete()
        {
            if (m_Worker != null)
            {
                m_Worker.delete();
            }
            else
            {
                imp_Delete();
            }
            lock (m_geoViews)
            {
                foreach (IxGeoView view in m_geoViews)
                {
                    view.delete();
                }
            }
            unSubscribe();
        }

        #endregion

        # region IxGeoItem Membes

        /// <summary>
        /// A view always reports itself as a Folder. imp_Update deletes and re-creates Folder-typed
        /// children instead of sending them a Change.
        /// </summary>
        public eGeoItemType Type
        {
            get
            {
                return eGeoItemType.Folder;
            }
        }

        public eGeoItemSubType SubType
        {
            get
            {
                return eGeoItemSubType.None;
            }
        }


        /// <summary>
        /// True when the properties mark the view as Threaded. The constructor and addChild do not
        /// give such views their parent as update sink.
        /// </summary>
        public bool Indipendent()
        {
            return m_Properties.Threaded;
        }


        public Interfaces.IxGeoViewProperties Properties
        {
            get
            {
                return m_Properties;
            }

            set
            {
                m_Properties = value;
            }
        }

        # endregion


        # region IxGeoViewEdit members

        public bool IsHidden()
        {
            return m_isHidden;
        }

        public bool IsCreated()
        {
            return m_isCreated;
        }
        public bool IsValid()
        {
            return m_isValid;
        }

        public bool IsSelectable()
        {
            return m_Properties.IsSelectable;
        }


        /// <summary>
        /// Always true, whatever Properties.Pushing holds.
        /// </summary>
        public bool IsPushing()
        {
            return true;
        }

        /// <summary>
        /// Matches by Id only, first among sub-views and then among items; nested sub-views are not
        /// searched.
        /// </summary>
        public bool hasChild(IxGeoItemTypeProperties props)
        {

            foreach (IxGeoView view in m_geoViews)
            {
                if (view.Properties.Id == props.Id)
                {
                    return true;
                }
            }

            foreach (IxGeoItem item in m_geoItems)
            {
                if (item.Properties.Id == props.Id)
                {
                    return true;
                }
            }
            return (false);
        }

        /// <summary>
        /// The argument must implement IxGeoItemEdit, or the cast throws InvalidCastException.
        /// </summary>
        public bool hasGeoItem(IxGeoItem item)
        {
            if (m_geoItems.Contains((IxGeoItemEdit)item))
            {
                return true;
            }
            return (false);
        }

        public bool hasGeoView(IxGeoView view)
        {
            if (m_geoViews.Contains((IxGeoViewEdit)view))
            {
                return true;
            }
            return (false);

        }

        /// <summary>
        /// The setter throws InvalidCastException for any IxGeoView that is not an IxGeoViewEdit.
        /// </summary>
        public IxGeoView Parent
        {
            get
            {
                return m_Parent;
            }

            set
            {
                m_Parent = (IxGeoViewEdit)value;
            }
        }
        /// <summary>
        /// Returns a new CameraInfoGEClass on each read, not the camera data from the properties;
        /// CameraPosition exposes that.
        /// </summary>
        public EARTHLib.ICameraInfoGE camPos
        {
            get
            {
                return new EARTHLib.CameraInfoGEClass();
            }
        }


        /// <summary>
        /// Builds a new list on each read, so changing the returned list does not affect the view;
        /// subscribe passes this snapshot to the subscription sink.
        /// </summary>
        public IEnumerable<IxGeoItem> childrenItems
        {
            get
            {
                List<IxGeoItem> items = new List<IxGeoItem>();
                foreach(IxGeoItem item in m_geoItems)
                {
                    items.Add(item);
                }
                return items;
            }
        }

        public IEnumerable<IxGeoView> childrenViews
        {
            get
            {
                List<IxGeoView> views = new List<IxGeoView>();
                foreach (IxGeoView gv in m_geoViews)
                {
                    views.Add(gv);
                }
                return views;
            }
        }

        /// <summary>
        /// Returns an empty list when this view is not selectable, even if sub-views are. Otherwise
        /// collects the own items whose Coordinates intersect the polygon, then appends the
        /// recursive results of every sub-view. An item held in more than one of these lists
        /// appears more than once.
        /// </summary>
        public IEnumerable<IxGeoItem> itemsInArea(IEnumerable<GPSData> Polygon)
        {
            List<IxGeoItem> items = new List<IxGeoItem>();

            if (m_Properties.IsSelectable)
            {
                lock (m_geoItems)
                {
                    foreach (IxGeoItem item in m_geoItems)
                    {
                        if (GPSData.Intersecting(Polygon, item.Coordinates))
                        {
                            items.Add(item);
                        }
                    }
                }

                lock (m_geoViews)
                {
                    foreach (IxGeoView view in m_geoViews)
                    {
                        items.AddRange(view.itemsInArea(Polygon));
                    }
                }

            }

            return items;
        }

        public Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.IxLevelOfDetail LevelOfDetail
        {
            get
            {
                return m_Properties.LevelOfDetails;
            }
        }

        public DateTime LastUpdate
        {
            get
            {
                return m_LastUpdateTime;
            }
        }

        /// <summary>
        /// A view has no geometry of its own, so this is always a new empty list.
        /// </summary>
        public IEnumerable<GPSData> Coordinates
        {
            get
            {
                return new List<GPSData>();
            }
        }

        public IxGeoCameraData CameraPosition
        {
            get
            {
                return m_Properties.CameraInfo;
            }
        }

        public string Href
        {
            get
            {
                return m_Properties.Href;
            }
        }

        /// <summary>
        /// An order below zero or above Count appends; otherwise the view is inserted at that
        /// index. With three sub-views, order 3 inserts at the end, order 1 makes it the second
        /// entry and order 7 appends. A null view is ignored, and only non-independent views get
        /// this view as update sink.
        /// </summary>
        public void addChild(IxGeoView view, int order)
        {
            lock (m_geoViews)
            {
                if (view != null)
                {
                    if ((order < 0) || (order > m_geoViews.Count))
                    {
                        m_geoViews.Add((IxGeoViewEdit)view);
                    }
                    else
                    {
                        m_geoViews.Insert(order, (IxGeoViewEdit)view);
                    }
                    
                    if (!view.Indipendent())
                    {
                        view.SetGeoItemUpdateSink(this);
                    }
                }
            }
        }

        /// <summary>
        /// Removing null or a view that is not in the list does nothing.
        /// </summary>
        public void removeChild(IxGeoView view)
        {
            lock (m_geoViews)
            {
                if ((view != null) && (m_geoViews.Contains((IxGeoViewEdit)view)))
                {
                    m_geoViews.Remove((IxGeoViewEdit)view);
                }
            }
        }

        /// <summary>
        /// Uses the same ordering rule as the sub-view overload, but every added item gets this
        /// view as update sink. The item is registered with the subscription sink only on the next
        /// subscribe call, such as in imp_Create or SetGeoItemUpdateSink.
        /// </summary>
        public void addChild(IxGeoItem item, int order)
        {
            lock (m_geoItems)
            {
                if (item != null)
                {
                    if ((order < 0) || (order > m_geoItems.Count))
                    {
                        m_geoItems.Add((IxGeoItemEdit)item);
                    }
                    else
                    {
                        m_geoItems.Insert(order, (IxGeoItemEdit)item);
                    }
                    item.SetGeoItemUpdateSink(this);
                }
            }
        }

        public void removeChild(IxGeoItem item)
        {
            lock (m_geoItems)
            {
                if ((item != null) && (m_geoItems.Contains((IxGeoItemEdit)item)))
                {
                    m_geoItems.Remove((IxGeoItemEdit)item);
                }
            }
        }

        /// <summary>
        /// Empties this view's own items but keeps the sub-views, asking each to clear itself, so
        /// the tree shape stays while its items go. No Delete is sent and items are not
        /// unregistered.
        /// </summary>
        public void clear()
        {
            lock (m_geoItems)
            {
                m_geoItems.Clear();
            }

            lock (m_geoViews)
            {
                foreach (IxGeoViewEdit view in m_geoViews)
                {
                    view.clear();
                }
            }
        }


        #endregion


        #region IxGeoViewImp Members
        /// <summary>
        /// Command entry points that call the imp_ methods directly, bypassing m_Worker.
        /// </summary>
        public void cmd_Show()
        {
            this.imp_Show();
        }

        public void cmd_Update()
        {
            this.imp_Show();
        }

        public void cmd_Hide()
        {
            this.imp_Hide();
        }

        public void cmd_Delete()
        {
            this.imp_Delete();
        }

        public void cmd_DeleteAgain()
        {
            this.imp_Delete();
        }

        public void cmd_Mark()
        {
        }

        /// <summary>
        /// Runs imp_Build for its effect on m_isCreated and m_isValid; the document it returns is
        /// discarded.
        /// </summary>
        public void cmd_Reset()
        {
            this.imp_Build();
        }

        /// <summary>
        /// Returns only the view header from createBuildDocument (name, open flag, snippet,
        /// description, region, LookAt), without the sub-view links and items that imp_Build adds.
        /// </summary>
        public System.Xml.XmlDocument imp_Publish()
        {
            XmlDocument kmlDoc = createBuildDocument();

            return kmlDoc;
        }

        /// <summary>
        /// Fills the Document from createBuildDocument with one NetworkLink per sub-view, built
        /// from its name and href, followed by each item's build result; null results are skipped.
        /// On any exception it logs with the view Id and rethrows, leaving m_isValid false.
        /// </summary>
        public System.Xml.XmlDocument imp_Build()
        {
            m_isValid = false;

            XmlDocument kmlDoc = createBuildDocument();
            XmlElement document = getNode(kmlDoc, "Document");

            XmlElement nwLink = null;

            try
            {
                foreach (IxGeoViewEdit view in m_geoViews)
                {
                    nwLink = createNetworkLink(view.Properties.Name, view.Properties.Href, kmlDoc);
                    if (nwLink != null)
                    {
                        document.AppendChild(nwLink);
                    }
                }

                XmlElement kmlElement = null;
                foreach (IxGeoItemEdit item in m_geoItems)
                {
                    kmlElement = item.build(kmlDoc);
                    if (kmlElement != null)
                    {
                        document.AppendChild(kmlElement);
                    }
                }
                m_isCreated = true;
                m_isValid = true;
            }
            catch (Exception expn)
            {
                ErrorInfoLog.LogException("Exception while working in view  '" + m_Properties.Id + "'", expn, System.Diagnostics.TraceEventType.Error);
                throw;
            }
            return kmlDoc;
        }

        /// <summary>
        /// Sends one direct update for all items, bypassing the buffer. Non-folder items contribute
        /// Change elements, while folder items are deleted and created again, their Create elements
        /// going into the Document under Create. Nothing is sent and the flags stay unchanged when
        /// there is no sink or no item. The sent Update always holds Change, Delete and Create
        /// sections in that order, even empty ones.
        /// </summary>
        public void imp_Update()
        {

            lock (m_geoItems)
            {
                lock (m_UpdateLock)
                {
                    try
                    {
                        if (m_GeoItemUpdateSink != null)
                        {
                            if (m_geoItems.Count > 0)
                            {
                                m_isValid = false;
                                XmlDocument kmlDoc = createUpdateDocument();
                                XmlElement changes = getNode(kmlDoc, "Change");
                                XmlElement deletes = getNode(kmlDoc, "Delete");
                                XmlElement creates = getNode(kmlDoc, "Create");
                                // getNode returns the Create element itself; its first child is
                                // the Document targeting this view, created along with it.
                                XmlElement document = (XmlElement)creates.FirstChild;

                                foreach (IxGeoItemEdit item in m_geoItems)
                                {
                                    if (item.Type != eGeoItemType.Folder)
                                    {
                                        XmlElement ch = item.update(kmlDoc);
                                        if (ch != null)
                                        {
                                            changes.AppendChild(ch);
                                        }
                                    }
                                    else
                                    {
                                        XmlElement de = item.delete(kmlDoc);
                                        if (de != null)
                                        {
                                            deletes.AppendChild(de);
                                        }
                                        XmlElement cr = item.create(kmlDoc);
                                        if (cr != null)
                                        {
                                            document.AppendChild(cr);
                                        }
                                    }

                                }
                                m_LastUpdateTime = DateTime.Now;
                                m_GeoItemUpdateSink.onGeoItemUpdate(m_Properties.Id, kmlDoc);
                                m_isCreated = true;
                                m_isValid = true;
                            }
                        }
                    }
                    catch (Exception expn)
                    {
                        ErrorInfoLog.LogException("Exception while working in view  '" + m_Properties.Id + "'", expn, System.Diagnostics.TraceEventType.Error);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Sends a single Create section whose Document, with targetId SiguardElement plus the view
        /// Id, holds each item's create element. It then registers the items and marks the view
        /// created and valid. With no items the Document is sent empty and the view still counts as
        /// created.
        /// </summary>
        public void imp_Create()
        {
            lock (m_geoItems)
            {
                lock (m_UpdateLock)
                {
                    try
                    {
                        if (m_GeoItemUpdateSink != null)
                        {
                            m_isValid = false;
                            XmlDocument kmlDoc = createUpdateDocument();
                            XmlElement creates = getNode(kmlDoc, "Create");
                            XmlElement document = (XmlElement)creates.FirstChild;

                            foreach (IxGeoItemEdit item in m_geoItems)
                            {
                                XmlElement cr = item.create(kmlDoc);
                                if (cr != null)
                                {
                                    document.AppendChild(cr);
                                }
                            }
                            m_LastUpdateTime = DateTime.Now;
                            subscribe();
                            m_GeoItemUpdateSink.onGeoItemUpdate(m_Properties.Id, kmlDoc);
                            m_isCreated = true;
                            m_isValid = true;
                        }
                    }
                    catch (Exception expn)
                    {
                        ErrorInfoLog.LogException("GeoView '" + m_Properties.Name + "': imp_Create", expn, System.Diagnostics.TraceEventType.Error);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Collects each item's delete element into one Delete section and sends it directly;
        /// delete handles the sub-views itself.
        /// </summary>
        public void imp_Delete()
        {
            lock (m_geoItems)
            {
                try
                {
                    if (m_GeoItemUpdateSink != null)
                    {
                        m_isValid = false;
                        XmlDocument kmlDoc = createUpdateDocument();
                        XmlElement deletes = getNode(kmlDoc, "Delete");

                        foreach (IxGeoItemEdit item in m_geoItems)
                        {
                            XmlElement de = item.delete(kmlDoc);
                            if (de != null)
                            {
                                deletes.AppendChild(de);
                            }
                        }
                        m_isCreated = true;
                        m_isValid = true;
                        m_LastUpdateTime = DateTime.Now;
                        m_GeoItemUpdateSink.onGeoItemUpdate(m_Properties.Id, kmlDoc);
                    }
                }
                catch (Exception expn)
                {
                    ErrorInfoLog.LogException("GeoView '" + m_Properties.Name + "': imp_Create", expn, System.Diagnostics.TraceEventType.Error);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sends a Change that sets the view's Document visibility and open to 0. It is skipped for
        /// decoration views and when already hidden. m_isHidden is flipped before updateView runs
        /// because updateView reads it.
        /// </summary>
        public void imp_Hide()
        {
            lock (m_geoItems)
            {
                try
                {
                    if (m_GeoItemUpdateSink != null)
                    {
                        XmlDocument kmlDoc = createUpdateDocument();

                        if ((!m_isHidden) && (!m_Properties.IsDecoration))
                        {
                            m_isHidden = true;
                            XmlElement changes = getNode(kmlDoc, "Change");
                            XmlElement doc = updateView(kmlDoc);
                            changes.AppendChild(doc);

                            m_GeoItemUpdateSink.onGeoItemUpdate(m_Properties.Id, kmlDoc);
                            m_LastUpdateTime = DateTime.Now;
                        }
                    }
                }
                catch (Exception expn)
                {
                    ErrorInfoLog.LogException("GeoView '" + m_Properties.Name + "': imp_Create", expn, System.Diagnostics.TraceEventType.Error);
                    throw;
                }
            }

        }

        /// <summary>
        /// Mirrors imp_Hide: acts only when hidden, and clears m_isHidden first so updateView
        /// writes visibility and open as 1.
        /// </summary>
        public void imp_Show()
        {
            lock (m_geoItems)
            {
                try
                {
                    if (m_GeoItemUpdateSink != null)
                    {
                        XmlDocument kmlDoc = createUpdateDocument();
                        if (m_isHidden)
                        {
                            m_isHidden = false;
                            XmlElement changes = getNode(kmlDoc, "Change");
                            XmlElement doc = updateView(kmlDoc);
                            changes.AppendChild(doc);

                            m_GeoItemUpdateSink.onGeoItemUpdate(m_Properties.Id, kmlDoc);
                            m_LastUpdateTime = DateTime.Now;
                        }
                    }
                }
                catch (Exception expn)
                {
                    ErrorInfoLog.LogException("GeoView '" + m_Properties.Name + "': imp_Show", expn, System.Diagnostics.TraceEventType.Error);
                    throw;
                }
            }
        }

        /// <summary>
        /// Flushes the buffered child updates to the sink. Before the view is created, it only
        /// moves m_NextUpdateTime 350 ms ahead and keeps the buffer. checkPush then stops the
        /// timer, so pending entries wait for the next child update. After a push, the buffer
        /// becomes an empty update document, the counter resets, and the next push is allowed 350
        /// ms later. Without a sink, the buffer and counter are kept.
        /// </summary>
        public void imp_PushUpdate()
        {
            lock (m_UpdateLock)
            {
                if (!IsCreated())
                {
                    m_NextUpdateTime = DateTime.Now.AddMilliseconds(m_UpdateBufferMilliSeconds);
                    return;
                }
                try
                {
                    cleanUpTempDoc(m_UpdateXmlDoc);

                    if (m_GeoItemUpdateSink != null)
                    {
                        m_LastUpdateTime = DateTime.Now;
                        m_GeoItemUpdateSink.onGeoItemUpdate(m_Properties.Id, m_UpdateXmlDoc);
                        m_LastUpdateTime = DateTime.Now;
                        m_UpdateXmlDoc = createUpdateDocument();
                        m_NextUpdateTime = DateTime.Now.AddMilliseconds(m_UpdateBufferMilliSeconds);
                        m_Updates = 0;
                    }
                }
                catch (Exception expn)
                {
                    ErrorInfoLog.LogException("GeoView '" + m_Properties.Name + "': imp_Create", expn, System.Diagnostics.TraceEventType.Error);
                    throw;
                }
            }

        }

        # endregion

        # region private functions

        /// <summary>
        /// Builds the XML declaration and a kml root holding one Document whose id is
        /// SiguardElement followed by the view Id; update documents address it with that value as
        /// targetId. Snippet and Description must not be null, since their Length is read, and are
        /// added only when non-empty. The Region and LookAt come from the level-of-detail and
        /// camera objects when present.
        /// </summary>
        private XmlDocument createBuildDocument()
        {
            
            XmlDocument kmlDoc = new XmlDocument();
            
            kmlDoc.AppendChild(kmlDoc.CreateXmlDeclaration("1.0", "UTF-8", String.Empty));
            
            XmlElement kml = kmlDoc.CreateElement("kml");
            kml.SetAttribute("xmlns", "http://www.opengis.net/kml/2.2");

            XmlElement document = kmlDoc.CreateElement("Document");
            document.SetAttribute("id", "SiguardElement"+m_Properties.Id);
            kml.AppendChild(document);

            XmlElement name = kmlDoc.CreateElement("name");
            name.InnerText =m_Properties.Name;
            document.AppendChild(name);

            XmlElement open = kmlDoc.CreateElement("open");
            open.InnerText = "1";
            document.AppendChild(open);

            if (m_Properties.Snippet.Length > 0)
            {
                XmlElement snippet = kmlDoc.CreateElement("snippet");
                snippet.InnerText = m_Properties.Snippet;
                document.AppendChild(snippet);
            }

            if (m_Properties.Description.Length > 0)
            {
                XmlElement description = kmlDoc.CreateElement("description");
                description.InnerText = m_Properties.Description;
                document.AppendChild(description);
            }

            if (m_Properties.LevelOfDetails != null)
            {
                XmlElement region = m_Properties.LevelOfDetails.CreateRegion(kmlDoc);
                document.AppendChild(region);
            }

            if (m_Properties.CameraInfo != null)
            {
                XmlElement cameraInfo = m_Properties.CameraInfo.CreateLookAt(kmlDoc);
                document.AppendChild(cameraInfo);
            }




            // The kml root is attached only once its content is complete; the declaration was
            // appended first, so it stays the first node.
            kmlDoc.AppendChild(kml);
            return kmlDoc;
        }

        /// <summary>
        /// Builds kml &gt; NetworkLinkControl &gt; Update &gt; targetHref with the view's Href. No
        /// Change, Create or Delete section is added here; getNode and MergeChildElements append
        /// them on demand.
        /// </summary>
        private XmlDocument createUpdateDocument()
        {
            XmlDocument kmlDoc = new XmlDocument();
            kmlDoc.AppendChild(kmlDoc.CreateXmlDeclaration("1.0", "UTF-8", String.Empty));

            XmlElement kml = kmlDoc.CreateElement("kml");
            kml.SetAttribute("xmlns", "http://www.opengis.net/kml/2.2");
            kmlDoc.AppendChild(kml);

            XmlElement netctrl = kmlDoc.CreateElement("NetworkLinkControl");
            kml.AppendChild(netctrl);

            XmlElement update = kmlDoc.CreateElement("Update");
            netctrl.AppendChild(update);

            XmlElement targetHref = kmlDoc.CreateElement("targetHref");
            targetHref.InnerText = m_Properties.Href;
            update.AppendChild(targetHref);

            return kmlDoc;
        }

        /// <summary>
        /// In KML, listItemType checkHideChildren keeps the children out of the list view, while
        /// check lists them with checkboxes.
        /// </summary>
        private XmlElement createListStyle(XmlDocument xmlDoc)
        {
            XmlElement listItemType;
            XmlElement listStyle = xmlDoc.CreateElement("ListStyle");

            listItemType = xmlDoc.CreateElement("listItemType");
            if (m_Properties.ShowChildrenList)
            {
                listItemType.InnerText = "check";
            }
            else
            {
                listItemType.InnerText = "checkHideChildren";
            }
            listStyle.AppendChild(listItemType);
            return listStyle;
        }

        private void cleanUpTempDoc(XmlDocument xmldoc)
        {
        }

        /// <summary>
        /// Produces NetworkLink &gt; name plus Url &gt; href; imp_Build passes the sub-view's
        /// Properties.Href, the same value a GeoView sub-view writes as targetHref in its own
        /// updates.
        /// </summary>
        private XmlElement createNetworkLink(string name, string refString, XmlDocument refDoc)
        {
            XmlElement networkLink = refDoc.CreateElement("NetworkLink");
            XmlElement nwName = refDoc.CreateElement("name");
            nwName.InnerText = name;

            XmlElement urlEntry = refDoc.CreateElement("Url");
            XmlElement refElement = refDoc.CreateElement("href");
            refElement.InnerText = refString;
            
            networkLink.AppendChild(nwName);
            networkLink.AppendChild(urlEntry);
            urlEntry.AppendChild(refElement);

            return networkLink;
        }


        /// <summary>
        /// Returns the first element with the given tag anywhere in the document. When none exists
        /// and the document has an Update element, Change, Create or Delete is created under
        /// Update. Create also gets a Document child with targetId SiguardElement plus the view Id,
        /// and the Create element is returned, not that Document. Any other missing tag, or a
        /// document without Update, gives null.
        /// </summary>
        private XmlElement getNode(XmlDocument xmlDoc, string node)
        {
            XmlNodeList elements = xmlDoc.GetElementsByTagName(node);
            if ((elements != null) && (elements.Count > 0))
            {
                foreach (XmlNode element in elements)
                {
                    if (element.NodeType == XmlNodeType.Element)
                    {
                        return (XmlElement)element;
                    }
                }

            }
            else
            {
                XmlNodeList list = xmlDoc.GetElementsByTagName("Update");
                if ((list.Count > 0) && (list.Item(0).NodeType == XmlNodeType.Element))
                {
                    XmlElement upd = (XmlElement)list[0];
                    switch (node)
                    {
                        case "Change":
                            XmlElement change = xmlDoc.CreateElement("Change");
                            upd.AppendChild(change);
                            return change;
                        case "Create":
                            XmlElement create = xmlDoc.CreateElement("Create");
                            upd.AppendChild(create);
                            XmlElement doc = xmlDoc.CreateElement("Document");
                            doc.SetAttribute("targetId", "SiguardElement" + m_Properties.Id);
                            create.AppendChild(doc);
                            return create;
                        case "Delete":
                            XmlElement delete = xmlDoc.CreateElement("Delete");
                            upd.AppendChild(delete);
                            return delete;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a Document addressed by targetId to this view, holding its name plus visibility
        /// and open. Both are 0 when m_isHidden is true and 1 otherwise; the result is placed
        /// inside a Change section.
        /// </summary>
        private XmlElement updateView(XmlDocument kmlDoc)
        {
            XmlElement doc = kmlDoc.CreateElement("Document");
            doc.SetAttribute("targetId", "SiguardElement" + m_Properties.Id);

            XmlElement name = kmlDoc.CreateElement("name");
            name.InnerText = m_Properties.Name;
            doc.AppendChild(name);

            XmlElement visibility = kmlDoc.CreateElement("visibility");
            if (m_isHidden)
            {
                visibility.InnerText = "0";
            }
            else
            {
                visibility.InnerText = "1";
            }
            doc.AppendChild(visibility);

            XmlElement open = kmlDoc.CreateElement("open");
            if (m_isHidden)
            {
                open.InnerText = "0";
            }
            else
            {
                open.InnerText = "1";
            }
            doc.AppendChild(open);

            return doc;
        }

        private void onElapsedTime(Object sender, ElapsedEventArgs e)
        {
            checkPush();
        }

        /// <summary>
        /// Decides whether buffered updates go out now. If m_NextUpdateTime has passed or m_Updates
        /// exceeds m_MaxUpdates, it pushes (or asks the worker for an incremental update) and stops
        /// the timer. Otherwise, with pending entries, it starts the 100 ms timer so the check
        /// repeats. Example: a push at 0 ms sets the next slot to 350 ms. A child update at 120 ms
        /// starts the timer; its ticks near 220 and 320 ms do nothing, and the tick near 420 ms
        /// pushes.
        /// </summary>
        private void checkPush()
        {
            if ((m_NextUpdateTime < DateTime.Now) || (m_Updates > m_MaxUpdates))
            {
                if (m_Worker != null)
                {
                    m_Worker.incrementalUpdate();
                }
                else
                {
                    imp_PushUpdate();
                }

                m_Updatetimer.Stop();
            }
            else if (m_Updates > 0)
            {
                m_Updatetimer.Start();
            }
        }

        #region IxGeoItemUpdateSink Members

        /// <summary>
        /// Entry point for children: merges the incoming Change, Create and Delete entries into the
        /// buffer and reorders its sections under m_UpdateLock, then runs checkPush outside the
        /// lock. An incoming document without child nodes is not merged but still triggers the
        /// check.
        /// </summary>
        public void onGeoItemUpdate(string Id, XmlDocument kmlDoc)
        {
            lock (m_UpdateLock)
            {
                if (kmlDoc.ChildNodes.Count > 0)
                {
                    MergeChildElements("Change", m_UpdateXmlDoc, kmlDoc);
                    MergeChildElements("Create", m_UpdateXmlDoc, kmlDoc);
                    MergeChildElements("Delete", m_UpdateXmlDoc, kmlDoc);
                    BringInRightOrder(m_UpdateXmlDoc);
                }
            }
            checkPush();
        }
        #endregion


        /// <summary>
        /// Moves every non-empty Create, Change and Delete section to the end of the first Update
        /// element, in that order, so the pushed update lists creations before changes and
        /// deletions. Empty sections are dropped, and each non-empty one is deep-cloned before its
        /// original is emptied and removed. Example: a buffer holding Change then Create ends as
        /// targetHref, Create, Change.
        /// </summary>
        private void BringInRightOrder(XmlDocument documentToPush)
        {
            List<string> updateSectionNames = new List<string>();
            updateSectionNames.Add("Create");
            updateSectionNames.Add("Change");
            updateSectionNames.Add("Delete");

            List<XmlNode> copiedNodes = new List<XmlNode>();
            List<XmlNode> toRemove = new List<XmlNode>();
            foreach (String name in updateSectionNames)
            {
                foreach (XmlNode subNode in documentToPush.GetElementsByTagName(name))
                {
                    if (subNode.InnerXml != string.Empty)
                    {
                        copiedNodes.Add(subNode.Clone());
                        subNode.RemoveAll();
                    }
                    toRemove.Add(subNode);
                }
            }
            // Removal happens only after the scan; removing inside the loop would change the lists
            // from GetElementsByTagName while they are enumerated.
            for (int i = 0; i < toRemove.Count; i++)
            {
                toRemove[i].ParentNode.RemoveChild(toRemove[i]);
            }

            foreach (XmlNode node in copiedNodes)
            {
                XmlNode parentNode = documentToPush.GetElementsByTagName("Update").Item(0);
                parentNode.AppendChild(node);
            }
        }

        /// <summary>
        /// Hands a snapshot of the current items to the subscription sink, if any. It runs on every
        /// imp_Create and SetGeoItemUpdateSink, so the same items can be registered more than once.
        /// </summary>
        private void subscribe()
        {
            if (m_GeoItemSubsciptionSink != null)
            {
                m_GeoItemSubsciptionSink.RegisterGeoItems(this.childrenItems);
            }
        }

        private void unSubscribe()
        {
            if (m_GeoItemSubsciptionSink != null)
            {
                m_GeoItemSubsciptionSink.UnregisterGeoItems(this.childrenItems);
            }
        }

        /// <summary>
        /// Copies the children of each TagName section in XmlFromMerge into the first such section
        /// of XmlToMerge. A copied element whose targetId matches one already in the target
        /// replaces it, so only the newest entry per target is kept; other elements are appended.
        /// Each copied child adds one to m_Updates. Example: the target Change holds targetId A and
        /// the incoming Change holds A and B; A is replaced, B appended, and m_Updates grows by 2.
        /// </summary>
        private void MergeChildElements(string TagName, XmlDocument XmlToMerge, XmlDocument XmlFromMerge)
        {
            Dictionary<string, XmlElement> ids = new Dictionary<string, XmlElement>();

            if ((XmlToMerge == null) || (XmlFromMerge == null))
            {
                return;
            }
            XmlNodeList fromList = XmlFromMerge.GetElementsByTagName(TagName);
            if ((fromList == null) || (fromList.Count == 0))
            {
                return;
            }

            XmlNodeList toList = XmlToMerge.GetElementsByTagName(TagName);

            // A fresh buffer has only targetHref under Update, so the first merge of each kind
            // creates its section here. A Create section made here has no Document wrapper, unlike
            // the one getNode adds.
            if ((toList == null) || (toList.Count == 0))
            {
                XmlNodeList list = XmlToMerge.GetElementsByTagName("Update");
                if ((list.Count > 0) && (list.Item(0).NodeType == XmlNodeType.Element))
                {
                    XmlElement upd = (XmlElement)list[0];
                    switch (TagName)
                    {
                        case "Change":
                            XmlElement change = XmlToMerge.CreateElement("Change");
                            upd.AppendChild(change);
                            break;
                        case "Create":
                            XmlElement create = XmlToMerge.CreateElement("Create");
                            upd.AppendChild(create);
                            break;
                        case "Delete":
                            XmlElement delete = XmlToMerge.CreateElement("Delete");
                            upd.AppendChild(delete);
                            break;
                    }
                }


                toList = XmlToMerge.GetElementsByTagName(TagName);
            }

            if ((toList != null) && (toList.Count > 0))
            {
                if (toList.Item(0).NodeType != XmlNodeType.Element)
                {
                    return;
                }
            }
            XmlElement root = (XmlElement)toList.Item(0);

            // Indexes the existing target elements by targetId, keeping the first when two share
            // one; elements without targetId are never replaced.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    foreach (XmlAttribute attr in node.Attributes)
                    {
                        if (attr.Name == "targetId")
                        {
                            if (ids.ContainsKey(attr.InnerText))
                            {
                                break;
                            }
                            ids.Add(attr.InnerText, (XmlElement)node);
                            break;
                        }
                    }
                }
            }

            // The index is built once before copying, so elements appended in this call are not
            // matched by later ones with the same targetId.
            XmlNode imported = null;
            XmlElement toRem = null;
            foreach (XmlNode curNode in fromList)
            {
                if (curNode.NodeType == XmlNodeType.Element)
                {
                    foreach (XmlNode subNode in curNode.ChildNodes)
                    {
                        bool valueMerged = false;
                        foreach (XmlAttribute attr in subNode.Attributes)
                        {
                            if (attr.Name == "targetId")
                            {
                                if (ids.ContainsKey(attr.InnerText))
                                {
                                    toRem = ids[attr.InnerText];
                                    valueMerged = true;
                                    break;
                                }
                            }
                        }
                        // ImportNode makes a deep copy owned by the buffer document, which it must
                        // be before insertion there; the source document is left unchanged.
                        imported = XmlToMerge.ImportNode(subNode, true);
                        if (valueMerged)
                        {
                            root.ReplaceChild(imported, toRem);
                        }
                        else
                        {
                            root.AppendChild(imported);
                        }
                        m_Updates++;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the value of the first attribute named id, or an empty string when there is
        /// none.
        /// </summary>
        private string getId(XmlElement elem)
        {
            for (int i = 0; i < elem.Attributes.Count; i++)
            {
                if (elem.Attributes[i].Name == "id")
                {
                    return elem.Attributes[i].Value;
                }
            }
            return "";
        }

        # endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the timer, then unregisters the items; no unmanaged state is held, so the
        /// non-disposing path does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free managed resources
                m_Updatetimer.Dispose();
                stop();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
