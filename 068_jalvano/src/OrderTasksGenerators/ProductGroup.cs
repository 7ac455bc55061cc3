/*
 * Describes a product group: its order type, name, Opstart flag, and its collections of products
 * and tasks.
 */
using System.Collections.Generic;

namespace jalvano.OrderTasksGenerators
{
    class ProductGroup
    {
        public int ID { get; set; }
        public int OrderTypeID { get; set; }
        public string Name { get; set; }
        public bool IsOpstart { get; set; }

        public IEnumerable<Product> Products { get; set; }
        public IEnumerable<ProductGroupTask> Tasks { get; set; }
    }
}
