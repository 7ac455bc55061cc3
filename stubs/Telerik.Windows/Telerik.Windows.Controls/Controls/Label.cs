// Stand-in for Telerik's WPF controls: the label, built on WPF's Label.
namespace Telerik.Windows.Controls
{
    public class Label : System.Windows.Controls.Label
    {
    }
}
