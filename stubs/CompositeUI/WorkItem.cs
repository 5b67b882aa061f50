// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): work items, state and module base.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>A container of objects, services, workspaces, state and child work items.</summary>
    public class WorkItem : IDisposable
    {
        internal readonly Dictionary<string, object> Store = new Dictionary<string, object>();
        private WorkItem parent;
        private State state;
        private ManagedObjectCollection<object> items;
        private ManagedObjectCollection<WorkItem> workItems;
        private ManagedObjectCollection<IWorkspace> workspaces;
        private ServiceCollection services;
        private UIExtensionSiteCollection sites;
        private EventBrokerRegistry broker;
        private bool disposed;

        public WorkItem()
        {
            ID = Guid.NewGuid().ToString();
        }

        public string ID { get; set; }
        public WorkItem Parent { get { return parent; } }
        public WorkItem RootWorkItem { get { WorkItem w = this; while (w.parent != null) w = w.parent; return w; } }
        public State State { get { return state ?? (state = new State(ID)); } }
        public ManagedObjectCollection<object> Items { get { return items ?? (items = new ManagedObjectCollection<object>(this, false)); } }
        public ManagedObjectCollection<WorkItem> WorkItems { get { return workItems ?? (workItems = new ManagedObjectCollection<WorkItem>(this, false)); } }
        public ManagedObjectCollection<IWorkspace> Workspaces { get { return workspaces ?? (workspaces = new ManagedObjectCollection<IWorkspace>(this, true)); } }
        public ServiceCollection Services { get { return services ?? (services = new ServiceCollection(this)); } }
        public UIExtensionSiteCollection UIExtensionSites
        {
            get { return parent != null ? RootWorkItem.UIExtensionSites : (sites ?? (sites = new UIExtensionSiteCollection(this))); }
        }

        public event EventHandler Terminating;

        /// <summary>The event broker registry, owned by the root work item.</summary>
        internal EventBrokerRegistry Broker
        {
            get { WorkItem root = RootWorkItem; return root.broker ?? (root.broker = new EventBrokerRegistry()); }
        }

        internal void AttachTo(WorkItem newParent)
        {
            parent = newParent;
            if (broker != null && newParent != null)
            {
                newParent.Broker.Absorb(broker);
                broker = null;
            }
        }

        internal void Detach() { parent = null; }

        internal void CallOnBuiltUp(string id) { OnBuiltUp(id); }

        protected virtual void OnBuiltUp(string id) { }

        protected virtual void OnTerminating()
        {
            EventHandler h = Terminating;
            if (h != null) h(this, EventArgs.Empty);
        }

        /// <summary>Injects dependencies into obj and wires its event publications/subscriptions, without adding it to Items.</summary>
        public T BuildUp<T>(T obj)
        {
            Builder.BuildUp(obj, this);
            return obj;
        }

        /// <summary>Replaces the contents of State with the state saved under ID, if any.</summary>
        public void Load()
        {
            IStatePersistenceService svc = PersistenceService();
            if (!svc.Contains(ID)) return;
            State.ReplaceWith(svc.Load(ID), ID);
        }

        /// <summary>Saves this work item's state.</summary>
        public void Save()
        {
            IStatePersistenceService svc = PersistenceService();
            State.ID = ID;
            svc.Save(State);
            State.AcceptChanges();
        }

        private IStatePersistenceService PersistenceService()
        {
            IStatePersistenceService svc = Services.Get<IStatePersistenceService>();
            if (svc == null) throw new InvalidOperationException("No IStatePersistenceService is registered for work item " + ID + ".");
            return svc;
        }

        /// <summary>Terminates the child work items, raises Terminating, then disposes this work item.</summary>
        public void Terminate()
        {
            if (disposed) return;
            foreach (KeyValuePair<string, WorkItem> child in WorkItems) child.Value.Terminate();
            OnTerminating();
            Dispose();
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            foreach (KeyValuePair<string, WorkItem> child in WorkItems) child.Value.Dispose();
            Broker.UnregisterWorkItem(this);
            Broker.Unregister(this);
            List<object> contained = new List<object>(Store.Values);
            Store.Clear();
            foreach (object o in contained)
            {
                IDisposable d = o as IDisposable;
                if (d == null || o is WorkItem) continue;
                try { d.Dispose(); }
                catch (Exception e) { Trace.WriteLine("Error disposing " + o.GetType().Name + ": " + e.Message); }
            }
            if (parent != null)
            {
                parent.RemoveFromStore(this);
                broker = null;
                parent = null;
            }
            GC.SuppressFinalize(this);
        }

        internal bool RemoveFromStore(object obj)
        {
            foreach (KeyValuePair<string, object> pair in Store)
            {
                if (ReferenceEquals(pair.Value, obj))
                {
                    Store.Remove(pair.Key);
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>Named values kept by a work item; serialized by the state persistence service.</summary>
    [Serializable]
    public class State
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public State() { }
        public State(string id) { ID = id; }

        public string ID { get; set; }
        public ICollection<string> Keys { get { return new List<string>(values.Keys); } }

        public object this[string key]
        {
            get { object v; return key != null && values.TryGetValue(key, out v) ? v : null; }
            set { values[key] = value; }
        }

        public void Remove(string key)
        {
            values.Remove(key);
        }

        /// <summary>
        /// AcceptChanges does nothing in this stub, unlike the CAB State, which clears its
        /// HasChanges flag; this State keeps no change tracking, so the call in Save has no effect.
        /// </summary>
        public void AcceptChanges() { }

        internal void ReplaceWith(State other, string id)
        {
            values.Clear();
            if (other != null) foreach (KeyValuePair<string, object> pair in other.values) values[pair.Key] = pair.Value;
            ID = id;
        }
    }

    /// <summary>Marks a property or parameter to be filled from the containing work item's State[key].</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class StateAttribute : Attribute
    {
        public StateAttribute(string key) { Key = key; }
        internal string Key { get; private set; }
    }

    /// <summary>Marks a property or parameter to receive a service (or, when WorkItem-typed, the containing work item).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
        public Type Type { get; set; }
    }

    /// <summary>Base of the classes a module assembly offers to the shell.</summary>
    public abstract class ModuleInit
    {
        public virtual void Load() { }
        public virtual void AddServices() { }
    }
}
