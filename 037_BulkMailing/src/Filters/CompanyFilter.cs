/*
 * Filters and reorders the items of a Telerik RadComboBox by reading the typed text as a
 * case-insensitive regular expression and matching it against each company's "name : id" label. On
 * the first search it takes a snapshot of the combo's CompanyDTO items as ComboCompany wrappers.
 * After that it rebuilds ItemsSource from the snapshot, so items hidden by one search can come
 * back in the next. FindMatchingIndexes stores the text in filter, and FindFullMatchIndex later
 * reads it to choose one item among the matches the base behavior found.
 */
using ErpService.Contracts.DTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;

namespace BulkMailing.Filters
{
    public class CompanyFilter : ComboBoxFilteringBehavior
    {
        string filter = "";
        List<ComboCompany> companies = null;
        public CompanyFilter()
        {
            HideIfNoMatch = true;
        }

        public bool HideIfNoMatch { get; set; }

        public override List<int> FindMatchingIndexes(string text)
        {
            // The snapshot is taken only once and any items that are not CompanyDTO are dropped.
            // Later changes to the original source are not seen.
            if (companies == null)
            {
                companies = new List<ComboCompany>();

                foreach (var tmp in ComboBox.ItemsSource)
                {
                    var company = tmp as CompanyDTO;
                    if (company == null)
                        continue;

                    companies.Add(new ComboCompany(company));
                }
            }



            filter = text;

            Regex reg;
            try
            {
                reg = new Regex(text, RegexOptions.IgnoreCase);
            }
            catch (ArgumentException)
            {
                // An incomplete pattern such as "(" makes the Regex constructor throw
                // ArgumentException. Here that returns no matches and leaves ItemsSource as it
                // was.
                return new List<int>();
            }

            if (HideIfNoMatch)
            {
                // Matches are ordered by where the pattern first matches in the label, then
                // alphabetically. For example, with "12", "B12 : 3" (index 1) comes before "Alpha
                // : 120" (index 8).
                ComboBox.ItemsSource = companies.Where(c => reg.Match(c.DisplayName).Success).OrderBy(c => reg.Match(c.DisplayName).Index).ThenBy(c => c.DisplayName);
            }
            else
            {
                // Labels that don't match are kept but placed after the matches, because true
                // sorts above false in a descending order.
                ComboBox.ItemsSource = companies.OrderByDescending(c => reg.Match(c.DisplayName).Success).ThenBy(c => reg.Match(c.DisplayName).Index).ThenBy(c => c.DisplayName);

            }
            return base.FindMatchingIndexes(text);
        }

        public override int FindFullMatchIndex(ReadOnlyCollection<int> matchIndexes)
        {
            // Null or whitespace becomes the empty pattern, which matches every label at index 0,
            // so the first item in alphabetical order wins.
            var s = string.IsNullOrWhiteSpace(filter) ? "" : filter;

            Debug.WriteLine("FindFullMatchIndex: " + s);

            Regex reg;
            try
            {
                reg = new Regex(s, RegexOptions.IgnoreCase);
            }
            catch (ArgumentException)
            {
                return -1;
            }


            var obj = ComboBox.Items.OfType<ComboCompany>().Where(c => reg.Match(c.DisplayName).Success).OrderBy(c => reg.Match(c.DisplayName).Index).ThenBy(c => c.DisplayName).FirstOrDefault();

            if (obj != null)
            {
                int index = ComboBox.Items.IndexOf(obj);

                // The chosen item is returned only if the base behavior also counted it as a
                // match; otherwise -1 means there is no full match.
                if (matchIndexes.Contains(index))
                {
                    return index;
                }
            }


            return -1;
        }
    }
}
