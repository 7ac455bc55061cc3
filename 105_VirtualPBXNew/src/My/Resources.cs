using System.Collections.Generic;
using System.Drawing;

namespace VirtualPBXNew.My.Resources
{
    /// <summary>
    /// The part's images. The image files are not in the sources, so each is a blank placeholder of
    /// the size the forms show it at.
    /// </summary>
    internal static class Resources
    {
        private static readonly Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>();

        private static Bitmap Blank(string name, int width, int height)
        {
            lock (images)
            {
                if (!images.TryGetValue(name, out var image))
                {
                    image = new Bitmap(width, height);
                    images[name] = image;
                }
                return image;
            }
        }

        internal static Bitmap user => Blank(nameof(user), 16, 16);
        internal static Bitmap number => Blank(nameof(number), 16, 16);
        internal static Bitmap search => Blank(nameof(search), 16, 16);
        internal static Bitmap Phone_14 => Blank(nameof(Phone_14), 14, 14);
        internal static Bitmap functionKeys => Blank(nameof(functionKeys), 16, 16);
        internal static Bitmap sidecar => Blank(nameof(sidecar), 16, 16);
    }
}
