// Stand-in for Telerik's WPF controls: the list box, built on WPF's ListBox.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadListBox : ListBox
    {
    }

    public class RadListBoxItem : ListBoxItem
    {
    }
}
