using System.Windows.Forms;

namespace elbeLix
{
    /// <summary>
    /// The designer's drawing board: a scrolling panel that paints double buffered and redraws on
    /// resize, so the connection lines drawn in its Paint handler do not flicker. A RadPanel, as the
    /// form's activePanel (the panel the blocks are placed on) is this board.
    /// </summary>
    public class AutoScrollPanel : Telerik.WinControls.UI.RadPanel
    {
        public AutoScrollPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            AutoScroll = true;
        }
    }
}
