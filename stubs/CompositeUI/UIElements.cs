// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI.UIElements): UI element adapters.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.UIElements
{
    public interface IUIElementAdapter
    {
        object Add(object uiElement);
        void Remove(object uiElement);
    }

    /// <summary>Typed adapter base: casts the elements and hands them to the subclass.</summary>
    public abstract class UIElementAdapter<TUIElement> : IUIElementAdapter
    {
        object IUIElementAdapter.Add(object uiElement) { return Add(Cast(uiElement)); }
        void IUIElementAdapter.Remove(object uiElement) { Remove(Cast(uiElement)); }

        private static TUIElement Cast(object uiElement)
        {
            if (!(uiElement is TUIElement)) throw new ArgumentException("This site takes " + typeof(TUIElement).Name + " elements.", "uiElement");
            return (TUIElement)uiElement;
        }

        protected abstract TUIElement Add(TUIElement uiElement);
        protected abstract void Remove(TUIElement uiElement);
    }

    public interface IUIElementAdapterFactory
    {
        IUIElementAdapter GetAdapter(object uiElement);
        bool Supports(object uiElement);
    }

    public interface IUIElementAdapterFactoryCatalog
    {
        IUIElementAdapterFactory GetFactory(object uiElement);
        void RegisterFactory(IUIElementAdapterFactory factory);
    }

    /// <summary>The factories known to the shell; the ones registered last are asked first.</summary>
    internal class UIElementAdapterFactoryCatalog : IUIElementAdapterFactoryCatalog
    {
        private readonly List<IUIElementAdapterFactory> factories = new List<IUIElementAdapterFactory>();

        public IUIElementAdapterFactory GetFactory(object uiElement)
        {
            foreach (IUIElementAdapterFactory f in factories) if (f.Supports(uiElement)) return f;
            // No supporting factory gives null here, unlike the block's catalog, which throws an
            // ArgumentException; RegisterSite in this stub still throws an ArgumentException for
            // that case.
            return null;
        }

        public void RegisterFactory(IUIElementAdapterFactory factory)
        {
            if (factory == null) throw new ArgumentNullException("factory");
            factories.Insert(0, factory);
        }
    }

    /// <summary>Built-in factory: a ToolStrip (menu/status strip) site takes items into Items, a drop-down item into DropDownItems.</summary>
    internal class ToolStripAdapterFactory : IUIElementAdapterFactory
    {
        public bool Supports(object uiElement) { return uiElement is ToolStrip || uiElement is ToolStripDropDownItem; }

        public IUIElementAdapter GetAdapter(object uiElement)
        {
            ToolStrip strip = uiElement as ToolStrip;
            if (strip != null) return new ToolStripItemAdapter(strip.Items);
            ToolStripDropDownItem item = uiElement as ToolStripDropDownItem;
            if (item != null) return new ToolStripItemAdapter(item.DropDownItems);
            throw new ArgumentException("Not a ToolStrip or ToolStripDropDownItem.", "uiElement");
        }

        private class ToolStripItemAdapter : UIElementAdapter<ToolStripItem>
        {
            private readonly ToolStripItemCollection items;
            public ToolStripItemAdapter(ToolStripItemCollection items) { this.items = items; }
            protected override ToolStripItem Add(ToolStripItem uiElement) { items.Add(uiElement); return uiElement; }
            protected override void Remove(ToolStripItem uiElement) { items.Remove(uiElement); }
        }
    }
}
