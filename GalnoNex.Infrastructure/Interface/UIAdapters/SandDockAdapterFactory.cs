/*
 * Lets a SandDock manager act as a CAB UI extension site. The factory accepts any SandDockManager.
 * Its adapter docks each added window into the manager and opens it at once, and removing a window
 * closes it.
 */
using Microsoft.Practices.CompositeUI.UIElements;
using TD.SandDock;

namespace GalnoNex.Infrastructure.Interface.UIAdapters.SandDockAdapter
{
    /// <summary>Lets a SandDockManager be a UI extension site: windows added to the site are docked and opened.</summary>
    public class SandDockAdapterFactory : IUIElementAdapterFactory
    {
        public bool Supports(object uiElement)
        {
            return uiElement is SandDockManager;
        }

        public IUIElementAdapter GetAdapter(object uiElement)
        {
            return new SandDockUIAdapter((SandDockManager)uiElement);
        }
    }

    public class SandDockUIAdapter : IUIElementAdapter
    {
        private readonly SandDockManager _manager;

        public SandDockUIAdapter(SandDockManager manager)
        {
            _manager = manager;
        }

        public object Add(object uiElement)
        {
            // An element that is not a DockControl makes this cast throw an InvalidCastException.
            DockControl window = (DockControl)uiElement;
            _manager.AddWindow(window);
            // Windows are opened as soon as they are added, so they appear without a separate Open
            // call.
            window.Open();
            return window;
        }

        /// <summary>
        /// Remove only closes the window; it does not call the manager to take the window out.
        /// </summary>
        public void Remove(object uiElement)
        {
            ((DockControl)uiElement).Close();
        }
    }
}
