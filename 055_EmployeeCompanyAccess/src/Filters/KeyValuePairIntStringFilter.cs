/*
 * Filters a Telerik combo box of int?/string pairs by treating the typed text as a
 * case-insensitive regular expression over each Value. Text that is not a valid pattern is escaped
 * and matched literally. The first call caches the original items. HideIfNoMatch decides whether
 * non-matching items are removed or moved to the end. Items are ordered by where the first match
 * starts, then by Value. FindFullMatchIndex reuses the stored pattern to choose the best item and
 * accepts it only if the base class also reported it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;
using System.Diagnostics;

namespace EmployeeCompanyAccess.Filters;

public class KeyValuePairIntStringFilter : ComboBoxFilteringBehavior
{
    private string filter = "";
    private List<KeyValuePair<int?, string>> keyValuePairs = null;

    public KeyValuePairIntStringFilter()
    {
        // Hiding non-matching items is the default.
        HideIfNoMatch = true;
    }

    public bool HideIfNoMatch { get; set; }

    public override List<int> FindMatchingIndexes(string text)
    {
        if (keyValuePairs == null)
        {
            keyValuePairs = new List<KeyValuePair<int?, string>>();
            foreach (var item in ComboBox.ItemsSource)
            {
                // An unboxing cast, so an item of any other type throws InvalidCastException.
                keyValuePairs.Add((KeyValuePair<int?, string>)item);
            }
        }

        // The stored text is replaced by its escaped form when it does not parse, so
        // FindFullMatchIndex later builds a valid pattern; for example "a(" is stored as "a\(".
        filter = text;

        Regex reg;
        try
        {
            reg = new Regex(text, RegexOptions.IgnoreCase);
        }
        catch (ArgumentException)
        {
            // Text that does not parse as a pattern is matched as literal text.
            filter = Regex.Escape(text);
            reg = new Regex(filter, RegexOptions.IgnoreCase);
        }
        if (HideIfNoMatch)
        {
            // Example: text "an" over "Anna", "Hans" and "Bernd" keeps Anna (match at 0) before
            // Hans (match at 1) and drops Bernd.
            this.ComboBox.ItemsSource = keyValuePairs
                .Where(c => reg.Match(c.Value).Success)
                .OrderBy(c => reg.Match(c.Value).Index)
                .ThenBy(c => c.Value);
        }
        else
        {
            // OrderByDescending on a bool puts matches first. A failed Match reports Index 0, so
            // non-matching items are ordered only by Value.
            this.ComboBox.ItemsSource = keyValuePairs
                .OrderByDescending(c => reg.Match(c.Value).Success)
                .ThenBy(c => reg.Match(c.Value).Index)
                .ThenBy(c => c.Value);
        }

        List<int> indexes = base.FindMatchingIndexes(text);
        return indexes;
    }

    public override int FindFullMatchIndex(System.Collections.ObjectModel.ReadOnlyCollection<int> matchIndexes)
    {
        // Whitespace-only text becomes empty, which matches every Value at index 0, so the first
        // item by Value is chosen.
        var filterText = string.IsNullOrWhiteSpace(filter) ? "" : filter;
  
        Debug.WriteLine("FindFullMatchIndex: " + filterText);
        Regex reg = new Regex(filterText, RegexOptions.IgnoreCase);

        var keyValuePair = (from c in this.ComboBox.Items.OfType<KeyValuePair<int?, string>>()
                            where reg.Match(c.Value).Success
                            orderby reg.Match(c.Value).Index, c.Value
                            select c).FirstOrDefault();

        // The found item is returned only if its index is among the base class's match indexes,
        // else -1.
        int index = this.ComboBox.Items.IndexOf(keyValuePair);
        if (matchIndexes.Contains(index))
        {
            return index;
        }

        return -1;
    }
}
