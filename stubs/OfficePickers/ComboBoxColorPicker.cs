// Stand-in for OfficePickers' ComboBoxColorPicker: a combo box whose owner-drawn list holds colour swatches,
// with the Color property the program reads and writes (alarm colours in 001 CustomTabPage).
using System.Drawing;
using System.Windows.Forms;

namespace OfficePickers.ColorPicker
{
    public class ComboBoxColorPicker : ComboBox
    {
        private static readonly Color[] Palette =
        {
            Color.Black, Color.White, Color.Red, Color.Orange, Color.Yellow, Color.Lime, Color.Green,
            Color.Cyan, Color.Blue, Color.Navy, Color.Purple, Color.Magenta, Color.Brown, Color.Gray
        };

        private Color _color = Color.Black;

        public ComboBoxColorPicker()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (var c in Palette) Items.Add(c);
            Color = _color;
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                int i = IndexOfColor(value);
                if (i < 0) i = Items.Add(value);
                SelectedIndex = i;
            }
        }

        // The list sizes itself; a designer's tiny drop-down sizes (the real control used its own pop-up) are ignored.
        public new int DropDownHeight { get { return base.DropDownHeight; } set { } }

        public new int DropDownWidth { get { return base.DropDownWidth; } set { } }

        private int IndexOfColor(Color c)
        {
            for (int i = 0; i < Items.Count; i++)
                if (Items[i] is Color x && x.ToArgb() == c.ToArgb()) return i;
            return -1;
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            // Drop any non-colour entries (the designer serializes placeholder items).
            for (int i = Items.Count - 1; i >= 0; i--)
                if (!(Items[i] is Color)) Items.RemoveAt(i);
            base.OnHandleCreated(e);
            Color = _color;
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            if (SelectedItem is Color c) _color = c;
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            Color c = e.Index >= 0 && e.Index < Items.Count && Items[e.Index] is Color x ? x : _color;
            var r = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Width - 5, e.Bounds.Height - 5);
            using (var b = new SolidBrush(c)) e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawRectangle(Pens.Black, r);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
