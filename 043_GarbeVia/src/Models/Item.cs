namespace GarbeVia.Models;

/// <summary>
/// Choice for the product lists: own products are keyed by the int Id, distributor products by
/// the string ReferenceId; Name is the text shown.
/// </summary>
public class Item
{
    public int Id { get; set; }
    public string ReferenceId { get; set; }
    public string Name { get; set; }

    public Item(int id, string name)
    {
        Id = id;
        Name = name;
    }

    public Item(string referenceId, string name)
    {
        ReferenceId = referenceId;
        Name = name;
    }
}
