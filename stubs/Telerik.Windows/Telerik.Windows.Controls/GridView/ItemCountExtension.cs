// Stand-in for Telerik's DataItemCollection.ItemCount (RadGridView.Items): the stand-in grid's Items is
// WPF's ItemCollection, so the count of the rows the view leaves visible is given as an extension property.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public static class ItemCollectionItemCountExtension
    {
        extension(ItemCollection items)
        {
            /// <summary>
            /// The number of items the collection view shows (after filter/search).
            /// </summary>
            public int ItemCount => items.Count;
        }
    }
}
