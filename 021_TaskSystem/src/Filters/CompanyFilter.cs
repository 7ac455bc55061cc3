/*
 * Narrows and reorders the combo box list as the user types, matching the typed text literally and
 * case-insensitively against each company's NameWithId. FindMatchingIndexes copies the full
 * company list once, replaces ItemsSource with a sorted query (also filtered when HideIfNoMatch is
 * true), and then lets the base behavior compute indexes against that new list. It also stores the
 * typed text in filter, which FindFullMatchIndex reads later, so FindMatchingIndexes has to run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Mobiles.Contracts.DTOs;
using Telerik.Windows.Controls;

namespace TaskSystem.Filters
{
    /// <summary>
    /// Filters the combobox items with a case-insensitive match containing the typed text.
    /// </summary>
    public class CompanyFilter : ComboBoxFilteringBehavior
    {
        private string filter = "";
        private List<CompanyDTO> companies = null;

        /// <summary>
        /// constructor
        /// </summary>
        public CompanyFilter()
        {
            HideIfNoMatch = true;
        }

        /// <summary>
        /// If true, no suggestion will be shown if there is no match with the provided pattern
        /// </summary>
        public bool HideIfNoMatch { get; set; }

        /// <summary>
        /// Find all indexes matching the provided text
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public override List<int> FindMatchingIndexes(string text)
        {
            // The full list is copied only on the first call, because every later call overwrites
            // ItemsSource with a filtered query. The copy therefore holds only the items present
            // at that first call.
            if (companies == null)
            {
                companies = new List<CompanyDTO>();
                foreach (var item in ComboBox.ItemsSource)
                {
                    companies.Add(item as CompanyDTO);
                }
            }
            
            this.filter = text;

            // Escape makes characters such as "." or "(" match literally. Empty text matches every
            // name at index 0, so the order then falls back to sorting by NameWithId.
            Regex regex = new Regex(Regex.Escape(text), RegexOptions.IgnoreCase);
            if (this.HideIfNoMatch)
            {
                // Example: typing "ab" keeps "Cab 12" (match at 1) and "Abc 3" (match at 0) and
                // lists "Abc 3" first. ItemsSource receives a deferred LINQ query, so it is
                // evaluated again whenever it is enumerated.
                ComboBox.ItemsSource = companies.Where(c => regex.Match(c.NameWithId).Success)
                                   .OrderBy(c => regex.Match(c.NameWithId).Index)
                                   .ThenBy(c => c.NameWithId);
            }
            else
            {
                // Descending on Success puts every matching company before the non-matching ones;
                // within each group, items are ordered by match position and then by NameWithId.
                ComboBox.ItemsSource = companies.OrderByDescending(c => regex.Match(c.NameWithId).Success)
                                    .ThenBy(c => regex.Match(c.NameWithId).Index)
                                    .ThenBy(c => c.NameWithId);
            }

            // This runs after ItemsSource has been replaced, so the returned indexes refer to the
            // reordered list.
            List<int> indexes = base.FindMatchingIndexes(text);
            
            return indexes;
        }

        /// <summary>
        /// Get matching item at index
        /// </summary>
        /// <param name="matchIndexes"></param>
        /// <returns></returns>
        public override int FindFullMatchIndex(ReadOnlyCollection<int> matchIndexes)
        {
            // A null or whitespace-only filter becomes "", which matches every item.
            string s = string.IsNullOrWhiteSpace(this.filter) ? "" : this.filter;
            Debug.WriteLine("FindFullMatchIndex: " + s);
            Regex regex = new Regex(Regex.Escape(s), RegexOptions.IgnoreCase);
            // Among the items whose NameWithId matches, this picks the one whose Name match starts
            // earliest, breaking ties by Name.
            var item = ComboBox.Items.OfType<CompanyDTO>()
                .Where(c => regex.Match(c.NameWithId).Success)
                .OrderBy(c => regex.Match(c.Name).Index)
                .ThenBy(c => c.Name)
                .FirstOrDefault();
            if (item != null)
            {
                int index = ComboBox.Items.IndexOf(item);
                // The chosen item's index is returned only if the base behavior also reported it
                // as a match; otherwise the result is -1.
                if (matchIndexes.Contains(index))
                {
                    return index;
                }
            }

            return -1;
        }
    }
}
