using System.Drawing;

namespace DLLUctlNew.My.Resources
{
    /// <summary>
    /// The part's images, read once from the embedded files under src/Resources.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap _expand;

        /// <summary>
        /// Marks a block whose description can be expanded (16 by 16).
        /// </summary>
        internal static Bitmap expand
        {
            get
            {
                if (_expand == null)
                {
                    using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("DLLUctlNew.Resources.expand.png"))
                    {
                        _expand = new Bitmap(stream);
                    }
                }
                return _expand;
            }
        }
    }
}
