/*
 * Builds a dockable window with a tool strip of New, Edit, Remove and Refresh buttons over an
 * owner-drawn list box, and turns clicks into events. New and Refresh carry no data. Edit, Remove
 * and a double-click carry the selected IListBoxItem and are raised only when an item is selected.
 * Each row is drawn as a 16×16 icon, when the item has one, followed by the item's name, unless a
 * RequestDraw handler takes over the drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Utility;
using TD.SandDock;

namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>A dockable window holding a tool bar (new, edit, remove, refresh) over an owner-drawn list of items.</summary>
    public class ListDockableWindow : DockableWindow
    {
        private readonly ToolStrip _tools = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        /// <summary>
        /// A row height of 20 fits a 16-pixel icon with a 2-pixel margin. IntegralHeight false lets
        /// the list fill the dock area without snapping to whole rows.
        /// </summary>
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 20, IntegralHeight = false };
        /// <summary>
        /// The Edit button is kept in a field so ModifyVisible can show or hide it later.
        /// </summary>
        private readonly ToolStripButton _edit;

        public event EventHandler<DataEventArgs<DrawItemEventArgs>> RequestDraw;
        public event EventHandler<DataEventArgs<IListBoxItem>> DoubleClicked;
        public event EventHandler<DataEventArgs<EventArgs>> RefreshItems;
        public event EventHandler<DataEventArgs<EventArgs>> NewItem;
        public event EventHandler<DataEventArgs<IListBoxItem>> EditItem;
        public event EventHandler<DataEventArgs<IListBoxItem>> RemoveItem;

        public ListDockableWindow()
        {
            AddButton("New", null, () => NewItem?.Invoke(this, new DataEventArgs<EventArgs>(EventArgs.Empty)));
            // Edit and Remove go through Raise, so they carry the selection; New and Refresh carry
            // only EventArgs.Empty.
            _edit = AddButton("Edit", null, () => Raise(EditItem));
            AddButton("Remove", null, () => Raise(RemoveItem));
            AddButton("Refresh", null, () => RefreshItems?.Invoke(this, new DataEventArgs<EventArgs>(EventArgs.Empty)));
            _list.DrawItem += List_DrawItem;
            _list.DoubleClick += (s, e) => Raise(DoubleClicked);
            Controls.Add(_list);
            // The tool strip is added after the fill-docked list, so it claims the top edge first
            // and the list fills the rest.
            Controls.Add(_tools);
        }

        public IListBoxItem SelectedItem => _list.SelectedItem as IListBoxItem;

        /// <summary>Shows or hides the edit button.</summary>
        public bool ModifyVisible
        {
            // Available reports the button's own setting, even while the window itself is not
            // shown.
            get => _edit.Available;
            set => _edit.Available = value;
        }

        public ToolStripButton AddMenuItem(Image image, string text)
        {
            ToolStripButton button = new ToolStripButton(text, image);
            _tools.Items.Add(button);
            return button;
        }

        public ToolStripButton AddButton(string text, Image image, Action onClick)
        {
            ToolStripButton button = AddMenuItem(image, text);
            // The button's Click is reduced to a plain Action, so callers need no event signature.
            button.Click += (s, e) => onClick();
            return button;
        }

        public void AddItem(IListBoxItem item)
        {
            _list.Items.Add(item);
        }

        public void ClearItems()
        {
            _list.Items.Clear();
        }

        public List<IListBoxItem> GetItems()
        {
            // OfType skips any entry that is not an IListBoxItem.
            return _list.Items.OfType<IListBoxItem>().ToList();
        }

        private void Raise(EventHandler<DataEventArgs<IListBoxItem>> handler)
        {
            IListBoxItem item = SelectedItem;
            // With nothing selected no event is raised, so handlers never get a null item.
            if (item != null) handler?.Invoke(this, new DataEventArgs<IListBoxItem>(item));
        }

        private void List_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Any RequestDraw subscriber replaces the default drawing completely, including the
            // background and the focus rectangle.
            if (RequestDraw != null)
            {
                RequestDraw(this, new DataEventArgs<DrawItemEventArgs>(e));
                return;
            }
            e.DrawBackground();
            // The index is checked because DrawItem can arrive with Index -1, for example on an
            // empty list.
            if (e.Index >= 0 && e.Index < _list.Items.Count && _list.Items[e.Index] is IListBoxItem item)
            {
                // For example, a row at X 0 puts the icon at 2 and the text at 22; without an icon
                // the text starts at 2.
                int x = e.Bounds.X + 2;
                if (item.Icon != null)
                {
                    e.Graphics.DrawImage(item.Icon, x, e.Bounds.Y + 2, 16, 16);
                    x += 20;
                }
                using (Brush brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(item.Name, e.Font, brush, x, e.Bounds.Y + 3);
            }
            e.DrawFocusRectangle();
        }
    }
}
