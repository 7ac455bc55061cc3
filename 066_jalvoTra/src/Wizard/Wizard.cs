/*
 * Plain data classes for a wizard: a master with a list of items, each item holding a page, an
 * order, a column name, a type, string key-value pairs and two product lists.
 */
using System.Collections.Generic;

namespace jalvoTra.Wizard
{
    public class WizardMaster
    {
        public WizardMaster()
        {
            // Starts empty, so items can be added without a null check.
            WizardItems = new List<WizardItem>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public List<WizardItem> WizardItems { get; set; }
    }

    public class WizardItem
    {
        public WizardItem()
        {
            Values = new Dictionary<string, string>();
        }

        public int Id { get; set; }
        public int Page { get; set; }
        public int ItemOrder { get; set; }
        public string ColumnName { get; set; }
        public WizardItemType ItemType { get; set; }
        public Dictionary<string, string> Values { get; set; }
        /// <summary>
        /// The constructor sets neither product list, so both stay null until they are assigned.
        /// </summary>
        public List<WizardProduct> WizardProducts { get; set; }
        public List<WizardProduct> WizardVerticalProducts { get; set; }
    }
    public class WizardProduct
    {
        public int Id { get; set; }
        public int ProductId { get; set; }

        public WizardProduct()
        {
        }
    }
}
