/*
 * Delegate types keyed by a filter id: one toggles hiding a filter, one replaces its item list.
 */
using System.Collections.Generic;
using SalePricesWPF.Models;

namespace SalePricesWPF
{
    public class Delegates
    {
        public delegate void HideFilter(int filterId, bool hide);
        public delegate void ChangeFilterContent(int filterId, List<Item> content);
    }
}
