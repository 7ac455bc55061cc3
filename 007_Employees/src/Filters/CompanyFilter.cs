/*
 * Provides a Telerik combo box filtering behavior that narrows and reorders a list of companies as
 * the user types, matching case-insensitively anywhere in NameWithId. FindMatchingIndexes rebuilds
 * ItemsSource from a remembered full source on every search and then defers to the base behavior
 * for the matching indexes. It also stores the typed text in filter, which FindFullMatchIndex
 * later uses to pick the best company among the current items. FindFullMatchIndex therefore
 * depends on FindMatchingIndexes having run for the current text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Employees.Filters
{
    public class CompanyFilter : ComboBoxFilteringBehavior
    {

        public CompanyFilter()
        {
            // Defaults to true, so companies that do not match are removed from the list rather
            // than just moved below the matches.
            HideIfNoMatch = true;
        }
        public bool HideIfNoMatch { get; set; }

        /// <summary>
        /// Copy of the full item list, taken again on every search from the bound source, which is
        /// remembered because ItemsSource is replaced with the filtered result; a newly assigned
        /// source replaces the remembered one.
        /// </summary>
        List<Presentations.Company> companies = null;
        private System.Collections.IEnumerable sourceItems = null;
        /// <summary>
        /// The exact sequence last assigned to ItemsSource. A reference check against it tells
        /// whether something else has replaced the source since.
        /// </summary>
        private System.Collections.IEnumerable filteredItems = null;
        /// <summary>
        /// Last searched text, kept for FindFullMatchIndex.
        /// </summary>
        private string filter = "";
        public override List<int> FindMatchingIndexes(string text)
        {
            // On the first search, or when ItemsSource is no longer this behavior's own filtered
            // sequence, the current ItemsSource becomes the full list.
            if (sourceItems == null || !ReferenceEquals(ComboBox.ItemsSource, filteredItems))
            {
                sourceItems = ComboBox.ItemsSource;
            }
            companies = new List<Presentations.Company>();
            foreach (var i in sourceItems)
            {
                companies.Add(i as Presentations.Company);
            }

            filter = text;
            // The typed text is escaped before use as a pattern, so characters such as "(" or
            // "[" match literally.
            var regex = new Regex(Regex.Escape(text), RegexOptions.IgnoreCase);
            if (HideIfNoMatch)
            {
                // Only matches are kept, ordered by where the match starts and then by name. For
                // example, typing "ab" puts "Abc (1)" (index 0) before "Zab (3)" (index 1).
                ComboBox.ItemsSource = filteredItems = companies
                           .Where(c => regex.Match(c.NameWithId).Success)
                           .OrderBy(c => regex.Match(c.NameWithId).Index)
                           .ThenBy(c => c.NameWithId);
            }
            else
            {
                // Every company is kept. Matches sort first because true orders before false when
                // descending, then come the rest. A failed match reports Index 0, so non-matches
                // end up ordered by name alone.
                ComboBox.ItemsSource = filteredItems = companies.OrderByDescending(c => regex.Match(c.NameWithId).Success).ThenBy(c => regex.Match(c.NameWithId).Index).ThenBy(c => c.NameWithId);
            }
            var matches = base.FindMatchingIndexes(text);
            return matches;
        }
        /// <summary>
        /// Picks, among current items whose NameWithId matches the stored filter, the one whose
        /// match in Name starts earliest, breaking ties by Name. Its index is returned only if it
        /// is among matchIndexes; otherwise the result is -1.
        /// </summary>
        public override int FindFullMatchIndex(ReadOnlyCollection<int> matchIndexes)
        {
            // Null or whitespace text becomes an empty pattern, which matches every company at
            // index 0. In that case the first company by Name is chosen.
            var filterCompany = string.IsNullOrWhiteSpace(filter) ? "" : filter;
            var regex = new Regex(Regex.Escape(filterCompany), RegexOptions.IgnoreCase);
            var fullmatch = ComboBox.Items.OfType<Presentations.Company>()
                                   .Where(c => regex.Match(c.NameWithId).Success)
                                   .OrderBy(c => regex.Match(c.Name).Index)
                                   .ThenBy(c => c.Name).FirstOrDefault();
            if (fullmatch != null)
            {
                var ma = ComboBox.Items.IndexOf(fullmatch);
                if (matchIndexes.Contains(ma))
                {
                    return ma;
                }
            }
            return -1;
        }
    }
}
