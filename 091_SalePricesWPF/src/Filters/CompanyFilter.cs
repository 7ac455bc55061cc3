/*
 * Filters a Telerik combo box of Item entries as the user types, matching the text literally and
 * case-insensitively against each item's "name : id" string. FindMatchingIndexes replaces
 * ItemsSource with a filtered or reordered view of a cached full list, then lets the base class
 * compute matches. FindFullMatchIndex reuses the text stored by that call to pick the item to
 * select.
 */
using SalePricesWPF.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;

namespace SalePricesWPF.Filters
{
    public class CompanyFilter : ComboBoxFilteringBehavior
    {
        List<Item> companies;
        string filter = "";

        public CompanyFilter() : base()
        {
            this.HideIfNoMatch = true;
        }

        public bool HideIfNoMatch { get; set; }

        public override List<int> FindMatchingIndexes(string text)
        {
            // The full list is captured on the first call, before ItemsSource is replaced by
            // filtered views; later changes to the original source are not picked up.
            if (companies == null)
            {
                companies = new List<Item>();
                foreach (var item in ComboBox.ItemsSource)
                {
                    companies.Add(item as Item);
                }
            }

            filter = text;
            Regex regex = new Regex(Regex.Escape(text), RegexOptions.IgnoreCase);

            if (HideIfNoMatch)
            {
                // Ranks by where the match starts, then by text: typing "ac" puts "Acme : 3"
                // (index 0) ahead of "Big Mac : 7" (index 5).
                ComboBox.ItemsSource = companies
                    .Where(c => regex.Match(c.NameWithId).Success || c.NameWithId == text)
                    .OrderBy(c => regex.Match(c.NameWithId).Index)
                    .ThenBy(c => c.NameWithId);
            }
            else
            {
                ComboBox.ItemsSource = companies
                    .OrderByDescending(c => regex.Match(c.NameWithId).Success)
                    .ThenBy(c => regex.Match(c.NameWithId).Index)
                    .ThenBy(c => c.NameWithId);
            }

            return base.FindMatchingIndexes(text);
        }

        public override int FindFullMatchIndex(System.Collections.ObjectModel.ReadOnlyCollection<int> matchIndexes)
        {
            // Whitespace-only text becomes empty, and an empty pattern matches every item.
            var str = string.IsNullOrWhiteSpace(filter) ? "" : filter;
            Regex regex = new Regex(Regex.Escape(str), RegexOptions.IgnoreCase);

            Item m = ComboBox.Items.OfType<Item>().Where(c => regex.Match(c.NameWithId).Success).OrderBy(c => regex.Match(c.Name).Index).ThenBy(c => c.Name).FirstOrDefault();
            if (m != null)
            {
                int i = ComboBox.Items.IndexOf(m);
                // The chosen item is returned only if the base class also counted it as a match;
                // otherwise -1 means no full match.
                if (matchIndexes.Contains(i))
                    return i;
            }

            return -1;
        }
    }
}
