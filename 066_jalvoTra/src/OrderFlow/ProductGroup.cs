/*
 * A product group's Id and Name; `ToString` returns the Name, which list controls display.
 */
namespace jalvoTra.OrderFlow
{
    public class ProductGroup
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
