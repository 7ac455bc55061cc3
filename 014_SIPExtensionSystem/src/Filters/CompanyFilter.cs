/*
 * A Telerik combo box filtering behavior for Company items that narrows the list as the user
 * types. FindMatchingIndexes remembers the bound source and replaces ItemsSource with the
 * companies whose DisplayString contains the typed text, ignoring case and sorted by
 * DisplayString. It then lets the base class compute matching indexes against that narrowed list.
 * The typed text is kept in a field, so FindFullMatchIndex, given those indexes, can pick one item
 * to select.
 */
using elbeLix;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SIPExtensionSystem.Filters
{
    public class CompanyFilter : ComboBoxFilteringBehavior
    {
        /// <summary>
        /// Holds the last text passed to FindMatchingIndexes, which FindFullMatchIndex reads.
        /// </summary>
        private String Text = "";

        private List<Company> companies = null;

        private System.Collections.IEnumerable sourceItems = null;

        private System.Collections.IEnumerable filteredItems = null;

        public CompanyFilter()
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
            companies = new List<Company>();
            foreach (var x in sourceItems)
            {
                companies.Add(x as Company);
            }
            Text = text;

            // This is a substring match: typing "tel" keeps a company shown as "Hotel AG". The
            // query is lazy and is evaluated when the combo box enumerates it.
            this.ComboBox.ItemsSource = filteredItems =
                companies
                .Where(c => c.DisplayString.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderBy(c => c.DisplayString);
            List<int> x_list = base.FindMatchingIndexes(text);
            return x_list;
        }

        public override Int32 FindFullMatchIndex(ReadOnlyCollection<Int32> matchIndexes)
        {
            // Null or whitespace-only text becomes empty, and every comparison below works in
            // lower case.
            string text = String.IsNullOrWhiteSpace(Text) ? "" : Text.ToLower();
         // Four stages run in order: an exact DisplayString match, an Id equal to the text, an
         // exact name match, then the first DisplayString starting with the text. The first stage
         // to find an item wins, so typing "42" selects the company with Id 42 only if no display
         // string equals "42".
         Company item =
                (this.ComboBox.Items.OfType<Company>())
                .Where(c => c.DisplayString.ToLower() == text).FirstOrDefault();
            if (item == null)
            {
                item = (this.ComboBox.Items.OfType<Company>()).Where(c => c.Id.ToString()== text).FirstOrDefault();
                if (item == null)
                {
                    item = (this.ComboBox.Items.OfType<Company>()).Where(c => c.name.ToLower() == text).FirstOrDefault();
                    if ( item == null )
                    {
                        item = (this.ComboBox.Items.OfType<Company>()).Where(c => c.DisplayString.ToLower().StartsWith(text)).FirstOrDefault();

                    }
                }
            }
            if (item != null)
            {
                int fullMatchIndex = this.ComboBox.Items.IndexOf(item);
                // The item found is returned only if the base class also reported its index as a
                // match. Otherwise -1 signals no full match.
                if (matchIndexes.Contains(fullMatchIndex))
                {
                    return fullMatchIndex;
                }

            }
            return -1;
        }
    }
}
