/*
 * Code-behind for a WPF control; the constructor only initializes the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

using Translations.WPF;

namespace RoleSystem.Views
{
    public partial class RoleView : UserControl
    {
        public RoleView()
        {
            InitializeComponent();
        }
    }
}
