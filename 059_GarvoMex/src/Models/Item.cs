namespace GarvoMex.Models
{
    /// <summary>
    /// Id and name pair for the whitelabel and product pick lists of the mapping dialog.
    /// </summary>
    public class Item
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public Item(int id, string name)
        {
            this.Id = id;
            this.Name = name;
        }
    }
}
