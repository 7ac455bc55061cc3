/*
 * Holds an id and a name; NameWithId joins them as "name : id", so Item(7, "Acme") gives "Acme :
 * 7".
 */
namespace SalePricesWPF.Models
{
    public class Item
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string NameWithId => string.Format("{0} : {1}", this.Name, this.Id);

        public Item()
        {
        }

        public Item(int id, string name)
        {
            this.Id = id;
            this.Name = name;
        }
    }
}
