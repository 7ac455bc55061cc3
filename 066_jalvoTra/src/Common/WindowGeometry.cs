using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace elbeLix
{
    /// <summary>
    /// A window's place, size and state kept as one text ("left;top;width;height;state"), so it
    /// can be stored in a setting and given back to the window at the next start.
    /// </summary>
    public static class WindowGeometry
    {
        /// <summary>The window's geometry as text; for a maximized or minimized window its normal bounds and the state.</summary>
        public static string GeometryToString(Form form)
        {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            var state = form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : form.WindowState;
            return string.Join(";", new[] { bounds.Left, bounds.Top, bounds.Width, bounds.Height, (int)state }.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Gives the window the geometry stored as text; nothing changes when the text is empty or
        /// not such a geometry, or when the place lies on no screen of this machine.
        /// </summary>
        public static void GeometryFromString(string geometry, Form form)
        {
            if (string.IsNullOrWhiteSpace(geometry)) return;
            var parts = geometry.Split(';');
            if (parts.Length != 5) return;
            var values = new int[5];
            for (int i = 0; i < 5; i++)
                if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i])) return;

            var bounds = new Rectangle(values[0], values[1], values[2], values[3]);
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            if (!Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(bounds))) return;

            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = bounds;
            if ((FormWindowState)values[4] == FormWindowState.Maximized)
                form.WindowState = FormWindowState.Maximized;
        }
    }
}
