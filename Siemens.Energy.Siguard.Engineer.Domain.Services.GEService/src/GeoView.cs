/*
 * Models one KML layer, which holds child views and geo items and serves them as a KML document
 * plus incremental NetworkLinkControl updates. build produces the full document; update, delete
 * and setHidden send updates straight to the sink through send. Child items and non-independent
 * child views report their updates back through onGeoItemUpdate, which merges them into the
 * pending m_UpdateXmlDoc under m_UpdateLock. checkPush forwards that document to this view's own
 * sink, and a polling timer retries when it is too early. Nothing is pushed until the view counts
 * as created, which build or a successful send sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Xml;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	/// <summary>
	/// A layer: its KML document holds its items and a network link to each subview. The updates of
	/// its items are gathered in one NetworkLinkControl Update for its own file and handed on to its
	/// sink at most every 350 ms (or after 25 entries).
	/// </summary>
	public class GeoView : IxGeoViewEdit, IxGeoItemUpdateSink, IxGeoObjectCommands
	{
		/// <summary>
		/// Fixed order of the update sections; getSection uses the array index to keep Create
		/// before Change before Delete.
		/// </summary>
		private static readonly string[] Sections = { "Create", "Change", "Delete" };

		private IxGeoViewProperties m_Properties;
		private IxGeoItemUpdateSink m_GeoItemUpdateSink;
		private IxGeoItemSubscription m_GeoItemSubsciptionSink;
		private IxGeoViewEdit m_Parent;
		private List<IxGeoViewEdit> m_geoViews = new List<IxGeoViewEdit>();
		private List<IxGeoItemEdit> m_geoItems = new List<IxGeoItemEdit>();

		/// <summary>
		/// Pending merged update, swapped for a fresh document on each push; guarded by
		/// m_UpdateLock.
		/// </summary>
		private XmlDocument m_UpdateXmlDoc;
		private object m_UpdateLock = new object();
		private int m_UpdateBufferMilliSeconds = 350;
		/// <summary>
		/// Count of merged entries since the last push, including entries that replaced a pending
		/// one.
		/// </summary>
		private int m_Updates = 0;
		private int m_MaxUpdates = 25;
		/// <summary>
		/// Starts at DateTime.MinValue, so the first pending update can go out at once.
		/// </summary>
		private DateTime m_NextUpdateTime;
		/// <summary>
		/// Polls every 100 ms while entries wait; it is started and stopped only in checkPush.
		/// </summary>
		private Timer m_Updatetimer = new Timer(100);
		private bool m_isCreated;
		private bool m_isHidden;

		public GeoView(IxGeoViewProperties properties)
		{
			m_Properties = properties;
			m_UpdateXmlDoc = createUpdateDocument();
			// Elapsed runs on a pool thread, so checkPush may race onGeoItemUpdate; both take
			// m_UpdateLock.
			m_Updatetimer.Elapsed += delegate { checkPush(); };
		}

		public IxGeoViewProperties Properties { get { return m_Properties; } }
		public string Href { get { return m_Properties.Href; } }
		public IxGeoViewEdit Parent { get { return m_Parent; } }
		public IxGeoViewEdit vParent { get { return m_Parent; } set { m_Parent = value; } }

		public bool IsHidden() { return m_isHidden; }
		public bool IsCreated() { return m_isCreated; }
		public bool Indipendent() { return ((GeoViewProperties)m_Properties).Threaded; }

		public void SetProperties(IxGeoViewProperties properties)
		{
			m_Properties = properties;
		}

		public void SetGeoItemUpdateSink(IxGeoItemUpdateSink sink)
		{
			m_GeoItemUpdateSink = sink;
			// Re-registers the current items with the subscription sink, if one is set, whenever
			// the update sink changes.
			subscribe();
		}

		/// <summary>
		/// Only the first subscriber is taken.
		/// </summary>
		public void SetItemSubscribtor(IxGeoItemSubscription subscriptor)
		{
			if (m_GeoItemSubsciptionSink == null)
			{
				m_GeoItemSubsciptionSink = subscriptor;
				subscribe();
			}
		}

		public IEnumerable<IxGeoItem> childrenItems
		{
			// Returns a copy taken under the lock, so callers can enumerate while children are
			// added or removed.
			get { lock (m_geoItems) return m_geoItems.Cast<IxGeoItem>().ToList(); }
		}

		public IEnumerable<IxGeoView> childrenViews
		{
			get { lock (m_geoViews) return m_geoViews.Cast<IxGeoView>().ToList(); }
		}

		public IEnumerable<IxGeoItem> itemsInArea(IEnumerable<GPSData> Polygon)
		{
			List<IxGeoItem> items = new List<IxGeoItem>();
			// A non-selectable view yields nothing, and its subviews are not searched either.
			if (m_Properties.IsSelectable)
			{
				items.AddRange(childrenItems.Where(item => GPSData.Intersecting(Polygon, item.Coordinates)));
				foreach (IxGeoView view in childrenViews)
					items.AddRange(view.itemsInArea(Polygon));
			}
			return items;
		}

		/// <summary>
		/// An order below 0 or past the end appends.
		/// </summary>
		public void addChild(IxGeoView view, int order)
		{
			lock (m_geoViews)
			{
				m_geoViews.Insert(((order < 0) || (order > m_geoViews.Count)) ? m_geoViews.Count : order, (IxGeoViewEdit)view);
				// An independent (threaded) subview keeps its own sink instead of routing updates
				// through this view.
				if (!view.Indipendent())
					view.SetGeoItemUpdateSink(this);
			}
		}

		public void addChild(IxGeoItem item, int order)
		{
			lock (m_geoItems)
			{
				m_geoItems.Insert(((order < 0) || (order > m_geoItems.Count)) ? m_geoItems.Count : order, (IxGeoItemEdit)item);
				// Items always report to this view, so their updates pass through the buffering in
				// onGeoItemUpdate.
				item.SetGeoItemUpdateSink(this);
			}
		}

		public void removeChild(IxGeoView view)
		{
			lock (m_geoViews) m_geoViews.Remove((IxGeoViewEdit)view);
		}

		public void removeChild(IxGeoItem item)
		{
			lock (m_geoItems) m_geoItems.Remove((IxGeoItemEdit)item);
		}

		public bool hasGeoItem(IxGeoItem item) { lock (m_geoItems) return m_geoItems.Contains(item); }
		public bool hasGeoView(IxGeoView view) { lock (m_geoViews) return m_geoViews.Contains(view); }

		/// <summary>
		/// The full KML document of the layer: a network link to each subview, then its items.
		/// </summary>
		public XmlDocument build()
		{
			XmlDocument kmlDoc = createBuildDocument();
			XmlElement document = (XmlElement)kmlDoc.GetElementsByTagName("Document")[0];
			foreach (IxGeoView view in childrenViews)
				document.AppendChild(createNetworkLink(view.Properties.Name, view.Properties.Href, kmlDoc));
			foreach (IxGeoItemEdit item in childrenItems)
				document.AppendChild(item.build(kmlDoc));
			// Marks the view as created, which lets checkPush start pushing merged updates.
			m_isCreated = true;
			return kmlDoc;
		}

		/// <summary>
		/// Sends a Change of every item to the sink (after a Create of them all when not yet created).
		/// </summary>
		public void update()
		{
			// A view that has never been built or sent first gets a Create of all items, so the
			// following Change has targets.
			if (!m_isCreated)
				send("Create", doc => childrenItems.Cast<IxGeoItemEdit>().Select(i => i.create(doc)));
			send("Change", doc => childrenItems.Cast<IxGeoItemEdit>().Select(i => i.update(doc)));
		}

		public void delete()
		{
			// Items are deleted before subviews, then the items are unregistered from the
			// subscription sink.
			send("Delete", doc => childrenItems.Cast<IxGeoItemEdit>().Select(i => i.delete(doc)));
			foreach (IxGeoView view in childrenViews)
				view.delete();
			stop();
		}

		public void stop()
		{
			if (m_GeoItemSubsciptionSink != null)
				m_GeoItemSubsciptionSink.UnregisterGeoItems(childrenItems);
		}

		public void show() { setHidden(false); }
		public void hide() { setHidden(true); }

		public void cmd_Show() { show(); }
		/// <summary>
		/// An update command only shows the view; it does not call update().
		/// </summary>
		public void cmd_Update() { show(); }
		public void cmd_Hide() { hide(); }
		public void cmd_Delete() { delete(); }
		public void cmd_Mark() { }

		/// <summary>
		/// Merges an item's Create, Change or Delete entries into the pending update; an entry for a
		/// target already pending replaces it.
		/// </summary>
		public void onGeoItemUpdate(string Id, XmlDocument kmlDoc)
		{
			lock (m_UpdateLock)
			{
				foreach (string name in Sections)
					foreach (XmlElement from in kmlDoc.GetElementsByTagName(name).Cast<XmlElement>().ToList())
						foreach (XmlElement entry in from.ChildNodes.OfType<XmlElement>())
						{
							// For Create, getSection returns the inner Document, so imported
							// entries land inside it.
							XmlElement section = getSection(m_UpdateXmlDoc, name);
							XmlNode imported = m_UpdateXmlDoc.ImportNode(entry, true);
							// Entries without a targetId never replace anything; they are always
							// appended.
							XmlElement pending = section.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => (e.GetAttribute("targetId").Length > 0) && (e.GetAttribute("targetId") == entry.GetAttribute("targetId")));
							if (pending != null)
								section.ReplaceChild(imported, pending);
							else
								section.AppendChild(imported);
							// Replacements still count, so repeated changes of one target can
							// reach the 25 limit.
							m_Updates++;
						}
			}
			// Called outside the lock; checkPush takes the lock again itself.
			checkPush();
		}

		public void Dispose()
		{
			m_Updatetimer.Dispose();
			stop();
		}

		private void setHidden(bool hidden)
		{
			// A decoration view can be shown but never hidden.
			if ((m_isHidden != hidden) && !(hidden && m_Properties.IsDecoration))
			{
				m_isHidden = hidden;
				send("Change", kmlDoc =>
				{
					XmlElement doc = kmlDoc.CreateElement("Document");
					// Targets the id given to this layer's Document in createBuildDocument.
					doc.SetAttribute("targetId", "SiguardElement" + m_Properties.Id);
					doc.AppendChild(kmlDoc.CreateElement("visibility")).InnerText = hidden ? "0" : "1";
					doc.AppendChild(kmlDoc.CreateElement("open")).InnerText = hidden ? "0" : "1";
					return new[] { doc };
				});
			}
		}

		/// <summary>
		/// Sends the given entries in one update straight to the sink.
		/// </summary>
		private void send(string name, Func<XmlDocument, IEnumerable<XmlElement>> entries)
		{
			// With no sink, entries are not even generated.
			if (m_GeoItemUpdateSink == null)
				return;
			XmlDocument kmlDoc = createUpdateDocument();
			List<XmlElement> list = entries(kmlDoc).ToList();
			// An empty list sends nothing and leaves m_isCreated unchanged.
			if (list.Count == 0)
				return;
			XmlElement section = getSection(kmlDoc, name);
			foreach (XmlElement entry in list)
				section.AppendChild(entry);
			// Marking created here lets merged child updates flow even if build was never called.
			m_isCreated = true;
			m_GeoItemUpdateSink.onGeoItemUpdate(m_Properties.Id, kmlDoc);
		}

		/// <summary>
		/// Hands the pending update on once the buffer time is over or enough entries wait, else polls.
		/// </summary>
		private void checkPush()
		{
			lock (m_UpdateLock)
			{
				// Example: the last push was at t, so the next is due at t+350 ms; an entry
				// arriving at t+100 ms waits for timer ticks until t+350 ms, unless the count
				// passes 25 (26 entries) first.
				if ((m_Updates > 0) && m_isCreated && (m_GeoItemUpdateSink != null) && ((m_NextUpdateTime < DateTime.Now) || (m_Updates > m_MaxUpdates)))
				{
					XmlDocument pushed = m_UpdateXmlDoc;
					// The pending document is swapped under the lock, so entries merged during the
					// sink call go into the new one.
					m_UpdateXmlDoc = createUpdateDocument();
					m_Updates = 0;
					m_NextUpdateTime = DateTime.Now.AddMilliseconds(m_UpdateBufferMilliSeconds);
					// Stopping before the sink call means only a later checkPush with waiting
					// entries restarts polling.
					m_Updatetimer.Stop();
					m_GeoItemUpdateSink.onGeoItemUpdate(m_Properties.Id, pushed);
				}
				else if (m_Updates > 0)
				{
					// Also runs while the view is not created or has no sink, so the timer keeps
					// polling until both hold.
					m_Updatetimer.Start();
				}
			}
		}

		private void subscribe()
		{
			if (m_GeoItemSubsciptionSink != null)
				m_GeoItemSubsciptionSink.RegisterGeoItems(childrenItems);
		}

		private XmlDocument createBuildDocument()
		{
			XmlDocument kmlDoc = createKml();
			XmlElement document = (XmlElement)kmlDoc.DocumentElement.AppendChild(kmlDoc.CreateElement("Document"));
			document.SetAttribute("id", "SiguardElement" + m_Properties.Id);
			document.AppendChild(kmlDoc.CreateElement("name")).InnerText = m_Properties.Name;
			document.AppendChild(kmlDoc.CreateElement("open")).InnerText = "1";
			if (m_Properties.Description.Length > 0)
				document.AppendChild(kmlDoc.CreateElement("description")).InnerText = m_Properties.Description;
			if (m_Properties.LevelOfDetails != null)
				document.AppendChild(m_Properties.LevelOfDetails.CreateRegion(kmlDoc));
			if (m_Properties.CameraInfo != null)
				document.AppendChild(m_Properties.CameraInfo.CreateLookAt(kmlDoc));
			return kmlDoc;
		}

		/// <summary>
		/// An update of the file this view is served as (its Href).
		/// </summary>
		private XmlDocument createUpdateDocument()
		{
			XmlDocument kmlDoc = createKml();
			// Each update document targets this view's own Href, the file that the parent's
			// network link loads.
			XmlElement update = (XmlElement)kmlDoc.DocumentElement.AppendChild(kmlDoc.CreateElement("NetworkLinkControl")).AppendChild(kmlDoc.CreateElement("Update"));
			update.AppendChild(kmlDoc.CreateElement("targetHref")).InnerText = m_Properties.Href;
			return kmlDoc;
		}

		private static XmlDocument createKml()
		{
			XmlDocument kmlDoc = new XmlDocument();
			kmlDoc.AppendChild(kmlDoc.CreateXmlDeclaration("1.0", "UTF-8", String.Empty));
			kmlDoc.AppendChild(kmlDoc.CreateElement("kml")).Attributes.Append(kmlDoc.CreateAttribute("xmlns")).Value = "http://www.opengis.net/kml/2.2";
			return kmlDoc;
		}

		/// <summary>
		/// The Create, Change or Delete section of an update, added in that order when missing. New
		/// elements are created in this layer's Document.
		/// </summary>
		private XmlElement getSection(XmlDocument kmlDoc, string name)
		{
			// Assumes the document was made by createUpdateDocument, so an Update element exists.
			XmlElement update = (XmlElement)kmlDoc.GetElementsByTagName("Update")[0];
			XmlElement section = update.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == name);
			if (section == null)
			{
				section = kmlDoc.CreateElement(name);
				// Finds the first existing section that sorts after the new one; when there is
				// none, InsertBefore with null appends.
				XmlElement next = update.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => Array.IndexOf(Sections, e.Name) > Array.IndexOf(Sections, name));
				update.InsertBefore(section, next);
				// A Create section wraps its entries in a Document aimed at this layer, as KML
				// Create requires a target container.
				if (name == "Create")
					section.AppendChild(kmlDoc.CreateElement("Document")).Attributes.Append(kmlDoc.CreateAttribute("targetId")).Value = "SiguardElement" + m_Properties.Id;
			}
			// Create callers get the wrapper Document, while Change and Delete callers get the
			// section itself.
			return (name == "Create") ? (XmlElement)section.FirstChild : section;
		}

		private static XmlElement createNetworkLink(string name, string href, XmlDocument kmlDoc)
		{
			XmlElement networkLink = kmlDoc.CreateElement("NetworkLink");
			networkLink.AppendChild(kmlDoc.CreateElement("name")).InnerText = name;
			// The parent links to each subview by its Href, which is also the targetHref of that
			// subview's updates.
			networkLink.AppendChild(kmlDoc.CreateElement("Url")).AppendChild(kmlDoc.CreateElement("href")).InnerText = href;
			return networkLink;
		}
	}
}
