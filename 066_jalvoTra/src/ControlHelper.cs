/*
 * Extension methods that pause and resume a control's painting by sending the Win32 WM_SETREDRAW
 * message to its handle. Drawing stays off until ResumeDrawing is called, so the two calls must be
 * paired.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace jalvoTra
{
    public static class ControlHelper
    {
        private const int WM_SETREDRAW = 11;

        [DllImport("user32.dll", EntryPoint = "SendMessageA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public static void SuspendDrawing(this Control target)
        {
            SendMessage(target.Handle, WM_SETREDRAW, 0, 0);
        }

        public static void ResumeDrawing(this Control target)
        {
            SendMessage(target.Handle, WM_SETREDRAW, 1, 0);
            // Turning redraw back on does not repaint by itself, so Refresh shows the changes made
            // while drawing was off.
            target.Refresh();
        }
    }
}
