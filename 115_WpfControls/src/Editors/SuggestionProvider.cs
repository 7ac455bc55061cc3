/*
 * Adapts a delegate to ISuggestionProvider: each GetSuggestions call passes the filter text to
 * that delegate and returns its result.
 */
using System;
using System.Collections;

namespace WpfControls.Editors
{
    public class SuggestionProvider : ISuggestionProvider
    {
        private readonly Func<string, IEnumerable> _method;

        public SuggestionProvider(Func<string, IEnumerable> method)
        {
            if (method == null) throw new ArgumentNullException("method");
            _method = method;
        }

        public IEnumerable GetSuggestions(string filter)
        {
            return _method(filter);
        }
    }
}
