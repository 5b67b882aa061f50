// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI.Collections): item and service collections.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Collections
{
    /// <summary>A typed view of a work item's contained objects, keyed by ID.</summary>
    public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
    {
        private readonly WorkItem owner;
        private readonly bool searchParents;

        internal ManagedObjectCollection(WorkItem owner, bool searchParents)
        {
            this.owner = owner;
            this.searchParents = searchParents;
        }

        public int Count { get { int n = 0; foreach (object o in owner.Store.Values) if (o is TItem) n++; return n; } }

        public TItem this[string id] { get { return Get(id); } }

        public T AddNew<T>() where T : TItem { return AddNew<T>(null); }

        public T AddNew<T>(string id) where T : TItem { return (T)AddNew(typeof(T), id); }

        internal object AddNew(Type type, string id)
        {
            object obj = Builder.Create(type, owner);
            Add((TItem)obj, id);
            return obj;
        }

        public TItem Add(TItem item) { return Add(item, null); }

        /// <summary>Adds item under id (a new ID when null), injects its dependencies and wires its events.</summary>
        public TItem Add(TItem item, string id)
        {
            object obj = item;
            if (obj == null) throw new ArgumentNullException("item");
            WorkItem child = obj as WorkItem;
            if (id == null) id = child != null ? child.ID : Guid.NewGuid().ToString();
            if (owner.Store.ContainsKey(id)) throw new ArgumentException("An object with ID \"" + id + "\" is already in the work item.");
            if (child != null)
            {
                child.ID = id;
                child.AttachTo(owner);
            }
            owner.Store.Add(id, obj);
            Builder.BuildUp(obj, owner);
            if (child != null) child.CallOnBuiltUp(id);
            return item;
        }

        public TItem Get(string id)
        {
            for (WorkItem w = owner; w != null; w = searchParents ? w.Parent : null)
            {
                object o;
                if (id != null && w.Store.TryGetValue(id, out o) && o is TItem) return (TItem)o;
            }
            return default(TItem);
        }

        public T Get<T>(string id) where T : TItem
        {
            TItem item = Get(id);
            return item is T ? (T)(object)item : default(T);
        }

        public bool Contains(string id) { return Get(id) != null; }

        public bool Contains(TItem item)
        {
            foreach (object o in owner.Store.Values) if (ReferenceEquals(o, item)) return true;
            return false;
        }

        /// <summary>Removes item from the work item and unhooks its events (it is not disposed).</summary>
        public void Remove(TItem item)
        {
            object obj = item;
            if (obj == null || !owner.RemoveFromStore(obj)) return;
            owner.Broker.Unregister(obj);
            WorkItem child = obj as WorkItem;
            if (child != null && child.Parent == owner) child.Detach();
        }

        public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
        {
            List<KeyValuePair<string, TItem>> list = new List<KeyValuePair<string, TItem>>();
            foreach (KeyValuePair<string, object> pair in owner.Store)
                if (pair.Value is TItem) list.Add(new KeyValuePair<string, TItem>(pair.Key, (TItem)pair.Value));
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Services registered by type; lookups go up the parent chain.</summary>
    public class ServiceCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem owner) { this.owner = owner; }

        public void Add<TService>(TService serviceInstance) { Add(typeof(TService), serviceInstance); }

        internal void Add(Type serviceType, object serviceInstance)
        {
            if (serviceInstance == null) throw new ArgumentNullException("serviceInstance");
            if (services.ContainsKey(serviceType)) throw new ArgumentException("A service of type " + serviceType + " is already registered.");
            services.Add(serviceType, serviceInstance);
        }

        public TService Get<TService>() { return (TService)Get(typeof(TService)); }

        public object Get(Type serviceType)
        {
            for (WorkItem w = owner; w != null; w = w.Parent)
            {
                ServiceCollection c = w.Services;
                object s;
                if (c.services.TryGetValue(serviceType, out s)) return s;
                // When nothing is registered under the exact type, this stub returns the first
                // registered instance of that type instead; the CAB service collection finds a
                // service only by the type it was added under.
                foreach (object candidate in c.services.Values) if (serviceType.IsInstanceOfType(candidate)) return candidate;
            }
            return null;
        }
    }
}
