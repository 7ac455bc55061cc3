/*
 * A Telerik combo box filtering behavior for lists of KeyValuePair<int?, string>.
 * FindMatchingIndexes remembers the bound source, narrows ItemsSource to the pairs whose Value
 * starts with the typed text ignoring case, sorts them by Value, and hands the narrowed list to
 * the base class. FindFullMatchIndex then chooses the pair whose Value equals the stored text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System;
using Telerik.Windows.Controls;

namespace SIPExtensionSystem.Filters
{
    public class KeyValuePairIntStringFilter : ComboBoxFilteringBehavior
    {
        private String Text = "";

        private List<KeyValuePair<int?, string>> keyValuePairs = null;

        private System.Collections.IEnumerable sourceItems = null;

        private System.Collections.IEnumerable filteredItems = null;

        public KeyValuePairIntStringFilter()
        {
        }
        public override List<int> FindMatchingIndexes(String text)
        {
            // The bound source is remembered, because ItemsSource is replaced below. Its items are
            // copied again on every call, and a newly assigned source replaces the remembered one.
            if (sourceItems == null || !ReferenceEquals(this.ComboBox.ItemsSource, filteredItems))
            {
                sourceItems = this.ComboBox.ItemsSource;
            }
            keyValuePairs = new List<KeyValuePair<int?, string>>();
            foreach (var x in sourceItems)
            {
                // The cast requires every source item to be a KeyValuePair<int?, string>.
                keyValuePairs.Add((KeyValuePair<int?, string>)x);
            }
            Text = text;

            // This is a prefix match: typing "ma" keeps "Maier" but not "Hofmann".
            this.ComboBox.ItemsSource = filteredItems =
                keyValuePairs
                .Where(c => (c.Value as string).StartsWith(text, StringComparison.OrdinalIgnoreCase))
                .OrderBy(c => c.Value as string);
            List<int> x_list = base.FindMatchingIndexes(text);
            return x_list;
        }

        public override Int32 FindFullMatchIndex(ReadOnlyCollection<Int32> matchIndexes)
        {
            string text = String.IsNullOrWhiteSpace(Text) ? "" : Text.ToLower();
           // If no Value equals the text, FirstOrDefault yields the default pair with null key and
           // value. IndexOf finds that pair only if it is present and returns -1 otherwise.
           var item =
                (this.ComboBox.Items.OfType<KeyValuePair<int?, string>>())
                .Where(c => c.Value.ToLower() == text).FirstOrDefault();

            int fullMatchIndex = this.ComboBox.Items.IndexOf(item);
            // An index is returned only when the base class also listed it as matching.
            if (matchIndexes.Contains(fullMatchIndex))
            {
                return fullMatchIndex;
            }
            return -1;
        }
    }
}
