/*
 * Code-behind for a WPF control whose constructor merely loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

using Translations.WPF;

namespace RoleSystem.Views
{
    public partial class UserView : UserControl
    {
        public UserView()
        {
            InitializeComponent();
        }
    }
}
