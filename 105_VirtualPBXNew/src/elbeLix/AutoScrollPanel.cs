using System.Windows.Forms;

namespace elbeLix
{
    /// <summary>
    /// The designer's drawing board: a scrolling panel that paints double buffered and redraws on
    /// resize, so the connection lines drawn in its Paint handler do not flicker.
    /// </summary>
    public class AutoScrollPanel : Panel
    {
        public AutoScrollPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            AutoScroll = true;
        }
    }
}
