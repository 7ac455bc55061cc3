/*
 * A plain pair of an integer id and a display name.
 */
namespace BulkMailing.ViewModels
{
    public class ListItem
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
