/*
 * Filters a Telerik combo box of Company items as the user types. The first call copies the
 * original ItemsSource into a private list. Each call then replaces ItemsSource with the companies
 * whose DisplayString contains the text, ignoring case and sorted by DisplayString, and the base
 * class computes match indexes over that filtered list. FindFullMatchIndex reuses the last typed
 * text to choose the item that counts as a full match.
 */
using elbeLix;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;

namespace EmployeeCompanyAccess.Filters;

public class CompanyFilter : ComboBoxFilteringBehavior
{
    private string Text = "";
    private List<Company> companies = null;

    public override List<int> FindMatchingIndexes(string text)
    {
        // The copy is taken only once, so later filtered ItemsSource values never replace the full
        // list; an item that is not a Company is stored as null by the as cast.
        if (companies == null)
        {
            companies = new List<Company>();
            foreach (var item in ComboBox.ItemsSource)
            {
                companies.Add(item as Company);
            }
        }

        Text = text;

        this.ComboBox.ItemsSource = companies.Where(c => c.DisplayString.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(c => c.DisplayString);
        List<int> indexes = base.FindMatchingIndexes(text);
        return indexes;
    }

    public override int FindFullMatchIndex(System.Collections.ObjectModel.ReadOnlyCollection<int> matchIndexes)
    {
        // Lowercased for the comparisons below; whitespace-only text becomes empty.
        var filter = string.IsNullOrWhiteSpace(Text) ? "" : Text.ToLower();

        // The match is tried in order: exact DisplayString, then Id, then name, then DisplayString
        // prefix. For example, filter "12" picks the company with Id 12 unless some DisplayString
        // is exactly "12".
        var company = (from c in this.ComboBox.Items.OfType<Company>()
                             where c.DisplayString.ToLower() == filter
                             select c).FirstOrDefault();

        if(company == null)
        {
            company = (from c in this.ComboBox.Items.OfType<Company>()
                           where c.Id.ToString() == filter
                           select c).FirstOrDefault();

            if (company == null)
            {
                company = (from c in this.ComboBox.Items.OfType<Company>()
                               where c.name.ToLower() == filter
                               select c).FirstOrDefault();

                if (company == null)
                {
                    // With an empty filter every DisplayString starts with "", so the first item
                    // is chosen.
                    company = (from c in this.ComboBox.Items.OfType<Company>()
                                   where c.DisplayString.ToLower().StartsWith(filter)
                                   select c).FirstOrDefault();
                }
            }
        }

        if(company != null)
        {
            int index = this.ComboBox.Items.IndexOf(company);
            // The company counts only if its index is among the base class's match indexes;
            // otherwise -1 is returned.
            if(matchIndexes.Contains(index))
            {
                return index;
            }
        }

        return -1;
    }
}
