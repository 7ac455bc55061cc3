/*
 * Telerik combo box filtering behavior for employee lists. On each typed text it narrows or
 * reorders the combo's items by where the text appears in the employee name, then lets the base
 * class compute matching indexes over the new items. The full employee list is copied once from
 * ItemsSource on the first search and reused after that, because the method later replaces
 * ItemsSource with the filtered sequence. The typed text is kept in filter so FindFullMatchIndex
 * can pick the best match for it.
 */
using EmployeeService.Contracts.DTOs;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace TaskSystem.Filters
{
    public class EmployessFilter : ComboBoxFilteringBehavior
    {
        private string filter = "";
        private List<EmployeeSimpleDTO> employees = null;

        public EmployessFilter()
        {
            // By default, names that do not contain the text are removed from the list rather than
            // just moved down.
            HideIfNoMatch = true;
        }

        public bool HideIfNoMatch { get; set; }

        public override List<int> FindMatchingIndexes(string text)
        {

            // The snapshot is taken only while employees is null, so items set on the combo box
            // after the first search are not seen.
            if (employees == null)
            {
                employees = new List<EmployeeSimpleDTO>();

                foreach (var item in ComboBox.ItemsSource)
                {
                    employees.Add(item as EmployeeSimpleDTO);
                }
            }

            filter = text;
            // The typed text is escaped before use as a regular expression, so characters like "(" or "[" are
            // matched literally.
            var regex = new Regex(Regex.Escape(text), RegexOptions.IgnoreCase);


            if (HideIfNoMatch)
            {
                // Example for text "an": "Anna" (match at index 0) comes before "Jan" (index 1),
                // and "Bob" is dropped.
                ComboBox.ItemsSource = employees
                    .Where(c => regex.Match(c.Name).Success)
                    .OrderBy(c => regex.Match(c.Name).Index)
                    .ThenBy(c => c.Name);
            }
            else
            {
                // All employees stay in the list. True sorts before false in descending order, so
                // matches come first, ordered by match position and then name. Non-matches have
                // Index 0 and fall back to name order.
                ComboBox.ItemsSource = employees
                    .OrderByDescending(c => regex.Match(c.Name).Success)
                    .ThenBy(c => regex.Match(c.Name).Index)
                    .ThenBy(c => c.Name);
            }

            return base.FindMatchingIndexes(text);
        }

        public override int FindFullMatchIndex(System.Collections.ObjectModel.ReadOnlyCollection<int> matchIndexes)
        {
            // For an empty or whitespace filter the pattern is empty, which matches every name at
            // index 0, so the alphabetically first item wins.
            var txt = string.IsNullOrWhiteSpace(filter) ? "" : filter;
            Debug.WriteLine($"FindFullMatchIndex: {txt}");
            var regex = new Regex(Regex.Escape(txt), RegexOptions.IgnoreCase);

            var item = ComboBox.Items.OfType<EmployeeSimpleDTO>()
                .Where(c => regex.Match(c.Name).Success)
                .OrderBy(c => regex.Match(c.Name).Index)
                .ThenBy(c => c.Name)
                .FirstOrDefault();

            if (item != null)
            {
                var index = ComboBox.Items.IndexOf(item);
                // The chosen item is returned only if the base class also counted it as a match;
                // otherwise -1 means there is no full match.
                if (matchIndexes.Contains(index))
                    return index;
            }

            return -1;
        }
    }
}
