/*
 * Holds only a product ID, for ProductGroup's Products collection.
 */
namespace jalvano.OrderTasksGenerators
{
    class Product
    {
        public int ID { get; set; }
    }
}
