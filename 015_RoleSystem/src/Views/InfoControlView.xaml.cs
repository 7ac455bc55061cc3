/*
 * Code-behind for a WPF control; the constructor just loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace RoleSystem.Views
{
    public partial class InfoControlView : UserControl
    {
        public InfoControlView()
        {
            InitializeComponent();
        }
    }
}
