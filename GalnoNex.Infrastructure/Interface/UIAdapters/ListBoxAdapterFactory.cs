/*
 * Lets a WinForms ListBox act as a CAB UI extension site. The factory accepts any ListBox, and its
 * adapter adds site elements as list items and removes them again.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.UIElements;

namespace GalnoNex.Infrastructure.Interface.UIAdapters.ListBoxAdapter
{
    /// <summary>Lets a ListBox be a UI extension site: elements added to the site become list items.</summary>
    public class ListBoxAdapterFactory : IUIElementAdapterFactory
    {
        public bool Supports(object uiElement)
        {
            return uiElement is ListBox;
        }

        public IUIElementAdapter GetAdapter(object uiElement)
        {
            // Each call builds a new adapter around the given list box; the cast relies on
            // Supports having accepted it.
            return new ListBoxUIAdapter((ListBox)uiElement);
        }
    }

    public class ListBoxUIAdapter : IUIElementAdapter
    {
        private readonly ListBox _listBox;

        public ListBoxUIAdapter(ListBox listBox)
        {
            _listBox = listBox;
        }

        public object Add(object uiElement)
        {
            _listBox.Items.Add(uiElement);
            // The element itself is returned, and that is what the site's Add hands back to
            // callers.
            return uiElement;
        }

        public void Remove(object uiElement)
        {
            // ListBox.ObjectCollection.Remove does nothing for an element that is not in the list.
            _listBox.Items.Remove(uiElement);
        }
    }
}
