// Stand-in for DevExpress.XtraEditors.ListBoxDrawItemEventArgs (DevExpress WinForms): lets a handler change how a list item is drawn.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(Graphics graphics, AppearanceObject appearance, Rectangle bounds, object item, int index)
        {
            Graphics = graphics;
            Appearance = appearance;
            Bounds = bounds;
            Item = item;
            Index = index;
        }

        public Graphics Graphics { get; }
        /// <summary>The look the item is drawn with; handlers may change it.</summary>
        public AppearanceObject Appearance { get; }
        public Rectangle Bounds { get; }
        /// <summary>The item's value (for a checked list, the CheckedListBoxItem's Value).</summary>
        public object Item { get; }
        public int Index { get; }
    }
}
