/*
 * Hosts any control in a drop-down and lets the user resize it by dragging a strip along its right
 * and/or bottom edge. Show wraps the content in a ToolStripControlHost, reserves the grip strip as
 * padding, and sizes the popup and its content together through ApplySize. The mouse handlers
 * share m_dragging, m_dragStart and m_dragStartSize. OnMouseDown starts a drag only over the
 * strip, OnMouseMove either resizes from the start values or sets the cursor, and OnMouseUp ends
 * the drag. OnClosed clears the drag state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace elbeLix
{
    /// <summary>
    /// Drop-down window that hosts a combo's search control. When the user closes it (a click
    /// outside, Escape), the PopupControlHost is told, so the combo knows it is closed; a close
    /// asked for by code (Hide) is not reported back.
    /// </summary>
    public class RibbonCompanyPopupControl : ToolStripDropDown
    {
        /// <summary>
        /// Width of the frame at the right and bottom edges that resizes the popup with the mouse.
        /// </summary>
        private const int GripSize = 5;

        private ToolStripControlHost m_host;
        private PopupResizeMode m_resizeMode = PopupResizeMode.None;
        private Point m_dragStart;
        private Size m_dragStartSize;
        private PopupResizeMode m_dragging = PopupResizeMode.None;

        public RibbonCompanyPopupControl()
        {
            AutoSize = false;
            DoubleBuffered = true;
            Margin = Padding.Empty;
            Padding = Padding.Empty;
        }

        public IPopupControlHost PopupControlHost { get; set; }

        public PopupResizeMode ResizeMode
        {
            get { return m_resizeMode; }
        }

        /// <summary>
        /// Shows content at the screen point (x, y). The popup takes the content's size, but is
        /// never smaller than width by height.
        /// </summary>
        public void Show(Control content, int x, int y, int width, int height, PopupResizeMode resizeMode)
        {
            if (content == null)
                throw new ArgumentNullException("content");

            m_resizeMode = resizeMode;
            // The host is rebuilt only when different content is shown. Showing the same control
            // again keeps its existing host item.
            if (m_host == null || m_host.Control != content)
            {
                Items.Clear();
                m_host = new ToolStripControlHost(content);
                m_host.AutoSize = false;
                m_host.Margin = Padding.Empty;
                m_host.Padding = Padding.Empty;
                Items.Add(m_host);
            }

            int popupWidth = Math.Max(content.Width, width);
            int popupHeight = Math.Max(content.Height, height);
            int grip = resizeMode == PopupResizeMode.None ? 0 : GripSize;
            // The grip strip is padding on the right and bottom only, so the content never sits
            // under it. For example, content 200x150 with width 250, height 100 and both
            // directions resizable gives a 255x155 popup with a 250x150 content area.
            Padding = new Padding(0, 0,
                (resizeMode & PopupResizeMode.Horizontal) != 0 ? grip : 0,
                (resizeMode & PopupResizeMode.Vertical) != 0 ? grip : 0);
            ApplySize(new Size(popupWidth + Padding.Horizontal, popupHeight + Padding.Vertical));
            Show(new Point(x, y));
        }

        private void ApplySize(Size size)
        {
            Size = size;
            if (m_host != null)
            {
                // The popup, the host item and the hosted control are all set, so the control
                // fills exactly the area left of and above the grip strip.
                Size inner = new Size(size.Width - Padding.Horizontal, size.Height - Padding.Vertical);
                m_host.Size = inner;
                m_host.Control.Size = inner;
            }
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            // If a close during a drag left this state set, the next mouse move after reopening
            // would resize the popup.
            m_dragging = PopupResizeMode.None;
            if (e.CloseReason != ToolStripDropDownCloseReason.CloseCalled && PopupControlHost != null)
                PopupControlHost.HideDropDown();
        }

        private PopupResizeMode HitGrip(Point p)
        {
            PopupResizeMode hit = PopupResizeMode.None;
            // Only edges allowed by the current resize mode count. A point within GripSize pixels
            // of both edges hits both directions.
            if ((m_resizeMode & PopupResizeMode.Horizontal) != 0 && p.X >= Width - GripSize)
                hit |= PopupResizeMode.Horizontal;
            if ((m_resizeMode & PopupResizeMode.Vertical) != 0 && p.Y >= Height - GripSize)
                hit |= PopupResizeMode.Vertical;
            return hit;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_dragging = e.Button == MouseButtons.Left ? HitGrip(e.Location) : PopupResizeMode.None;
            if (m_dragging != PopupResizeMode.None)
            {
                // The start point is in screen coordinates and Capture is taken, so moves keep
                // arriving and the offsets stay right when the pointer leaves the popup.
                m_dragStart = Control.MousePosition;
                m_dragStartSize = Size;
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_dragging != PopupResizeMode.None)
            {
                Point now = Control.MousePosition;
                int w = m_dragStartSize.Width;
                int h = m_dragStartSize.Height;
                if ((m_dragging & PopupResizeMode.Horizontal) != 0)
                    w = Math.Max(MinimumContentSize.Width + Padding.Horizontal, w + now.X - m_dragStart.X);
                if ((m_dragging & PopupResizeMode.Vertical) != 0)
                    h = Math.Max(MinimumContentSize.Height + Padding.Vertical, h + now.Y - m_dragStart.Y);
                ApplySize(new Size(w, h));
                return;
            }

            PopupResizeMode hit = HitGrip(e.Location);
            // Outside a drag, only the cursor changes, showing which edge or the corner is under
            // the pointer.
            if (hit == PopupResizeMode.BottomRight)
                Cursor = Cursors.SizeNWSE;
            else if (hit == PopupResizeMode.Horizontal)
                Cursor = Cursors.SizeWE;
            else if (hit == PopupResizeMode.Vertical)
                Cursor = Cursors.SizeNS;
            else
                Cursor = Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (m_dragging != PopupResizeMode.None)
            {
                m_dragging = PopupResizeMode.None;
                Capture = false;
            }
        }

        private Size MinimumContentSize
        {
            get
            {
                // Without a host, the floor is just the padding of the grip strip.
                if (m_host == null)
                    return Size.Empty;
                return m_host.Control.MinimumSize;
            }
        }

        /// <summary>
        /// Releases the hosted control without disposing it, so its owner can dispose it, then
        /// disposes the popup.
        /// </summary>
        public void DisposeMe()
        {
            // With the host cleared first, a later close reports nothing to the combo.
            PopupControlHost = null;
            if (m_host != null)
            {
                Items.Clear();
                m_host = null;
            }
            Dispose();
        }
    }
}
