/*
 * Shows a magnifier icon inside the right edge of a text box and recolours it when the mouse
 * enters or leaves it. The nested panel keeps a reference to the text box that owns it. It reads
 * that box's BackColor and icon colours each time it paints, so a colour change shows at the next
 * repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalmeNixApplication
{
    /// <summary>
    /// Text box with a magnifier icon at its right edge, drawn in IconColorBase and in
    /// IconColorHighlight while the mouse is over it. Clicking the icon puts the caret in the box.
    /// </summary>
    public class SearchTextBox : TextBox
    {
        private readonly IconPanel icon;

        public SearchTextBox()
        {
            icon = new IconPanel(this);
            icon.Dock = DockStyle.Right;
            icon.Width = 18;
            icon.Cursor = Cursors.Hand;
            // A click on the icon only moves the keyboard focus into the text box; it raises no
            // search of its own.
            icon.Click += (s, e) => this.Focus();
            this.Controls.Add(icon);
        }

        public Color IconColorBase { get; set; } = Color.Gray;

        public Color IconColorHighlight { get; set; } = Color.Black;

        private class IconPanel : Control
        {
            private readonly SearchTextBox owner;
            private bool hot;

            public IconPanel(SearchTextBox owner)
            {
                this.owner = owner;
                // With UserPaint and double buffering, the panel draws itself entirely in OnPaint
                // and does not flicker on hover repaints.
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            }

            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);
                hot = true;
                // Invalidate queues a repaint, so the pen colour switches as soon as the hot state
                // changes.
                Invalidate();
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                hot = false;
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(owner.BackColor);
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                // The diameter is the smaller side minus 8, and never less than 4. For a 18×20
                // panel it is 10, and the circle's top is (20-10)/2-1 = 4.
                int d = Math.Max(4, Math.Min(Width, Height) - 8);
                var circle = new Rectangle(2, (Height - d) / 2 - 1, d, d);
                using (var pen = new Pen(hot ? owner.IconColorHighlight : owner.IconColorBase, 2))
                {
                    e.Graphics.DrawEllipse(pen, circle);
                    // The handle runs 4 pixels diagonally outward from the circle's bottom-right
                    // corner, drawn with the same 2-pixel pen.
                    e.Graphics.DrawLine(pen, circle.Right - 1, circle.Bottom - 1, circle.Right + 3, circle.Bottom + 3);
                }
            }
        }
    }
}
