using System.Collections;

namespace WpfControls.Editors
{
    /// <summary>
    /// Interface for providing autocomplete suggestions.
    /// </summary>
    public interface ISuggestionProvider
    {
        /// <summary>
        /// Returns entries matching the typed filter. The element type is left to implementers.
        /// </summary>
        IEnumerable GetSuggestions(string filter);
    }
}
