/*
 * Filters a Telerik combo box of KeyValuePair<int?, string> items by case-insensitive substring
 * match on the value text. FindMatchingIndexes snapshots the items, replaces ItemsSource with a
 * reordered or reduced sequence, then defers to the base behavior. FindFullMatchIndex then picks
 * the earliest-positioned match for the stored filter text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;

namespace WpfControls.Filters
{
    public class KeyValuePairIntStringFilter : ComboBoxFilteringBehavior
    {
        /// <summary>
        /// Last text seen by FindMatchingIndexes, which FindFullMatchIndex reads.
        /// </summary>
        private string filter = "";
        /// <summary>
        /// Snapshot of the unfiltered items, taken on first use so later filters start from the
        /// full list rather than the already filtered ItemsSource.
        /// </summary>
        private List<KeyValuePair<int?, string>> keyValuePairs = null;

        public KeyValuePairIntStringFilter()
        {
            HideIfNoMatch = true;
        }

        public bool HideIfNoMatch { get; set; }

        public override List<int> FindMatchingIndexes(string text)
        {
            if (keyValuePairs == null)
            {
                keyValuePairs = new List<KeyValuePair<int?, string>>();
                foreach (object item in ComboBox.ItemsSource)
                {
                    keyValuePairs.Add((KeyValuePair<int?, string>)item);
                }
            }

            filter = text;
            // Escaping makes the typed text literal: "a.b" matches only "a.b", not "axb".
            var regex = new Regex(Regex.Escape(text), RegexOptions.IgnoreCase);
            
            if (HideIfNoMatch)
            {
                ComboBox.ItemsSource = (from kvp in keyValuePairs
                        where regex.Match(kvp.Value).Success
                        orderby regex.Match(kvp.Value).Index, kvp.Value
                        select kvp);
            }
            else
            {
                // Matches come first, then by match position, then alphabetically. With filter
                // "an", "Ann" (index 0) precedes "Dan" (index 1).
                ComboBox.ItemsSource = (from kvp in keyValuePairs
                        orderby regex.Match(kvp.Value).Success descending, regex.Match(kvp.Value).Index, kvp.Value
                        select kvp);
            }


            return base.FindMatchingIndexes(text);
        }

        public override int FindFullMatchIndex(ReadOnlyCollection<int> matchIndexes)
        {
            string text = string.IsNullOrWhiteSpace(filter) ? "" : filter;
            var regex = new Regex(Regex.Escape(text), RegexOptions.IgnoreCase);

            KeyValuePair<int?, string> firstMatching = (from c in ComboBox.Items.OfType<KeyValuePair<int?, string>>()
                where regex.Match(c.Value).Success
                orderby regex.Match(c.Value).Index, c.Value
                select c).FirstOrDefault();

            int fullMatchIndex = base.ComboBox.Items.IndexOf(firstMatching);
            // Kept only if the base behavior also listed it; otherwise -1 reports no full match.
            if (matchIndexes.Contains(fullMatchIndex))
                return fullMatchIndex;
            return -1;
        }
    }
}
