// Stand-in for Telerik's WPF controls: the window, built on WPF's Window.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadWindow : Window
    {
    }
}
