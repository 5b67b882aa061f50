/*
 * Keeps a list of items in an XML file in the state folder under the startup folder and shows them
 * in one dockable list window. Run must be called once the work item is set. It sets the work item
 * ID, loads the saved list, saves the list when the work item terminates, builds the window and a
 * View menu toggle, then fills the window. Derived classes supply adding and selecting. The
 * window's Refresh button and OnItemRemoving rebuild the list through CreateAndPopulateItems.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>
    /// A launcher controller with one list window of items: the items are kept across runs in state\&lt;name&gt;.xml,
    /// and the window's new/select/edit/remove/refresh reach OnItemAdding/OnItemSelected/OnItemRemoving/CreateAndPopulateItems.
    /// </summary>
    public abstract class BasicModuleController<T> : LauncherWorkItemController where T : class, IListBoxItem, new()
    {
        /// <summary>
        /// The same name is the default window title and the state file's base name, so a name of
        /// "Devices" reads and writes Devices.xml.
        /// </summary>
        private readonly string _name;
        private readonly string _workItemId;
        private List<T> _items = new List<T>();

        protected BasicModuleController(string name, string workItemId)
        {
            _name = name;
            _workItemId = workItemId;
            WindowTitle = name;
        }

        public string WindowTitle { get; set; }

        public Image WindowIcon { get; set; }

        /// <summary>
        /// A new Guid is made for each instance unless one is set before Run, which passes it to
        /// AddWindow.
        /// </summary>
        public Guid WindowId { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Run copies this to the window's ModifyVisible, so it must be set before Run; later
        /// changes do not reach the window.
        /// </summary>
        public bool CanModify { get; set; } = true;

        public virtual List<T> Items
        {
            get => _items;
            // A null list is replaced by an empty one, so the loops over Items never meet null.
            protected set => _items = value ?? new List<T>();
        }

        public ListDockableWindow DockableWindow { get; private set; }

        private string StateFile => Path.Combine(Path.Combine(Application.StartupPath, "state"), _name + ".xml");

        public override void Run()
        {
            WorkItem.ID = _workItemId;
            LoadItems();
            // Items are written only when the work item terminates, so changes made since start
            // are kept only if that event is raised.
            WorkItem.Terminating += (s, e) => SaveItems();

            ListDockableWindow window = AddWindow(WindowTitle, WindowIcon, WindowId);
            DockableWindow = window;
            window.ModifyVisible = CanModify;
            window.NewItem += (s, e) => OnItemAdding();
            // A double-click and the Edit button both reach OnItemSelected; the type test drops
            // any entry that is not a T.
            window.DoubleClicked += (s, e) => { if (e.Data is T item) OnItemSelected(item); };
            window.EditItem += (s, e) => { if (e.Data is T item) OnItemSelected(item); };
            window.RemoveItem += (s, e) => { if (e.Data is T item) OnItemRemoving(item); };
            window.RefreshItems += (s, e) => Populate();

            ToolStripMenuItem viewItem = AddViewMenuItem(WindowTitle, CheckState.Checked);
            viewItem.Click += (s, e) =>
            {
                // The View menu item toggles the window, then reads IsOpen again, so the check
                // mark follows the window's real state.
                if (window.IsOpen) window.Close();
                else window.Open();
                viewItem.Checked = window.IsOpen;
            };
            // Closing the window from its own frame clears the check, which keeps the menu in
            // step.
            window.Closed += (s, e) => viewItem.Checked = false;

            // Filling comes last because CreateAndPopulateItems does nothing until DockableWindow
            // is set.
            Populate();
        }

        /// <summary>Rebuilds the window's list from Items.</summary>
        protected virtual void CreateAndPopulateItems()
        {
            // Before Run there is no window, so a call from a derived class does nothing.
            if (DockableWindow == null) return;
            DockableWindow.ClearItems();
            foreach (T item in Items) RegisterListItem(item, DockableWindow);
        }

        /// <summary>Refreshes the list on the window's thread; callers may be on any thread.</summary>
        protected void OnItemsRefreshing()
        {
            // A caller off the UI thread gets BeginInvoke, so the rebuild runs later, not before
            // this method returns.
            OnUIThread(Populate);
        }

        protected virtual void OnItemRemoving(T item)
        {
            // List.Remove takes out the first item that Equals this one, then the whole window
            // list is redrawn from Items.
            Items.Remove(item);
            CreateAndPopulateItems();
        }

        protected abstract void OnItemAdding();

        protected abstract void OnItemSelected(T item);

        private void Populate()
        {
            // A failure is only traced, which can leave the window list partly filled.
            try
            {
                CreateAndPopulateItems();
            }
            catch (Exception e)
            {
                Trace.WriteLine("Unable to refresh " + _name + ": " + e);
            }
        }

        private void LoadItems()
        {
            try
            {
                // With no file, Items keeps the list it already has.
                if (!File.Exists(StateFile)) return;
                List<T> loaded;
                using (FileStream fs = new FileStream(StateFile, FileMode.Open, FileAccess.Read))
                    loaded = (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(fs);
                Items = loaded;
                // A derived Items may keep its own list: fill it when it is still empty.
                if (!ReferenceEquals(Items, loaded) && Items.Count == 0) Items.AddRange(loaded);
            }
            catch (Exception e)
            {
                // An unreadable or malformed file is traced, and Items stays as it was before
                // loading.
                Trace.WriteLine("Error deserializing " + _name + ". " + e);
            }
        }

        private void SaveItems()
        {
            try
            {
                // Serializing into memory first means a serializer error throws before the file is
                // touched, so the old file stays whole.
                MemoryStream buffer = new MemoryStream();
                new XmlSerializer(typeof(List<T>)).Serialize(buffer, Items);
                // The state folder is created on the first save.
                Directory.CreateDirectory(Path.GetDirectoryName(StateFile));
                File.WriteAllBytes(StateFile, buffer.ToArray());
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error serializing " + _name + ". " + e);
            }
        }
    }
}
