// Stand-in for DevExpress.XtraEditors.CheckedListBoxControl (DevExpress WinForms): an owner-drawn
// System.Windows.Forms.ListBox of CheckedListBoxItems with a check box each and multi-line text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class CheckedListBoxControl : ListBox, ISupportInitialize
    {
        private const int GlyphSize = 14;

        public CheckedListBoxControl()
        {
            DrawMode = DrawMode.OwnerDrawVariable;
            IntegralHeight = false;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>A click anywhere on an item toggles it (otherwise only a click on the box).</summary>
        public bool CheckOnClick { get; set; }
        /// <summary>Items are as high as their (multi-line) text.</summary>
        public bool ItemAutoHeight { get; set; }

        /// <summary>Raised before an item is drawn; the handler may change e.Appearance.</summary>
        public new event ListBoxDrawItemEventHandler DrawItem;

        public int CheckedItemsCount => Items.OfType<CheckedListBoxItem>().Count(i => i.CheckState == CheckState.Checked);

        public void CheckAll() => SetAll(CheckState.Checked);

        public void UnCheckAll() => SetAll(CheckState.Unchecked);

        private void SetAll(CheckState state)
        {
            foreach (var item in Items.OfType<CheckedListBoxItem>())
                item.CheckState = state;
            Invalidate();
        }

        public void BeginInit() => BeginUpdate();

        public void EndInit() => EndUpdate();

        private string TextOf(int index) => index >= 0 && index < Items.Count ? Items[index]?.ToString() ?? string.Empty : string.Empty;

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            int lineHeight = Font.Height;
            if (ItemAutoHeight)
            {
                var size = TextRenderer.MeasureText(TextOf(e.Index), Font);
                e.ItemHeight = Math.Min(255, Math.Max(lineHeight, size.Height) + 4);
            }
            else
                e.ItemHeight = lineHeight + 4;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            var checkedItem = Items[e.Index] as CheckedListBoxItem;
            var appearance = new AppearanceObject { ForeColor = Appearance.ForeColor, BackColor = Appearance.BackColor, FontStyleDelta = Appearance.FontStyleDelta };
            DrawItem?.Invoke(this, new ListBoxDrawItemEventArgs(e.Graphics, appearance, e.Bounds, checkedItem != null ? checkedItem.Value : Items[e.Index], e.Index));

            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            var back = selected ? SystemColors.Highlight : (appearance.BackColor.IsEmpty ? BackColor : appearance.BackColor);
            var fore = !appearance.ForeColor.IsEmpty ? appearance.ForeColor : (selected ? SystemColors.HighlightText : ForeColor);
            using (var brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, e.Bounds);

            var glyph = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, GlyphSize, GlyphSize);
            var state = checkedItem?.CheckState ?? CheckState.Unchecked;
            // In this stub, Indeterminate is drawn as a grayed checked box, not as DevExpress's
            // own indeterminate glyph.
            ControlPaint.DrawCheckBox(e.Graphics, glyph, state == CheckState.Checked ? ButtonState.Checked : state == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal);

            var textBounds = new Rectangle(glyph.Right + 4, e.Bounds.Y + 2, e.Bounds.Width - glyph.Right - 6, e.Bounds.Height - 2);
            using (var font = new Font(Font, Font.Style | appearance.FontStyleDelta))
            {
                var flags = TextFormatFlags.Left | TextFormatFlags.Top;
                if (Appearance.TextOptions.WordWrap == WordWrap.Wrap)
                    flags |= TextFormatFlags.WordBreak;
                TextRenderer.DrawText(e.Graphics, TextOf(e.Index), font, textBounds, fore, flags);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = IndexFromPoint(e.Location);
            if (index < 0 || !(Items[index] is CheckedListBoxItem item))
                return;
            var bounds = GetItemRectangle(index);
            bool onGlyph = e.X <= bounds.X + GlyphSize + 4;
            if (CheckOnClick || onGlyph)
            {
                item.CheckState = item.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
                Invalidate(bounds);
            }
        }
    }
}
