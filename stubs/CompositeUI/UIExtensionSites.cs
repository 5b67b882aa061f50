// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): UI extension sites.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>Named places in the shell where modules add UI elements (kept by the root work item).</summary>
    public class UIExtensionSiteCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<string, UIExtensionSite> sites = new Dictionary<string, UIExtensionSite>();

        internal UIExtensionSiteCollection(WorkItem owner) { this.owner = owner; }

        /// <summary>Registers uiElement under name through the adapter of the first catalog factory that supports it.</summary>
        public void RegisterSite(string name, object uiElement)
        {
            if (uiElement == null) throw new ArgumentNullException("uiElement");
            IUIElementAdapterFactoryCatalog catalog = owner.Services.Get<IUIElementAdapterFactoryCatalog>();
            IUIElementAdapterFactory factory = catalog != null ? catalog.GetFactory(uiElement) : null;
            if (factory == null) throw new ArgumentException("No UI adapter factory supports " + uiElement.GetType().Name + " (site " + name + ").");
            RegisterSite(name, factory.GetAdapter(uiElement));
        }

        public void RegisterSite(string name, IUIElementAdapter adapter)
        {
            if (adapter == null) throw new ArgumentNullException("adapter");
            if (sites.ContainsKey(name)) throw new ArgumentException("The UI extension site " + name + " is already registered.");
            sites.Add(name, new UIExtensionSite(adapter));
        }

        public UIExtensionSite this[string name]
        {
            get
            {
                UIExtensionSite site;
                // This lookup searches only this collection's own sites. In the block, a child
                // work item's collection also finds the sites registered in its parent's
                // collection.
                if (!sites.TryGetValue(name, out site)) throw new KeyNotFoundException("No UI extension site named " + name + ".");
                return site;
            }
        }

        public bool Contains(string name) { return sites.ContainsKey(name); }

    }

    /// <summary>One site: adds elements through its adapter and remembers them.</summary>
    public class UIExtensionSite : IEnumerable<object>
    {
        private readonly IUIElementAdapter adapter;
        private readonly List<object> elements = new List<object>();

        internal UIExtensionSite(IUIElementAdapter adapter) { this.adapter = adapter; }

        public int Count { get { return elements.Count; } }

        public TElement Add<TElement>(TElement uiElement)
        {
            adapter.Add(uiElement);
            elements.Add(uiElement);
            return uiElement;
        }

        public void Remove(object uiElement)
        {
            if (!elements.Remove(uiElement)) return;
            adapter.Remove(uiElement);
        }

        public bool Contains(object uiElement) { return elements.Contains(uiElement); }

        public IEnumerator<object> GetEnumerator() { return new List<object>(elements).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
