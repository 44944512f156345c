// Stand-in for Microsoft.Practices.CompositeUI.WorkItem (CAB) and its collections, written from the project's
// callers. A WorkItem holds services, items, smart parts, child WorkItems, workspaces, commands, UI extension sites
// and (through its root) the event topics. Objects added with Add/AddNew are built by the root's Builder: injected,
// wired to the event broker and to their command handlers. Services, workspaces and UI extension sites are also
// found in the parent WorkItems.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
        // false: a property whose service is not registered stays unset
        public bool Required { get; set; } = true;
    }

    // Marks a class that is registered as the service RegisterAs when its module assembly loads.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        /// <summary>
        /// CAB's ServiceAttribute also has a parameterless constructor and an AddOnDemand flag;
        /// this stub has only the form that takes RegisterAs, and no flag.
        /// </summary>
        public ServiceAttribute(Type registerAs)
        {
            RegisterAs = registerAs;
        }

        public Type RegisterAs { get; private set; }
    }

    /// <summary>
    /// Unlike CAB's WorkItem, this stub has no ID, State or status, and no lifecycle methods such
    /// as Run, Activate, Deactivate or Terminate; it holds only the collections, the parent link
    /// and the shared Builder.
    /// </summary>
    public class WorkItem
    {
        private Builder _builder;
        private ManagedObjectCollection<EventTopic> _eventTopics;

        // The thread that made the WorkItem; the root's is where UserInterface subscriptions run.
        internal readonly Thread UIThread = Thread.CurrentThread;
        internal readonly SynchronizationContext UIContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();

        public WorkItem()
        {
            Services = new ServiceCollection(this);
            Items = new ManagedObjectCollection<object>(this, true, null, null);
            SmartParts = new ManagedObjectCollection<object>(this, true, null, null);
            WorkItems = new ManagedObjectCollection<WorkItem>(this, true, null, null);
            Workspaces = new ManagedObjectCollection<IWorkspace>(this, false, w => w.Workspaces, null);
            Commands = new ManagedObjectCollection<Command>(this, false, null, name => new Command());
            UIExtensionSites = new UIExtensionSiteCollection(this);
        }

        public WorkItem Parent { get; internal set; }

        public WorkItem RootWorkItem
        {
            get { return Parent == null ? this : Parent.RootWorkItem; }
        }

        public ServiceCollection Services { get; private set; }
        public ManagedObjectCollection<object> Items { get; private set; }
        public ManagedObjectCollection<object> SmartParts { get; private set; }
        public ManagedObjectCollection<WorkItem> WorkItems { get; private set; }
        public ManagedObjectCollection<IWorkspace> Workspaces { get; private set; }
        public ManagedObjectCollection<Command> Commands { get; private set; }
        public UIExtensionSiteCollection UIExtensionSites { get; private set; }

        // One set of topics for the whole WorkItem tree.
        public ManagedObjectCollection<EventTopic> EventTopics
        {
            get
            {
                WorkItem root = RootWorkItem;
                lock (root)
                {
                    if (root._eventTopics == null)
                    {
                        root._eventTopics = new ManagedObjectCollection<EventTopic>(root, false, null, name => new EventTopic(name));
                    }
                    return root._eventTopics;
                }
            }
        }

        internal Builder Builder
        {
            get
            {
                if (Parent != null)
                {
                    return Parent.Builder;
                }
                return _builder ?? (_builder = new Builder());
            }
        }

        // Called by the Builder once the WorkItem is built up.
        protected internal virtual void OnBuiltUp(string id)
        {
        }
    }

    // Items under string ids. Items added to a collection that builds are built up in its WorkItem; removing them
    // undoes their wiring. Lookups can continue in the parent WorkItem and missing items can be created on demand.
    public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
    {
        private readonly Dictionary<string, TItem> _items = new Dictionary<string, TItem>();
        private readonly WorkItem _workItem;
        private readonly bool _build;
        private readonly Func<WorkItem, ManagedObjectCollection<TItem>> _inParent;
        private readonly Func<string, TItem> _create;

        internal ManagedObjectCollection(WorkItem workItem, bool build, Func<WorkItem, ManagedObjectCollection<TItem>> inParent, Func<string, TItem> create)
        {
            _workItem = workItem;
            _build = build;
            _inParent = inParent;
            _create = create;
        }

        public event EventHandler<DataEventArgs<TItem>> Added;

        public TItem this[string id]
        {
            get { return Get(id); }
        }

        public TItem Get(string id)
        {
            TItem item = Find(id);
            if (item == null && _create != null)
            {
                lock (_items)
                {
                    if (!_items.TryGetValue(id, out item))
                    {
                        item = _create(id);
                        _items.Add(id, item);
                    }
                }
            }
            return item;
        }

        public bool Contains(string id)
        {
            return Find(id) != null;
        }

        public void Add(TItem item, string id)
        {
            id = Reserve(item, id);
            if (_build)
            {
                _workItem.Builder.BuildUp(item, _workItem, id);
            }
            Store(item, id);
        }

        public TTypeToBuild AddNew<TTypeToBuild>() where TTypeToBuild : TItem
        {
            return AddNew<TTypeToBuild>(null);
        }

        public TTypeToBuild AddNew<TTypeToBuild>(string id) where TTypeToBuild : TItem
        {
            return (TTypeToBuild)AddNew(typeof(TTypeToBuild), id);
        }

        internal TItem AddNew(Type type, string id)
        {
            id = Reserve(default(TItem), id);
            TItem item = (TItem)_workItem.Builder.BuildNew(type, _workItem, id);
            Store(item, id);
            return item;
        }

        public void Remove(TItem item)
        {
            bool removed = false;
            lock (_items)
            {
                foreach (KeyValuePair<string, TItem> pair in _items)
                {
                    if (Equals(pair.Value, item))
                    {
                        removed = _items.Remove(pair.Key);
                        break;
                    }
                }
            }
            if (removed)
            {
                _workItem.Builder.TearDown(item);
            }
        }

        public ICollection<TSearchType> FindByType<TSearchType>()
        {
            List<TSearchType> found = new List<TSearchType>();
            foreach (KeyValuePair<string, TItem> pair in this)
            {
                if (pair.Value is TSearchType)
                {
                    found.Add((TSearchType)(object)pair.Value);
                }
            }
            return found;
        }

        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
        {
            lock (_items)
            {
                return new List<KeyValuePair<string, TItem>>(_items).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // Registers without building, replacing what the id held (workspaces found in a built control).
        internal void Set(string id, TItem item)
        {
            lock (_items)
            {
                _items[id] = item;
            }
        }

        private TItem Find(string id)
        {
            TItem item;
            lock (_items)
            {
                if (_items.TryGetValue(id, out item))
                {
                    return item;
                }
            }
            if (_inParent != null && _workItem.Parent != null)
            {
                return _inParent(_workItem.Parent).Find(id);
            }
            return default(TItem);
        }

        // A new item needs a free id; adding the same item under its own id again changes nothing.
        private string Reserve(TItem item, string id)
        {
            if (id == null)
            {
                return Guid.NewGuid().ToString();
            }
            lock (_items)
            {
                TItem existing;
                if (_items.TryGetValue(id, out existing) && (item == null || !Equals(existing, item)))
                {
                    throw new ArgumentException("An item with the id \"" + id + "\" is already in this WorkItem.", "id");
                }
            }
            return id;
        }

        private void Store(TItem item, string id)
        {
            lock (_items)
            {
                _items[id] = item;
            }
            if (Added != null)
            {
                Added(this, new DataEventArgs<TItem>(item));
            }
        }
    }

    // Services by the type they are registered as. Get looks in the parent WorkItems too; a service added on
    // demand is built on its first Get.
    public class ServiceCollection
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();
        private readonly WorkItem _workItem;

        private sealed class OnDemand
        {
            public Type Type;
        }

        internal ServiceCollection(WorkItem workItem)
        {
            _workItem = workItem;
        }

        public void Add<TService>(TService service)
        {
            _workItem.Builder.BuildUp(service, _workItem, null);
            Register(typeof(TService), service);
        }

        public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            TService service = (TService)_workItem.Builder.BuildNew(typeof(TService), _workItem, null);
            Register(typeof(TRegisterAs), service);
            return service;
        }

        public void AddOnDemand<TService, TRegisterAs>() where TService : TRegisterAs
        {
            AddOnDemand(typeof(TService), typeof(TRegisterAs));
        }

        internal void AddOnDemand(Type serviceType, Type registerAs)
        {
            Register(registerAs, new OnDemand { Type = serviceType });
        }

        public TService Get<TService>()
        {
            return (TService)Get(typeof(TService), false);
        }

        public TService Get<TService>(bool ensureExists)
        {
            return (TService)Get(typeof(TService), ensureExists);
        }

        public object Get(Type serviceType, bool ensureExists)
        {
            object service;
            lock (_services)
            {
                _services.TryGetValue(serviceType, out service);
            }
            OnDemand onDemand = service as OnDemand;
            if (onDemand != null)
            {
                object built = _workItem.Builder.BuildNew(onDemand.Type, _workItem, null);
                lock (_services)
                {
                    if (_services[serviceType] == onDemand)
                    {
                        _services[serviceType] = built;
                    }
                    service = _services[serviceType];
                }
            }
            if (service == null && _workItem.Parent != null)
            {
                service = _workItem.Parent.Services.Get(serviceType, false);
            }
            if (service == null && ensureExists)
            {
                // A missing required service throws InvalidOperationException in this stub, where
                // CAB throws its own ServiceMissingException.
                throw new InvalidOperationException("The service " + serviceType.FullName + " is not available in this WorkItem or its parents.");
            }
            return service;
        }

        public void Remove<TService>()
        {
            lock (_services)
            {
                _services.Remove(typeof(TService));
            }
        }

        private void Register(Type serviceType, object service)
        {
            lock (_services)
            {
                if (_services.ContainsKey(serviceType))
                {
                    throw new ArgumentException("A service of type " + serviceType.FullName + " is already registered in this WorkItem.");
                }
                _services.Add(serviceType, service);
            }
        }
    }
}
