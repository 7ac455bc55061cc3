using System;

namespace elbeLix
{
    /// <summary>
    /// Which way a RibbonCompanyPopupControl can be resized with its grip.
    /// </summary>
    [Flags]
    public enum PopupResizeMode
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        BottomRight = Horizontal | Vertical
    }
}
