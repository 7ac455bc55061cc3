/*
 * Turns a row's ObjectState into the pack URI of its state icon, or null for any state without
 * one, Unchanged included.
 */
using WpfControls.Layout;

namespace UserSettingsWPF.Presentations
{
    /// <summary>
    /// Pack URIs of the row state icons in the WpfControls assembly.
    /// </summary>
    internal static class ObjectStateImages
    {
        /// <summary>
        /// The application pack authority with /WpfControls;component/ points into resources built
        /// into the referenced WpfControls assembly, so the png files must be compiled there as
        /// resources.
        /// </summary>
        private const string ImageRootPath = @"pack://application:,,,/WpfControls;component/Images/";

        public static string For(ObjectState state)
        {
            switch (state)
            {
                case ObjectState.Modified:
                    return ImageRootPath + "Modified.png";
                case ObjectState.Added:
                    return ImageRootPath + "Added.png";
                case ObjectState.Deleted:
                    return ImageRootPath + "Deleted.png";
                default:
                    return null;
            }
        }
    }
}
