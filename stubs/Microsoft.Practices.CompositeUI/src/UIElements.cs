// Stand-in for the CAB UI extension sites (Microsoft.Practices.CompositeUI.UIExtensionSite and
// Microsoft.Practices.CompositeUI.UIElements), written from the project's callers. A site is registered on a
// ToolStrip (menu, tool or status strip); what is added to the site goes on its item list through the adapter, and
// the site enumerates what was added through it.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI.UIElements
{
    public class ToolStripItemCollectionUIAdapter
    {
        private readonly ToolStripItemCollection _items;

        public ToolStripItemCollectionUIAdapter(ToolStripItemCollection items)
        {
            _items = items;
        }

        public object Add(object uiElement)
        {
            _items.Add((ToolStripItem)uiElement);
            return uiElement;
        }
    }
}

namespace Microsoft.Practices.CompositeUI
{
    public class UIExtensionSite : IEnumerable<object>
    {
        private readonly List<object> _elements = new List<object>();
        private readonly ToolStripItemCollectionUIAdapter _adapter;

        internal UIExtensionSite(ToolStripItemCollectionUIAdapter adapter)
        {
            _adapter = adapter;
        }

        public TElement Add<TElement>(TElement uiElement)
        {
            _adapter.Add(uiElement);
            _elements.Add(uiElement);
            return uiElement;
        }

        public IEnumerator<object> GetEnumerator()
        {
            return new List<object>(_elements).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    // Sites by name; a WorkItem also sees the sites of its parents.
    public class UIExtensionSiteCollection
    {
        private readonly Dictionary<string, UIExtensionSite> _sites = new Dictionary<string, UIExtensionSite>();
        private readonly WorkItem _workItem;

        internal UIExtensionSiteCollection(WorkItem workItem)
        {
            _workItem = workItem;
        }

        public UIExtensionSite this[string siteName]
        {
            get
            {
                UIExtensionSite site = Find(siteName);
                if (site == null)
                {
                    throw new KeyNotFoundException("No UI extension site is registered as \"" + siteName + "\".");
                }
                return site;
            }
        }

        public bool Contains(string siteName)
        {
            return Find(siteName) != null;
        }

        // uiElement: a ToolStrip (menu, tool or status strip).
        public void RegisterSite(string siteName, object uiElement)
        {
            _sites.Add(siteName, new UIExtensionSite(new ToolStripItemCollectionUIAdapter(((ToolStrip)uiElement).Items)));
        }

        private UIExtensionSite Find(string siteName)
        {
            UIExtensionSite site;
            if (_sites.TryGetValue(siteName, out site))
            {
                return site;
            }
            return _workItem.Parent == null ? null : _workItem.Parent.UIExtensionSites.Find(siteName);
        }
    }
}
