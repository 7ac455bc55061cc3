using System.IO;

namespace WpfControls.Layout
{
    /// <summary>
    /// Interface for views that support layout save/load.
    /// </summary>
    public interface ISupportLayout
    {
        /// <summary>
        /// Layout is exchanged as a stream, so storage format is implementer's choice.
        /// </summary>
        Stream GetLayout();
        void SetLayout(Stream layoutStream);
    }
}
